// Stand-in for the host server's client configuration manager: the server tells connected
// clients that configuration sections of a user, config group or branch changed. There are no
// clients here, so each notification is kept in a list (GetChanges) in the order it came.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.ClientConfig
{
  // One notification: which sections changed, and for whom.
  public class ATClientConfigSection
  {
    internal ATClientConfigSection(CCServerSectionType a_sections)
    {
      Sections = a_sections;
      BranchGuid = ATGuid.Empty;
      ConfigGroupGuids = new List<ATGuid>();
      UserGuid = ATGuid.Empty;
      Time = DateTime.UtcNow;
    }

    public CCServerSectionType Sections { get; }
    public ATGuid BranchGuid { get; internal set; }
    public List<ATGuid> ConfigGroupGuids { get; internal set; }
    public ATGuid UserGuid { get; internal set; }
    // The function whose template changed, where the caller names one.
    public string Function { get; internal set; }
    // The trailing bool argument of the long notification forms; the component passes true.
    public bool Flag { get; internal set; }
    public DateTime Time { get; }
  }

  public interface IATClientConfigSrvManager
  {
    void FireOnSectionChangedUser(ATGuid a_userGuid, CCServerSectionType a_sections);
    void FireOnSectionChangedBranch(ATGuid a_branchGuid, CCServerSectionType a_sections);
    void FireOnSectionChangedBranch(object a_sender, string a_function, ATGuid a_branchGuid, CCServerSectionType a_sections, bool a_flag);
    void FireOnSectionChangedConfigGroup(object a_sender, string a_function, ATGuid a_branchGuid, List<ATGuid> a_configGroupGuids, CCServerSectionType a_sections, bool a_flag);
  }

  // The contract the loader hands out under ("ClientConfig", "ClientConfig.Manager").
  public interface IATCCSrvManager : IATClientConfigSrvManager
  {
  }

  public class ClientConfigManager : IATCCSrvManager
  {
    private readonly object m_lock = new object();
    private readonly List<ATClientConfigSection> m_changes = new List<ATClientConfigSection>();

    public ClientConfigManager()
    {
    }

    public void FireOnSectionChangedUser(ATGuid a_userGuid, CCServerSectionType a_sections)
    {
      Record(new ATClientConfigSection(a_sections) { UserGuid = a_userGuid });
    }

    public void FireOnSectionChangedBranch(ATGuid a_branchGuid, CCServerSectionType a_sections)
    {
      Record(new ATClientConfigSection(a_sections) { BranchGuid = a_branchGuid });
    }

    // a_sender (the user manager) is not kept.
    public void FireOnSectionChangedBranch(object a_sender, string a_function, ATGuid a_branchGuid, CCServerSectionType a_sections, bool a_flag)
    {
      Record(new ATClientConfigSection(a_sections) { BranchGuid = a_branchGuid, Function = a_function, Flag = a_flag });
    }

    public void FireOnSectionChangedConfigGroup(object a_sender, string a_function, ATGuid a_branchGuid, List<ATGuid> a_configGroupGuids, CCServerSectionType a_sections, bool a_flag)
    {
      Record(new ATClientConfigSection(a_sections)
      {
        BranchGuid = a_branchGuid,
        ConfigGroupGuids = a_configGroupGuids == null ? new List<ATGuid>() : new List<ATGuid>(a_configGroupGuids),
        Function = a_function,
        Flag = a_flag
      });
    }

    // The notifications so far, oldest first.
    public List<ATClientConfigSection> GetChanges()
    {
      lock (m_lock)
      {
        return new List<ATClientConfigSection>(m_changes);
      }
    }

    internal void Record(ATClientConfigSection a_section)
    {
      lock (m_lock)
      {
        m_changes.Add(a_section);
      }
    }
  }
}
