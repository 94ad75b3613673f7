/*
 * Gives the user module one shared static logging channel. Instance and Common each create their
 * logger on first access, using double-checked locking on the shared m_cs object. Every other
 * member forwards to Instance. Assert and WriteLineIf test their condition before forwarding, so a
 * passing assertion or a false condition never touches Instance and does not create the logger.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Server.ServiceContracts;

namespace CALBEREL.Atlas.User
{
    public abstract class UserLogServices
    {
        /// <summary>
        /// The module and category passed to both loggers.
        /// </summary>
        static string m_logModule = "Atlas";
        static string m_logCategory = "Atlas.LogCategory.User";
        /// <summary>
        /// Read only when Instance creates its logger.
        /// </summary>
        static string m_resIdentifier = "";

        /// <summary>
        /// Used only as the lock for both lazy initializers.
        /// </summary>
        static object m_cs = 1;
        static ATLogging m_log = null;
        static ATLoggingEx m_log2 = null;

        static UserLogServices() { }

        public static IATLogging Instance
        {
            get
            {
                // The outer check skips the lock once the logger exists; the inner check stops a
                // second thread that was waiting on the lock from creating another logger.
                if (m_log == null)
                {
                    lock (m_cs)
                    {
                        if (m_log == null)
                        {
                            // A non-empty resource identifier selects the three-argument
                            // constructor; otherwise the logger is built from module and category
                            // alone.
                            if (m_resIdentifier.Length > 0)
                            {
                                m_log = new ATLogging(m_logModule, m_logCategory, m_resIdentifier);
                            }
                            else
                            {
                                m_log = new ATLogging(m_logModule, m_logCategory);
                            }
                        }
                    }
                }
                return m_log;
            }
        }

        /// <summary>
        /// A separate extended logger with the same module and category; it never gets the resource
        /// identifier.
        /// </summary>
        public static IATLoggingEx Common
        {
            get
            {
                if (m_log2 == null)
                {
                    // Shares m_cs with Instance, so the two lazy initializers never run at the
                    // same time.
                    lock (m_cs)  // thread-safety
                    {
                        if (m_log2 == null)
                        {
                            m_log2 = new ATLoggingEx(m_logModule, m_logCategory);
                        }
                    }
                }
                return m_log2;
            }
        }

        //Fail
        public static void Fail(string a_logSource, string a_msg)
        {
            Instance.Fail(a_logSource, a_msg);
        }
        public static void Fail(string a_logSource, string a_msg, params object[] a_msgArgs)
        {
            Instance.Fail(a_logSource, a_msg, a_msgArgs);
        }

        //Assert
        public static void Assert(bool a_switch, string a_logSource)
        {
            // Because a_switch is always false when forwarded, Instance receives only failing
            // assertions.
            if (!a_switch)
            {
                Instance.Assert(a_switch, a_logSource);
            }
        }
        public static void Assert(bool a_switch, string a_logSource, string a_msg)
        {
            if (!a_switch)
            {
                Instance.Assert(a_switch, a_logSource, a_msg);
            }
        }
        public static void Assert(bool a_switch, string a_logSource, string a_msg, params object[] a_msgArgs)
        {
            if (!a_switch)
            {
                Instance.Assert(a_switch, a_logSource, a_msg, a_msgArgs);
            }
        }

        //WriteLine
        public static void WriteLine(string a_logSource, string a_msg)
        {
            Instance.WriteLine(a_logSource, a_msg);
        }
        public static void WriteLine(string a_logSource, string a_msg, params object[] a_msgArgs)
        {
            Instance.WriteLine(a_logSource, a_msg, a_msgArgs);
        }

        //WriteLineIf
        public static void WriteLineIf(bool a_condition, string a_logSource, string a_msg)
        {
            // Forwarding happens only when the condition is true, and Instance then checks the
            // same value again.
            if (a_condition)
            {
                Instance.WriteLineIf(a_condition, a_logSource, a_msg);
            }
        }
        public static void WriteLineIf(bool a_condition, string a_logSource, string a_msg, params object[] a_msgArgs)
        {
            if (a_condition)
            {
                Instance.WriteLineIf(a_condition, a_logSource, a_msg, a_msgArgs);
            }
        }

        public static bool IsDebugEnabled
        {
            get { return Instance.IsDebugEnabled; }
        }

        public static bool IsLogEnabled(ATLogLevel a_logLevel)
        {
            return Instance.IsLogEnabled(a_logLevel);
        }

        public static void LOG_DEBUG(string a_source, string a_msg, params object[] a_msgArgs)
        {
            Instance.LOG_DEBUG(a_source, a_msg, a_msgArgs);
        }

        /// <summary>
        /// Passes null as the argument array when there are no format arguments, as the other
        /// two-argument LOG_ overloads do except LOG_DEBUGHIGH.
        /// </summary>
        public static void LOG_DEBUG(string a_source, string a_msg)
        {
            Instance.LOG_DEBUG(a_source, a_msg, null);
        }

        public static void LOG_INFO(string a_source, string a_msgResId, params object[] a_msgArgs)
        {
            Instance.LOG_INFO(a_source, a_msgResId, a_msgArgs);
        }

        public static void LOG_INFO(string a_source, string a_msgResId)
        {
            Instance.LOG_INFO(a_source, a_msgResId, null);
        }

        public static void LOG_DEBUGHIGH(string a_source,
                                           string a_msg, params object[] a_msgArgs)
        {
            Instance.LOG_DEBUGHIGH(a_source, a_msg, a_msgArgs);
        }

        public static void LOG_DEBUGHIGH(string a_source, string a_msg)
        {
            Instance.LOG_DEBUGHIGH(a_source, a_msg);
        }

        public static void LOG_ERROR(string a_source, string a_msgResId, params object[] a_msgArgs)
        {
            Instance.LOG_ERROR(a_source, a_msgResId, a_msgArgs);
        }

        public static void LOG_ERROR(string a_source, string a_msgResId)
        {
            Instance.LOG_ERROR(a_source, a_msgResId, null);
        }

        public static void LOG_ALERT(string a_source, string a_msgResId, params object[] a_msgArgs)
        {
            Instance.LOG_ALERT(a_source, a_msgResId, a_msgArgs);
        }

        public static void LOG_ALERT(string a_source, string a_msgResId)
        {
            Instance.LOG_ALERT(a_source, a_msgResId, null);
        }
        public static void LOG_WARNING(string a_source, string a_msgResId, params object[] a_msgArgs)
        {
            Instance.LOG_WARNING(a_source, a_msgResId, a_msgArgs);
        }

        public static void LOG_WARNING(string a_source, string a_msgResId)
        {
            Instance.LOG_WARNING(a_source, a_msgResId, null);
        }
    }
}
