// Stand-in for the host server's resource services. The server looks texts up in its resource
// tables ("AtlasSrv", "AtlasClt"); there are none here, so a text is made from the key and its
// arguments. It never throws: these calls sit in exception and logging paths.
using System;
using System.Globalization;
using System.Linq;

namespace CALBEREL.Atlas.Resource
{
  public static class ATResourceServices
  {
    public static string GetString(string set, string key)
    {
      return key ?? string.Empty;
    }

    public static string GetString(string set, string key, CultureInfo culture)
    {
      return GetString(set, key);
    }

    public static string Format(string set, string key, params object[] args)
    {
      if (args == null || args.Length == 0)
      {
        return GetString(set, key);
      }
      return GetString(set, key) + ": " + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture)));
    }
  }

  [Serializable]
  public class ATResourceString
  {
    private readonly string m_set;
    private readonly string m_key;
    private readonly object[] m_args;

    public ATResourceString(string set, string key, params object[] args)
    {
      m_set = set;
      m_key = key;
      m_args = args;
    }

    public string Value
    {
      get { return ATResourceServices.Format(m_set, m_key, m_args); }
    }

    public override string ToString()
    {
      return Value;
    }
  }
}
