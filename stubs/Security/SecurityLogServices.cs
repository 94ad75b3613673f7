// Stand-in for the host server's security log: writes through the standard logging stand-in
// (category "Atlas.LogCategory.Security").
using System;

namespace CALBEREL.Atlas.Security
{
  public static class SecurityLogServices
  {
    private static readonly ATLogging s_log = new ATLogging("Atlas", "Atlas.LogCategory.Security");

    public static bool IsDebugEnabled
    {
      get { return s_log.IsDebugEnabled; }
    }

    public static void Fail(string a_source, string a_message, params object[] a_args)
    {
      s_log.Fail(a_source, a_message, a_args);
    }

    public static void LOG_DEBUG(string a_source, string a_message, params object[] a_args)
    {
      s_log.LOG_DEBUG(a_source, a_message, a_args);
    }

    public static void LOG_DEBUGHIGH(string a_source, string a_message, params object[] a_args)
    {
      s_log.LOG_DEBUGHIGH(a_source, a_message, a_args);
    }

    public static void LOG_WARNING(string a_source, string a_message, params object[] a_args)
    {
      s_log.LOG_WARNING(a_source, a_message, a_args);
    }

    public static void LOG_ERROR(string a_source, string a_message, params object[] a_args)
    {
      s_log.LOG_ERROR(a_source, a_message, a_args);
    }
  }
}
