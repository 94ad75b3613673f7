/*
 * Updates and deletes branches and reads configuration groups for the user manager, working
 * through the container manager, the template helpers and the license service. The public methods
 * serialise on MuxBranch, and the writing paths take MuxDBWrite only while already holding
 * MuxBranch, so within this code the lock order is MuxBranch then MuxDBWrite. A branch owns a
 * default configuration group, and other configuration groups hang below that default group.
 * Updates push removed functions and renamed security group names down this chain, and reads fill
 * the allowed, individual and default-group function lists by walking back up it. Most failures
 * are logged and rethrown as ATException, while follow-up notifications only log.
 */
namespace CALBEREL.Atlas.User
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using CALBEREL.Atlas.ClientConfig;
    using CALBEREL.Atlas.Container;
    using CALBEREL.Atlas.HealthManagement;
    using CALBEREL.Atlas.Resource;
    using CALBEREL.Atlas.Security;
    using CALBEREL.Atlas.Template;
    using CALBEREL.Atlas.User.Contact;
    using CALBEREL.Atlas.User.Export;

    /// <summary>
    /// Atlas User Manager.
    /// </summary>
    public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager, IATBranchRelationshipManager, IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager, IATCallCenterUserManager, CALBEREL.Atlas.Security.IATNetAuthentication, CALBEREL.Atlas.Security.IATSecUserManager, IATGeneralSettings, CALBEREL.Atlas.HealthManagement.IATHealthClient
    {
        #region public: branch

        /// <summary>
        /// Aktualisiert die Branch.
        /// Wirft ATException.
        /// </summary>
        /// <param name="aObject">Branch-Objekt.</param>
        public void BranchUpdate(ATBranch aObject)
        {
            // The null check comes before logging because the log call dereferences
            // aObject.ObjectGuid.
            if (null == aObject) {
                throw new ArgumentNullException(nameof(aObject));
            }

            UserLogServices.LOG_DEBUG("UserManager." + nameof(BranchUpdate), "Begin '{0}'", aObject.ObjectGuid);

            // The whole update, including the uniqueness check and the save, runs under MuxBranch,
            // so two concurrent updates cannot both pass the name check and then save clashing
            // names.
            lock (MuxBranch)
            {
                // Declared outside the try so the client notification after the database block can
                // read it. It is assigned on every path that reaches that notification.
                List<string> removedFunctions = null;

                try
                {
                    // Alte Branch laden
                    var containerManager = GetContainerManager();
                    // The stored branch is loaded before anything is saved. The old name, license
                    // counts, assigned counts and function list are all taken from this copy and
                    // compared against aObject.
                    var branch = containerManager.ContainerGet(aObject.ObjectGuid) as ATBranch;

                    if (null == branch)
                    {
                        throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(aObject.ObjectGuid));
                    }

                    // Prüfung begin

                    // Wenn der Name der Branch geändert wird, prüfen ob der neue Name schon existiert
                    var nameChanged = (aObject.Name != branch.Name);

                    // The check runs even when the name is unchanged, and it includes well-known
                    // branches. The branch being updated is skipped by its GUID. Example: if
                    // aObject is renamed to "Sales" and another branch with a different GUID is
                    // already called "Sales", ContainerExists is thrown, and the catch below turns
                    // it into the branch-not-unique ATException.
                    foreach (var otherBranch in this.BranchQueryAll(aUserCount: false, aFunctions: false, aIncludeWellKnown: true))
                    {
                        if ((otherBranch.ObjectGuid != aObject.ObjectGuid)
                            && (otherBranch.Name == aObject.Name))
                        {
                            // This exception type is what the outer catch tests for to choose the
                            // not-unique message instead of the generic update message.
                            throw new CALBEREL.Atlas.Container.ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(otherBranch.ObjectGuid.ToString()));
                        }
                    }

                    // Prüfung end

                    // Es wurden die Lizenzen verändert
                    bool licenseChanged = (aObject.LicenseCountFax != branch.LicenseCountFax)
                     || (aObject.LicenseCountFoundation != branch.LicenseCountFoundation)
                     || (aObject.LicenseCountVoicemail != branch.LicenseCountVoicemail)
                     || (aObject.LicenseCountFeature != branch.LicenseCountFeature);

                    // AdaptBranchFunctions runs on aObject before its Functions are compared and
                    // saved. The comparison, the save and the removed-functions list all see
                    // whatever this call leaves in aObject.Functions.
                    this.AdaptBranchFunctions(aObject);

                    // The old function list must be read from the stored branch before
                    // ContainerSave, because after the save the stored templates are rewritten.
                    var oldFunctions = GetWorkstationTemplateFunctions(branch, "UserManager.BranchUpdate");
                    // sectionsChanged is filled by BranchFunctionsChanged and is used later to
                    // decide which client sections are told about the change.
                    bool functionsChanged = BranchFunctionsChanged(oldFunctions, aObject.Functions, out var sectionsChanged);

                    // Zugewiesene Lizenzen des vorhandenen Objektes übernehmen
                    aObject.LicenseCountFoundationAssigned = branch.LicenseCountFoundationAssigned;
                    // Together with the preceding line, this copies all four assigned-license
                    // counters from the stored branch. Whatever counters the caller sent in
                    // aObject are overwritten, so the save keeps the server's tallies.
                    aObject.LicenseCountFeatureAssigned = branch.LicenseCountFeatureAssigned;
                    aObject.LicenseCountVoicemailAssigned = branch.LicenseCountVoicemailAssigned;
                    aObject.LicenseCountFaxAssigned = branch.LicenseCountFaxAssigned;

                    // Objekt in der Datenbank hinterlegen
                    lock (MuxDBWrite)
                    {
                        // After saving, the branch is reloaded, and every later step works on this
                        // reloaded object rather than on the caller's aObject.
                        containerManager.ContainerSave(aObject);
                        branch = containerManager.ContainerGet(aObject.ObjectGuid) as ATBranch;

                        if (branch == null)
                        {
                            throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(aObject.ObjectGuid));
                        }

                        // Administratorengruppen-Name ändern
                        if (nameChanged)
                        {
                            // Renames the branch's security groups to match the new name. It runs
                            // only after the save, so the stored branch already carries the new
                            // name.
                            this.UpdateSecurityGroupName(branch);
                        }

                        // Arbeitsplatz-Funktionsvorlagen aktualisieren
                        removedFunctions = oldFunctions.Except(aObject.Functions).ToList();
                        // The preceding line computes removedFunctions as a set difference, old
                        // minus new. Example: old {A, B, C} and new {A, C} give {B}. Adding
                        // functions never lands in this list. This call then writes the new
                        // function list as the branch's workstation templates.
                        this.UpdateWorkstationTemplateFunctions(branch, aObject.Functions, "UserManager.BranchUpdate");
                        // Removed functions are first stripped from the branch's default
                        // configuration group (last flag false), and further below from every
                        // group returned by ConfigGroupGetAll (flag true).
                        if (removedFunctions.Count > 0)
                        {
                            // einfach für alle gleiches Programm
                            this.GetAndRemoveWorkstationTemplateFunctions(containerManager, branch.GuidConfigGroupDefault, removedFunctions, false, "UserManager.BranchUpdate");
                        }

                        if (nameChanged)
                        {
                            // The default configuration group is reloaded so its security group
                            // name can follow the branch rename. A missing default group aborts
                            // the update with ContainerNotFound, even though the branch itself is
                            // already saved.
                            ATConfigGroup configGroupDefault = containerManager.ContainerGet(branch.GuidConfigGroupDefault) as ATConfigGroup;

                            if (configGroupDefault == null)
                            {
                                throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(branch.GuidConfigGroupDefault));
                            }

                            this.UpdateSecurityGroupName(configGroupDefault, branch.Name);
                        }

                        // The group list is fetched once and then reused for both the function
                        // removal and the rename.
                        if (removedFunctions.Count > 0 || nameChanged)
                        {
                            // ConfigGroupGetAll is keyed by the default group's GUID, so the loops
                            // below reach the groups listed under that default group.
                            var configGroupList = containerManager.ConfigGroupGetAll(branch.GuidConfigGroupDefault);

                            // Arbeitsplatz-Funktionsvorlagen aktualisieren
                            if (removedFunctions.Count > 0)
                            {
                                // einfach für alle gleiches Programm
                                foreach (var inheritedConfigGroup in configGroupList)
                                {
                                    this.GetAndRemoveWorkstationTemplateFunctions(containerManager, inheritedConfigGroup.ObjectGuid, removedFunctions, true, "UserManager.BranchUpdate");
                                }
                            }

                            // Administratorengruppen-Name ändern
#pragma warning disable IDE0054 // Verwendung der Zuweisung für zusammengesetzte Elemente
                            if (nameChanged)
                            {
                                foreach (var inheritedConfigGroup in configGroupList)
                                {
                                    // Each listed group's security group name is updated with the
                                    // new branch name, just as the default group's was above.
                                    this.UpdateSecurityGroupName(inheritedConfigGroup, branch.Name);
                                }
                            }
#pragma warning restore IDE0054 // Verwendung der Zuweisung für zusammengesetzte Elemente
                        }

                        // Lizenz updaten
                        if (licenseChanged)
                        {
                            // License notifications happen after the data is saved. A failing
                            // license service is only logged as a warning and does not roll back
                            // the update or make BranchUpdate throw.
                            UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "Licence contingent changed.");

                            try
                            {
                                // Called when any of the four contingent counts (fax, foundation,
                                // voicemail, feature) differs from the stored branch.
                                this.License.OnBranchContingentChanged(this, branch);
                            }
                            catch (Exception ex)
                            {
                                UserLogServices.LOG_WARNING("UserManager.BranchUpdate", "ids_EmptyResource", "Licence contingent error. Branch: " + branch.ObjectGuid.ToString() + ", " + branch.Name + ". Exception: " + ex.Message);
                            }
                        }

                        // Feature updaten
                        if (functionsChanged)
                        {
                            UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "Licence functions changed.");

                            try
                            {
                                // Called when BranchFunctionsChanged reported a difference. Its
                                // failure is likewise only logged.
                                this.License.OnBranchFunctionsChanged(this, branch);
                            }
                            catch (Exception ex)
                            {
                                UserLogServices.LOG_WARNING("UserManager.BranchUpdate", "ids_EmptyResource", "Licence function error. Branch: " + branch.ObjectGuid.ToString() + ", " + branch.Name + ". Exception: " + ex.Message);
                            }
                        }

                        // Clients über Änderung informieren
                        if (functionsChanged)
                        {
                            // Clients are informed only when the function set changed. The
                            // workstation cache is cleared regardless of which sections changed.
                            UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "FireOnSectionChangedBranch for sections '{0}'", sectionsChanged);

                            // Cache der Arbeitsplätze in WorkstationManager löschen
                            ATWorkstationManager.Instance.ClearCache();

                            try
                            {
                                // With CCServerSectionType.None nothing is sent, even though
                                // functions changed and the cache was cleared.
                                if (sectionsChanged != CCServerSectionType.None)
                                {
                                    var ccManager = GetClientConfigSrvManager();
                                    if (ccManager != null)
                                    {
                                        // The section change is sent about 5000 ms later on a
                                        // continuation that is not awaited, so BranchUpdate
                                        // returns and releases both locks before clients are told.
                                        // The surrounding try only covers scheduling; an exception
                                        // inside the delayed FireOnSectionChangedBranch call is
                                        // not caught here.
                                        _ = Task.Delay(5000).ContinueWith(f => ccManager.FireOnSectionChangedBranch(branch.ObjectGuid, sectionsChanged));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Logged at debug level only, so a failure to schedule client
                                // notification does not fail the update.
                                UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "FireOnSectionChangedBranch Exception: {0}", ex.Message);
                            }
                        }
                    }

                    // Clients über Änderung informieren
                    if (removedFunctions.Count > 0)
                    {
                        // This runs after MuxDBWrite is released but still under MuxBranch. It
                        // fires only when at least one function was removed, not when functions
                        // were only added.
                        FireOnTemplateChangedForBranch(branch, removedFunctions);
                    }

                    UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "End '{0}'. Object '{1}'", aObject.ObjectGuid, aObject.Name);
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "End. {0}. Exception: {1}", aObject.ObjectGuid, ex.Message);

                    // Every failure, including ArgumentNull-free validation errors and
                    // license-free storage errors, is rewrapped as ATException. Only
                    // ContainerExists from the name check gets the not-unique message naming
                    // aObject.Name.
                    if (ex is CALBEREL.Atlas.Container.ATContainerExceptionContainerExists)
                    {
                        throw new ATException(ResX.Ids_ExceptionBranchNotUniqueObj(aObject.Name), ex);
                    }

                    throw new ATException(ResX.Ids_ExceptionBranchUpdateObj, ex);
                }
            }
        }

        /// <summary>
        /// Löscht die Branch zur aGuid.
        /// </summary>
        /// <param name="aGuid">Branch-GUID.</param>
        public void BranchDelete(ATGuid aGuid)
        {
            UserLogServices.LOG_DEBUG("UserManager.BranchDelete", "Begin '{0}'", aGuid);

            // MuxBranch is held for the whole delete so a concurrent update or query of the same
            // branch cannot interleave with the teardown.
            lock (MuxBranch)
            {
                try
                {
                    var containerManager = GetContainerManager();
                    // Only this lookup can abort the delete. If it fails, ContainerNotFound is
                    // wrapped into the branch-delete ATException and nothing is removed.
                    var branch = containerManager.ContainerGet(aGuid) as ATBranch;

                    if (null == branch)
                    {
                        throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(aGuid));
                    }

                    // get Configgroups to delete
                    List<ATConfigGroup> configGroupsToDelete = this.ConfigGroupQueryAll(branch.ObjectGuid, false, false, true);

                    // Löschung durchführen
                    lock (MuxDBWrite)
                    {
                        // Non-default configuration groups are deleted first and the default group
                        // afterwards. The default group's GUID is skipped here so it is not
                        // deleted twice.
                        foreach (var configGroup in configGroupsToDelete)
                        {
                            try
                            {
                                if (configGroup.ObjectGuid != branch.GuidConfigGroupDefault) {
                                    // a_bUpdateAuthMap is false for every group delete. The
                                    // authentication maps are rebuilt once at the end instead,
                                    // through FillMapsForGroup.
                                    this.Priv_ConfigGroupDelete(configGroup.ObjectGuid, a_bUpdateAuthMap: false);
                                }
                            }
                            catch
                            {
                                // A group that cannot be deleted is skipped without any log entry,
                                // and the loop continues with the next group.
                                ;
                            }
                        }

                        try
                        {
                            // The default group is deleted only after the groups below it, and its
                            // failure is also ignored silently.
                            this.Priv_ConfigGroupDelete(branch.GuidConfigGroupDefault, a_bUpdateAuthMap: false);
                        }
                        catch
                        {
                            ;
                        }

                        // From here on, each teardown step has its own try, so a failure is logged
                        // as a warning and the remaining steps still run. BranchDelete therefore
                        // succeeds even if some parts stay behind.
                        try
                        {
                            // Benutzergruppe löschen
                            this.Priv_GroupDelete(branch.GuidSecGroupUsers, false);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete users security group " + branch.GuidSecGroupUsers.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            // Admin-Gruppe löschen
                            this.Priv_GroupDelete(branch.GuidSecGroupAdmins, false);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete admin security group " + branch.GuidSecGroupAdmins.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            // Templates löschen
                            if (null != branch)
                            {
                                // Templates are removed before their template container and before
                                // the branch container, so the owning containers still exist while
                                // the templates are deleted.
                                this.DeleteTemplatesFromBranch(branch, $"UserManager.{nameof(this.BranchDelete)}");
                            }
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete branch tempkates. " + ex.Message);
                        }

                        try
                        {
                            // Template Container löschen
                            containerManager.ContainerDelete(branch.GuidTemplateContainer);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete template container " + branch.GuidTemplateContainer.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            // Container löschen
                            containerManager.ContainerDelete(aGuid);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete branch container " + aGuid.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            // The authentication maps are rebuilt once from the user and group
                            // collections, after all group deletions that skipped the per-delete
                            // map update.
                            Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
                        }
                        catch (Exception ex) {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Authentication error. Branch: " + branch.ObjectGuid.ToString() + ", " + branch.Name + ". Exception: " + ex.Message);
                        }

                        try
                        {
                            // The license service is told last, after the branch container has
                            // been deleted. A failure there is only logged.
                            this.License.OnBranchRemoved(this, branch);
                        }
                        catch (Exception ex) {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Licence error. Branch: " + branch.ObjectGuid.ToString() + ", " + branch.Name + ". Exception: " + ex.Message);
                        }
                    }

                    UserLogServices.LOG_DEBUG("UserManager.BranchDelete", "End '{0}'", aGuid);
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.BranchDelete", "End. {0}. Exception: {1}", aGuid, ex.Message);

                    // Reached only when loading the branch fails or an unexpected exception
                    // escapes the guarded steps. The original exception is kept as the inner
                    // exception.
                    throw new ATException(ResX.Ids_ExceptionBranchDeleteObj, ex);
                }
            }
        }

        #endregion

        #region public: configgroup

        /// <summary>
        /// Liefert die Template-GUID der Funktion für die Config-Group.
        /// </summary>
        /// <param name="aGuid">ConfigGroup-GUID.</param>
        /// <param name="aFunction">Funktionsname.</param>
        /// <returns>Template-GUID.</returns>
        public ATGuid ConfigGroupGetTemplate(ATGuid aGuid, string aFunction)
        {
            // Only a null aFunction throws. Every other problem is reported through the return
            // value.
            if (null == aFunction)
            {
                throw new ArgumentNullException(nameof(aFunction));
            }

            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetTemplate", "Begin '{0}', {1}", aGuid, aFunction);

            lock (MuxBranch)
            {
                try
                {
                    // The result starts as the empty GUID, which is returned unchanged when aGuid
                    // does not resolve to an ATConfigGroup.
                    var result = ATGuid.EmptyGuid();

                    var container_manager = GetContainerManager();

                    var cfg_group = container_manager.ContainerGet(aGuid) as ATConfigGroup;
                    if (null != cfg_group)
                    {
                        result = cfg_group.GetTemplateGuid(aFunction);
                    }

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetTemplate", "End '{0}'. Template '{1}'", aGuid, result);

                    return result;
                }
                catch (Exception ex)
                {
                    // Exceptions are swallowed here, so callers cannot tell a failed lookup from a
                    // group that has no template for aFunction; both return the empty GUID.
                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetTemplate", "End. {0}. Exception: {1}", aGuid, ex.Message);

                    return ATGuid.EmptyGuid();
                }
            }
        }

        /// <summary>
        /// Liefert die zur aGuid zugehörige Config-Group.
        /// </summary>
        /// <param name="aGuid">ConfigGroup.</param>
        /// <param name="aSupportBranchGuid">Unterstützt oder nicht die BranchGUID.</param>
        /// <param name="aIncludeFunctions">Einbinden der Funktionen.</param>
        /// <param name="aUserCount">Einbinden der Nutzerzahl.</param>
        /// <returns>Config-Group.</returns>
        public ATConfigGroup ConfigGroupQuery(ATGuid aGuid, bool aSupportBranchGuid = false, bool aIncludeFunctions = true, bool aUserCount = false) => this.GetConfigGroupFromCache(aGuid, aSupportBranchGuid, aIncludeFunctions, aUserCount);

        /// <summary>
        /// internes ConfigGroupQuery mit Cache.
        /// </summary>
        /// <param name="aGuid">ConfigGroup GUID.</param>
        /// <param name="aSupportBranchGuid">Unterstützt oder nicht die BranchGUID.</param>
        /// <param name="aIncludeFunctions">Einbinden der Funktionen.</param>
        /// <param name="aUserCount">Einbinden der Nutzerzahl.</param>
        /// <returns>Config-Group.</returns>
        private ATConfigGroup GetConfigGroupFromCache(ATGuid aGuid, bool aSupportBranchGuid, bool aIncludeFunctions, bool aUserCount)
        {
            // The group is read from the container manager on every call while MuxBranch is held.
            // The returned object is then filled with counts and function lists before it is
            // handed out.
            UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "Begin '{0}', {1}", aGuid, aSupportBranchGuid);
            lock (MuxBranch)
            {
                try
                {
                    var container_manager = GetContainerManager();

                    // An object that exists but is not an ATConfigGroup also yields null here, and
                    // so follows the same path as a missing one.
                    var result = container_manager.ContainerGet(aGuid) as ATConfigGroup;
                    if (null == result)
                    {
                        // Without aSupportBranchGuid, an unknown GUID is an error. With it, the
                        // GUID is handed to ConfigGroupQueryDefault instead.
                        if (!aSupportBranchGuid)
                        {
                            throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(aGuid));
                        }

                        // The fallback path returns right after the optional user count. It does
                        // not fill Functions, FunctionsAllowed or ConfigGroupDefault, whatever
                        // aIncludeFunctions says.
                        result = ConfigGroupQueryDefault(aGuid);

                        UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End '{0}'. Object '{1}'", aGuid, result.Name);

                        if (result != null && aUserCount)
                        {
                            // User counts come from the dictionary returned by
                            // GetConfigGroupUserCount. A group with no entry keeps whatever
                            // UserCount it already had.
                            ConcurrentDictionary<ATGuid,int> configGroupUserCount = GetConfigGroupUserCount();
                            if (configGroupUserCount.TryGetValue(result.ObjectGuid, out int count))
                            {
                                result.UserCount = count;
                            }
                        }

                        return result;
                    }

                    if (result != null && aUserCount)
                    {
                        ConcurrentDictionary<ATGuid,int> configGroupUserCount = GetConfigGroupUserCount();
                        if (configGroupUserCount.TryGetValue(result.ObjectGuid, out int count))
                        {
                            result.UserCount = count;
                        }
                    }

                    // Three lists are filled. FunctionsAllowed is the branch's set,
                    // FunctionsIndividual is what the group sets itself, and FunctionsDefaultGroup
                    // is the set of the default group it hangs under.
                    if (aIncludeFunctions) {
                        result.Functions = this.GetWorkstationTemplateFunctions(result, $"UserManager.{nameof(this.GetConfigGroupFromCache)}");
                        // For the default group, ParentObjectGuid is the branch. What it sets
                        // itself and what it passes down are therefore the same list, and the
                        // branch's list is both allowed and default.
                        if (result.Type == "default")
                        {
                            var branch = BranchQuery(result.ParentObjectGuid);
                            result.FunctionsAllowed = this.GetWorkstationTemplateFunctions(branch, "UserManager.GetConfigGroupFromCache");
                            // Individual and default-group lists are assigned by reference, so
                            // they are the same list objects as Functions and FunctionsAllowed.
                            result.FunctionsIndividual = result.Functions;
                            result.FunctionsDefaultGroup = result.FunctionsAllowed;
                            result.ConfigGroupDefault = null;
                        }
                        else
                        {
                            // For a non-default group, ParentObjectGuid is the default group, and
                            // the branch is found one level further up, through the default
                            // group's parent.
                            var defaultGroup = container_manager.ContainerGet(result.ParentObjectGuid) as ATConfigGroup;
                            if (null == defaultGroup)
                            {
                                var message = ResX.Ids_ExceptionContainerNotFoundGuidObj(result.ParentObjectGuid);
                                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End. Exception '{0}'", message.ToString());

                                throw new ATContainerExceptionContainerNotFound(message);
                            }

                            var branch = BranchQuery(defaultGroup.ParentObjectGuid);

                            result.FunctionsAllowed = this.GetWorkstationTemplateFunctions(branch, "UserManager.GetConfigGroupFromCache");
                            // For non-default groups, the individual list comes from
                            // GetTemplateCollectorList rather than from the workstation templates.
                            // This is how ConfigGroupQueryAllInherited tells inherited functions
                            // apart from individually set ones.
                            result.FunctionsIndividual = this.GetTemplateCollectorList(result, "UserManager.GetConfigGroupFromCache");
                            result.FunctionsDefaultGroup = this.GetWorkstationTemplateFunctions(defaultGroup, "UserManager.GetConfigGroupFromCache");

                            result.ConfigGroupDefault = defaultGroup;
                        }
                    }
                    else
                    {
                        if (result.Type == "default")
                        {
                            // Even without functions, ConfigGroupDefault is set: null for the
                            // default group itself, or the loaded parent group otherwise. This
                            // lookup can still throw when the parent is missing.
                            result.ConfigGroupDefault = null;
                        }
                        else
                        {
                            var defaultGroup = container_manager.ContainerGet(result.ParentObjectGuid) as ATConfigGroup;
                            if (null == defaultGroup)
                            {
                                var message = ResX.Ids_ExceptionContainerNotFoundGuidObj(result.ParentObjectGuid);
                                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End. Exception '{0}'", message.ToString());

                                throw new ATContainerExceptionContainerNotFound(message);
                            }

                            result.ConfigGroupDefault = defaultGroup;
                        }
                    }

                    UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End '{0}'. Object '{1}'", aGuid, result.Name);

                    return result;
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End. {0}. Exception: {1}", aGuid, ex.Message);

                    // All failures, including ContainerNotFound and errors from BranchQuery,
                    // surface as the config-group-query ATException with the cause as the inner
                    // exception.
                    throw new ATException(ResX.Ids_ExceptionConfigGroupQueryObj, ex);
                }
            }
        }

        /// <summary>
        /// Für PackSetData.
        /// </summary>
        /// <param name="a_guid">ConfigGroup GUID.</param>
        /// <param name="aIncludeFunctions">Include functions.</param>
        internal ATConfigGroup GetConfigGroupFromCacheNoLock(ATGuid a_guid, bool aIncludeFunctions)
        {
            // This path follows the same logic as GetConfigGroupFromCache but takes no MuxBranch
            // lock and uses GetBranchFromCacheNoLock. The caller must provide whatever
            // synchronisation is needed.
            UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "Begin '{0}'", a_guid);

            try
            {
                var containerManager = GetContainerManager();

                var configGroup = containerManager.ContainerGet(a_guid) as ATConfigGroup;
                if (null == configGroup)
                {
                    // There is no branch-GUID fallback and no user count here. An unknown GUID
                    // always fails.
                    throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(a_guid));
                }

                if (aIncludeFunctions) {
                    configGroup.Functions = this.GetWorkstationTemplateFunctions(configGroup, "UserManager.GetConfigGroupFromCacheNoLock");

                    if (configGroup.Type == "default")
                    {
                        // For the default group, the branch is its direct parent, so allowed,
                        // individual and default-group lists are derived exactly as in the locked
                        // variant.
                        var branch = GetBranchFromCacheNoLock(configGroup.ParentObjectGuid);

                        configGroup.FunctionsAllowed = this.GetWorkstationTemplateFunctions(branch, "UserManager.GetConfigGroupFromCacheNoLock");
                        configGroup.FunctionsIndividual = configGroup.Functions;
                        configGroup.FunctionsDefaultGroup = configGroup.FunctionsAllowed;

                        configGroup.ConfigGroupDefault = null;
                    }
                    else
                    {
                        var defaultGroup = containerManager.ContainerGet(configGroup.ParentObjectGuid) as ATConfigGroup;
                        if (null == defaultGroup)
                        {
                            var message = ResX.Ids_ExceptionContainerNotFoundGuidObj(configGroup.ParentObjectGuid);
                            UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "End. Exception '{0}'", message.ToString());

                            throw new ATContainerExceptionContainerNotFound(message);
                        }

                        // The branch is resolved through the default group's parent, mirroring the
                        // locked variant.
                        var branch = GetBranchFromCacheNoLock(defaultGroup.ParentObjectGuid);

                        configGroup.FunctionsAllowed = this.GetWorkstationTemplateFunctions(branch, "UserManager.GetConfigGroupFromCacheNoLock");
                        configGroup.FunctionsIndividual = this.GetTemplateCollectorList(configGroup, "UserManager.GetConfigGroupFromCacheNoLock");
                        configGroup.FunctionsDefaultGroup = this.GetWorkstationTemplateFunctions(defaultGroup, "UserManager.GetConfigGroupFromCacheNoLock");

                        configGroup.ConfigGroupDefault = defaultGroup;
                    }
                }
                else
                {
                    // Without functions, only ConfigGroupDefault is resolved, and a missing parent
                    // group still raises ContainerNotFound.
                    if (configGroup.Type == "default")
                    {
                        configGroup.ConfigGroupDefault = null;
                        }
                        else
                        {
                            var defaultGroup = containerManager.ContainerGet(configGroup.ParentObjectGuid) as ATConfigGroup;
                            if (null == defaultGroup)
                            {
                                var message = ResX.Ids_ExceptionContainerNotFoundGuidObj(configGroup.ParentObjectGuid);
                                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "End. Exception '{0}'", message.ToString());

                                throw new ATContainerExceptionContainerNotFound(message);
                            }

                            configGroup.ConfigGroupDefault = defaultGroup;
                        }
                }

                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "End '{0}'. Object '{1}'", a_guid, configGroup.Name);

                return configGroup;
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "End. {0}. Exception: {1}", a_guid, ex.Message);

                // Failures are wrapped in the same config-group-query ATException as the locked
                // variant.
                throw new ATException(ResX.Ids_ExceptionConfigGroupQueryObj, ex);
            }
        }

        /// <summary>
        /// Gibt für die aConfigGroup alle Abhängigen Konfigurationsgruppen mit Funktion aFunction zurück.
        /// </summary>
        /// <param name="aConfigGroup">Konfigurationsgruppe.</param>
        /// <param name="aFunction">Funktionsname.</param>
        /// <returns>Liste der Config-Groups.</returns>
        public List<ATConfigGroup> ConfigGroupQueryAllInherited(ATConfigGroup aConfigGroup, string aFunction)
        {
            // aFunction must be neither null nor empty; both cases raise ArgumentNullException.
            if (null == aConfigGroup)
            {
                throw new ArgumentNullException(nameof(aConfigGroup));
            }

            if (String.IsNullOrEmpty(aFunction))
            {
                throw new ArgumentNullException(nameof(aFunction));
            }

            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAllInherited", "Begin '{0}', {1}", aConfigGroup.ObjectGuid, aFunction);

            // Only a default configuration group has inheriting groups, so any other type returns
            // null rather than an empty list. Callers must handle both results.
            if (aConfigGroup.Type != "default")
            {
                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAllInherited", "End. '{0}', {1}: Keine Standard-Konfigurationsgruppe", aConfigGroup.ObjectGuid, aFunction);

                return null;
            }

            // The argument checks and the type check run before MuxBranch is taken. Only the
            // template reads and the group query are serialised.
            lock (MuxBranch)
            {
                var functions = this.GetWorkstationTemplateFunctions(aConfigGroup, $"UserManager.{nameof(this.ConfigGroupQueryAllInherited)}");
                // If the default group has the function switched off, no group can inherit it, so
                // an empty list is returned without querying the branch's groups.
                if (!functions.Contains(aFunction))
                {
                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAllInherited", "End. '{0}', {1}: Funktion ist in der Standard-Konfigurationsgruppe ausgeschaltet.", aConfigGroup.ObjectGuid, aFunction);

                    return new List<ATConfigGroup>();
                }

                var inherited_list = new List<ATConfigGroup>();

                // The groups are queried with functions included, because the filter below needs
                // Functions and FunctionsIndividual for each group.
                var configGroupList = this.ConfigGroupQueryAll(aConfigGroup.GuidBranch, false, true, true);
                foreach (var configGroup in configGroupList)
                {
                    // A group inherits a function when it has it in Functions but not in
                    // FunctionsIndividual. Example: with "Fax" on in the default group, a child
                    // group having Fax in Functions but not in FunctionsIndividual is added, while
                    // a child that sets Fax individually is left out.
                    if (configGroup.Type != "default")
                    {
                        if (configGroup.Functions.Contains(aFunction))
                        {
                            if (!configGroup.FunctionsIndividual.Contains(aFunction))
                            {
                                inherited_list.Add(configGroup);
                            }
                        }
                    }
                }

                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAllInherited", "End. '{0}', {1}: {2} Konfigurationsgruppen erben die Funktion.", aConfigGroup.ObjectGuid, aFunction, inherited_list.Count);

                // Exceptions from the queries above are not caught in this method, so they reach
                // the caller unwrapped.
                return inherited_list;
            }
        }

        /// <summary>
        /// Liefert die Config-Group des Templates.
        /// </summary>
        /// <param name="aGuidTemplate">Template Guid.</param>
        /// <returns>Config-Group.</returns>
        public ATConfigGroup ConfigGroupQueryByTemplate(ATGuid aGuidTemplate)
        {
            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryByTemplate", "Begin '{0}'", aGuidTemplate);

            // ConfigGroupQuery below takes MuxBranch again. C# lock is re-entrant for the same
            // thread, so the nested lock does not block.
            lock (MuxBranch)
            {
                try
                {
                    var template_manager = GetTemplateManager();
                    var container_manager = GetContainerManager();

                    // A template that cannot be found is reported with the template-not-found
                    // message, wrapped like every other failure here.
                    var template = template_manager.TemplateGet(aGuidTemplate);
                    if (null == template)
                    {
                        throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionTemplateNotFoundObj(aGuidTemplate));
                    }

                    // The template's owner is a container, and that container's parent is taken as
                    // the configuration group. The lookup is therefore template, then owner
                    // container, then configuration group.
                    var container = container_manager.ContainerGet(template.OwnerGuid);
                    // This query runs without the branch-GUID fallback but with functions, so the
                    // returned group carries its full function lists.
                    var result = this.ConfigGroupQuery(container.ParentObjectGuid, false, true);

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryByTemplate", "End '{0}'. Object '{1}' '{2}'", aGuidTemplate, result.Name, result.ObjectGuid);

                    return result;
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryByTemplate", "End. {0}. Exception: {1}", aGuidTemplate, ex.Message);

                    // Every failure, including an owner container that cannot be resolved, is
                    // rethrown as the config-group-query ATException.
                    throw new ATException(ResX.Ids_ExceptionConfigGroupQueryObj, ex);
                }
            }
        }

        #endregion
    }
}
