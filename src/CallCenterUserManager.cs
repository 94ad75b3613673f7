/*
 * Manages call-center users inside one fixed branch and its config groups, working through the
 * UMMain argument that every method takes and rejects when null. UserAddOrUpdate looks a user up
 * through UserGet, then either copies changed fields onto the existing record and saves only if
 * something differed, or creates a new call-center user in a config group chosen by
 * AddOrUpdateConfigGroup. That helper ties a parent guid to a config group by storing the guid's
 * text in the group's Description, falling back to the default call-center group. UserDelete
 * removes a user and then its non-default group once empty, and CreateBranch creates and
 * configures the branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Container.Ui;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Diagnostic;
using CALBEREL.Atlas.Registry;
using CALBEREL.Atlas.Registry.Data;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Settings;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.User
{
	internal class CallCenterUserManager
	{
		internal CallCenterUserManager()
		{
		}

		/// <summary>
		/// With no account given, a full account is formatted from the guid, using the guid's
		/// string form as the user part; the returned address then uses that account's UserInfo
		/// with a null user key.
		/// </summary>
		public ATUri UserFormatXmppAddress(UMMain a_main, ATGuid a_guid, ATUri a_account)
		{
			if (a_main == null)
				throw new ArgumentNullException(nameof(a_main));

			if (ATUri.IsUriNullOrEmpty(a_account))
				a_account = new ATUri(USRUser.FormatFullAccount(a_guid, string.Format("{0}", a_guid), false, false, null, false), ATUri.UriKind.XmppAddress);

			string userKey = null;
			return new ATUri(USRUser.FormatXmppAddress(a_guid, a_account.UserInfo, userKey, false, false, null, false), ATUri.UriKind.XmppAddress);
		}


		/// <summary>
		/// Returns true when a user was created or an existing user had at least one field changed;
		/// a group rename alone does not count. A null parent guid selects the default call-center
		/// group.
		/// </summary>
		public bool UserAddOrUpdate(UMMain a_main, ATGuid a_guid, ATUri a_account, string a_firstName, string a_lastName, string[] a_telephoneNumbers, string a_description, string a_providerInfo, ATGuid? a_parentGuid = null, string a_parentName = null)
		{
			if (a_main == null)
				throw new ArgumentNullException(nameof(a_main));

			// An empty guid throws here, whereas UserGet would simply return null for it.
			if (a_guid.IsEmptyGuid)
				throw new ArgumentNullException(nameof(a_guid));

			// A non-empty account must already be a valid XMPP address; null or empty is allowed
			// and handled separately in each branch below.
			if (!ATUri.IsUriNullOrEmpty(a_account))
				if (!ATUri.IsUriValidAndNotEmpty(a_account, ATUri.UriKind.XmppAddress, true))
					throw new ArgumentOutOfRangeException(nameof(a_account));

			// Pads the numbers to at least four entries so indexes 0 to 3 are always valid; null
			// input or null elements become empty strings. Example: ["123", null] becomes ["123",
			// "", "", ""]; entries past the fourth are kept but never read.
			var telephoneNumbers = new List<string>();
			a_telephoneNumbers?.ToList().ForEach((x) => telephoneNumbers.Add(x ?? string.Empty));
			while (telephoneNumbers.Count < 4)
				telephoneNumbers.Add(string.Empty);

			try
			{
				UserLogServices.LOG_DEBUG("CallCenterUserManager.UserAddOrUpdate", "Begin: {0}, '{1}' '{2}' '{3}'", a_guid, a_account, a_firstName, a_lastName);

				// UserGet returns null both for an unknown user and for a failed lookup, so either
				// case falls through to creating a new user.
				var existingUser = UserGet(a_main, a_guid);
				if (existingUser != null)
				{
					var changed = false;
					// An empty account leaves the stored account untouched. The text fields below
					// compare with null treated as empty, so null against an empty stored value is
					// no change; when they differ, the raw argument, possibly null, is assigned.
					if (!ATUri.IsUriNullOrEmpty(a_account) && existingUser.AccountName != a_account.Value)
					{
						existingUser.AccountName = a_account.Value;
						changed = true;
					}
					if (existingUser.FirstName != (a_firstName ?? string.Empty))
					{
						existingUser.FirstName = a_firstName;
						changed = true;
					}
					if (existingUser.LastName != (a_lastName ?? string.Empty))
					{
						existingUser.LastName = a_lastName;
						changed = true;
					}
					if (existingUser.TelephoneNumber != telephoneNumbers[0])
					{
						existingUser.TelephoneNumber = telephoneNumbers[0];
						changed = true;
					}
					if (existingUser.MobileTelephoneNumber != telephoneNumbers[1])
					{
						existingUser.MobileTelephoneNumber = telephoneNumbers[1];
						changed = true;
					}
					if (existingUser.HomeOfficeNumber != telephoneNumbers[2])
					{
						existingUser.HomeOfficeNumber = telephoneNumbers[2];
						changed = true;
					}
					if (existingUser.HomePhoneNumber != telephoneNumbers[3])
					{
						existingUser.HomePhoneNumber = telephoneNumbers[3];
						changed = true;
					}
					if (existingUser.Description != (a_description ?? string.Empty))
					{
						existingUser.Description = a_description;
						changed = true;
					}

					if (existingUser.ProviderInfo != (a_providerInfo ?? string.Empty))
					{
						existingUser.ProviderInfo = a_providerInfo;
						changed = true;
					}


					// With onlyUpdate true this can rename an existing parent group but never
					// creates one; its result is ignored, so the user's own group does not change
					// here.
					AddOrUpdateConfigGroup(a_main, a_parentGuid, a_parentName, true);

					// The save is skipped when every field already matched.
					if (changed)
					{
						a_main.UserSave(existingUser, ATUserSaveFlag.None);
					}
					

					UserLogServices.LOG_DEBUG("CallCenterUserManager.UserAddOrUpdate", "End: {0}, '{1}', changed={2}", a_guid, a_account, changed);
					return changed;
				}
				else
				{
					// A new user needs an account, so one is derived from the guid exactly as in
					// UserFormatXmppAddress.
					if (ATUri.IsUriNullOrEmpty(a_account))
						a_account = new ATUri(USRUser.FormatFullAccount(a_guid, string.Format("{0}", a_guid), false, false, null, false), ATUri.UriKind.XmppAddress);

					// The target group is resolved, or created, before the account checks below
					// run.
					var configGroupGuid = AddOrUpdateConfigGroup(a_main, a_parentGuid, a_parentName, false);

					// Two checks: the URI as an XMPP address, then the raw value through
					// ATValidation; failing either throws ATUserException with the invalid-address
					// text.
					if (!ATUri.IsUriValidAndNotEmpty(a_account, ATUri.UriKind.XmppAddress, true))
						throw new ATUserException(ResX.Ids_InvalidXmppAddress);
					if (!ATValidation.IsValidUri(a_account.Value, true))
						throw new ATUserException(ResX.Ids_InvalidXmppAddress);

					var newUser = new ATUserSerial(configGroupGuid, a_guid);
					newUser.AccountName = a_account.Value;
					newUser.Password = ATPasswordGenerator.CreatePassword(ATUserPasswordComplexity.HighSecure, 12);
					newUser.TelephoneNumber = telephoneNumbers[0];
					newUser.MobileTelephoneNumber = telephoneNumbers[1];
					newUser.HomeOfficeNumber = telephoneNumbers[2];
					newUser.HomePhoneNumber = telephoneNumbers[3];
					// Empty names and description leave the new record's defaults in place, while
					// ProviderInfo is assigned even when null.
					if (!string.IsNullOrEmpty(a_firstName))
						newUser.FirstName = a_firstName;
					if (!string.IsNullOrEmpty(a_lastName))
						newUser.LastName = a_lastName;
					if (!string.IsNullOrEmpty(a_description))
						newUser.Description = a_description;
					newUser.InternalUser = false;
					newUser.IsCallCenterUser = true;
					newUser.IsAdmin = false;
					newUser.LoginMode = (int)ATUserLoginMode.Normal;
					newUser.SortPrefix = "1";
					newUser.ProviderInfo = a_providerInfo;

					a_main.UserCreate(configGroupGuid, newUser, true);

					UserLogServices.LOG_DEBUG("CallCenterUserManager.UserAddOrUpdate", "End: {0}, '{1}'", a_guid, a_account);
					return true;
				}
			}
			catch (Exception ex)
			{
				// Logs and rethrows with a bare throw, so callers receive the original exception
				// and stack.
				UserLogServices.LOG_DEBUG("CallCenterUserManager.UserCreate", "Exception: {0}", ex);
				throw;
			}
		}


		/// <summary>
		/// Resolves a user in two steps: the guid is found in the cached user map, then the full
		/// record is loaded from UMMain by the cached entry's ObjectGuid. Returns null for an empty
		/// guid, an unknown user, or any exception, which is logged by message only.
		/// </summary>
		public ATUserSerial UserGet(UMMain a_main, ATGuid a_guid)
		{
			if (a_main == null)
				throw new ArgumentNullException(nameof(a_main));

			if (a_guid.IsEmptyGuid)
				return null;

			try
			{
				var cachedUser = a_main.Cfg.CollectUser.GetUserFromMap(a_guid, ATUserIncludeFlag.All, false, ATUserIncludeFlag.None);
				if (cachedUser == null)
					return null;

				var existingUser = a_main.UserGet(cachedUser.ObjectGuid, ATUserIncludeFlag.All, false, ATUserIncludeFlag.None);
				return existingUser;
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("CallCenterUserManager.UserGet", "User: {0}, Exception: {1}", a_guid, ex.Message);
				return null;
			}
		}


		/// <summary>
		/// Returns false when the user is not in the map or the delete throws. Once deletion
		/// succeeds the result is true even if group cleanup later fails, because deleted is set
		/// before cleanup and returned after the catch.
		/// </summary>
		public bool UserDelete(UMMain a_main, ATGuid a_guid)
		{
			if (a_main == null)
				throw new ArgumentNullException(nameof(a_main));

			var deleted = false;
			try
			{
				var user = a_main.Cfg.CollectUser.GetUserFromMap(a_guid, ATUserIncludeFlag.All, false, ATUserIncludeFlag.None);
				if (user == null)
					return false;

				a_main.UserDelete(a_guid, false);
				deleted = true;

				// The parent guid comes from the entry read before deletion. The default
				// call-center group is kept; any other group is deleted when a fresh query reports
				// zero users.
				var parentConfigGroupGuid = user.ParentObjectGuid;
				if (parentConfigGroupGuid != ATServices.CallCenterDefaultGroupGuid)
				{
					// get parent config group
					var configGroup = a_main.ConfigGroupQuery(parentConfigGroupGuid, false, true, true);
					if (configGroup != null)
						if (configGroup.UserCount == 0)
							a_main.ConfigGroupDelete(configGroup.ObjectGuid);
				}
				return true;
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("CallCenterUserManager.UserDelete", "Exception: {0}", ex.Message);
			}
			return deleted;
		}


		/// <summary>
		/// Finds the config group in the call-center branch whose Description equals the parent
		/// guid's text. No parent guid, or a missing group with a_onlyUpdate, yields the default
		/// group. A new group is named a_parentName, or the guid text when that is blank; an
		/// existing group is renamed when a non-blank name differs, and a rename failure is only
		/// logged.
		/// </summary>
		private ATGuid AddOrUpdateConfigGroup(UMMain a_main, ATGuid? a_parentGuid, string a_parentName, bool a_onlyUpdate = false)
		{
			if (a_main == null)
				throw new ArgumentNullException(nameof(a_main));

			if (a_parentGuid == null)
				return ATServices.CallCenterDefaultGroupGuid;

			var parentGuid = a_parentGuid.Value.ToString();

			// If several groups share that Description, only the first match is used.
			var parentConfigGroup = a_main.ConfigGroupQueryAll(ATServices.CallCenterBranchGuid, false, false, false).FirstOrDefault((x) => x.Description == parentGuid);
			if (parentConfigGroup == null)
			{
				if (a_onlyUpdate)
					return ATServices.CallCenterDefaultGroupGuid;

				parentConfigGroup = a_main.ConfigGroupGetNew(ATServices.CallCenterBranchGuid);
				parentConfigGroup.Description = parentGuid;
				parentConfigGroup.Name  = string.IsNullOrWhiteSpace(a_parentName) ? parentGuid : a_parentName;
				a_main.ConfigGroupCreateNew(ATServices.CallCenterBranchGuid, parentConfigGroup);
			}
			else if (!string.IsNullOrWhiteSpace(a_parentName) && parentConfigGroup.Name != a_parentName)
			{
				try
				{
					a_main.ConfigGroupRename(parentConfigGroup.ObjectGuid, a_parentName);
				}
				catch (Exception ex)
				{
					UserLogServices.LOG_DEBUG("CallCenterUserManager.UserCreate", "Exception: {0}", ex);
				}
			}

			return parentConfigGroup.ObjectGuid;
		}

		/// <summary>
		/// Ensures the call-center branch exists under its fixed guid. The existence check and
		/// creation run under UMMain.MuxBranch, making them one step for callers that take the same
		/// lock; name and description are then resynced to the resource strings on every call.
		/// Every exception is logged as an error and not rethrown, so callers get no failure
		/// signal.
		/// </summary>
		internal void CreateBranch(UMMain a_main)
		{
			if (a_main == null)
				throw new ArgumentNullException(nameof(a_main));

			try
			{
				ATBranch objBranch;
				var alreadyExists = true;

				lock (UMMain.MuxBranch)
				{
					var manContainer = a_main.GetContainerManager();

					if (!manContainer.ContainerExists(ATServices.CallCenterBranchGuid, "ATContainerServices.Branch"))
					{
						alreadyExists = false;
						objBranch = a_main.BranchGetNew(ResX.Ids_BranchCallCenterName, ResX.Ids_BranchCallCenterDescription);
						objBranch.ObjectGuid = ATServices.CallCenterBranchGuid;
						objBranch.Functions.Clear();
						// The new branch gets InstantMessaging as its only function.
						objBranch.Functions.AddRange(new string[] { "InstantMessaging" });
						a_main.BranchCreateNew(objBranch);
					}
				}

				objBranch = a_main.BranchQuery(ATServices.CallCenterBranchGuid, false);
				// A failed update is only logged as a warning, and the rest of the method still
				// runs.
				if (objBranch.Name != ResX.Ids_BranchCallCenterName || objBranch.Description != ResX.Ids_BranchCallCenterDescription)
				{
					objBranch.Name = ResX.Ids_BranchCallCenterName;
					objBranch.Description = ResX.Ids_BranchCallCenterDescription;
					try
					{
						a_main.BranchUpdate(objBranch);
					}
					catch (Exception ex)
					{
						var sMessage = ATDataServices.GetExceptionMessage(ex);
						UserLogServices.LOG_WARNING("CallCenterUserManager.CreateBranch", "ids_logDirectoryErrorObject", "'CallCenter Branch'", sMessage);
					}
				}

				// Password, client and contact-list settings below are applied only when the
				// branch was created in this call.
				if (alreadyExists)
					return;

				// set password complexity to minimal
				var configGroup = a_main.GetConfigGroupFromCacheNoLock(objBranch.GuidConfigGroupDefault, false);
				// Sets the password complexity template of the branch's default config group to
				// LowSecure.
				var templateUser = ATUserPasswordComplexityManager.GetTemplate(configGroup.GuidPasswordComplexity);
				templateUser.Complexity = ATUserPasswordComplexity.LowSecure;
				ATUserPasswordComplexityManager.SaveTemplate(configGroup.GuidPasswordComplexity, templateUser);

				// disable client functions
				var settingsClient = ATUserSettingsManager.Instance.Query<ClientConfigSettings>(configGroup.GuidClient);
				settingsClient.Commander.Available = false;
				settingsClient.Teamview.PanelActive = false;
				settingsClient.Dashboard.Available = false;
				settingsClient.Mobile.Available = false;
				ATUserSettingsManager.Instance.Save(settingsClient);

				// set ContactListTemplate
				var templateManager = a_main.GetContactListTemplateManager();
				var contactListTemplates = templateManager.TemplateQuery(ATTemplateQueryParam.ATTemplateGuid, configGroup.GuidContactList.ToString());
				// Exactly one template must match the group's contact-list guid; otherwise the
				// exception reaches the outer catch and is only logged, leaving a created branch
				// whose contact-list defaults were never set.
				if (contactListTemplates == null || contactListTemplates.Count != 1)
					throw new Exception("ContactListTemplate not found.");
				var contactListTemplate = contactListTemplates[0];
				contactListTemplate.DefaultRelationshipForExternal = ATUserRelationshipType.BlockedPerson;
				contactListTemplate.DefaultRelationshipForOtherBranches = ATUserRelationshipType.BlockedPerson;
				contactListTemplate.DefaultRelationshipForOwnBranch = ATUserRelationshipType.BlockedPerson;
				templateManager.TemplateSave(contactListTemplate, false, false);

				UserLogServices.LOG_DEBUG("CallCenterUserManager.CreateBranch", "Branch  {0}, '{1}' successfully created", objBranch.ObjectGuid, objBranch.Name);
			}
			catch (Exception ex)
			{
				var sMessage = ATDataServices.GetExceptionMessage(ex);
				UserLogServices.LOG_ERROR("CallCenterUserManager.CreateBranch", "ids_logDirectoryErrorObject", "'CallCenter Branch'", sMessage);
			}
		}

	}
}
