/*
 * Resolves "branch/config group" path expressions into config group GUIDs and, when a config group
 * template changes, works out which config groups are affected and notifies listeners.
 * ConfigGroupGetFromPath walks the branch list and the container manager's config groups. It
 * accepts exact names, a trailing '*' as a prefix wildcard, and '*' for everything, and it logs
 * every error and returns an empty list rather than throwing. FireOnTemplateChangedForBranch and
 * ConfigGroupTemplateChanged collect the affected GUIDs while holding MuxBranch, then raise
 * OnTemplateChanged on a pool thread after the lock is released. For Client and Telephony changes,
 * ConfigGroupTemplateChanged also triggers licence handling, a workstation cache clear and a
 * delayed client-config section notification; for ContactList changes it refreshes the security
 * caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Principal;
using System.DirectoryServices;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Api;
using CALBEREL.Atlas.Bootstrap;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Counter;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.TeamDesk;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.Telephony;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.UserPresence;
using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.UI.Export;
using CALBEREL.ExportDE.Telephony;
using CALBEREL.Atlas.Cache;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.CallCenterAccessRights;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.HealthManagement;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.User {
	/// <summary>
	/// implementation des UserManagers
	/// </summary>
	public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager,
		IATBranchRelationshipManager, IATUserPhotoManager,
		IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager,
		IATCallCenterUserManager, IATNetAuthentication, IATSecUserManager, IATGeneralSettings, IATHealthClient {

		#region Methods 2019-01-28

		/// <summary>
		/// ConfigGroupGetFromPath
		/// 
		/// </summary>
		/// <param name="aPath"></param>
		/// <returns></returns>
		public List<ATGuid> ConfigGroupGetFromPath(string aPath) {
			try {
				// A blank path is rejected here, but the catch below swallows the exception, so
				// the caller only sees an empty list.
				if (string.IsNullOrWhiteSpace(aPath)) { throw new ArgumentNullException("aPath"); }
				// An exact branch-name match is tried before any parsing, so a branch whose whole
				// name equals the path is found even if that name contains '/' or '*'. Such a
				// match returns only the branch's default config group, not its children.
				List<ATBranch> branches = BranchQueryAll(false, false, true);
				foreach (ATBranch branch in branches) {
					if (branch.Name == aPath) {
						return new List<ATGuid> { branch.GuidConfigGroupDefault };
					}
				}
				var mgr = GetContainerManager();
				if (aPath == "*" || aPath == "*/*") {
					var cgS = new List<ATGuid>();
					foreach (var branch in branches) {
						cgS.Add(branch.GuidConfigGroupDefault);
						cgS.AddRange(mgr.ConfigGroupGetGuidsAll(branch.GuidConfigGroupDefault));
					}
					return cgS;
				}
				// Every other path must split into exactly two parts, branch and group; "a" or
				// "a/b/c" fails the check below and ends in an empty result.
				var s = aPath.Split('/');
				if (s.Length != 2) { throw new FormatException("Invalid format."); }
				// An empty branch part, as in "/Team", is reported as a missing branch.
				if (string.IsNullOrWhiteSpace(s[0])) { throw new Exception("Branch '" + s[0] + "' not found."); }
				foreach (var branch in branches) {
					if (branch.Name == s[0]) {
						// Branch gefunden
						if (string.IsNullOrWhiteSpace(s[1])) {
							return new List<ATGuid> { branch.GuidConfigGroupDefault };
						} else {
							var lstConfigGroups = new List<ATGuid>();
							if (s[1] == "*") {
								lstConfigGroups.Add(branch.GuidConfigGroupDefault);
								lstConfigGroups.AddRange(mgr.ConfigGroupGetGuidsAll(branch.GuidConfigGroupDefault));
								return lstConfigGroups;
							}
							// Exact group names are tried first, and the first group with that
							// name is returned on its own.
							List<ATConfigGroup> cgS = mgr.ConfigGroupGetAll(branch.GuidConfigGroupDefault);
							foreach (var cg in cgS) {
								// Config Group gefunden
								if (cg.Name == s[1]) { return new List<ATGuid> { cg.ObjectGuid }; }
							}
							// Config Group nicht gefunden
							if (!s[1].EndsWith("*")) { throw new Exception("Config group '" + s[1] + "' not found."); }
							// alle die passen
							lstConfigGroups.Clear();
							// Prefix match: for "Sales/Team*" every trailing '*' is trimmed, so
							// "TeamA" and "TeamB" both match. A bare "*" never reaches this point
							// because it was handled above.
							foreach (var cg in cgS) {
								if (cg.Name.StartsWith(s[1].TrimEnd('*'))) { lstConfigGroups.Add(cg.ObjectGuid); }
							}
							if (lstConfigGroups.Count > 0) { return lstConfigGroups; }
							throw new Exception("Config group starts with '" + s[1] + "' not found.");
						}
					}
				}
				// This point is reached only when no branch name equals the first part; without a
				// trailing '*' that is an error.
				if (!s[0].EndsWith("*")) { throw new Exception("Branch '" + s[0] + "' not found."); }
				var lstBranchConfigGroups = new List<ATGuid>();
				foreach (var branch in branches) {
					if (branch.Name.StartsWith(s[0].TrimEnd('*'))) {
						lstBranchConfigGroups.AddRange(ConfigGroupGetFromPath(branch.Name + "/" + s[1]));
					}
				}
				if (lstBranchConfigGroups.Count > 0) { return lstBranchConfigGroups; }
				throw new Exception("Branch start with '" + s[0] + "' not found.");
			} catch (Exception e) {
				// Format and not-found errors thrown above end here as well, logged only at debug
				// level.
				UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetFromPath", "Exception: {0}", e.Message);
			}
			return new List<ATGuid>();
		}

		#endregion Methods 2019-01-28

		#region Methods

		#region ConfigGroupTemplateChanged then, when a template is saved

		/// <summary>
		/// FireOnTemplateChangedForBranch
		/// </summary>
		/// <param name="a_branch"></param>
		/// <param name="a_removedFunctions"></param>
		void FireOnTemplateChangedForBranch(ATBranch a_branch, List<string> a_removedFunctions) {
			// The argument checks run before the try block, so these ArgumentNullExceptions reach
			// the caller.
			if (a_branch == null) { throw new ArgumentNullException("a_branch"); }
			if (a_removedFunctions == null) { throw new ArgumentNullException("a_removedFunctions"); }
			// With no removed functions there is nothing to announce.
			if (!a_removedFunctions.Any()) { return; }

			try {
				#region Init

				var lstChangedConfigGroups = new List<ATGuid>();

				// The cache lookup and the child listing run under MuxBranch, the same lock the
				// update and rename methods hold while they change groups.
				lock (MuxBranch) {
					ATConfigGroup template = GetConfigGroupFromCacheNoLock(a_branch.GuidConfigGroupDefault, true);
					// If the branch's default config group is not in the cache, no event is
					// raised.
					if (template == null) { return; }
					lstChangedConfigGroups.Add(a_branch.GuidConfigGroupDefault);
					var mng = GetContainerManager();
					var lstCG = mng.ConfigGroupGetAll(a_branch.GuidConfigGroupDefault);
					// The list holds the default group first, then every child config group the
					// container manager returns for it.
					lstChangedConfigGroups.AddRange(lstCG.Select(cg => cg.ObjectGuid));
				}
				if (lstChangedConfigGroups.Count > 0) {
					// One event is raised per removed function. Each event carries the same group
					// list, an empty template GUID and null changed values.
					var changedTemplateGuid = ATGuid.Empty;
					foreach (var changedFunc in a_removedFunctions) {
						var onTemplateChangedEventArgs = new ATOnTemplateChangedEventArgs(a_branch.ObjectGuid, lstChangedConfigGroups,
							changedTemplateGuid, changedFunc, null);
						try {
							// The handlers run on a pool thread. The surrounding catch sees only
							// failures in starting the task, not exceptions thrown by the
							// handlers.
							Task.Run(() => ATCSServices.SaveInvoke<ATOnTemplateChangedEventArgs>(OnTemplateChanged, this, () => {
								return onTemplateChangedEventArgs;
							}, true));
						} catch (Exception e) {
							UserLogServices.LOG_DEBUG("UserManager.FireOnTemplateChangedForBranch",
								"OnTemplateChanged.SaveInvoke Exception: {0}", e.Message);
						}
					}
				}
				#endregion Init
			} catch (Exception e) {
				// Any failure is logged at debug level only, and the caller gets no error.
				UserLogServices.LOG_DEBUG("UserManager.FireOnTemplateChangedForBranch", "End. Exception: {0}", e.Message);
			}
		} // end FireOnTemplateChangedForBranch

		/// <summary>
		/// ConfigGroupTemplateChanged
		/// </summary>
		/// <param name="aChangedTemplateGuid">GUID des Config-Group Templates, bei dem eine Funktion geändert wurde
		/// = GUID of config group template. At least one function has been changed.</param>
		/// <param name="aChangedFunction">The changed function.</param>
		/// <param name="aChangedValues">The changed values.</param>
		public void ConfigGroupTemplateChanged(ATGuid aChangedTemplateGuid, string aChangedFunction, List<Tuple<string, string, string>> aChangedValues) {
			UserLogServices.LOG_DEBUG("UserManager.ConfigGroupTemplateChanged", "Begin. Template {0} / {1}", aChangedTemplateGuid, aChangedFunction);
			// An empty template GUID or an empty function name makes the call a no-op after the
			// begin log line.
			if (aChangedTemplateGuid.IsEmptyGuid || string.IsNullOrEmpty(aChangedFunction)) { return; }
			try {
				ATOnTemplateChangedEventArgs onTemplateChangedEventArgs = null;

				var lstChangedConfigGroups_UploadRefresh = new HashSet<ATGuid>();

				lock (MuxBranch) {
					// Maps the changed template back to the config group that owns it; if no group
					// owns it, nothing happens.
					var objConfigGroup = ConfigGroupQueryByTemplate(aChangedTemplateGuid);
					if (objConfigGroup == null) { return; }

					// A "default" group's parent is a branch, and groups listed beneath it can
					// inherit its templates. Any other type affects only itself.
					if (objConfigGroup.Type == "default") {
						#region Default Config Group for Branch

						ATBranch branch = BranchQuery(objConfigGroup.ParentObjectGuid, false);
						// branchFuncs holds the functions that are both allowed by the branch and
						// enabled on the default group.
						var branchFuncs = branch.Functions.Intersect(objConfigGroup.Functions).ToList();

						var lstChangedConfigGroups = new List<ATGuid>();
						if (!aChangedTemplateGuid.IsEmptyGuid) {
							// The template GUID was checked non-empty on entry, so the default
							// group always leads the affected list.
							lstChangedConfigGroups.Add(branch.GuidConfigGroupDefault);
						}

						CCServerSectionType licenceFunctionsChanged = CCServerSectionType.None;

						// Only Client and Telephony count as licence-relevant. For those, General
						// and Units are flagged as well, so Telephony becomes
						// Telephony|General|Units.
						if (aChangedFunction == nameof(ATUserManagementFunction.Client)) {
							licenceFunctionsChanged = CCServerSectionType.Client;
						} else if (aChangedFunction == nameof(ATUserManagementFunction.Telephony)) {
							licenceFunctionsChanged = CCServerSectionType.Telephony;
						}

						if (licenceFunctionsChanged != CCServerSectionType.None) {
							licenceFunctionsChanged |= CCServerSectionType.General | CCServerSectionType.Units;
						}

						IATContainerManager cnt = GetContainerManager();
						var lstCG = cnt.ConfigGroupGetAll(branch.GuidConfigGroupDefault);
						foreach (var cg in lstCG) {
							// A child group counts as changed only when the function reaches it by
							// inheritance: it is in the inherited template functions but not in
							// the group's individual functions. A child that sets the function
							// itself is skipped.
							var usedCG = GetConfigGroupFromCacheNoLock(cg.ObjectGuid, true);
							var configGroupFuncs = GetWorkstationTemplateFunctionsInherited(usedCG, "UserManager.ConfigGroupUpdate").Except(usedCG.FunctionsIndividual).ToList();
							if (!string.IsNullOrEmpty(aChangedFunction) && configGroupFuncs.Contains(aChangedFunction)) {
								lstChangedConfigGroups.Add(usedCG.ObjectGuid);
							}
						}
						if (lstChangedConfigGroups.Count > 0) {
							var branchTemplateGuid = aChangedTemplateGuid;
							// If the branch or the default group does not enable the function,
							// listeners get an empty template GUID instead of the changed one.
							if (!branchFuncs.Contains(aChangedFunction)) {
								branchTemplateGuid = ATGuid.Empty;
							}
							onTemplateChangedEventArgs = new ATOnTemplateChangedEventArgs(branch.ObjectGuid, lstChangedConfigGroups, branchTemplateGuid, aChangedFunction, aChangedValues);
						}

						// Kept for the ContactList cache refresh, which runs after the lock is
						// released.
						lstChangedConfigGroups_UploadRefresh = new HashSet<ATGuid>(lstChangedConfigGroups);

						if (licenceFunctionsChanged != CCServerSectionType.None) {
							UserLogServices.LOG_DEBUG("UserManager.ConfigGroupTemplateChanged", "Licence functions changed for default config group.");
							try {
								// A licence failure is logged as a warning and does not stop the
								// cache clear or the section notification.
								License.OnBranchFunctionsChanged(this, branch);
							} catch (Exception e) {
								UserLogServices.LOG_WARNING("UserManager.ConfigGroupTemplateChanged", "ids_EmptyResource", "Licence function error. Branch: " + branch.ObjectGuid + ", " + branch.Name + ". Exception: " + e.Message);
							}
							UserLogServices.LOG_DEBUG("UserManager.ConfigGroupTemplateChanged", "FireOnSectionChangedBranch for sections '{0}'", licenceFunctionsChanged);
							ATWorkstationManager.Instance.ClearCache();
							try {
								var ccManager = GetClientConfigSrvManager();
								if (ccManager != null) {
									// The branch section notification runs five seconds later as a
									// continuation, outside the lock, and may run after this
									// method has returned.
									Task.Delay(5000).ContinueWith(t => { ccManager.FireOnSectionChangedBranch(this, aChangedFunction, branch.ObjectGuid, licenceFunctionsChanged, true); });
								}
							} catch (Exception e) {
								UserLogServices.LOG_DEBUG("UserManager.ConfigGroupTemplateChanged(1)", "FireOnSectionChangedBranch Exception: {0}", e.Message);
							}
						}
						#endregion
					} else {
						#region The other Config Groups

						// For a non-default group, the changed template GUID is passed on only if
						// the group itself has the function enabled.
						var groupTemplateGuid = aChangedTemplateGuid;
						if (!objConfigGroup.Functions.Contains(aChangedFunction)) {
							groupTemplateGuid = ATGuid.Empty;
						}

						onTemplateChangedEventArgs = new ATOnTemplateChangedEventArgs(objConfigGroup.GuidBranch, objConfigGroup.ObjectGuid,
							groupTemplateGuid, aChangedFunction, aChangedValues);

						lstChangedConfigGroups_UploadRefresh = new HashSet<ATGuid>();
						// Only this group's users need their security caches refreshed.
						lstChangedConfigGroups_UploadRefresh.Add(objConfigGroup.ObjectGuid);

						CCServerSectionType licenceFunctionsChanged = CCServerSectionType.None;

						if (aChangedFunction == nameof(ATUserManagementFunction.Client)) {
							licenceFunctionsChanged = CCServerSectionType.Client;
						} else if (aChangedFunction == nameof(ATUserManagementFunction.Telephony)) {
							licenceFunctionsChanged = CCServerSectionType.Telephony;
						}

						if (licenceFunctionsChanged != CCServerSectionType.None) {
							licenceFunctionsChanged |= CCServerSectionType.General | CCServerSectionType.Units;
						}

						if (licenceFunctionsChanged != CCServerSectionType.None) {
							UserLogServices.LOG_DEBUG("UserManager.ConfigGroupTemplateChanged", "Licence functions changed for inherited config group '{0}'", objConfigGroup.Name);
							try {
								// Passes the group's current function list for licence handling.
								License.OnConfigGroupFunctionsChanged(this, objConfigGroup, objConfigGroup.Functions);
							} catch (Exception e) {
								UserLogServices.LOG_WARNING("UserManager.ConfigGroupTemplateChanged", "ids_EmptyResource", "Licence function error. Config group: " + objConfigGroup.ObjectGuid + ", " + objConfigGroup.Name + ". Exception: " + e.Message);
							}
							UserLogServices.LOG_DEBUG("UserManager.ConfigGroupTemplateChanged", "FireOnSectionChangedBranch for sections '{0}'", licenceFunctionsChanged);
							ATWorkstationManager.Instance.ClearCache();
							try {
								var ccManager = GetClientConfigSrvManager();
								if (ccManager != null) {
									// The same delayed notification as in the default case, but
									// scoped to this one config group.
									Task.Delay(5000).ContinueWith(t => { ccManager.FireOnSectionChangedConfigGroup(this, aChangedFunction, objConfigGroup.GuidBranch, new List<ATGuid> { objConfigGroup.ObjectGuid }, licenceFunctionsChanged, true); });
								}
							} catch (Exception e) {
								UserLogServices.LOG_DEBUG("UserManager.ConfigGroupTemplateChanged(2)", "FireOnSectionChangedConfigGroup Exception: {0}", e.Message);
							}
						}

						#endregion
					}
				} // end lock

				#region Fire OnTemplateChanged Event
				// The event is raised outside MuxBranch, on a pool thread. The catch only covers
				// scheduling the task.
				if (onTemplateChangedEventArgs != null) {
					try {
						Task.Run(() => {
							return ATCSServices.SaveInvoke<ATOnTemplateChangedEventArgs>(OnTemplateChanged, this, () => {
								return onTemplateChangedEventArgs;
							}, true);
						});
					} catch (Exception e) {
						UserLogServices.LOG_DEBUG("UserManager.ConfigGroupTemplateChanged",
							"OnTemplateChanged.SaveInvoke Exception: {0}", e.Message);
					}
				}
				#endregion Fire OnTemplateChanged Event
				// Only ContactList changes drop the affected users from the token cache and clear
				// the role user cache.
				if (aChangedFunction == nameof(ATUserManagementFunction.ContactList)) {
					UpdateSecurityCachesAfterConfigGroupChanged(lstChangedConfigGroups_UploadRefresh.ToList());
				}
			} catch (Exception e) {
				// Errors are logged at debug level only and are not rethrown.
				UserLogServices.LOG_DEBUG("UserManager.ConfigGroupTemplateChanged", "End. Template {0} / {1}. Exception: {2}", aChangedTemplateGuid, aChangedFunction, e.Message);
			}
		} // end ConfigGroupTemplateChanged
		#endregion ConfigGroupTemplateChanged

		#endregion Methods
	} // end UMMain
} // end CALBEREL.Atlas.User
