namespace CALBEREL.Atlas.User {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using CALBEREL.Atlas.Config;
	using CALBEREL.Atlas.Container;
	using CALBEREL.Atlas.Cryptography;
	using CALBEREL.Atlas.Log;
	using CALBEREL.Atlas.Resource;
	using CALBEREL.Atlas.Security;

	/// <summary>
	///	Benutzerverwaltung.</summary>
	///
	public sealed partial class UMMain : IUMInternal
	,IATUserManager,IATAdministratorManager,IATBranchManager
	,IATUserRelationshipManager,IATBranchRelationshipManager
	,IATUserPhotoManager
	,IATUserClientDataManager,IATWebUserManager,IATFederationExtUserManager,IATCallCenterUserManager
	,Security.IATNetAuthentication,Security.IATSecUserManager
	,IATGeneralSettings,HealthManagement.IATHealthClient
	 {
		/// <summary>
		///	Ändert das Passwort eines Benutzers.</summary>
		///
		/// <exception cref="ATUserExceptionPassword">
		///	The old password does not match.</exception>
		public void UserChangePassword(ATGuid a_guid, string a_cryptString)
		{
			CheckNullArgumentWithException(a_cryptString, "UserManager.UserChangePassword");
			UserLogServices.LOG_DEBUG("UserManager.UserChangePassword", "Begin: Password ändern {0}.", a_guid);
			lock (MuxDBWrite) {
				USRUser user = Cfg.CollectUser.GetUserFromMapWithException(a_guid, "UserManager.UserChangePassword", ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);
				string newPassword;
				if (!ATCryptographyServices.DecryptNewPassword(a_cryptString, user.Password, out newPassword)) {
					ATResourceString message = ResX.Ids_ExceptionWrongPasswordObj(user.TemporaryObjectName);
					UserLogServices.LOG_DEBUG("UserManager.UserChangePassword", "Exception: Password ändern {0}. Werfe ATUserExceptionPassword '{1}'.", a_guid, message.Value);
					throw new ATUserExceptionPassword(message);
				}

				USRUser modifiedUser = Cfg.CheckBeforeModify(user);
				ATUserPasswordComplexityManager.CheckWithException(newPassword, a_guid);
				bool passwordChanged = !string.Equals(modifiedUser.Password, newPassword);
				modifiedUser.Password = newPassword;
				Cfg.UpdateUser(modifiedUser, "", true, passwordChanged);
				if (passwordChanged) {
					RemoveJwtRefreshToken(a_guid);
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.UserChangePassword", "End: Password ändern {0}.", a_guid);
		}

		public HashSet<ATGuid> GetUsersOfGroupsRecursive(ATGuid a_groupGuid)
		{
			HashSet<ATGuid> userSet = new HashSet<ATGuid>();
			HashSet<ATGuid> groupSet = new HashSet<ATGuid>();

			GetUsersOfGroupsRecursive(a_groupGuid, ref userSet, ref groupSet);
			
			return userSet;
		}

		private void GetUsersOfGroupsRecursive(ATGuid a_groupGuid,
			ref HashSet<ATGuid> a_userSet, ref HashSet<ATGuid> a_groupSet)
		{
			try {
				if (UserExists(a_groupGuid, ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None)) {
					a_userSet.Add(a_groupGuid);
				} else if (GroupExists(a_groupGuid)) {
					ArrayList al_users = new ArrayList();
					ArrayList al_groups = new ArrayList();
					ArrayList al_computers = new ArrayList();
					GroupGetMembers(a_groupGuid, ref al_users, ref al_groups, ref al_computers);
					foreach (ATGuid userGuid in al_users) {
						a_userSet.Add(userGuid);
					}
					foreach (ATGuid groupGuid in al_groups) {
						if (!a_groupSet.Contains(groupGuid)) {
							a_groupSet.Add(groupGuid);
							GetUsersOfGroupsRecursive(groupGuid, ref a_userSet, ref a_groupSet);
						}
					}
				}
			} catch (Exception e) {
				((IATLog)UserLogServices.Common).WARNING(e);
			}
		}

		public bool GroupExists(ATGuid a_groupGuid)
		{
			USRGroup group;

			group = Cfg.CollectGroup.GetGroupFromMap(a_groupGuid);
			return group != null;
		}

		/// <summary>
		///	Gibt alle Benutzer(Guids) einer Gruppe(Guid) zurück.</summary>
		public void GroupGetMembers(ATGuid a_guid
		, ref ArrayList a_userGuids, ref ArrayList a_groupGuids, ref ArrayList a_computerGuids)
		{
			UserLogServices.LOG_DEBUG("UserManager.GroupGetMembers", "Begin: Mitglieder der Gruppe holen {0}.", a_guid);
			if ((null == a_userGuids) && (null == a_groupGuids) && (null == a_computerGuids)) {
				UserLogServices.LOG_DEBUG("UserManager.GroupGetMembers", "End: Mitglieder der Gruppe holen {0}. Keine Einträge returniert.", a_guid);
				return;
			}

			USRGroup group = Cfg.CollectGroup.GetGroupFromMapWithException(a_guid, "UserManager.GroupGetMembers");

			// bis hier kommen wir nur, wenn die Gruppe existiert.
			HashSet<ATGuid> members = group.GetMembers();
			foreach (ATGuid id in members) {
				bool wasObjectFound = false;

				if (!wasObjectFound && a_groupGuids != null) {
					USRGroup grp = Cfg.CollectGroup.GetGroupFromMap(id);
					if (grp != null) {
						wasObjectFound = true;
						a_groupGuids.Add(grp.ObjectGuid);
					}
				}

				if (!wasObjectFound && a_userGuids != null) {
					USRUser user = Cfg.CollectUser.GetNormalUserFromMap(id);
					if (user != null) {
						wasObjectFound = true;
						a_userGuids.Add(user.ObjectGuid);
					}
				}
			}

			int nCntUsers = 0;
			if (null != a_userGuids) nCntUsers = a_userGuids.Count;
			int nCntGroups = 0;
			if (null != a_groupGuids) nCntGroups = a_groupGuids.Count;
			int nCntComputers = 0;
			if (null != a_computerGuids) nCntComputers = a_computerGuids.Count;
			UserLogServices.LOG_DEBUG("UserManager.GroupGetMembers", "End: Mitglieder der Gruppe holen {0}. Returniert {1} Benutzer, {2} Gruppen, {3} Computers.", a_guid, nCntUsers, nCntGroups, nCntComputers);
		} // GroupGetMembers
		private USRGroup FindGroupAndRefreshFromDB(ATGuid aGroupGuid, string sGroupName, ref bool aReloadedFromDb)
		{
			if (null == sGroupName) throw new ArgumentNullException(nameof(sGroupName));
			//  gruppe gefunden?
			USRGroup group = Cfg.CollectGroup.GetGroupFromMap(aGroupGuid);
			if (null == group) {
				ATResourceString message = ResX.Ids_ExceptionGroupNotFoundObj(sGroupName);
				throw new ATUserExceptionGroupNotFound(message);
			}

			// read group from DB to find out if the user modified it.
			USRGroup grDb = USRGroup.DBReadGroup(aGroupGuid, Cfg);
			if (grDb.ModifyTimeStamp != group.ModifyTimeStamp) {
				// Cache refresh <group>
				Cfg.CollectGroup.UpdateGroupInMap(grDb);
				aReloadedFromDb = true;
				// refresh object
				group = Cfg.CollectGroup.GetGroupFromMap(aGroupGuid);
			}
			return group;
		}

		public ATGuid UserCreate(ATGuid aNewParentGuid, ATUserSerial aUser)
		{
			return UserCreate(aNewParentGuid, aUser, false);
		}

		/// <summary>
		///	Creating a new user</summary>
		///
		/// <exception cref="ATUserExceptionPassword">
		///	The password is not valid</exception>
		/// <exception cref="ATUserExceptionGroupNotFound">
		///	The group described in <paramref name="aNewParentGuid"/> does not exist.</exception>
		internal ATGuid UserCreate(ATGuid aNewParentGuid, ATUserSerial aUser, bool a_fromSubManager)
		{
			if (aNewParentGuid == ATServices.WebMeetingDefaultGroupGuid) {
				if (null == aUser) throw new ArgumentNullException(nameof(aUser));
				if (String.IsNullOrEmpty(aUser.Language)) {
					aUser.Language = "de";
				}
				aUser.ObjectGuid = ATGuid.NewGuid();
				this.WebUserCreate(ATServices.WebMeetingBranchGuid, aUser, null, ATGuid.Empty, ATGuid.Empty);
				return aUser.ObjectGuid;
			} // Webuser

			//
			// External CAS 
			//
			if (aNewParentGuid == ATServices.FederationExtDefaultGroupGuid) {
				if (null == aUser) throw new ArgumentNullException(nameof(aUser));
				return this.FedExtUserCreate(aUser.FirstName, aUser.LastName, aUser.XmppAddress);
			}

			//
			// Call Center Users
			//
			if (!a_fromSubManager && (aNewParentGuid == ATServices.CallCenterDefaultGroupGuid || aUser?.IsCallCenterUser == true)) {
				if (null == aUser) throw new ArgumentNullException(nameof(aUser));

				var id = ATGuid.NewGuid();

				CCUserAddOrUpdate(
					a_guid:		id,
					a_account:		null,
					a_firstName:		aUser.FirstName,
					a_lastName:		aUser.LastName,
					a_telephoneNumbers:	new string[] {
									aUser.TelephoneNumber,
									aUser.MobileTelephoneNumber,
									aUser.HomeOfficeNumber,
									aUser.HomePhoneNumber
								},
					a_description:	aUser.Description,
					a_providerInfo:		aUser.ProviderInfo
				);

				return id;
			}

			// validate args
			if (null == aUser) throw new ArgumentNullException(nameof(aUser));

			aUser.ObjectName = ATUserCltServices.BuildUserName(aUser.FirstName, aUser.LastName);

			UserLogServices.LOG_DEBUG("UserManager.UserCreate", "Begin: Benutzer anlegen {0}, '{1}' in {2}.", aUser.ObjectGuid, aUser.ObjectName, aNewParentGuid);
			USRUser user = aUser.ObjectGuid != ATGuid.EmptyGuid()
				? new USRUser(aUser.ObjectGuid)
				: new USRUser();

			// Validate user before entering critical section: previously the critical section was entered before the
			// code that rejected bad arguments, leaving the mutex locked and freezing the whole agent.
			USRUser.CheckUserLanguage(aUser.Language);

			if (string.IsNullOrEmpty(aUser.XmppAccount)) {
				aUser.XmppAccount = USRUser.FormatXmppAccount(aUser);
			}
			string? xmppAccountName = USRUser.CheckUserAccountNameAndXmppAccount(
				user.ObjectGuid
				, aUser.AccountName, aUser.XmppAccount
				, aUser.IsAdmin, aUser.InternalUser);

			bool bUserXpXmppFormat = (this.UserXmppFormat == ATUserXmppFormat.UserUserXp) && (!aUser.IsAdmin && !aUser.InternalUser);
			//XmppAddress: xphone account name
			string? xphoneAccount = bUserXpXmppFormat ? ATUserCltServices.ToXPhoneUserKey(user.ObjectGuid, (xmppAccountName, aUser.FirstName, aUser.LastName)) : null;
			aUser.XmppAddress = USRUser.FormatXmppAddress(aUser, xphoneAccount);
			USRUser.CheckUserAccountNameAndXmppAddress(
				user.ObjectGuid
				, aUser.AccountName, aUser.XmppAddress, xphoneAccount
				, aUser.IsAdmin, aUser.InternalUser);

			// Check Password Rules
			if ((aUser.LoginMode & (int)ATUserAuthenticationMode.Standard) > 0) {
				ATUserPasswordComplexityManager.CheckWithException(aUser.Password, aNewParentGuid);
			}

			// Workaround
			// avoid deadlock condition within member Cfg.CollectUser. so we just
			// start this operation after leaving the critical section.
			ATOnUserTemplateChangedEventArgs? onUserTemplateChangedEventArgs = null;

			lock (MuxDBWrite) {
				// hier brauchen wir auf jeden Fall van der config group users guid, um 
				// sie in den Maps mit zu aktualisieren, da sie kein Mensch danach queryen wird
				// falls es etwas UserGetTemplate gibt, dann findet man die neu angelegten Benutzer nicht.
				ATConfigGroup configGroup = default(ATConfigGroup);
				USRGroup groupStd = default(USRGroup);
				USRGroup groupUsers = default(USRGroup);
				USRGroup groupAdmins = default(USRGroup);
				bool groupsReloadedFromDb = false;
				#region try to read group standard(all users) and config group users (especial users) and reload from db if necessary
				#region case administrator: clear groups standard/users
				{
					if (aUser.IsAdmin) {
						// to force an update of the admin, calculate admins also
						groupAdmins = FindGroupAndRefreshFromDB(ATServices.GroupXSAdminGuid, ResX.Ids_WellknownGroupXSAdminDisplName, ref groupsReloadedFromDb);

					} else {
						// hinzufügen benutzer gruppe: dient zur identifizierung des benutzer an sich
						// falls die gruppe noch nicht geholt ist, holen oder aktualisieren
						groupStd = FindGroupAndRefreshFromDB(ATServices.GroupXSUserGuid, ResX.Ids_WellknownGroupXSUserDisplName, ref groupsReloadedFromDb);

						// cache <group> neu lesen erzwingen
						try {
							configGroup = GetConfigGroupFromCacheNoLock(aNewParentGuid, true);
							groupUsers = FindGroupAndRefreshFromDB(configGroup.GuidSecGroupUsers, configGroup.ObjectName, ref groupsReloadedFromDb);

						} catch (Exception ee) {
							UserLogServices.LOG_DEBUG("UserManager.UserCreate"
								, "Konfigurationsgrupe {0} bzw. eine ihrer Sicherheitsgruppen nicht gefunden. Exception: {1}"
								, aNewParentGuid, ee.Message);
							throw;
						}

					}
				} // clear group
				#endregion
				#endregion try to read group standard(all users) and config group users (especial users) and reload from db if necessary

				//BEGIN ============================
				//== AddUser procedure starts ==
				//================================

				try {
					user.InitForCreate(aUser, xmppAccountName);
					user.LicenseTimestamp = GetLicenseTimestamp();

					Cfg.SetupUser(aNewParentGuid, user);

					// set new xmpp address to serial user object
					aUser.XmppAddress = user.XmppAddress;

					if (!aUser.IsAdmin && !aUser.InternalUser) {
						Cfg.EfOnUserCreated(user.ObjectGuid);
					}

					if (!aUser.IsAdmin && !aUser.InternalUser) {
						try {
							this.License.OnUserCreated(this, configGroup, user);
						} catch (Exception e) {
							UserLogServices.LOG_WARNING("UserManager.UserCreate", "ids_EmptyResource", "Licence error. User: " + user.ObjectGuid.ToString() + ", " + user.ObjectName + ". Exception: " + e.Message);
						}

						onUserTemplateChangedEventArgs = new ATOnUserTemplateChangedEventArgs(user.ParentObjectGuid, user.ObjectGuid, ATOnUserTemplateChangedEventArgs.EnAction.Add);
					}

					// Add users to security groups standard, admins or users
					if (null != groupStd) {
						Cfg.AddMemberToGroup(user.ObjectGuid, groupStd, true);
					}

					if (null != groupAdmins) {
						Cfg.AddMemberToGroup(user.ObjectGuid, groupAdmins, true);
					}

					if (null != groupUsers) {
						Cfg.AddMemberToGroup(user.ObjectGuid, groupUsers, true);
					}

					if (groupsReloadedFromDb) {
						groupsReloadedFromDb = false;
						Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
					} else {
						Cfg.CollectAuth.FillMapsForUser(user, true, true, true, null
							, Cfg.CollectUser, Cfg.CollectGroup);
					}

					//BEGIN =========================
					//== AddUser procedure ends ==
					//===============================
				} catch (Exception e) {
					throw e;
				} finally {
					if (groupsReloadedFromDb) {
						Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
					}
				}
			}

			aUser.ObjectGuid = user.ObjectGuid;
			AddUserToSearchCache(aUser);

			// delayed execution should not cause severe damage.
			if (null != onUserTemplateChangedEventArgs) {
				try {
					Task.Run(() => ATCSServices.SaveInvoke<ATOnUserTemplateChangedEventArgs>(OnUserTemplateChanged, this, () => onUserTemplateChangedEventArgs, true));
				} catch (Exception e) {
					UserLogServices.LOG_DEBUG("UserManager.UserCreate", "OnUserTemplateChanged.SaveInvoke Exception: {0}", e.Message);
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.UserCreate", "End: Benutzer anlegen {0}, '{1}' in {2}. Return {3}."
				, aUser.ObjectGuid, aUser.ObjectName, aNewParentGuid, user.ObjectGuid);

			if (this.m_generalSettings.SyncADProxyAddresses) {
				this.SignalUserEvent(UserChangeType.AddUser, user.ObjectGuid);
			}
			return user.ObjectGuid;
		} // UserCreate

		public ATUserGeneralSettingsSerial GeneralSettings
		{
			get
			{
				try {
					this.m_generalSettings.Read();
				} catch {
				}
				var gs = new ATUserGeneralSettingsSerial();
				gs.CreateUserByFirstLogin = this.m_generalSettings.CreateUserByFirstLogin;
				gs.AskUserForXServerLoginInformations = this.m_generalSettings.AskUserForXServerLoginInformations;
				gs.AskUserForWinLoginInformations = this.m_generalSettings.AskUserForWinLoginInformations;
				gs.DefaultValueLineAssignmentMode = this.m_generalSettings.DefaultValueLineAssignmentMode;
				gs.UserSecurityMode = (ATUserSecurityMode)this.m_generalSettings.UserSecurityMode;
				return gs;
			}

			set
			{
				var gs = value;
				this.m_generalSettings.CreateUserByFirstLogin = gs.CreateUserByFirstLogin;
				this.m_generalSettings.DefaultValueLineAssignmentMode = gs.DefaultValueLineAssignmentMode;
				this.m_generalSettings.UserSecurityMode = (int)gs.UserSecurityMode;
				this.m_generalSettings.AskUserForXServerLoginInformations = gs.AskUserForXServerLoginInformations;
				this.m_generalSettings.AskUserForWinLoginInformations = gs.AskUserForWinLoginInformations;
				this.InternalUpdateGeneralSettings();
			}
		}

		/// <summary>
		/// Stellt einen neuen Gruppen-Datensatz ausserhalb des Dir bereit.
		/// </summary>
		/// <param name="a_newParentGuid">GUID der Eltern-Gruppe</param>
		/// <param name="a_name">Gruppen-Name für den Kern, unterscheidet sich vom werdenden TemporaryObjectName</param>
		/// <param name="a_description">Beschreibung überträgt sich 1:1</param>
		public ATGroupSerial GroupGetNew(ATGuid a_newParentGuid, string a_name, string a_description)
		{
			if (null == a_name) throw new ArgumentNullException(nameof(a_name));
			if (null == a_description) throw new ArgumentNullException(nameof(a_description));

			UserLogServices.LOG_DEBUG("UserManager.GroupGetNew", "Begin: Gruppe erzeugen '{0}' in {1}.", a_name, a_newParentGuid);
			USRGroup group = new USRGroup(ATGuid.NewGuid());
			group.TempName = group.ObjectGuid.ToString();
			group.Name = a_name;
			group.Description = a_description;
			ATGroupSerial serial = ATGroupSerial.CreateInstance(group);
			serial.ParentObjectGuid = a_newParentGuid;
			serial.ObjectName = group.TempName;
			UserLogServices.LOG_DEBUG("UserManager.GroupGetNew", "End: Gruppe erzeugen '{0}' in {1}.", a_name, a_newParentGuid);
			return serial;
		}

		/// <summary>
		/// Check if at least one user is existing
		/// which is assigned to the default configuration group of the branch
		/// or to one of its configuration groups.
		/// </summary>
		/// <param name="aBranchGuid">GUID of the branch</param>
		/// <remarks>The caller has the privilege user to call this method.</remarks>
		public bool UserAnyByBranch(ATGuid aBranchGuid)
		{
			var configGuids = new HashSet<ATGuid>();
			lock (MuxBranch) {
				IATContainerManager manager = this.GetContainerManager();
				try {
					var branch = manager.ContainerGet(aBranchGuid) as ATBranch;
					if (null == branch) {
						return false;
					}

					configGuids.Add(branch.GuidConfigGroupDefault);
					List<ATConfigGroup> cfgChilds = manager.ConfigGroupGetAll(branch.GuidConfigGroupDefault);
					foreach (var cfg in cfgChilds) {
						configGuids.Add(cfg.ObjectGuid);
					}
				} catch (Exception e) {
					UserLogServices.LOG_DEBUG("UserManager.UserAnyByBranch", "Branch {0}. Exception: {1}", aBranchGuid, e.Message);
					throw;
				}
			}

			return UserAnyByConfigGroup(configGuids);
		}// UserAnyByBranch

		/// <summary>
		/// Überprüft ob es mindestens einen Benutzer in einer der angegebenen Konfigurationsgruppen gibt
		/// </summary>
		/// <param name="aListConfigGroupGuids">Eine Liste mit Konfigurationsgruppen GUIDs, in denen überprüft werden soll ob es einen Benutzer gibt</param>
		/// <returns>True wenn mindestens ein Benutzer in einer der angegebenen Konfigurationsgruppen gefunden wurde</returns>
		/// <remarks>The caller has the privilege user to call this method.</remarks>
		public bool UserAnyByConfigGroup(HashSet<ATGuid> aListConfigGroupGuids)
		{
			if ((aListConfigGroupGuids == null) || !aListConfigGroupGuids.Any()) {
				return false;
			}

			UserLogServices.LOG_DEBUG("UserManager.UserAnyByConfigGroup", "Begin");
			try {
				ATGuid[] guids = this.Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
				if ((null == guids) || (0 == guids.Length)) {
					UserLogServices.LOG_DEBUG("UserManager.UserAnyByConfigGroup", "End. Keine Benutzer im System.");
					return false;
				} // no users

				foreach (ATGuid guid in guids) {
					try {
						USRUser user = this.Cfg.CollectUser.GetNormalUserFromMap(guid);
						if ((null == user) || user.IsAdmin || user.InternalUser) {
							continue;
						}

						if (aListConfigGroupGuids.Contains(user.ParentObjectGuid)) {
							UserLogServices.LOG_DEBUG("UserManager.UserAnyByConfigGroup", "End. Benutzer gefunden: " + user.ParentObjectGuid.ToString());
							return true;
						}
					} catch {
						//Ignore
					}
				}
			} catch (Exception e) {
				UserLogServices.LOG_DEBUG("UserManager.UserAnyByConfigGroup", "Exception: {0}", e.Message);
			}

			UserLogServices.LOG_DEBUG("UserManager.UserAnyByConfigGroup", "End. Kein Benutzer gefunden.");
			return false;
		}// UserAnyByConfigGroup

		/// <summary>
		/// Holt alle Benutzer die in den Konfigurationsgruppen mit den angegebenen GUIDs angelegt sind
		/// </summary>
		/// <param name="aListConfigGroupGuids">Liste mit Konfigurationsgruppen GUIDs</param>
		/// <returns>Liste mit Benutzer GUIDs (ObjectGuid Property)</returns>
		/// <remarks>The caller has the privilege user to call this method.</remarks>
		public List<ATGuid> UserGetByConfigGroup(IReadOnlyList<ATGuid> aListConfigGroupGuids)
		{
			var ret = new List<ATGuid>();

			if ((aListConfigGroupGuids == null) || !aListConfigGroupGuids.Any()) {
				return ret;
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByConfigGroup", "Begin");
			try {
				ATGuid[] guids = this.Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
				if ((null == guids) || (0 == guids.Length)) {
					UserLogServices.LOG_DEBUG("UserManager.UserGetByConfigGroup", "End. Keine Benutzer im System.");
					return ret;
				} // no users

				foreach (ATGuid guid in guids) {
					try {
						USRUser user = this.Cfg.CollectUser.GetNormalUserFromMap(guid);
						if ((null == user) || user.IsAdmin || user.InternalUser) {
							continue;
						}

						if (aListConfigGroupGuids.Contains(user.ParentObjectGuid)) {
							ret.Add(user.ObjectGuid);
						}
					} catch {
						//Ignore
					}
				}
			} catch (Exception e) {
				UserLogServices.LOG_DEBUG("UserManager.UserGetByConfigGroup", "Exception: {0}", e.Message);
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByConfigGroup", "End. Returned {0} users", ret.Count);
			return ret;
		}// UserGetByConfigGroup

		/// <summary>
		/// Holt alle Benutzer die in der angegebenen Konfigurationsgruppe angelegt ist
		/// </summary>
		/// <param name="aConfigGroupGuid">Konfigurationsgruppen GUID</param>
		/// <returns>Liste mit Benutzer GUIDs (ObjectGuid Property)</returns>
		public List<ATGuid> UserGetByConfigGroup(ATGuid aConfigGroupGuid)
		{
			UserLogServices.LOG_DEBUG("UserManager.UserGetByConfigGroup", "Begin {0}", aConfigGroupGuid);
			var ret = new List<ATGuid>();

			try {
				ATGuid[] guids = this.Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
				if ((null == guids) || (0 == guids.Length)) {
					UserLogServices.LOG_DEBUG("UserManager.UserGetByConfigGroup", "End {0}. Keine Benutzer im System.", aConfigGroupGuid);
					return ret;
				} // no users

				foreach (ATGuid guid in guids) {
					try {
						USRUser user = this.Cfg.CollectUser.GetNormalUserFromMap(guid);
						if ((null == user) || user.IsAdmin || user.InternalUser) {
							continue;
						}

						if (aConfigGroupGuid == user.ParentObjectGuid) {
							ret.Add(user.ObjectGuid);
						}
					} catch {
						//Ignore
					}
				}
			} catch (Exception e) {
				UserLogServices.LOG_DEBUG("UserManager.UserGetByConfigGroup", "Config group {0}. Exception: {1}", aConfigGroupGuid, e.Message);
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByConfigGroup", "End {0}. Returned {1} users", aConfigGroupGuid, ret.Count);
			return ret;
		}// UserGetByConfigGroup


		/// <summary>
		/// Holt alle Benutzer die in beliebigen Konfigurationsgruppen unterhalb der angegebenen Konfigurationsgruppe angelegt sind.
		/// </summary>
		/// <param name="aBranchGuid">Konfigurationsgruppen GUID</param>
		/// <returns>Liste mit Benutzer GUIDs (ObjectGuid Property)</returns>
		/// <remarks>The caller has the privilege user to call this method.</remarks>
		public List<ATGuid> UserGetByBranch(ATGuid aBranchGuid)
		{
			UserLogServices.LOG_DEBUG("UserManager.UserGetByBranch", "Begin {0}", aBranchGuid);
			var ret = new List<ATGuid>();

			try {
				if (aBranchGuid == ATServices.WebMeetingBranchGuid) {
					ATGuid[] guids = this.Cfg.CollectUser.GetAllUserGuidsFromMap(ATUserIncludeFlag.WebUser, ATUserIncludeFlag.None);
					if ((null == guids) || (0 == guids.Length)) {
						UserLogServices.LOG_DEBUG("UserManager.UserGetByBranch", "End {0}. No web users found", aBranchGuid);
						return ret;
					} // no users

					foreach (ATGuid guid in guids) {
						try {
							USRUser user = this.Cfg.CollectUser.GetUserFromMap(guid, ATUserIncludeFlag.WebUser, false, ATUserIncludeFlag.None);
							if ((null == user) || user.IsAdmin || user.InternalUser) {
								continue;
							}

							if (user.UserType != ATSecurityAccessToken.UserTypeEnum.WebUser) {
								continue;
							}

							if (user.ParentObjectGuid == ATServices.WebMeetingDefaultGroupGuid) {
								ret.Add(user.ObjectGuid);
							}
						} catch {
							//Ignore
						}
					}

					UserLogServices.LOG_DEBUG("UserManager.UserGetByBranch", "End {0}. Returned {1} web users", aBranchGuid, ret.Count);

					return ret;
				} // WebMeetingBranchGuid

				if (aBranchGuid == ATServices.FederationExtBranchGuid && ATConfigFile.IsFederationActivated) {
					ATGuid[] guids = this.Cfg.CollectUser.GetAllUserGuidsFromMap(ATUserIncludeFlag.FederationExtUser, ATUserIncludeFlag.None);

					if ((null == guids) || (0 == guids.Length)) {
						UserLogServices.LOG_DEBUG("UserManager.UserGetByBranch", "End {0}. No external federation users found", aBranchGuid);
						return ret;
					} // no users

					foreach (ATGuid guid in guids) {
						try {
							USRUser user = this.Cfg.CollectUser.GetUserFromMap(guid, ATUserIncludeFlag.FederationExtUser, false, ATUserIncludeFlag.None);
							if ((null == user) || user.IsAdmin || user.InternalUser) {
								continue;
							}

							if (user.UserType != ATSecurityAccessToken.UserTypeEnum.ExtFederationUser) {
								continue;
							}

							if (user.ParentObjectGuid == ATServices.FederationExtDefaultGroupGuid) {
								ret.Add(user.ObjectGuid);
							}
						} catch {
							//Ignore
						}
					}

					UserLogServices.LOG_DEBUG("UserManager.UserGetByBranch", "End {0}. Returned {1} external federation users", aBranchGuid, ret.Count);

					return ret;
				} // FederationExtBranchGuid

				ATGuid[] guids2 = this.Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
				if ((null == guids2) || (0 == guids2.Length)) {
					UserLogServices.LOG_DEBUG("UserManager.UserGetByBranch", "End {0}. Keine Benutzer im System.", aBranchGuid);
					return ret;
				} // no users

				// no caching but this method is not expected to be frequented
				List<ATConfigGroup> cgAll = this.ConfigGroupQueryAll(aBranchGuid, false, false, true);
				var cgAllGuids = cgAll.Select(cg => cg.ObjectGuid).ToList();

				foreach (ATGuid guid2 in guids2) {
					try {
						USRUser user = this.Cfg.CollectUser.GetNormalUserFromMap(guid2);
						if ((null == user) || user.IsAdmin || user.InternalUser) {
							continue;
						}

						if (cgAllGuids.Contains(user.ParentObjectGuid)) {
							ret.Add(user.ObjectGuid);
						}
					} catch {
						//Ignore
					}
				}
			} catch (Exception e) {
				UserLogServices.LOG_DEBUG("UserManager.UserGetByBranch", "Branch {0}. Exception: {1}", aBranchGuid, e.Message);
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByBranch", "End {0}. Returned {1} users", aBranchGuid, ret.Count);
			return ret;
		}// UserGetByBranch
	}
} // namespace
