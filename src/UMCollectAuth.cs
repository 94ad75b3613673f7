using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Errors;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User.Common;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.ContactList;

namespace CALBEREL.Atlas.User
{
    internal class UMCollectAuth
    {
        #region iVars

        private readonly object                     m_muxAuthenticationWrite    = 1; 
        private readonly object                     m_muxAuthenticationRead     = 1;

        /// <summary>
        /// Stores mapping from systemIDs to users. This is to detect collisions of system
        /// IDs (which are unique)
        /// </summary>
        private ATMapStringToObject					m_mapSystemMembership		= new ATMapStringToObject();

        private IATContainerManager					m_manContainer;

        /// <summary>
        /// A dict which maps userGuid -> cached token entries. This is to prevent 
        /// unnecessary copying of tokens.
        /// </summary>
        private ATMapGuidToObject					m_tokenCache                = new ATMapGuidToObject();

        /// <summary>
        /// Our group membership map. This maps a group guid/user guid to member guids. 
        /// </summary>
        private Dictionary<ATGuid, HashSet<ATGuid>>	m_mapGroupMembership        = new Dictionary<ATGuid, HashSet<ATGuid>>();

        /// <summary>
        /// Maps user/group guids to privileges. 
        /// This map does NOT contain service/process user privileges.
        /// </summary>
        private ATMapGuidToObject					m_mapPrivilege				= new ATMapGuidToObject();

		/// <summary>
		/// Holds the contact list user manager
		/// </summary>
		private IATCLUserManager m_contactListUserManager;

        /// <summary>
        /// Lock object for write access to the auth maps.
        /// </summary>
        private object MuxAuthenticationWrite
        {
            get { return m_muxAuthenticationWrite; }
        }

        /// <summary>
        /// Lock object for read access to the auth maps.
        /// </summary>
        private object MuxAuthenticationRead
        {
            get { return m_muxAuthenticationRead; }
        }

        #endregion iVars

        #region Construction

        /// <summary>
        /// CTor.
        /// </summary>
        internal UMCollectAuth()
        {
        }

        #endregion Construction

        #region Operation

        internal void ClearAll()
        {
            lock (MuxAuthenticationWrite)
            {
                lock (MuxAuthenticationRead)
                {
                    m_mapGroupMembership.Clear();
                    m_mapPrivilege.Clear();
                    m_mapSystemMembership.Clear();
                    m_tokenCache.Clear();
                }
            }
        }

        /// <summary>
        /// Returns the container manager.
        /// </summary>
        private IATContainerManager GetContainerManager()
        {
            if (m_manContainer != null) return m_manContainer;

            try
            {
                m_manContainer = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameContainerManager) as IATContainerManager;
                return m_manContainer;
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces all auth maps with new ones, passed as arguments. 
        /// </summary>
        internal void ReplaceAll(
            Dictionary<ATGuid, HashSet<ATGuid>>     a_newMapGroupMembership, 
            ATMapGuidToObject                       a_newMapPrivilege,
            ATMapStringToObject                     a_newMapSystemMembership)
        {
            lock (MuxAuthenticationWrite)
            {
                lock (MuxAuthenticationRead)
                {
                    m_mapGroupMembership        = a_newMapGroupMembership;
                    m_mapPrivilege              = a_newMapPrivilege;
                    m_mapSystemMembership       = a_newMapSystemMembership;
                    m_tokenCache                = new ATMapGuidToObject();
                }
            }
        }

        /// <summary>
        /// Replaces all auth maps (except the system membership map) with new ones, 
        /// passed as arguments. 
        /// </summary>
        private void Replace(
            Dictionary<ATGuid, HashSet<ATGuid>>     a_newMapGroupMembership, 
            ATMapGuidToObject                       a_newMapPrivilege)
        {
            lock (MuxAuthenticationWrite)
            {
                lock (MuxAuthenticationRead)
                {
                    m_mapGroupMembership		= a_newMapGroupMembership;
                    m_mapPrivilege				= a_newMapPrivilege;
                    m_tokenCache				= new ATMapGuidToObject();
                }
            }
        }

        /// <summary>
        /// Retrieves group membership from map
        /// </summary>
        /// <param name="a_id">the group </param>
        /// <returns>IDs of member groups</returns>
        internal HashSet<ATGuid> GetGroupMembership(ATGuid a_id)
        {
            lock (MuxAuthenticationRead)
            {
                HashSet<ATGuid> groupMembers;

                if (m_mapGroupMembership.TryGetValue(a_id, out groupMembers))
                    return new HashSet<ATGuid>(groupMembers);
            }
            return null;
        }

        /// <summary>
        /// Removes a user from the tokenCache
        /// </summary>
        /// <param name="aUserGuid"></param>
        internal void RemoveFromTokenCache(ATGuid aUserGuid)
        {
            lock (MuxAuthenticationWrite)
            {
                lock (MuxAuthenticationRead)
                {
                    m_tokenCache.Remove(aUserGuid);
                }
            }
        }

        /// <summary>
        /// Removes multiple user from the tokenCache
        /// </summary>
        /// <param name="aUserGuids"></param>
        internal void RemoveFromTokenCache(IEnumerable<ATGuid> aUserGuids)
        {
            if (aUserGuids == null)
                return;

            lock (MuxAuthenticationWrite)
            {
                lock (MuxAuthenticationRead)
                {
                    foreach (ATGuid userGuid in aUserGuids)
                        m_tokenCache.Remove(userGuid);
                }
            }
        }

        /// <summary>
        /// Fills / updates relevant entries in maps for the given user:
        /// - the corresponding entry in group membership, if member group ids were updated
        /// - the corresponding entry in privilege map
        /// </summary>
        /// <param name="a_user">the user</param>
        /// <param name="a_bGroupMembershipChanged">true if the list of member groups
        /// was changed (i.e. the corresponding entry in the group membership map
        /// needs to be updated).</param>
        /// <param name="a_bPriviledgeChanged">true if the privilege for the given entry
        /// was changed (i.e. the corresponding entry in the privilege map needs to
        /// be updated).</param>
        /// <param name="a_bSystemMembershipChanged">true iff the system membership changed 
        /// for this user, i.e. the corresponding entries in the system membership map 
        /// must be updated.</param>
        /// <param name="a_oldSystemIds">the old systemIds if changed; null otherwise</param>
        /// <param name="a_collectUser">mapped-based collection for users</param>
        /// <param name="a_collectGroup">mapped-based collection for groups</param>
        internal void FillMapsForUser(
            USRUser                 a_user,
            bool                    a_bGroupMembershipChanged,
            bool                    a_bPriviledgeChanged,
            bool                    a_bSystemMembershipChanged,
            ATSearchListString      a_oldSystemIds,
            UMCollectUser           a_collectUser,
            UMCollectGroup          a_collectGroup)
        {
            lock (MuxAuthenticationWrite)
            {
                lock (MuxAuthenticationRead)
                {
                    if (a_bGroupMembershipChanged)
                        FillMapGroupMembershipForUser(m_mapGroupMembership, a_user, a_collectGroup);

                    if (a_bPriviledgeChanged)
                        FillMapPrivilegeForUserOrGroup(a_user.ObjectGuid, a_user.PrivilegeBits, m_mapPrivilege, a_collectGroup);

                    if (a_bSystemMembershipChanged)
                    {
                        if ((a_oldSystemIds != null) && (a_oldSystemIds.Count > 0))
                            RemoveUserFromMapSystemMembership(m_mapSystemMembership, a_user.ObjectGuid, a_oldSystemIds);

                        FillMapSystemMembershipForUser(m_mapSystemMembership, a_user);
                    }

                    m_tokenCache.Remove(a_user.ObjectGuid);
                }
            }
        }

        /// <summary>
        /// Removes the given user from the maps.
        /// </summary>
        /// <param name="a_userGuid">ID of the user to be removed</param>
        /// <param name="a_user">user to be removed</param>
        internal void RemoveUserFromMap(ATGuid a_userGuid, USRUser a_user)
        {
            lock (MuxAuthenticationWrite)
            {
                lock (MuxAuthenticationRead)
                {
                    m_mapGroupMembership.Remove(a_userGuid);
                    m_mapPrivilege.Remove(a_userGuid);
                    RemoveUserFromMapSystemMembership(m_mapSystemMembership, a_user); 
                    m_tokenCache.Remove(a_userGuid);
                }
            }
        }

        /// <summary>
        /// Updates the corresponding entries in the system membership map for the given user. 
        /// This must be called after other modifications are done to the given user,
        /// to we can be sure that the user data is updated.
        /// </summary>
        /// <param name="a_user">user</param>
        internal void UpdateUserInMapSystemMembership(
                USRUser a_user)
        {
            lock (MuxAuthenticationWrite)
            {
                lock (MuxAuthenticationRead)
                {
                    ATSearchListString listSystemIds = a_user.GetListSystemIds(false);
                    UpdateUserInMapSystemMembership(m_mapSystemMembership, a_user, listSystemIds);
                    m_tokenCache.Remove(a_user.ObjectGuid);
                }
            }
        }

        /// <summary>
        /// Fills the privilege map for all users and groups. Used for initialization when
        /// we read from DB.
        /// </summary>
        internal void FillMapPrivilegeForAllUsersAndGroups(
            ATMapGuidToObject   a_mapPrivilege,
            UMCollectUser       a_collectUser,
            UMCollectGroup      a_collectGroup)
        {
            FillMapPrivilegeForAllUsersAndGroups(a_mapPrivilege, a_collectUser, a_collectGroup, null);
        }

        /// <summary>
        /// Fills the privilege map for all users and groups, using the given group
        /// membership map (or the current one if null).
        /// </summary>
        private void FillMapPrivilegeForAllUsersAndGroups(
            ATMapGuidToObject   a_mapPrivilege,
            UMCollectUser       a_collectUser,
            UMCollectGroup      a_collectGroup,
            Dictionary<ATGuid, HashSet<ATGuid>> a_mapGroupMembership)
        {
            // we iterate over copies of the user and group lists to not block more
            // than necessary
            ATGuid[] guids = null;

            lock (a_collectUser.MuxUserMaps)
            {
                guids = a_collectUser.MapId2User.KeysDeepCopy;
            }

            ATGuid[] guidsG = null;

            lock (a_collectGroup.MuxGroupMaps)
            { 
                guidsG = a_collectGroup.MapId2Group.KeysDeepCopy;
            }

            if (guids != null)
            {        
                foreach (ATGuid guid in guids)
                {
                    USRUser user = a_collectUser.GetNormalUserFromMap(guid);
                    if (user != null)
                        FillMapPrivilegeForUserOrGroup(user.ObjectGuid, user.PrivilegeBits, a_mapPrivilege, a_collectGroup, a_mapGroupMembership);
                }
            }

            if (guidsG != null)
            {
                foreach (ATGuid guid in guidsG)
                {
                    USRGroup group = a_collectGroup.GetGroupFromMap(guid);
                    if (group != null)
                        FillMapPrivilegeForUserOrGroup(group.ObjectGuid, group.PrivilegeBits, a_mapPrivilege, a_collectGroup, a_mapGroupMembership);
                }
            }
        }

        /// <summary>
        /// Fills the systemID map for all users. Used for initialization when we 
        /// read from DB.
        /// </summary>
        internal void FillMapSystemMembershipForAllUsers(
            ATMapStringToObject a_mapSystemMembership,
            UMCollectUser       a_collectUser)
        {
            ATGuid[] guids = null;

            lock (a_collectUser.MuxUserMaps)
            {
                guids = a_collectUser.MapId2User.KeysDeepCopy;
            }

            if (guids == null)
                return;

            foreach (ATGuid guid in guids)
            {
                USRUser user = a_collectUser.GetNormalUserFromMap(guid);
                if (user != null)
                    FillMapSystemMembershipForUser(a_mapSystemMembership, user);
            }
        }

        /// <summary>
        /// Recalculates all auth maps after some change to groups (i.e. a group was
        /// added, created or removed). 
        /// NOTE: The user system membership map is not recalculated here.
        /// </summary>
        internal void FillMapsForGroup(
            UMCollectUser       a_collectUser,
            UMCollectGroup      a_collectGroup)
        {
            Dictionary<ATGuid, HashSet<ATGuid>> groupMembership = new Dictionary<ATGuid, HashSet<ATGuid>>();
            FillMapGroupMembershipForAllUsersAndGroups(groupMembership, a_collectUser, a_collectGroup);

            ATMapGuidToObject privileges = new ATMapGuidToObject();
            FillMapPrivilegeForAllUsersAndGroups(privileges, a_collectUser, a_collectGroup, groupMembership);

            // Replace(...) WOULD write-lock the auth maps for the whole time of the 
            // recalculation. That's why we call FillXX(...) with new (local) maps and replace
            // the existing maps afterwards (using an atomic operation).
            Replace(groupMembership, privileges);
        }

        /// <summary>
        /// Refills the group membership map for all users and all groups.
        /// </summary>
        /// <param name="a_mapGroupMembership">the group membership map to be filled</param>
        internal void FillMapGroupMembershipForAllUsersAndGroups(
            Dictionary<ATGuid, HashSet<ATGuid>>     a_mapGroupMembership, 
            UMCollectUser                           a_collectUser,
            UMCollectGroup                          a_collectGroup)
        {
            if (a_mapGroupMembership == null)
                throw new ArgumentNullException("a_mapGroupMembership");

            // we first refill the group map for all groups as the user map
            // dependends on the group map
            FillMapGroupMembershipForAllGroups(a_mapGroupMembership, a_collectGroup);
            FillMapGroupMembershipForAllUsers(a_mapGroupMembership, a_collectUser, a_collectGroup);
        }


        /// <summary>
        /// Fills the privilege map for the give user or group. For this, the currently
        /// accumulated privileges for all groups the calling user is a member in
        /// are adder the users privileges.
        /// </summary>
        /// <param name="a_objectGuid">ID of user or group</param>
        /// <param name="a_privileges">privileges of user or group</param>
        /// <param name="a_mapPrivilege">the privilige map to be filled</param>
        private void FillMapPrivilegeForUserOrGroup(
            ATGuid                  a_objectGuid,
            ATPrivilegeBits         a_privileges,
            ATMapGuidToObject       a_mapPrivilege,
            UMCollectGroup          a_collectGroup)
        {
            FillMapPrivilegeForUserOrGroup(a_objectGuid, a_privileges, a_mapPrivilege, a_collectGroup, null);
        }

        /// <summary>
        /// Fills the privilege map for the given user or group, using the given group
        /// membership map (or the current one if null).
        /// </summary>
        private void FillMapPrivilegeForUserOrGroup(
            ATGuid                  a_objectGuid,
            ATPrivilegeBits         a_privileges,
            ATMapGuidToObject       a_mapPrivilege,
            UMCollectGroup          a_collectGroup,
            Dictionary<ATGuid, HashSet<ATGuid>> a_mapGroupMembership)
        {
            // calculate accumulated privileges
            ATPrivilegeBits priv = null;
            if (a_privileges != null) priv = a_privileges.Clone();   
            else                      priv = new ATPrivilegeBits();
        
            HashSet<ATGuid> associatedGroups = null;
            if (a_mapGroupMembership == null)
                associatedGroups = GetGroupMembership(a_objectGuid);
            else
                a_mapGroupMembership.TryGetValue(a_objectGuid, out associatedGroups);

            if (associatedGroups != null)
            {
                foreach (ATGuid guid in associatedGroups)
                {                        
                    USRGroup group = a_collectGroup.GetGroupFromMap(guid);
                    if (group != null)
                        priv.Add(group.PrivilegeBits);
                }
            }

            a_mapPrivilege[a_objectGuid] = priv;
        }

        /// <summary>
        /// Fills the systemID map for the give user.
        /// </summary>
        /// <param name="a_mapSystemMembership">the systemID map to be filled</param>
        /// <param name="a_usr">user to be added to map</param>
        private void FillMapSystemMembershipForUser(
            ATMapStringToObject a_mapSystemMembership, 
            USRUser             a_usr)
        {
            ATSearchListString listSystemIds = a_usr.GetListSystemIds(false);
            
            if ((listSystemIds == null) || (listSystemIds.Count == 0))
                return;

            System.Collections.IEnumerator iter = listSystemIds.GetEnumerator();
            iter.Reset();
                
            while (iter.MoveNext())
            {
                string systemId = (string)iter.Current;

                if ((systemId == null) || (systemId.Length == 0))
                    continue;

                try
                {
                    USRUser usr = a_mapSystemMembership[systemId] as USRUser;

                    //usr is null iff user with given systemId doesn't exist
                    if ((usr != null) && (usr.ObjectGuid == a_usr.ObjectGuid))
                        a_mapSystemMembership[systemId] = a_usr; // Replace user with same ID
                    else
                        a_mapSystemMembership.Add(systemId, a_usr); //New user  
                }
                catch (ArgumentException)
                {
                    // we want to replace the user in the sys membership map, so we catch
                    // this exception for the moment, but nevertheless sets the user
                    // into interlock state, because this usually happens if someone
                    // tries to change the systemID to an existing one. This happens
                    // either when people are trying to be sneaky or if we have
                    // a bug in updating the sys membership map. 

                    USRUser oldUser = a_mapSystemMembership[systemId] as USRUser;
                    string reason = ResX.Ids_ExceptionInterlockSameSysId(oldUser.ObjectName,
                        oldUser.ObjectGuid.ToString(), a_usr.ObjectName, a_usr.ObjectGuid.ToString(), systemId);

                    bool alreadyInerlocked = false;
                    string dummyReason = "";
                    oldUser.GetInterlock(out  alreadyInerlocked, out dummyReason );

                    if( oldUser.ObjectGuid.CompareTo( ATServices.UserXSAtlasAdminGuid ) != 0 && !alreadyInerlocked )
                        oldUser.SetInterlock(true, reason );

                    if (a_usr.ObjectGuid.CompareTo(ATServices.UserXSAtlasAdminGuid) != 0)
                        a_usr.SetInterlock(true, reason);
                }
            } // foreach systemId                        
        }

        /// <summary>
        /// Fills the group membership map for all users.
        /// </summary>
        /// <param name="a_mapGroupMembership">the group membership map to be filled</param>
        private void FillMapGroupMembershipForAllUsers(
            Dictionary<ATGuid, HashSet<ATGuid>>     a_mapGroupMembership, 
            UMCollectUser                           a_collectUser,
            UMCollectGroup                          a_collectGroup)
        {
            ATGuid[] guids = null;

            lock (a_collectUser.MuxUserMaps)
            {
                guids = a_collectUser.MapId2User.KeysDeepCopy;
            }

            if (guids == null)
                return;

            foreach (ATGuid guid in guids)
            {      
                USRUser user = a_collectUser.GetNormalUserFromMap(guid);
                if (user != null)
                    FillMapGroupMembershipForUser(a_mapGroupMembership, user, a_collectGroup);
            }
        }

        /// <summary>
        /// Fills the group membership map for a single user. For each user the groups
        /// which are directly associated to him are calculated. For each of these
        /// groups, we lookup the groups membership (in the already filled in map). All
        /// that groups are then associated to the given user.
        /// </summary>
        /// <param name="a_mapGroupMembership">the group membership map to be filled</param>
        /// <param name="a_usr">the user which we need to insert into the group membership map</param>
        private void FillMapGroupMembershipForUser(
            Dictionary<ATGuid, HashSet<ATGuid>>     a_mapGroupMembership, 
            USRUser                                 a_usr,
            UMCollectGroup                          a_collectGroup)
        {
            // Group membership is the set of groups which are indirectly associated
            // to the user (i.e. because the user is member of a subgroup) 
            ATGuid userGuid = a_usr.ObjectGuid;

            // These groups are directly associated to the given user
            HashSet<ATGuid> grpsDir = a_collectGroup.GetGroupWithMemberFromMap(userGuid);

            // Initialize group membership to directly associated groups.
            // Groups assciated with a group are handled below. Note that
            // we cannot calculate the groups membership at once, because
            // some of the member groups have not been inserted into 
            // a_mapGroupMembership yet. 
            var grpMemberAll = new HashSet<ATGuid>(grpsDir);

            foreach (ATGuid grpGuidDir in grpsDir)
            {
                // member groups of the direct group with given guid
                if (a_mapGroupMembership.TryGetValue(grpGuidDir, out var groupMembers))
                    foreach (ATGuid grpDirAssociated in groupMembers)
                        grpMemberAll.Add(grpDirAssociated);
            } 

            a_mapGroupMembership[a_usr.ObjectGuid] = grpMemberAll;
        }

        #endregion

        #region Operation for groups

        /// <summary>
        /// Refills the group membership map for all groups.
        /// </summary>
        /// <param name="a_mapGroupMembership">the group membership map to be filled</param>
        private void FillMapGroupMembershipForAllGroups(
            Dictionary<ATGuid, 
            HashSet<ATGuid>>    a_mapGroupMembership, 
            UMCollectGroup      a_collectGroup)
        {
            if (a_mapGroupMembership == null)
                throw new ArgumentNullException("a_mapGroupMembership");

			// Since the complete group hierarchy has to be traversed,
			//  the write-lock for groups is acquired for the whole time
			//  of the iteration!
			lock (a_collectGroup.MuxGroupMaps)
			{
				IEnumerator    iter;
				iter = a_collectGroup.MapId2Group.GetEnumerator();
				iter.Reset();
                
				while (iter.MoveNext())
				{
					USRGroup grp = (USRGroup)iter.Current;

					FillMapGroupMembershipForGroup(a_mapGroupMembership, grp, a_collectGroup);
				}
			}
        }

        
        /// <summary>
        /// Fills the group membership map for a single group.
        /// </summary>
        /// <param name="a_mapGroupMembership">the group membership map to be filled</param>
        /// <param name="a_grp">the group which we need to insert into the group membership map</param>
        private void FillMapGroupMembershipForGroup(
            Dictionary<ATGuid, 
            HashSet<ATGuid>>    a_mapGroupMembership, 
            USRGroup            a_grp,
            UMCollectGroup      a_collectGroup)
                
        {
            if (a_mapGroupMembership == null)
                throw new ArgumentNullException("a_mapGroupMembership");

            if (a_grp == null)
                throw new ArgumentNullException("a_grp");
            
            
            HashSet<ATGuid>  input = new HashSet<ATGuid> { a_grp.ObjectGuid };
            HashSet<ATGuid>  result = new HashSet<ATGuid>();

            // for the group in question, we need to find all its parent groups

            FillSubGroupsRecursive(input, result, a_mapGroupMembership, a_collectGroup);

            // the group itself is not a member of itself
            result.Remove(a_grp.ObjectGuid);

            a_mapGroupMembership[a_grp.ObjectGuid] = result;
        }

        
        /// <summary>
        /// 
        /// Given a set of guids a_input, this methods retrieves the direct (parent) groups (up the 
        /// member organization hierarchy) for these guids and for these groups again recursively 
        /// and returns the list of all these groups.
        /// 
        /// The list is kept duplicate free, i.e. identifiers, which are already in the set of groups retrieved so 
        /// far are not added again.
        /// 
        /// </summary>
        /// <param name="a_input">the guids to be processed</param>
        /// <param name="a_result">the set of groups found so far</param>
        /// <param name="a_mapGroupMembership">the group membership map</param>
        /// <param name="a_collectGroup">mapped-based collection for groups</param>
        private void FillSubGroupsRecursive(HashSet<ATGuid> a_input,
                                            HashSet<ATGuid> a_result,
                                            Dictionary<ATGuid, HashSet<ATGuid>> a_mapGroupMembership,
                                            UMCollectGroup  a_collectGroup)
        {
            if (a_input == null)
                throw new ArgumentNullException("a_input");

            if (a_result == null)
                throw new ArgumentNullException("a_result");


            // collects the parent groups of the input guids
            HashSet<ATGuid> parentGroups = new HashSet<ATGuid>();

            foreach (ATGuid id in a_input)
            {
                a_result.Add(id);  // make sure id itself is included

                // guids of parent groups of the given guid are added to the guids (parentGroups) which need to be processed next 
                a_collectGroup.FillParentGroupsFromMap(id, parentGroups);

            }

            // Avoid infinite recursion.
            if (parentGroups.Count == 0)
                return;

            // for each group, which is not already in the map, find its parent groups
            HashSet<ATGuid> newGroups = new HashSet<ATGuid>();
            foreach (ATGuid groupId in parentGroups)
            {
                if (a_mapGroupMembership.TryGetValue(groupId, out var idAuxSearch))
                {
                    a_result.Add(groupId); // add the ids, which now are proven to belong to the hierarchy again

                    // ok, we already have found the parent groups for this id, so we need not iterate the tree again (this is the optimization)
                    foreach (var guid in idAuxSearch )
                    {
                        // at this point, the parent groups of the processed group are stored in the result
                        a_result.Add(guid);
                    }

                    continue;
                }

                newGroups.Add(groupId); // not yet found, so search recursively
            }

            // Avoid infinite recursion.
            if (newGroups.Count == 0)
                return;

            FillSubGroupsRecursive(newGroups, a_result, a_mapGroupMembership, a_collectGroup);
        }

        #endregion Auth for groups

		#region XisOp4 AccessToken Resolution

        /// <summary>
        /// Gets the user with the given system ID
        /// </summary>
        /// <param name="a_systemId">the system Id</param>
        /// <returns>USRUser</returns>
        internal USRUser UserGetWithSystemId(string a_systemId)
		{
			object obj = null;
			lock (MuxAuthenticationRead)
			{
				obj = m_mapSystemMembership[a_systemId];
				if (obj == null)
				{
					return null;
				}
			}
			USRUser user = (USRUser)obj;
			return user;
		}

        /// <summary>
        /// Is the given system ID contained within the system membership map?
        /// </summary>
        /// <param name="a_systemId"></param>
        /// <param name="a_userGuid">GUID of user to be removed later</param>
        /// <param name="a_userInfo"> if there is already a system ID, 
        /// "(systemId, display name, user guid)" </param>
        /// <returns></returns>
        internal bool IsSystemIdInMap(string a_systemId, ATGuid a_userGuid, out string a_userInfo)
        {
            a_userInfo = string.Empty;

            if (string.IsNullOrEmpty(a_systemId) == false)
            {
                USRUser user = UserGetWithSystemId(a_systemId);

                if ((user != null) && (user.ObjectGuid != a_userGuid))
                {
                    a_userInfo = "(" + a_systemId
                        + ", " + (user.FirstName + " " + user.LastName).Trim()
                        + ", " + user.ObjectGuid.ToString() + ")";
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Removes the given user from the system membership map. This should be called
        /// BEFORE the attributes of the user are changed., otherwise retrieving the user
        /// will fail.
        /// </summary>
        /// <param name="a_mapSystemMembership">the system ID map</param>
        /// <param name="a_usr">user to be removed</param>
        private void RemoveUserFromMapSystemMembership(
            ATMapStringToObject a_mapSystemMembership,
            USRUser             a_usr)
        {
            ATSearchListString listSystemIds = a_usr.GetListSystemIds(true);
            RemoveUserFromMapSystemMembership(a_mapSystemMembership, a_usr.ObjectGuid, listSystemIds);
        }

        /// <summary>
        /// Removes the given user with given syste IDs from the system membership map. 
        /// This should be called BEFORE the attributes of the user are changed.
        /// </summary>
        /// <param name="a_mapSystemMembership">the system ID map</param>
        /// <param name="a_userGuid">GUID of user to be removed</param>
        /// <param name="a_sysIds">the system IDs which are to be removed</param>
        private void RemoveUserFromMapSystemMembership(
            ATMapStringToObject a_mapSystemMembership, 
            ATGuid              a_userGuid, 
            ATSearchListString  a_sysIds)
        {
            if ((a_sysIds == null) || (a_sysIds.Count == 0))
                return;

            System.Collections.IEnumerator iter = a_sysIds.GetEnumerator();
            iter.Reset();

            while (iter.MoveNext())
            {
				string systemId = (string)iter.Current;
                if ((systemId == null) || (systemId.Length == 0))
                    continue;

                USRUser usr = a_mapSystemMembership[systemId] as USRUser;
                if ((usr != null) && (usr.ObjectGuid == a_userGuid))
                    a_mapSystemMembership.Remove(systemId);
            }
        }

        /// <summary>
        /// Updates the corresponding entries in the system membership map for the given 
        /// user.
        /// This must be called after other modifications are done to the given user,
        /// to we can be sure that the user data is updated.
        /// </summary>
        /// <param name="a_mapSystemMembership">the system ID map</param>
        /// <param name="a_user">user</param>
        /// <param name="a_sysIds">the system IDs which are to be updated</param>
        private void UpdateUserInMapSystemMembership(
            ATMapStringToObject a_mapSystemMembership, 
            USRUser             a_user, 
            ATSearchListString  a_sysIds)
        {
            if ((a_sysIds == null) || (a_sysIds.Count == 0))
                return;

            System.Collections.IEnumerator iter = a_sysIds.GetEnumerator();
            iter.Reset();

            while (iter.MoveNext())
            {
                string systemId = (string)iter.Current;
                if ((systemId == null) || (systemId.Length == 0))
                    continue;

                a_mapSystemMembership[systemId] = a_user;
            }
        }

		private IATCLUserManager GetContactListUserManager()
		{
			if (m_contactListUserManager == null)
				m_contactListUserManager = 
					ATLoaderServices.GetObject(
							"ContactList", 
							"ContactList.Manager") as IATCLUserManager;
			return m_contactListUserManager;
		}


		
		#region Access token for federation contacts

		/// <summary>
		/// Generate the AccessToken for a specific address. 
		/// </summary>
		/// <param name="aMain"></param>
		/// <param name="aSipXmppAddress">the SIP / XMPP address of the contact</param>
		/// <param name="aUserName">the display name of the contact</param>
		/// <returns></returns>
		internal ATSecurityAccessToken GetAccessTokenOfFederationUser_Reduced(
				UMMain aMain, 
				string aSipXmppAddress, 
				string aUserName)
		{
			if( string.IsNullOrEmpty(aSipXmppAddress) )
				return null;

			try
			{
				string sipAdress = aSipXmppAddress.ToLower();        
				ATSecurityAccessToken.UserTypeEnum userType
					= ATSecurityAccessToken.UserTypeEnum.ExternalContact;

				ArrayList userGroupList = new ArrayList();
				userGroupList.Add(ATServices.GroupXSExternalContacts);

				ATGuid folderId = ATGuid.EmptyGuid();
				IATContainerManager cm = GetContainerManager();
				if (cm != null)
				{
				   folderId = cm.ConfigGroupGuidGetResContainer(ATServices.FederationExtDefaultGroupGuid);
				}

				ATSecurityAccessToken retToken = new ATSecurityAccessToken(
						   ATGuid.EmptyGuid(), 
						   null,
						   userGroupList, 
						   folderId,
						   userType, 
						   sipAdress, 
						   aUserName );
				return retToken;
			}
			catch
			{
				return null;
			}
		}

		#endregion

		#region Access token for internal contacts

		/// <summary>
		/// Create access token for user. According to users FlagBits and 
		///   Group membership we differentiate between access token
		/// </summary>
		/// <param name="aCollectUser"></param>
		/// <param name="aUserGuid"></param>
		/// <param name="a_userIncludeFlag"></param>
		/// <param name="aToken"></param>
		/// <param name="aIdentity"></param>
		internal void UserGetAccessToken(
			UMCollectUser aCollectUser, 
			ATGuid aUserGuid, 
			ATUserIncludeFlag a_userIncludeFlag,
			out ATSecurityAccessToken aToken,
			out ATClientIdentity aIdentity)
		{
			aToken = null;
			aIdentity = null;

			if (aUserGuid.IsEmptyGuid)
				throw new ArgumentOutOfRangeException();
        
			// FIRST: we cache the tokens of users to minimize the amount of memory allocs on this
			// method

			lock (MuxAuthenticationRead)
			{
				TokenCacheEntry entry = m_tokenCache[aUserGuid] as TokenCacheEntry;
				if (entry != null)
				{   
					aToken    = entry.Token;
					aIdentity = entry.Identity;
					return;
				}
			}
	        
			// we will add something to the cache after this if.
			// to keep the cache consistent, we need to make sure that no other
			// threads access the auth maps while we generated the token. we solved this by simply
			// write-locking this object.
			if (m_mapPrivilege == null || m_mapGroupMembership == null || aCollectUser == null)
				throw new ATException("Null reference m_mapPrivilege.");
        
			lock (MuxAuthenticationWrite)
			{
				lock (MuxAuthenticationRead)   // allways acquire these two looks in the same order, otherwise deadlock resp. crash
				{
					if( aUserGuid == ATServices.UserXSSystemGuid )
					{
						TokenCacheEntry systemTokenEntry = new TokenCacheEntry();
						systemTokenEntry.Token = new ATSecurityAccessToken(aUserGuid,
							null, null, ATGuid.EmptyGuid(),
							ATSecurityAccessToken.UserTypeEnum.Common, string.Empty, "System");
						systemTokenEntry.Identity = new ATClientIdentity(aUserGuid, "<system>", "");
						m_tokenCache[aUserGuid] = systemTokenEntry;

						aToken    = systemTokenEntry.Token;
						aIdentity = systemTokenEntry.Identity;
						return;
					}

					if( aUserGuid == ATServices.UserXSAnonymGuid )
					{
						ArrayList anonymGroupList = new ArrayList();
						anonymGroupList.Add( ATServices.GroupXSAllGuid );
					
						TokenCacheEntry anonymTokenEntry = new TokenCacheEntry();
						anonymTokenEntry.Token = new ATSecurityAccessToken(
							aUserGuid, null, anonymGroupList, ATGuid.EmptyGuid(),
							ATSecurityAccessToken.UserTypeEnum.Anonym, string.Empty, "Anonymous");
						anonymTokenEntry.Identity = new ATClientIdentity(aUserGuid, "<anonymous>", "");
						m_tokenCache[aUserGuid] = anonymTokenEntry;

						aToken    = anonymTokenEntry.Token;
						aIdentity = anonymTokenEntry.Identity;
						return;
					}
				
					USRUser user = aCollectUser.GetUserFromMap(aUserGuid, a_userIncludeFlag, false, ATUserIncludeFlag.None);
					if (user == null)
					{
						ATResourceString msg = ResX.Ids_ExceptionLoginObj;
						ATUserException ex = new ATUserException(msg);
						ex.HResult = new ATHResult(1538);
						throw ex;
					}
					
					string xmppUserName = user.XmppAddress;
					xmppUserName = xmppUserName == null ? string.Empty : xmppUserName.ToLower();
                    
					// Holds privilege bits for the user. Since m_mapPrivilege 
					// contains the accumulated privilege bits for a given user 
					// which contains the user's rights and his associated
					// groups', nothing must be added to privilege-bits in this method.
					ATPrivilegeBits privilegeBits = m_mapPrivilege[aUserGuid] as ATPrivilegeBits;

					if (privilegeBits != null)
					{
						privilegeBits = privilegeBits.Clone();
					}

					// holds group memberships for the user
					ArrayList groupList = null;
					HashSet<ATGuid> hSetIds;
					if (m_mapGroupMembership.TryGetValue(aUserGuid, out hSetIds))
					{
						groupList = new ArrayList(hSetIds.ToArray());
					}

					// User root folder, i.e. 'Internal / External'
					ATGuid folderId = ATGuid.EmptyGuid();

					if (!user.IsAdmin && !user.InternalUser)
					{
						// External users, that is
						//   - Container (Internal or External, decided by RelationshipRole)
						//   - Subfolder for administrators

						IATContainerManager cm = GetContainerManager();
						if (cm != null)
						{
							folderId = (user.RelationshipRole & (int)ATUserRelationshipRoleEnum.PublicUser) == 0
								? cm.ConfigGroupGuidGetResContainer(user.ParentObjectGuid)		// root container
								: cm.ConfigGroupGuidGetResContainerVip(user.ParentObjectGuid);	// VIP container
						}
					}
                    
					// define user type
					ATSecurityAccessToken.UserTypeEnum userType = ATSecurityAccessToken.UserTypeEnum.Common;
					if( user.UserType == ATSecurityAccessToken.UserTypeEnum.LinkedUser )
					{
						userType = ATSecurityAccessToken.UserTypeEnum.LinkedUser;
					}
					else if( user.UserType == ATSecurityAccessToken.UserTypeEnum.ExternalContact )
					{
						userType = ATSecurityAccessToken.UserTypeEnum.ExternalContact;
						if (groupList == null)
							groupList = new ArrayList();
						groupList.Add(ATServices.GroupXSExternalContacts);
					}
					else
					{
						userType = ATSecurityAccessToken.UserTypeEnum.Extern;   // default, external user

						if (user.InternalUser) 
						{
							userType = ATSecurityAccessToken.UserTypeEnum.Anonym;  // internal only user
						}
						else if (user.IsAdmin) 
						{
							userType = ATSecurityAccessToken.UserTypeEnum.ExternalAdmin; // tsa_c only user
						}
					}
    
					string userName = ATUserCltServices.BuildUserName(user.FirstName, user.LastName);

					// generate the new token
					TokenCacheEntry tokenEntry = new TokenCacheEntry();
					tokenEntry.Token = new ATSecurityAccessToken(
						aUserGuid, privilegeBits, groupList, folderId, userType, xmppUserName, userName);

					string lngUserLang = string.Empty;
					if (user.UserType != ATSecurityAccessToken.UserTypeEnum.ExternalContact)
					{
						lngUserLang = ATUserLanguageManager.Instance.GetUserLanguage(aUserGuid);
					}
					else
					{
						lngUserLang = "en";
					}

					string dispName = user.FirstName + " " + user.LastName;
					
					tokenEntry.Identity = new ATClientIdentity(aUserGuid, dispName.Trim(), lngUserLang);

					m_tokenCache[ aUserGuid ] = tokenEntry;
					aToken    = tokenEntry.Token;
					aIdentity = tokenEntry.Identity;
				}
			}
		}


		#endregion

		#endregion

	}
}
