// Stand-in for the host server's container manager contract (branches, config groups and their
// template containers), as the component calls it.
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Container
{
  public interface IATContainerManager
  {
    // Branches (tenants) below the organisation root; well-known branches are the web meeting,
    // federation and call-centre ones.
    List<ATBranch> BranchGetAll(bool a_includeWellKnown);
    ATBranch BranchGetNew(ATGuid a_parentGuid);

    // Config groups below a branch's default config group (the default group itself excluded).
    List<ATConfigGroup> ConfigGroupGetAll(ATGuid a_defaultConfigGroupGuid);
    ConcurrentDictionary<ATGuid, List<ATConfigGroup>> ConfigGroupGetAll(HashSet<ATGuid> a_defaultConfigGroupGuids);
    List<ATGuid> ConfigGroupGetGuidsAll(ATGuid a_defaultConfigGroupGuid);
    ATConfigGroup ConfigGroupGetNew(ATGuid a_parentGuid);
    ATGuid ConfigGroupGetBranchGuid(ATGuid a_configGroupGuid);
    ATGuid ConfigGroupGuidGetResContainer(ATGuid a_configGroupGuid);
    ATGuid ConfigGroupGuidGetResContainerVip(ATGuid a_configGroupGuid);
    ATConfigGroupTemplateContainer ConfigGroupTemplateContainerGetNew(ATGuid a_parentGuid, string a_name, string a_description);

    // Any container.
    ATGuid ContainerCreate(ATGuid a_parentGuid, ATContainer a_container);
    ATContainer ContainerGet(ATGuid a_guid);
    void ContainerSave(ATContainer a_container);
    void ContainerDelete(ATGuid a_guid);
    bool ContainerExists(ATGuid a_guid, string a_containerType);
  }
}
