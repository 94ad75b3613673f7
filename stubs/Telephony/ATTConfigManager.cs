// Stand-in for the host server's telephony configuration: the virtual-line manager keeps, per user,
// the virtual lines the user owns (line guid, parent guid, secured object) in memory; none by default.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Telephony.Config
{
  public interface IATTVirtualLineManager
  {
    List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>> GetAuthorisationLookupData(ATGuid a_userGuid);
  }

  public interface IATTConfigManager
  {
    IATTVirtualLineManager VirtualLineManager { get; }
  }

  public class ATTConfigManager
  {
    // One configuration for the whole server, whichever ATTConfigManager reads it.
    private static readonly ATTConfigManagerImpl m_shared = new ATTConfigManagerImpl();

    // a_server: whether it is read on the server (there is one configuration either way)
    public ATTConfigManager(bool a_server)
    {
    }

    public IATTConfigManager ConfigManager
    {
      get { return m_shared; }
    }

    private sealed class ATTConfigManagerImpl : IATTConfigManager
    {
      public IATTVirtualLineManager VirtualLineManager
      {
        get { return ATTVirtualLineManager.Instance; }
      }
    }
  }

  public class ATTVirtualLineManager : IATTVirtualLineManager
  {
    private readonly Dictionary<ATGuid, List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>>> m_linesByUser =
      new Dictionary<ATGuid, List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>>>();

    // The server's virtual-line manager (the one ATTConfigManager hands out).
    public static readonly ATTVirtualLineManager Instance = new ATTVirtualLineManager();

    // Assigns a virtual line to a user.
    public void AddLine(ATGuid a_userGuid, ATGuid a_lineGuid, ATGuid a_parentGuid, ATSecuredObjectImpl a_securedObject)
    {
      lock (m_linesByUser)
      {
        List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>> lines;
        if (!m_linesByUser.TryGetValue(a_userGuid, out lines))
        {
          lines = new List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>>();
          m_linesByUser.Add(a_userGuid, lines);
        }
        lines.RemoveAll(l => l.Item1 == a_lineGuid);
        lines.Add(Tuple.Create(a_lineGuid, a_parentGuid, a_securedObject));
      }
    }

    // Each entry: line guid, parent guid, secured object of the line. Empty when the user has none.
    public List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>> GetAuthorisationLookupData(ATGuid a_userGuid)
    {
      lock (m_linesByUser)
      {
        List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>> lines;
        if (m_linesByUser.TryGetValue(a_userGuid, out lines))
        {
          return new List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>>(lines);
        }
        return new List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>>();
      }
    }
  }
}
