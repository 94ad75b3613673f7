/*
 * Keeps at most one MISUpdateThread in a static field and offers static entry points to start it,
 * stop it and post work to it. Startup creates and starts the thread under s_lock, then hooks
 * AddUserChange to the user manager's SignalUserEvent so that user changes are queued as add or
 * delete requests. Shutdown detaches the instance under the lock, then signals and waits outside
 * it; after that, posts return NotInitialized or false.
 */
using CALBEREL.Atlas.User.MIS;
using System;
using System.Threading;

namespace CALBEREL.Atlas.User.MIS
{
  public class MISUpdater
  {

    // -----------------------------------------------------
    // Types
    //

    public delegate MISError SignalUser( ATGuid a_userGuid, bool doSignal );

    // -----------------------------------------------------
    // Locks
    //

    static readonly object s_lock = new object();

    // -----------------------------------------------------
    // Instance
    //

    static MISUpdateThread s_instance;

    // -----------------------------------------------------
    // Startup/Shutdown
    //

    public static MISError Startup(UMMain a_UMMain)
    {
      lock (s_lock)
      {
        // A second Startup while an instance exists is refused; a failed start leaves s_instance
        // null, so Startup can be tried again.
        if (s_instance != null)
          return (MISError.InstanceAlreadyRunning);

        MISUpdateThread i;
        int rc;

        i = new MISUpdateThread(a_UMMain);

        rc = i.Startup();
        if (rc != MISMessageBase.ErrorSuccess)
          return (MISError.InstanceStartupFailed);

        exchange(ref s_instance, i);
      }

      if (a_UMMain != null)
      {
        // Removing before adding keeps a single subscription when Startup runs again with the same
        // UMMain, since delegates to the same static method compare equal.
        a_UMMain.SignalUserEvent -= new UMMain.SignalUser(AddUserChange);
        a_UMMain.SignalUserEvent += new UMMain.SignalUser(AddUserChange);
      }

      return (MISError.Success);
    }

    public static MISError Shutdown(int millisecTimeout)
    {
      MISUpdateThread d = null;

      lock (s_lock)
      {
        // Null means we were never initialized...
        if (s_instance == null)
          return (MISError.Success);

        // The instance is cleared before the thread is stopped, so new posts are refused while the
        // old thread winds down.
        exchange(ref d, s_instance);
        exchange(ref s_instance, null);
      }

      d.SignalThread(MISSignal.Close);
      bool b = d.WaitClosed(millisecTimeout);
      // On timeout the instance has already been cleared, while the thread may still be running.
      if (!b)
        return (MISError.InstanceShutdownTimeout);
      return (MISError.Success);
    }

    // -----------------------------------------------------
    // Accessors
    //

    public static IMISUpdater Instance
    {
      get { MISUpdateThread i = null; exchange(ref i, s_instance); return (i); }
    }

    // -----------------------------------------------------
    // Add Messages
    //

    public static MISError PostUserCheckMessage()
    {
      MISUpdateThread d = null;

      exchange(ref d, s_instance);

      if (d == null)
        return (MISError.NotInitialized);

      return (d.AddMessage(MISMessageFactory.Create(MISMessageType.UserCheck)));
    }

    /// <summary>
    /// A DeleteUser change removes the user from the queue, and every other change type queues the
    /// user with doSignal false. Returns true only when the queue accepted the request, and false
    /// when no instance is running.
    /// </summary>
    public static bool AddUserChange(UMMain.UserChangeType a_type, ATGuid a_guid)
    {
      MISUpdateThread d = null;
      exchange(ref d, s_instance);

      if (d == null)
      {
        return false;
      }

      MISError mError;
      if (UMMain.UserChangeType.DeleteUser == a_type)
      {
        mError = d.DeleteUser(a_guid);
      }
      else
      {
        mError = d.AddUser(a_guid, false);
      }
      if (MISError.Success == mError) { return true; }
      return false;
    }

    // -----------------------------------------------------
    // Helpers
    //

    static void exchange(ref MISUpdateThread a_target, MISUpdateThread a_source)
    {
      Object oldVal = a_target;
      System.Threading.Interlocked.Exchange<MISUpdateThread>(ref a_target, a_source);
    }

    protected static string getLogClass() { return ("MISUpdater"); }
    protected static void logi(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_INFO(srcFunc, "ids_EmptyResource", a_msg);    
    }

    protected static void logd(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_DEBUG(srcFunc, "ids_EmptyResource", a_msg);
    }

    protected static void logw(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_WARNING(srcFunc, "ids_EmptyResource", a_msg);
    }

    protected static void loge(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_ERROR(srcFunc, "ids_EmptyResource", a_msg);
    }

    protected static void logex(string a_func, Exception x) {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      string msg = String.Format("Exception:\r\n{0}\r\nStackTrace:\r\n{1}", x, new System.Diagnostics.StackTrace());
      UserLogServices.LOG_ERROR(srcFunc, "ids_EmptyResource", x.Message);
      UserLogServices.LOG_DEBUG(srcFunc, "ids_EmptyResource", msg);
    }

  }
}
