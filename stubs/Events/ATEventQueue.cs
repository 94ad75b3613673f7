// Stand-in for the host server's event queue: events are collected and handed over together.
// Enqueue(item, forceFire: true) makes sure a delivery is scheduled: EventCollectionTime
// milliseconds later all collected events are handed to OnDequeueEvents in one list (on a pool
// thread). Enqueue(item) without forceFire only collects; the item goes with the next scheduled
// delivery. An Enqueue during a delivery starts a new collection. An exception from a handler is
// logged.
using System;
using System.Collections.Generic;
using System.Threading;

namespace CALBEREL.Atlas.Events
{
  public class ATEventQueue<T>
  {
    public delegate void DequeueEventsDelegate(List<T> a_events);

    private static readonly ATLogging s_log = new ATLogging("Atlas", "EventQueue");
    private readonly object m_lock = new object();
    private readonly List<T> m_events = new List<T>();
    private readonly Timer m_timer;
    private int m_collectionTime = 1000;
    private bool m_scheduled;

    public ATEventQueue()
    {
      m_timer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
    }

    public event DequeueEventsDelegate OnDequeueEvents;

    // Milliseconds between the scheduling and the delivery (default 1000).
    public int EventCollectionTime
    {
      get
      {
        lock (m_lock)
        {
          return m_collectionTime;
        }
      }
      set
      {
        lock (m_lock)
        {
          m_collectionTime = Math.Max(0, value);
        }
      }
    }

    public void Enqueue(T a_item, bool forceFire = false)
    {
      lock (m_lock)
      {
        m_events.Add(a_item);
        if (forceFire && !m_scheduled)
        {
          m_scheduled = true;
          m_timer.Change(m_collectionTime, Timeout.Infinite);
        }
      }
    }

    // The number of collected events not yet delivered.
    public int Count
    {
      get
      {
        lock (m_lock)
        {
          return m_events.Count;
        }
      }
    }

    private void OnTimer(object a_state)
    {
      List<T> batch;
      lock (m_lock)
      {
        m_scheduled = false;
        batch = new List<T>(m_events);
        m_events.Clear();
      }
      DequeueEventsDelegate handler = OnDequeueEvents;
      if (handler == null || batch.Count == 0)
      {
        return;
      }
      try
      {
        handler(batch);
      }
      catch (Exception ex)
      {
        s_log.LOG_WARNING("ATEventQueue.OnTimer", "OnDequeueEvents handler threw: {0}", ex.Message);
      }
    }
  }
}
