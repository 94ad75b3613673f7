// Stand-in for the host server's configuration file: settings read from ONE plain text file.
// Path: the environment variable ATLAS_SETTINGS, else "atlas.settings" beside the executable
// (AppDomain base directory). Format: one "key = value" per line; blank lines and lines starting
// with '#' or ';' are skipped; keys are case-insensitive. A missing file means all defaults.
// Code (the start, tests) sets values with Set(key, value) or the settable properties; such values
// win over the file until set to null. ATGeneralSettingsManager, ATInstallation, ATDataServices and
// others read their settings through GetValue.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace CALBEREL.Atlas.Config
{
  public static class ATConfigFile
  {
    [Flags]
    public enum EnHideUserPhoneNumber
    {
      None = 0,
      Mobile = 1,
      Private = 2,
      Other = 4
    }

    public enum EnFormatUserDisplayName
    {
      First_last_name,
      First_last_name_with_title
    }

    public const string EnvironmentVariable = "ATLAS_SETTINGS";
    public const string DefaultFileName = "atlas.settings";

    public const string KeyIsFederationActivated = "IsFederationActivated";
    public const string KeyWebMeetingUserExpiredHours = "WebMeetingUserExpiredHours";
    public const string KeyHideUserPhoneNumber = "HideUserPhoneNumber";
    public const string KeyFormatUserDisplayName = "FormatUserDisplayName";

    private static readonly object s_lock = new object();
    private static Dictionary<string, string> s_fileValues;
    private static readonly Dictionary<string, string> s_setValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    // The file in use.
    public static string FilePath
    {
      get
      {
        string path = Environment.GetEnvironmentVariable(EnvironmentVariable);
        return string.IsNullOrWhiteSpace(path) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultFileName) : path;
      }
    }

    // The value of a key: set in code, else from the file, else null.
    public static string GetValue(string a_key)
    {
      if (a_key == null)
      {
        return null;
      }
      lock (s_lock)
      {
        string value;
        if (s_setValues.TryGetValue(a_key, out value))
        {
          return value;
        }
        if (s_fileValues == null)
        {
          s_fileValues = ReadFile(FilePath);
        }
        return s_fileValues.TryGetValue(a_key, out value) ? value : null;
      }
    }

    // Sets a value in code; null removes the code value, so the file (or the default) applies again.
    public static void Set(string a_key, string a_value)
    {
      if (a_key == null)
      {
        throw new ArgumentNullException(nameof(a_key));
      }
      lock (s_lock)
      {
        if (a_value == null)
        {
          s_setValues.Remove(a_key);
        }
        else
        {
          s_setValues[a_key] = a_value;
        }
      }
    }

    internal static bool GetBool(string a_key, bool a_default)
    {
      string text = GetValue(a_key);
      if (string.IsNullOrWhiteSpace(text))
      {
        return a_default;
      }
      text = text.Trim();
      if (text == "1" || text.Equals("yes", StringComparison.OrdinalIgnoreCase) || text.Equals("on", StringComparison.OrdinalIgnoreCase))
      {
        return true;
      }
      if (text == "0" || text.Equals("no", StringComparison.OrdinalIgnoreCase) || text.Equals("off", StringComparison.OrdinalIgnoreCase))
      {
        return false;
      }
      bool value;
      return bool.TryParse(text, out value) ? value : a_default;
    }

    internal static int GetInt(string a_key, int a_default)
    {
      int value;
      string text = GetValue(a_key);
      return text != null && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : a_default;
    }

    internal static T GetEnum<T>(string a_key, T a_default) where T : struct
    {
      T value;
      string text = GetValue(a_key);
      return text != null && Enum.TryParse(text.Trim(), true, out value) ? value : a_default;
    }

    public static bool IsFederationActivated
    {
      get { return GetBool(KeyIsFederationActivated, false); }
      set { Set(KeyIsFederationActivated, value ? "true" : "false"); }
    }

    public static int WebMeetingUserExpiredHours
    {
      get { return GetInt(KeyWebMeetingUserExpiredHours, 12); }
      set { Set(KeyWebMeetingUserExpiredHours, value.ToString(CultureInfo.InvariantCulture)); }
    }

    // Written in the file as names separated by commas, e.g. "Mobile, Private".
    public static EnHideUserPhoneNumber HideUserPhoneNumber
    {
      get { return GetEnum(KeyHideUserPhoneNumber, EnHideUserPhoneNumber.None); }
      set { Set(KeyHideUserPhoneNumber, value.ToString()); }
    }

    public static EnFormatUserDisplayName FormatUserDisplayName
    {
      get { return GetEnum(KeyFormatUserDisplayName, EnFormatUserDisplayName.First_last_name); }
      set { Set(KeyFormatUserDisplayName, value.ToString()); }
    }

    private static Dictionary<string, string> ReadFile(string a_path)
    {
      Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      if (!System.IO.File.Exists(a_path))
      {
        return values;
      }
      foreach (string rawLine in System.IO.File.ReadAllLines(a_path))
      {
        string line = rawLine.Trim();
        if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal) || line.StartsWith(";", StringComparison.Ordinal))
        {
          continue;
        }
        int eq = line.IndexOf('=');
        if (eq <= 0)
        {
          ATLogging.Write(ATLogLevel.WARNING, "Config", "ATConfigFile", "Line without 'key = value' ignored: {0}", new object[] { line });
          continue;
        }
        values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
      }
      return values;
    }
  }
}
