// Stand-in for the host server's role manager (roles and role holders), kept in memory. Roles
// (a guid, a name and rights) are defined by the host with RoleSave; role holders are made and
// filled by the component, and their members get the rights of the holder's role on the secured
// objects whose role parent is the holder's owner (access check in ATSecuredObjectImpl).
// "Empty the user cache" requests are kept as notices (GetEmptyUserCacheNotices) and handed to the
// security manager's listeners (EventOnSecurityChanged), as are changes of the members of a user's
// role holder. The object registered with the loader under ObjectNameRoleManager is RoleManager.Instance.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.Role
{
  public class ATRole
  {
    public ATRole(ATGuid a_guid, string a_name, IEnumerable<string> a_rights)
    {
      Guid = a_guid;
      Name = a_name ?? string.Empty;
      Rights = a_rights == null ? new List<string>() : new List<string>(a_rights);
    }

    public ATGuid Guid { get; }
    public string Name { get; }
    public List<string> Rights { get; }

    internal ATRole Copy()
    {
      return new ATRole(Guid, Name, Rights);
    }
  }

  // One request to empty security caches: the general form (Params, null = all users) or the
  // form for one user (UserGuid, ContainerGuid, RoleHolderGuid).
  public class ATEmptyUserCacheNotice
  {
    internal ATEmptyUserCacheNotice(ATOnEmptyUserCacheParams a_params, ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid)
    {
      Params = a_params;
      UserGuid = a_userGuid;
      ContainerGuid = a_containerGuid;
      RoleHolderGuid = a_roleHolderGuid;
      Time = DateTime.UtcNow;
    }

    public ATOnEmptyUserCacheParams Params { get; }
    public ATGuid UserGuid { get; }
    public ATGuid ContainerGuid { get; }
    public ATGuid RoleHolderGuid { get; }
    public DateTime Time { get; }
  }

  public class RoleManager : IATRoleManager, IATRoleHolderManager
  {
    private sealed class RoleHolder
    {
      internal ATGuid Container;
      internal ATGuid Owner;
      internal string Name;
      internal ATGuid Role;
      internal readonly HashSet<ATGuid> Guids = new HashSet<ATGuid>();
      internal readonly HashSet<string> Addresses = new HashSet<string>();
    }

    private readonly object m_lock = new object();
    private readonly Dictionary<ATGuid, ATRole> m_roles = new Dictionary<ATGuid, ATRole>();
    private readonly Dictionary<ATGuid, RoleHolder> m_holders = new Dictionary<ATGuid, RoleHolder>();
    private readonly List<ATEmptyUserCacheNotice> m_notices = new List<ATEmptyUserCacheNotice>();

    public RoleManager()
    {
    }

    // The role manager registered with the loader.
    public static RoleManager Instance
    {
      get
      {
        var manager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameRoleManager) as RoleManager;
        if (manager == null)
        {
          throw new InvalidOperationException("No role manager is registered with the loader.");
        }
        return manager;
      }
    }

    #region roles

    public void RoleSave(ATRole a_role)
    {
      if (a_role == null)
      {
        throw new ArgumentNullException(nameof(a_role));
      }
      lock (m_lock)
      {
        m_roles[a_role.Guid] = a_role.Copy();
      }
    }

    public ATRole RoleGet(ATGuid a_roleGuid)
    {
      lock (m_lock)
      {
        ATRole role;
        if (!m_roles.TryGetValue(a_roleGuid, out role))
        {
          throw new KeyNotFoundException("Role " + a_roleGuid + " is not defined.");
        }
        return role.Copy();
      }
    }

    #endregion

    #region role holders

    public void CreateRoleHolder(ATGuid a_containerGuid, ATGuid a_roleHolderGuid, string a_name, ATGuid a_roleGuid, ATSearchListGuid a_members)
    {
      lock (m_lock)
      {
        RoleHolder holder = NewHolder(ATGuid.Empty, a_containerGuid, a_roleHolderGuid, a_name, a_roleGuid);
        if (a_members != null)
        {
          foreach (ATGuid guid in a_members)
          {
            holder.Guids.Add(guid);
          }
        }
      }
    }

    public void CreateRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, string a_name, ATGuid a_roleGuid, ATUri a_contact)
    {
      ATOnEmptyUserCacheParams change;
      lock (m_lock)
      {
        RoleHolder holder = NewHolder(a_userGuid, a_containerGuid, a_roleHolderGuid, a_name, a_roleGuid);
        Add(holder, a_contact);
        change = MembersChange(holder, a_contact);
      }
      ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, change);
    }

    public void CreateRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, string a_name, ATGuid a_roleGuid, HashSet<ATGuid> a_contactGuids, HashSet<string> a_contactAddresses)
    {
      ATOnEmptyUserCacheParams change;
      lock (m_lock)
      {
        RoleHolder holder = NewHolder(a_userGuid, a_containerGuid, a_roleHolderGuid, a_name, a_roleGuid);
        Add(holder, a_contactGuids, a_contactAddresses);
        change = MembersChange(holder, a_contactGuids, a_contactAddresses);
      }
      ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, change);
    }

    public void AddToRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, ATUri a_contact)
    {
      ATOnEmptyUserCacheParams change;
      lock (m_lock)
      {
        RoleHolder holder = Holder(a_containerGuid, a_roleHolderGuid);
        Add(holder, a_contact);
        change = MembersChange(holder, a_contact);
      }
      ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, change);
    }

    public void AddToRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, HashSet<ATGuid> a_contactGuids, HashSet<string> a_contactAddresses)
    {
      ATOnEmptyUserCacheParams change;
      lock (m_lock)
      {
        RoleHolder holder = Holder(a_containerGuid, a_roleHolderGuid);
        Add(holder, a_contactGuids, a_contactAddresses);
        change = MembersChange(holder, a_contactGuids, a_contactAddresses);
      }
      ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, change);
    }

    // The remove calls tolerate a role holder that is not there: there is nothing to remove.
    public void RemoveFromRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, ATUri a_contact, bool a_fireOnEmptyUserCache)
    {
      if (a_contact == null)
      {
        throw new ArgumentNullException(nameof(a_contact));
      }
      ATOnEmptyUserCacheParams change = null;
      lock (m_lock)
      {
        RoleHolder holder = FindHolder(a_containerGuid, a_roleHolderGuid);
        if (holder != null)
        {
          ATGuid guid;
          string address;
          Split(a_contact, out guid, out address);
          if (address == null)
          {
            holder.Guids.Remove(guid);
          }
          else
          {
            holder.Addresses.Remove(address);
          }
          change = MembersChange(holder, a_contact);
        }
      }
      if (change != null)
      {
        ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, change);
      }
      if (a_fireOnEmptyUserCache)
      {
        FireOnEmptyUserCache(a_userGuid, a_containerGuid, a_roleHolderGuid);
      }
    }

    public void RemoveFromRoleHolderMultiple(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, HashSet<ATGuid> a_contactGuids, HashSet<string> a_contactAddresses, bool a_fireOnEmptyUserCache)
    {
      ATOnEmptyUserCacheParams change = null;
      lock (m_lock)
      {
        RoleHolder holder = FindHolder(a_containerGuid, a_roleHolderGuid);
        if (holder != null)
        {
          if (a_contactGuids != null)
          {
            holder.Guids.ExceptWith(a_contactGuids);
          }
          if (a_contactAddresses != null)
          {
            holder.Addresses.ExceptWith(a_contactAddresses.Select(Normalize));
          }
          change = MembersChange(holder, a_contactGuids, a_contactAddresses);
        }
      }
      if (change != null)
      {
        ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, change);
      }
      if (a_fireOnEmptyUserCache)
      {
        FireOnEmptyUserCache(a_userGuid, a_containerGuid, a_roleHolderGuid);
      }
    }

    public void RemoveFromRoleHolderAll(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, bool a_fireOnEmptyUserCache)
    {
      ATOnEmptyUserCacheParams change = null;
      lock (m_lock)
      {
        RoleHolder holder = FindHolder(a_containerGuid, a_roleHolderGuid);
        if (holder != null)
        {
          change = MembersChange(holder, holder.Guids, holder.Addresses);
          holder.Guids.Clear();
          holder.Addresses.Clear();
        }
      }
      if (change != null)
      {
        ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, change);
      }
      if (a_fireOnEmptyUserCache)
      {
        FireOnEmptyUserCache(a_userGuid, a_containerGuid, a_roleHolderGuid);
      }
    }

    public bool RoleHolderContains(ATGuid a_roleHolderGuid, ATGuid a_memberGuid)
    {
      lock (m_lock)
      {
        RoleHolder holder;
        return m_holders.TryGetValue(a_roleHolderGuid, out holder) && holder.Guids.Contains(a_memberGuid);
      }
    }

    public bool RoleHolderContains(ATGuid a_roleHolderGuid, string a_memberAddress)
    {
      lock (m_lock)
      {
        RoleHolder holder;
        return m_holders.TryGetValue(a_roleHolderGuid, out holder) && holder.Addresses.Contains(Normalize(a_memberAddress));
      }
    }

    public void SetRoleInRoleHolder(ATGuid a_containerGuid, ATGuid a_roleHolderGuid, ATGuid a_roleGuid)
    {
      lock (m_lock)
      {
        Holder(a_containerGuid, a_roleHolderGuid).Role = a_roleGuid;
      }
    }

    // Empty when the role holder is not there.
    public ATGuid GetRoleOfRoleHolder(ATGuid a_containerGuid, ATGuid a_roleHolderGuid)
    {
      lock (m_lock)
      {
        RoleHolder holder = FindHolder(a_containerGuid, a_roleHolderGuid);
        return holder == null ? ATGuid.Empty : holder.Role;
      }
    }

    // For the access check of the secured objects whose role parent is a_ownerGuid: true when one
    // of the owner's role holders has one of a_principals as a member and its role grants a_right;
    // null otherwise (also when no role manager is registered).
    internal static bool? Decide(ATGuid a_ownerGuid, ICollection<ATGuid> a_principals, string a_right)
    {
      RoleManager manager;
      try
      {
        manager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameRoleManager) as RoleManager;
      }
      catch (ATException)
      {
        return null;
      }
      if (manager == null || a_ownerGuid.IsEmptyGuid)
      {
        return null;
      }
      lock (manager.m_lock)
      {
        foreach (RoleHolder holder in manager.m_holders.Values)
        {
          ATRole role;
          if (holder.Owner == a_ownerGuid && holder.Guids.Overlaps(a_principals)
              && manager.m_roles.TryGetValue(holder.Role, out role) && role.Rights.Contains(a_right))
          {
            return true;
          }
        }
      }
      return null;
    }

    #endregion

    #region user caches

    public void FireOnEmptyUserCache(ATOnEmptyUserCacheParams aParams)
    {
      var notice = new ATEmptyUserCacheNotice(aParams, ATGuid.Empty, ATGuid.Empty, ATGuid.Empty);
      lock (m_lock)
      {
        m_notices.Add(notice);
      }
      ATSecurityManager.Instance.FireOnSecurityChanged(notice.Time, aParams);
    }

    public void FireOnEmptyUserCache(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid)
    {
      var notice = new ATEmptyUserCacheNotice(null, a_userGuid, a_containerGuid, a_roleHolderGuid);
      lock (m_lock)
      {
        m_notices.Add(notice);
      }
      ATSecurityManager.Instance.FireOnSecurityChanged(notice.Time,
        new ATOnEmptyUserCacheParams(ATOnEmptyUserCacheParams.UserRelationshipChanges.None, a_userGuid, a_containerGuid));
    }

    // The requests so far, oldest first.
    public List<ATEmptyUserCacheNotice> GetEmptyUserCacheNotices()
    {
      lock (m_lock)
      {
        return new List<ATEmptyUserCacheNotice>(m_notices);
      }
    }

    #endregion

    private RoleHolder NewHolder(ATGuid a_ownerGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, string a_name, ATGuid a_roleGuid)
    {
      if (a_roleHolderGuid.IsEmptyGuid)
      {
        throw new ArgumentOutOfRangeException(nameof(a_roleHolderGuid));
      }
      if (m_holders.ContainsKey(a_roleHolderGuid))
      {
        throw new InvalidOperationException("Role holder " + a_roleHolderGuid + " exists already.");
      }
      var holder = new RoleHolder { Container = a_containerGuid, Owner = a_ownerGuid, Name = a_name ?? string.Empty, Role = a_roleGuid };
      m_holders[a_roleHolderGuid] = holder;
      return holder;
    }

    // The role holder in that container, or null.
    private RoleHolder FindHolder(ATGuid a_containerGuid, ATGuid a_roleHolderGuid)
    {
      RoleHolder holder;
      return m_holders.TryGetValue(a_roleHolderGuid, out holder) && holder.Container == a_containerGuid ? holder : null;
    }

    private RoleHolder Holder(ATGuid a_containerGuid, ATGuid a_roleHolderGuid)
    {
      RoleHolder holder = FindHolder(a_containerGuid, a_roleHolderGuid);
      if (holder == null)
      {
        throw new KeyNotFoundException("Role holder " + a_roleHolderGuid + " not found in container " + a_containerGuid + ".");
      }
      return holder;
    }

    // What a change of a holder's members tells the security manager's listeners: the holder's
    // user and the changed contacts, BlockedChanged for the blocked person role's holder,
    // ContactsChanged otherwise.
    private static ATOnEmptyUserCacheParams MembersChange(RoleHolder a_holder, IEnumerable<ATGuid> a_contactGuids, IEnumerable<string> a_contactAddresses)
    {
      ATOnEmptyUserCacheParams.UserRelationshipChanges changes = a_holder.Role == ATServices.RoleBlockedPerson
        ? ATOnEmptyUserCacheParams.UserRelationshipChanges.BlockedChanged
        : ATOnEmptyUserCacheParams.UserRelationshipChanges.ContactsChanged;
      return new ATOnEmptyUserCacheParams(changes, a_holder.Owner, a_holder.Container,
        new HashSet<ATGuid>(a_contactGuids ?? Enumerable.Empty<ATGuid>()), new HashSet<string>(a_contactAddresses ?? Enumerable.Empty<string>()));
    }

    private static ATOnEmptyUserCacheParams MembersChange(RoleHolder a_holder, ATUri a_contact)
    {
      ATGuid guid;
      string address;
      Split(a_contact, out guid, out address);
      return MembersChange(a_holder, address == null ? new[] { guid } : null, address == null ? null : new[] { address });
    }

    private static void Add(RoleHolder a_holder, ATUri a_contact)
    {
      if (a_contact == null)
      {
        throw new ArgumentNullException(nameof(a_contact));
      }
      ATGuid guid;
      string address;
      Split(a_contact, out guid, out address);
      if (address == null)
      {
        if (!guid.IsEmptyGuid)
        {
          a_holder.Guids.Add(guid);
        }
      }
      else if (address.Length > 0)
      {
        a_holder.Addresses.Add(address);
      }
    }

    private static void Add(RoleHolder a_holder, HashSet<ATGuid> a_contactGuids, HashSet<string> a_contactAddresses)
    {
      if (a_contactGuids != null)
      {
        a_holder.Guids.UnionWith(a_contactGuids.Where(g => !g.IsEmptyGuid));
      }
      if (a_contactAddresses != null)
      {
        a_holder.Addresses.UnionWith(a_contactAddresses.Where(a => !string.IsNullOrEmpty(a)).Select(Normalize));
      }
    }

    // A contact is a member by guid (an entity of this server) or by its SIP/XMPP address, in
    // the same lower-case form the component uses for address lists.
    private static void Split(ATUri a_contact, out ATGuid a_guid, out string a_address)
    {
      a_guid = ATGuid.Empty;
      a_address = null;
      if (a_contact.Kind == ATUri.UriKind.ExternalEntityAgent)
      {
        a_guid = a_contact.ToUserGuid();
      }
      else if (a_contact.Kind == ATUri.UriKind.ExternalFederation || a_contact.Kind == ATUri.UriKind.ExternalFederationXmppTel)
      {
        a_address = Normalize(a_contact.UserName + "@" + a_contact.Host);
      }
      else
      {
        a_address = Normalize(a_contact.Value);
      }
    }

    private static string Normalize(string a_address)
    {
      return (a_address ?? string.Empty).ToLowerInvariant();
    }
  }
}
