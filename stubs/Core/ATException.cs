// Stand-in for the host server's base exception, its HRESULT value and its standard error codes.
// The component sets HResult on exceptions it throws (e.g. 1538 for a failed login); .NET
// protects Exception.HResult's setter, so ATException offers a public one that stores the value
// in Exception.HResult.
using System;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas
{
  [Serializable]
  public class ATException : Exception
  {
    public ATException(string message)
      : base(message)
    {
    }

    public ATException(ATResourceString message)
      : base(message == null ? null : message.Value)
    {
    }

    public ATException(ATResourceString message, Exception inner)
      : base(message == null ? null : message.Value, inner)
    {
    }

    public new int HResult
    {
      get { return base.HResult; }
      set { base.HResult = value; }
    }
  }

  // An error code as the server hands it on as an HRESULT value. The value is the code itself
  // (e.g. new ATHResult(1538) gives HResult 1538), so a caller compares with the plain code.
  [Serializable]
  public struct ATHResult
  {
    private readonly int m_code;

    public ATHResult(int code)
    {
      m_code = code;
    }

    public int Code
    {
      get { return m_code; }
    }

    public static implicit operator int(ATHResult value)
    {
      return value.m_code;
    }

    public override string ToString()
    {
      return "0x" + m_code.ToString("X8");
    }
  }

  public enum AtStdErrorCode
  {
    ELError = -1
  }
}
