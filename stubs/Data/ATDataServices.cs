// Stand-in for the host server's data services, kept in memory: version markers by key, the
// server info records (by id) and the text of an exception chain. A server info that was never
// set starts with the languages from the settings file (ATConfigFile keys "UserDefaultLanguage"
// and "ServerLanguage", both "en" by default).
using System;
using System.Collections.Generic;
using System.Text;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas.Data
{
  public static class ATDataServices
  {
    private static readonly object s_lock = new object();
    private static readonly Dictionary<string, int> s_versions = new Dictionary<string, int>(StringComparer.Ordinal);
    private static readonly Dictionary<int, ATServerInfo> s_serverInfos = new Dictionary<int, ATServerInfo>();

    // 0 for a key never set.
    public static int GetVersion(string a_key)
    {
      lock (s_lock)
      {
        int version;
        return a_key != null && s_versions.TryGetValue(a_key, out version) ? version : 0;
      }
    }

    public static void SetVersion(string a_key, int a_version)
    {
      if (a_key == null)
      {
        throw new ArgumentNullException(nameof(a_key));
      }
      lock (s_lock)
      {
        s_versions[a_key] = a_version;
      }
    }

    // A copy of the stored record, or a new record with the defaults.
    public static ATServerInfo GetServerInfo(int a_id)
    {
      lock (s_lock)
      {
        ATServerInfo info;
        return s_serverInfos.TryGetValue(a_id, out info) ? info.Copy() : new ATServerInfo(a_id);
      }
    }

    public static void SetServerInfo(ATServerInfo a_info)
    {
      if (a_info == null)
      {
        throw new ArgumentNullException(nameof(a_info));
      }
      lock (s_lock)
      {
        s_serverInfos[a_info.Id] = a_info.Copy();
      }
    }

    // The messages of the exception and its inner exceptions, joined with " -> ".
    public static string GetExceptionMessage(Exception a_exception)
    {
      StringBuilder text = new StringBuilder();
      for (Exception ex = a_exception; ex != null; ex = ex.InnerException)
      {
        if (text.Length > 0)
        {
          text.Append(" -> ");
        }
        text.Append(ex.Message);
      }
      return text.ToString();
    }
  }
}

namespace CALBEREL.Atlas
{
  [Serializable]
  public class ATServerInfo
  {
    public const string UserDefaultLanguageKey = "UserDefaultLanguage";
    public const string ServerLanguageKey = "ServerLanguage";

    public ATServerInfo(int a_id)
    {
      Id = a_id;
      UserDefaultLanguage = ATConfigFile.GetValue(UserDefaultLanguageKey) ?? "en";
      ServerInternalLanguage = ATConfigFile.GetValue(ServerLanguageKey) ?? "en";
    }

    public int Id { get; private set; }
    public string UserDefaultLanguage { get; set; }
    public string ServerInternalLanguage { get; set; }

    internal ATServerInfo Copy()
    {
      return (ATServerInfo)MemberwiseClone();
    }
  }
}
