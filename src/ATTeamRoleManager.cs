using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Log;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.User
{
	/// <summary>
	/// Manager which contains all objects of type <see cref="TeamDBObject"/>.
	/// </summary>
	public class ATTeamRoleManager : IATTeamRoleManager
	{
		/// <summary>
		/// Constructor
		/// </summary>
		private ATTeamRoleManager()
		{
		}

		/// <summary>
		/// Instance of the Manager
		/// </summary>
		public static readonly IATTeamRoleManager Instance = new ATTeamRoleManager();

		/// <summary>
		/// Gets the role information of the team with a given guid.
		/// </summary>
		/// <param name="a_teamObjectGuid"></param>
		/// <returns>Null, if there is no team matching to the a_teamObjectGuid. Otherwise all informations about roles and members which are stored in the team.</returns>
		public ATTeamRoleInfo GetTeamRoleInfo (ATGuid a_teamObjectGuid)
		{
			UserLogServices.Common.TRACE("GetTeamRoleInfo for {0}.,", a_teamObjectGuid);

			TeamDBObject teamDbObject;
			if (TryGetTeamDbObject(a_teamObjectGuid, out teamDbObject))
			{
				if (teamDbObject.IsSymmetricTeam)
				{
					//in symmetric teams there is no second group
					return new ATTeamRoleInfo
					{
						ObjectGuid = a_teamObjectGuid,
						IsSymmetric = true,
						RoleFirst = GetRole(a_teamObjectGuid, teamDbObject.SecGroup1, teamDbObject.RoleHolder1),
						MembersFirst = GetGroupMembers(teamDbObject.SecGroup1),
					};
				}
				else
				{
					return new ATTeamRoleInfo
					{
						ObjectGuid = a_teamObjectGuid,
						IsSymmetric = false,
						RoleFirst = GetRole(a_teamObjectGuid, teamDbObject.SecGroup1, teamDbObject.RoleHolder1),

						RoleSecond = GetRole(a_teamObjectGuid, teamDbObject.SecGroup2, teamDbObject.RoleHolder2),
						MembersFirst = GetGroupMembers(teamDbObject.SecGroup1),
						MembersSecond = GetGroupMembers(teamDbObject.SecGroup2),
					};

				}

			}
			else
			{
				UserLogServices.Common.WARNING("GetTeamRoleInfo: Could not find team: {0}.,", a_teamObjectGuid);
				return null;
			}
		}

		/// <summary>
		/// Removes the team which was createed by <see cref="AddOrUpdate"/>.
		/// If the team was not created with <see cref="AddOrUpdate"/> this method will cause unexpected behaviour/crashes.
		/// </summary>
		/// <param name="a_teamObjectGuid"></param>
		public void RemoveTeam(ATGuid a_teamObjectGuid)
		{
			UserLogServices.Common.TRACE("RemoveTeam {0},", a_teamObjectGuid);
			TeamDBObject teamDbObject;
			if (TryGetTeamDbObject(a_teamObjectGuid, out teamDbObject))
			{
				teamDbObject.Remove(true);
			}
			else
			{
				UserLogServices.Common.WARNING("Could not find team {0},",a_teamObjectGuid);
			}
		}

		/// <summary>
		/// Adds or updates a team.
		/// </summary>
		/// <param name="a_roleInfo">Contains the guid of the team object, roles of the groups and the members of groups. Atleast the members of the first group have to be set</param>
		/// <param name="a_teamName">Name of the team</param>
		/// <returns>Null, if the team could not have been created. Otherwise a tuple containing lists with all members added and members removed from the group.</returns>
		public Tuple<ATChangedGroupResult, ATChangedGroupResult> AddOrUpdate(ATTeamRoleInfo a_roleInfo, string a_teamName)
		{
			try
			{
				TeamDBObject teamDbObject; 
				if (!TryGetTeamDbObject(a_roleInfo.ObjectGuid, out teamDbObject))
				{
					teamDbObject = TeamDBObject.GetNewAdminTeam(a_roleInfo.ObjectGuid, a_roleInfo.IsSymmetric, a_teamName);
					teamDbObject.InsertToDatabase();
				}
				else
				{
					teamDbObject.Name = a_teamName;
					teamDbObject.Modify(false);
				}

				UpdateRole(a_roleInfo.ObjectGuid, teamDbObject.RoleHolder1, teamDbObject.SecGroup1, a_roleInfo.RoleFirst);
				if (!a_roleInfo.IsSymmetric)
				{
					UpdateRole(a_roleInfo.ObjectGuid, teamDbObject.RoleHolder2, teamDbObject.SecGroup2, a_roleInfo.RoleSecond);
				}

				ATChangedGroupResult updateGroup1Result = UpdateGroup(teamDbObject.SecGroup1, a_roleInfo.MembersFirst);

				ATChangedGroupResult updateGroup2Result;
				if (!a_roleInfo.IsSymmetric)
				{
					updateGroup2Result = UpdateGroup(teamDbObject.SecGroup2, a_roleInfo.MembersSecond);
				}
				else
				{
					updateGroup2Result = new ATChangedGroupResult(
						new ATGroupMembers(new List<ATGuid>(), new List<ATGuid>()),
						new ATGroupMembers(new List<ATGuid>(), new List<ATGuid>()));
				}

				return new Tuple<ATChangedGroupResult, ATChangedGroupResult>(updateGroup1Result, updateGroup2Result);
			}
			catch (Exception xc)
			{
				UserLogServices.Common.ERROR(xc);
				throw;
			}
		}

		/// <summary>
		/// Gets all users of a group in all subgroups.
		/// </summary>
		/// <param name="a_groupGuid">Guid of the group</param>
		/// <returns>HashSet containing all users of all groups.</returns>
		public HashSet<ATGuid> GetUsersOfGroupsRecursive(ATGuid a_groupGuid)
		{
			return UMMain.Instance.GetUsersOfGroupsRecursive(a_groupGuid);
		}

		/// <summary>
		/// Gets the user security group with the help of their corresponding configuration group
		/// </summary>
		/// <param name="a_configGroupGuid">Guid of the configuration group</param>
		/// <returns>Guid of the security group, could also have been the given guid in <paramref name="a_configGroupGuid"/></returns>
		public ATGuid GetUserSecGroupOfConfigGroup(ATGuid a_configGroupGuid)
		{
			try
			{
				if (UMMain.Instance.GroupExists(a_configGroupGuid))
				{
					return a_configGroupGuid;
				}
				else
				{
					Container.ATConfigGroup configGroup = UMMain.Instance.ConfigGroupQuery(a_configGroupGuid, false, false, false);
					ATGuid secGroup = configGroup.Type == "default" ? configGroup.GuidSecGroupBranchUsers : configGroup.GuidSecGroupUsers;

					var tmp = GetConfigGroupOfUserSecGroup(secGroup);
					return secGroup;
				}
			}
			catch (Exception xc)
			{
				UserLogServices.Common.WARNING(xc);
				return ATGuid.Empty;
			}
		}

		/// <summary>
		/// Gets the configuration group security of a given usersecgroup
		/// </summary>
		/// <param name="a_userSecGroupGuid">Guid of the user sec group</param>
		/// <returns>Configuration group to whom the user sec group is corresponding to</returns>
		public ATGuid GetConfigGroupOfUserSecGroup(ATGuid a_userSecGroupGuid)
		{
			try
			{
				if (!UMMain.Instance.GroupExists(a_userSecGroupGuid))
				{
					return a_userSecGroupGuid;
				}

				var secGroup = UMMain.Instance.GroupGet(a_userSecGroupGuid);
				var branch = UMMain.Instance.BranchQuery(secGroup.ParentObjectGuid, false, false, false);
				return branch != null ? branch.GuidConfigGroupDefault : secGroup.ParentObjectGuid;
			}
			catch (Exception xc)
			{
				UserLogServices.Common.WARNING(xc);
				return ATGuid.Empty;
			}
		}

		#region Private Methods

		/// <summary>
		/// Tries to get a TeamDBObject of a specified objectguid
		/// </summary>
		/// <param name="a_objectGuid">Guid of the object</param>
		/// <param name="a_teamDbObject">The found team object. null, if it does not exist. does not have to be null if it does exist.</param>
		/// <returns>True; if exists, False; if not / could not get</returns>
		private bool TryGetTeamDbObject(ATGuid a_objectGuid, out TeamDBObject a_teamDbObject)
		{
			try
			{
				a_teamDbObject = TeamDBObject.ReadFromDatabase(a_objectGuid);
				return a_teamDbObject != null;
			}
			catch (Exception xc)
			{
				UserLogServices.Common.TRACE(xc);
				a_teamDbObject = null;
				return false;
			}
		}

		/// <summary>
		/// Gets all members (users and groups) of a group
		/// </summary>
		/// <param name="a_groupGuid">Guid of the group</param>
		/// <returns>List containing all member of the group</returns>
		private List<ATGuid> GetGroupMembers (ATGuid a_groupGuid)
		{
			ArrayList members_users = new ArrayList();
			ArrayList members_groups = new ArrayList();
			ArrayList members_aliasgroups = new ArrayList();

			UMMain.Instance.GroupGetMembers(a_groupGuid, ref members_users, ref members_groups, ref members_aliasgroups);

			var result = new List<ATGuid>();
			result.AddRange(members_users.Cast<ATGuid>());
			result.AddRange(members_groups.Cast<ATGuid>());
			return result;
		}

		/// <summary>
		/// Gets the relationshiptype of a role
		/// </summary>
		/// <param name="a_teamObjectGuid">Guid of the CTIR object the role is referenced to</param>
		/// <param name="a_group">Group where the roleholder is located in</param>
		/// <param name="a_roleHolderGuid">Roleholder</param>
		/// <returns>Type of role, can be Matrix or Agent. Default is agent</returns>
		private ATUserRelationshipType GetRole(ATGuid a_teamObjectGuid, ATGuid a_group, ATGuid a_roleHolderGuid)
		{
			var atRoleGuid = UMMain.Instance.GetRoleHolderManager().GetRoleOfRoleHolder(a_group, a_roleHolderGuid);
			var roleType = GetRelationshipTypeOfRole(atRoleGuid);
			return roleType;
		}

		/// <summary>
		/// Update a role of a group of a team
		/// </summary>
		/// <param name="a_teamObjectGuid">Guid of the CTIR object the role is referenced to</param>
		/// <param name="a_roleHolderGuid">Roleholder</param>
		/// <param name="a_group">Group the roleholder is located in</param>
		/// <param name="a_newRole">Type of the role. If agent was selected the role could still be located at matrix if someone else is 
		/// already tem admin. If matrix was selected the role could still be located at agent if team admin is assigned</param>
		private void UpdateRole(ATGuid a_teamObjectGuid, ATGuid a_roleHolderGuid, ATGuid a_group, ATUserRelationshipType a_newRole)
		{
			try
			{
				ATGuid guidAtRoletype = GetRoleOfRelationshipType(a_newRole);
				UserLogServices.Common.TRACE("Update role of: {0} roleholder: {1}: RelationshipType: {2} = {3}", a_teamObjectGuid, a_roleHolderGuid, a_newRole, guidAtRoletype);
				UMMain.Instance.GetRoleHolderManager().SetRoleInRoleHolder(a_group, a_roleHolderGuid, guidAtRoletype);
			}
			catch (Exception xc)
			{
				UserLogServices.Common.ERROR("Could not update role of Team: {0} roleholder: {1} group: {2} Exception: {3}", a_teamObjectGuid, a_roleHolderGuid, a_group, xc);
			}
		}

		/// <summary>
		/// Gets the type of role from the roleservice
		/// </summary>
		/// <param name="a_role">Guid of the role</param>
		/// <returns>Type of role or Agent, if error occured or default</returns>
		private ATUserRelationshipType GetRelationshipTypeOfRole(ATGuid a_role)
		{
			return UMMain.Instance.Relationship.GetRelationship(a_role);
		}

		/// <summary>
		/// Gets the actual role for a given RelationshipType
		/// </summary>
		/// <param name="a_relationshipType"></param>
		/// <returns></returns>
		private ATGuid GetRoleOfRelationshipType(ATUserRelationshipType a_relationshipType)
		{
			ATUserRelationshipType role = a_relationshipType == ATUserRelationshipType.UNKNOWN ? ATUserRelationshipType.AGENT : a_relationshipType;
			return UMMain.Instance.Relationship.GetRole(role);
		}

		/// <summary>
		/// Updates the list of members of a group
		/// </summary>
		/// <param name="a_groupGuid">Guid of the group</param>
		/// <param name="a_currentMembers">List of members which should be in the list after the function</param>
		/// <returns>The changes of the group.
		/// Included users, groups, include aliasgroups are all stored in users and groups.
		/// Excluded users, groups, exclude aliasgroups are all stored in users and groups</returns>
		private ATChangedGroupResult UpdateGroup(ATGuid a_groupGuid, List<ATGuid> a_currentMembers)
		{
			UserLogServices.Common.TRACE("Update group: {0} ", a_groupGuid);
			ATChangedGroupResult changedMembersResult = GetChangedMembers(a_groupGuid, a_currentMembers);

			ExecuteChangeGroup(a_groupGuid, changedMembersResult);
			return changedMembersResult;
		}

		/// <summary>
		/// Gets all members (user and groups) of a group in a defined format
		/// </summary>
		/// <param name="a_groupGuid">Guid of the group</param>
		/// <param name="a_currentMembers">List of users and groups which should be in the ATGroupSerial after this method</param>
		/// <returns>A serial containing lists of changes in the group. <see cref="ATChangedGroupResult"/> </returns>
		private ATChangedGroupResult GetChangedMembers(ATGuid a_groupGuid, List<ATGuid> a_currentMembers)
		{
			UserLogServices.Common.TRACE("GetChangedMembers of group {0},",a_groupGuid);
			ArrayList oldMembersUsers = new ArrayList();
			ArrayList oldMembersGroups = new ArrayList();
			ArrayList oldMembersAliasGroups = new ArrayList();
			UMMain.Instance.GroupGetMembers(a_groupGuid, ref oldMembersUsers, ref oldMembersGroups, ref oldMembersAliasGroups);

			HashSet<ATGuid> newMembersSet = new HashSet<ATGuid>(a_currentMembers);

			List<ATGuid> excludedUsers = oldMembersUsers.Cast<ATGuid>().Where(a_guid => !newMembersSet.Contains(a_guid)).ToList();
			List<ATGuid> excludedGroups = oldMembersGroups.Cast<ATGuid>().Where(a_guid => !newMembersSet.Contains(a_guid)).ToList();

			HashSet<ATGuid> oldUsersSet = new HashSet<ATGuid>(oldMembersUsers.Cast<ATGuid>());
			List<ATGuid> newUsers = a_currentMembers.Where(a_user => !oldUsersSet.Contains(a_user) && UMMain.Instance.UserExists(a_user, ATUserIncludeFlag.NormalUser)).ToList();

			HashSet<ATGuid> oldGroupsSet = new HashSet<ATGuid>(oldMembersGroups.Cast<ATGuid>());
			List<ATGuid> newGroups = a_currentMembers.Where(a_group => !oldGroupsSet.Contains(a_group) && !UMMain.Instance.UserExists(a_group, ATUserIncludeFlag.NormalUser)).ToList();

			var result = new ATChangedGroupResult(new ATGroupMembers(newUsers, newGroups),
				new ATGroupMembers(excludedUsers, excludedGroups));
			UserLogServices.Common.TRACE("GetChangedMembers of group {0}: Result: {1}", a_groupGuid, result);
			return result;
		}

		/// <summary>
		/// Changes the group with the defined result it gave from <see cref="GetChangedMembers"/>
		/// </summary>
		/// <param name="a_groupGuid">Guid of the group</param>
		/// <param name="a_updateGroupResults">Changes which should be made </param>
		private void ExecuteChangeGroup(ATGuid a_groupGuid, ATChangedGroupResult a_updateGroupResults)
		{
			UMMain.Instance.GroupMemberRemoveUser(a_groupGuid, a_updateGroupResults.Removed.Users, true);
			UMMain.Instance.GroupMemberRemoveGroup(a_groupGuid, a_updateGroupResults.Removed.Groups, true);

			UMMain.Instance.GroupMemberAddUser(a_groupGuid, a_updateGroupResults.Added.Users, true);
			UMMain.Instance.GroupMemberAddGroup(a_groupGuid, a_updateGroupResults.Added.Groups, true);
		}

			#endregion

		}
}
