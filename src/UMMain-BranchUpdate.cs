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
            if (null == aObject) {
                throw new ArgumentNullException(nameof(aObject));
            }

            UserLogServices.LOG_DEBUG("UserManager." + nameof(BranchUpdate), "Begin '{0}'", aObject.ObjectGuid);

            lock (MuxBranch)
            {
                List<string> priv_removed_1 = null;

                try
                {
                    // Alte Branch laden
                    var priv_container_manager_1 = GetContainerManager();
                    var priv_result_1 = priv_container_manager_1.ContainerGet(aObject.ObjectGuid) as ATBranch;

                    if (null == priv_result_1)
                    {
                        throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(aObject.ObjectGuid));
                    }

                    // Prüfung begin

                    // Wenn der Name der Branch geändert wird, prüfen ob der neue Name schon existiert
                    var priv_name_changed_1 = (aObject.Name != priv_result_1.Name);

                    foreach (var priv_branch_1 in this.BranchQueryAll(aUserCount: false, aFunctions: false, aIncludeWellKnown: true))
                    {
                        if ((priv_branch_1.ObjectGuid != aObject.ObjectGuid)
                            && (priv_branch_1.Name == aObject.Name))
                        {
                            throw new CALBEREL.Atlas.Container.ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(priv_branch_1.ObjectGuid.ToString()));
                        }
                    }

                    // Prüfung end

                    // Es wurden die Lizenzen verändert
                    bool priv_licenseChanged_1 = (aObject.LicenseCountFax != priv_result_1.LicenseCountFax)
                     || (aObject.LicenseCountFoundation != priv_result_1.LicenseCountFoundation)
                     || (aObject.LicenseCountVoicemail != priv_result_1.LicenseCountVoicemail)
                     || (aObject.LicenseCountFeature != priv_result_1.LicenseCountFeature);

                    this.AdaptBranchFunctions(aObject);

                    var priv_old_functions_1 = GetWorkstationTemplateFunctions(priv_result_1, "UserManager.BranchUpdate");
                    bool priv_functionsChanged_1 = BranchFunctionsChanged(priv_old_functions_1, aObject.Functions, out var priv_sectionsChanged_1);

                    // Zugewiesene Lizenzen des vorhandenen Objektes übernehmen
                    aObject.LicenseCountFoundationAssigned = priv_result_1.LicenseCountFoundationAssigned;
                    aObject.LicenseCountFeatureAssigned = priv_result_1.LicenseCountFeatureAssigned;
                    aObject.LicenseCountVoicemailAssigned = priv_result_1.LicenseCountVoicemailAssigned;
                    aObject.LicenseCountFaxAssigned = priv_result_1.LicenseCountFaxAssigned;

                    // Objekt in der Datenbank hinterlegen
                    lock (MuxDBWrite)
                    {
                        priv_container_manager_1.ContainerSave(aObject);
                        priv_result_1 = priv_container_manager_1.ContainerGet(aObject.ObjectGuid) as ATBranch;

                        if (priv_result_1 == null)
                        {
                            throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(aObject.ObjectGuid));
                        }

                        // Administratorengruppen-Name ändern
                        if (priv_name_changed_1)
                        {
                            this.UpdateSecurityGroupName(priv_result_1);
                        }

                        // Arbeitsplatz-Funktionsvorlagen aktualisieren
                        priv_removed_1 = priv_old_functions_1.Except(aObject.Functions).ToList();
                        this.UpdateWorkstationTemplateFunctions(priv_result_1, aObject.Functions, "UserManager.BranchUpdate");
                        if (priv_removed_1.Count > 0)
                        {
                            // einfach für alle gleiches Programm
                            this.GetAndRemoveWorkstationTemplateFunctions(priv_container_manager_1, priv_result_1.GuidConfigGroupDefault, priv_removed_1, false, "UserManager.BranchUpdate");
                        }

                        if (priv_name_changed_1)
                        {
                            ATConfigGroup priv_configGroupDefault = priv_container_manager_1.ContainerGet(priv_result_1.GuidConfigGroupDefault) as ATConfigGroup;

                            if (priv_configGroupDefault == null)
                            {
                                throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(priv_result_1.GuidConfigGroupDefault));
                            }

                            this.UpdateSecurityGroupName(priv_configGroupDefault, priv_result_1.Name);
                        }

                        if (priv_removed_1.Count > 0 || priv_name_changed_1)
                        {
                            var priv_configGroupList_1 = priv_container_manager_1.ConfigGroupGetAll(priv_result_1.GuidConfigGroupDefault);

                            // Arbeitsplatz-Funktionsvorlagen aktualisieren
                            if (priv_removed_1.Count > 0)
                            {
                                // einfach für alle gleiches Programm
                                foreach (var priv_inherited_config_group_1 in priv_configGroupList_1)
                                {
                                    this.GetAndRemoveWorkstationTemplateFunctions(priv_container_manager_1, priv_inherited_config_group_1.ObjectGuid, priv_removed_1, true, "UserManager.BranchUpdate");
                                }
                            }

                            // Administratorengruppen-Name ändern
#pragma warning disable IDE0054 // Verwendung der Zuweisung für zusammengesetzte Elemente
                            if (priv_name_changed_1)
                            {
                                foreach (var priv_inherited_config_group_1 in priv_configGroupList_1)
                                {
                                    this.UpdateSecurityGroupName(priv_inherited_config_group_1, priv_result_1.Name);
                                }
                            }
#pragma warning restore IDE0054 // Verwendung der Zuweisung für zusammengesetzte Elemente
                        }

                        // Lizenz updaten
                        if (priv_licenseChanged_1)
                        {
                            UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "Licence contingent changed.");

                            try
                            {
                                this.License.OnBranchContingentChanged(this, priv_result_1);
                            }
                            catch (Exception priv_e_1)
                            {
                                UserLogServices.LOG_WARNING("UserManager.BranchUpdate", "ids_EmptyResource", "Licence contingent error. Branch: " + priv_result_1.ObjectGuid.ToString() + ", " + priv_result_1.Name + ". Exception: " + priv_e_1.Message);
                            }
                        }

                        // Feature updaten
                        if (priv_functionsChanged_1)
                        {
                            UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "Licence functions changed.");

                            try
                            {
                                this.License.OnBranchFunctionsChanged(this, priv_result_1);
                            }
                            catch (Exception priv_e_1)
                            {
                                UserLogServices.LOG_WARNING("UserManager.BranchUpdate", "ids_EmptyResource", "Licence function error. Branch: " + priv_result_1.ObjectGuid.ToString() + ", " + priv_result_1.Name + ". Exception: " + priv_e_1.Message);
                            }
                        }

                        // Clients über Änderung informieren
                        if (priv_functionsChanged_1)
                        {
                            UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "FireOnSectionChangedBranch for sections '{0}'", priv_sectionsChanged_1);

                            // Cache der Arbeitsplätze in WorkstationManager löschen
                            ATWorkstationManager.Instance.ClearCache();

                            try
                            {
                                if (priv_sectionsChanged_1 != CCServerSectionType.None)
                                {
                                    var priv_ccManager = GetClientConfigSrvManager();
                                    if (priv_ccManager != null)
                                    {
                                        _ = Task.Delay(5000).ContinueWith(f => priv_ccManager.FireOnSectionChangedBranch(priv_result_1.ObjectGuid, priv_sectionsChanged_1));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "FireOnSectionChangedBranch Exception: {0}", ex.Message);
                            }
                        }
                    }

                    // Clients über Änderung informieren
                    if (priv_removed_1.Count > 0)
                    {
                        FireOnTemplateChangedForBranch(priv_result_1, priv_removed_1);
                    }

                    UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "End '{0}'. Object '{1}'", aObject.ObjectGuid, aObject.Name);
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.BranchUpdate", "End. {0}. Exception: {1}", aObject.ObjectGuid, ex.Message);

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

            lock (MuxBranch)
            {
                try
                {
                    var priv_container_manager_1 = GetContainerManager();
                    var priv_result_1 = priv_container_manager_1.ContainerGet(aGuid) as ATBranch;

                    if (null == priv_result_1)
                    {
                        throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(aGuid));
                    }

                    // get Configgroups to delete
                    List<ATConfigGroup> priv_delete_configGroups_1 = this.ConfigGroupQueryAll(priv_result_1.ObjectGuid, false, false, true);

                    // Löschung durchführen
                    lock (MuxDBWrite)
                    {
                        foreach (var priv_delete_configGroup_1 in priv_delete_configGroups_1)
                        {
                            try
                            {
                                if (priv_delete_configGroup_1.ObjectGuid != priv_result_1.GuidConfigGroupDefault) {
                                    this.Priv_ConfigGroupDelete(priv_delete_configGroup_1.ObjectGuid, a_bUpdateAuthMap: false);
                                }
                            }
                            catch
                            {
                                ;
                            }
                        }

                        try
                        {
                            this.Priv_ConfigGroupDelete(priv_result_1.GuidConfigGroupDefault, a_bUpdateAuthMap: false);
                        }
                        catch
                        {
                            ;
                        }

                        try
                        {
                            // Benutzergruppe löschen
                            this.Priv_GroupDelete(priv_result_1.GuidSecGroupUsers, false);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete users security group " + priv_result_1.GuidSecGroupUsers.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            // Admin-Gruppe löschen
                            this.Priv_GroupDelete(priv_result_1.GuidSecGroupAdmins, false);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete admin security group " + priv_result_1.GuidSecGroupAdmins.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            // Templates löschen
                            if (null != priv_result_1)
                            {
                                this.DeleteTemplatesFromBranch(priv_result_1, $"UserManager.{nameof(this.BranchDelete)}");
                            }
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete branch tempkates. " + ex.Message);
                        }

                        try
                        {
                            // Template Container löschen
                            priv_container_manager_1.ContainerDelete(priv_result_1.GuidTemplateContainer);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete template container " + priv_result_1.GuidTemplateContainer.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            // Container löschen
                            priv_container_manager_1.ContainerDelete(aGuid);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Cannot delete branch container " + aGuid.ToString() + ". " + ex.Message);
                        }

                        try
                        {
                            Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
                        }
                        catch (Exception ex) {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Authentication error. Branch: " + priv_result_1.ObjectGuid.ToString() + ", " + priv_result_1.Name + ". Exception: " + ex.Message);
                        }

                        try
                        {
                            this.License.OnBranchRemoved(this, priv_result_1);
                        }
                        catch (Exception ex) {
                            UserLogServices.LOG_WARNING("UserManager.BranchDelete", "ids_EmptyResource", "Licence error. Branch: " + priv_result_1.ObjectGuid.ToString() + ", " + priv_result_1.Name + ". Exception: " + ex.Message);
                        }
                    }

                    UserLogServices.LOG_DEBUG("UserManager.BranchDelete", "End '{0}'", aGuid);
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.BranchDelete", "End. {0}. Exception: {1}", aGuid, ex.Message);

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
            if (null == aFunction)
            {
                throw new ArgumentNullException(nameof(aFunction));
            }

            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetTemplate", "Begin '{0}', {1}", aGuid, aFunction);

            lock (MuxBranch)
            {
                try
                {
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
            UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "Begin '{0}', {1}", aGuid, aSupportBranchGuid);
            lock (MuxBranch)
            {
                try
                {
                    var container_manager = GetContainerManager();

                    var result = container_manager.ContainerGet(aGuid) as ATConfigGroup;
                    if (null == result)
                    {
                        if (!aSupportBranchGuid)
                        {
                            throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(aGuid));
                        }

                        result = ConfigGroupQueryDefault(aGuid);

                        UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End '{0}'. Object '{1}'", aGuid, result.Name);

                        if (result != null && aUserCount)
                        {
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

                    if (aIncludeFunctions) {
                        result.Functions = this.GetWorkstationTemplateFunctions(result, $"UserManager.{nameof(this.GetConfigGroupFromCache)}");
                        if (result.Type == "default")
                        {
                            var priv_branch_1 = BranchQuery(result.ParentObjectGuid);
                            result.FunctionsAllowed = this.GetWorkstationTemplateFunctions(priv_branch_1, "UserManager.GetConfigGroupFromCache");
                            result.FunctionsIndividual = result.Functions;
                            result.FunctionsDefaultGroup = result.FunctionsAllowed;
                            result.ConfigGroupDefault = null;
                        }
                        else
                        {
                            var priv_defaultGroup_1 = container_manager.ContainerGet(result.ParentObjectGuid) as ATConfigGroup;
                            if (null == priv_defaultGroup_1)
                            {
                                var priv_res_1 = ResX.Ids_ExceptionContainerNotFoundGuidObj(result.ParentObjectGuid);
                                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End. Exception '{0}'", priv_res_1.ToString());

                                throw new ATContainerExceptionContainerNotFound(priv_res_1);
                            }

                            var priv_branch_1 = BranchQuery(priv_defaultGroup_1.ParentObjectGuid);

                            result.FunctionsAllowed = this.GetWorkstationTemplateFunctions(priv_branch_1, "UserManager.GetConfigGroupFromCache");
                            result.FunctionsIndividual = this.GetTemplateCollectorList(result, "UserManager.GetConfigGroupFromCache");
                            result.FunctionsDefaultGroup = this.GetWorkstationTemplateFunctions(priv_defaultGroup_1, "UserManager.GetConfigGroupFromCache");

                            result.ConfigGroupDefault = priv_defaultGroup_1;
                        }
                    }
                    else
                    {
                        if (result.Type == "default")
                        {
                            result.ConfigGroupDefault = null;
                        }
                        else
                        {
                            var priv_defaultGroup_1 = container_manager.ContainerGet(result.ParentObjectGuid) as ATConfigGroup;
                            if (null == priv_defaultGroup_1)
                            {
                                var priv_res_1 = ResX.Ids_ExceptionContainerNotFoundGuidObj(result.ParentObjectGuid);
                                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End. Exception '{0}'", priv_res_1.ToString());

                                throw new ATContainerExceptionContainerNotFound(priv_res_1);
                            }

                            result.ConfigGroupDefault = priv_defaultGroup_1;
                        }
                    }

                    UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End '{0}'. Object '{1}'", aGuid, result.Name);

                    return result;
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCache", "End. {0}. Exception: {1}", aGuid, ex.Message);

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
            UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "Begin '{0}'", a_guid);

            try
            {
                var priv_container_manager_1 = GetContainerManager();

                var priv_result_1 = priv_container_manager_1.ContainerGet(a_guid) as ATConfigGroup;
                if (null == priv_result_1)
                {
                    throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionContainerNotFoundGuidObj(a_guid));
                }

                if (aIncludeFunctions) {
                    priv_result_1.Functions = this.GetWorkstationTemplateFunctions(priv_result_1, "UserManager.GetConfigGroupFromCacheNoLock");

                    if (priv_result_1.Type == "default")
                    {
                        var priv_branch_1 = GetBranchFromCacheNoLock(priv_result_1.ParentObjectGuid);

                        priv_result_1.FunctionsAllowed = this.GetWorkstationTemplateFunctions(priv_branch_1, "UserManager.GetConfigGroupFromCacheNoLock");
                        priv_result_1.FunctionsIndividual = priv_result_1.Functions;
                        priv_result_1.FunctionsDefaultGroup = priv_result_1.FunctionsAllowed;

                        priv_result_1.ConfigGroupDefault = null;
                    }
                    else
                    {
                        var priv_defaultGroup_1 = priv_container_manager_1.ContainerGet(priv_result_1.ParentObjectGuid) as ATConfigGroup;
                        if (null == priv_defaultGroup_1)
                        {
                            var priv_res_1 = ResX.Ids_ExceptionContainerNotFoundGuidObj(priv_result_1.ParentObjectGuid);
                            UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "End. Exception '{0}'", priv_res_1.ToString());

                            throw new ATContainerExceptionContainerNotFound(priv_res_1);
                        }

                        var priv_branch_1 = GetBranchFromCacheNoLock(priv_defaultGroup_1.ParentObjectGuid);

                        priv_result_1.FunctionsAllowed = this.GetWorkstationTemplateFunctions(priv_branch_1, "UserManager.GetConfigGroupFromCacheNoLock");
                        priv_result_1.FunctionsIndividual = this.GetTemplateCollectorList(priv_result_1, "UserManager.GetConfigGroupFromCacheNoLock");
                        priv_result_1.FunctionsDefaultGroup = this.GetWorkstationTemplateFunctions(priv_defaultGroup_1, "UserManager.GetConfigGroupFromCacheNoLock");

                        priv_result_1.ConfigGroupDefault = priv_defaultGroup_1;
                    }
                }
                else
                {
                    if (priv_result_1.Type == "default")
                    {
                        priv_result_1.ConfigGroupDefault = null;
                        }
                        else
                        {
                            var priv_defaultGroup_1 = priv_container_manager_1.ContainerGet(priv_result_1.ParentObjectGuid) as ATConfigGroup;
                            if (null == priv_defaultGroup_1)
                            {
                                var priv_res_1 = ResX.Ids_ExceptionContainerNotFoundGuidObj(priv_result_1.ParentObjectGuid);
                                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "End. Exception '{0}'", priv_res_1.ToString());

                                throw new ATContainerExceptionContainerNotFound(priv_res_1);
                            }

                            priv_result_1.ConfigGroupDefault = priv_defaultGroup_1;
                        }
                }

                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "End '{0}'. Object '{1}'", a_guid, priv_result_1.Name);

                return priv_result_1;
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.GetConfigGroupFromCacheNoLock", "End. {0}. Exception: {1}", a_guid, ex.Message);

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
            if (null == aConfigGroup)
            {
                throw new ArgumentNullException(nameof(aConfigGroup));
            }

            if (String.IsNullOrEmpty(aFunction))
            {
                throw new ArgumentNullException(nameof(aFunction));
            }

            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAllInherited", "Begin '{0}', {1}", aConfigGroup.ObjectGuid, aFunction);

            if (aConfigGroup.Type != "default")
            {
                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAllInherited", "End. '{0}', {1}: Keine Standard-Konfigurationsgruppe", aConfigGroup.ObjectGuid, aFunction);

                return null;
            }

            lock (MuxBranch)
            {
                var functions = this.GetWorkstationTemplateFunctions(aConfigGroup, $"UserManager.{nameof(this.ConfigGroupQueryAllInherited)}");
                if (!functions.Contains(aFunction))
                {
                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAllInherited", "End. '{0}', {1}: Funktion ist in der Standard-Konfigurationsgruppe ausgeschaltet.", aConfigGroup.ObjectGuid, aFunction);

                    return new List<ATConfigGroup>();
                }

                var inherited_list = new List<ATConfigGroup>();

                var configGroupList = this.ConfigGroupQueryAll(aConfigGroup.GuidBranch, false, true, true);
                foreach (var configGroup in configGroupList)
                {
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

            lock (MuxBranch)
            {
                try
                {
                    var template_manager = GetTemplateManager();
                    var container_manager = GetContainerManager();

                    var template = template_manager.TemplateGet(aGuidTemplate);
                    if (null == template)
                    {
                        throw new ATContainerExceptionContainerNotFound(ResX.Ids_ExceptionTemplateNotFoundObj(aGuidTemplate));
                    }

                    var container = container_manager.ContainerGet(template.OwnerGuid);
                    var result = this.ConfigGroupQuery(container.ParentObjectGuid, false, true);

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryByTemplate", "End '{0}'. Object '{1}' '{2}'", aGuidTemplate, result.Name, result.ObjectGuid);

                    return result;
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryByTemplate", "End. {0}. Exception: {1}", aGuidTemplate, ex.Message);

                    throw new ATException(ResX.Ids_ExceptionConfigGroupQueryObj, ex);
                }
            }
        }

        #endregion
    }
}
