// Stand-in for the host server's telephony client connection and its auxiliary event server:
// a connection is local (Connect/Disconnect only switch its state), the event server keeps the
// events fired through it in memory instead of sending them to other servers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace CALBEREL.Atlas
{
  public enum ATTAuxSrvEventId
  {
    IATSecUserManager
  }

  // To whom a fired change goes.
  public enum enumAuxSrvFlags
  {
    FIRED_ON_ALL,
    FIRED_ON_OTHERS
  }

  // The client side of the server connection; Unity is the container the connection is built from.
  public class ATClientConnector
  {
    public ATClientConnector(object unity)
    {
      Unity = unity;
    }

    public object Unity { get; private set; }
  }

  public interface IATTConnection
  {
    bool IsConnected { get; }
    void Connect(object a_context);
    void Disconnect(object a_context);
  }

  // One event fired through an event server.
  public class ATTAuxSrvFiredEvent
  {
    public ATTAuxSrvFiredEvent(string key, enumAuxSrvFlags flags, object args)
    {
      Key = key;
      Flags = flags;
      Args = args;
      Time = DateTime.UtcNow;
    }

    public string Key { get; private set; }
    public enumAuxSrvFlags Flags { get; private set; }
    public object Args { get; private set; }
    public DateTime Time { get; private set; }
  }

  public class ATTAuxSrvEventsServer
  {
    private readonly List<ATTAuxSrvFiredEvent> m_fired = new List<ATTAuxSrvFiredEvent>();
    private readonly object m_sync = new object();
    private bool m_active;

    private ATTAuxSrvEventsServer(IATTConnection connection, ATTAuxSrvEventId id)
    {
      Connection = connection;
      EventId = id;
    }

    public static ATTAuxSrvEventsServer Create(IATTConnection a_connection, ATTAuxSrvEventId a_id)
    {
      if (a_connection == null)
      {
        throw new ArgumentNullException("a_connection");
      }
      if (!a_connection.IsConnected)
      {
        throw new InvalidOperationException("The connection is not connected.");
      }
      return new ATTAuxSrvEventsServer(a_connection, a_id);
    }

    // Raised when other servers register (true) or unregister (false) for event keys.
    public event Action<ATTAuxSrvEventsServer, ArrayList, bool> OnRegister;

    public IATTConnection Connection { get; private set; }
    public ATTAuxSrvEventId EventId { get; private set; }

    public bool Active
    {
      get
      {
        lock (m_sync)
        {
          return m_active;
        }
      }
      set
      {
        lock (m_sync)
        {
          m_active = value;
        }
      }
    }

    public void FireChange(string a_key, enumAuxSrvFlags a_flags, object a_args)
    {
      lock (m_sync)
      {
        if (!m_active)
        {
          throw new InvalidOperationException("The event server is not active.");
        }
        if (!Connection.IsConnected)
        {
          throw new InvalidOperationException("The connection is not connected.");
        }
        m_fired.Add(new ATTAuxSrvFiredEvent(a_key, a_flags, a_args));
      }
    }

    // The events fired so far, oldest first.
    public List<ATTAuxSrvFiredEvent> FiredEvents
    {
      get
      {
        lock (m_sync)
        {
          return new List<ATTAuxSrvFiredEvent>(m_fired);
        }
      }
    }

    // Another server registers or unregisters for keys (no other server exists here; this is the
    // entry point where one would report it).
    public void Register(ArrayList a_keys, bool a_register)
    {
      OnRegister?.Invoke(this, a_keys, a_register);
    }
  }
}

namespace CALBEREL.Atlas.Telephony
{
  public static class ATTCltRoot
  {
    public static IATTConnection NewConnection(object a_unity, IATLog a_log)
    {
      // The connection is local: neither the container nor the log is needed to reach anything.
      return new ATTConnection();
    }

    private sealed class ATTConnection : IATTConnection
    {
      private bool m_connected;

      public bool IsConnected
      {
        get
        {
          lock (this)
          {
            return m_connected;
          }
        }
      }

      public void Connect(object a_context)
      {
        lock (this)
        {
          m_connected = true;
        }
      }

      public void Disconnect(object a_context)
      {
        lock (this)
        {
          m_connected = false;
        }
      }
    }
  }
}
