/*
 * Manages several administration tasks. It sets the function lists of workstation templates for
 * branches and configuration groups, picks the default user and announcement languages, and builds
 * and saves security group names. It also applies contact list template defaults to a
 * configuration group, turns function names into licensed features, and queries and creates
 * administrators. To remove functions, GetAndRemoveWorkstationTemplateFunctions reads the current
 * list, takes the removed names out and writes the rest back through the configuration group
 * overload of UpdateWorkstationTemplateFunctions, leaving the inherited list as it was. The
 * administrator methods run under the MuxBranch lock, and AdminCreateNew also takes MuxDBWrite
 * inside it, so the order is always MuxBranch first, then MuxDBWrite.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Client;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Template;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace CALBEREL.Atlas.User
{
    /////////// ATAdministrator ////////////////////////////

    sealed public partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager, IATBranchRelationshipManager, IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager, IATCallCenterUserManager, CALBEREL.Atlas.Security.IATNetAuthentication, CALBEREL.Atlas.Security.IATSecUserManager, IATGeneralSettings, CALBEREL.Atlas.HealthManagement.IATHealthClient
    {
        #region Workstation templates

        /// <summary>
        /// Replaces the whole function list of the branch's workstation template with the
        /// de-duplicated aNewFunctions and empties its inherited list. For example,
        /// ["Fax","Sms","Fax"] is saved as Functions ["Fax","Sms"] with FunctionsInherited empty.
        /// If the template does not exist, a warning is logged and ArgumentException is thrown
        /// before anything is saved.
        /// </summary>
        private void UpdateWorkstationTemplateFunctions(ATBranch aBranch, List<string> aNewFunctions, string aSource)
        {
            if (aBranch == null)
                throw new ArgumentOutOfRangeException("aBranch");
            if (aNewFunctions == null)
                throw new ArgumentNullException("aNewFunctions");
            if (aSource == null)
                throw new ArgumentNullException("aSource");

            // Distinct keeps the first occurrence of each name in its original order, and both log
            // lines and the saved collection use this reduced list.
            aNewFunctions = aNewFunctions.Distinct().ToList();
            string functionList = string.Join(", ", aNewFunctions);

            UserLogServices.LOG_DEBUG(aSource,
                                      "UpdateWorkstationTemplateFunctions: Es werden Funktionen in der Workstation-Vorlage {0} des Branches {1} aktualisiert: {2}",
                                      aBranch.GuidWorkstation, aBranch.ObjectGuid, functionList);

            IATWorkstationManager workstationManager = GetWorkstationManager();
            ATWorkstationTemplate template = workstationManager.GetTemplate(aBranch.GuidWorkstation);
            // The ArgumentException carries no message, so the template and branch guids are found
            // only in the warning logged just before it.
            if (template == null)
            {
                UserLogServices.LOG_WARNING(aSource, "ids_EmptyResource",
                                            "Workstation template " + aBranch.GuidWorkstation.ToString() + " for branch " + aBranch.ObjectGuid.ToString() + " does not exist.");
                throw new ArgumentException();
            }

            StringCollection functions = new StringCollection();
            functions.AddRange(aNewFunctions.ToArray());
            // The new list replaces the old one instead of being merged with it, so callers must
            // pass every function the template should keep.
            template.Functions = functions;
            // For a branch template the inherited functions are always reset to an empty
            // collection, whatever the template held before.
            template.FunctionsInherited = new StringCollection();
            // Saving happens only after both collections are set, so a failed template lookup
            // leaves the stored template unchanged.
            workstationManager.SaveTemplate(aBranch.GuidWorkstation, template);

            UserLogServices.LOG_DEBUG(aSource,
                                      "UpdateWorkstationTemplateFunctions: Folgende Funktionen wurden in der Workstation-Vorlage {0} des Branches {1} aktualisiert: {2}",
                                      aBranch.GuidWorkstation, aBranch.ObjectGuid, functionList);
        }

        /// <summary>
        /// Works like the branch overload, except that a null aFunctionsInherited means the
        /// inherited list is left as read from the template, and a non-null list replaces it after
        /// de-duplication. aFunctions is always replaced.
        /// </summary>
        private void UpdateWorkstationTemplateFunctions(ATConfigGroup aConfigGroup, List<string> aFunctions, List<string> aFunctionsInherited, string aSource)
        {
            if (aConfigGroup == null)
                throw new ArgumentOutOfRangeException("aConfigGroup");
            if (aFunctions == null)
                throw new ArgumentNullException("aFunctions");
            if (aSource == null)
                throw new ArgumentNullException("aSource");

            aFunctions = aFunctions.Distinct().ToList();
            string functionList = string.Join(", ", aFunctions);
            // Example: aFunctions ["A","B"] with aFunctionsInherited null logs "A, B Inherited:
            // nicht ändern" and writes only Functions.
            if (aFunctionsInherited != null)
            {
                aFunctionsInherited = aFunctionsInherited.Distinct().ToList();
                functionList = functionList + " Inherited: " + string.Join(", ", aFunctionsInherited);
            }
            else
            {
                functionList += " Inherited: nicht ändern";
            }

            UserLogServices.LOG_DEBUG(aSource,
                                      "UpdateWorkstationTemplateFunctions: Es werden Funktionen in der Workstation-Vorlage {0} der Konfigurationsgruppe {1} aktualisiert: {2}",
                                      aConfigGroup.GuidWorkstation, aConfigGroup.ObjectGuid, functionList);

            IATWorkstationManager workstationManager = GetWorkstationManager();
            ATWorkstationTemplate template = workstationManager.GetTemplate(aConfigGroup.GuidWorkstation);
            if (template == null)
            {
                UserLogServices.LOG_WARNING(aSource, "ids_EmptyResource",
                                            "Workstation template " + aConfigGroup.GuidWorkstation.ToString() + " for configuration group " + aConfigGroup.ObjectGuid.ToString() + " does not exist.");
                throw new ArgumentException();
            }

            StringCollection functions = new StringCollection();
            functions.AddRange(aFunctions.ToArray());
            template.Functions = functions;
            // When no inherited list is given, the value loaded by GetTemplate stays on the object
            // and SaveTemplate writes it back unchanged.
            if (aFunctionsInherited != null)
            {
                functions = new StringCollection();
                functions.AddRange(aFunctionsInherited.ToArray());
                template.FunctionsInherited = functions;
            }
            workstationManager.SaveTemplate(aConfigGroup.GuidWorkstation, template);

            UserLogServices.LOG_DEBUG(aSource,
                                      "UpdateWorkstationTemplateFunctions: Funktionen wurden in der Workstation-Vorlage {0} der Konfigurationsgruppe {1} aktualisiert: {2}",
                                      aConfigGroup.GuidWorkstation, aConfigGroup.ObjectGuid, functionList);
        }

        /// <summary>
        /// Removes the given function names from a configuration group's template. The guid must
        /// resolve to an ATConfigGroup; a missing container or one of another type throws
        /// ATContainerExceptionContainerNotFound. If aUpdateTemplateCollector is true, the names
        /// are also passed to RemoveFromTemplateCollectorList.
        /// </summary>
        private void GetAndRemoveWorkstationTemplateFunctions(IATContainerManager aManager, ATGuid aConfigGroupGuid, List<string> aRemovedFunctions, bool aUpdateTemplateCollector, string aSource)
        {
            UserLogServices.LOG_DEBUG(aSource,
                                      "GetAndRemoveWorkstationTemplateFunctions: Es werden Funktionen aus der Workstation-Vorlage der Konfigurationsgruppe {0} entfernt: {1}. aUpdateTemplateCollector = {2}",
                                      aConfigGroupGuid, string.Join(", ", aRemovedFunctions), aUpdateTemplateCollector.ToString());

            ATConfigGroup configGroup = aManager.ContainerGet(aConfigGroupGuid) as ATConfigGroup;
            if (configGroup == null)
            {
                ATResourceString message = ResX.Ids_ExceptionContainerNotFoundGuidObj(aConfigGroupGuid);
                throw new ATContainerExceptionContainerNotFound(message);
            }

            List<string> currentFunctions = GetWorkstationTemplateFunctions(configGroup, aSource);
            // Except is a set difference, so duplicates in the current list also collapse, the
            // order of first appearance is kept, and names that were not present are ignored.
            // Example: current ["Fax","Sms","Fax","Voicemail"] minus ["Sms","Presence"] gives
            // ["Fax","Voicemail"].
            List<string> remainingFunctions = currentFunctions.Except(aRemovedFunctions).ToList();
            // Passing null for the inherited list keeps the template's inherited functions, so
            // only the directly assigned functions shrink.
            UpdateWorkstationTemplateFunctions(configGroup, remainingFunctions, null, aSource);

            // Runs only after the template has been saved. If this step throws, the template
            // change has already been saved.
            if (aUpdateTemplateCollector)
                RemoveFromTemplateCollectorList(configGroup, aRemovedFunctions, aSource);
        }

        #endregion

        #region Languages

        /// <summary>
        /// Reads the server info with id 1. Any exception is swallowed and "de" is returned; a
        /// value that is read is returned as is, without trimming or case changes.
        /// </summary>
        internal string GetDefaultUserLanguage()
        {
            try
            {
                ATServerInfo serverInfo = ATDataServices.GetServerInfo(1);
                return serverInfo.UserDefaultLanguage;
            }
            catch { }

            return "de";
        }

        /// <summary>
        /// Trims the default user language and makes it lower case. An empty result becomes "de".
        /// Only "de", "en", "fr" and "it" are returned as they are, and anything else falls back to
        /// "en". For example, " FR " gives "fr" and "es" gives "en".
        /// </summary>
        internal string GetDefaultAnnouncementLanguage()
        {
            string language = GetDefaultUserLanguage();
            language = language.ToLower().Trim();
            if (language.Length == 0)
                language = "de";

            if (language == "de" || language == "en" || language == "fr" || language == "it")
                return language;

            return "en";
        }

        #endregion

        #region Security groups

        /// <summary>
        /// Builds "Branch-WellKnown" when the configuration group name is empty or whitespace,
        /// otherwise "Branch ConfigGroup-WellKnown". For example, branch "Zurich", group "Sales"
        /// and well-known name "Users" give "Zurich Sales-Users". Null arguments throw, but an
        /// empty configuration group name is allowed and selects the branch form.
        /// </summary>
        private string BuildSecurityGroupName(string aBranchName, string aConfigGroupName, string aSecGroupWellKnownName)
        {
            if (aBranchName == null)
                throw new ArgumentNullException("aBranchName");
            if (aConfigGroupName == null)
                throw new ArgumentNullException("aConfigGroupName");
            if (aSecGroupWellKnownName == null)
                throw new ArgumentNullException("aSecGroupWellKnownName");

            if (string.IsNullOrWhiteSpace(aConfigGroupName))
            {
                string branchGroupName = aBranchName + "-" + aSecGroupWellKnownName;
                return branchGroupName.Trim();
            }

            string groupName = aConfigGroupName + "-" + aSecGroupWellKnownName;
            // This trim removes leading blanks of the group name and trailing blanks of the
            // well-known name before the branch name is put in front. The last trim then removes
            // leading blanks of the branch name.
            groupName = groupName.Trim();
            groupName = aBranchName + " " + groupName;
            return groupName.Trim();
        }

        /// <summary>
        /// Renames the branch's users group and admins group, passing an empty configuration group
        /// name so the branch-only form is used. Each group is saved on its own, so if the second
        /// save fails the first rename stays.
        /// </summary>
        private void UpdateSecurityGroupName(ATBranch aBranch)
        {
            if (aBranch == null)
                throw new ArgumentNullException("aBranch");

            ATGroupSerial group = GroupGet(aBranch.GuidSecGroupUsers);
            group.Name = BuildSecurityGroupName(aBranch.Name, "", ResX.Ids_BranchSecGroupUsers);
            GroupSave(group);

            group = GroupGet(aBranch.GuidSecGroupAdmins);
            group.Name = BuildSecurityGroupName(aBranch.Name, "", ResX.Ids_BranchSecGroupAdmins);
            GroupSave(group);
        }

        /// <summary>
        /// Only the users security group of a configuration group is renamed. The branch name comes
        /// from the caller and is not read from aConfigGroup.
        /// </summary>
        private void UpdateSecurityGroupName(ATConfigGroup aConfigGroup, string aBranchName)
        {
            if (aConfigGroup == null)
                throw new ArgumentNullException("aConfigGroup");
            if (aBranchName == null)
                throw new ArgumentNullException("aBranchName");

            ATGroupSerial group = GroupGet(aConfigGroup.GuidSecGroupUsers);
            group.Name = BuildSecurityGroupName(aBranchName, aConfigGroup.Name, ResX.Ids_ConfigGroupSecGroupUsers);
            GroupSave(group);
        }

        #endregion

        #region Contact list

        /// <summary>
        /// Copies the three default relationship settings (external, other branches, own branch)
        /// from the contact list template to the configuration group, then updates the contacts of
        /// the group's users. A query that returns null or nothing throws
        /// ArgumentOutOfRangeException, and only the first match is used.
        /// </summary>
        private void UpdateConfigGroupAfterContactListChanged(ATConfigGroup aConfigGroup, ATGuid aGuidContactListTemplate)
        {
            if (aConfigGroup == null)
                throw new ArgumentNullException("aConfigGroup");

            IATCLTemplateManager templateManager = GetContactListTemplateManager();
            List<ATCLContactListTemplateSerial> templates = templateManager.TemplateQuery(ATTemplateQueryParam.ATTemplateGuid, aGuidContactListTemplate.ToString());
            if (templates == null || templates.Count == 0)
                throw new ArgumentOutOfRangeException("aGuidContactListTemplate");

            ATCLContactListTemplateSerial template = templates[0];
            RelationshipSetDefaultForExternal(aConfigGroup.ObjectGuid, template.DefaultRelationshipForExternal);
            RelationshipSetDefaultForOtherBranches(aConfigGroup.ObjectGuid, template.DefaultRelationshipForOtherBranches);
            RelationshipSetDefaultForOwnBranch(aConfigGroup.ObjectGuid, template.DefaultRelationshipForOwnBranch);
            // Runs after all three defaults are set, so the users' contacts are rebuilt from the
            // new defaults.
            RelationshipUserUpdateContacts(UserGetByConfigGroup(aConfigGroup.ObjectGuid));
        }

        #endregion

        #region Features

        /// <summary>
        /// Returns the pair (base features, optional features) of the two function-to-feature maps
        /// for the keys found in a_functions. Both sequences are deferred LINQ queries, evaluated
        /// when enumerated, and a feature listed under several functions can appear more than once.
        /// </summary>
        private Tuple<IEnumerable<ATFeature>, IEnumerable<ATFeature>> PrivFunctionsToDefinedFeatures(IEnumerable<string> a_functions)
        {
            IEnumerable<ATFeature> baseFeatures = m_functionsToDefinedBaseFeatures
                .Where(i => a_functions.Contains(i.Key))
                .SelectMany(i => i.Value);
            IEnumerable<ATFeature> optionalFeatures = m_functionsToDefinedOptionalFeatures
                .Where(i => a_functions.Contains(i.Key))
                .SelectMany(i => i.Value);

            return new Tuple<IEnumerable<ATFeature>, IEnumerable<ATFeature>>(baseFeatures, optionalFeatures);
        }

        /// <summary>
        /// Turns function names into a distinct list of features. A null input gives an empty list,
        /// unknown names are ignored, and the HashSet drops duplicates, so ["Fax","Fax"] gives at
        /// most one Fax. Fax, Sms and Voicemail also need the matching installation feature.
        /// </summary>
        private List<ATFeature> PrivFunctionsToFeatures(IEnumerable<string> a_functions, ATConfigGroup a_configGroup)
        {
            if (a_functions == null)
                return new List<ATFeature>();

            HashSet<ATFeature> features = new HashSet<ATFeature>();
            foreach (string function in a_functions)
            {
                switch (function)
                {
                    case "Fax":
                        if (ATInstallation.HasFeature(ATInstallationFeatures.Fax))
                            features.Add(ATFeature.Fax);
                        break;

                    case "Sms":
                        if (ATInstallation.HasFeature(ATInstallationFeatures.Sms))
                            features.Add(ATFeature.Sms);
                        break;

                    case "Voicemail":
                        if (ATInstallation.HasFeature(ATInstallationFeatures.Voicemail))
                            features.Add(ATFeature.Voicemail);
                        break;

                    // Telephony itself is always added. With a configuration group, Conferencing,
                    // AnyDevice and Softphone each depend on a template setting; without one, all
                    // three are added unconditionally.
                    case "Telephony":
                        features.Add(ATFeature.Telephony);
                        if (a_configGroup != null)
                        {
                            if (IsConferencingEnabled(a_configGroup.ObjectGuid, a_configGroup.GuidTelephony))
                                features.Add(ATFeature.Conferencing);
                            if (IsAnyDeviceEnabled(a_configGroup.ObjectGuid, a_configGroup.GuidTelephony))
                                features.Add(ATFeature.AnyDevice);
                            if (IsSoftphoneEnabled(a_configGroup.ObjectGuid, a_configGroup.GuidTelephony))
                                features.Add(ATFeature.Softphone);
                        }
                        else
                        {
                            features.Add(ATFeature.Conferencing);
                            features.Add(ATFeature.AnyDevice);
                            features.Add(ATFeature.Softphone);
                        }
                        break;

                    case "Collaboration":
                        features.Add(ATFeature.Collaboration);
                        break;

                    case "Presence":
                        features.Add(ATFeature.Presence);
                        break;

                    case "InstantMessaging":
                        features.Add(ATFeature.InstantMessaging);
                        break;

                    // The ?. and ?? operators make a null federation settings manager count as not
                    // activated. The module must also not be Disabled.
                    case "Federation":
                        if (ATLoaderServices.GetModuleState("Federation") != ATModuleState.Disabled
                            && (GetFederationSettingsManager()?.IsActivated() ?? false))
                        {
                            features.Add(ATFeature.Federation);
                        }
                        break;

                    // Reads the four client flags from the group's client template. MobileClient
                    // also needs the installation feature, and Dashboard and TeamPanel need the
                    // desktop client as well. Without a configuration group, all four are added,
                    // with none of these checks.
                    case "Client":
                        if (a_configGroup != null)
                        {
                            bool desktopClient, mobileClient, dashboard, teamPanel;
                            GetEnabledClients(a_configGroup.ObjectGuid, a_configGroup.GuidClient, out desktopClient, out mobileClient, out dashboard, out teamPanel);
                            if (desktopClient)
                                features.Add(ATFeature.DesktopClient);
                            if (mobileClient && ATInstallation.HasFeature(ATInstallationFeatures.MobileClient))
                                features.Add(ATFeature.MobileClient);
                            // & on two bools evaluates both sides but gives the same result as &&.
                            if (desktopClient & dashboard)
                                features.Add(ATFeature.Dashboard);
                            if (desktopClient & teamPanel)
                                features.Add(ATFeature.TeamPanel);
                        }
                        else
                        {
                            features.Add(ATFeature.DesktopClient);
                            features.Add(ATFeature.MobileClient);
                            features.Add(ATFeature.Dashboard);
                            features.Add(ATFeature.TeamPanel);
                        }
                        break;

                    // These names are recognized but add no feature, so they are handled the same
                    // as unknown names.
                    case "Announcement":
                        break;

                    case "PasswordComplexity":
                        break;

                    case "ContactList":
                        break;
                }
            }

            return features.ToList();
        }

        /// <summary>
        /// Reads the ConferencingEnabled setting for the configuration group from the given
        /// template. Only the exact string "True" (bool.TrueString, compared by ordinal ==) counts
        /// as enabled, so "true" or null gives false. Any exception also gives false.
        /// </summary>
        private bool IsConferencingEnabled(ATGuid a_guidConfigGroup, ATGuid a_guidTemplate)
        {
            try
            {
                string path = "Telephony/CFG/General/ConferencingEnabled";
                string settingsType = "Settings.ATTSettingsGeneral";
                IATTemplateManager templateManager = GetTemplateManager();
                string value = templateManager.GetLicenseValueFromTemplate(a_guidConfigGroup, settingsType, path, a_guidTemplate);
                return value == bool.TrueString;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same lookup pattern as IsConferencingEnabled, for the AnyDeviceEnabled setting, with
        /// false on any exception.
        /// </summary>
        private bool IsAnyDeviceEnabled(ATGuid a_guidConfigGroup, ATGuid a_guidTemplate)
        {
            try
            {
                string path = "Telephony/CFG/General/AnyDeviceEnabled";
                string settingsType = "Settings.ATTSettingsGeneral";
                IATTemplateManager templateManager = GetTemplateManager();
                string value = templateManager.GetLicenseValueFromTemplate(a_guidConfigGroup, settingsType, path, a_guidTemplate);
                return value == bool.TrueString;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same lookup pattern as IsConferencingEnabled, for the SoftphoneEnabled setting, with
        /// false on any exception.
        /// </summary>
        private bool IsSoftphoneEnabled(ATGuid a_guidConfigGroup, ATGuid a_guidTemplate)
        {
            try
            {
                string path = "Telephony/CFG/General/SoftphoneEnabled";
                string settingsType = "Settings.ATTSettingsGeneral";
                IATTemplateManager templateManager = GetTemplateManager();
                string value = templateManager.GetLicenseValueFromTemplate(a_guidConfigGroup, settingsType, path, a_guidTemplate);
                return value == bool.TrueString;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads four client availability settings from one template, and each counts as true only
        /// when its value is exactly "True". Any exception is logged and sets all four flags to
        /// false, so the out parameters are assigned on both paths as C# requires.
        /// </summary>
        private void GetEnabledClients(ATGuid a_guidConfigGroup, ATGuid a_guidTemplate, out bool a_bDesktopClient, out bool a_bMobileClient, out bool a_bDashboard, out bool a_bTeamPanel)
        {
            try
            {
                string desktopPath = "ClientConfig/CFG/General/Commander/Available";
                string mobilePath = "ClientConfig/CFG/General/Mobile/Available";
                string dashboardPath = "ClientConfig/CFG/General/Dashboard/Available";
                string teamPanelPath = "ClientConfig/CFG/General/Teamview/PanelActive";
                string settingsType = "Settings.ClientConfigSettings";

                IATTemplateManager templateManager = GetTemplateManager();
                string desktopValue = templateManager.GetLicenseValueFromTemplate(a_guidConfigGroup, settingsType, desktopPath, a_guidTemplate);
                string mobileValue = templateManager.GetLicenseValueFromTemplate(a_guidConfigGroup, settingsType, mobilePath, a_guidTemplate);
                string dashboardValue = templateManager.GetLicenseValueFromTemplate(a_guidConfigGroup, settingsType, dashboardPath, a_guidTemplate);
                string teamPanelValue = templateManager.GetLicenseValueFromTemplate(a_guidConfigGroup, settingsType, teamPanelPath, a_guidTemplate);

                a_bDesktopClient = desktopValue == bool.TrueString;
                a_bMobileClient = mobileValue == bool.TrueString;
                a_bDashboard = dashboardValue == bool.TrueString;
                a_bTeamPanel = teamPanelValue == bool.TrueString;

                // Only Dashboard is cleared here when the desktop client is off;
                // PrivFunctionsToFeatures also requires the desktop client for TeamPanel.
                if (!a_bDesktopClient)
                    a_bDashboard = false;
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.GetEnabledClients", "Exception: {0}", ex.Message);
                a_bDesktopClient = false;
                a_bMobileClient = false;
                a_bDashboard = false;
                a_bTeamPanel = false;
            }
        }

        #endregion

        #region IATAdministratorManager Members

        #region Query
        /// <summary>
        /// Creates an unsaved administrator with an empty guid. The role depends on the installed
        /// product: CollaborationSuite gives Organizational, any other product gives Root. The
        /// empty guid makes AdminCreateNew assign a new one.
        /// </summary>
        public ATAdministrator AdminGetNew()
        {
            ATAdministrator newObject = new ATAdministrator(ATGuid.EmptyGuid());
            ATProductCALBEREL product = new ATProductInfoFromRegistry().GetInstalledProduct();
            newObject.AdminRole = (product == ATProductCALBEREL.CollaborationSuite) ? ATAdminRoleEnum.Organizational : ATAdminRoleEnum.Root;
            newObject.ObjectGuid = ATGuid.EmptyGuid();
            return newObject;
        }

        /// <summary>
        /// Under the MuxBranch lock, loads the normal user with this guid, copies its members into
        /// a new ATAdministrator and adds its branch list from the cache. aIncludeWellKnownBranches
        /// is passed through to that lookup.
        /// </summary>
        public ATAdministrator AdminQuery(ATGuid aGuid, bool aIncludeWellKnownBranches = true)
        {
            UserLogServices.LOG_DEBUG("UserManager.AdminQuery",
                                        "Begin '{0}'",
                                        aGuid);

            lock (MuxBranch)
            {
                try
                {
                    // Read object from database (create new connection)
                    ATUserSerial aUser = UserGet(aGuid, ATUserIncludeFlag.NormalUser);

                    // Create instance and copy members
                    ATAdministrator aObject = new ATAdministrator(aUser.ObjectGuid);
                    aObject.CopyMembersFrom(aUser);

                    // Fill additional members not supported by data layer.
                    aObject.ListBranches = GetBranchesOfAdminFromCache(aUser.ObjectGuid, aIncludeWellKnownBranches);

                    UserLogServices.LOG_DEBUG("UserManager.AdminQuery",
                                                "End '{0}'. Object '{1} {2}'",
                                                aGuid,
                                                aObject.FirstName, aObject.LastName);

                    return aObject;

                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.AdminQuery",
                                                "End '{0}'. Exception: '{1}'",
                                                aGuid,
                                                ex.Message);

                    // The bare throw rethrows the original exception with its stack trace after
                    // the failure is logged.
                    throw;
                }
            }
        }
        #endregion


        #region DirectOperations

        /// <summary>
        /// Reads the user from the in-memory user map. It returns None when the user is missing or
        /// not an admin, or when the lookup throws; the exception is logged and not rethrown. The
        /// stored role value is cast to ATAdminRoleEnum.
        /// </summary>
        public ATAdminRoleEnum AdminGetRoles(ATGuid aGuid)
        {
            UserLogServices.LOG_DEBUG("UserManager.AdminGetRoles",
                                        "Begin '{0}'",
                                        aGuid);

            ATAdminRoleEnum userRoles = ATAdminRoleEnum.None;
            lock (MuxBranch)
            {
                try
                {
                    USRUser admin = Cfg.CollectUser.GetNormalUserFromMap(aGuid);
                    if (admin != null && admin.IsAdmin)
                    {
                        userRoles = (ATAdminRoleEnum)admin.AdminRole;
                    }
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.AdminGetRoles",
                                  "'{0}'. Exception: '{1}'",
                                  aGuid,
                                  ex.Message);
                }
            }

            UserLogServices.LOG_DEBUG("UserManager.AdminGetRoles",
                                        "End '{0}'. Roles {1}",
                                        aGuid,
                                        userRoles.ToString());

            return userRoles;
        }


        public bool AdminHasSeveralConfigGroups(ATGuid aGuid)
        {
            return true;
        }


        /// <summary>
        /// Does not check whether an admin exists.
        /// </summary>
        /// <param name="aObject"></param>
        public void AdminCreateNew(ATAdministrator aObject)
        {
            // Creates the administrator as a user in the admin container, adds it to the admins
            // security group of each listed branch, then refreshes the in-memory authorization
            // maps for it. Name or account conflicts are rethrown as ATException with a specific
            // message.
            if (aObject == null)
                throw new ArgumentNullException("aObject");

            UserLogServices.LOG_DEBUG("UserManager.AdminCreateNew",
                                      "Begin '{0}', '{1} {2}'",
                                      aObject.ObjectGuid,
                                      aObject.FirstName, aObject.LastName);

            lock (MuxBranch)
            {
                try
                {
                    IATContainerManager containerManager = GetContainerManager();

                    // The caller's object is changed, so after the call it carries the guid that
                    // was stored.
                    if (aObject.ObjectGuid == ATGuid.EmptyGuid())
                    {
                        aObject.ObjectGuid = ATGuid.NewGuid();
                    }

                    // Adjust admin role
                    CheckSubAdminRole(aObject);

                    // The write lock is taken inside MuxBranch; taking the two locks in the same
                    // order everywhere avoids lock-order deadlocks.
                    lock (MuxDBWrite)
                    {
                        // Create user object.
                        ATUserSerial poorUserAdmin = UserGetNewAdmin(ATServices.ContainerXSAdminGuid, ATUserCltServices.BuildUserName(aObject.FirstName, aObject.LastName));
                        // The new admin user is created from the built user name, then the
                        // administrator's members are copied over it before it is stored.
                        aObject.CopyMembersTo(poorUserAdmin);

                        // Create user in DB
                        UserCreate(ATServices.ContainerXSAdminGuid, poorUserAdmin);

                        // Set branch relationships
                        foreach (ATGuid branchGuid in aObject.ListBranches)
                        {
                            // Each branch is handled on its own: unknown guids, containers that
                            // are not branches and any error while adding the member are ignored,
                            // and the admin is still created.
                            try
                            {
                                ATBranch branch = containerManager.ContainerGet(branchGuid) as ATBranch;
                                if (branch != null)
                                    GroupMemberAddUser(branch.GuidSecGroupAdmins, poorUserAdmin.ObjectGuid, false);
                            }
                            catch { }
                        }

                        // Refresh user and auth list
                        try
                        {
                            // Refreshes the authorization maps so the new admin's rights apply
                            // without a reload. A failure here is ignored, because the user
                            // already exists in the database.
                            USRUser a = Cfg.CollectUser.GetNormalUserFromMap(poorUserAdmin.ObjectGuid);
                            if (a != null)
                            {
                                Cfg.CollectAuth.FillMapsForUser(a, true, true, false, null, Cfg.CollectUser, Cfg.CollectGroup);
                            }
                        }
                        catch { }
                    }

                    UserLogServices.LOG_DEBUG("UserManager.AdminCreateNew",
                                              "End '{0}'. Object '{1} {2}' saved",
                                              aObject.ObjectGuid,
                                              aObject.FirstName, aObject.LastName);

                    return;

                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.AdminCreateNew",
                                "End '{0}'. Exception: '{1}'",
                                aObject.ObjectGuid,
                                ex.Message);

                    // Directory name conflicts become an ATException naming the trimmed full name,
                    // and existing accounts become one naming the account. Both keep the original
                    // exception as the inner exception, and any other exception is rethrown
                    // unchanged.
                    if (ex is ATDirectoryNotUniqueException)
                    {
                        string name1 = aObject.FirstName + " " + aObject.LastName;
                        throw new ATException(ResX.Ids_ExceptionAdminNotUniqueNameObj(name1.Trim()), ex);
                    }
                    else if (ex is ATUserExceptionUserExists)
                    {
                        throw new ATException(ResX.Ids_ExceptionAdminNotUniqueAccountObj(aObject.AccountName), ex);
                    }
                    throw;
                }
            }
        }
        #endregion
    }
}
#endregion // IATAdministratorManager Members
