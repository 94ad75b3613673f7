// Stand-in for the host server's logging: each line goes to standard error with its level,
// source and formatted text. The minimum level comes from the environment variable
// ATLAS_LOGLEVEL (a name of ATLogLevel), WARNING by default.
using System;
using System.Globalization;
using System.Linq;

namespace CALBEREL.Atlas
{
  public enum ATLogLevel
  {
    DEBUGHIGH,
    DEBUG,
    INFO,
    WARNING,
    ERROR,
    ALERT
  }

  public interface IATLog
  {
    void WARNING(Exception exception);
  }

  public interface IATLogging
  {
    bool IsDebugEnabled { get; }
    bool IsActive(ATLogLevel level);
    bool IsLogEnabled(ATLogLevel level);
    void Fail(string source, string message);
    void Fail(string source, string message, params object[] args);
    void Assert(bool condition, string source);
    void Assert(bool condition, string source, string message);
    void Assert(bool condition, string source, string message, params object[] args);
    void WriteLine(string source, string message);
    void WriteLine(string source, string message, params object[] args);
    void WriteLineIf(bool condition, string source, string message);
    void WriteLineIf(bool condition, string source, string message, params object[] args);
    void LOG_DEBUG(string source, string message, params object[] args);
    void LOG_DEBUGHIGH(string source, string message);
    void LOG_DEBUGHIGH(string source, string message, params object[] args);
    void LOG_INFO(string source, string message, params object[] args);
    void LOG_WARNING(string source, string message, params object[] args);
    void LOG_ERROR(string source, string message, params object[] args);
    void LOG_ALERT(string source, string message, params object[] args);
  }

  public interface IATLoggingEx : IATLog
  {
    void TRACE(string message, ATGuid guid);
    void TRACE(string message, ATGuid guid, object detail);
    void TRACE(string message, ATGuid guid, ATGuid other, object kind, ATGuid third);
    void TRACE(Exception exception);
    void WARNING(string message, ATGuid guid);
    void ERROR(Exception exception);
    void ERROR(string message, ATGuid guid, ATGuid other, ATGuid third, Exception exception);
  }

  public class ATLogging : IATLogging
  {
    private static readonly object s_lock = new object();
    private readonly string m_module;
    private readonly string m_category;

    public ATLogging(string module, string category)
    {
      m_module = module;
      m_category = category;
    }

    public ATLogging(string module, string category, string resourceIdentifier)
      : this(module, category)
    {
    }

    internal static ATLogLevel MinimumLevel
    {
      get
      {
        ATLogLevel level;
        return Enum.TryParse(Environment.GetEnvironmentVariable("ATLAS_LOGLEVEL"), true, out level) ? level : ATLogLevel.WARNING;
      }
    }

    internal static string FormatText(string message, object[] args)
    {
      if (args == null || args.Length == 0)
      {
        return message;
      }
      if (message != null && message.Contains("{0"))
      {
        try
        {
          return string.Format(CultureInfo.InvariantCulture, message, args);
        }
        catch (FormatException)
        {
        }
      }
      return message + ": " + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture)));
    }

    internal static void Write(ATLogLevel level, string category, string source, string message, object[] args)
    {
      if (level < MinimumLevel)
      {
        return;
      }
      string line = string.Format(CultureInfo.InvariantCulture, "{0:HH:mm:ss.fff} {1} [{2}] {3}: {4}",
        DateTime.Now, level, category, source, FormatText(message, args));
      lock (s_lock)
      {
        Console.Error.WriteLine(line);
      }
    }

    public bool IsDebugEnabled
    {
      get { return IsActive(ATLogLevel.DEBUG); }
    }

    public bool IsActive(ATLogLevel level)
    {
      return level >= MinimumLevel;
    }

    public bool IsLogEnabled(ATLogLevel level)
    {
      return IsActive(level);
    }

    public void Fail(string source, string message)
    {
      Write(ATLogLevel.ERROR, m_category, source, message, null);
    }

    public void Fail(string source, string message, params object[] args)
    {
      Write(ATLogLevel.ERROR, m_category, source, message, args);
    }

    public void Assert(bool condition, string source)
    {
      Assert(condition, source, "assertion failed");
    }

    public void Assert(bool condition, string source, string message)
    {
      Assert(condition, source, message, null);
    }

    public void Assert(bool condition, string source, string message, params object[] args)
    {
      if (!condition)
      {
        Write(ATLogLevel.ERROR, m_category, source, message, args);
      }
    }

    public void WriteLine(string source, string message)
    {
      Write(ATLogLevel.DEBUG, m_category, source, message, null);
    }

    public void WriteLine(string source, string message, params object[] args)
    {
      Write(ATLogLevel.DEBUG, m_category, source, message, args);
    }

    public void WriteLineIf(bool condition, string source, string message)
    {
      WriteLineIf(condition, source, message, null);
    }

    public void WriteLineIf(bool condition, string source, string message, params object[] args)
    {
      if (condition)
      {
        Write(ATLogLevel.DEBUG, m_category, source, message, args);
      }
    }

    public void LOG_DEBUG(string source, string message, params object[] args)
    {
      Write(ATLogLevel.DEBUG, m_category, source, message, args);
    }

    public void LOG_DEBUGHIGH(string source, string message)
    {
      Write(ATLogLevel.DEBUGHIGH, m_category, source, message, null);
    }

    public void LOG_DEBUGHIGH(string source, string message, params object[] args)
    {
      Write(ATLogLevel.DEBUGHIGH, m_category, source, message, args);
    }

    public void LOG_INFO(string source, string message, params object[] args)
    {
      Write(ATLogLevel.INFO, m_category, source, message, args);
    }

    public void LOG_WARNING(string source, string message, params object[] args)
    {
      Write(ATLogLevel.WARNING, m_category, source, message, args);
    }

    public void LOG_ERROR(string source, string message, params object[] args)
    {
      Write(ATLogLevel.ERROR, m_category, source, message, args);
    }

    public void LOG_ALERT(string source, string message, params object[] args)
    {
      Write(ATLogLevel.ALERT, m_category, source, message, args);
    }
  }

  public class ATLoggingEx : IATLoggingEx
  {
    private readonly string m_category;

    public ATLoggingEx(string module, string category)
    {
      m_category = category;
    }

    public void TRACE(string message, ATGuid guid)
    {
      ATLogging.Write(ATLogLevel.DEBUG, m_category, "TRACE", message, new object[] { guid });
    }

    public void TRACE(string message, ATGuid guid, object detail)
    {
      ATLogging.Write(ATLogLevel.DEBUG, m_category, "TRACE", message, new object[] { guid, detail });
    }

    public void TRACE(string message, ATGuid guid, ATGuid other, object kind, ATGuid third)
    {
      ATLogging.Write(ATLogLevel.DEBUG, m_category, "TRACE", message, new object[] { guid, other, kind, third });
    }

    public void TRACE(Exception exception)
    {
      ATLogging.Write(ATLogLevel.DEBUG, m_category, "TRACE", exception.ToString(), null);
    }

    public void WARNING(string message, ATGuid guid)
    {
      ATLogging.Write(ATLogLevel.WARNING, m_category, "WARNING", message, new object[] { guid });
    }

    public void WARNING(Exception exception)
    {
      ATLogging.Write(ATLogLevel.WARNING, m_category, "WARNING", exception.ToString(), null);
    }

    public void ERROR(Exception exception)
    {
      ATLogging.Write(ATLogLevel.ERROR, m_category, "ERROR", exception.ToString(), null);
    }

    public void ERROR(string message, ATGuid guid, ATGuid other, ATGuid third, Exception exception)
    {
      ATLogging.Write(ATLogLevel.ERROR, m_category, "ERROR", message, new object[] { guid, other, third, exception });
    }
  }
}
