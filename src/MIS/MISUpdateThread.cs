/*
 * Runs queued MIS messages on one dedicated background thread. Startup creates the event set and
 * message queue, then starts the thread. Its loop waits on the events for up to three minutes: a
 * message event or a timeout makes it execute the next queued message, and a close event or any
 * other wait result ends the loop. Other threads add messages or user changes to the queue, and
 * SignalThread stores a signal in the shared MISSignalMessage that the running message polls, with
 * Close also waking the loop. Dispose signals the thread and blocks until it exits, while
 * WaitClosed waits with a timeout.
 */
using CALBEREL.Atlas.User.MIS;
using System;
using System.Threading;

namespace CALBEREL.Atlas.User.MIS
{

  public class MISUpdateThread : IMISUpdater
  {

    // -----------------------------------------------------
    // CVars
    //

    public const int UpdateTimeoutCheck = 180000; 

    // -----------------------------------------------------
    // ErrorCodes
    //

    public const int ErrorSuccess = 0;

    /// <summary>
    /// Return codes mirror MISMessageBase: zero is success and negatives are failures.
    /// </summary>
    public const int ErrorNone = 0;
    public const int ErrorUnknown = -1;
    public const int ErrorInit = -2;
    public const int ErrorInvalidArg = -3;

    public const int ErrorInvalidConfig = -11;
    public const int ErrorThreadStartFailed = -16;
    public const int ErrorThreadClosePending = -17;
    public const int MessageError = -30;

    public const int ErrorDisposed = -10001;
    public const int ErrorException = -10002;

    // -----------------------------------------------------
    // Locks
    //

    readonly
    Object m_lock = new Object();

    // -----------------------------------------------------
    // Variables
    //

    bool m_disposed;
    /// <summary>
    /// Loop flag of the worker; it is cleared by SignalThread(Close), by shutdownThread or by the
    /// loop itself, and the loop stops after the current wait.
    /// </summary>
    bool m_continue;

    /// <summary>
    /// Holds one of the MISState values; State reads and sets it under m_lock, while the worker
    /// thread writes it directly.
    /// </summary>
    int m_state;
    /// <summary>
    /// Longest time in milliseconds that each wait may last before the loop runs a timeout pass;
    /// set from UpdateTimeoutCheck, which is 180000 ms or three minutes.
    /// </summary>
    int m_timeoutCheck;

    Thread m_thread;
    MISUpdateThreadEvents m_events;
    MISMessageQueue m_messages;

    /// <summary>
    /// The message being executed, or null between messages.
    /// </summary>
    IMISMessage _refMessage;
    UMMain _refUMMain;
    // -----------------------------------------------------
    // Members
    //

    readonly
    MISSignalMessage m_signal = new MISSignalMessage();

    /// <summary>
    /// Only prepares fields; nothing runs until Startup creates the queue and the thread.
    /// </summary>
    internal MISUpdateThread(UMMain a_umMain)
    {
      init();
      _refUMMain = a_umMain;
    }

    int init()
    {
      m_state = 0;
      m_continue = false;
      m_timeoutCheck = UpdateTimeoutCheck;
      return (ErrorNone);
    }

    // -----------------------------------------------------
    // Destroy
    //

    public void Dispose()
    {
      // The flag is checked again under the lock in dispose, so two concurrent calls shut down
      // only once.
      if (m_disposed)
        return;
      dispose();
    }

    void dispose()
    {
      lock (m_lock)
      {
        if (m_disposed)
        {
          return;
        }
        m_disposed = true;

        m_state = MISState.Disposed;
      }

      // Called outside the lock. shutdownThread joins the worker without a timeout, so Dispose
      // blocks until the current message finishes or notices the close signal.
      int rc = shutdownThread();
      return;
    }

    public void Close() { Dispose(); }

    // -----------------------------------------------------
    // Lifecycle
    //

    public int Startup()
    {

      if (m_disposed)
        return (ErrorDisposed);

      int rc = startThread();

      return (rc);

    }

    /// <summary>
    /// Returns true at once if already disposed. Otherwise it joins the worker for up to a_timeout
    /// milliseconds and reports whether the worker ended, or returns true when no thread was
    /// started.
    /// </summary>
    public bool WaitClosed(int a_timeout)
    {
      if (m_disposed)
        return (true);

      bool bClosed = true;

      lock (m_lock)
      {
        if (m_disposed)
          return (true);
      }

      Thread t = null;
      exchange(ref t, m_thread);
      if (t != null)
        bClosed = t.Join(a_timeout);

      return (bClosed);
    }

    // -----------------------------------------------------
    // Signals
    //

    public bool SignalThread(MISSignal a_signal)
    {

      // Every signal is stored for the running message to poll; only Close also stops the loop and
      // wakes it through the close event.
      m_signal.Signal = a_signal;

      if (MISSignal.Close == a_signal)
      {
        m_continue = false;
        m_signal.Signal = MISSignal.Close;
        signalCloseEvent();
      }
      return (true);
    }

    // -----------------------------------------------------
    // QueryState
    //

    public bool IsClosed()
    {
      // Any state numerically at or above MISState.Stopped counts as closed, and at or above
      // Stopping as closing, so these checks depend on the order of the MISState values.
      int thisState = State;
      if (thisState >= MISState.Stopped) { return (true); }
      return (false);
    }

    public bool IsClosing()
    {
      int thisState = State;
      if (thisState >= MISState.Stopping) { return (true); }
      return (false);
    }

    public bool IsWorking()
    {
      int thisState = State;
      if (thisState == MISState.Running) { return (true); }
      return (false);
    }

    // -----------------------------------------------------
    // Accessors/Mutators
    //

    public int State
    {
      get { lock (m_lock) { return (m_state); } }
      private set { lock (m_lock) { m_state = value; } }
    }

    public MISError StartUserCheck()
    {
      MISMessageUserCheck msg = new MISMessageUserCheck();
      return AddMessage(msg);
    }

    /// <summary>
    /// Queues a message at its own priority. Before Startup the queue does not exist, so this
    /// returns NotInitialized; a non-success code from the queue becomes MessageAddFailed.
    /// </summary>
    public MISError AddMessage(IMISMessage a_message)
    {

      if (a_message == null)
        return MISError.InvalidArg;

      if (m_disposed)
        return (MISError.Disposed);

      MISMessageQueue queue = null;

      exchange(ref queue, m_messages);
      if (queue == null)
        return (MISError.NotInitialized);

      int rc = queue.AddMessage(a_message, a_message.Priority);

      if (rc == MISMessageBase.ErrorSuccess)
        return (MISError.Success);
      return (MISError.MessageAddFailed);

    }

    /// <summary>
    /// An empty GUID is rejected before the disposed and initialization checks.
    /// </summary>
    public MISError AddUser(ATGuid a_guid, bool DoSignal)
    {
      if (a_guid.IsEmptyGuid)
        return (MISError.InvalidArg);

      if (m_disposed)
        return (MISError.Disposed);


      MISMessageQueue queue = null;

      exchange(ref queue, m_messages);
      if (queue == null)
        return (MISError.NotInitialized);

      int rc = queue.AddUser(a_guid, DoSignal);

      if (rc == MISMessageBase.ErrorSuccess)
        return (MISError.Success);
      return (MISError.MessageAddFailed);
    }

    public MISError DeleteUser(ATGuid a_guid)
    {
      if (a_guid.IsEmptyGuid)
        return (MISError.InvalidArg);

      if (m_disposed)
        return (MISError.Disposed);


      MISMessageQueue queue = null;

      exchange(ref queue, m_messages);
      if (queue == null)
        return (MISError.NotInitialized);

      int rc = queue.DeleteUser(a_guid);

      if (rc == MISMessageBase.ErrorSuccess)
        return (MISError.Success);
      return (MISError.MessageDeleteFailed);
    }

    // -----------------------------------------------------
    // StartThread, ThreadProc
    //

    int initStart()
    {
      // Runs on the caller's thread before the worker starts, so the queue exists by the time
      // Startup returns. Any exception leaves rc at -1, which startThread passes back as the
      // Startup result.
      int rc = -1;

      try
      {

        m_continue = false;
        State = MISState.Starting;

        m_events = new MISUpdateThreadEvents();
        m_messages = new MISMessageQueue(m_events);

        rc = MISMessageBase.ErrorSuccess;
      }
      catch (Exception)
      {
      }
      return (rc);
    }

    int finishClose()
    {
      return (MISMessageBase.ErrorSuccess);
    }

    int shutdownThread()
    {

      m_continue = false;
      signalCloseEvent();

      // This Join has no timeout, unlike the one in WaitClosed.
      if (m_thread != null)
        m_thread.Join();

      m_thread = null;
      finishClose();
      return (MISMessageBase.ErrorSuccess);
    }

    int startThread()
    {

      int rc = 0;
      rc = initStart();

      if (rc != MISMessageBase.ErrorSuccess) { return (rc); }

      m_thread = new Thread(ThreadMain);
      m_thread.Name = "MSIUpdateThread";
      // The worker runs in a multithreaded apartment; the object passed to Start is not used by
      // threadMain.
      m_thread.SetApartmentState(ApartmentState.MTA);
      m_thread.Start(this);
      return (rc);
    }

    void ThreadMain(Object a_arg)
    {
      try
      {
        threadMain(a_arg);
      }
      catch (ThreadAbortException)
      {
        // ResetAbort cancels the pending abort so it does not propagate; this and every other
        // exception end the thread quietly.
        Thread.ResetAbort();
      }
      catch (Exception)
      {
      }

      return;
    }

    void threadMain(Object a_arg)
    {
      int result = -1;

      int wait;
      bool bOk = true;

      // Without an event set the loop is skipped, and the thread goes straight to its closing
      // steps.
      MISUpdateThreadEvents events = m_events;
      if (events != null)
      {


        m_continue = true;
        m_state = MISState.Running;

        while (m_continue)
        {

          // WaitClose ends the loop with success, WaitMessage and WaitTimeout each process one
          // message, and any other result ends the loop with ErrorInit.
          wait = m_events.Wait(m_timeoutCheck);

          if (wait == MISUpdateThreadEvents.WaitClose)
          {
            m_state = MISState.Closing;
            m_continue = false;
            result = MISMessageBase.ErrorSuccess;
            break;
          }

          if (wait == MISUpdateThreadEvents.WaitMessage)
          {
            bOk = onWaitMessage();
          }

          else if (MISUpdateThreadEvents.WaitTimeout == wait)
          {
            // A timeout pass also takes the next queued message, so the queue is checked at least
            // every m_timeoutCheck milliseconds even without a message event.
            bOk = onWaitTimeout();
          }

          else
          {
            m_state = MISState.Closing;
            m_continue = false;
            result = ErrorInit;
            break;
          }

          if (!bOk)
          {
            m_continue = false;
            break;
          }
        }
      }
      // State passes through Closing and ends at Stopped after the events are closed; IsClosed
      // reports Stopped as closed.
      m_state = MISState.Closing;

      closeEvents();

      string msg = String.Format("(result {0}) MISUpdateThread closed", result);
      logd("ThreadMain()", msg);

      m_state = MISState.Stopped;
      return;
    }

    /// <summary>
    /// An empty queue is not an error. Exceptions from Execute are logged and the loop goes on, so
    /// this returns false only when the queue was never created.
    /// </summary>
    bool onWaitMessage()
    {

      if (m_messages == null) { return false; }

      int result = MISMessageBase.ErrorNone;

      exchange(ref _refMessage, m_messages.NextMessage());
      if (_refMessage == null) { return true; }

      try
      {
        result = _refMessage.Execute(m_signal);
      }
      catch (Exception x)
      {
        result = MISMessageBase.ErrorException;
        logex("onWaitMessage()", x);
      }

      exchange(ref _refMessage, null);
      // Clears the signal after each message, so a cancel aimed at one message does not stop the
      // next one.
      m_signal.Reset();

      return true;
    }

    bool onWaitTimeout()
    {
      bool bOk = true;
      bOk = onWaitMessage();
      return (bOk);
    }

    void signalCloseEvent()
    {
      try
      {
        if (m_events != null)
          m_events.SignalClose();
      }
      catch
      {
      }
    }

    void closeEvents()
    {
      try
      {
        if (m_events != null)
          m_events.Close();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Sets the caller's variable to a_source through Interlocked.Exchange, discarding the previous
    /// value.
    /// </summary>
    static private void exchange(ref IMISMessage a_target, IMISMessage a_source)
    {
      Object oldVal = a_target;
      System.Threading.Interlocked.Exchange<IMISMessage>(ref a_target, a_source);
    }

    static private void exchange(ref MISMessageQueue a_target, MISMessageQueue a_source)
    {
      Object oldVal = a_target;
      System.Threading.Interlocked.Exchange<MISMessageQueue>(ref a_target, a_source);
    }

    static private void exchange(ref Thread a_target, Thread a_source)
    {
      Object oldVal = a_target;
      System.Threading.Interlocked.Exchange<Thread>(ref a_target, a_source);
    }

    protected String getLogClass() { return ("MISUpdateThread"); }
    protected void logi(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_INFO(srcFunc, "ids_EmptyResource", a_msg);
    }

    protected void logd(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_DEBUG(srcFunc, "ids_EmptyResource", a_msg);
    }

    protected void logw(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_WARNING(srcFunc, "ids_EmptyResource", a_msg);
    }

    protected void loge(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_ERROR(srcFunc, "ids_EmptyResource", a_msg);
    }

    protected void logex(string a_func, Exception x)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      string msg = String.Format("Exception:\r\n{0}\r\nStackTrace:\r\n{1}", x, new System.Diagnostics.StackTrace());
      UserLogServices.LOG_ERROR(srcFunc, "ids_EmptyResource", x.Message);
      UserLogServices.LOG_DEBUG(srcFunc, "ids_EmptyResource", msg);
    }
  }
}
