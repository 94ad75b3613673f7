// Stand-in for the host server's telephony client connection and its auxiliary event server:
// a connection is local (Connect/Disconnect only switch its state); there are no other servers,
// so the events fired through the event server go nowhere and nobody registers for them.
using System;
using System.Collections;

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

  public class ATTAuxSrvEventsServer
  {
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

    // Raised when other servers register (true) or unregister (false) for event keys: never here.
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
      }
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
