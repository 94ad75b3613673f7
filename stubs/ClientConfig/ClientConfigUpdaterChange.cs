// Stand-in for the host server's static client configuration updater: passes a change of a
// branch or config group on to the client configuration manager registered with the loader
// ("ClientConfig", "ClientConfig.Manager"), which keeps it.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas
{
  public static class ClientConfigUpdaterChange
  {
    public static void FireOnSectionChangedBranch(ATGuid a_branchGuid, CCServerSectionType a_sections)
    {
      Manager.FireOnSectionChangedBranch(a_branchGuid, a_sections);
    }

    // a_updatedSection receives the notification as kept.
    public static void FireOnSectionChangedConfigGroup(ATGuid a_branchGuid, ATGuid a_configGroupGuid, CCServerSectionType a_sections, ref ATClientConfigSection a_updatedSection)
    {
      var section = new ATClientConfigSection(a_sections)
      {
        BranchGuid = a_branchGuid,
        ConfigGroupGuids = new List<ATGuid> { a_configGroupGuid }
      };
      Manager.Record(section);
      a_updatedSection = section;
    }

    private static ClientConfigManager Manager
    {
      get
      {
        var manager = ATLoaderServices.GetObject("ClientConfig", "ClientConfig.Manager") as ClientConfigManager;
        if (manager == null)
        {
          throw new InvalidOperationException("No client configuration manager is registered with the loader.");
        }
        return manager;
      }
    }
  }
}
