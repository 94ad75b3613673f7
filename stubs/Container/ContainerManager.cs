// Stand-in for the host server's container manager: branches, config groups and template
// containers kept in memory as a tree (organisation root > branch > default config group >
// further config groups; template containers below branches and config groups). It stores a
// copy of what it is given and hands out copies, so a caller changes nothing until it saves.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.Container
{
  public class ContainerManager : IATContainerManager
  {
    private readonly object m_lock = new object();
    private readonly Dictionary<ATGuid, ATContainer> m_containers = new Dictionary<ATGuid, ATContainer>();
    // Creation order, so lists come back in the order the containers were made.
    private readonly List<ATGuid> m_order = new List<ATGuid>();

    public ContainerManager()
    {
    }

    public List<ATBranch> BranchGetAll(bool a_includeWellKnown)
    {
      lock (m_lock)
      {
        return All<ATBranch>()
          .Where(b => a_includeWellKnown || !IsWellKnownBranch(b.ObjectGuid))
          .Select(b => (ATBranch)b.Copy())
          .ToList();
      }
    }

    public ATBranch BranchGetNew(ATGuid a_parentGuid)
    {
      var branch = new ATBranch();
      branch.ObjectGuid = ATGuid.NewGuid();
      branch.ParentObjectGuid = a_parentGuid;
      return branch;
    }

    public List<ATConfigGroup> ConfigGroupGetAll(ATGuid a_defaultConfigGroupGuid)
    {
      lock (m_lock)
      {
        return ChildGroups(a_defaultConfigGroupGuid).Select(g => (ATConfigGroup)g.Copy()).ToList();
      }
    }

    public ConcurrentDictionary<ATGuid, List<ATConfigGroup>> ConfigGroupGetAll(HashSet<ATGuid> a_defaultConfigGroupGuids)
    {
      if (a_defaultConfigGroupGuids == null)
      {
        throw new ArgumentNullException(nameof(a_defaultConfigGroupGuids));
      }
      var result = new ConcurrentDictionary<ATGuid, List<ATConfigGroup>>();
      lock (m_lock)
      {
        foreach (ATGuid guid in a_defaultConfigGroupGuids)
        {
          if (Find<ATConfigGroup>(guid) != null)
          {
            result[guid] = ChildGroups(guid).Select(g => (ATConfigGroup)g.Copy()).ToList();
          }
        }
      }
      return result;
    }

    public List<ATGuid> ConfigGroupGetGuidsAll(ATGuid a_defaultConfigGroupGuid)
    {
      lock (m_lock)
      {
        return ChildGroups(a_defaultConfigGroupGuid).Select(g => g.ObjectGuid).ToList();
      }
    }

    public ATConfigGroup ConfigGroupGetNew(ATGuid a_parentGuid)
    {
      var group = new ATConfigGroup();
      group.ObjectGuid = ATGuid.NewGuid();
      group.ParentObjectGuid = a_parentGuid;
      lock (m_lock)
      {
        group.GuidBranch = BranchOf(a_parentGuid);
      }
      return group;
    }

    public ATGuid ConfigGroupGetBranchGuid(ATGuid a_configGroupGuid)
    {
      lock (m_lock)
      {
        return Find<ATConfigGroup>(a_configGroupGuid) == null ? ATGuid.Empty : BranchOf(a_configGroupGuid);
      }
    }

    public ATGuid ConfigGroupGuidGetResContainer(ATGuid a_configGroupGuid)
    {
      lock (m_lock)
      {
        ATConfigGroup group = Find<ATConfigGroup>(a_configGroupGuid);
        return group == null ? ATGuid.Empty : group.GuidResContainer;
      }
    }

    public ATGuid ConfigGroupGuidGetResContainerVip(ATGuid a_configGroupGuid)
    {
      lock (m_lock)
      {
        ATConfigGroup group = Find<ATConfigGroup>(a_configGroupGuid);
        return group == null ? ATGuid.Empty : group.GuidResContainerVip;
      }
    }

    public ATConfigGroupTemplateContainer ConfigGroupTemplateContainerGetNew(ATGuid a_parentGuid, string a_name, string a_description)
    {
      var container = new ATConfigGroupTemplateContainer();
      container.ObjectGuid = ATGuid.NewGuid();
      container.ParentObjectGuid = a_parentGuid;
      container.Name = a_name ?? string.Empty;
      container.Description = a_description ?? string.Empty;
      container.ObjectName = container.Name;
      return container;
    }

    // Stores a copy below a_parentGuid. An empty object guid gets a new one, which is also set on
    // the given object; the guid is returned.
    public ATGuid ContainerCreate(ATGuid a_parentGuid, ATContainer a_container)
    {
      if (a_container == null)
      {
        throw new ArgumentNullException(nameof(a_container));
      }
      lock (m_lock)
      {
        if (a_container.ObjectGuid.IsEmptyGuid)
        {
          a_container.ObjectGuid = ATGuid.NewGuid();
        }
        ATGuid guid = a_container.ObjectGuid;
        if (m_containers.ContainsKey(guid))
        {
          throw new ATContainerExceptionContainerExists(new ATResourceString("AtlasSrv", "ids_exceptionContainerExistsGuid", guid.ToString()));
        }
        a_container.ParentObjectGuid = a_parentGuid;
        if (string.IsNullOrEmpty(a_container.ObjectName))
        {
          a_container.ObjectName = guid.ToString();
        }
        a_container.DN = BuildDN(a_container.ObjectName, a_parentGuid);
        if (a_container is ATConfigGroup group && group.GuidBranch.IsEmptyGuid)
        {
          group.GuidBranch = BranchOf(a_parentGuid);
        }
        m_containers[guid] = a_container.Copy();
        m_order.Add(guid);
        return guid;
      }
    }

    public ATContainer ContainerGet(ATGuid a_guid)
    {
      lock (m_lock)
      {
        ATContainer container;
        return m_containers.TryGetValue(a_guid, out container) ? container.Copy() : null;
      }
    }

    // Overwrites the stored object; its place in the tree (parent, DN) stays as it was created.
    public void ContainerSave(ATContainer a_container)
    {
      if (a_container == null)
      {
        throw new ArgumentNullException(nameof(a_container));
      }
      lock (m_lock)
      {
        ATContainer stored;
        if (!m_containers.TryGetValue(a_container.ObjectGuid, out stored) || stored.GetType() != a_container.GetType())
        {
          throw NotFound(a_container.ObjectGuid);
        }
        ATContainer copy = a_container.Copy();
        copy.ParentObjectGuid = stored.ParentObjectGuid;
        copy.DN = stored.DN;
        m_containers[copy.ObjectGuid] = copy;
      }
    }

    public void ContainerDelete(ATGuid a_guid)
    {
      lock (m_lock)
      {
        if (!m_containers.Remove(a_guid))
        {
          throw NotFound(a_guid);
        }
        m_order.Remove(a_guid);
      }
    }

    // a_containerType is a kind name such as "ATContainerServices.Branch"; an empty one accepts
    // any kind.
    public bool ContainerExists(ATGuid a_guid, string a_containerType)
    {
      lock (m_lock)
      {
        ATContainer container;
        if (!m_containers.TryGetValue(a_guid, out container))
        {
          return false;
        }
        return string.IsNullOrEmpty(a_containerType) || container.ContainerType == a_containerType;
      }
    }

    // For the template manager: the parent of a container, when this manager holds it.
    internal bool TryGetParent(ATGuid a_guid, out ATGuid a_parentGuid)
    {
      lock (m_lock)
      {
        ATContainer container;
        if (m_containers.TryGetValue(a_guid, out container))
        {
          a_parentGuid = container.ParentObjectGuid;
          return true;
        }
        a_parentGuid = ATGuid.Empty;
        return false;
      }
    }

    private IEnumerable<T> All<T>() where T : ATContainer
    {
      return m_order.Select(g => m_containers[g]).OfType<T>();
    }

    private T Find<T>(ATGuid a_guid) where T : ATContainer
    {
      ATContainer container;
      return m_containers.TryGetValue(a_guid, out container) ? container as T : null;
    }

    private IEnumerable<ATConfigGroup> ChildGroups(ATGuid a_parentGuid)
    {
      return All<ATConfigGroup>().Where(g => g.ParentObjectGuid == a_parentGuid);
    }

    // The branch a container belongs to: the container itself or the nearest branch above it.
    private ATGuid BranchOf(ATGuid a_guid)
    {
      var seen = new HashSet<ATGuid>();
      ATGuid current = a_guid;
      while (seen.Add(current))
      {
        ATContainer container;
        if (!m_containers.TryGetValue(current, out container))
        {
          return ATGuid.Empty;
        }
        if (container is ATBranch)
        {
          return current;
        }
        if (container is ATConfigGroup group && !group.GuidBranch.IsEmptyGuid)
        {
          return group.GuidBranch;
        }
        current = container.ParentObjectGuid;
      }
      return ATGuid.Empty;
    }

    private string BuildDN(string a_objectName, ATGuid a_parentGuid)
    {
      string rdn = "cn=" + a_objectName;
      ATContainer parent;
      if (m_containers.TryGetValue(a_parentGuid, out parent) && !string.IsNullOrEmpty(parent.DN))
      {
        return rdn + ", " + parent.DN;
      }
      return rdn;
    }

    private static bool IsWellKnownBranch(ATGuid a_guid)
    {
      return a_guid == ATServices.WebMeetingBranchGuid
        || a_guid == ATServices.FederationExtBranchGuid
        || a_guid == ATServices.CallCenterBranchGuid;
    }

    private static ATContainerExceptionContainerNotFound NotFound(ATGuid a_guid)
    {
      return new ATContainerExceptionContainerNotFound(new ATResourceString("AtlasSrv", "ids_exceptionContainerNotFoundGuid", a_guid));
    }
  }
}
