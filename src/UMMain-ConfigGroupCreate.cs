/*
 * Manages configuration groups inside branches: it lists and counts them, returns a branch's
 * default group or a blank new group, creates new or duplicated groups, upgrades groups without a
 * federation template, and builds display names. Query and create methods lock MuxBranch, and the
 * creation paths also take MuxDBWrite around the steps that write. Creation runs
 * CreateConfigGroup_Step1, then template setup, then CreateConfigGroup_Step2_Security. These steps
 * share a CCreateConfigGroupParams, filling in each guid as its object is created, so that
 * CreateConfigGroup_RevertOnException can undo only what exists. Public query and create failures
 * are logged and rethrown wrapped in ATException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.HealthManagement;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.User
{
    sealed public partial class UMMain :
        CALBEREL.Atlas.User.IUMInternal, // Internal interface
        CALBEREL.Atlas.User.IATAdministratorManager, CALBEREL.Atlas.User.IATUserManager, CALBEREL.Atlas.User.IATBranchManager, CALBEREL.Atlas.User.IATUserRelationshipManager, CALBEREL.Atlas.User.IATBranchRelationshipManager, CALBEREL.Atlas.User.IATUserPhotoManager, CALBEREL.Atlas.User.IATUserClientDataManager, CALBEREL.Atlas.User.IATWebUserManager, CALBEREL.Atlas.User.IATFederationExtUserManager, CALBEREL.Atlas.User.IATCallCenterUserManager,
        CALBEREL.Atlas.Security.IATNetAuthentication, CALBEREL.Atlas.Security.IATSecUserManager,
        CALBEREL.Atlas.User.IATGeneralSettings,
        CALBEREL.Atlas.HealthManagement.IATHealthClient
    {
        //
        // Config group services (for IATContainerService, see main class)
        //

        #region ConfigGroupQueryAll

        public List<ATConfigGroup> ConfigGroupQueryAll(
                 CALBEREL.Atlas.ATGuid aBranchGuid,
                 bool aUserCount,
                 bool aFunctions,
                 bool aIncludeDefaultConfigGroup = true)
        {
            // Returns the branch's config groups, each with ConfigGroupDefault pointing at the
            // branch default group. When aIncludeDefaultConfigGroup is true, the default group is
            // placed first. For example, a branch with two further groups and default arguments
            // yields three entries, the default group at index 0.
            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAll", "Begin. Branch {0}, {1}, {2}, {3}",
                new object[] { aBranchGuid, aUserCount, aFunctions, aIncludeDefaultConfigGroup });

            // The container manager is fetched before taking the lock; only the lookups below run
            // under MuxBranch.
            IATContainerManager manContainer = GetContainerManager();

            lock (MuxBranch)
            {
                try
                {
                    ATBranch branch = BranchQuery(aBranchGuid, false);

                    // The default group is loaded once, and the same instance is assigned to every
                    // returned group.
                    ATConfigGroup configGroupDefault = ConfigGroupQuery(branch.GuidConfigGroupDefault, false, true, false);

                    // The list of groups is requested by passing the default group's guid, not the
                    // branch guid.
                    List<ATConfigGroup> cfgGroups = manContainer.ConfigGroupGetAll(branch.GuidConfigGroupDefault);

                    List<ATConfigGroup> retValues = new List<ATConfigGroup>();

                    foreach (var cfgGroup in cfgGroups)
                    {
                        if (aFunctions)
                        {
                            // With aFunctions, each group is re-read through ConfigGroupQuery, and
                            // that new object replaces the entry from the container list.
                            ATConfigGroup cfgGroup2 = ConfigGroupQuery(cfgGroup.ObjectGuid, false, true, false);

                            cfgGroup2.ConfigGroupDefault = configGroupDefault;

                            retValues.Add(cfgGroup2);
                        }
                        else
                            cfgGroup.ConfigGroupDefault = configGroupDefault;
                    }
                    // Swaps in the re-read objects, so the container list entries are dropped when
                    // aFunctions is true.
                    if (aFunctions)
                        cfgGroups = retValues;

                    // The insert comes after the loop, so the default group never has
                    // ConfigGroupDefault set to itself here.
                    if (aIncludeDefaultConfigGroup)
                        cfgGroups.Insert(0, configGroupDefault);

                    // User counts are updated on the final list, which includes the default group
                    // when it was inserted.
                    if (aUserCount)
                        UpdateConfigGroupUserCount(cfgGroups);

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAll", "End. Branch {0}. Anzahl Konfigurationsgruppen: {1}", new object[] { aBranchGuid, cfgGroups.Count });

                    return cfgGroups;
                }
                catch (Exception lex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryAll", "End. Branch {0}. Exception: {1}", new object[] { aBranchGuid, lex.Message });
                    // Any failure, including an unknown branch guid, is rethrown as ATException
                    // with the query resource id and the original kept as the inner exception.
                    throw new ATException(ResX.Ids_ExceptionConfigGroupQueryObj, lex);
                }
            }
        }

        #endregion

        #region ConfigGroupGetCount

        /// <summary>
        /// Sums the config groups over the given branches. Each branch that is found counts 1 for
        /// its default group plus the number of groups ConfigGroupGetAll returns. For example,
        /// branch A with two extra groups and branch B with none gives 3 + 1 = 4.
        /// </summary>
        public int ConfigGroupGetCount(List<ATGuid> aBranches)
        {
            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetCount", "Begin.");

            // A null or empty list returns 0 at once, without taking the lock.
            if (aBranches == null || aBranches.Count == 0)
            {
                UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetCount", "End: 0");
                return 0; // return no config group count on empty value list
            }

            int nConfigGroups = 0;
            lock (MuxBranch)
            {
                IATContainerManager manContainer = GetContainerManager();

                foreach (ATGuid g in aBranches)
                {
                    try
                    {
                        // The "as" cast turns a guid of a container that is not a branch into
                        // null, so it is skipped rather than counted.
                        ATBranch branch = manContainer.ContainerGet(g) as ATBranch;
                        if (branch == null)
                            continue;

                        // Counted before ConfigGroupGetAll runs, so if that call throws, the empty
                        // catch keeps this 1 and moves on to the next branch.
                        ++nConfigGroups; // branch config group

                        List<ATConfigGroup> cfgGroups = manContainer.ConfigGroupGetAll(branch.GuidConfigGroupDefault);

                        nConfigGroups += cfgGroups.Count;
                    }
                    catch
                    {
                    }
                }
            }

            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetCount", "End: {0}", new object[] { nConfigGroups });
            return nConfigGroups;
        }

        #endregion

        #region ConfigGroupQueryDefault

        /// <summary>
        /// Returns the branch's default config group, loaded with the same ConfigGroupQuery flags
        /// as ConfigGroupQueryAll; failures are wrapped in ATException with the query resource id.
        /// </summary>
        public ATConfigGroup ConfigGroupQueryDefault(
                 CALBEREL.Atlas.ATGuid aBranchGuid)
        {
            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryDefault", "Begin. Branch {0}", new object[] { aBranchGuid });

            lock (MuxBranch)
            {
                try
                {
                    ATBranch branch = BranchQuery(aBranchGuid, false);

                    ATConfigGroup cfgGroup = ConfigGroupQuery(branch.GuidConfigGroupDefault, false, true, false);

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryDefault", "End. Branch{0}", new object[] { aBranchGuid });
                    return cfgGroup;
                }
                catch (Exception lex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupQueryDefault", "End. Branch {0}. Exception: {1}", new object[] { aBranchGuid, lex.Message });
                    throw new ATException(ResX.Ids_ExceptionConfigGroupQueryObj, lex);
                }
            }
        }

        #endregion

        #region ConfigGroupGetNew

        /// <summary>
        /// Builds an unsaved blank config group seeded from the branch default group; nothing is
        /// written to the container here.
        /// </summary>
        public ATConfigGroup ConfigGroupGetNew(
                 CALBEREL.Atlas.ATGuid aBranchGuid)
        {
            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetNew", "Begin. Branch {0}", new object[] { aBranchGuid });

            lock (MuxBranch)
            {
                try
                {
                    ATBranch branch = BranchQuery(aBranchGuid, false);

                    ATConfigGroup cfgGroupDefault = ConfigGroupQuery(branch.GuidConfigGroupDefault, false, true, false);

                    IATContainerManager manContainer = GetContainerManager();

                    // The container manager creates the new object from the default group's guid,
                    // and its identity fields are then cleared below.
                    ATConfigGroup cfgGroup = manContainer.ConfigGroupGetNew(cfgGroupDefault.ObjectGuid);

                    // An empty guid marks the object as not yet created; ConfigGroupCreateNew
                    // assigns a fresh guid when it sees EmptyGuid.
                    cfgGroup.ObjectGuid = ATGuid.EmptyGuid();
                    cfgGroup.Name = "";
                    cfgGroup.Description = "";

                    // The allowed functions and the function list come from the default group,
                    // while the group's own individual functions start empty.
                    cfgGroup.FunctionsAllowed = cfgGroupDefault.FunctionsAllowed;

                    cfgGroup.Functions = cfgGroupDefault.Functions;
                    cfgGroup.FunctionsIndividual = new List<string>();
                    cfgGroup.FunctionsDefaultGroup = cfgGroupDefault.Functions;

                    cfgGroup.ConfigGroupDefault = cfgGroupDefault;

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetNew", "End. Branch {0}", new object[] { aBranchGuid });
                    return cfgGroup;
                }
                catch (Exception lex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupGetNew", "End. Branch {0}. Exception: {1}", new object[] { aBranchGuid, lex.Message });
                    // Failures here use the create resource id, not the query id used by the other
                    // lookups.
                    throw new ATException(ResX.Ids_ExceptionConfigGroupCreateObj, lex);
                }
            }
        }

        #endregion

        #region ConfigGroupUpgradeFederationTemplate

        /// <summary>
        /// One-time upgrade gated by the stored version number: at version 3 or above it returns at
        /// once. In every branch, each config group whose GuidFederation is empty gets a
        /// "_Federation" template created in its template container and gains the "Federation"
        /// function. If any branch fails, the version is not raised, so the upgrade runs again next
        /// time; groups that already have a GuidFederation are skipped on that run. The outer catch
        /// logs and swallows every exception, so callers never see one.
        /// </summary>
        private void ConfigGroupUpgradeFederationTemplate()
        {
            try
            {
                int nVersion = ATDataServices.GetVersion(UMInternal.VersionID);
                if (nVersion >= 3)
                    return;

                UserLogServices.LOG_INFO("UserManager.ConfigGroupUpgradeFederationTemplate", "ids_EmptyResource", new object[] { "Upgrade templates for all configuration group." });

                IATContainerManager container = GetContainerManager();
                Template.IATTemplateManager templateManager = GetTemplateManager();

                List<ATBranch> branches = container.BranchGetAll(true);
                bool bAllUpgraded = true;
                foreach (ATBranch branch in branches)
                {
                    try
                    {
                        // The default argument includes the default group, so it is upgraded along
                        // with the other groups of each branch.
                        List<ATConfigGroup> cfgGroups = ConfigGroupQueryAll(branch.ObjectGuid, false, true);

                        foreach (ATConfigGroup cfgGroup in cfgGroups)
                        {
                            if (cfgGroup.GuidFederation == ATGuid.EmptyGuid())
                            {
                                UserLogServices.LOG_INFO("UserManager.ConfigGroupUpgradeFederationTemplate", "ids_EmptyResource", new object[] { "Upgrade configuration group " + cfgGroup.Name + " of branch " + branch.Name });
                                var template = new Template.ATTemplate { Name = "_Federation", Category = "Federation", Description = "Federation" };
                                // The template is created inside the group's own template
                                // container, and its guid becomes the group's federation
                                // reference.
                                cfgGroup.GuidFederation = templateManager.TemplateCreate(template, cfgGroup.GuidTemplateContainer);

                                // The new GuidFederation is saved before the function lists are
                                // changed.
                                container.ContainerSave(cfgGroup);

                                // The default group passes its whole function list with null as
                                // the second list, and the new template guid is appended to its
                                // template collector by hand.
                                if (cfgGroup.Type == "default")
                                {
                                    cfgGroup.Functions.Add("Federation");
                                    this.UpdateWorkstationTemplateFunctions(cfgGroup, cfgGroup.Functions, null, "UserManager.ConfigGroupUpgradeFederationTemplate");

                                    var tc = templateManager.GetTemplateCollector(cfgGroup.ObjectGuid);
                                    tc.Templates.Add(cfgGroup.GuidFederation);
                                    templateManager.SetTemplateCollector(cfgGroup.ObjectGuid, tc);
                                }
                                else
                                {
                                    // Other groups also pass only their inherited functions,
                                    // meaning Functions minus FunctionsIndividual. For example,
                                    // Functions {A,B,C} with Individual {C} gives {A,B,Federation}
                                    // here and {A,B,C,Federation} as the full list.
                                    var tempFunctions = cfgGroup.Functions.Except(cfgGroup.FunctionsIndividual).ToList();
                                    cfgGroup.Functions.Add("Federation");
                                    tempFunctions.Add("Federation");
                                    this.UpdateWorkstationTemplateFunctions(cfgGroup, cfgGroup.Functions, tempFunctions, "UserManager.ConfigGroupUpgradeFederationTemplate");
                                }
                            }
                        }
                    }
                    catch (Exception lex)
                    {
                        // A failure is logged per branch, and the loop continues with the next
                        // branch.
                        UserLogServices.LOG_ERROR("UserManager.ConfigGroupUpgradeFederationTemplate", "ids_EmptyResource", new object[] {"Cannot upgrade branch '" + branch.Name + "'. Exception: " + lex.Message});
                        bAllUpgraded = false;
                    }
                }

                // The version is raised to 3 only when every branch was processed without an
                // exception.
                if (bAllUpgraded)
                    ATDataServices.SetVersion(UMInternal.VersionID, 3);
            }
            catch (Exception lex)
            {
                UserLogServices.LOG_ERROR("UserManager.ConfigGroupUpgradeFederationTemplate", "ids_EmptyResource", new object[] { "Exception: " + lex.Message });
            }
        }

        #endregion

        /// <summary>
        /// Creates the config group container under the default group's guid, turns on template
        /// collector inheritance, and creates a "_Templates" template container beneath the new
        /// group. Each guid is written to a_params as soon as it exists, so a later failure can be
        /// reverted.
        /// </summary>
        private void CreateConfigGroup_Step1(
                 ATGuid a_guidConfigGroupDefault,
                 ATConfigGroup a_cfgGroupObj,
                 ref CCreateConfigGroupParams a_params)
        {
            //
            // Common prerequisites for create (step 1)
            //
            a_params.gCfgGroup = a_params.manContainer.ContainerCreate(a_guidConfigGroupDefault, a_cfgGroupObj);
            // The container manager must return the guid that was set on the object beforehand.
            // gCfgGroup is already filled in, so a mismatch still lets the revert delete the
            // container that was created.
            if (a_cfgGroupObj.ObjectGuid != a_params.gCfgGroup)
                throw new ArgumentOutOfRangeException("a_cfgGroupObj.ObjectGuid");

            // In this part we will update configuration of template collector -
            SetTemplateCollectorInheritance(a_params.gCfgGroup, true, "UserManager.ConfigGroupCreateNew/Duplicate");

            // The template container is created as a child of the new config group, so it exists
            // only after that group's container does.
            ATConfigGroupTemplateContainer templateContainer = a_params.manContainer.ConfigGroupTemplateContainerGetNew(a_params.gCfgGroup, "_Templates", "");
            a_params.gTemplateContainer = a_params.manContainer.ContainerCreate(a_params.gCfgGroup, templateContainer);

            // The object also carries the template container guid; step 2 copies it again onto the
            // object it re-reads from the container.
            a_cfgGroupObj.GuidTemplateContainer = a_params.gTemplateContainer;
        }

        #region ConfigGroupCreateNew/Duplicate

        private void CreateConfigGroup_Step2_Security(
                 ATBranch a_branchObj,
                 ATConfigGroup a_cfgGroupObj,
                 ATGuid a_guidDefaultContactListTemplate,
                 ref CCreateConfigGroupParams a_params)
        {
            //
            // Creates Security Group for configuration group (step 2)
            //
            var tempFunctions = a_branchObj.Functions.Intersect(a_cfgGroupObj.Functions).ToList();
            // Workstation template functions receive only the functions allowed by both branch and
            // group. For example, branch {A,B} and group {B,C} give {B}.
            this.UpdateWorkstationTemplateFunctions(a_cfgGroupObj, tempFunctions, ATWorkstationManager.GetConfigGroupTeamplateFunctions(), "UserManager.ConfigGroupCreateNew/Duplicate");

            // Individual functions are filtered by the branch's functions in the same way before
            // the template collector list is updated.
            tempFunctions = a_branchObj.Functions.Intersect(a_cfgGroupObj.FunctionsIndividual).ToList();
            this.UpdateTemplateCollectorList(a_cfgGroupObj, tempFunctions, "UserManager.ConfigGroupCreateNew/Duplicate");

            //
            // Common prerequisites Security Groups and Role Holders
            //
            String gName = BuildSecurityGroupName(a_branchObj.Name, a_cfgGroupObj.Name, ResX.Ids_ConfigGroupSecGroupUsers);
            // The users security group is created as a child of the config group and marked with a
            // config-group-users type.
            ATGroupSerial group = GroupGetNew(a_params.gCfgGroup, gName, ResX.Ids_ConfigGroupSecGroupUsersDescr);
            group.Type = "XSGroupTypeCfgGroupUsers";
            // The guid is stored in a_params before the membership call, so a failure there still
            // lets the revert delete the group.
            a_params.gUsersCfgGroup = this.Priv_GroupCreate(a_params.gCfgGroup, group, false);

            // Add config group users group as member of branch user group (inheritance chain)
            GroupMemberAddGroup(a_branchObj.GuidSecGroupUsers, a_params.gUsersCfgGroup, false);

            //
            // Resource Container and Role Holders for Users
            //
            CfgGroupResourceContainer resContainer = new CfgGroupResourceContainer();
            // Two resource containers are inserted under the config group, a normal one and a VIP
            // one; their guids are read after Insert.
            resContainer.Insert("cn=ResourceContainer", a_params.gCfgGroup);
            a_params.gResContainer = resContainer.ObjectGuid;

            CfgGroupResourceContainer resContainerVip = new CfgGroupResourceContainer();
            resContainerVip.Insert("cn=ResourceContainerVIP", a_params.gCfgGroup);
            a_params.gResContainerVip = resContainerVip.ObjectGuid;

            ATGuid g;
            g = ATGuid.NewGuid();
            // The unknown-person role holder is placed in the VIP container, and the
            // external-person and coworker holders go in the normal container. Each guid is
            // created first and stored only after CreateRoleHolder returns.
            a_params.manRoleHolder.CreateRoleHolder(a_params.gResContainerVip, g, "RoleHolderUnknownPerson", ATServices.RoleUnknownPerson, new ATSearchListGuid { ATServices.GroupXSAllGuid });
            a_params.gRoleHolderUnknownPerson = g;

            g = ATGuid.NewGuid();
            a_params.manRoleHolder.CreateRoleHolder(a_params.gResContainer, g, "RoleHolderExternalPerson", ATServices.RoleExternalPerson, new ATSearchListGuid { ATServices.GroupXSExternalContacts });
            a_params.gRoleHolderExternalPerson = g;

            g = ATGuid.NewGuid();
            a_params.manRoleHolder.CreateRoleHolder(a_params.gResContainer, g, "RoleHolderCoworker", ATServices.RoleCoworker, new ATSearchListGuid { ATServices.GroupXSUserGuid });
            a_params.gRoleHolderCoworker = g;

            g = ATGuid.NewGuid();
            // This second coworker holder uses the same coworker role but is scoped to the
            // branch's users group instead of the global user group.
            a_params.manRoleHolder.CreateRoleHolder(a_params.gResContainer, g, "RoleHolderCoworkerOwnBranch", ATServices.RoleCoworker, new ATSearchListGuid { a_branchObj.GuidSecGroupUsers });
            a_params.gRoleHolderCoworkerOwnBranch = g;

            ////
            //// Query the config group after all sub objects are created
            ////
            ATConfigGroup cgObj = a_params.manContainer.ContainerGet(a_params.gCfgGroup) as ATConfigGroup;
            // The group is re-read from the container instead of using a_cfgGroupObj, and every
            // guid collected so far is written onto it. If it is missing, a container-not-found
            // exception is thrown.
            if (cgObj == null)
            {
                ATResourceString aResEx = ResX.Ids_ExceptionContainerNotFoundGuidObj(a_params.gCfgGroup);
                throw new ATContainerExceptionContainerNotFound(aResEx);
            }

            cgObj.GuidSecGroupUsers = a_params.gUsersCfgGroup;
            cgObj.GuidBranch = a_branchObj.ObjectGuid;
            cgObj.GuidSecGroupBranchUsers = a_branchObj.GuidSecGroupUsers;
            cgObj.GuidTemplateContainer = a_params.gTemplateContainer;

            cgObj.GuidResContainer = a_params.gResContainer;
            cgObj.GuidResContainerVip = a_params.gResContainerVip;

            cgObj.GuidRoleHolderCoworker = a_params.gRoleHolderCoworker;
            cgObj.GuidRoleHolderCoworkerOwnBranch = a_params.gRoleHolderCoworkerOwnBranch;
            cgObj.GuidRoleHolderExternalPerson = a_params.gRoleHolderExternalPerson;
            cgObj.GuidRoleHolderUnknownPerson = a_params.gRoleHolderUnknownPerson;

            // templates
            cgObj.CopyTemplatesGuidsFrom(a_cfgGroupObj);

            // A single save persists all the security, resource and role holder references and the
            // copied template guids.
            a_params.manContainer.ContainerSave(cgObj);

            // The contact list template is set up only after the save, using the default group's
            // contact list guid passed in by the caller.
            UpdateContactListTemplateAfterCreate(cgObj, a_guidDefaultContactListTemplate, "UserManager.ConfigGroupCreateNew/Duplicate");
        }

        /// <summary>
        /// Undoes a partial creation in this order: users group, templates, template container,
        /// both resource containers, and the config group container last. Each step has its own
        /// empty catch, so one failed undo does not stop the rest.
        /// </summary>
        private void CreateConfigGroup_RevertOnException(
                 ATConfigGroup a_cfgGroupObj,
                 CCreateConfigGroupParams a_params)
        {
            if (a_cfgGroupObj == null)
                throw new ArgumentNullException("a_cfgGroupObj");
            if (a_params == null)
                throw new ArgumentNullException("a_params");

            try
            {
                // This is skipped while the guid is still EmptyGuid, meaning that step never
                // created the group.
                if (a_params.gUsersCfgGroup != ATGuid.EmptyGuid())
                    Priv_GroupDelete(a_params.gUsersCfgGroup, false);
            }
            catch
            {
            }

            try
            {
                // Templates are removed using the config group object itself, so this step has no
                // guid check.
                DeleteTemplatesFromConfigGroup(a_cfgGroupObj, "UserManager.ConfigGroupCreateNew/Duplicate");
            }
            catch
            {
            }

            try
            {
                // The template container is deleted before the config group container it was
                // created under.
                if (a_params.gTemplateContainer != ATGuid.EmptyGuid())
                    a_params.manContainer.ContainerDelete(a_params.gTemplateContainer);
            }
            catch
            {
            }

            try
            {
                if (a_params.gResContainer != ATGuid.EmptyGuid())
                {
                    // Resource containers are read back by guid before deletion, because only
                    // their guids are kept in a_params.
                    CfgGroupResourceContainer rc = new CfgGroupResourceContainer();
                    rc.Read(a_params.gResContainer);
                    rc.Delete();
                }
            }
            catch
            {
            }

            try
            {
                if (a_params.gResContainerVip != ATGuid.EmptyGuid())
                {
                    CfgGroupResourceContainer rcvip = new CfgGroupResourceContainer();
                    rcvip.Read(a_params.gResContainerVip);
                    rcvip.Delete();
                }
            }
            catch
            {
            }

            try
            {
                // The config group container is removed last, after the objects created beneath
                // it.
                if (a_params.gCfgGroup != ATGuid.EmptyGuid())
                    a_params.manContainer.ContainerDelete(a_params.gCfgGroup);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates a config group in a branch from a filled-in object. Validation and name checks
        /// run under MuxBranch, and container and security writes also take MuxDBWrite. On any
        /// failure the created parts are reverted, and a duplicate name is reported with the
        /// not-unique message.
        /// </summary>
        public void ConfigGroupCreateNew(
                 CALBEREL.Atlas.ATGuid aBranchGuid,
                 ATConfigGroup aObject)
        {
            if (aObject == null)
            {
                throw new ArgumentNullException("aObject");
            }

            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupCreateNew", "Begin {0} in {1}", new object[] { aBranchGuid, aObject.ObjectGuid });

            //
            // Prepare
            //
            CCreateConfigGroupParams creParams = new CCreateConfigGroupParams();
            // Managers are placed in the shared parameter object, which is passed by ref to the
            // steps so the catch block sees every guid they recorded.
            creParams.manContainer = GetContainerManager();
            creParams.manRole = GetRoleManager();
            creParams.manRoleHolder = GetRoleHolderManager();

            lock (MuxBranch)
            {
                // Template guids are cleared before the try, so template creation starts from an
                // empty set.
                aObject.ClearTemplatesGuids();

                try
                {
                    //
                    // Some precondition checks
                    //
                    if (aObject.ObjectGuid == ATGuid.EmptyGuid())
                        aObject.ObjectGuid = ATGuid.NewGuid();
                    // ObjectName is derived from the guid as "CG " followed by the guid string.
                    aObject.ObjectName = "CG " + aObject.ObjectGuid.ToString(); // needed by service contraints

                    // These checks are inside the try, so a failure still goes through the revert.
                    // At that point no guid has been recorded in creParams, so only the template
                    // deletion step is attempted.
                    if (String.IsNullOrWhiteSpace(aObject.Name))
                        throw new ArgumentOutOfRangeException("aObject.Name");
                    if (aObject.Functions == null)
                        throw new ArgumentOutOfRangeException("aObject.Functions");
                    if (aObject.FunctionsIndividual == null)
                        throw new ArgumentOutOfRangeException("aObject.FunctionsIndividual");

                    // Type is always cleared here, so a group created this way is never treated as
                    // the "default" type.
                    aObject.Type = ""; // reset through creation of new object

                    ATBranch branchObj = BranchQuery(aBranchGuid, false);
                    ATConfigGroup cfgGroupDefaultObj = GetConfigGroupFromCacheNoLock(branchObj.GuidConfigGroupDefault, true);
                    // Names must differ from the default group and from every other group of the
                    // branch. The check is an exact, case-sensitive string compare, so "Sales" and
                    // "sales" can both exist.
                    if (cfgGroupDefaultObj.Name == aObject.Name)
                        throw new ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(cfgGroupDefaultObj.ObjectGuid.ToString()));
                    List<ATConfigGroup> cfgGroupList = creParams.manContainer.ConfigGroupGetAll(branchObj.GuidConfigGroupDefault);
                    foreach (ATConfigGroup cfg in cfgGroupList)
                    {
                        if (cfg.Name == aObject.Name)
                            throw new ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(cfg.ObjectGuid.ToString()));
                    }

                    //
                    // Source changing operations - Start Security Transaction
                    //
                    lock (MuxDBWrite)
                    {
                        //
                        // Create in container
                        //
                        /// step 1: container
                        CreateConfigGroup_Step1(branchObj.GuidConfigGroupDefault, aObject, ref creParams);

                        /// Add standard configgroup templates *before* security related template/group creation
                        AddTemplatesToConfigGroup(aObject, GetDefaultUserLanguage(), CALBEREL.Atlas.User.ATUserPasswordComplexity.LowSecure, GetDefaultAnnouncementLanguage(), false, "UserManager.ConfigGroupCreateNew");

                        /// step 2: create group for standard users, set config group properties
                        CreateConfigGroup_Step2_Security(branchObj, aObject, cfgGroupDefaultObj.GuidContactList, ref creParams);

                        // Update authentication maps
                        try
                        {
                            // Refreshes the authentication maps; a failure is only logged as a
                            // warning and does not undo the creation.
                            Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
                        }
                        catch (Exception le)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ConfigGroupCreateNew", "ids_EmptyResource", new object[] { "Authentication error. Config group: " + aObject.ObjectGuid.ToString() + ", " + aObject.Name + ". Exception: " + le.Message });
                        }
                    }

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupCreateNew", "End {0} in {1}", new object[] { aBranchGuid, aObject.ObjectGuid });
                }
                catch (Exception lex)
                {
                    // Reverse creation steps!
                    CreateConfigGroup_RevertOnException(aObject, creParams);

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupCreateNew", "End {0} in {1}. Exception: {2}", new object[] { aBranchGuid, aObject.ObjectGuid, lex.Message });
                    // A name clash becomes the not-unique message for the name; any other failure
                    // gets the generic create message.
                    if (lex is ATContainerExceptionContainerExists)
                        throw new ATException(ResX.Ids_ExceptionConfigGroupNotUniqueObj(aObject.Name), lex);
                    else
                        throw new ATException(ResX.Ids_ExceptionConfigGroupCreateObj, lex);
                }
            }
        }

        /// <summary>
        /// Creates a copy of the given group in a branch and returns the copy's guid. The passed
        /// object is changed in place: its template and security guids are cleared and it gets a
        /// new guid. Templates are then copied from the original template guids kept in
        /// origConfigGroup.
        /// </summary>
        private CALBEREL.Atlas.ATGuid ConfigGroupDuplicate(
                 ATGuid aBranchGuid,
                 ATConfigGroup aConfigGroup)
        {
            if (aConfigGroup == null)
            {
                throw new ArgumentNullException("aConfigGroup");
            }

            UserLogServices.LOG_DEBUG("UserManager.ConfigGroupDuplicate", "Begin branch {0} group {1}/{2}", new object[] { aBranchGuid, aConfigGroup.ObjectGuid, aConfigGroup.Name });

            //
            // Prepare
            //
            CCreateConfigGroupParams creParams = new CCreateConfigGroupParams();
            creParams.manContainer = GetContainerManager();
            creParams.manRole = GetRoleManager();
            creParams.manRoleHolder = GetRoleHolderManager();

            lock (MuxBranch)
            {
                // This instance exists only to keep the source group's template guids before they
                // are cleared on aConfigGroup.
                ATConfigGroup origConfigGroup = ATConfigGroup.CreateInstance(ATGuid.EmptyGuid(), ATGuid.EmptyGuid(), DateTime.UtcNow);
                origConfigGroup.CopyTemplatesGuidsFrom(aConfigGroup);

                aConfigGroup.ClearTemplatesGuids();
                aConfigGroup.ClearSecurityGuids();

                try
                {
                    //
                    // Some precondition checks
                    //
                    aConfigGroup.ObjectGuid = ATGuid.NewGuid();
                    // Unlike ConfigGroupCreateNew, a new guid is always assigned here, even if the
                    // object already had one.
                    aConfigGroup.ObjectName = "CG " + aConfigGroup.ObjectGuid.ToString(); // needed by service contraints

                    if (String.IsNullOrWhiteSpace(aConfigGroup.Name))
                        throw new ArgumentOutOfRangeException("aConfigGroup.Name");
                    if (aConfigGroup.Functions == null)
                        throw new ArgumentOutOfRangeException("aConfigGroup.Functions");
                    if (aConfigGroup.FunctionsIndividual == null)
                        throw new ArgumentOutOfRangeException("aConfigGroup.FunctionsIndividual");

                    aConfigGroup.Type = "";   // reset through creation of new object

                    ATBranch branchObj = BranchQuery(aBranchGuid, false);
                    ATConfigGroup cfgGroupDefaultObj = GetConfigGroupFromCacheNoLock(branchObj.GuidConfigGroupDefault, true);
                    // The name check is the same as on create, so a copy that keeps its source
                    // name in the same branch fails as not unique.
                    if (cfgGroupDefaultObj.Name == aConfigGroup.Name)
                        throw new ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(cfgGroupDefaultObj.ObjectGuid.ToString()));
                    List<ATConfigGroup> cfgGroups = creParams.manContainer.ConfigGroupGetAll(branchObj.GuidConfigGroupDefault);
                    foreach (ATConfigGroup conGro in cfgGroups)
                    {
                        if (conGro.Name == aConfigGroup.Name)
                            throw new ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(conGro.ObjectGuid.ToString()));
                    }

                    //
                    // Source changing operations - Start Security Transaction
                    //
                    lock (MuxDBWrite)
                    {
                        //
                        // Create in container
                        //
                        /// step 1: container
                        CreateConfigGroup_Step1(branchObj.GuidConfigGroupDefault, aConfigGroup, ref creParams);

                        /// Duplicate templates *after* general structure creation
                        AddTemplatesToConfigGroup(origConfigGroup, aConfigGroup, "UserManager.BranchDuplicate");

                        /// step 2: create group for standard users, set config group properties
                        CreateConfigGroup_Step2_Security(branchObj, aConfigGroup, cfgGroupDefaultObj.GuidContactList, ref creParams);
                    }

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupCreateNew", "End  branch {0} group {1}/{2}", new object[] { aBranchGuid, aConfigGroup.ObjectGuid, aConfigGroup.Name });
                    // The returned guid is the newly assigned one, not the guid of the source
                    // group.
                    return aConfigGroup.ObjectGuid;
                }
                catch (Exception lex)
                {
                    // Reverse creation steps!
                    CreateConfigGroup_RevertOnException(aConfigGroup, creParams);

                    UserLogServices.LOG_DEBUG("UserManager.ConfigGroupCreateNew", "End branch {0} group {1}/{2}. Exception: {3}", new object[] { aBranchGuid, aConfigGroup.ObjectGuid, aConfigGroup.Name, lex.Message });
                    if (lex is ATContainerExceptionContainerExists)
                        throw new ATException(ResX.Ids_ExceptionConfigGroupNotUniqueObj(aConfigGroup.Name), lex);
                    else
                        throw new ATException(ResX.Ids_ExceptionConfigGroupCreateObj, lex);
                }
            }
        }

        #endregion

        #region ConfigGroupGetPath

        /// <summary>
        /// Builds a display path: "Branch &gt; Group" for an ordinary group, or only the branch
        /// name for a group with no ConfigGroupDefault set. For example, branch "North" with group
        /// "Sales" gives "North &gt; Sales".
        /// </summary>
        public string ConfigGroupGetPath(ATGuid a_guid)
        {
            try
            {
                ATConfigGroup cg = null;
                if ((cg = ConfigGroupQuery(a_guid, false, true, false)) != null)
                {
                    ATBranch b = null;
                    if ((b = BranchQuery(cg.GuidBranch, false)) != null)
                    {
                        if (cg.ConfigGroupDefault == null)
                            return b.Name;
                        else
                            return b.Name + " > " + cg.Name;
                    }
                }
            }
            catch
            {
            }
            // Reached on any exception, or when a lookup returns null; callers must handle a null
            // result.
            return null;
        }

        #endregion

        /// <summary>
        /// Returns the name of the branch that owns the config group, found through the group's
        /// GuidBranch; any failure gives null.
        /// </summary>
        public string ConfigGroupGetBranchName(ATGuid a_guid)
        {
            try
            {
                ATConfigGroup cg = null;
                if ((cg = ConfigGroupQuery(a_guid, false, true, false)) != null)
                {
                    ATBranch b = null;
                    if ((b = BranchQuery(cg.GuidBranch, false)) != null)
                    {
                        return b.Name;
                    }
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
