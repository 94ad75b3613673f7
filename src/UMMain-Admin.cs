/*
 * Manages administrator accounts and per-branch license counts for the user manager. AdminUpdate
 * loads the stored user, copies the new values onto it, saves it, and then moves the admin in or
 * out of branch admin groups based on which branches were added or removed. Admin listing,
 * counting and checks read the cached admin-group membership and do not query the database
 * directly. The two license update methods overwrite a branch's assigned or configured counts from
 * a dictionary keyed by product code, and save a branch only when at least one count differs. All
 * mutating methods here take MuxBranch first, and AdminUpdate also takes MuxDBWrite inside it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
//
using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.HealthManagement;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Collections;

#pragma warning disable CA1305, CA1715

namespace CALBEREL.Atlas.User
{
	/// <summary>
	/// The Atlas user manager main class.
	/// </summary>
	public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager,
		IATBranchRelationshipManager, IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager,
		IATCallCenterUserManager, IATNetAuthentication, IATSecUserManager, IATGeneralSettings, IATHealthClient
	{
		#region "Admins"

		/// <summary>
		/// Update an admin object.
		/// </summary>
		/// <param name="aObject">New attribute values to write back in the database.</param>
		/// <exception cref="CALBEREL.Atlas.ATException">Admin not found.</exception>
		public void AdminUpdate(ATAdministrator aObject)
		{
			// The null check comes before logging because the log call reads properties of
			// aObject.
			if (aObject == null) throw new ArgumentNullException(nameof(aObject));
			UserLogServices.LOG_DEBUG("UserManager.AdminUpdate", "Begin '{0}', '{1} {2}'",
				aObject.ObjectGuid, aObject.FirstName, aObject.LastName);
			// MuxBranch is the outer lock and MuxDBWrite the inner one. Keep this nesting order
			// when adding locks here.
			lock (MuxBranch)
			{
				try
				{
					//
					var mgrContainer = GetContainerManager();
					//
					bool changedPassword = aObject.Password != string.Empty;
					// Loading the stored user, saving it and changing group membership all run
					// under MuxDBWrite. Other holders of this lock therefore cannot interleave
					// between the read and the write.
					lock (MuxDBWrite)
					{
						// user object in db
						ATUserSerial gObj2 = UserGet(aObject.ObjectGuid, ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);
						// check subadmins, not admins
						CheckSubAdminRole(aObject);
						// pass also multiple branches via cache
						List<ATGuid> bs = GetBranchesOfAdminFromCache(gObj2.ObjectGuid, false);
						//
						if (changedPassword)
						{
							// An empty Password means "keep the current one". A non-empty one is
							// applied through UserResetPassword first, and the user is then
							// reloaded so that CopyMembersTo and UserSave work on the state the
							// reset wrote, not on the earlier copy.
							UserResetPassword(aObject.ObjectGuid, aObject.Password);
							// name changed, but not the guid, having gObj2 anyway
							gObj2 = UserGet(aObject.ObjectGuid, ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);
						}
						//
						aObject.CopyMembersTo(gObj2);
						//
						gObj2.ObjectName = ATUserCltServices.BuildUserName(aObject.FirstName, aObject.LastName);
						// No enforce updates!!! Admin assignment change not allowed.
						UserSave(gObj2, ATUserSaveFlag.None);

						// multiple branches - calculate difference (what is deleted / addded)
						List<ATGuid> diffToDelete = bs.Except(aObject.ListBranches).ToList();
						// Set difference in both directions. If the cache holds {A, B} and
						// ListBranches is {B, C}, then A is removed, C is added and B is left
						// alone. The user record has already been saved before these group
						// changes.
						List<ATGuid> diffToAdd = aObject.ListBranches.Except(bs).ToList();

						// add admin to groups of added branches
						foreach (ATGuid gBranch in diffToAdd)
						{
							// Each branch has its own try block, so one failing branch is only
							// logged and the rest are still processed. The admin can therefore end
							// up in only some of the requested groups.
							try
							{
								// A GUID that does not resolve to an ATBranch is skipped without
								// logging.
								if (mgrContainer.ContainerGet(gBranch) is ATBranch branchObj)
									GroupMemberAddUser(branchObj.GuidSecGroupAdmins, gObj2.ObjectGuid, false);
							}
							catch (Exception ex)
							{
								UserLogServices.LOG_WARNING("UserManager.AdminUpdate", "ids_EmptyResource", "Cannot add admin " + gObj2.ObjectGuid.ToString() + " to admin group of branch " + gBranch.ToString() + ". Exception: " + ex.Message);
								/* continue with next */
							}
						}

						// remove admin from groups of deleted branches
						foreach (ATGuid gBranch in diffToDelete)
						{
							try
							{
								// This mirrors the add loop: a non-branch container is skipped,
								// and a failure is logged without stopping the loop.
								if (mgrContainer.ContainerGet(gBranch) is ATBranch branchObj)
									GroupMemberRemoveUser(branchObj.GuidSecGroupAdmins, gObj2.ObjectGuid, false);
							}
							catch (Exception ex)
							{
								UserLogServices.LOG_WARNING("UserManager.AdminUpdate", "ids_EmptyResource", "Cannot remove admin " + gObj2.ObjectGuid.ToString() + " from admin group of branch " + gBranch.ToString() + ". Exception: " + ex.Message);
								/* continue with next */
							}
						}
						// refresh auth cache
						try
						{
							// update change immediately - do not wait for sync
							var usr = Cfg.CollectUser.GetNormalUserFromMap(gObj2.ObjectGuid);
							// The auth maps are rebuilt only when the user is present in the
							// normal-user map. Errors are swallowed because the save has already
							// succeeded.
							if (usr != null)
								Cfg.CollectAuth.FillMapsForUser(usr, true, true, false, null, Cfg.CollectUser, Cfg.CollectGroup);
						}
						catch { /* continue with next */ }
					}  // lock
					UserLogServices.LOG_DEBUG("UserManager.AdminUpdate", "End '{0}'. Object '{1} {2}' saved",
						aObject.ObjectGuid, aObject.FirstName, aObject.LastName);
				}
				catch (Exception e)
				{
					// Two known uniqueness errors are wrapped in a resource-based ATException.
					// Every other exception is rethrown unchanged with its original stack.
					UserLogServices.LOG_DEBUG("UserManager.AdminUpdate", "End '{0}'. Exception: '{1}'",
						aObject.ObjectGuid, e.Message);
					if (e is ATDirectoryNotUniqueException)
					{
						// Trim covers a missing first or last name. For example, "" + " " +
						// "Smith" becomes "Smith".
						string objName = aObject.FirstName + " " + aObject.LastName;
						throw new ATException(ResX.Ids_ExceptionAdminNotUniqueNameObj(objName.Trim()), e);
					}
					if (e is ATUserExceptionUserExists)
					{
						// An account-name clash is reported with the account name rather than the
						// display name.
						throw new ATException(ResX.Ids_ExceptionAdminNotUniqueAccountObj(aObject.AccountName), e);
					}
					throw;
				}
			} // lock
		}


		/// <summary>
		/// Delete an administrator object from the database.
		/// </summary>
		/// <param name="aGuid">GUID of administrator to be deleted.</param>
		/// <exception cref="CALBEREL.Atlas.ATException">Administrator not found.</exception>
		/// <exception cref="CALBEREL.Atlas.User.ATUserException">Non-empty administrator can't be deleted.</exception>
		public void AdminDelete(ATGuid aGuid)
		{
			UserLogServices.LOG_DEBUG("UserManager.AdminDelete", "Begin '{0}'", aGuid);
			lock (MuxBranch)
			{
				try
				{
					// Deletion is fully delegated to UserDelete. This method only adds the branch
					// lock and the begin/end logging, and rethrows any error.
					UserDelete(aGuid, false);
					UserLogServices.LOG_DEBUG("UserManager.AdminDelete", "End '{0}'", aGuid);
				}
				catch (Exception e)
				{
					UserLogServices.LOG_DEBUG("UserManager.AdminDelete", "End '{0}'. Exception: '{1}'", aGuid, e.Message);
					throw;
				}
			}
		}


		/// <summary>
		/// Returns a List of all administrators in Atlas.
		/// </summary>
		public List<ATAdministrator> AdminQueryAll()
		{
			UserLogServices.LOG_DEBUG("UserManager.AdminQueryAll", "Begin");
			try
			{
				// No lock is taken here. The list comes from the cached admin-group membership,
				// not from a database query.
				List<ATAdministrator> gObjs = GetAllAdminsFromCacheByAdminGroupMembers();
				UserLogServices.LOG_DEBUG("UserManager.AdminQueryAll", "End. '{0}' administrators returned", gObjs.Count);
				return gObjs;
			}
			catch (Exception e)
			{
				UserLogServices.LOG_DEBUG("UserManager.AdminQueryAll", "End. Exception: '{0}'", e.Message);
				throw;
			}
		}

		/// <summary>
		/// Return count of administrators in Atlas
		/// </summary>
		public int AdminGetCount()
		{
			lock (MuxBranch)
			{
				// The system token is pushed so the query runs with system rights regardless of
				// the caller. The finally block pops it on both success and failure.
				ATAuthenticationServices.PushSystemToken();
				try
				{
					// The return value is produced before the finally block pops the token.
					return AdminQueryAll().Count;
				}
				catch (Exception e)
				{
					// Errors are swallowed, so the method falls through to return 0. A result of 0
					// can mean either no admins or a failed query.
					UserLogServices.LOG_DEBUG("UserManager.AdminGetCount", "Ignored exception: '{0}'", e.Message);
				}
				finally
				{
					ATAuthenticationServices.PopAuthenticationToken();
				}
			}
			return 0;
		}

		/// <summary>
		/// Check if user with aGuid is administrator
		/// </summary>
		public bool IsAdmin(ATGuid aGuid)
		{
			UserLogServices.LOG_DEBUG("UserManager.IsAdmin", "Begin '{0}'", aGuid);
			bool isAdmin = false;
			lock (MuxBranch)
			{
				ATAuthenticationServices.PushSystemToken();
				try
				{
					// A user counts as an admin only if the cached user has the admin flag and is
					// a member of the well-known admin group. Any exception, including a missing
					// admin group, yields false.
					isAdmin = IsAdminsFromCacheByAdminGroupMembers(aGuid);
				}
				catch (Exception e)
				{
					UserLogServices.LOG_DEBUG("UserManager.IsAdmin", "Ignored exception: '{0}'", e.Message);
					isAdmin = false;
				}
				finally
				{
					ATAuthenticationServices.PopAuthenticationToken();
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.IsAdmin", "End '{0}'. {1}", aGuid, isAdmin.ToString());
			return isAdmin;
		}
		#endregion


		#region "License"

		/// <exclude/>
		public void LicenseReload()
		{
			UserLogServices.LOG_DEBUG("UserManager.LicenseReload", "Begin");
			lock (MuxBranch)
			{
				try
				{
					UserLogServices.LOG_INFO("UserManager.LicenseReload", "ids_EmptyResource", "Reload licences");
					// A reload failure is logged as a warning and not rethrown, so callers cannot
					// see whether it succeeded.
					License.Reload(m_this);
				}
				catch (Exception e)
				{
					UserLogServices.LOG_WARNING("UserManager.LicenseReload", "ids_EmptyResource", "Licence error. Exception: " + e.Message);
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.LicenseReload", "End");
		}

		/// <summary>
		/// Returns the dictionary value for aProductCode when it exists and differs from the
		/// current count, and sets aChanged. Otherwise the current count is kept. aChanged is never
		/// reset to false, so it accumulates across calls. Example: {27: 5} with a current value of
		/// 3 returns 5 with aChanged true; a missing key returns the current value.
		/// </summary>
		int CheckBranchLicenseCount(Dictionary<int, int> aDict, int aProductCode, int aBranchLicenseCount, ref bool aChanged)
		{
			int cnt = 0;
			// reset assigned count from concurrent sessions
			if (aDict.TryGetValue(aProductCode, out cnt))
			{
				if (aBranchLicenseCount != cnt)
				{
					aChanged = true;
					return cnt;
				}
			}
			return aBranchLicenseCount;
		}


		/// <exclude/>
		public void UpdateLicenseCountAssigned(Dictionary<ATGuid, Dictionary<int, int>> aConfig)
		{
			if (aConfig == null) throw new ArgumentNullException("aConfig");
			UserLogServices.LOG_DEBUG("UserManager.UpdateLicenseCountAssigned", "Begin");
			lock (MuxBranch)
			{
				var manContainer = GetContainerManager();
				// Entries whose inner dictionary is null are skipped.
				foreach (var gBranch in aConfig.Keys)
				{
					Dictionary<int, int> dict = null;
					if (aConfig.TryGetValue(gBranch, out dict) && dict != null)
					{
						try
						{
							ATBranch obj = manContainer.ContainerGet(gBranch) as ATBranch;
							if (obj == null)
							{
								var str = ResX.Ids_ExceptionContainerNotFoundGuidObj(gBranch);
								// The not-found exception is thrown inside the same try block. It
								// ends up as a logged warning, and processing continues with the
								// next branch.
								throw new ATContainerExceptionContainerNotFound(str);
							}
							// A single flag is shared by all four counts, so any one difference
							// causes exactly one save of the branch.
							bool changed = false;
							obj.LicenseCountFoundationAssigned = CheckBranchLicenseCount(dict, 0, obj.LicenseCountFoundationAssigned, ref changed);
							// Each count property is paired with its own product-code key in the
							// inner dictionary.
							obj.LicenseCountFeatureAssigned = CheckBranchLicenseCount(dict, 0x30000, obj.LicenseCountFeatureAssigned, ref changed);
							obj.LicenseCountVoicemailAssigned = CheckBranchLicenseCount(dict, 27, obj.LicenseCountVoicemailAssigned, ref changed);
							obj.LicenseCountFaxAssigned = CheckBranchLicenseCount(dict, 26, obj.LicenseCountFaxAssigned, ref changed);
							if (changed)
							{
								manContainer.ContainerSave(obj);
							}
						}
						catch (Exception e)
						{
							UserLogServices.LOG_WARNING("UserManager.UpdateLicenseCountAssigned", "ids_EmptyResource", "Licence error. Cannot save branch " + gBranch.ToString() + " in database. Exception: " + e.Message);
						}
					}
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.UpdateLicenseCountAssigned", "End");
		}


		/// <exclude/>
		public void UpdateLicenseCountConfigured(Dictionary<ATGuid, Dictionary<int, int>> aConfig)
		{
			if (aConfig == null) throw new ArgumentNullException("aConfig");
			UserLogServices.LOG_DEBUG("UserManager.UpdateLicenseCountConfigured", "Begin");
			lock (MuxBranch)
			{
				var manContainer = GetContainerManager();
				foreach (var gBranch in aConfig.Keys)
				{
					Dictionary<int, int> dict = null;
					if (aConfig.TryGetValue(gBranch, out dict) && dict != null)
					{
						try
						{
							ATBranch obj = manContainer.ContainerGet(gBranch) as ATBranch;
							if (obj == null)
							{
								var str = ResX.Ids_ExceptionContainerNotFoundGuidObj(gBranch);
								throw new ATContainerExceptionContainerNotFound(str);
							}
							bool changed = false;
							// Same flow as UpdateLicenseCountAssigned, but it writes the
							// configured counts instead of the assigned ones.
							obj.LicenseCountFoundation = CheckBranchLicenseCount(dict, 0, obj.LicenseCountFoundation, ref changed);
							obj.LicenseCountFeature = CheckBranchLicenseCount(dict, 0x30000, obj.LicenseCountFeature, ref changed);
							obj.LicenseCountVoicemail = CheckBranchLicenseCount(dict, 27, obj.LicenseCountVoicemail, ref changed);
							obj.LicenseCountFax = CheckBranchLicenseCount(dict, 26, obj.LicenseCountFax, ref changed);
							if (changed)
							{
								manContainer.ContainerSave(obj);
							}
						}
						catch (Exception e)
						{
							UserLogServices.LOG_WARNING("UserManager.UpdateLicenseCountConfigured", "ids_EmptyResource", "Licence error. Cannot save branch " + gBranch.ToString() + " in database. Exception: " + e.Message);
						}
					}
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.UpdateLicenseCountConfigured", "End");
		}
		#endregion

		#region "Irregular"

		/// <exclude/>
		public Tuple<IEnumerable<ATFeature>, IEnumerable<ATFeature>> FunctionsToDefinedFeatures(IEnumerable<string> a_functions)
		{
			// Thin public wrapper around the private implementation.
			return PrivFunctionsToDefinedFeatures(a_functions);
		}

		/// <exclude/>
		public List<ATFeature> FunctionsToFeatures(IEnumerable<string> a_functions, ATConfigGroup a_configGroup)
		{
			// Thin public wrapper around the private implementation.
			return PrivFunctionsToFeatures(a_functions, a_configGroup);
		}


		/// <summary>
		/// This event will be raised after import client templates.
		/// </summary>
		public event EventHandler<ATOnTemplateChangedEventArgs> OnTemplateChanged = null;

		/// <summary>
		/// This event will be raised after the ATUserStore has changed.
		/// </summary>
		public event EventHandler<ATOnUserTemplateChangedEventArgs> OnUserTemplateChanged = null;

		/// <summary>
		/// This event will be raised after user masterdata has changed.
		/// </summary>
		public event EventHandler<ATOnUserMasterdataChangedEventArgs> OnUserMasterdataChanged = null;

		#endregion

	} // UMMain
} // Atlas.User
