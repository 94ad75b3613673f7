/*
 * Updates, renames and deletes config groups and keeps derived state in step: workstation template
 * function lists, security group names, licences, client-config sections and security caches.
 * ConfigGroupUpdate saves the incoming group and then recomputes function lists, either for a
 * branch's default group and every group beneath it, or for a single child group and its template
 * collector list. In every method here, MuxBranch is taken first and MuxDBWrite inside it. Licence
 * and client-config notifications follow, the latter after five seconds, and OnTemplateChanged is
 * raised on a pool thread once the locks are released. Renames pass CheckUniqueGroupName before
 * saving, and deletion removes security groups, templates and containers step by step, logging
 * each failure and carrying on.
 */
using System.Linq;

namespace CALBEREL.Atlas.User {
    public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager, IATBranchRelationshipManager, IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager, IATCallCenterUserManager, CALBEREL.Atlas.Security.IATNetAuthentication, CALBEREL.Atlas.Security.IATSecUserManager, IATGeneralSettings, CALBEREL.Atlas.HealthManagement.IATHealthClient {
        public void ConfigGroupUpdate(CALBEREL.Atlas.Container.ATConfigGroup aObject, CALBEREL.Atlas.ATGuid aChangedTemplateGuid, string aChangedFunction, System.Collections.Generic.List<System.Tuple<string, string, string>> aChangedValues)
        {
            // The null check runs before the try block, so the caller gets a plain
            // ArgumentNullException, not the ATException wrapper used below.
            if ((object)aObject == null)
            {
                throw new System.ArgumentNullException("aObject");
            }

            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "Begin. Config group '{0}' template {1} / {2}", aObject.ObjectGuid, aChangedTemplateGuid, aChangedFunction);
            try
            {
                ATOnTemplateChangedEventArgs onTemplateChangedEventArgs = null;
                System.Collections.Generic.HashSet<CALBEREL.Atlas.ATGuid> changedConfigGroupGuids = new System.Collections.Generic.HashSet<CALBEREL.Atlas.ATGuid>();

                lock (MuxBranch)
                {
                    CALBEREL.Atlas.Container.IATContainerManager containerManager = GetContainerManager();

                    // The stored group is read before saving, so its name can be compared with the
                    // incoming one.
                    CALBEREL.Atlas.Container.ATConfigGroup objConfigGroup = containerManager.ContainerGet(aObject.ObjectGuid) as CALBEREL.Atlas.Container.ATConfigGroup;
                    if ((object)objConfigGroup == null)
                    {
                        CALBEREL.Atlas.Resource.ATResourceString aReason = ResX.Ids_ExceptionContainerNotFoundGuidObj(aObject.ObjectGuid);
                        // The outer catch wraps this exception in ATException with the generic
                        // update message.
                        throw new CALBEREL.Atlas.Container.ATContainerExceptionContainerNotFound(aReason);
                    }

                    changedConfigGroupGuids.Add(objConfigGroup.ObjectGuid);
                    bool nameChanged = aObject.Name != objConfigGroup.Name;
                    // The check runs even when the name is unchanged. Siblings with the group's
                    // own GUID are skipped, so an unchanged name fails only if it equals a
                    // sibling's name or, for a non-default group, the parent group's name.
                    CheckUniqueGroupName(objConfigGroup, aObject.Name, containerManager);

                    lock (MuxDBWrite)
                    {
                        containerManager.ContainerSave(aObject);
                        // From here on, objConfigGroup is the group read back from the cache after
                        // the save, not the copy read above.
                        objConfigGroup = GetConfigGroupFromCacheNoLock(aObject.ObjectGuid, true);

                        if (objConfigGroup.Type == "default")
                        {
                            // Set differences between the cached functions and the requested ones.
                            // For example, {Client, Telephony} against {Client, Voicemail} gives
                            // removed {Telephony} and added {Voicemail}.
                            System.Collections.Generic.List<string> removedFunctions = objConfigGroup.Functions.Except(aObject.Functions).ToList();
                            System.Collections.Generic.List<string> addedFunctions = aObject.Functions.Except(objConfigGroup.Functions).ToList();
                            CALBEREL.Atlas.Container.ATBranch branch = BranchQuery(objConfigGroup.ParentObjectGuid, false);
                            // The new function list is limited to what the branch allows.
                            System.Collections.Generic.List<string> functions = branch.Functions.Intersect(aObject.Functions).ToList();

                            // Announcement follows Voicemail: without Voicemail it is removed,
                            // with Voicemail it is added if missing.
                            if (!functions.Contains("Voicemail"))
                            {
                                functions.Remove("Announcement");
                            }
                            else if (!functions.Contains("Announcement"))
                            {
                                functions.Add("Announcement");
                            }

                            // The result decides below whether General and Units are added to the
                            // sections that FunctionToServerSections derives from the changed
                            // function.
                            bool licencedFunctionsChanged = ConfigGroupLicencedFunctionsChanged(objConfigGroup.Functions, functions);
                            CALBEREL.Atlas.ClientConfig.CCServerSectionType changedServerSections = FunctionToServerSections(aChangedFunction);

                            if (licencedFunctionsChanged)
                            {
                                changedServerSections |= CALBEREL.Atlas.ClientConfig.CCServerSectionType.General | CALBEREL.Atlas.ClientConfig.CCServerSectionType.Units;
                            }

                            // The default group is given no separate inherited list, so null is
                            // passed.
                            UpdateWorkstationTemplateFunctions(objConfigGroup, functions, null, "UserManager.ConfigGroupUpdate");
                            
                            if (nameChanged)
                            {
                                UpdateSecurityGroupName(objConfigGroup, branch.Name);
                            }

                            System.Collections.Generic.List<CALBEREL.Atlas.ATGuid> changedGroupGuids = new System.Collections.Generic.List<CALBEREL.Atlas.ATGuid>();
                            // When a template changed, the default group heads the list of groups
                            // named in the event.
                            if (!aChangedTemplateGuid.IsEmptyGuid)
                            {
                                changedGroupGuids.Add(branch.GuidConfigGroupDefault);
                            }

                            System.Collections.Generic.List<CALBEREL.Atlas.Container.ATConfigGroup> configGroups = containerManager.ConfigGroupGetAll(branch.GuidConfigGroupDefault);
                            foreach (CALBEREL.Atlas.Container.ATConfigGroup configGroup in configGroups)
                            {
                                CALBEREL.Atlas.Container.ATConfigGroup cachedConfigGroup = GetConfigGroupFromCacheNoLock(configGroup.ObjectGuid, true);
                                // Functions the child takes from above, excluding those it sets
                                // individually.
                                System.Collections.Generic.List<string> inheritedFunctions = GetWorkstationTemplateFunctionsInherited(cachedConfigGroup, "UserManager.ConfigGroupUpdate").Except(cachedConfigGroup.FunctionsIndividual).ToList();

                                // A child is named in the event only if it inherits the changed
                                // function.
                                if (!string.IsNullOrEmpty(aChangedFunction) && inheritedFunctions.Contains(aChangedFunction))
                                {
                                    changedGroupGuids.Add(cachedConfigGroup.ObjectGuid);
                                }

                                // Each child's new list is its current functions, plus the
                                // inherited ones newly added to the default group, limited to what
                                // the branch allows, minus the inherited ones removed. Example:
                                // child {Client} inherits {Telephony, Voicemail}, the default
                                // group adds Telephony and removes Voicemail, and the branch
                                // allows all of these; the result is {Client, Telephony}, and
                                // Announcement is then dropped.
                                System.Collections.Generic.List<string> removedInherited = removedFunctions.Intersect(inheritedFunctions).ToList();
                                System.Collections.Generic.List<string> addedInherited = addedFunctions.Intersect(inheritedFunctions).ToList();
                                functions = cachedConfigGroup.Functions.Union(addedInherited).ToList();
                                functions = branch.Functions.Intersect(functions).ToList();
                                functions = functions.Except(removedInherited).ToList();

                                // Applies the same Announcement rule to each child as to the
                                // default group.
                                if (!functions.Contains("Voicemail"))
                                {
                                    functions.Remove("Announcement");
                                }
                                else if (!functions.Contains("Announcement"))
                                {
                                    functions.Add("Announcement");
                                }

                                UpdateWorkstationTemplateFunctions(cachedConfigGroup, functions, null, "UserManager.ConfigGroupUpdate");
                            }

                            if (licencedFunctionsChanged)
                            {
                                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "Licence functions changed for default config group.");
                                try
                                {
                                    // Licence errors are logged as warnings and do not stop the
                                    // remaining steps.
                                    License.OnBranchFunctionsChanged(this, branch);
                                }
                                catch (System.Exception ex)
                                {
                                    UserLogServices.LOG_WARNING("UserManager.ConfigGroupUpdate", "ids_EmptyResource", "Licence function error. Branch: " + branch.ObjectGuid.ToString() + ", " + branch.Name + ". Exception: " + ex.Message);
                                }
                            }

                            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "Changed sections '{0}' for default config group.", changedServerSections);
                            
                            // Non-zero when the changed function maps to a section or when
                            // licensed functions changed.
                            if (changedServerSections != 0)
                            {
                                // The workstation cache is cleared before the delayed section
                                // notification is scheduled.
                                ATWorkstationManager.Instance.ClearCache();

                                try
                                {
                                    CALBEREL.Atlas.ClientConfig.IATClientConfigSrvManager clientConfigSrvManager = GetClientConfigSrvManager();

                                    if ((object)clientConfigSrvManager != null)
                                    {
                                        // clientConfigSrvManager is only tested for null; the
                                        // notification itself goes through
                                        // ClientConfigUpdaterChange. It runs five seconds later,
                                        // so its errors are caught inside the continuation,
                                        // because the outer catch only covers scheduling.
                                        System.Threading.Tasks.Task.Delay(5000).ContinueWith(
                                            delegate
                                            {
                                                try
                                                {
                                                    ClientConfigUpdaterChange.FireOnSectionChangedBranch(branch.ObjectGuid, changedServerSections);
                                                }
                                                catch (System.Exception ex2)
                                                {
                                                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "OnSectionChanged Exception: {0}", ex2.Message);
                                                }
                                            });
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate(1)", "FireOnSectionChangedBranch Exception: {0}", (object)ex.Message);
                                }
                            }

                            // An event needs a template GUID, a function name and at least one
                            // affected group.
                            if (!aChangedTemplateGuid.IsEmptyGuid && !string.IsNullOrEmpty(aChangedFunction) && changedGroupGuids.Count > 0)
                            {
                                CALBEREL.Atlas.ATGuid templateGuid = aChangedTemplateGuid;

                                // Uses the branch-allowed subset of the requested functions,
                                // without the Announcement adjustment; if the function is not in
                                // it, listeners get an empty template GUID.
                                if (!branch.Functions.Intersect(aObject.Functions).Contains(aChangedFunction))
                                {
                                    templateGuid = CALBEREL.Atlas.ATGuid.Empty;
                                }

                                onTemplateChangedEventArgs = new ATOnTemplateChangedEventArgs(branch.ObjectGuid, changedGroupGuids, templateGuid, aChangedFunction, aChangedValues);
                            }

                            // Kept for the ContactList security cache refresh after the locks are
                            // released.
                            changedConfigGroupGuids = new System.Collections.Generic.HashSet<CALBEREL.Atlas.ATGuid>(changedGroupGuids);
                        }
                        else
                        {
                            // Walks two levels up: to the parent config group, then to the branch
                            // that owns that parent.
                            CALBEREL.Atlas.Container.ATConfigGroup parentConfigGroup = GetConfigGroupFromCacheNoLock(objConfigGroup.ParentObjectGuid, true);
                            CALBEREL.Atlas.Container.ATBranch branch = BranchQuery(parentConfigGroup.ParentObjectGuid, false);
                            System.Collections.Generic.List<string> functions = branch.Functions.Intersect(aObject.Functions).ToList();
                            // Inherited functions are the requested ones that the group does not
                            // set individually.
                            System.Collections.Generic.List<string> inheritedFunctions = aObject.Functions.Except(aObject.FunctionsIndividual).ToList();

                            // Three cases: without Voicemail in either list, Announcement is
                            // dropped from both. With Voicemail only inherited, Announcement is
                            // added as inherited if it is absent. With Voicemail enabled and
                            // Announcement absent from both lists, Announcement is added here and
                            // to aObject's individual functions.
                            if (!functions.Contains("Voicemail"))
                            {
                                if (!inheritedFunctions.Contains("Voicemail"))
                                {
                                    functions.Remove("Announcement");
                                    inheritedFunctions.Remove("Announcement");
                                }
                                else if (!functions.Contains("Announcement") && !inheritedFunctions.Contains("Announcement"))
                                {
                                    inheritedFunctions.Add("Announcement");
                                }
                            }
                            else if (!functions.Contains("Announcement") && !inheritedFunctions.Contains("Announcement"))
                            {
                                functions.Add("Announcement");

                                if (!aObject.FunctionsIndividual.Contains("Announcement"))
                                {
                                    // This changes aObject after the save above, so the caller's
                                    // object now lists Announcement, and the template collector
                                    // list built below includes it.
                                    aObject.FunctionsIndividual.Add("Announcement");
                                }
                            }

                            bool licencedFunctionsChanged = ConfigGroupLicencedFunctionsChanged(objConfigGroup.Functions, functions);
                            CALBEREL.Atlas.ClientConfig.CCServerSectionType changedServerSections = FunctionToServerSections(aChangedFunction);

                            if (licencedFunctionsChanged)
                            {
                                changedServerSections |= CALBEREL.Atlas.ClientConfig.CCServerSectionType.General | CALBEREL.Atlas.ClientConfig.CCServerSectionType.Units;
                            }

                            // Child groups pass their inherited list as well, unlike the default
                            // group case.
                            UpdateWorkstationTemplateFunctions(objConfigGroup, functions, inheritedFunctions, "UserManager.ConfigGroupUpdate");
                            // The template collector list holds only the individual functions the
                            // branch allows.
                            System.Collections.Generic.List<string> templateCollectorFunctions = branch.Functions.Intersect(aObject.FunctionsIndividual).ToList();
                            UpdateTemplateCollectorList(objConfigGroup, templateCollectorFunctions, "UserManager.ConfigGroupUpdate");

                            if (licencedFunctionsChanged)
                            {
                                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "Licence functions changed for inherited config group '{0}'", (object)objConfigGroup.Name);
                                try
                                {
                                    // Passes the newly computed function list rather than the
                                    // stored one.
                                    License.OnConfigGroupFunctionsChanged(this, objConfigGroup, functions);
                                }
                                catch (System.Exception ex)
                                {
                                    UserLogServices.LOG_WARNING("UserManager.ConfigGroupUpdate", "ids_EmptyResource", "Licence function error. Config group: " + objConfigGroup.ObjectGuid.ToString() + ", " + objConfigGroup.Name + ". Exception: " + ex.Message);
                                }
                            }

                            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "Changed sections '{0}' for inherited config group '{1}'", changedServerSections, objConfigGroup.Name);

                            if (changedServerSections != 0)
                            {
                                ATWorkstationManager.Instance.ClearCache();

                                try
                                {
                                    CALBEREL.Atlas.ClientConfig.IATClientConfigSrvManager clientConfigSrvManager2 = GetClientConfigSrvManager();

                                    if ((object)clientConfigSrvManager2 != null)
                                    {
                                        System.Threading.Tasks.Task.Delay(5000).ContinueWith(
                                            delegate
                                            {
                                                CALBEREL.Atlas.ClientConfig.ATClientConfigSection aUpdatedSection = null;

                                                try
                                                {
                                                    // The section returned through the ref parameter is
                                                    // not used after the call.
                                                    ClientConfigUpdaterChange.FireOnSectionChangedConfigGroup(objConfigGroup.GuidBranch, objConfigGroup.ObjectGuid, changedServerSections, ref aUpdatedSection);
                                                }
                                                catch (System.Exception ex2)
                                                {
                                                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "OnSectionChanged Exception: {0}", ex2.Message);
                                                }
                                            });
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate(2)", "FireOnSectionChangedConfigGroup Exception: {0}", (object)ex.Message);
                                }
                            }

                            if (nameChanged)
                            {
                                UpdateSecurityGroupName(objConfigGroup, branch.Name);
                            }

                            // If ContactList is individual in aObject but not in the cached group,
                            // the group's own contact list is used; in the reverse case the parent
                            // group's contact list is used.
                            if (aObject.FunctionsIndividual.Contains("ContactList") && !objConfigGroup.FunctionsIndividual.Contains("ContactList"))
                            {
                                UpdateConfigGroupAfterContactListChanged(objConfigGroup, objConfigGroup.GuidContactList);
                            }
                            else if (!aObject.FunctionsIndividual.Contains("ContactList") && objConfigGroup.FunctionsIndividual.Contains("ContactList"))
                            {
                                UpdateConfigGroupAfterContactListChanged(objConfigGroup, parentConfigGroup.GuidContactList);
                            }

                            if (!aChangedTemplateGuid.IsEmptyGuid && !string.IsNullOrEmpty(aChangedFunction))
                            {
                                CALBEREL.Atlas.ATGuid templateGuid;
                                // Template GUID for the event: for an inherited function, the
                                // parent group's template for it; for an enabled function, the
                                // changed template; otherwise empty.
                                if (inheritedFunctions.Contains(aChangedFunction))
                                {
                                    templateGuid = GetTemplateGuidByFunction(parentConfigGroup, aChangedFunction);
                                }
                                else if (functions.Contains(aChangedFunction))
                                {
                                    templateGuid = aChangedTemplateGuid;
                                }
                                else
                                {
                                    templateGuid = CALBEREL.Atlas.ATGuid.Empty;
                                }

                                onTemplateChangedEventArgs = new ATOnTemplateChangedEventArgs(objConfigGroup.GuidBranch, objConfigGroup.ObjectGuid, templateGuid, aChangedFunction, aChangedValues);
                            }

                            changedConfigGroupGuids = new System.Collections.Generic.HashSet<CALBEREL.Atlas.ATGuid>();
                            // Only this group's users are refreshed for a ContactList change.
                            changedConfigGroupGuids.Add(objConfigGroup.ObjectGuid);
                        }
                    }
                }

                // Raised on a pool thread after both locks are released; the catch only sees
                // failures in starting the task.
                if ((object)onTemplateChangedEventArgs != null)
                {
                    try
                    {
                        System.Threading.Tasks.Task.Run(() =>
                        {
                            return ATCSServices.SaveInvoke(OnTemplateChanged, this, () => onTemplateChangedEventArgs, true);
                        });
                    }
                    catch (System.Exception ex)
                    {
                        UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "OnTemplateChanged.SaveInvoke Exception: {0}", ex.Message);
                    }
                }
                
                // Same test as nameof(ATUserManagementFunction.ContactList) in
                // ConfigGroupTemplateChanged, written as a literal here.
                if (aChangedFunction == "ContactList")
                {
                    UpdateSecurityCachesAfterConfigGroupChanged(changedConfigGroupGuids.ToList());
                }

                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "End '{0}'. Object '{1}'", aObject.ObjectGuid, aObject.Name);
            }
            catch (System.Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdate", "End. {0}. Exception: {1}", aObject.ObjectGuid, ex.Message);

                // A duplicate name is reported with the not-unique message; every other failure,
                // including a missing group, is reported with the generic update message.
                if (ex is CALBEREL.Atlas.Container.ATContainerExceptionContainerExists)
                {
                    throw new CALBEREL.Atlas.ATException(ResX.Ids_ExceptionConfigGroupNotUniqueObj(aObject.Name), ex);
                }

                throw new CALBEREL.Atlas.ATException(ResX.Ids_ExceptionConfigGroupUpdateObj, ex);
            }
        }

        public void ConfigGroupUpdateNameAndDescription(CALBEREL.Atlas.ATGuid a_guid, string a_name, string a_description)
        {
            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdateNameAndDescription", $"Begin. Config group {a_guid}\nName: {a_name}\nDescription: {a_description}");
            try
            {
                lock (MuxBranch)
                {
                    CALBEREL.Atlas.Container.IATContainerManager containerManager = GetContainerManager();
                    CALBEREL.Atlas.Container.ATConfigGroup objConfigGroup = containerManager.ContainerGet(a_guid) as CALBEREL.Atlas.Container.ATConfigGroup;

                    if ((object)objConfigGroup == null)
                    {
                        CALBEREL.Atlas.Resource.ATResourceString aReason = ResX.Ids_ExceptionContainerNotFoundGuidObj(a_guid);
                        throw new CALBEREL.Atlas.Container.ATContainerExceptionContainerNotFound(aReason);
                    }

                    // Uniqueness is checked only on an actual rename.
                    bool nameChanged = a_name != objConfigGroup.Name;
                    if (nameChanged)
                    {
                        CheckUniqueGroupName(objConfigGroup, a_name, containerManager);
                    }

                    lock (MuxDBWrite)
                    {
                        if (nameChanged)
                        {
                            objConfigGroup.Name = a_name;
                        }

                        // The description is written and the group saved even when only the name
                        // changed or nothing changed.
                        objConfigGroup.Description = a_description;
                        containerManager.ContainerSave(objConfigGroup);

                        if (nameChanged)
                        {
                            // The security group is renamed from the cached copy after the save.
                            // The branch is found directly for a default group, and through the
                            // parent group otherwise.
                            objConfigGroup = GetConfigGroupFromCacheNoLock(objConfigGroup.ObjectGuid, false);
                            CALBEREL.Atlas.Container.ATBranch branch;
                            if (objConfigGroup.Type == "default")
                            {
                                branch = BranchQuery(objConfigGroup.ParentObjectGuid, false);
                            }
                            else
                            {
                                CALBEREL.Atlas.Container.ATConfigGroup parentConfigGroup = GetConfigGroupFromCacheNoLock(objConfigGroup.ParentObjectGuid, false);
                                branch = BranchQuery(parentConfigGroup.ParentObjectGuid, false);
                            }

                            UpdateSecurityGroupName(objConfigGroup, branch.Name);
                        }
                    }
                }

                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdateNameAndDescription", $"End. Config group {a_guid}\nName: {a_name}\nDescription: {a_description}");
            }
            catch (System.Exception ex)
            {
                // Logs the full exception text, not only its message.
                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupUpdateNameAndDescription", $"End. Config group {a_guid}\nException: {ex}");

                if (ex is CALBEREL.Atlas.Container.ATContainerExceptionContainerExists)
                {
                    throw new CALBEREL.Atlas.ATException(ResX.Ids_ExceptionConfigGroupNotUniqueObj(a_name), ex);
                }

                throw new CALBEREL.Atlas.ATException(ResX.Ids_ExceptionConfigGroupUpdateObj, ex);
            }
        }
        /// <summary>
        /// Runs after the locks are released and never throws. A null list also ends in the catch,
        /// because Any throws on null.
        /// </summary>
        private void UpdateSecurityCachesAfterConfigGroupChanged(System.Collections.Generic.IReadOnlyList<CALBEREL.Atlas.ATGuid> aListConfigGroupGuids)
        {
            try
            {
                // No groups or no users means nothing to invalidate.
                if (!aListConfigGroupGuids.Any())
                {
                    return;
                }

                System.Collections.Generic.List<CALBEREL.Atlas.ATGuid> userGuids = UserGetByConfigGroup(aListConfigGroupGuids);
                if (userGuids.Count == 0)
                {
                    return;
                }

                // Tokens are removed synchronously; the role manager's user cache is then cleared
                // on a background task that is not awaited.
                Cfg.CollectAuth.RemoveFromTokenCache(userGuids);
                CALBEREL.Atlas.Role.IATRoleManager roleManager = GetRoleManager();

                if ((object)roleManager != null)
                {
                    System.Threading.Tasks.Task.Factory.StartNew(delegate
                    {
                        roleManager.FireOnEmptyUserCache(aParams: null);
                    });
                }
            }
            catch (System.Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.UpdateSecurityCachesAfterConfigGroupChanged", "OnEmptyCache Exception: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Throws ATContainerExceptionContainerExists when the new name clashes. The callers
        /// translate that exception into the not-unique message.
        /// </summary>
        private void CheckUniqueGroupName(CALBEREL.Atlas.Container.ATConfigGroup a_configGroup, string a_newName, CALBEREL.Atlas.Container.IATContainerManager a_manContainer)
        {
            if ((object)a_configGroup == null)
            {
                throw new System.ArgumentNullException("a_configGroup");
            }

            if (a_newName == null)
            {
                throw new System.ArgumentNullException("a_newName");
            }

            if ((object)a_manContainer == null)
            {
                throw new System.ArgumentNullException("a_manContainer");
            }

            // A non-default group may not take its parent config group's name.
            if (a_configGroup.Type != "default")
            {
                CALBEREL.Atlas.Container.ATConfigGroup configGroup = a_manContainer.ContainerGet(a_configGroup.ParentObjectGuid) as CALBEREL.Atlas.Container.ATConfigGroup;
                if ((object)configGroup == null)
                {
                    CALBEREL.Atlas.Resource.ATResourceString aReason = ResX.Ids_ExceptionContainerNotFoundGuidObj(a_configGroup.ParentObjectGuid);
                    throw new CALBEREL.Atlas.Container.ATContainerExceptionContainerNotFound(aReason);
                }

                if (configGroup.Name == a_newName)
                {
                    throw new CALBEREL.Atlas.Container.ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(configGroup.ObjectGuid.ToString()));
                }
            }

            // Names are compared against the groups listed beneath the default group (for a
            // default group) or beneath the parent (otherwise). The group itself is skipped, so
            // renaming "Team" to "Team" never clashes with itself.
            System.Collections.Generic.List<CALBEREL.Atlas.Container.ATConfigGroup> configGroups = a_manContainer.ConfigGroupGetAll((a_configGroup.Type == "default") ? a_configGroup.ObjectGuid : a_configGroup.ParentObjectGuid);
            foreach (CALBEREL.Atlas.Container.ATConfigGroup item in configGroups)
            {
                if (!(item.ObjectGuid == a_configGroup.ObjectGuid) && item.Name == a_newName)
                {
                    throw new CALBEREL.Atlas.Container.ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(item.ObjectGuid.ToString()));
                }
            }
        }
        public void ConfigGroupRename(CALBEREL.Atlas.ATGuid a_configGroupGuid, string a_newName)
        {
            // An empty name throws before the try block and is not wrapped in ATException.
            if (string.IsNullOrEmpty(a_newName))
            {
                throw new System.ArgumentNullException("a_newName");
            }

            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupRename", "Begin. Config group '{0}', name {1}", a_configGroupGuid, a_newName);
            try
            {
                lock (MuxBranch)
                {
                    CALBEREL.Atlas.Container.IATContainerManager containerManager = GetContainerManager();
                    CALBEREL.Atlas.Container.ATConfigGroup objConfigGroup = containerManager.ContainerGet(a_configGroupGuid) as CALBEREL.Atlas.Container.ATConfigGroup;

                    if ((object)objConfigGroup == null)
                    {
                        CALBEREL.Atlas.Resource.ATResourceString aReason = ResX.Ids_ExceptionContainerNotFoundGuidObj(a_configGroupGuid);
                        throw new CALBEREL.Atlas.Container.ATContainerExceptionContainerNotFound(aReason);
                    }

                    // An unchanged name returns without saving or checking uniqueness.
                    if (!(a_newName != objConfigGroup.Name))
                    {
                        return;
                    }

                    CheckUniqueGroupName(objConfigGroup, a_newName, containerManager);

                    lock (MuxDBWrite)
                    {
                        // The name is set on the loaded group only after the uniqueness check has
                        // passed.
                        objConfigGroup.Name = a_newName;
                        containerManager.ContainerSave(objConfigGroup);
                        if (objConfigGroup.Type == "default")
                        {
                            CALBEREL.Atlas.Container.ATBranch branch = BranchQuery(objConfigGroup.ParentObjectGuid, false);
                            UpdateSecurityGroupName(objConfigGroup, branch.Name);
                        }
                        else
                        {
                            // A non-default group's branch is reached through its parent config
                            // group.
                            CALBEREL.Atlas.Container.ATConfigGroup parentConfigGroup = GetConfigGroupFromCacheNoLock(objConfigGroup.ParentObjectGuid, true);
                            CALBEREL.Atlas.Container.ATBranch branch = BranchQuery(parentConfigGroup.ParentObjectGuid, false);
                            UpdateSecurityGroupName(objConfigGroup, branch.Name);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupRename", "End. {0}. Exception: {1}", a_configGroupGuid, ex.Message);

                if (ex is CALBEREL.Atlas.Container.ATContainerExceptionContainerExists)
                {
                    throw new CALBEREL.Atlas.ATException(ResX.Ids_ExceptionConfigGroupNotUniqueObj(a_newName), ex);
                }

                throw new CALBEREL.Atlas.ATException(ResX.Ids_ExceptionConfigGroupUpdateObj, ex);
            }
        }

        public void ConfigGroupDelete(CALBEREL.Atlas.ATGuid aGuid)
        {
            // The public entry always rebuilds the authentication maps afterwards.
            Priv_ConfigGroupDelete(aGuid, true);
        }
        private void Priv_ConfigGroupDelete(CALBEREL.Atlas.ATGuid aGuid, bool a_bUpdateAuthMap)
        {
            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupDelete", "Begin '{0}', update auth={1}", aGuid, a_bUpdateAuthMap);
            // The lock is taken outside the try block, so the ATException wrapper is thrown while
            // MuxBranch is still held and is released as the exception leaves the lock.
            lock (MuxBranch)
            {
                try
                {
                    CALBEREL.Atlas.Container.IATContainerManager containerManager = GetContainerManager();
                    CALBEREL.Atlas.Role.IATRoleManager roleManager = GetRoleManager();
                    CALBEREL.Atlas.Container.ATConfigGroup objConfigGroup = containerManager.ContainerGet(aGuid) as CALBEREL.Atlas.Container.ATConfigGroup;
                    if ((object)objConfigGroup == null)
                    {
                        CALBEREL.Atlas.Resource.ATResourceString aReason = ResX.Ids_ExceptionContainerNotFoundGuidObj(aGuid);
                        throw new CALBEREL.Atlas.Container.ATContainerExceptionContainerNotFound(aReason);
                    }

                    // Each teardown step has its own try block, so a failure is logged as a
                    // warning and the later steps still run; the order runs from membership to
                    // security group, templates, containers and finally the group container.
                    lock (MuxDBWrite)
                    {
                        try
                        {
                            // Map updates are suppressed here because the maps are rebuilt once at
                            // the end when a_bUpdateAuthMap is set.
                            GroupMemberRemoveGroup(objConfigGroup.GuidSecGroupBranchUsers, objConfigGroup.GuidSecGroupUsers, a_bUpdateAuthMap: false);
                        }
                        catch (System.Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ConfigGroupDelete", "ids_EmptyResource", "Cannot remove group 'Users' from branch-users group " + objConfigGroup.GuidSecGroupBranchUsers.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            Priv_GroupDelete(objConfigGroup.GuidSecGroupUsers, false);
                        }
                        catch (System.Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ConfigGroupDelete", "ids_EmptyResource", "Cannot delete security group 'Users' " + objConfigGroup.GuidSecGroupUsers.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            DeleteTemplatesFromConfigGroup(objConfigGroup, "UserManager.ConfigGroupDelete");
                        }
                        catch (System.Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ConfigGroupDelete", "ids_EmptyResource", "Cannot delete some templates. " + ex.Message);
                        }

                        try
                        {
                            containerManager.ContainerDelete(objConfigGroup.GuidTemplateContainer);
                        }
                        catch (System.Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ConfigGroupDelete", "ids_EmptyResource", "Cannot delete template container " + objConfigGroup.GuidTemplateContainer.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            // Resource containers are optional; an empty GUID means there is
                            // nothing to delete.
                            if (!objConfigGroup.GuidResContainer.IsEmptyGuid)
                            {
                                CfgGroupResourceContainer resourceContainer = new CfgGroupResourceContainer();
                                resourceContainer.Read(objConfigGroup.GuidResContainer);
                                resourceContainer.Delete();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ConfigGroupDelete", "ids_EmptyResource", "Cannot delete resource container " + objConfigGroup.GuidResContainer.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            if (!objConfigGroup.GuidResContainerVip.IsEmptyGuid)
                            {
                                CfgGroupResourceContainer vipResourceContainer = new CfgGroupResourceContainer();
                                vipResourceContainer.Read(objConfigGroup.GuidResContainerVip);
                                vipResourceContainer.Delete();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ConfigGroupDelete", "ids_EmptyResource", "Cannot delete vip resource container " + objConfigGroup.GuidResContainerVip.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            containerManager.ContainerDelete(objConfigGroup.ObjectGuid);
                        }
                        catch (System.Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ConfigGroupDelete", "ids_EmptyResource", "Cannot delete group container " + aGuid.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            if (a_bUpdateAuthMap)
                            {
                                // Rebuilds the authentication maps after the group and its
                                // security group are gone.
                                Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ConfigGroupDelete", "ids_EmptyResource", "Authentication error. Config group: " + aGuid.ToString() + ". Exception: " + ex.Message);
                        }
                    }

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupDelete", "End '{0}'", aGuid);
                }
                catch (System.Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupDelete", "End. {0}. Exception: {1}", aGuid, ex.Message);
                    // Only errors raised before the teardown steps reach here, such as a missing
                    // group; the steps themselves never propagate exceptions.
                    throw new CALBEREL.Atlas.ATException(ResX.Ids_ExceptionConfigGroupDeleteObj, ex);
                }
            }
        }

        public void RelationshipUserAddContact(CALBEREL.Atlas.ATGuid aUserGuid, ATUserRelationshipType aRelationship, CALBEREL.Atlas.ATUri aContact)
        {
            // Delegates entirely to Relationship.UserAddContact, passing this manager along.
            Relationship.UserAddContact(this, aUserGuid, aRelationship, aContact);
        }
    }
}
