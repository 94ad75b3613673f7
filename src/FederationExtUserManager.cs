/*
 * Keeps a set of external federation users only in the in-memory user map and removes them again
 * once they stop reporting activity. UserCreate validates the SIP or XMPP address, builds a user
 * under the federation default group and stamps it with a deletion time 120 minutes ahead. Each
 * UserSetActivity call pushes that time forward. Creation and activity both enqueue into a shared
 * event queue whose dequeue handler sweeps out expired users. Every deletion path goes through
 * DeleteUserByGuid under UMMain.MuxDBWrite and then raises OnFedExtUserDeleted. A test region
 * drives these calls and times bulk creation, access checks and deletion.
 */
namespace CALBEREL.Atlas.User
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;

	using CALBEREL.Atlas.ClientConfig;
	using CALBEREL.Atlas.Config;
	using CALBEREL.Atlas.ContactList;
	using CALBEREL.Atlas.Container;
	using CALBEREL.Atlas.Data;
	using CALBEREL.Atlas.Directory;
	using CALBEREL.Atlas.Loader;
	using CALBEREL.Atlas.Security;
	using CALBEREL.Atlas.Settings;
	using CALBEREL.Atlas.Telephony;
	using CALBEREL.Atlas.Template;
	using CALBEREL.Atlas.User.AuthorisationLookup;
	using CALBEREL.Atlas.UserPresence;

	using static CALBEREL.Atlas.User.AuthorisationLookup.ATAuthorisationMultiLookup;

	// -------------------------------------------------------------------------
	internal class FederationExtUserManager
	{
		/// <summary>
		/// Upper bound checked by UserCreate before it adds anyone: once the federation user count
		/// reaches 250000, further creation throws.
		/// </summary>
		private const int ConstMaxFederationUserCount = 250000;
		/// <summary>
		/// Minutes of life granted per creation or activity call. It is passed as the minutes
		/// argument of TimeSpan(days, hours, minutes, seconds), so 120 means two hours.
		/// </summary>
		private const int ConstUserAliveActivity = 120;
		/// <summary>
		/// 60 * 60 * 1000 = 3,600,000, which is one hour if the queue reads EventCollectionTime in
		/// milliseconds.
		/// </summary>
		private const int ConstQueueCollectionTime = 60 * 60 * 1000;

		/// <summary>
		/// The constructor creates this queue and wires it to EventQueue_OnDequeueEvents.
		/// UserCreate, UserSetActivity and DeleteExpiredUsers enqueue a true value into it so that
		/// an expiry sweep is scheduled.
		/// </summary>
		private Events.ATEventQueue<bool> EventQueue { get; set; }

		// -------------------------------------------------------------------------
		private void EventQueue_OnDequeueEvents(List<bool> a_eventDatas)
		{
			try
			{
				// The handler ignores the dequeued values and runs one sweep on UMMain.Instance
				// rather than on any caller-supplied UMMain. Exceptions are only logged, so a
				// failed sweep never reaches the queue.
				this.DeleteExpiredUsers(UMMain.Instance);
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.EventQueue_OnDequeueEvents",
					"Exception: {0}", ex.Message);
			}
		}

		// -------------------------------------------------------------------------
		/// <summary>
		///  Delete external federation users
		///  where deletion date is expired
		/// </summary>
		/// <param name="a_main"></param>
		private void DeleteExpiredUsers(UMMain a_main)
		{
			// Gathers the GUIDs that were actually removed so that the finally block can announce
			// them all in one event.
			HashSet<ATGuid> deletedUserGuids = new HashSet<ATGuid>();
			int count;

			try
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.DeleteExpiredUsers", "Begin");

				// Works on a snapshot array of federation user GUIDs. Users added after this call
				// are left for a later sweep.
				ATGuid[] _oUserGuidsAll = a_main.Cfg.CollectUser.GetAllUserGuidsFromMap(
					ATUserIncludeFlag.FederationExtUser, ATUserIncludeFlag.None);

				// This return runs the finally block and then leaves the method, so the re-enqueue
				// at the end is skipped. With no federation users left, the sweep chain stops
				// until a create or activity call enqueues again.
				if ((_oUserGuidsAll == null) || (_oUserGuidsAll.Length == 0))
				{
					UserLogServices.LOG_DEBUG("FederationExtUserManager.DeleteExpiredUsers", "End: User not found");
					return;
				}

				int iDel = 0;
				foreach (ATGuid _oUserGuid in _oUserGuidsAll)
				{
					// A GUID whose user can no longer be read from the map is skipped and not
					// counted.
					USRUser _oUser = a_main.Cfg.CollectUser.GetUserFromMap(
						_oUserGuid, ATUserIncludeFlag.FederationExtUser, false, ATUserIncludeFlag.None);
					if (_oUser == null)
					{
						continue;
					}

					// The expiry check runs under the same lock that UserSetActivity takes when it
					// moves DtToDelete, so a refresh either lands before the check or waits for
					// it. DeleteUserByGuid takes this lock again, which C# Monitor locks allow on
					// the same thread.
					lock (UMMain.MuxDBWrite)
					{
						// DateTime.MinValue is treated as "no deletion time" and is never expired.
						// Example: DtToDelete 12:00 UTC at a sweep time of 12:05 deletes the user,
						// but a sweep at 11:59 keeps it.
						if ((_oUser.DtToDelete != DateTime.MinValue) &&
							(_oUser.DtToDelete <= DateTime.UtcNow))
						{
							if (this.DeleteUserByGuid(a_main, _oUserGuid))
							{
								deletedUserGuids.Add(_oUserGuid);
								iDel++;
							}
						}
					}
				}

				UserLogServices.LOG_DEBUG("FederationExtUserManager.DeleteExpiredUsers",
					"End: deleted {0}", iDel);
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.DeleteExpiredUsers",
					"Exception: {0}", ex.Message);
			}
			finally
			{
				// Runs after both success and a caught exception, so users removed before a
				// failure are still announced. The single batched event carries the whole set.
				if (deletedUserGuids.Count > 0)
				{
					// Firing OnFedExtUserDeleted for all deleted Guids at once,
					// to avoid deadlocks in other controllers
					a_main.FireOnFedExtUserDeleted(new ATOnFedExtUserDeletedEventArgs(deletedUserGuids));
				}
			}
			// if there are still users in the map (not all to delete), make another
			// DequeueEvents call
			count = a_main.Cfg.CollectUser.GetFederationExtUserCount();
			// Reached only when the early return above did not fire. If any federation users
			// remain, expired or not, another sweep is queued. While the map is non-empty, sweeps
			// therefore keep rescheduling themselves through the queue.
			if (count > 0)
			{
				this.EventQueue.Enqueue(true, true);
			}
		}

		// -------------------------------------------------------------------------
		internal FederationExtUserManager()
		{
			try
			{
				// Exceptions while building the queue are logged and swallowed, so construction
				// itself never fails to the caller.
				this.EventQueue = new Events.ATEventQueue<bool>
				{
					EventCollectionTime = ConstQueueCollectionTime,
				};
				this.EventQueue.OnDequeueEvents += this.EventQueue_OnDequeueEvents;
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager",
					"Exception: {0}", ex.Message);
			}
		}

		// -------------------------------------------------------------------------
		/// <summary>
		///  Creates the branch for external federation users,
		///  if it does not exist yet.
		/// </summary>
		/// <param name="a_main"></param>
		internal void CreateBranch(UMMain a_main)
		{
			try
			{
				ATBranch _oBranch;
				// The existence check and the creation sit in one MuxBranch lock so two callers
				// cannot both see the branch missing and create it twice.
				lock (UMMain.MuxBranch)
				{
					IATContainerManager _oContainerManager = a_main.GetContainerManager();
					// When the branch already exists, the method returns here and skips all of the
					// group settings below. Those settings are applied only by the call that
					// creates the branch.
					if (_oContainerManager.ContainerExists(ATServices.FederationExtBranchGuid, "ATContainerServices.Branch"))
					{
						return;
					}
					_oBranch = a_main.BranchGetNew(ResX.Ids_BranchFederationExtName,
						ResX.Ids_BranchFederationExtDescription);
					// Replaces the generated GUID with the fixed FederationExtBranchGuid that the
					// existence check above looks for.
					_oBranch.ObjectGuid = ATServices.FederationExtBranchGuid;
					// Clears whatever functions BranchGetNew preset, so the branch ends up with
					// exactly the two functions added next.
					_oBranch.Functions.Clear();
					_oBranch.Functions.AddRange(new string[] { "InstantMessaging", "Federation" });
					a_main.BranchCreateNew(_oBranch);
				}

				// All users join to a default group
				_oBranch = a_main.BranchQuery(ATServices.FederationExtBranchGuid, false);
				// Re-reads the newly created branch to get its default config group GUID. All
				// later settings are written into that group's referenced templates.
				ATConfigGroup _oConfigGroup = a_main.GetConfigGroupFromCacheNoLock(_oBranch.GuidConfigGroupDefault, false);

				// Loads the group's password complexity template, lowers it to LowSecure and saves
				// it back under the same GUID.
				ATUserPasswordComplexityTemplate _oPWDComplexityTemplate = ATUserPasswordComplexityManager.GetTemplate(_oConfigGroup.GuidPasswordComplexity);
				_oPWDComplexityTemplate.Complexity = ATUserPasswordComplexity.LowSecure;
				ATUserPasswordComplexityManager.SaveTemplate(_oConfigGroup.GuidPasswordComplexity, _oPWDComplexityTemplate);

				// Client Config
				ClientConfigSettings _oClientConfig = ATUserSettingsManager.Instance.Query<ClientConfigSettings>(_oConfigGroup.GuidClient);
				//  - Commander off
				_oClientConfig.Commander.Available = false;
				//  - Teamview off
				_oClientConfig.Teamview.PanelActive = false;
				//  - Dashboard off
				_oClientConfig.Dashboard.Available = false;
				//  - Mobile off
				_oClientConfig.Mobile.Available = false;
				// Saves the client configuration with the four features switched off above.
				ATUserSettingsManager.Instance.Save(_oClientConfig);

				// Contact List
				IATCLTemplateManager _oCLTemplateManager = a_main.GetContactListTemplateManager();
				// The contact list template is looked up by the GUID stored in the config group.
				// Zero matches, a null result or more than one match all throw, and the catch
				// below logs that as an error.
				List<ATCLContactListTemplateSerial> _oTemplates =
					_oCLTemplateManager.TemplateQuery(ATTemplateQueryParam.ATTemplateGuid, _oConfigGroup.GuidContactList.ToString());
				if (_oTemplates?.Count != 1)
				{
					throw new Exception("ContactListTemplate not found.");
				}
				ATCLContactListTemplateSerial _oCLTemplate = _oTemplates[0];
				//  - RelationShip External Allowed, Blocked For All
				_oCLTemplate.DefaultRelationshipForExternal = ATUserRelationshipType.RelAllowedBlockedForAll;
				//  - RelationShip OtherBranch Allowed, Blocked For All
				_oCLTemplate.DefaultRelationshipForOtherBranches = ATUserRelationshipType.RelAllowedBlockedForAll;
				//  - RelationShip OwnBranch Allowed, Blocked For All
				_oCLTemplate.DefaultRelationshipForOwnBranch = ATUserRelationshipType.RelAllowedBlockedForAll;
				// All three default relationships (external, other branches, own branch) are set
				// to RelAllowedBlockedForAll before this single save.
				_oCLTemplateManager.TemplateSave(_oCLTemplate, false, false);

				UserLogServices.LOG_DEBUG("FederationExtUserManager.CreateBranch",
					"Branch  {0}, '{1}' successfully created", _oBranch.ObjectGuid, _oBranch.Name);
			}
			catch (Exception ex)
			{
				string exMsg = ATDataServices.GetExceptionMessage(ex);
				// Errors are logged and not rethrown, so a caller cannot tell from the call itself
				// whether the branch and its settings were set up.
				UserLogServices.LOG_ERROR("FederationExtUserManager.CreateBranch", "ids_logDirectoryErrorObject",
					"'Federation Extern Branch'", exMsg);
			}
		}

		// ---------------------------------------------------------------------------
		/// <summary>
		///  Create a new external federation user
		/// </summary>
		/// <param name="a_main"></param>
		/// <param name="a_firstName"></param>
		/// <param name="a_lastName"></param>
		/// <param name="a_sipXmppAddress">XMPP contact address (SIP or XMPP uri)</param>
		/// <returns></returns>
		internal ATGuid UserCreate(UMMain a_main,
			string a_firstName,
			string a_lastName,
			string a_sipXmppAddress)
		{
			try
			{
				// When federation is off, this throws a container-not-found exception for the
				// default group GUID, before any counting or validation.
				if (!ATConfigFile.IsFederationActivated)
				{
					var exStr = ResX.Ids_ExceptionContainerNotFoundGuidObj(ATServices.FederationExtDefaultGroupGuid);
					throw new ATContainerExceptionContainerNotFound(exStr);
				}

				// Check user limit
				int count = a_main.Cfg.CollectUser.GetFederationExtUserCount();
				// The count is read before the write lock is taken. Example: with 249999 users
				// present, the call passes; at 250000 it throws ATUserException.
				if (count >= ConstMaxFederationUserCount)
				{
					throw new ATUserException(ResX.Ids_Empty(
						"Maximum number of external federation users reached."));
				}

				// A fresh GUID identifies the user and also seeds the generated account name and
				// the interim XMPP address below.
				ATGuid _oUserGuid = ATGuid.NewGuid();
				ATGuid _oBranchGuid = ATServices.FederationExtDefaultGroupGuid;

				UserLogServices.LOG_DEBUG(
					  "FederationExtUserManager.UserCreate",
					  "Begin: {0}, '{1}' '{2}' '{3}'",
					  _oUserGuid,
					  a_sipXmppAddress,
					  a_firstName,
					  a_lastName);

				// ----------
				// Check some parameters!
				if (string.IsNullOrEmpty(a_sipXmppAddress))
				{
					throw new ATUserException(ResX.Ids_InvalidXmppAddress);
				}
				// Both the null or empty check and the URI check throw the same invalid-address
				// exception.
				if (!ATValidation.IsValidUri(a_sipXmppAddress, true))
				{
					throw new ATUserException(ResX.Ids_InvalidXmppAddress);
				}

				// Create a serial Object, use AccountName as global unique Key
				var _oUserSerial = new ATUserSerial(ATServices.FederationExtDefaultGroupGuid, _oUserGuid);
				// The account name comes from the new GUID and not from the external address, so
				// each created user gets a distinct account name.
				_oUserSerial.AccountName = USRUser.FormatFullAccount(_oUserGuid,
								$"{_oUserGuid}", false, false, null, false);

				// Generate random password
				_oUserSerial.Password = ATPasswordGenerator.CreatePassword(ATUserPasswordComplexity.MidSecure, 12);

				// FirstName, LastName
				if (!string.IsNullOrEmpty(a_firstName))
				{
					// Empty or null names leave the serial's defaults in place. ObjectName is then
					// built from whatever first and last name the serial ends up holding.
					_oUserSerial.FirstName = a_firstName;
				}
				if (!string.IsNullOrEmpty(a_lastName))
				{
					_oUserSerial.LastName = a_lastName;
				}
				_oUserSerial.ObjectName = ATUserCltServices.BuildUserName(
					_oUserSerial.FirstName, _oUserSerial.LastName);

				// Email
				if (ATValidation.IsValidEmail(a_sipXmppAddress))
				{
					// The external address is copied into Email only when it also passes as an
					// e-mail address; otherwise Email stays unset.
					_oUserSerial.Email = a_sipXmppAddress;
				}

				// Now additional information for external federation users:
				_oUserSerial.InternalUser = false;
				_oUserSerial.IsAdmin = false;
				_oUserSerial.LoginMode = 0;
				_oUserSerial.HasPhoto = false;

				// ----------
				// Build some data
				string userKey = null;
				// A GUID-based XMPP address is set first so that
				// CheckUserAccountNameAndXmppAddress validates generated values. The external
				// address replaces it right after the check.
				_oUserSerial.XmppAddress = USRUser.FormatXmppAddress(_oUserGuid,
				  $"{_oUserGuid}", userKey, false, false, null, false);

				// Returns the account name that is later handed to InitForCreate. It is computed
				// from the GUID-based account name and address, before they are overwritten.
				string accountNameDb = USRUser.CheckUserAccountNameAndXmppAddress(
					_oUserSerial.ObjectGuid, _oUserSerial.AccountName, _oUserSerial.XmppAddress,
					userKey, false, false);

				// SipXmppAddress and XmppAccount
				_oUserSerial.XmppAddress = a_sipXmppAddress;
				// From here on, the serial carries the external SIP or XMPP address as both
				// address and account.
				_oUserSerial.XmppAccount = a_sipXmppAddress;

				// ----------
				// Fill in some additional fields for the user, they are used during creation
				var _oUser = new USRUser(_oUserSerial.ObjectGuid);
				// InitForCreate copies the serial into the runtime user. The external address is
				// then set again directly on the user object.
				_oUser.InitForCreate(_oUserSerial, accountNameDb);
				_oUser.SetXmppAddress(a_sipXmppAddress);
				_oUser.SetXmppAccount(a_sipXmppAddress);

				// Is external federation user
				_oUser.UserType = ATSecurityAccessToken.UserTypeEnum.FederationUser;
				_oUser.IsAdmin = false;
				_oUser.InternalUser = false;
				// AllowDelete is true for every federation user created here.
				_oUser.AllowDelete = true;

				// set mandatory fields for directory entry
				_oUser.OwnSettings = ATGuid.EmptyGuid();
				// The RDN value is derived from the user as configured so far, so it depends on
				// the names and account set above.
				string a_strObjectName = USRUser.GetRDNValue(_oUser);
				_oUser.SetObjectName(a_strObjectName);
				string strRDN = ATDirectoryServices.BuildRDN(USRUser.GetRDNAttribute(_oUser),
									a_strObjectName, true);
				_oUser.SetRdn(strRDN);
				// Fixed object class list for the directory entry of every federation user.
				_oUser.SetObjectClass(new string[] { "top", "calberelAtlasDirectoryClassSecured",
						"user", "organisationalPerson", "person" });

				// ----------
				lock (UMMain.MuxDBWrite)
				{
					// ACCOUNT_NAME_API
					a_main.Cfg.IsAccountNameInUseWithException(_oUser.AccountName,
						ATGuid.EmptyGuid(), ATUserIncludeFlag.All);

					// Does group really exist and can one set the new user to it
					ATConfigGroup _oConfigGroup = a_main.GetConfigGroupFromCacheNoLock(_oBranchGuid, true);
					// ... use real data
					ATGuid _oGuidParentRdn = _oConfigGroup.ObjectGuid;
					// The parent is the config group fetched above by
					// FederationExtDefaultGroupGuid. GetConfigGroupFromCacheNoLock is called with
					// true, and the user is attached under that group's ObjectGuid.
					_oUser.SetParentObjectGuid(_oGuidParentRdn);
					// Build DN, ParentDn + this = DN
					string _strDN = strRDN + ", " + _oConfigGroup.DN;
					// Example: RDN "cn=x" under group DN "ou=g" gives DN "cn=x, ou=g".
					_oUser.SetDn(_strDN);

					// Other properties
					DateTime _oTimestamp = DateTime.UtcNow;
					// The same UTC instant feeds the timestamps and the deletion deadline, so both
					// start from one moment.
					_oUser.SetTimeStamps(_oTimestamp);
					// Add "minutes" to current time, after this time,
					// the federation guest user will be removed!
					DateTime _oDelTime = _oTimestamp
						+ new TimeSpan(0, 0, ConstUserAliveActivity, 0);
					// Example: created at 10:00 UTC, the user becomes eligible for the sweep at
					// 12:00 UTC unless UserSetActivity moves this time first.
					_oUser.DtToDelete = _oDelTime;

					// Following code is similar to that in UMMain.UserCreate, 
					// but without database access

					_oUser.LicenseTimestamp = a_main.GetLicenseTimestamp();

					// Store User only in RAM
					a_main.Cfg.CollectUser.AddFederationExtUserToMap(_oUser);

					// Write default values into group membership collection.
					a_main.Cfg.CollectAuth.FillMapsForUser(_oUser, false, false, true, null, null, null);
				}

				// Re-counts after insertion for the log line only, then enqueues so a sweep is
				// scheduled for the new user.
				count = a_main.Cfg.CollectUser.GetFederationExtUserCount();
				this.EventQueue.Enqueue(true, true);

				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserCreate",
					"End: {0}, '{1}', {2} external federation users in system",
					_oUserGuid, a_sipXmppAddress, count);

				return _oUserGuid;
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserCreate",
					"Exception: {0}", ex.Message);
				// Logs only the message and rethrows, so the caller sees the original exception
				// unchanged.
				throw;
			}
		}

		// ---------------------------------------------------------------------------
		internal void UserSetActivity(UMMain a_main, ATGuid a_guid)
		{
			try
			{
				// An empty GUID or an unknown user is ignored silently and nothing is enqueued.
				if (a_guid.IsEmptyGuid)
				{
					return;
				}

				USRUser _oUser = a_main.Cfg.CollectUser.GetUserFromMap(a_guid, 
					ATUserIncludeFlag.FederationExtUser, false, ATUserIncludeFlag.None);
				if (_oUser == null)
				{
					return;
				}

				DateTime oDt = DateTime.UtcNow;

				// Sets a fresh deadline from now and does not extend the old one. Example: a call
				// at 11:30 UTC sets 13:30 UTC, whatever the previous value was.
				DateTime oNewDtToDelete = oDt + new TimeSpan(0, 0, ConstUserAliveActivity, 0);

				lock (UMMain.MuxDBWrite)
				{
					// Written under MuxDBWrite so it cannot interleave with the expiry check in
					// DeleteExpiredUsers.
					_oUser.DtToDelete = oNewDtToDelete;
				}

				// Every activity call enqueues, which keeps a sweep scheduled as long as users
				// report in.
				this.EventQueue.Enqueue(true, true);
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserSetActivity(ATGuid)",
					"Exception: {0}", ex.Message);
			}
		}

		// ---------------------------------------------------------------------------
		internal void UserSetActivity(UMMain a_main, string a_sipXmppAddress)
		{
			try
			{
				// Same refresh as the GUID overload, but the user is found by external address.
				// Empty addresses and unknown users return without enqueuing.
				if (String.IsNullOrEmpty(a_sipXmppAddress))
				{
					return;
				}

				USRUser _oUser = a_main.Cfg.CollectUser.GetFederationExtUserFromMapSipXmppAddress(a_sipXmppAddress);
				if (_oUser == null)
				{
					return;
				}

				DateTime oDt = DateTime.UtcNow;

				DateTime oNewDtToDelete = oDt + new TimeSpan(0, 0, ConstUserAliveActivity, 0);

				lock (UMMain.MuxDBWrite)
				{
					// Held only for the single write, matching the lock used by the sweep's expiry
					// check.
					_oUser.DtToDelete = oNewDtToDelete;
				}

				this.EventQueue.Enqueue(true, true);
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserSetActivity(string)",
					"Exception: {0}", ex.Message);
			}
		}

		// ---------------------------------------------------------------------------
		internal ATGuid UserGetGuid(UMMain a_main, string a_sipXmppAddress)
		{
			// ATGuid.Empty is the single "not found" answer for an empty address, an unknown user
			// or an exception.
			if (String.IsNullOrEmpty(a_sipXmppAddress))
			{
				return ATGuid.Empty;
			}
			try
			{
				// Resolves the user through the address-keyed lookup of the federation user map.
				USRUser usr = a_main.Cfg.CollectUser.GetFederationExtUserFromMapSipXmppAddress(a_sipXmppAddress);
				if (usr == null)
				{
					return ATGuid.Empty;
				}
				return usr.ObjectGuid;
			}
			catch (Exception e)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserGetGuid",
					"User: {0}, Exception: {1}", a_sipXmppAddress, e.Message);
				return ATGuid.Empty;
			}
		}

		// ---------------------------------------------------------------------------
		internal ATUserSerial UserGet(UMMain a_main, string a_sipXmppAddress)
		{
			// Returns null for an empty address, an unknown user or any exception. Errors are only
			// logged at debug level.
			if (String.IsNullOrEmpty(a_sipXmppAddress))
			{
				return null;
			}
			try
			{
				USRUser usr = a_main.Cfg.CollectUser.GetFederationExtUserFromMapSipXmppAddress(a_sipXmppAddress);
				if (usr == null)
				{
					return null;
				}
				// The address is first resolved to a GUID here. The returned serial then comes
				// from a_main.UserGet restricted to federation users.
				return a_main.UserGet(usr.ObjectGuid, ATUserIncludeFlag.FederationExtUser, false, ATUserIncludeFlag.None);
			}
			catch (Exception e)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserGet",
					"User: {0}, Exception: {1}", a_sipXmppAddress, e.Message);
				return null;
			}
		}

		// ---------------------------------------------------------------------------
		internal void UserDelete(UMMain a_main, ATGuid a_guid)
		{
			// No try block here: DeleteUserByGuid catches its own exceptions and returns false, so
			// the event is raised only for a user that was really removed.
			bool deleted = this.DeleteUserByGuid(a_main, a_guid);
			if (deleted)
			{
				a_main.FireOnFedExtUserDeleted(new ATOnFedExtUserDeletedEventArgs(a_guid));
			}
		}

		// ---------------------------------------------------------------------------
		internal void UserDelete(UMMain a_main, string a_sipXmppAddress)
		{
			try
			{
				// An address with no matching user returns without an event. Other errors are
				// logged and swallowed.
				USRUser usr = a_main.Cfg.CollectUser.GetFederationExtUserFromMapSipXmppAddress(a_sipXmppAddress);
				if (usr == null)
				{
					return;
				}
				bool deleted = this.DeleteUserByGuid(a_main, usr.ObjectGuid);
				if (deleted)
				{
					a_main.FireOnFedExtUserDeleted(new ATOnFedExtUserDeletedEventArgs(usr.ObjectGuid));
				}
			}
			catch (Exception e)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserDelete",
					"Exception: {0}", e.Message);
			}
		}

		// ---------------------------------------------------------------------------
		internal void UserDeleteAll(UMMain a_main)
		{
			// Same pattern as DeleteExpiredUsers: collect removed GUIDs and announce them together
			// in the finally block.
			HashSet<ATGuid> deletedUserGuids = new HashSet<ATGuid>();
			try
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserDeleteAll", "Begin");

				// Snapshot of all federation user GUIDs. Unlike the sweep, no deletion time is
				// checked and nothing is re-enqueued afterwards.
				ATGuid[] _oUserGuidsAll = a_main.Cfg.CollectUser.GetAllUserGuidsFromMap(
					ATUserIncludeFlag.FederationExtUser, ATUserIncludeFlag.None);

				if ((_oUserGuidsAll == null) || (_oUserGuidsAll.Length == 0))
				{
					UserLogServices.LOG_DEBUG("FederationExtUserManager.UserDeleteAll", "End: user not found");
					return;
				}

				int iDel = 0;
				foreach (ATGuid _oUserGuid in _oUserGuidsAll)
				{
					// Each deletion takes MuxDBWrite on its own, so other callers can interleave
					// between users. GUIDs that fail to delete are left out of the event.
					if (this.DeleteUserByGuid(a_main, _oUserGuid))
					{
						deletedUserGuids.Add(_oUserGuid);
						iDel++;
					}
				}

				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserDeleteAll", "End: deleted {0}", iDel);
			}
			catch (Exception e)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.UserDeleteAll",
					"Exception: {0}", e.Message);
			}
			finally
			{
				// Also runs after a caught exception, so users removed before the failure are
				// still announced in one event.
				if (deletedUserGuids.Count > 0)
				{
					// Firing OnFedExtUserDeleted for all deleted Guids at once,
					// to avoid deadlocks in other controllers
					a_main.FireOnFedExtUserDeleted(new ATOnFedExtUserDeletedEventArgs(deletedUserGuids));
				}
			}
		}

		// ---------------------------------------------------------------------------
		internal bool IsUserCreated(UMMain a_main, string a_sipXmppAddress, out ATGuid a_userGuid)
		{
			// The out value is set first so that it holds EmptyGuid on both the not-found path and
			// the exception path.
			a_userGuid = ATGuid.EmptyGuid();
			try
			{
				USRUser _oUser = a_main.Cfg.CollectUser.GetFederationExtUserFromMapSipXmppAddress(a_sipXmppAddress);
				if (_oUser != null)
				{
					a_userGuid = _oUser.ObjectGuid;
					return true;
				}
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.IsUserCreated",
					"Exception: {0}", ex.Message);
			}
			// Reached when no user matches or the lookup threw. The exception case is only logged.
			return false;
		}

		// ---------------------------------------------------------------------------
		private bool DeleteUserByGuid(UMMain a_main, ATGuid a_guid)
		{
			try
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.DeleteUserByGuid",
					"Begin: {0}", a_guid);

				// An empty GUID throws into this method's own catch, so the caller just gets
				// false.
				if (a_guid.IsEmptyGuid)
				{
					throw new ATUserException(ResX.Ids_Empty("ObjectGuid is empty."));
				}

				// Lock both for the admin UIs for database access to the Directory and also
				// for writing the users...
				lock (UMMain.MuxDBWrite)
				{
					// An unknown GUID or a non-federation user throws here. The catch turns that
					// into a false result, with the lock released by the lock statement.
					USRUser usr = a_main.Cfg.CollectUser.GetUserFromMapWithException(a_guid,
						"FederationExtUserManager.DeleteUserByGuid", ATUserIncludeFlag.FederationExtUser,
						false, ATUserIncludeFlag.None);
					// Account name and address are read before removal because
					// RemoveFederationExtUserFromMap takes them as keys alongside the GUID.
					string acctName = usr.AccountName;
					string xmppAddr = usr.XmppAddress;

					// remove user and his states and group connections from all caches
					a_main.Cfg.CollectUser.RemoveFederationExtUserFromMap(acctName, a_guid, xmppAddr);
					// The own-settings cache and the token cache are cleared in the same lock, so
					// no cached entry outlives the map entry.
					a_main.Cfg.CollectUser.RemoveUserOwnSettingsFromCache(a_guid);
					a_main.Cfg.CollectAuth.RemoveFromTokenCache(a_guid);
				}

				UserLogServices.LOG_DEBUG("FederationExtUserManager.DeleteUserByGuid", "End: {0}", a_guid);
				return true;
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("FederationExtUserManager.DeleteUserByGuid",
					"Exception: {0}", ex.Message);
			}
			return false;
		}

		#region Testing only (Commander Script)
		// ---------------------------------------------------------------------------
		internal void Test(UMMain a_main)
		{
			// Test-only sequence: creates two federation users, refreshes activity, builds and
			// removes contacts for a fixed internal user and runs access checks while
			// impersonating. It then starts the timed Test2 chain; any exception ends it silently.
			ATGuid gKafka;
			ATGuid gPytlak;

			try
			{
				// 1. Create User for external collaboration
				string extXmppKafka = "Anna.Berg@publisher.example";
				// UserCreate rethrows, so a failure here jumps to the empty catch and no Test2
				// chain is started.
				gKafka = this.UserCreate(a_main, "Anna", "Berg", extXmppKafka);

				// It is necessary to Set Activity for external federation users regularly
				this.UserSetActivity(a_main, gKafka);
				// Calls both activity overloads on the same user, by GUID and by address.
				this.UserSetActivity(a_main, extXmppKafka);

				// Test user
				string testXmpp = "Max.Lehmann@studio.example";
				ATGuid testGuid = this.UserCreate(a_main, "Max", "Lehmann", testXmpp);

				// The out parameter overwrites testGuid with the GUID found by address, which for
				// a successful create is the same value.
				bool isCreated = this.IsUserCreated(a_main, testXmpp, out testGuid);
				isCreated = a_main.IsFedExtUserCreated(gKafka);

				// 2. Start Test user session
				gPytlak = new ATGuid("268e3eac-b44d-4f87-867c-0d25854eb168");
				ATGuid intPytlak = new ATGuid("7cd57e05-0bd1-4730-a2f0-4993b14eece7");

				// Internal address of the test user
				ATUri uriPyt = ATUri.FromUserGuid(intPytlak);
				// External uri of the federation user
				ATUri uriKafka = new ATUri(extXmppKafka, ATUri.UriKind.Xmpp);

				// 3. Add some contacts to the contact list
				// 3.1 - federated from external system by URI
				// 3.2 - internal from database by user guid
				ATUri uriTli = new ATUri("Tom.Weber@tour.example", ATUri.UriKind.Sipxmpp);
				string strTli = uriTli.UserName + "@" + uriTli.Host;
				var uriPArray = new HashSet<ATUri>() { uriKafka, uriPyt, uriTli };
				// Adds one external federation URI, one internal user URI and one SIP/XMPP URI not
				// created here in a single call, all as RelMutuallyAllowed.
				a_main.RelationshipUserAddContacts(gPytlak, ATUserRelationshipType.RelMutuallyAllowed, uriPArray);

				// Removes the federation contact again, so the later lookups run against a list
				// without it.
				a_main.RelationshipUserRemoveContact(gPytlak, uriKafka);

				var usrPytlak = a_main.Cfg.CollectUser.GetUserFromMap(gPytlak, ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);
				var usrKafka = a_main.Cfg.CollectUser.GetUserFromMap(gKafka,
					ATUserIncludeFlag.FederationExtUser, false, ATUserIncludeFlag.None);
				var usrTest = a_main.Cfg.CollectUser.GetUserFromMap(testGuid,
					ATUserIncludeFlag.FederationExtUser, false, ATUserIncludeFlag.None);

				var ret1 = a_main.RelationshipUserGetContactV6(usrPytlak.ObjectGuid, uriKafka);

				// Make references in users rolesmap, to simulate hasAccess as the external user
				ATAuthenticationServices.ImpersonateUser(gKafka, true);
				// The results are not used; each call only exercises HasAccess under the
				// impersonated federation identity.
				bool hasRole = usrPytlak.HasAccess("Appointment.RoleAssistant", usrPytlak.PublicContainer, false);
				bool hasRole1 = usrPytlak.HasAccess("Appointment.RoleAssistantPlus", usrPytlak.PublicContainer, false);
				bool hasRole2 = usrPytlak.HasAccess("Appointment.RoleBlockedPerson", usrPytlak.PublicContainer, false);
				bool hasRole3 = usrPytlak.HasAccess("Appointment.RoleCoworker", usrPytlak.PublicContainer, false);
				bool hasRole4 = usrPytlak.HasAccess("Appointment.RoleExternalPerson", usrPytlak.PublicContainer, false);
				bool hasRole5 = usrPytlak.HasAccess("Appointment.RoleFriend", usrPytlak.PublicContainer, false);
				bool hasRole6 = usrPytlak.HasAccess("Appointment.RoleObservedUser", usrPytlak.PublicContainer, false);
				bool hasRole7 = usrPytlak.HasAccess("Appointment.RoleObserver", usrPytlak.PublicContainer, false);
				bool hasRole8 = usrPytlak.HasAccess("Appointment.RoleTeamMember", usrPytlak.PublicContainer, false);
				bool hasRole9 = usrPytlak.HasAccess("Appointment.RoleUnknownPerson", usrPytlak.PublicContainer, false);
				bool hasRole10 = usrPytlak.HasAccess("Appointment.ShowUserLocation", usrPytlak.PublicContainer, false);
				// Each impersonation block ends with RevertUser before the next identity is taken,
				// so identities never stack.
				ATAuthenticationServices.RevertUser();

				// External user
				ATAuthenticationServices.ImpersonateUser(gPytlak, true);
				bool hasRole11 = usrKafka.HasAccess("Appointment.RoleAssistant", usrKafka.PublicContainer, false);
				hasRole11 = usrKafka.HasAccess("Appointment.RoleAssistantPlus", usrKafka.PublicContainer, false);
				hasRole11 = usrKafka.HasAccess("Appointment.RoleBlockedPerson", usrKafka.PublicContainer, false);
				hasRole11 = usrKafka.HasAccess("Appointment.RoleCoworker", usrKafka.PublicContainer, false);
				hasRole11 = usrKafka.HasAccess("Appointment.RoleExternalPerson", usrKafka.PublicContainer, false);
				hasRole11 = usrKafka.HasAccess("Appointment.RoleFriend", usrKafka.PublicContainer, false);
				hasRole11 = usrKafka.HasAccess("Appointment.RoleObservedUser", usrKafka.PublicContainer, false);
				hasRole11 = usrKafka.HasAccess("Appointment.RoleObserver", usrKafka.PublicContainer, false);
				hasRole11 = usrKafka.HasAccess("Appointment.RoleTeamMember", usrKafka.PublicContainer, false);
				hasRole11 = usrKafka.HasAccess("Appointment.RoleUnknownPerson", usrKafka.PublicContainer, false);
				ATAuthenticationServices.RevertUser();

				// User Test
				ATAuthenticationServices.ImpersonateUser(gKafka, true);
				hasRole11 = usrTest.HasAccess("Appointment.RoleAssistant", usrTest.PublicContainer, false);
				hasRole11 = usrTest.HasAccess("Appointment.RoleAssistantPlus", usrTest.PublicContainer, false);
				hasRole11 = usrTest.HasAccess("Appointment.RoleBlockedPerson", usrTest.PublicContainer, false);
				hasRole11 = usrTest.HasAccess("Appointment.RoleCoworker", usrTest.PublicContainer, false);
				hasRole11 = usrTest.HasAccess("Appointment.RoleExternalPerson", usrTest.PublicContainer, false);
				hasRole11 = usrTest.HasAccess("Appointment.RoleFriend", usrTest.PublicContainer, false);
				hasRole11 = usrTest.HasAccess("Appointment.RoleObservedUser", usrTest.PublicContainer, false);
				hasRole11 = usrTest.HasAccess("Appointment.RoleObserver", usrTest.PublicContainer, false);
				hasRole11 = usrTest.HasAccess("Appointment.RoleTeamMember", usrTest.PublicContainer, false);
				hasRole11 = usrTest.HasAccess("Appointment.RoleUnknownPerson", usrTest.PublicContainer, false);
				ATAuthenticationServices.RevertUser();

				// Repeats the same role checks as the built-in system identity and then as the
				// anonymous identity. ClientIdentity is read after each switch.
				ATAuthenticationServices.ImpersonateUser(ATServices.UserXSSystemGuid);
				var clientIdent = ATAuthenticationServices.ClientIdentity;
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleAssistant", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleAssistantPlus", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleBlockedPerson", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleCoworker", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleExternalPerson", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleFriend", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleObservedUser", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleObserver", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleTeamMember", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleUnknownPerson", usrPytlak.PublicContainer, false);
				ATAuthenticationServices.RevertUser();

				ATAuthenticationServices.ImpersonateUser(ATServices.UserXSAnonymGuid);
				clientIdent = ATAuthenticationServices.ClientIdentity;
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleAssistant", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleAssistantPlus", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleBlockedPerson", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleCoworker", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleExternalPerson", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleFriend", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleObservedUser", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleObserver", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleTeamMember", usrPytlak.PublicContainer, false);
				hasRole11 = usrPytlak.HasAccess("Appointment.RoleUnknownPerson", usrPytlak.PublicContainer, false);
				ATAuthenticationServices.RevertUser();

				// Re-adds the federation contact with RelAllowedBlockedForAll, runs the access
				// checks once more through TestHasAccess and removes it again.
				a_main.RelationshipUserAddContact(gPytlak, ATUserRelationshipType.RelAllowedBlockedForAll, uriKafka);
				this.TestHasAccess(usrPytlak, gKafka);

				a_main.RelationshipUserRemoveContact(gPytlak, uriKafka);

				// Starts Test2 with case 1 after 1000 * 60 * 1 = 60,000 ms, which is one minute,
				// on UMMain.Instance.
				Task.Delay(1000 * 60 * 1).ContinueWith(f =>
				{
					this.Test2(UMMain.Instance, gPytlak, gKafka, 1);
				});
			}
			catch (Exception)
			{
			}
		}

		// ---------------------------------------------------------------------------
		internal void TestHasAccess(USRUser usrPytlak, ATGuid gKafka)
		{
			try
			{
				// Make references in users rolesmap, to simulate hasAccess as the external user
				ATAuthenticationServices.ImpersonateUser(gKafka, true);
				// Same impersonation and role checks as in Test, for a given internal user and
				// federation GUID. Exceptions are swallowed, and on an exception before RevertUser
				// the impersonation is not undone.
				bool hasRole = usrPytlak.HasAccess("Appointment.RoleAssistant", usrPytlak.PublicContainer,
					false);
				bool hasRole1 = usrPytlak.HasAccess("Appointment.RoleAssistantPlus",
					usrPytlak.PublicContainer, false);
				bool hasRole2 = usrPytlak.HasAccess("Appointment.RoleBlockedPerson",
					usrPytlak.PublicContainer, false);
				bool hasRole3 = usrPytlak.HasAccess("Appointment.RoleCoworker",
					usrPytlak.PublicContainer, false);
				bool hasRole4 = usrPytlak.HasAccess("Appointment.RoleExternalPerson",
					usrPytlak.PublicContainer, false);
				bool hasRole5 = usrPytlak.HasAccess("Appointment.RoleFriend",
					usrPytlak.PublicContainer, false);
				bool hasRole6 = usrPytlak.HasAccess("Appointment.RoleObservedUser",
					usrPytlak.PublicContainer, false);
				bool hasRole7 = usrPytlak.HasAccess("Appointment.RoleObserver",
					usrPytlak.PublicContainer, false);
				bool hasRole8 = usrPytlak.HasAccess("Appointment.RoleTeamMember",
					usrPytlak.PublicContainer, false);
				bool hasRole9 = usrPytlak.HasAccess("Appointment.RoleUnknownPerson",
					usrPytlak.PublicContainer, false);
				bool hasRole10 = usrPytlak.HasAccess("Appointment.ShowUserLocation",
					usrPytlak.PublicContainer, false);
				// Reverts only after all eleven checks have run.
				ATAuthenticationServices.RevertUser();
			}
			catch
			{
			}
		}

		// ---------------------------------------------------------------------------
		internal void Test2(UMMain a_main, ATGuid gPytlak, ATGuid gKafka, int testNo)
		{
			try
			{
				// One step of a self-rescheduling chain: the step for testNo runs, then the method
				// schedules itself with testNo + 1. Exceptions end the chain silently.
				switch (testNo)
				{
					// Step 1 repeats the role checks under the federation identity and then reads
					// that federation contact of the internal user.
					case 1:
						{
							var usrPytlak = a_main.Cfg.CollectUser.GetUserFromMap(gPytlak,
								ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);

							// Make references in users rolesmap, to simulate hasAccess as the external user
							ATAuthenticationServices.ImpersonateUser(gKafka, true);
							bool hasRole12 = usrPytlak.HasAccess("Appointment.RoleAssistant",
								usrPytlak.PublicContainer, false);
							bool hasRole13 = usrPytlak.HasAccess("Appointment.RoleAssistantPlus",
								usrPytlak.PublicContainer, false);
							bool hasRole14 = usrPytlak.HasAccess("Appointment.RoleBlockedPerson",
								usrPytlak.PublicContainer, false);
							bool hasRole15 = usrPytlak.HasAccess("Appointment.RoleCoworker",
								usrPytlak.PublicContainer, false);
							bool hasRole16 = usrPytlak.HasAccess("Appointment.RoleExternalPerson",
								usrPytlak.PublicContainer, false);
							bool hasRole17 = usrPytlak.HasAccess("Appointment.RoleFriend",
								usrPytlak.PublicContainer, false);
							bool hasRole18 = usrPytlak.HasAccess("Appointment.RoleObservedUser",
								usrPytlak.PublicContainer, false);
							bool hasRole19 = usrPytlak.HasAccess("Appointment.RoleObserver",
								usrPytlak.PublicContainer, false);
							bool hasRole20 = usrPytlak.HasAccess("Appointment.RoleTeamMember",
								usrPytlak.PublicContainer, false);
							bool hasRole21 = usrPytlak.HasAccess("Appointment.RoleUnknownPerson",
								usrPytlak.PublicContainer, false);
							ATAuthenticationServices.RevertUser();

							// The federation user is looked up again by GUID. If the sweep removed
							// it after its 120 minutes, this yields null and the step ends in the
							// catch.
							var usrKafka = a_main.Cfg.CollectUser.GetUserFromMap(gKafka,
								ATUserIncludeFlag.FederationExtUser, false, ATUserIncludeFlag.None);
							ATUri xmppKafka = new ATUri(usrKafka.XmppAddress, ATUri.UriKind.Xmpp);

							var ret1 = a_main.RelationshipUserGetContactV6(usrPytlak.ObjectGuid, xmppKafka);
						}
						break;
					case 2:
						{
							var usrKafka = a_main.Cfg.CollectUser.GetUserFromMap(gKafka,
								ATUserIncludeFlag.FederationExtUser, false, ATUserIncludeFlag.None);
							ATUri xmppKafka = new ATUri(usrKafka.XmppAddress, ATUri.UriKind.Xmpp);
							// Step 2 adds the federation user as a RelMutuallyBlocked contact of
							// the internal user.
							a_main.RelationshipUserAddContact(gPytlak, ATUserRelationshipType.RelMutuallyBlocked,
								xmppKafka);
						}
						break;
					case 3:
						{
							var usrPytlak = a_main.Cfg.CollectUser.GetUserFromMap(gPytlak,
								ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);

							// Make references in users rolesmap, to simulate hasAccess as the external user
							ATAuthenticationServices.ImpersonateUser(gKafka, true);
							bool hasRole22 = usrPytlak.HasAccess("Appointment.RoleAssistant",
								usrPytlak.PublicContainer, false);
							bool hasRole23 = usrPytlak.HasAccess("Appointment.RoleAssistantPlus",
								usrPytlak.PublicContainer, false);
							bool hasRole24 = usrPytlak.HasAccess("Appointment.RoleBlockedPerson",
								usrPytlak.PublicContainer, false);
							bool hasRole25 = usrPytlak.HasAccess("Appointment.RoleCoworker",
								usrPytlak.PublicContainer, false);
							bool hasRole26 = usrPytlak.HasAccess("Appointment.RoleExternalPerson",
								usrPytlak.PublicContainer, false);
							bool hasRole27 = usrPytlak.HasAccess("Appointment.RoleFriend",
								usrPytlak.PublicContainer, false);
							bool hasRole28 = usrPytlak.HasAccess("Appointment.RoleObservedUser",
								usrPytlak.PublicContainer, false);
							bool hasRole29 = usrPytlak.HasAccess("Appointment.RoleObserver",
								usrPytlak.PublicContainer, false);
							bool hasRole30 = usrPytlak.HasAccess("Appointment.RoleTeamMember",
								usrPytlak.PublicContainer, false);
							bool hasRole31 = usrPytlak.HasAccess("Appointment.RoleUnknownPerson",
								usrPytlak.PublicContainer, false);

							// Step 3 repeats the ten role checks 1000 times, 10,000 HasAccess
							// calls in all, under the same impersonation before reverting.
							for (int i = 1; i <= 1000; i++)
							{
								bool hasRole50 = usrPytlak.HasAccess("Appointment.RoleAssistant",
									usrPytlak.PublicContainer, false);
								bool hasRole51 = usrPytlak.HasAccess("Appointment.RoleAssistantPlus",
									usrPytlak.PublicContainer, false);
								bool hasRole52 = usrPytlak.HasAccess("Appointment.RoleBlockedPerson",
									usrPytlak.PublicContainer, false);
								bool hasRole53 = usrPytlak.HasAccess("Appointment.RoleCoworker",
									usrPytlak.PublicContainer, false);
								bool hasRole54 = usrPytlak.HasAccess("Appointment.RoleExternalPerson",
									usrPytlak.PublicContainer, false);
								bool hasRole55 = usrPytlak.HasAccess("Appointment.RoleFriend",
									usrPytlak.PublicContainer, false);
								bool hasRole56 = usrPytlak.HasAccess("Appointment.RoleObservedUser",
									usrPytlak.PublicContainer, false);
								bool hasRole57 = usrPytlak.HasAccess("Appointment.RoleObserver",
									usrPytlak.PublicContainer, false);
								bool hasRole58 = usrPytlak.HasAccess("Appointment.RoleTeamMember",
									usrPytlak.PublicContainer, false);
								bool hasRole59 = usrPytlak.HasAccess("Appointment.RoleUnknownPerson",
									usrPytlak.PublicContainer, false);
							}

							ATAuthenticationServices.RevertUser();

							var usrKafka = a_main.Cfg.CollectUser.GetUserFromMap(gKafka,
								ATUserIncludeFlag.FederationExtUser, false, ATUserIncludeFlag.None);
							ATUri xmppKafka = new ATUri(usrKafka.XmppAddress, ATUri.UriKind.Xmpp);

							var ret1 = a_main.RelationshipUserGetContactV6(usrPytlak.ObjectGuid, xmppKafka);

							ATUri xmppX = new ATUri("Tom.Weber@tour.example", ATUri.UriKind.Xmpp);
							ret1 = a_main.RelationshipUserGetContactV6(usrPytlak.ObjectGuid, xmppX);
						}
						break;
					case 4:
						{
							// Step 4 times three phases: creating 1000 numbered federation users,
							// checking 20 roles for each under impersonation, and adding each to
							// an ATAuthorisationMultiLookup.
							UserLogServices.LOG_WARNING("UserManager.Test", "ids_EmptyResource",
								$"BEGIN TEST: Benutzer anlegen");
							var stopwatch = new Stopwatch();
							stopwatch.Start();

							List<ATGuid> externalUserGuids = new List<ATGuid>();

							// Each address is numbered (1_, 2_, ...), so the addresses differ. A
							// failed create is logged and the loop continues with the next number.
							for (int i = 1; i <= 1000; i++)
							{
								string xmppAddress = i.ToString() + "_Anna.Berg@company.example";
								string firstName = i.ToString() + "_Anna";
								string lastName = i.ToString() + "_Berg";
								try
								{
									var g = this.UserCreate(a_main, firstName,
										lastName, xmppAddress);
									externalUserGuids.Add(g);
								}
								catch (Exception ex)
								{
									UserLogServices.LOG_ERROR("UserManager.Test", "ids_EmptyResource",
										$"Cannot create federation user. Exception: {ex.Message}");
								}
							}

							stopwatch.Stop();

							UserLogServices.LOG_WARNING("UserManager.Test", "ids_EmptyResource",
								$"END TEST: Benutzer anlegen, {1000} Benutzer in {stopwatch.ElapsedMilliseconds} ms");
							// A ten-second pause separates the timed phases.
							Thread.Sleep(1000 * 10);

							UserLogServices.LOG_WARNING("UserManager.Test", "ids_EmptyResource",
								$"BEGIN TEST: HasAccess für {externalUserGuids.Count} externe Benutzer");
							var usrPytlak = a_main.Cfg.CollectUser.GetUserFromMap(gPytlak,
								ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);

							stopwatch.Reset();
							stopwatch.Start();
							// The timing covers impersonation, 20 HasAccess calls and a revert for
							// every created user.
							foreach (var extUserGuid in externalUserGuids)
							{
								// Make references in users rolesmap, to simulate hasAccess as the external user
								ATAuthenticationServices.ImpersonateUser(extUserGuid, true);
								bool hasRole0 = usrPytlak.HasAccess("Appointment.RoleAssistant",
									usrPytlak.PublicContainer, false);
								bool hasRole1 = usrPytlak.HasAccess("Appointment.RoleAssistantPlus",
									usrPytlak.PublicContainer, false);
								bool hasRole2 = usrPytlak.HasAccess("Appointment.RoleBlockedPerson",
									usrPytlak.PublicContainer, false);
								bool hasRole3 = usrPytlak.HasAccess("Appointment.RoleCoworker",
									usrPytlak.PublicContainer, false);
								bool hasRole4 = usrPytlak.HasAccess("Appointment.RoleExternalPerson",
									usrPytlak.PublicContainer, false);
								bool hasRole5 = usrPytlak.HasAccess("Appointment.RoleFriend",
									usrPytlak.PublicContainer, false);
								bool hasRole6 = usrPytlak.HasAccess("Appointment.RoleObservedUser",
									usrPytlak.PublicContainer, false);
								bool hasRole7 = usrPytlak.HasAccess("Appointment.RoleObserver",
									usrPytlak.PublicContainer, false);
								bool hasRole8 = usrPytlak.HasAccess("Appointment.RoleTeamMember",
									usrPytlak.PublicContainer, false);
								bool hasRole9 = usrPytlak.HasAccess("Appointment.RoleUnknownPerson",
									usrPytlak.PublicContainer, false);

								bool hasRole10 = usrPytlak.HasAccess("Appointment.RoleAssistant",
									usrPytlak.PublicContainer, false);
								bool hasRole11 = usrPytlak.HasAccess("Appointment.RoleAssistantPlus",
									usrPytlak.PublicContainer, false);
								bool hasRole12 = usrPytlak.HasAccess("Appointment.RoleBlockedPerson",
									usrPytlak.PublicContainer, false);
								bool hasRole13 = usrPytlak.HasAccess("Appointment.RoleCoworker",
									usrPytlak.PublicContainer, false);
								bool hasRole14 = usrPytlak.HasAccess("Appointment.RoleExternalPerson",
									usrPytlak.PublicContainer, false);
								bool hasRole15 = usrPytlak.HasAccess("Appointment.RoleFriend",
									usrPytlak.PublicContainer, false);
								bool hasRole16 = usrPytlak.HasAccess("Appointment.RoleObservedUser",
									usrPytlak.PublicContainer, false);
								bool hasRole17 = usrPytlak.HasAccess("Appointment.RoleObserver",
									usrPytlak.PublicContainer, false);
								bool hasRole18 = usrPytlak.HasAccess("Appointment.RoleTeamMember",
									usrPytlak.PublicContainer, false);
								bool hasRole19 = usrPytlak.HasAccess("Appointment.RoleUnknownPerson",
									usrPytlak.PublicContainer, false);

								ATAuthenticationServices.RevertUser();
							}

							stopwatch.Stop();

							UserLogServices.LOG_WARNING("UserManager.Test", "ids_EmptyResource",
								$"END TEST: HasAccess für {externalUserGuids.Count} externe Benutzer in {stopwatch.ElapsedMilliseconds} ms");
							Thread.Sleep(1000 * 10);

							// ----------------------------

							UserLogServices.LOG_WARNING("UserManager.Test", "ids_EmptyResource",
								$"BEGIN TEST: ATAuthorisationMultiLookup für { externalUserGuids.Count} externe Benutzer");

							// The lookup is built from the right definitions in
							// AuthorisationLookupHelper, and each federation user is then added
							// against the internal user.
							ATAuthorisationMultiLookup multiLookup = new ATAuthorisationMultiLookup(AuthorisationLookupHelper.CreateRightDefinition());
							stopwatch.Reset();
							stopwatch.Start();
							foreach (var extUserGuid in externalUserGuids)
							{
								multiLookup.AddUser(extUserGuid, gPytlak, true, out int groupCode);
							}

							stopwatch.Stop();

							UserLogServices.LOG_WARNING("UserManager.Test", "ids_EmptyResource",
								$"END TEST: ATAuthorisationMultiLookup für { externalUserGuids.Count} externe Benutzer in {stopwatch.ElapsedMilliseconds} ms");
						}
						break;
					case 5:
						{
							var stopwatch = new Stopwatch();
							stopwatch.Start();

							// Step 5 counts the federation users and times UserDeleteAll over all
							// of them.
							var count = a_main.Cfg.CollectUser.GetFederationExtUserCount();
							UserLogServices.LOG_WARNING("UserManager.Test", "ids_EmptyResource",
								$"BEGIN TEST: Benutzer löschen. {count} externe Benutzer werden gelöscht");
							this.UserDeleteAll(a_main);

							var count2 = a_main.Cfg.CollectUser.GetFederationExtUserCount();

							stopwatch.Stop();

							UserLogServices.LOG_WARNING("UserManager.Test", "ids_EmptyResource",
								$"END TEST: Benutzer löschen. {count} externe Benutzer gelöscht in {stopwatch.ElapsedMilliseconds} ms");
						}
						break;
				}

				// Reached after every step, including numbers above 5 that match no case. Each
				// time, the next number is scheduled ten seconds later.
				Task.Delay(1000 * 10).ContinueWith(f =>
				{
					this.Test2(UMMain.Instance, gPytlak, gKafka, testNo + 1);
				});
			}
			catch (Exception)
			{
			}
		}
		#endregion
		/// <summary>
		/// Builds the right definitions that the step 4 multi-lookup uses.
		/// </summary>
		internal static class AuthorisationLookupHelper
		{
			/// <summary>
			/// Returns two entries keyed by object class name. Dictionary.Add would throw if a key
			/// were added twice, so every key must be distinct.
			/// </summary>
			public static Dictionary<string, MultiLookupEntry> CreateRightDefinition()
			{
				// This methods returns a dictionary which simulates the rights like in the old
				// implementation

				var result = new Dictionary<string, MultiLookupEntry>();

				var entry = new MultiLookupEntry();
				// The full right table comes from IntVirtualLineObject. Rights lists the twelve
				// virtual line rights this entry covers.
				entry.AllRightsTable = ATSecurityManager.Instance.GetRightAttributes(typeof(IntVirtualLineObject));
				entry.Rights = new string[]
				{
					"VirtualLine.Monitor",
					"VirtualLine.MonitorCallState",
					"VirtualLine.MonitorForwardingNumbers",
					"VirtualLine.MonitorForwardingState",
					"VirtualLine.MonitorLineState",
					"VirtualLine.MonitorNumbers",
					"VirtualLine.MonitorNumbersAfterTeamPickup",
					"VirtualLine.MonitorNumbersWhileSignalling",
					"VirtualLine.MonitorPartnerCalls",
					"VirtualLine.SetForwardingExternal",
					"VirtualLine.SetForwardingInternal",
					"VirtualLine.TeamPickup"
				};

				// Stored under "calberelAtlasVirtualLine". The second entry below reuses the
				// variable for a new object.
				result.Add("calberelAtlasVirtualLine", entry);

				entry = new MultiLookupEntry();
				// The presence manager is resolved at run time through the loader, and its right
				// table for "calberelAtlasUserPresence" fills the second entry.
				var presenceManager = ATLoaderServices.GetObject("UserPresence", "AUPConfigManager") as IAUPConfigManager;
				entry.AllRightsTable = presenceManager.GetRightAttributes("calberelAtlasUserPresence");

				entry.Rights = new string[]
				{
					"Appointment.RightRead",
					"Appointment.RightCreate",
					"Appointment.RightModify",
					"Appointment.ShowInfoPublicCommonStatus",
					"Appointment.ShowInfoPublicTeamStatus",
					"Appointment.ShowInfoPublicAllStatus",
					"Appointment.ShowInfoPublicCompanyText",
					"Appointment.ShowInfoPublicTeamText",
					"Appointment.ShowInfoPublicProfileName",
					"Appointment.ShowInfoPublicPeriod",
					"Appointment.ShowInfoPublicCreator",
					"Appointment.ShowInfoPrivateCommonStatus",
					"Appointment.ShowInfoPrivateTeamStatus",
					"Appointment.ShowInfoPrivateAllStatus",
					"Appointment.ShowInfoPrivateCompanyText",
					"Appointment.ShowInfoPrivateTeamText",
					"Appointment.ShowInfoPrivateProfileName",
					"Appointment.ShowInfoPrivatePeriod",
					"Appointment.ShowInfoPrivateCreator",
					"AppointmentPattern.RightEnumerate",
					"AppointmentPattern.RightRead",
					"Appointment.ShowUserPicture",
					"Appointment.ShowUserLocation"
				};

				// Only the presence entry sets IsParentRights; the virtual line entry keeps the
				// MultiLookupEntry default.
				entry.IsParentRights = true;

				// The presence entry holds 23 rights: three appointment rights, eight public and
				// eight private info rights, two pattern rights, user picture and user location.
				result.Add("calberelAtlasUserPresence", entry);

				return result;
			}
		}
	}
}
