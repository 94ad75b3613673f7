// Stand-in for the host server's guid type: a value type over System.Guid.
using System;

namespace CALBEREL.Atlas
{
  [Serializable]
  public struct ATGuid : IComparable<ATGuid>, IComparable, IEquatable<ATGuid>
  {
    public static readonly ATGuid Empty = new ATGuid(System.Guid.Empty);

    private readonly Guid m_guid;

    public ATGuid(Guid guid)
    {
      m_guid = guid;
    }

    public ATGuid(string text)
    {
      m_guid = new Guid(text);
    }

    public ATGuid(byte[] bytes)
    {
      m_guid = new Guid(bytes);
    }

    public Guid Guid
    {
      get { return m_guid; }
    }

    public bool IsEmptyGuid
    {
      get { return m_guid == System.Guid.Empty; }
    }

    public static ATGuid EmptyGuid()
    {
      return Empty;
    }

    public static ATGuid NewGuid()
    {
      return new ATGuid(System.Guid.NewGuid());
    }

    public static ATGuid Parse(string text)
    {
      return new ATGuid(System.Guid.Parse(text));
    }

    public static bool TryParse(string text, out ATGuid guid)
    {
      Guid g;
      bool ok = System.Guid.TryParse(text, out g);
      guid = new ATGuid(g);
      return ok;
    }

    public byte[] ToByteArray()
    {
      return m_guid.ToByteArray();
    }

    public int CompareTo(ATGuid other)
    {
      return m_guid.CompareTo(other.m_guid);
    }

    public int CompareTo(object obj)
    {
      return obj is ATGuid g ? CompareTo(g) : 1;
    }

    public bool Equals(ATGuid other)
    {
      return m_guid == other.m_guid;
    }

    public override bool Equals(object obj)
    {
      return obj is ATGuid g && Equals(g);
    }

    public override int GetHashCode()
    {
      return m_guid.GetHashCode();
    }

    public override string ToString()
    {
      return m_guid.ToString();
    }

    public static bool operator ==(ATGuid a, ATGuid b)
    {
      return a.m_guid == b.m_guid;
    }

    public static bool operator !=(ATGuid a, ATGuid b)
    {
      return a.m_guid != b.m_guid;
    }
  }
}
