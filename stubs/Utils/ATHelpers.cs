// Stand-in for small host server helpers: photo copies, a stack trace for logs, the change log
// ("visual action logging") and two utility classes the component only names in 'using' aliases.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas
{
  public static class ATPhotoHelper
  {
    // An independent copy of the photo bytes (null stays null).
    public static byte[] DeepCopy(byte[] a_photo)
    {
      return a_photo == null ? null : (byte[])a_photo.Clone();
    }
  }

  public static class ATLogHelper
  {
    // The current stack trace, or a note when it cannot be had; never throws.
    public static string GetStackTraceSafe()
    {
      try
      {
        return Environment.StackTrace;
      }
      catch (Exception ex)
      {
        return "<no stack trace: " + ex.Message + ">";
      }
    }
  }

  // The change log of actions shown to administrators. Each entry is written as an INFO line
  // through ATLogging (category "ChangeLog") and the latest 1000 are kept in memory (Entries).
  public static class ATVisualActionLogging
  {
    private const int MaxEntries = 1000;
    private static readonly ATLogging s_log = new ATLogging("Atlas", "ChangeLog");
    private static readonly List<string> s_entries = new List<string>();

    public static void Log(string a_actionId, string a_actor, string a_message, string a_location, string a_detail, bool a_superAdmin)
    {
      string entry = string.Format("{0} by '{1}'{2}: {3} [{4}]{5}",
        a_actionId, a_actor, a_superAdmin ? " (super admin)" : string.Empty, a_message, a_location,
        string.IsNullOrEmpty(a_detail) ? string.Empty : " " + a_detail);
      lock (s_entries)
      {
        s_entries.Add(entry);
        if (s_entries.Count > MaxEntries)
        {
          s_entries.RemoveAt(0);
        }
      }
      s_log.LOG_INFO("ATVisualActionLogging.Log", "{0}", entry);
    }

    // The kept entries, oldest first.
    public static List<string> Entries
    {
      get
      {
        lock (s_entries)
        {
          return new List<string>(s_entries);
        }
      }
    }
  }

  // Named by the component only in 'using' aliases (USRUser.cs); no member is used.
  public static class ATGuidUtils
  {
  }

  // Named by the component only in 'using' aliases (USRUser.cs); no member is used.
  public static class DateTimeUtils
  {
  }
}
