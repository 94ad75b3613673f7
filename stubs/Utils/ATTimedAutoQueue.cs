// Stand-in for the host server's timed queue. Added items wait; the delay given to the
// constructor after the first waiting item was added, a timer takes all waiting items and raises
// ExecuteRequested once per item, in the order they came (on a pool thread, one batch at a time).
// An item implementing ICheckForDuplicateHashcode is dropped when a waiting item has the same
// duplicate hash code. Only a started queue fires: items added before Start or after Stop wait
// for the next Start. An exception from a handler is logged and the next item follows.
using System;
using System.Collections.Generic;
using System.Threading;

namespace CALBEREL.Atlas
{
  public class ATTimedAutoQueue<T>
  {
    public interface ICheckForDuplicateHashcode
    {
      int GetDuplicateHashcode();
    }

    public class ExecuteRequestedArgs : EventArgs
    {
      public ExecuteRequestedArgs(T a_key)
      {
        Key = a_key;
      }

      public T Key { get; private set; }
    }

    private static readonly ATLogging s_log = new ATLogging("Atlas", "TimedAutoQueue");
    private readonly object m_lock = new object();
    private readonly List<T> m_pending = new List<T>();
    private readonly TimeSpan m_delay;
    private readonly Timer m_timer;
    private bool m_running;
    private bool m_armed;
    private bool m_executing;

    public ATTimedAutoQueue(TimeSpan a_delay)
    {
      m_delay = a_delay < TimeSpan.Zero ? TimeSpan.Zero : a_delay;
      m_timer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
    }

    public event EventHandler<ExecuteRequestedArgs> ExecuteRequested;

    public void Add(T a_item)
    {
      lock (m_lock)
      {
        ICheckForDuplicateHashcode check = a_item as ICheckForDuplicateHashcode;
        if (check != null)
        {
          int hash = check.GetDuplicateHashcode();
          foreach (T pending in m_pending)
          {
            ICheckForDuplicateHashcode other = pending as ICheckForDuplicateHashcode;
            if (other != null && other.GetDuplicateHashcode() == hash)
            {
              return;
            }
          }
        }
        m_pending.Add(a_item);
        ArmIfDue();
      }
    }

    // Drops the waiting items.
    public void Clear()
    {
      lock (m_lock)
      {
        m_pending.Clear();
      }
    }

    public void Start()
    {
      lock (m_lock)
      {
        m_running = true;
        ArmIfDue();
      }
    }

    public void Stop()
    {
      lock (m_lock)
      {
        m_running = false;
        m_armed = false;
        m_timer.Change(Timeout.Infinite, Timeout.Infinite);
      }
    }

    // The number of waiting items.
    public int Count
    {
      get
      {
        lock (m_lock)
        {
          return m_pending.Count;
        }
      }
    }

    private void ArmIfDue()
    {
      if (m_running && !m_armed && !m_executing && m_pending.Count > 0)
      {
        m_armed = true;
        m_timer.Change(m_delay, Timeout.InfiniteTimeSpan);
      }
    }

    private void OnTimer(object a_state)
    {
      List<T> batch;
      lock (m_lock)
      {
        m_armed = false;
        if (!m_running || m_executing)
        {
          return;
        }
        batch = new List<T>(m_pending);
        m_pending.Clear();
        m_executing = true;
      }
      try
      {
        foreach (T item in batch)
        {
          EventHandler<ExecuteRequestedArgs> handler = ExecuteRequested;
          if (handler == null)
          {
            continue;
          }
          try
          {
            handler(this, new ExecuteRequestedArgs(item));
          }
          catch (Exception ex)
          {
            s_log.LOG_WARNING("ATTimedAutoQueue.OnTimer", "ExecuteRequested handler threw: {0}", ex.Message);
          }
        }
      }
      finally
      {
        lock (m_lock)
        {
          m_executing = false;
          ArmIfDue();
        }
      }
    }
  }
}
