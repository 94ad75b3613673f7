/*
 * Keeps in-memory indexes of user objects so callers can find a user by id or by lowercase account
 * name without loading it again. Users are split into normal users (call-center users included),
 * web users, soft-deleted web users and federation-external users, each kind with its own id map
 * and account map, plus an XMPP-address map for federation users. All user maps are guarded by one
 * shared lock object, while the assembly-user map and the own-settings cache are each locked on
 * the map itself. Add methods reject a user whose account or id clashes with any active kind
 * before inserting anything. Lookups test the kinds in a fixed order and return the first hit, and
 * the update and remove methods keep the id and account entries of a kind in step.
 */
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using System.DirectoryServices;
using System.Linq;

namespace CALBEREL.Atlas.User
{
	/// <summary>
	/// Every map starts empty on construction and is filled only through the add, update, rename
	/// and remove methods below; nothing in this class loads users by itself.
	/// </summary>
	internal class UMCollectUser
	{
		/// <summary>
		/// Verknüpfung (Id)User -> (Id)UserOwnSettings
		/// </summary>
		private ATMapGuidToObject m_MapUserGuid2OwnSettings = new ATMapGuidToObject();
		/// <summary>
		/// Verknüpfung (Account)User -> (Id)User
		/// </summary>
		private ATMapStringToObject m_mapAccount2User = new ATMapStringToObject();
		/// <summary>
		/// Verknüpfung WebUser (Account)User -> (Id)User
		/// </summary>
		private ATMapStringToObject m_mapWebAccount2User = new ATMapStringToObject();
		/// <summary>
		/// Verknüpfung WebUser (Account)FederationExtUserAccount -> (Id)FederationExtUser
		/// </summary>
		private ATMapStringToObject m_mapFederationExtAccount2User = new ATMapStringToObject();
		/// <summary>
		/// Verknüpfung WebUser (Account)FederationExtUserXmppAdress -> (Id)FederationExtUser
		/// </summary>
		private ATMapStringToObject m_mapFederationExtSipXmppAdress2User = new ATMapStringToObject();
		/// <summary>
		/// Verknüpfung (Id)User -> User
		/// </summary>
		private ATMapGuidToObject m_mapId2User = new ATMapGuidToObject();
		/// <summary>
		/// Verknpüfung WebUser (Id)User -> User
		/// </summary>
		private ATMapGuidToObject m_mapWebId2User = new ATMapGuidToObject();
		/// <summary>
		/// Verknpüfung FederationExtUser (Id)User -> User
		/// </summary>
		private ATMapGuidToObject m_mapFederationExtId2User = new ATMapGuidToObject();
		/// <summary>
		/// Verknüpfung (Id)User -> User (Soft gelöschte WebUser)
		/// </summary>
		private ATMapGuidToObject m_mapWebSoftDeletedId2User = new ATMapGuidToObject();
		/// <summary>
		/// Verknüpfung (Account)User -> (Id)User (Soft gelöschte WebUser)
		/// </summary>
		private ATMapStringToObject m_mapWebSoftDeletedAccount2User = new ATMapStringToObject();
		/// <summary>
		/// Mutex um Konsistenz der Maps sicherzustellen
		/// </summary>
		private Object m_muxUserMaps = 1;
		/// <summary>
		/// HashMap von assembly-Usern und assembly-UserProfiles im FwKernel wegen initialization-order
		/// </summary>
		private ATMapGuidToObject m_mapAssemblyUser = new ATMapGuidToObject();

		// dto. von ContactSrv für on-the-fly Change des XMPP-Domains im ATUserAttributeSetup.Xml-Konfig-File
		internal ATMapGuidToObject MapUserGuid2OwnSettings { get { return m_MapUserGuid2OwnSettings; } }
		/// <summary>
		/// Handed out together with MuxUserMaps so outside code that reads or changes the normal id
		/// map can take the same lock that every user-map method here uses.
		/// </summary>
		internal ATMapGuidToObject MapId2User { get { return m_mapId2User; } }

		internal object MuxUserMaps { get { return m_muxUserMaps; } }

		/// <summary>
		/// Guarded by locking the map object itself, not MuxUserMaps, as AddAssemblyUserToMap and
		/// ClearAll do.
		/// </summary>
		internal ATMapGuidToObject MapAssemblyUser { get { return m_mapAssemblyUser; } }

		internal UMCollectUser()
		{
		}

		// UNIT TESTS
		/// <summary>
		/// Soll nur unit tests, darum internal und self-processing
		/// </summary>
		/// <exception cref="Exception"></exception>
		internal void ClearAll()
		{
			// The three lock groups are taken one after another, never nested, so this method
			// never holds two of these locks at once. The nine user maps are cleared under the one
			// mutex so no reader sees some kinds emptied and others still filled.
			lock (m_muxUserMaps)
			{
				m_mapAccount2User.Clear();
				m_mapId2User.Clear();
				m_mapWebAccount2User.Clear();
				m_mapWebId2User.Clear();
				m_mapWebSoftDeletedId2User.Clear();
				m_mapWebSoftDeletedAccount2User.Clear();
				m_mapFederationExtAccount2User.Clear();
				m_mapFederationExtSipXmppAdress2User.Clear();
				m_mapFederationExtId2User.Clear();
			}

			lock (m_mapAssemblyUser)
			{
				m_mapAssemblyUser.Clear();
			}

			lock (m_MapUserGuid2OwnSettings)
			{
				m_MapUserGuid2OwnSettings.Clear();
			}
		}

		/// <summary>
		/// ContactSrv-Log ist losgelöst von UM und sie manipuliert nur Domain also nur AccountName, nicht Login.
		/// </summary>
		/// <param name="aNewDomain"></param>
		/// <param name="aChangedUsers">(AccountGuid, AccountName, Log-Old-AccountName)</param>
		internal void XmppDomainChanged(string aNewDomain, out List<(ATGuid, string, string)> aChangedUsers)
		{
			// The result list is created before the lock, so the out parameter is set even when
			// there are no users.
			aChangedUsers = new List<(ATGuid, string, string)>();
			lock (m_muxUserMaps)
			{
				// A fresh account map is built and swapped in at the end, so all old keys, which
				// still carry the previous domain, vanish at once instead of needing one remove
				// per user. Only the normal maps are touched; web and federation account maps keep
				// their keys.
				ATMapStringToObject mapAccount2User = new ATMapStringToObject();
				foreach (USRUser user in m_mapId2User.Values)
				{
					// An exception for one user, including the empty-name check below, is logged
					// and skips only that user: it stays in the id map with its domain already
					// changed, but gets no entry in the new account map.
					try
					{
						string logOldAccountName = user.AccountName;
						user.XmppDomainChanged(aNewDomain);
						string accountNameLower = user.AccountName.ToLower();
						if (string.IsNullOrEmpty(accountNameLower))
						{
							throw new ArgumentException("AccountName darf nicht leer sein. Siehe " + user.ObjectName);
						}
						// Admin and internal users are renamed too but not reported; each tuple
						// holds the id, the new account name and the name before the change.
						if (!user.IsAdmin && !user.InternalUser)
						{
							aChangedUsers.Add((user.ObjectGuid, user.AccountName, logOldAccountName));
						}
										mapAccount2User.Add(accountNameLower, user);
					}
					catch (Exception ex)
					{
						UserLogServices.LOG_DEBUG("UserManager.XmppDomainChanged", "Exception: Benutzer {0} konnte nicht in die UserMap übernommen werden. '{1}'", user.ObjectName, ex.Message);
					}
				}
				// The field is replaced inside the lock, so readers holding the mutex see either
				// the old map or the complete new one.
				m_mapAccount2User = mapAccount2User;
			}
		}

		/// <summary>
		/// Thread-safe
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ATUserExceptionUserExists"></exception>
		/// <exception cref="Exception"></exception>
		internal void AddNormalUserToMap(USRUser a_user)
		{
			// Both null cases raise the same ArgumentNullException, without a parameter name.
			if (a_user == null || a_user.AccountName == null)
			{
				throw new ArgumentNullException();
			}
			var accountLower = a_user.AccountName.ToLower();
			lock (m_muxUserMaps)
			{
				// Throws ATUserExceptionUserExists before any insert if the account or id is
				// already held by a normal, web or federation user, so a rejected user leaves the
				// maps unchanged. Soft-deleted web users are not checked. Example: adding "Alice"
				// while web user "alice" exists fails, because both keys are "alice".
				ContainsUserInMaps(a_user, accountLower);
				
				try
				{
					// An empty account name is accepted; such a user can then be found only by id.
					if (accountLower.Length != 0)
					{
						m_mapAccount2User.Add(accountLower, a_user);
					}
					m_mapId2User.Add(a_user.ObjectGuid, a_user);
				}
				catch (Exception ex)
				{
					UserLogServices.LOG_DEBUG("UserManager.AddUserToMap", "Exception: Synchronisation der UserMaps funktioniert nicht. '{0}'", ex.Message);
					throw;
				}
			}
		}

		internal int GetNormalUserCount()
		{
			// Counting under the mutex keeps the number consistent with concurrent adds and
			// removes; the other count methods work the same way on their own id map.
			lock (m_muxUserMaps)
			{
				return m_mapId2User.Count;
			}
		}
		
		internal int GetWebUserCount()
		{
			lock (m_muxUserMaps)
			{
				return m_mapWebId2User.Count;
			}
		}

		internal int GetSoftDeletedWebUserCount()
		{
			lock (m_muxUserMaps)
			{
				return m_mapWebSoftDeletedId2User.Count;
			}
		}

		internal int GetFederationExtUserCount()
		{
			lock (m_muxUserMaps)
			{
				return m_mapFederationExtId2User.Count;
			}
		}

		/// <summary>
		/// CAUTION: Caller must lock m_muxUserMaps.
		/// </summary> 
		/// <exception cref="ATUserExceptionUserExists"></exception>
		private void ContainsUserInMaps(USRUser a_user, string a_sAccountLower)
		{
			// An empty account skips all account checks, so users with empty names may coexist as
			// long as their ids differ. The three id checks always run.
			if (a_sAccountLower.Length > 0)
			{
				if (m_mapAccount2User.Contains(a_sAccountLower))
				{
					var message = ResX.Ids_ExceptionUserExistsAccountObj(a_user.AccountName);
					throw new ATUserExceptionUserExists(message);
				}
				if (m_mapWebAccount2User.Contains(a_sAccountLower))
				{
					var message = ResX.Ids_ExceptionUserExistsAccountObj(a_user.AccountName);
					throw new ATUserExceptionUserExists(message);
				}
				if (m_mapFederationExtAccount2User.Contains(a_sAccountLower))
				{
					var message = ResX.Ids_ExceptionUserExistsAccountObj(a_user.AccountName);
					throw new ATUserExceptionUserExists(message);
				}
			}
			// Ids must be unique across the normal, web and federation id maps, not only within
			// the kind being added.
			if (m_mapId2User.Contains(a_user.ObjectGuid))
			{
				var message = ResX.Ids_ExceptionUserExistsGuidObj(a_user.ObjectGuid.ToString());
				throw new ATUserExceptionUserExists(message);
			}
			if (m_mapWebId2User.Contains(a_user.ObjectGuid))
			{
				var message = ResX.Ids_ExceptionUserExistsGuidObj(a_user.ObjectGuid.ToString());
				throw new ATUserExceptionUserExists(message);
			}
			if (m_mapFederationExtId2User.Contains(a_user.ObjectGuid))
			{
				var message = ResX.Ids_ExceptionUserExistsGuidObj(a_user.ObjectGuid.ToString());
				throw new ATUserExceptionUserExists(message);
			}
		}

		internal bool ContainsFederationUser(ATGuid a_userGuid)
		{
			return m_mapFederationExtId2User.Contains(a_userGuid);
		}

		internal bool ContainsNormalUser(ATGuid a_userGuid)
		{
			return m_mapId2User.Contains(a_userGuid);
		}

		internal bool ContainsCallCenterUser(ATGuid a_userGuid)
		{
			// True only for a user in the normal map that is flagged as a call-center user; web
			// and federation users always yield false.
			var user = GetNormalUserFromMap(a_userGuid);
			return user != null && user.IsCallCenterUser;
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ATUserExceptionUserExists"></exception>
		/// <exception cref="Exception"></exception>
		internal void AddWebUserToMap(USRUser a_user)
		{
			if (a_user == null || a_user.AccountName == null)
			{
				throw new ArgumentNullException();
			}
			var accountLower = a_user.AccountName.ToLower();
			lock (m_muxUserMaps)
			{
				// Same uniqueness rule as for normal users, but the new entries go into the web
				// account and web id maps.
				ContainsUserInMaps(a_user, accountLower);
				try
				{
					if (accountLower.Length != 0)
					{
						m_mapWebAccount2User.Add(accountLower, a_user);
					}
					m_mapWebId2User.Add(a_user.ObjectGuid, a_user);
				}
				catch (Exception ex)
				{
					UserLogServices.LOG_DEBUG("UserManager.AddWebUserToMap", "Exception: Synchronisation der UserMaps funktioniert nicht. '{0}'", ex.Message);
					throw;
				}
			}
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ATUserExceptionUserExists"></exception>
		/// <exception cref="Exception"></exception>
		internal void AddFederationExtUserToMap(USRUser a_user)
		{
			if (a_user == null || a_user.AccountName == null)
			{
				throw new ArgumentNullException();
			}
			var accountLower = a_user.AccountName.ToLower();
			// XmppAddress is lowercased outside the null check above, so it must be non-null too;
			// an empty address is allowed and simply not indexed.
			var xmppAddressLower = a_user.XmppAddress.ToLower();
			lock (m_muxUserMaps)
			{
				ContainsUserInMaps(a_user, accountLower);
				// Besides the shared account and id checks, a federation user may not reuse an
				// XMPP address already held by another federation user; only the federation
				// address map is checked for this.
				if (xmppAddressLower.Length > 0 &&
						m_mapFederationExtSipXmppAdress2User.Contains(xmppAddressLower))
				{
					var message = ResX.Ids_ExceptionUserExistsAccountObj(a_user.XmppAddress);
					throw new ATUserExceptionUserExists(message);
				}
				try
				{
					if (accountLower.Length != 0)
					{
						m_mapFederationExtAccount2User.Add(accountLower, a_user);
					}
								if (xmppAddressLower.Length != 0)
					{
						m_mapFederationExtSipXmppAdress2User.Add(xmppAddressLower, a_user);
					}
					m_mapFederationExtId2User.Add(a_user.ObjectGuid, a_user);
				}
				catch (Exception ex)
				{
					UserLogServices.LOG_DEBUG("UserManager.AddFederationExtUserToMap", "Exception: Synchronisation der UserMaps funktioniert nicht. '{0}'", ex.Message);
					throw;
				}
			}
		}

		internal void AddAssemblyUserToMap(ATWellknownUserAttribute a_wellKnownAttr)
		{
			lock (m_mapAssemblyUser)
			{
				// The indexer overwrites, so registering the same well-known id twice keeps the
				// last name without error.
				m_mapAssemblyUser[a_wellKnownAttr.Id] = a_wellKnownAttr.Name;
			}
		}

		/// <summary>
		/// Fast-Path, falls Benutzer nicht ladbar (z. B. bei Login oder UM-Init).
		/// </summary>
		internal USRUser GetUserFromMapAccount(string a_accountName, ATUserIncludeFlag a_userIncludeFlag, bool a_bSoftDeletedWebUser)
		{
			// Null or empty account names return null without taking the lock.
			if (string.IsNullOrEmpty(a_accountName))
			{
				return null;
			}
			string accountNameLower = a_accountName.ToLower();
			lock (m_muxUserMaps)
			{
				USRUser user;

				// Kinds are searched in a fixed order: normal (call-center included), then active
				// web, then soft-deleted web when asked, then federation; the first map holding
				// the key decides. A null from a map indexer counts as not found.
				if (ATUserServices.HasAnyFlag(a_userIncludeFlag, ATUserIncludeFlag.NormalUser | ATUserIncludeFlag.SystemUser))
				{
					user = (USRUser)m_mapAccount2User[accountNameLower];
					if (user != null)
					{
						// SystemUser stands for the call-center subset of normal users. If
						// SystemUser is requested but NormalUser is not, a hit on a plain user
						// returns null at once and the web and federation maps are not searched.
						// Example: flags SystemUser|WebUser with "bob" as a plain normal user
						// gives null.
						if (!a_userIncludeFlag.HasFlag(ATUserIncludeFlag.NormalUser) && !user.IsCallCenterUser)
						{
							return null;
						}
						return user;
					}
				}

				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.WebUser))
				{
					user = (USRUser)m_mapWebAccount2User[accountNameLower];
					if (user != null)
					{
						return user;
					}

					// The soft-deleted map is consulted only after the active web map misses, so
					// an active web user wins over a soft-deleted one with the same name.
					if (a_bSoftDeletedWebUser)
					{
						user = (USRUser)m_mapWebSoftDeletedAccount2User[accountNameLower];
						if (user != null)
						{
							return user;
						}
					}
				}

				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.FederationExtUser))
				{
					user = (USRUser)m_mapFederationExtAccount2User[accountNameLower];
					if (user != null)
					{
						return user;
					}
				}
			}
			return null;
		}

		internal USRUser GetFederationExtUserFromMapSipXmppAddress(string a_xmppAddress)
		{
			if (string.IsNullOrEmpty(a_xmppAddress))
			{
				return null;
			}
			string xmppAddressLower = a_xmppAddress.ToLower();
			lock (m_muxUserMaps)
			{
				// The address is lowercased like the stored keys, so lookups ignore case.
				object user = m_mapFederationExtSipXmppAdress2User[xmppAddressLower];
				if (user != null)
				{
					return (USRUser)user;
				}
			}
			return null;
		}

		// called from:
		// - USMCreateUser in case user accountName is found in system already and in any case a new account is created
		// - USREditUser
		// - USREditWebUserSynced
		// - USRAccountName in context of USREditUser
		// Nur für NormalUsers, CallCenterUsers(->NormalUsers), WebUsers and FederationExt Users
		internal bool IsAccountNameInMap(string a_accountName, ATGuid a_userGuid, ATUserIncludeFlag a_userIncludeFlag)
		{
			// Soft-deleted web users are left out by passing false. A hit with the same guid means
			// the name belongs to the user being edited, so only a different holder returns true.
			// Example: renaming user A to "carol" while user B is "carol" gives true; A keeping
			// its own name gives false.
			var user = GetUserFromMapAccount(a_accountName, a_userIncludeFlag, false);
			if (user != null && user.ObjectGuid != a_userGuid)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Fast-Path, um Zeiten zu sparen.
		/// Wird die UserRights des Benutzeres benötigt, wird er neu geladen (siehe USRUser.RefreshIfNecessary()).
		/// </summary>
		/// <param name="aUserGuid"></param>
		/// <param name="a_userIncludeFlag"> Defines which kind of user should be found.
		/// ATUser.NormalUser		Attention: includes CallCenterUser!
		/// ATUser.CallCenterUser
		/// ATUser.WebUser
		/// ATUser.FederationExtUser
		/// </param>
		internal USRUser GetUserFromMap(ATGuid aUserGuid, ATUserIncludeFlag a_userIncludeFlag, bool a_bSoftDeletedWebUser = false, ATUserIncludeFlag a_userExcludeFlag = ATUserIncludeFlag.None)
		{
			// Fast path for a plain NormalUser query without exclusions, which needs no flag
			// filtering and includes call-center users.
			if (a_userIncludeFlag == ATUserIncludeFlag.NormalUser && a_userExcludeFlag == ATUserIncludeFlag.None)
			{
				return GetNormalUserFromMap(aUserGuid);
			}
			lock (m_muxUserMaps)
			{
				if (ATUserServices.HasAnyFlag(a_userIncludeFlag, ATUserIncludeFlag.NormalUser | ATUserIncludeFlag.SystemUser))
				{
					// GetNormalUserFromMap takes the same mutex again; C# lock is reentrant for
					// the owning thread, so this does not block.
					USRUser user = GetNormalUserFromMap(aUserGuid);
					if (user != null)
					{
						// Filter for a normal-map hit: without NormalUser in the include flags, or
						// with NormalUser excluded, only call-center users pass; with SystemUser
						// excluded, call-center users are rejected. Example: include NormalUser
						// and exclude SystemUser returns plain users and null for call-center
						// users. A rejected hit returns null without searching the other kinds.
						if (!a_userIncludeFlag.HasFlag(ATUserIncludeFlag.NormalUser) /*CallCenter, System, Web*/ || a_userExcludeFlag.HasFlag(ATUserIncludeFlag.NormalUser))
						{
							if (!user.IsCallCenterUser)
							{
								return null;
							}
						}
						if (a_userExcludeFlag.HasFlag(ATUserIncludeFlag.SystemUser) && user.IsCallCenterUser)
						{
							return null;
						}
						return user;
					}
				}

				// Each further kind is searched only if included and not excluded.
				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.WebUser) && !a_userExcludeFlag.HasFlag(ATUserIncludeFlag.WebUser))
				{
					object user = m_mapWebId2User[aUserGuid];
					if (user != null)
					{
						return (USRUser)user;
					}

					// As with account lookups, soft-deleted web users are found only when the
					// active web map misses and the caller asks for them.
					if (a_bSoftDeletedWebUser)
					{
						user = m_mapWebSoftDeletedId2User[aUserGuid];
						if (user != null)
						{
							return (USRUser)user;
						}
					}
				}

				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.FederationExtUser) && !a_userExcludeFlag.HasFlag(ATUserIncludeFlag.FederationExtUser))
				{
					object user = m_mapFederationExtId2User[aUserGuid];
					if (user != null)
					{
						return (USRUser)user;
					}
				}
			}
			return null;
		}

		internal USRUser GetSoftDeletedWebUserFromMap(ATGuid aUserGuid)
		{
			lock (m_muxUserMaps)
			{
				object user = m_mapWebSoftDeletedId2User[aUserGuid];
				if (user != null)
				{
					return (USRUser)user;
				}
			}
			return null;
		}

		// Viele Stellen: private und internal mit und ohne Exception. Hier (private) einheitlich geregelt.
		internal USRUser GetNormalUserFromMap(ATGuid a_id)
		{
			// Only the lookup runs under the lock; the cast afterwards needs no shared state.
			Object userObj = null;
			lock (m_muxUserMaps)
			{
				userObj = m_mapId2User[a_id];
			}
			if (userObj == null)
			{
				return null;
			}
			else
			{
				return (USRUser)userObj;
			}
		}

		/// <exception cref="ATUserExceptionUserNotFound"></exception>
		internal USRUser GetUserFromMapWithException(ATGuid a_guid, string a_sLogDebugSource, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser, bool a_bSoftDeletedWebUser = false, ATUserIncludeFlag a_userExcludeFlag = ATUserIncludeFlag.None)
		{
			var user = GetUserFromMap(a_guid, a_userIncludeFlag, a_bSoftDeletedWebUser, a_userExcludeFlag);
			if (user == null)
			{
				// Trace searches every kind including soft-deleted web users, so when the filtered
				// lookup misses but the id exists as another kind, the message still describes
				// that user; otherwise Trace gives null and string.Format writes nothing after the
				// id.
				ATResourceString message = ResX.Ids_ExceptionUserNotFoundGuidObj(string.Format("{0}{1}", a_guid, Trace(a_guid, false, " ")));
				UserLogServices.LOG_DEBUG(a_sLogDebugSource, "Exception: Benutzer {0} nicht in den Hash-Tabellen. Werfe ATUserExceptionUserNotFound '{1}'.", a_guid, message);
				throw new ATUserExceptionUserNotFound(message);
			}
			return user;
		}

		internal string Trace(ATGuid a_guid, bool a_withGuid = true, string a_prefix = null)
		{
			// Searches with ATUserIncludeFlag.All and soft-deleted web users and returns null when
			// the id is in none of the searched maps; the prefix is added only to a found user's
			// text.
			USRUser user = GetUserFromMap(a_guid, ATUserIncludeFlag.All, true);
			if (user != null)
			{
				if (a_prefix != null)
				{
					return a_prefix + user.Trace(a_withGuid);
				}

				return user.Trace(a_withGuid);
			}

			return null;
		}

		internal ATGuid[] GetAllNormalUserGuidsFromMap()
		{
			// Achtung: falls die interne Insert-Order der ATMapGuidToObject interessant ist, sortieren wir die ATGuid-Array auf keinen Fall.
			ATGuid[] userGuids = null;
			lock (m_muxUserMaps)
			{
				// The key array is read while the mutex is held, and its order is left as the map
				// returns it.
				userGuids = m_mapId2User.KeysDeepCopy;
			}
			return userGuids;
		}

		// called from:
		// USMClientUsers.SynchronizeUsers
		// USMGetUserServices.GetAllUserIds
		// USREditUser
		//
		// CallCenterUser ist normaler Benutzer (auch wenn in LINQ-Statements convenience ggf. anders).
		internal ATGuid[] GetAllUserGuidsFromMap(ATUserIncludeFlag a_userIncludeFlag, ATUserIncludeFlag a_userExcludeFlag = ATUserIncludeFlag.None)
		{
			// Achtung: falls die interne Insert-Order der ATMapGuidToObject interessant ist, sortieren wir die ATGuid-Array auf keinen Fall.
			if (a_userIncludeFlag == ATUserIncludeFlag.NormalUser && a_userExcludeFlag == ATUserIncludeFlag.None)
			{
				return GetAllNormalUserGuidsFromMap();
			}
			ATGuid[] userGuids = null;
			lock (m_muxUserMaps)
			{
				// Parts are joined in the order normal, web, federation. Within the normal map,
				// excluding SystemUser keeps plain users, else excluding NormalUser keeps
				// call-center users, else all ids are taken; SystemUser is tested first, so
				// excluding both yields plain users.
				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.NormalUser))
				{
					if (a_userExcludeFlag.HasFlag(ATUserIncludeFlag.SystemUser))
					{
						userGuids = m_mapId2User.Values.Cast<USRUser>().Where(e => !e.IsCallCenterUser).Select(e => e.ObjectGuid).ToArray();
					}
					else if (a_userExcludeFlag.HasFlag(ATUserIncludeFlag.NormalUser))
					{
						userGuids = m_mapId2User.Values.Cast<USRUser>().Where(e => e.IsCallCenterUser).Select(e => e.ObjectGuid).ToArray();
					}
					else
					{
						userGuids = m_mapId2User.KeysDeepCopy;
					}
				}

				// Call-center users live in the normal map, so this runs only when no normal part
				// was built; with NormalUser included they are already in the array.
				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.SystemUser) && !a_userExcludeFlag.HasFlag(ATUserIncludeFlag.SystemUser) && userGuids == null)
				{
					userGuids = m_mapId2User.Values.Cast<USRUser>().Where(e => e.IsCallCenterUser).Select(e => e.ObjectGuid).ToArray();
				}

				// Soft-deleted web users are never included. If no included kind applies, the
				// method returns null rather than an empty array. Example: include
				// SystemUser|WebUser gives the call-center ids followed by the active web ids.
				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.WebUser) && !a_userExcludeFlag.HasFlag(ATUserIncludeFlag.WebUser))
				{
					
					if (userGuids == null)
					{
						userGuids = m_mapWebId2User.KeysDeepCopy;
					}
					else
					{
						userGuids = userGuids.Select(e => e).Concat(m_mapWebId2User.KeysDeepCopy).ToArray();
					}
				}
				
				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.FederationExtUser) && !a_userExcludeFlag.HasFlag(ATUserIncludeFlag.FederationExtUser))
				{
					if (userGuids == null)
					{
						userGuids = m_mapFederationExtId2User.KeysDeepCopy;
					}
					else
					{
						userGuids = userGuids.Select(e => e).Concat(m_mapFederationExtId2User.KeysDeepCopy).ToArray();
					}
				}
			}
			return userGuids;
		}

		internal ATGuid[] GetSoftDeletedWebUsersFromMap()
		{
			// Achtung: falls die interne Insert-Order der ATMapGuidToObject interessant ist, sortieren wir die ATGuid-Array auf keinen Fall.
			ATGuid[] userGuids = null;
			lock (m_muxUserMaps)
			{
				userGuids = m_mapWebSoftDeletedId2User.KeysDeepCopy;
			}
			return userGuids;
		}

		// nur für Berechnungen bei USR, redundant. Muss unbedingt vor Aktion (OperatorTransfer, Edit, Komprimierung etc.) aufgerufen werden.
		internal void UpdateUserInMap(USRUser a_obj, string a_oldAccountName, ATUserIncludeFlag a_userIncludeFlag)
		{
			// AccountName must be non-null here; the old name may be null or empty, which skips
			// the removal of an old key.
			string accountLower = a_obj.AccountName.ToLower();

			lock (m_muxUserMaps)
			{
				// Each requested kind is upserted: the new lowercase key is written first, then
				// the old key is removed only if it differs after lowercasing. Example: "Alice" to
				// "alice2" writes "alice2" and removes "alice"; "Alice" to "ALICE" gives "alice"
				// both times, so nothing is removed and the fresh entry stays. Flags are applied
				// independently, so one call can write several kinds.
				if (ATUserServices.HasAnyFlag(a_userIncludeFlag, ATUserIncludeFlag.NormalUser | ATUserIncludeFlag.SystemUser))
				{
					if (accountLower.Length != 0)
					{
						m_mapAccount2User[accountLower] = a_obj;
					}

					if (!string.IsNullOrEmpty(a_oldAccountName))
					{
						string oldAccountName = a_oldAccountName.ToLower();
						if (oldAccountName != accountLower)
						{
							m_mapAccount2User.Remove(oldAccountName);
						}
					}

					m_mapId2User[a_obj.ObjectGuid] = a_obj;
				}

				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.WebUser))
				{
					if (accountLower.Length != 0)
					{
						m_mapWebAccount2User[accountLower] = a_obj;
					}

					if (!string.IsNullOrEmpty(a_oldAccountName))
					{
						string oldAccountName = a_oldAccountName.ToLower();
						if (oldAccountName != accountLower)
						{
							m_mapWebAccount2User.Remove(oldAccountName);
						}
					}

					m_mapWebId2User[a_obj.ObjectGuid] = a_obj;
				}

				if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.FederationExtUser))
				{
					if (accountLower.Length != 0)
					{
						m_mapFederationExtAccount2User[accountLower] = a_obj;
					}

					if (!string.IsNullOrEmpty(a_oldAccountName))
					{
						string oldAccountName = a_oldAccountName.ToLower();
						if (oldAccountName != accountLower)
						{
							m_mapFederationExtAccount2User.Remove(oldAccountName);
						}
					}

					m_mapFederationExtId2User[a_obj.ObjectGuid] = a_obj;
				}
			}
		}

		/// <param name="a_userAccountName">Nicht erforderlich, aber wenn das object existiert, sollte es übergeben werden.</param>
		internal void RemoveNormalUserFromMap(string a_userAccountName, ATGuid a_userGuid)
		{
			lock (m_muxUserMaps)
			{
				// Without an account name only the id entry is removed, and the user's account key
				// stays in the account map.
				if (m_mapId2User != null)
				{
					m_mapId2User.Remove(a_userGuid);
				}
				if (m_mapAccount2User != null && !string.IsNullOrEmpty(a_userAccountName))
				{
					m_mapAccount2User.Remove(a_userAccountName.ToLower());
				}
			}
		}

		internal void RemoveWebUserFromMap(string a_userAccountName, ATGuid a_userGuid, bool a_bSoftDelete, USRUser a_usr)
		{
			lock (m_muxUserMaps)
			{
				if (m_mapWebId2User != null)
				{
					m_mapWebId2User.Remove(a_userGuid);
				}

				// The lowercase name stays empty when no name is passed, which skips all
				// account-map work below.
				string accountNameLower = string.Empty;
				if (!string.IsNullOrEmpty(a_userAccountName))
				{
					accountNameLower = a_userAccountName.ToLower();
				}
				if (m_mapWebAccount2User != null && !string.IsNullOrEmpty(accountNameLower))
				{
					m_mapWebAccount2User.Remove(accountNameLower);
				}

				// A soft delete with a user object moves that user into the soft-deleted maps and
				// clears Email on the passed object. Any other call, including a soft delete
				// without a user object, also removes the id and account from the soft-deleted
				// maps, so the user leaves every web map.
				if (a_bSoftDelete && a_usr != null)
				{
					a_usr.Email = string.Empty;
					m_mapWebSoftDeletedId2User[a_userGuid] = a_usr;

					if (!string.IsNullOrEmpty(accountNameLower))
					{
						m_mapWebSoftDeletedAccount2User[accountNameLower] = a_usr;
					}
				}
				else
				{
					m_mapWebSoftDeletedId2User.Remove(a_userGuid);

					if (!string.IsNullOrEmpty(accountNameLower))
					{
						m_mapWebSoftDeletedAccount2User.Remove(accountNameLower);
					}
				}
				
			}
		}

		/// <param name="a_userAccountName">Nicht erforderlich, aber wenn das object existiert, sollte es übergeben werden.</param>
		/// <param name="a_userXmppAddress">Nicht erforderlich, aber wenn das object existiert, sollte es übergeben werden.</param>
		internal void RemoveFederationExtUserFromMap(string a_userAccountName, ATGuid a_userGuid,
																									string a_userXmppAddress)
		{
			lock (m_muxUserMaps)
			{
				// Each of the three keys is removed independently; a key that is not passed leaves
				// its entry in place.
				if (m_mapFederationExtId2User != null)
				{
					m_mapFederationExtId2User.Remove(a_userGuid);
				}
				if (m_mapFederationExtAccount2User != null && !string.IsNullOrEmpty(a_userAccountName))
				{
					m_mapFederationExtAccount2User.Remove(a_userAccountName.ToLower());
				}
				if (m_mapFederationExtSipXmppAdress2User != null && !string.IsNullOrEmpty(a_userXmppAddress))
				{
					m_mapFederationExtSipXmppAdress2User.Remove(a_userXmppAddress.ToLower());
				}
			}
		}

		// Thread-save. Siehe Aufrufer. Denkt an Clients.
		internal void MoveUserInMap(USRUser a_obj)
		{
			lock (m_muxUserMaps)
			{
				var newAccountNameLower = a_obj.AccountName.ToLower();
			}
		}

		// Thread-save. Siehe Aufrufer. Denkt an Clients.
		internal void RenameUserInMap(USRUser a_obj)
		{
			// Writes only the normal maps: the lowercase account key is upserted when non-empty
			// and the id entry is replaced; no other key is removed here.
			lock (m_muxUserMaps)
			{
				// Key immer konsequent lower
				if (a_obj.AccountName.Length > 0)
				{
					m_mapAccount2User[a_obj.AccountName.ToLower()] = a_obj;
				}

				m_mapId2User[a_obj.ObjectGuid] = a_obj;
			}
		}


		// only for display.
		internal void CheckUserMapCount()
		{
			lock (m_muxUserMaps)
			{
			}
		}

		internal void AddUserOwnSettingsToCache(USROwnSettings aOwnSettings)
		{
			// Own settings are keyed by ParentObjectGuid, the owning user's id, and guarded by
			// locking the map itself rather than the user-map mutex.
			if (aOwnSettings == null)
			{
				throw new ArgumentNullException();
			}
			lock (m_MapUserGuid2OwnSettings)
			{
				// A second add for the same user throws ATUserException and keeps the existing
				// entry; UpdateUserOwnSettingsInCache is the way to replace it.
				if (m_MapUserGuid2OwnSettings.Contains(aOwnSettings.ParentObjectGuid))
				{
					var message = ResX.Ids_ExceptionObjectExistsInMapObj(aOwnSettings.ParentObjectGuid.ToString());
					throw new ATUserException(message);
				}
				m_MapUserGuid2OwnSettings.Add(aOwnSettings.ParentObjectGuid, aOwnSettings);
			}
		}

		internal void UpdateUserOwnSettingsInCache(USROwnSettings aOwnSettings)
		{
			if (aOwnSettings == null)
			{
				throw new ArgumentNullException();
			}
			lock (m_MapUserGuid2OwnSettings)
			{
				// Unlike the add, this inserts or overwrites without a duplicate check.
				m_MapUserGuid2OwnSettings[aOwnSettings.ParentObjectGuid] = aOwnSettings;
			}
		}

		internal void RemoveUserOwnSettingsFromCache(ATGuid aUserGuid)
		{
			lock (m_MapUserGuid2OwnSettings)
			{
				m_MapUserGuid2OwnSettings.Remove(aUserGuid);
			}
		}

		internal USROwnSettings GetUserOwnSettingsFromCache(ATGuid aUserGuid)
		{
			Object userOwnSettingsObj = null;
			// Only the lookup runs under the lock; a user without settings yields null.
			lock (m_MapUserGuid2OwnSettings)
			{
				userOwnSettingsObj = m_MapUserGuid2OwnSettings[aUserGuid];
			}
			if (userOwnSettingsObj == null)
			{
				return null;
			}
			else
			{
				return (USROwnSettings)userOwnSettingsObj;
			}
		}
	}
}
