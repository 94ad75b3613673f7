// Stand-in for the host server's health manager: components register as health clients and the
// manager keeps them in memory until they unregister.
using System.Collections.Generic;
using CALBEREL.Atlas.HealthManagement;

namespace CALBEREL.Atlas
{
  public enum ATHealthCleanUpResult
  {
    Ok,
    Failed
  }

  public enum ATHealthTrigger
  {
    Initial,
    Manual
  }

  // A resource a health client needs cleaned up (e.g. "Main"); compared by reference.
  public class ATHealthResource
  {
    public ATHealthResource(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }

    public override string ToString()
    {
      return Name;
    }
  }

  public interface IATHealthManager
  {
    void Register(IATHealthClient client);
    void Unregister(IATHealthClient client);
    List<IATHealthClient> Clients { get; }
  }
}

namespace CALBEREL.Atlas.HealthManagement
{
  public interface IATHealthClient
  {
    string Name { get; }
    bool IsCleanUpPossible { get; }
    List<ATHealthResource> GetRequiredResources();
    Dictionary<ATHealthResource, ATHealthCleanUpResult> CleanUp(ATHealthTrigger a_trigger, List<ATHealthResource> a_resourcesToClean);
    void Stop();
  }

  public static class ATHealthManagementServices
  {
    private static readonly ATHealthManager m_manager = new ATHealthManager();

    public static IATHealthManager GetHealthManager()
    {
      return m_manager;
    }
  }

  public class ATHealthManager : IATHealthManager
  {
    private readonly List<IATHealthClient> m_clients = new List<IATHealthClient>();

    public void Register(IATHealthClient client)
    {
      if (client == null)
      {
        throw new System.ArgumentNullException("client");
      }
      lock (m_clients)
      {
        if (!m_clients.Contains(client))
        {
          m_clients.Add(client);
        }
      }
    }

    public void Unregister(IATHealthClient client)
    {
      lock (m_clients)
      {
        m_clients.Remove(client);
      }
    }

    // A copy of the registered clients, in registration order.
    public List<IATHealthClient> Clients
    {
      get
      {
        lock (m_clients)
        {
          return new List<IATHealthClient>(m_clients);
        }
      }
    }
  }
}
