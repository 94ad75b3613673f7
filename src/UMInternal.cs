// The user manager's own data layer behind UMMain.Cfg: loads users, groups and own settings from the
// directory into the in-memory collections (UMCollectUser, UMCollectGroup, UMCollectAuth), writes
// users and groups back through USRUser / USRGroup and keeps the collections and the authorisation
// maps in step. It is also the user store of the authentication (IUMAuthentication).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.User
{
  internal class UMInternal : IUMAuthentication
  {
    // Key of the user manager's data version (ATDataServices.GetVersion/SetVersion).
    internal static readonly string VersionID = "UserManager";

    private const string LogSource = "UMInternal";

    // A well-known group the user manager needs; created at load when it is missing.
    private sealed class WellknownGroup
    {
      internal ATGuid Guid;
      internal string Name;
      internal string Description;
      internal bool Virtual;
    }

    private readonly UMCollectUser m_collectUser = new UMCollectUser();
    private readonly UMCollectGroup m_collectGroup = new UMCollectGroup();
    private readonly UMCollectAuth m_collectAuth = new UMCollectAuth();

    // Event registrations of other modules: key -> module id.
    private readonly Dictionary<string, string> m_eventModules = new Dictionary<string, string>();

    private UMMain m_currentUMMain;

    internal UMCollectUser CollectUser
    {
      get { return m_collectUser; }
    }

    internal UMCollectGroup CollectGroup
    {
      get { return m_collectGroup; }
    }

    internal UMCollectAuth CollectAuth
    {
      get { return m_collectAuth; }
    }

    internal UMMain CurrentUMMain
    {
      get { return m_currentUMMain; }
      set { m_currentUMMain = value; }
    }

    // When true, the members of the well-known group "users" are not stored: USRGroup.DBReadGroup
    // takes all normal users instead. This layer stores them (the group is written like any other).
    internal bool OptimizeGroupUsers
    {
      get { return false; }
    }

    #region load

    // Reads users, their own settings and groups from the directory into the collections, creates the
    // missing well-known groups and builds the authorisation maps.
    internal void LoadCurrentConfiguration(UMMain a_main)
    {
      const string source = LogSource + ".LoadCurrentConfiguration";
      if (a_main == null)
      {
        throw new ArgumentNullException(nameof(a_main));
      }
      m_currentUMMain = a_main;
      TakeOverEventRegistrations(a_main.Cfg);

      UserLogServices.LOG_INFO(source, "ids_EmptyResource", ResX.Ids_LogLoadUserBegin);
      Stopwatch watch = Stopwatch.StartNew();
      try
      {
        ClearConfiguration();
        LoadAssemblyUsers();
        LoadUsers();
        LoadGroups();
        ConvertDnMembers();
        EnsureWellknownGroups();
        FillAuthMaps();
      }
      catch (Exception ex)
      {
        UserLogServices.LOG_ERROR(source, "ids_EmptyResource", ResX.Ids_LogLoadUserEnd_Exception(ex.Message));
        throw;
      }
      watch.Stop();
      UserLogServices.LOG_INFO(source, "ids_EmptyResource",
        ResX.Ids_LogLoadUserEnd(m_collectUser.GetNormalUserCount(), (int)watch.Elapsed.TotalSeconds));
    }

    internal void ClearConfiguration()
    {
      m_collectUser.ClearAll();
      m_collectGroup.ClearAll();
      m_collectAuth.ClearAll();
    }

    // The built-in users that loaded assemblies declare ([assembly: ATWellknownUser(id, name)]).
    private void LoadAssemblyUsers()
    {
      foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
      {
        try
        {
          foreach (ATWellknownUserAttribute attribute in assembly.GetCustomAttributes(typeof(ATWellknownUserAttribute), false))
          {
            m_collectUser.AddAssemblyUserToMap(attribute);
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_DEBUG(LogSource + ".LoadAssemblyUsers", "Assembly {0}: {1}", assembly.FullName, ex.Message);
        }
      }
    }

    private void LoadUsers()
    {
      const string source = LogSource + ".LoadUsers";
      foreach (ATGuid guid in ATDirectoryServices.GetObjectGuidsOfClass(typeof(USRUser)))
      {
        USRUser user;
        try
        {
          user = USRUser.CreateInstanceFromDirectory(guid, null);
          m_collectUser.AddNormalUserToMap(user);
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_ERROR(source, "ids_EmptyResource",
            ResX.Ids_LogCannotLoadUser_Exception(guid, UMMain.GetXmppDomainFromCache(), ex.Message));
          continue;
        }

        if (user.OwnSettings.IsEmptyGuid)
        {
          continue;
        }
        try
        {
          m_collectUser.AddUserOwnSettingsToCache(USROwnSettings.CreateInstanceFromDirectory(user.OwnSettings));
        }
        catch (ATDirectoryUnknownObjectException)
        {
          // Own settings are created with the first photo or client data.
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING(source, "ids_EmptyResource",
            "Cannot load own settings " + user.OwnSettings + " of user " + guid + ". Exception: " + ex.Message);
        }
      }
    }

    private void LoadGroups()
    {
      const string source = LogSource + ".LoadGroups";
      foreach (ATGuid guid in ATDirectoryServices.GetObjectGuidsOfClass(typeof(USRGroup)))
      {
        try
        {
          USRGroup group = USRGroup.DBReadGroup(guid, this);
          m_collectGroup.AddGroupToMap(group);
          if (group.VirtualGroup)
          {
            m_collectGroup.AddVirtualGroupToMap(group);
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_ERROR(source, "ids_EmptyResource",
            ResX.Ids_LogCannotLoadGroup_Exception(guid, UMMain.GetXmppDomainFromCache(), ex.Message));
        }
      }
    }

    // Groups may still name members by DN ("member"); they become member guids.
    private void ConvertDnMembers()
    {
      const string source = LogSource + ".ConvertDnMembers";
      Dictionary<string, ATGuid> userDns = null;
      foreach (ATGuid groupGuid in m_collectGroup.GetAllGroupGuidsFromMap())
      {
        USRGroup group = m_collectGroup.GetGroupFromMap(groupGuid);
        string[] dns = group == null ? null : group.GetDnMembers();
        if (dns == null || dns.Length == 0)
        {
          continue;
        }
        if (userDns == null)
        {
          userDns = new Dictionary<string, ATGuid>(StringComparer.OrdinalIgnoreCase);
          foreach (ATGuid userGuid in m_collectUser.GetAllNormalUserGuidsFromMap())
          {
            USRUser user = m_collectUser.GetNormalUserFromMap(userGuid);
            if (user != null && !user.IsNullOrEmptyDN())
            {
              userDns[user.DN] = user.ObjectGuid;
            }
          }
        }
        foreach (string dn in dns)
        {
          ATGuid memberGuid;
          if (userDns.TryGetValue(dn, out memberGuid))
          {
            group.AddMember(memberGuid);
          }
          else if (m_collectGroup.ContainsGroupWithDN(dn))
          {
            group.AddMember(m_collectGroup.GetGroupFromMapDn(dn).ObjectGuid);
          }
          else
          {
            UserLogServices.LOG_WARNING(source, "ids_EmptyResource", "Group " + group.ObjectGuid + ": unknown member " + dn);
          }
        }
        group.RemoveAllDnMembers();
        try
        {
          group.DBWriteGroup(this);
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING(source, "ids_EmptyResource", "Cannot write group " + group.ObjectGuid + ". Exception: " + ex.Message);
        }
      }
    }

    private static WellknownGroup[] GetWellknownGroups()
    {
      return new WellknownGroup[]
      {
        new WellknownGroup { Guid = ATServices.GroupXSUserGuid, Name = ResX.Ids_WellknownGroupXSUserDisplName, Description = ResX.Ids_WellknownGroupXSUserDescr, Virtual = false },
        new WellknownGroup { Guid = ATServices.GroupXSAdminGuid, Name = ResX.Ids_WellknownGroupXSAdminDisplName, Description = ResX.Ids_WellknownGroupXSAdminDescr, Virtual = false },
        new WellknownGroup { Guid = ATServices.GroupXSAllGuid, Name = ResX.Ids_WellknownGroupXSAllDisplName, Description = ResX.Ids_WellknownGroupXSAllDescr, Virtual = true },
        new WellknownGroup { Guid = ATServices.GroupXSExternalContacts, Name = ResX.Ids_WellknownGroupXSExternalContactsDisplName, Description = ResX.Ids_WellknownGroupXSExternalContactsDescr, Virtual = true },
      };
    }

    // The well-known groups live below the configuration root, cannot be deleted, and keep their guid.
    private void EnsureWellknownGroups()
    {
      const string source = LogSource + ".EnsureWellknownGroups";
      foreach (WellknownGroup wellknown in GetWellknownGroups())
      {
        USRGroup group = m_collectGroup.GetGroupFromMap(wellknown.Guid);
        if (group == null)
        {
          try
          {
            group = USRGroup.CreateInstanceWellknown(wellknown.Guid, "XSGroupTypeWellknown", wellknown.Name, wellknown.Description, wellknown.Virtual, false);
            group.DBInsertGroup(USRGroup.GetRDNAttribute(group), USRGroup.GetRDNValue(group), ATDirectoryServices.ConfigurationRootGuid, this);
            m_collectGroup.AddGroupToMap(group);
            if (group.VirtualGroup)
            {
              m_collectGroup.AddVirtualGroupToMap(group);
            }
          }
          catch (Exception ex)
          {
            UserLogServices.LOG_ERROR(source, "ids_EmptyResource", ResX.Ids_LogCannotLoadWellknownGroup_Exception(wellknown.Name, wellknown.Guid, ex.Message));
          }
        }
        else if (group.AllowDelete || group.VirtualGroup != wellknown.Virtual)
        {
          try
          {
            group.AllowDelete = false;
            group.VirtualGroup = wellknown.Virtual;
            group.DBWriteGroup(this);
            if (group.VirtualGroup)
            {
              m_collectGroup.AddVirtualGroupToMap(group);
            }
          }
          catch (Exception ex)
          {
            UserLogServices.LOG_ERROR(source, "ids_EmptyResource", ResX.Ids_LogCannotUpdateWellknownGroup_Exception(wellknown.Name, wellknown.Guid, ex.Message));
          }
        }
      }
    }

    // Membership first: the privileges of a user or group are accumulated over the memberships the
    // auth collection holds, so the new membership map is put in place before the privileges are filled.
    private void FillAuthMaps()
    {
      Dictionary<ATGuid, HashSet<ATGuid>> membership = new Dictionary<ATGuid, HashSet<ATGuid>>();
      m_collectAuth.FillMapGroupMembershipForAllUsersAndGroups(membership, m_collectUser, m_collectGroup);
      m_collectAuth.ReplaceAll(membership, new ATMapGuidToObject(), new ATMapStringToObject());

      ATMapGuidToObject privileges = new ATMapGuidToObject();
      m_collectAuth.FillMapPrivilegeForAllUsersAndGroups(privileges, m_collectUser, m_collectGroup);

      ATMapStringToObject systemMembership = new ATMapStringToObject();
      m_collectAuth.FillMapSystemMembershipForAllUsers(systemMembership, m_collectUser);

      m_collectAuth.ReplaceAll(membership, privileges, systemMembership);
    }

    #endregion

    #region users

    // Throws ATUserExceptionUserExists when another user (not a_userGuid) of the given kinds has the account name.
    internal void IsAccountNameInUseWithException(string a_accountName, ATGuid a_userGuid, ATUserIncludeFlag a_userIncludeFlag)
    {
      if (m_collectUser.IsAccountNameInMap(a_accountName, a_userGuid, a_userIncludeFlag))
      {
        UserLogServices.LOG_DEBUG(LogSource + ".IsAccountNameInUseWithException", "Account name {0} is in use.", a_accountName);
        throw new ATUserExceptionUserExists(ResX.Ids_ExceptionUserExistsAccountObj(a_accountName));
      }
    }

    // A copy of the user to be changed and saved with UpdateUser: read from the directory (so every
    // stored attribute is there) with the state this user manager holds for the user.
    internal USRUser CheckBeforeModify(USRUser a_user)
    {
      if (a_user == null)
      {
        throw new ArgumentNullException(nameof(a_user));
      }
      USRUser copy = USRUser.CreateInstanceFromDirectory(a_user.ObjectGuid, null);
      if (copy.ModifyTimeStamp != a_user.ModifyTimeStamp)
      {
        UserLogServices.LOG_DEBUG(LogSource + ".CheckBeforeModify", "User {0} was changed in the directory ({1}, held {2}).",
          a_user.ObjectGuid, copy.ModifyTimeStamp, a_user.ModifyTimeStamp);
      }
      bool privilegeChanged, systemIdChanged;
      ATSearchListString oldSystemIds;
      copy.InitForUpdate(a_user, out privilegeChanged, out systemIdChanged, out oldSystemIds);
      copy.IsWebUser = a_user.IsWebUser;
      copy.UserType = a_user.UserType;
      return copy;
    }

    // Inserts a new user (with its own containers) below a_parentGuid and adds it to the collections.
    internal void SetupUser(ATGuid a_parentGuid, USRUser a_user)
    {
      if (a_user == null)
      {
        throw new ArgumentNullException(nameof(a_user));
      }
      if (a_user.ObjectGuid.IsEmptyGuid)
      {
        throw new ArgumentOutOfRangeException(nameof(a_user), "The user needs its guid before it is set up.");
      }
      IsAccountNameInUseWithException(a_user.AccountName, a_user.ObjectGuid, ATUserIncludeFlag.All);

      if (string.IsNullOrEmpty(a_user.UserKey))
      {
        a_user.InitKey();
      }
      // Containers and own settings belong to this user alone (a duplicated user brings the guids of another).
      a_user.PublicContainer = ATGuid.EmptyGuid();
      a_user.PrivateContainer = ATGuid.EmptyGuid();
      a_user.OwnSettings = ATGuid.NewGuid();

      a_user.Insert(USRUser.GetRDNAttribute(a_user), USRUser.GetRDNValue(a_user), a_parentGuid);
      try
      {
        USRPublicResourceContainer publicContainer = new USRPublicResourceContainer();
        publicContainer.Insert("cn=PublicContainer", a_user.ObjectGuid);
        USRPrivateResourceContainer privateContainer = new USRPrivateResourceContainer();
        privateContainer.Insert("cn=PrivateContainer", a_user.ObjectGuid);
        a_user.PublicContainer = publicContainer.ObjectGuid;
        a_user.PrivateContainer = privateContainer.ObjectGuid;
        a_user.Modify(false);

        m_collectUser.AddNormalUserToMap(a_user);
      }
      catch
      {
        try
        {
          a_user.Delete();
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_DEBUG(LogSource + ".SetupUser", "Cannot remove user {0} again: {1}", a_user.ObjectGuid, ex.Message);
        }
        throw;
      }
      m_collectAuth.FillMapsForUser(a_user, true, true, true, null, m_collectUser, m_collectGroup);
    }

    // Stores the user and puts it in place of the held one.
    // a_oldAccountName: the account name before the change ("" = the held user's).
    // a_bUpdateSystemMembership: point the system-id map (login by SID / system id) to this object, for a
    //   change of the login state it holds (lock, password); a caller that changes the system ids
    //   themselves passes false and updates that map with FillMapsForUser.
    // a_bLoginChanged: account, password, login mode or lock changed; the modules are told.
    internal void UpdateUser(USRUser a_user, string a_oldAccountName = "", bool a_bUpdateSystemMembership = true, bool a_bLoginChanged = true)
    {
      if (a_user == null)
      {
        throw new ArgumentNullException(nameof(a_user));
      }
      IsAccountNameInUseWithException(a_user.AccountName, a_user.ObjectGuid, ATUserIncludeFlag.All);

      string oldAccountName = a_oldAccountName;
      if (string.IsNullOrEmpty(oldAccountName))
      {
        USRUser held = m_collectUser.GetNormalUserFromMap(a_user.ObjectGuid);
        oldAccountName = held == null ? a_user.AccountName : held.AccountName;
      }

      a_user.Modify(false);
      m_collectUser.UpdateUserInMap(a_user, oldAccountName, ATUserIncludeFlag.NormalUser);
      if (a_bUpdateSystemMembership)
      {
        m_collectAuth.UpdateUserInMapSystemMembership(a_user);
      }
      m_collectAuth.RemoveFromTokenCache(a_user.ObjectGuid);

      if (a_bLoginChanged)
      {
        FireOnUserAtlasLoginChanged(a_user.ObjectGuid, (a_user.AccountName, oldAccountName), false);
      }
    }

    // Gives the stored user the new RDN (and the object name it carries).
    internal void UserRename(USRUser a_user, string a_newRdn)
    {
      if (a_user == null)
      {
        throw new ArgumentNullException(nameof(a_user));
      }
      a_user.SetRdn(a_newRdn);
      a_user.SetObjectName(GetRdnValue(a_newRdn));
      a_user.Modify(true);
      m_collectUser.RenameUserInMap(a_user);
      m_collectAuth.RemoveFromTokenCache(a_user.ObjectGuid);
    }

    // Removes the user (with containers and own settings) from the directory and the collections.
    // The caller takes it out of its groups.
    internal void DeleteUser(USRUser a_user)
    {
      if (a_user == null)
      {
        throw new ArgumentNullException(nameof(a_user));
      }
      try
      {
        a_user.Delete();
      }
      catch (ATDirectoryUnknownObjectException ex)
      {
        UserLogServices.LOG_WARNING(LogSource + ".DeleteUser", "ids_EmptyResource", "User " + a_user.ObjectGuid + " is not in the directory: " + ex.Message);
      }
      m_collectAuth.RemoveUserFromMap(a_user.ObjectGuid, a_user);
      m_collectUser.RemoveNormalUserFromMap(a_user.AccountName, a_user.ObjectGuid);
      m_collectUser.RemoveUserOwnSettingsFromCache(a_user.ObjectGuid);
    }

    internal byte[] GetPhoto(ATGuid a_userGuid)
    {
      USROwnSettings ownSettings = m_collectUser.GetUserOwnSettingsFromCache(a_userGuid);
      byte[] photo = ownSettings == null ? null : ownSettings.Photo;
      return photo == null ? null : (byte[])photo.Clone();
    }

    internal bool HasPhoto(ATGuid a_userGuid)
    {
      USROwnSettings ownSettings = m_collectUser.GetUserOwnSettingsFromCache(a_userGuid);
      return ownSettings != null && ownSettings.Photo != null && ownSettings.Photo.Length > 0;
    }

    #endregion

    #region groups

    internal void SetupGroup(ATGuid a_parentGuid, USRGroup a_group, bool a_bUpdateAuthMap)
    {
      if (a_group == null)
      {
        throw new ArgumentNullException(nameof(a_group));
      }
      a_group.DBInsertGroup(USRGroup.GetRDNAttribute(a_group), USRGroup.GetRDNValue(a_group), a_parentGuid, this);
      try
      {
        m_collectGroup.AddGroupToMap(a_group);
        if (a_group.VirtualGroup)
        {
          m_collectGroup.AddVirtualGroupToMap(a_group);
        }
      }
      catch
      {
        try
        {
          a_group.Delete();
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_DEBUG(LogSource + ".SetupGroup", "Cannot remove group {0} again: {1}", a_group.ObjectGuid, ex.Message);
        }
        throw;
      }
      if (a_bUpdateAuthMap)
      {
        m_collectAuth.FillMapsForGroup(m_collectUser, m_collectGroup);
      }
    }

    // Stores the group and puts it in place of the held one; a_bUpdateAuthMaps: its privileges changed.
    internal void UpdateGroup(USRGroup a_group, bool a_bUpdateAuthMaps)
    {
      if (a_group == null)
      {
        throw new ArgumentNullException(nameof(a_group));
      }
      a_group.DBWriteGroup(this);
      m_collectGroup.UpdateGroupInMap(a_group);
      if (a_group.VirtualGroup)
      {
        m_collectGroup.AddVirtualGroupToMap(a_group);
      }
      if (a_bUpdateAuthMaps)
      {
        m_collectAuth.FillMapsForGroup(m_collectUser, m_collectGroup);
      }
    }

    // Removes the group from the groups that hold it, from the directory and from the collections.
    // The auth maps are always recalculated (the caller's flag is documented as no longer used).
    internal void DeleteGroup(USRGroup a_group, bool a_bUpdateAuthMap)
    {
      if (a_group == null)
      {
        throw new ArgumentNullException(nameof(a_group));
      }
      if (!a_group.AllowDelete)
      {
        throw new ATUserExceptionDeleteDenied(ResX.Ids_ExceptionDeletePredefinedGroupObj(a_group.Name));
      }
      foreach (ATGuid parentGuid in m_collectGroup.GetGroupWithMemberFromMap(a_group.ObjectGuid))
      {
        USRGroup parent = m_collectGroup.GetGroupFromMap(parentGuid);
        if (parent != null)
        {
          RemoveMemberFromGroup(a_group.ObjectGuid, parent);
        }
      }
      string dn = a_group.DN;
      try
      {
        a_group.Delete();
      }
      catch (ATDirectoryUnknownObjectException ex)
      {
        UserLogServices.LOG_WARNING(LogSource + ".DeleteGroup", "ids_EmptyResource", "Group " + a_group.ObjectGuid + " is not in the directory: " + ex.Message);
      }
      m_collectGroup.RemoveGroupFromMap(a_group.ObjectGuid, dn);
      if (a_group.TempName != null)
      {
        lock (m_collectGroup.MapVirtualGroup)
        {
          if (m_collectGroup.MapVirtualGroup[a_group.TempName] == (object)a_group)
          {
            m_collectGroup.MapVirtualGroup.Remove(a_group.TempName);
          }
        }
      }
      m_collectAuth.FillMapsForGroup(m_collectUser, m_collectGroup);
    }

    // Adds a member (user or group) to the group and stores the group; the caller updates the auth maps.
    // a_bUserMember: the member is a user (else it may be a user or a group).
    internal void AddMemberToGroup(ATGuid a_memberGuid, USRGroup a_group, bool a_bUserMember = false)
    {
      const string source = LogSource + ".AddMemberToGroup";
      if (a_group == null)
      {
        throw new ArgumentNullException(nameof(a_group));
      }
      if (a_bUserMember)
      {
        m_collectUser.GetUserFromMapWithException(a_memberGuid, source);
      }
      else if (!m_collectUser.ContainsNormalUser(a_memberGuid) && !m_collectGroup.ExistsGrupe(a_memberGuid))
      {
        throw new ATUserExceptionUserNotFound(ResX.Ids_ExceptionUserNotFoundGuidObj(a_memberGuid.ToString()));
      }
      if (!a_group.AddMember(a_memberGuid))
      {
        return;
      }
      try
      {
        a_group.DBWriteGroup(this);
      }
      catch
      {
        a_group.RemoveMember(a_memberGuid);
        throw;
      }
      m_collectGroup.UpdateGroupInMap(a_group);
    }

    // Removes a member from the group and stores the group; the caller updates the auth maps.
    internal void RemoveMemberFromGroup(ATGuid a_memberGuid, USRGroup a_group)
    {
      if (a_group == null)
      {
        throw new ArgumentNullException(nameof(a_group));
      }
      if (!a_group.ContainsMember(a_memberGuid))
      {
        return;
      }
      a_group.RemoveMember(a_memberGuid);
      try
      {
        a_group.DBWriteGroup(this);
      }
      catch
      {
        a_group.AddMember(a_memberGuid);
        throw;
      }
      m_collectGroup.UpdateGroupInMap(a_group);
    }

    #endregion

    #region contact-list domain model

    // A new user: the contact-list module takes up its master data.
    internal void EfOnUserCreated(ATGuid a_userGuid)
    {
      IATCLSrvManager manager = GetContactListSrvManager();
      if (manager != null)
      {
        manager.OnMasterDataChanged(a_userGuid);
      }
    }

    // A deleted user: the contact-list module drops its entry. A user deleted by the connector is
    // already marked in the domain model by the connector.
    internal void EfOnUserDeleted(ATGuid a_userGuid, bool a_deletedByConnector)
    {
      if (a_deletedByConnector)
      {
        return;
      }
      IATCLSrvManager manager = GetContactListSrvManager();
      if (manager != null)
      {
        manager.OnMasterDataChanged(a_userGuid);
      }
    }

    internal void EfRemoveUserContactFromAllContactLists(ATGuid a_userGuid, string a_serverTimestamp, ref List<ATGuid> a_affectedUsers)
    {
      IATCLSrvManager manager = GetContactListSrvManager();
      if (manager == null)
      {
        throw new ATException("The contact-list module is not available.");
      }
      manager.EfRemoveUserContactFromAllContactLists(a_userGuid, a_serverTimestamp, ref a_affectedUsers);
    }

    // Compares the user's data with its contact entry and takes the differences over into the entry.
    internal bool IsUserContactChanged(ATGuid a_userGuid, bool a_bIncludingPhoto, ref EfUserContact a_efUserContact)
    {
      USRUser user = m_collectUser.GetUserFromMapWithException(a_userGuid, LogSource + ".IsUserContactChanged");
      bool changed = user.EfIsUserContactChanged(ref a_efUserContact, ATConfigFile.HideUserPhoneNumber, ATConfigFile.FormatUserDisplayName);
      if (a_bIncludingPhoto)
      {
        byte[] photo = GetPhoto(a_userGuid);
        if (!PhotoEquals(photo, a_efUserContact.Photo))
        {
          a_efUserContact.Photo = photo;
          changed = true;
        }
      }
      return changed;
    }

    private static bool PhotoEquals(byte[] a_left, byte[] a_right)
    {
      int leftLength = a_left == null ? 0 : a_left.Length;
      int rightLength = a_right == null ? 0 : a_right.Length;
      if (leftLength != rightLength)
      {
        return false;
      }
      for (int i = 0; i < leftLength; i++)
      {
        if (a_left[i] != a_right[i])
        {
          return false;
        }
      }
      return true;
    }

    private IATCLSrvManager GetContactListSrvManager()
    {
      UMMain main = m_currentUMMain;
      return main == null ? null : main.GetContactListSrvManager();
    }

    #endregion

    #region events for other modules

    // Registers a module for the user manager's events and returns the key of the registration
    // (a new one when a_key is empty). The module receives the events through the object it has
    // registered with the loader under (module id, key), if that object is an
    // IObserver<KeyValuePair<string, object>>: event name and arguments.
    internal string AddEvents(string a_moduleId, string a_key)
    {
      if (string.IsNullOrEmpty(a_moduleId))
      {
        throw new ArgumentNullException(nameof(a_moduleId));
      }
      string key = string.IsNullOrEmpty(a_key) ? ATGuid.NewGuid().ToString() : a_key;
      lock (m_eventModules)
      {
        m_eventModules[key] = a_moduleId;
      }
      UserLogServices.LOG_DEBUG(LogSource + ".AddEvents", "Module {0} registered with key {1}.", a_moduleId, key);
      return key;
    }

    // A reload loads into a new instance; the modules stay registered.
    private void TakeOverEventRegistrations(UMInternal a_previous)
    {
      if (a_previous == null || a_previous == this)
      {
        return;
      }
      List<KeyValuePair<string, string>> registrations;
      lock (a_previous.m_eventModules)
      {
        registrations = new List<KeyValuePair<string, string>>(a_previous.m_eventModules);
      }
      lock (m_eventModules)
      {
        foreach (KeyValuePair<string, string> registration in registrations)
        {
          m_eventModules[registration.Key] = registration.Value;
        }
      }
    }

    internal void RemoveEvents(string a_key)
    {
      if (string.IsNullOrEmpty(a_key))
      {
        return;
      }
      lock (m_eventModules)
      {
        m_eventModules.Remove(a_key);
      }
    }

    // All account names changed with the XMPP domain: cached tokens carry the old addresses.
    internal void FireOnXmppDomainChanged(string a_newDomain, string a_oldDomain)
    {
      m_collectAuth.RemoveFromTokenCache(m_collectUser.GetAllNormalUserGuidsFromMap());
      FireEvent("OnXmppDomainChanged", (a_newDomain, a_oldDomain));
    }

    // a_login: (new account name, old account name). a_bAccountNameOnly: only the account name changed
    // (e.g. with the XMPP domain), not password, login mode or lock.
    internal void FireOnUserAtlasLoginChanged(ATGuid a_userGuid, (string, string) a_login, bool a_bAccountNameOnly)
    {
      m_collectAuth.RemoveFromTokenCache(a_userGuid);
      FireEvent("OnUserAtlasLoginChanged", (a_userGuid, a_login, a_bAccountNameOnly));
    }

    private void FireEvent(string a_name, object a_args)
    {
      List<KeyValuePair<string, string>> registrations;
      lock (m_eventModules)
      {
        registrations = new List<KeyValuePair<string, string>>(m_eventModules);
      }
      KeyValuePair<string, object> value = new KeyValuePair<string, object>(a_name, a_args);
      foreach (KeyValuePair<string, string> registration in registrations)
      {
        IObserver<KeyValuePair<string, object>> receiver = null;
        try
        {
          receiver = ATLoaderServices.GetObject(registration.Value, registration.Key) as IObserver<KeyValuePair<string, object>>;
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_DEBUG(LogSource + ".FireEvent", "{0}: no receiver of module {1} under {2}: {3}", a_name, registration.Value, registration.Key, ex.Message);
        }
        if (receiver == null)
        {
          continue;
        }
        try
        {
          receiver.OnNext(value);
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING(LogSource + ".FireEvent", "ids_EmptyResource",
            a_name + " to module " + registration.Value + " (" + registration.Key + ") failed. Exception: " + ex.Message);
        }
      }
    }

    #endregion

    #region IUMAuthentication

    public USRUser Auth_UserGetWithSystemId(string a_systemId)
    {
      if (string.IsNullOrEmpty(a_systemId))
      {
        return null;
      }
      return m_collectAuth.UserGetWithSystemId(a_systemId);
    }

    public void Auth_UserGetAccessToken(ATGuid aUserGuid, ATUserIncludeFlag a_userIncludeFlag, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
    {
      m_collectAuth.UserGetAccessToken(m_collectUser, aUserGuid, a_userIncludeFlag, out aToken, out aIdentity);
    }

    public USRUser Auth_UserGetAt(string a_accountName, ATUserIncludeFlag a_userIncludeFlag)
    {
      return m_collectUser.GetUserFromMapAccount(a_accountName, a_userIncludeFlag, false);
    }

    public USRUser Auth_UserGetAt(ATGuid a_id, ATUserIncludeFlag a_userIncludeFlag)
    {
      return m_collectUser.GetUserFromMap(a_id, a_userIncludeFlag);
    }

    #endregion

    // The unescaped value of "attribute=value".
    private static string GetRdnValue(string a_rdn)
    {
      if (string.IsNullOrEmpty(a_rdn))
      {
        throw new ArgumentNullException(nameof(a_rdn));
      }
      int eq = a_rdn.IndexOf('=');
      string raw = eq < 0 ? a_rdn : a_rdn.Substring(eq + 1);
      StringBuilder value = new StringBuilder(raw.Length);
      for (int i = 0; i < raw.Length; i++)
      {
        if (raw[i] == '\\' && i + 1 < raw.Length)
        {
          i++;
        }
        value.Append(raw[i]);
      }
      return value.ToString();
    }
  }
}
