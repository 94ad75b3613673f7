/*
 * Creates branches for the user manager. BranchCreateNew builds a branch from scratch,
 * BranchDuplicate copies the config groups of an existing branch, and BranchCreateWellKnown has
 * the web meeting, federation and call center managers create their fixed branches. Both create
 * paths fill one CCreateBranchParams object with every manager and every guid they create, in a
 * fixed order: CreateBranch_Step1, then Step2 for the default config group, then the templates,
 * then Step3 for security. If a step throws, CreateBranch_RevertOnException deletes each object
 * whose guid was recorded. Branch work runs under MuxBranch, with the database steps nested under
 * MuxBranch and then MuxDBWrite.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Net.Mime;
using System.Text.RegularExpressions;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Collections.Concurrent;
using AtlasCltExport;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Authentication;
using CALBEREL.Atlas.Cache;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Contact;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.Functions;
using CALBEREL.Atlas.HealthManagement;
using CALBEREL.Atlas.Identifications;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.Model;
using CALBEREL.Atlas.Networks;
using CALBEREL.Atlas.Priv.User;
using CALBEREL.Atlas.Redundancy;
using CALBEREL.Atlas.Res;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Sec;
using CALBEREL.Atlas.SecEx;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Srv;
using CALBEREL.Atlas.Tel;
using CALBEREL.Atlas.Telephony;
using CALBEREL.Atlas.Tenant;
using CALBEREL.Atlas.TelProviderBase;
using CALBEREL.Atlas.Text;
using CALBEREL.Atlas.UserMgmt;
using CALBEREL.Atlas.UserPresence;
using CALBEREL.Atlas.Web;
using CALBEREL.Atlas.HealthManagementDb;
using XpTel3Net;
using Microsoft.Practices.Unity;
using System.Linq.Expressions;

namespace CALBEREL.Atlas.User
{
public sealed partial class UMMain : IUMInternal,
                             IATUserManager,
                             IATAdministratorManager,
                             IATBranchManager,
                             IATUserRelationshipManager,
                             IATBranchRelationshipManager,
                             IATUserPhotoManager,
                             IATUserClientDataManager,
                             IATWebUserManager,
                             IATFederationExtUserManager,
                             IATCallCenterUserManager,
                             CALBEREL.Atlas.Security.IATNetAuthentication,
                             CALBEREL.Atlas.Security.IATSecUserManager,
                             IATGeneralSettings,
                             CALBEREL.Atlas.HealthManagement.IATHealthClient
{
  /// <summary>
  /// Builds the unsaved default config group under a_params.gBranch and then persists it. For the
  /// web meeting branch and the call center branch, and for the federation branch only while
  /// federation is activated, the group's guid is replaced by the fixed guid from ATServices.
  /// </summary>
  void CreateBranch_Step2_StandardConfigGroup(ref CCreateBranchParams   a_params)
  {
    if(a_params == null)
      throw new ArgumentNullException("a_params");

    a_params.objCfgGroupStandard = a_params.manContainer.ConfigGroupGetNew(a_params.gBranch);

    if(a_params.gBranch == ATServices.WebMeetingBranchGuid)                         // Create web meeting config group
      a_params.objCfgGroupStandard.ObjectGuid = ATServices.WebMeetingDefaultGroupGuid;
    
    if((a_params.gBranch == ATServices.FederationExtBranchGuid) && ATConfigFile.IsFederationActivated)                         // Create federation config group
      a_params.objCfgGroupStandard.ObjectGuid = ATServices.FederationExtDefaultGroupGuid;   

    if (a_params.gBranch == ATServices.CallCenterBranchGuid)
      a_params.objCfgGroupStandard.ObjectGuid = ATServices.CallCenterDefaultGroupGuid;

    // Runs after the guid overrides so the name carries the final guid, for example "CG " followed
    // by the call center default group guid.
    a_params.objCfgGroupStandard.ObjectName = "CG " + a_params.objCfgGroupStandard.ObjectGuid.ToString();
    a_params.objCfgGroupStandard.Name = ResX.Ids_DefaultConfigGroupName;
    a_params.objCfgGroupStandard.Description = ResX.Ids_DefaultConfigGroupDescr;
    a_params.objCfgGroupStandard.Type = "default";
    // Starts with no template guids; the caller adds them to this in-memory object after this step
    // returns, and Step3 copies them to the stored group.
    a_params.objCfgGroupStandard.ClearTemplatesGuids();
    
    a_params.gCfgGroup = a_params.manContainer.ContainerCreate(a_params.gBranch, a_params.objCfgGroupStandard);

    // The guid returned by ContainerCreate must match the guid on the object, including any forced
    // well-known guid; a mismatch throws, and the caller's catch then reverts.
    if(a_params.objCfgGroupStandard.ObjectGuid != a_params.gCfgGroup)
      throw new ArgumentOutOfRangeException("a_params.objCfgGroupStandard.ObjectGuid");

    SetTemplateCollectorInheritance(a_params.gCfgGroup, false, "UserManager.BranchCreate/Duplicate");

    // Creates a child "_Templates" container under the new config group and records its guid in
    // a_params, so revert can delete it and Step3 can store it on the group.
    ATConfigGroupTemplateContainer objTemplateContainerCfgGroup = a_params.manContainer.ConfigGroupTemplateContainerGetNew(a_params.gCfgGroup, "_Templates", "");

    a_params.gTemplateContainerCfgGroup = a_params.manContainer.ContainerCreate(a_params.gCfgGroup, objTemplateContainerCfgGroup);

    // Sets only the in-memory object that the caller passes to the template helpers; the stored
    // config group gets this guid in Step3.
    a_params.objCfgGroupStandard.GuidTemplateContainer = a_params.gTemplateContainerCfgGroup;
  }



  /// <summary>
  /// Needs gBranch, gCfgGroup, objCfgGroupStandard and gTemplateContainerBranch from the earlier
  /// steps. Each created guid goes into a_params as soon as its call returns, so a later failure
  /// can be reverted. The method creates three security groups, two resource containers and four
  /// role holders, then writes their guids into the stored branch and config group.
  /// </summary>
  void CreateBranch_Step3_Security(ATBranch a_branchObj, ref CCreateBranchParams a_params)
  {
    if(a_branchObj == null)
      throw new System.ArgumentNullException("a_branchObj");

    if(a_params == null)
      throw new System.ArgumentNullException("a_params");

    string              strSecGroupName;

    strSecGroupName = BuildSecurityGroupName(a_branchObj.Name, "", ResX.Ids_BranchSecGroupUsers);

    ATGroupSerial       objSecGroupBranchUsers = GroupGetNew(a_params.gBranch, strSecGroupName                  , ResX.Ids_BranchSecGroupUsersDescr);
    // For the well-known branches the users group gets a fixed guid, and its ObjectName becomes
    // that guid as text.
    if(a_params.gBranch == ATServices.WebMeetingBranchGuid)
    {
      objSecGroupBranchUsers.ObjectGuid = ATServices.WebMeetingBranchUsersGuid;
      objSecGroupBranchUsers.ObjectName = objSecGroupBranchUsers.ObjectGuid.ToString();
    }
    if ((a_params.gBranch == ATServices.FederationExtBranchGuid) && ATConfigFile.IsFederationActivated)
    {
      objSecGroupBranchUsers.ObjectGuid = ATServices.FederationExtBranchUsersGuid;
      objSecGroupBranchUsers.ObjectName = objSecGroupBranchUsers.ObjectGuid.ToString();
    }
    if (a_params.gBranch == ATServices.CallCenterBranchGuid)
    {
      objSecGroupBranchUsers.ObjectGuid = ATServices.CallCenterBranchUsersGuid;
      objSecGroupBranchUsers.ObjectName = objSecGroupBranchUsers.ObjectGuid.ToString();
    }

    objSecGroupBranchUsers.Type = "XSGroupTypeBranchUsers";
    a_params.gUsers = Priv_GroupCreate(a_params.gBranch, objSecGroupBranchUsers, false);     //Security Group Branch Users

    strSecGroupName = BuildSecurityGroupName(a_branchObj.Name, "", ResX.Ids_BranchSecGroupAdmins);

    // The admins group gets no fixed-guid override for any branch.
    ATGroupSerial       objSecGroupBranchAdmins = GroupGetNew(a_params.gBranch, strSecGroupName                  , ResX.Ids_BranchSecGroupAdminsDescr);
    objSecGroupBranchAdmins.Type = "XSGroupTypeBranchAdmins";
    a_params.gAdmins = Priv_GroupCreate(a_params.gBranch, objSecGroupBranchAdmins, false);  //Security Group Branch Admins

    strSecGroupName = BuildSecurityGroupName(a_branchObj.Name, a_params.objCfgGroupStandard.Name, ResX.Ids_ConfigGroupSecGroupUsers);

    ATGroupSerial       objSecGroupCfgGroupUsers = GroupGetNew(a_params.gCfgGroup, 
                                                               strSecGroupName, 
                                                               ResX.Ids_ConfigGroupSecGroupUsersDescr);
    // Fixed guids for the config-group users group. Unlike the users group above, the federation
    // case here does not test IsFederationActivated.
    if( a_params.gBranch == ATServices.WebMeetingBranchGuid )
    {
      objSecGroupCfgGroupUsers.ObjectGuid = ATServices.WebMeetingDefaultGroupUsersGuid;
      objSecGroupCfgGroupUsers.ObjectName = objSecGroupCfgGroupUsers.ObjectGuid.ToString();
    }

    if (a_params.gBranch == ATServices.FederationExtBranchGuid)
    {
      objSecGroupCfgGroupUsers.ObjectGuid = ATServices.FederationExtDefaultGroupUsersGuid;
      objSecGroupCfgGroupUsers.ObjectName = objSecGroupCfgGroupUsers.ObjectGuid.ToString();
    }

    if (a_params.gBranch == ATServices.CallCenterBranchGuid)
    {
      objSecGroupCfgGroupUsers.ObjectGuid = ATServices.CallCenterDefaultGroupUsersGuid;
      objSecGroupCfgGroupUsers.ObjectName = objSecGroupCfgGroupUsers.ObjectGuid.ToString();
    }

    objSecGroupCfgGroupUsers.Type = "XSGroupTypeCfgGroupUsers";
    a_params.gUsersCfgGroup = Priv_GroupCreate(a_params.gCfgGroup, objSecGroupCfgGroupUsers, false);      //Security Group Configuration Group Users

    // Links the two users groups, with the branch users group passed first.
    GroupMemberAddGroup(a_params.gUsers, a_params.gUsersCfgGroup, false);

    // The resource containers are inserted directly under the config group with fixed cn names;
    // their guids are read from the objects after Insert.
    CfgGroupResourceContainer objResContainer = new CfgGroupResourceContainer();
    objResContainer.Insert("cn=ResourceContainer", a_params.gCfgGroup);
    a_params.gResContainer = objResContainer.ObjectGuid;

    CfgGroupResourceContainer objResContainerVip = new CfgGroupResourceContainer();
    objResContainerVip.Insert("cn=ResourceContainerVIP", a_params.gCfgGroup);
    a_params.gResContainerVip = objResContainerVip.ObjectGuid;

    // Re-reads the branch stored by Step1 instead of writing to a_branchObj; if it is missing,
    // this throws ContainerNotFound and the caller reverts.
    ATBranch objBranch = a_params.manContainer.ContainerGet(a_params.gBranch) as ATBranch;
    if(objBranch == null)
    {
      ATResourceString objExceptionMsg = ResX.Ids_ExceptionContainerNotFoundGuidObj(a_params.gBranch);
      throw new ATContainerExceptionContainerNotFound(objExceptionMsg);
    }

    ATGuid g;
    
    // Each role holder gets a new guid made here and passed to CreateRoleHolder; the guid is
    // stored in a_params only after the call returns. The unknown-person holder lives in the VIP
    // container and covers GroupXSAllGuid.
    g = ATGuid.NewGuid();
    ATSearchListGuid listUnknownPerson = new ATSearchListGuid();
    listUnknownPerson.Add(ATServices.GroupXSAllGuid);
    a_params.manRoleHolder.CreateRoleHolder(a_params.gResContainerVip,
                                            g,
                                            "RoleHolderUnknownPerson",
                                            ATServices.RoleUnknownPerson,
                                            listUnknownPerson);
    a_params.gRoleHolderUnknownPerson = g;

    // External-person and coworker holders go into the normal resource container and differ only
    // in role and member group.
    g = ATGuid.NewGuid();
    ATSearchListGuid listExternalPerson = new ATSearchListGuid();
    listExternalPerson.Add(ATServices.GroupXSExternalContacts);
    a_params.manRoleHolder.CreateRoleHolder(a_params.gResContainer, 
                                            g,
                                            "RoleHolderExternalPerson",
                                            ATServices.RoleExternalPerson,
                                            listExternalPerson);
    a_params.gRoleHolderExternalPerson = g;

    g = ATGuid.NewGuid();
    ATSearchListGuid listCoworker = new ATSearchListGuid();
    listCoworker.Add(ATServices.GroupXSUserGuid);
    a_params.manRoleHolder.CreateRoleHolder(a_params.gResContainer, 
                                            g, 
                                            "RoleHolderCoworker", 
                                            ATServices.RoleCoworker, 
                                            listCoworker);
    a_params.gRoleHolderCoworker = g;

    // Uses the same coworker role, but its list holds only this branch's users group, so it covers
    // coworkers of this branch rather than GroupXSUserGuid.
    g = ATGuid.NewGuid();
    ATSearchListGuid listCoworkerOwnBranch = new ATSearchListGuid();
    listCoworkerOwnBranch.Add(a_params.gUsers);
    a_params.manRoleHolder.CreateRoleHolder(a_params.gResContainer,
                                            g,
                                            "RoleHolderCoworkerOwnBranch",
                                            ATServices.RoleCoworker,
                                            listCoworkerOwnBranch);
    a_params.gRoleHolderCoworkerOwnBranch = g;

    objBranch.GuidConfigGroupDefault    = a_params.gCfgGroup;
    objBranch.GuidSecGroupAdmins        = a_params.gAdmins;
    objBranch.GuidSecGroupUsers         = a_params.gUsers;
    // gTemplateContainerBranch comes from CreateBranch_Step1; the workstation guid is taken from
    // the caller's object, not the stored one.
    objBranch.GuidTemplateContainer     = a_params.gTemplateContainerBranch;
    objBranch.GuidWorkstation           = a_branchObj.GuidWorkstation;

    a_params.manContainer.ContainerSave(objBranch);

    // Re-reads the config group saved in Step2 so the security, resource and role holder guids are
    // written on the stored copy.
    ATConfigGroup objCfgGroup = a_params.manContainer.ContainerGet(a_params.gCfgGroup) as ATConfigGroup;
    if(objCfgGroup == null)
    {
      ATResourceString objExceptionMsg = ResX.Ids_ExceptionContainerNotFoundGuidObj(a_params.gCfgGroup);
      throw new ATContainerExceptionContainerNotFound(objExceptionMsg);
    }

    objCfgGroup.GuidSecGroupUsers                       = a_params.gUsersCfgGroup;
    objCfgGroup.GuidBranch                              = a_params.gBranch;
    objCfgGroup.GuidSecGroupBranchUsers                 = a_params.gUsers;
    objCfgGroup.GuidTemplateContainer                   = a_params.gTemplateContainerCfgGroup;
    objCfgGroup.GuidResContainer                        = a_params.gResContainer;
    objCfgGroup.GuidResContainerVip                     = a_params.gResContainerVip;
    objCfgGroup.GuidRoleHolderCoworker                  = a_params.gRoleHolderCoworker;
    objCfgGroup.GuidRoleHolderCoworkerOwnBranch         = a_params.gRoleHolderCoworkerOwnBranch;
    objCfgGroup.GuidRoleHolderExternalPerson            = a_params.gRoleHolderExternalPerson;
    objCfgGroup.GuidRoleHolderUnknownPerson             = a_params.gRoleHolderUnknownPerson;

    // Copies the template guids the caller added to objCfgGroupStandard between Step2 and Step3.
    objCfgGroup.CopyTemplatesGuidsFrom(a_params.objCfgGroupStandard);

    a_params.manContainer.ContainerSave(objCfgGroup);

    UpdateContactListTemplateAfterCreate(objCfgGroup, ATGuid.Empty, "UserManager.BranchCreate/Duplicate");
  }

  /// <summary>
  /// Each delete sits in its own try with an empty catch, so one failure does not stop the rest,
  /// and each guid or null check skips objects that were not recorded. Dependent objects go first:
  /// groups, config group templates and containers, resource containers, the config group, branch
  /// templates and their container, and the branch last. Only a failed branch delete is logged.
  /// </summary>
  void CreateBranch_RevertOnException(ATBranch a_branchObj, CCreateBranchParams a_params)
  {
    try{if(a_params.gUsersCfgGroup                != ATGuid.EmptyGuid())Priv_GroupDelete(a_params.gUsersCfgGroup, false)     ;}catch{}

    try{if(a_params.gUsers                        != ATGuid.EmptyGuid())Priv_GroupDelete(a_params.gUsers, false)             ;}catch{}

    try{if(a_params.gAdmins                       != ATGuid.EmptyGuid())Priv_GroupDelete(a_params.gAdmins, false)            ;}catch{}

    // objCfgGroupStandard is set once Step2 has started, so its templates are removed even if the
    // group itself was never saved.
    try{if(a_params.objCfgGroupStandard           != null             )DeleteTemplatesFromConfigGroup(a_params.objCfgGroupStandard , "UserManager.BranchCreate/Duplicate");}catch{}

    try{if(a_params.gTemplateContainerCfgGroup    != ATGuid.EmptyGuid())a_params.manContainer.ContainerDelete(a_params.gTemplateContainerCfgGroup);}catch{}

    try{
      if( a_params.gResContainer != ATGuid.EmptyGuid() )
      {
        // A resource container is loaded by guid with Read before Delete is called on it.
        CfgGroupResourceContainer  objCfgGroupResourceContainer = new CfgGroupResourceContainer();
        objCfgGroupResourceContainer.Read(a_params.gResContainer);
        objCfgGroupResourceContainer.Delete();
      }
    }
    catch{}

    try{ if(a_params.gResContainerVip             != ATGuid.EmptyGuid())
      {
        CfgGroupResourceContainer  objCfgGroupResourceContainerVip = new CfgGroupResourceContainer();
        objCfgGroupResourceContainerVip.Read(a_params.gResContainerVip);
        objCfgGroupResourceContainerVip.Delete();
      }
    }catch{}

    try{if(a_params.gCfgGroup                     != ATGuid.EmptyGuid())a_params.manContainer.ContainerDelete(a_params.gCfgGroup)         ;}catch{}

    try{if(a_branchObj                            != null             )DeleteTemplatesFromBranch(a_branchObj, "UserManager.BranchCreate/Duplicate")       ;}catch{}

    try{if(a_params.gTemplateContainerBranch      != ATGuid.EmptyGuid())a_params.manContainer.ContainerDelete(a_params.gTemplateContainerBranch);}catch{}

    // Only this failure is reported, as a warning with the branch guid and the exception message.
    try{if(a_params.gBranch                       != ATGuid.EmptyGuid())a_params.manContainer.ContainerDelete(a_params.gBranch)             ;}
    catch(Exception objExc)
    {
      UserLogServices.LOG_WARNING("UserManager.BranchCreate/Duplicate", "ids_EmptyResource", "Cannot delete branch " + a_params.gBranch.ToString() + ". " + objExc.Message);
    }
  }


  // ***********************************************
  // IATBranchManager
  // ***********************************************

  /// <summary>
  /// Creates the well known branches.
  /// </summary>
  public void BranchCreateWellKnown()
  {
    // Passes this manager to each well-known branch creator; the federation branch is created only
    // while federation is activated.
    TempWebUserManager.CreateBranch(this);

    if (ATConfigFile.IsFederationActivated)
      TempFederationExtUserManager.CreateBranch(this);

    CallCenterUserManager.CreateBranch(this);
  }

  /// <summary>
  /// Creates a new branch, its associated config group and their security roles.
  /// </summary>
  /// <param name="aObject">The a object.</param>
  /// <exception cref="ArgumentNullException"></exception>
  /// <exception cref="ArgumentOutOfRangeException"></exception>
  /// <exception cref="ATContainerExceptionContainerNotFound"></exception>
  /// <exception cref="ATContainerExceptionContainerExists"></exception>
  /// <exception cref="ATException"></exception>
  public void BranchCreateNew(ATBranch aObject)
  {
    if (aObject == null)
      throw new ArgumentNullException("aObject");

    UserLogServices.LOG_DEBUG("UserManager.BranchCreateNew", "Begin {0}", aObject.ObjectGuid);

    // Created before the lock and the try so the catch block can hand the same partly filled
    // params to the revert.
    CCreateBranchParams a_params = new CCreateBranchParams();
    a_params.manContainer = GetContainerManager();
    a_params.manRole = GetRoleManager();
    a_params.manRoleHolder = GetRoleHolderManager();

    // Holds MuxBranch from the name check through creation, so another create in this class cannot
    // add the same name between check and create.
    lock (MuxBranch)
    {
      try
      {
        // An empty guid is replaced with a new one; a caller-supplied guid is kept.
        if (aObject.ObjectGuid == ATGuid.EmptyGuid())
        {
          aObject.ObjectGuid = ATGuid.NewGuid();
        }

        // Thrown inside the try, so the caller gets an ATException with the branch-create message
        // that wraps this exception.
        if (string.IsNullOrWhiteSpace(aObject.Name))
        {
          throw new ArgumentOutOfRangeException("aObject.Name");
        }

        aObject.ObjectName = "Branch " + aObject.ObjectGuid.ToString();

        // Names are compared with ordinal, case-sensitive string equality, so "Sales" blocks a
        // second "Sales" but not "sales".
        List<ATBranch> branchList = BranchQueryAll(false, false, true);
        foreach (var objB in branchList)
        {
          if (objB.Name == aObject.Name)
          {
            throw new ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(objB.ObjectGuid.ToString()));
          }
        }

        // License timestamp and adapted functions are set before Step1, so the branch is stored
        // with them.
        aObject.LicenseTimestamp = GetLicenseTimestamp();
        AdaptBranchFunctions(aObject);

        // MuxDBWrite is always taken inside MuxBranch here, which fixes the order in which the two
        // locks are taken.
        lock (MuxDBWrite)
        {
          CreateBranch_Step1(aObject, ref a_params);
          CreateBranch_Step2_StandardConfigGroup(ref a_params);
          // Templates must be added after Step2 creates objCfgGroupStandard and before Step3
          // copies its template guids to the stored group.
          AddTemplatesToConfigGroup(a_params.objCfgGroupStandard, GetDefaultUserLanguage(), ATUserPasswordComplexity.LowSecure,
                                    GetDefaultAnnouncementLanguage(), true, "UserManager.BranchCreateNew");
          UpdateWorkstationTemplateFunctions(a_params.objCfgGroupStandard, aObject.Functions,
                                             new List<string>(), "UserManager.BranchCreateNew");
          UpdateTemplateCollectorList(a_params.objCfgGroupStandard,
                                      ATWorkstationManager.GetConfigGroupTeamplateFunctions(),
                                      "UserManager.BranchCreateNew");
          CreateBranch_Step3_Security(aObject, ref a_params);

          // Failures in the authentication map refresh and in the license notification are only
          // logged; the branch stays created and no revert runs.
          try
          {
            Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
          }
          catch (Exception objExceptionAuth)
          {
            UserLogServices.LOG_WARNING("UserManager.BranchCreateNew", "ids_EmptyResource", "Authentication error. Branch: " + aObject.ObjectGuid.ToString() + ", " + aObject.Name + ". Exception: " + objExceptionAuth.Message);
          }

          try
          {
            License.OnBranchCreated(this, aObject);
          }
          catch (Exception objExcLicense)
          {
            UserLogServices.LOG_WARNING("UserManager.BranchCreateNew", "ids_EmptyResource", "Licence error. Branch: " + aObject.ObjectGuid.ToString() + ", " + aObject.Name + ". Exception: " + objExcLicense.Message);
          }
        }
        UserLogServices.LOG_DEBUG("UserManager.BranchCreateNew", "End {0}", aObject.ObjectGuid);
      }
      catch (Exception a_objExc)
      {
        // Reverts before wrapping. A duplicate name is reported with the branch-not-unique message
        // for aObject.Name; every other failure gets the general branch-create message.
        CreateBranch_RevertOnException(aObject, a_params);
        UserLogServices.LOG_DEBUG("UserManager.BranchCreateNew", "End. Exception {0}", a_objExc.Message);
        if (a_objExc is ATContainerExceptionContainerExists)
        {
          throw new ATException(ResX.Ids_ExceptionBranchNotUniqueObj(aObject.Name), a_objExc);
        }
        throw new ATException(ResX.Ids_ExceptionBranchCreateObj, a_objExc);
      }
    }
  }

  /// <summary>
  /// Creates a new branch with copying the configuration and the security object of the given branch.
  /// </summary>
  /// <param name="aGuid">The given branch guid.</param>
  /// <param name="aName">The duplicated branch's name.</param>
  /// <param name="aDescription">The duplicated branch's description.</param>
  /// <returns>The created branch's guid.</returns>
  public ATGuid BranchDuplicate(ATGuid aGuid, string aName, string aDescription)
  {
    // Argument checks run before any lock; a whitespace-only name fails with
    // ArgumentOutOfRangeException.
    if (aName == null)
      throw new ArgumentNullException("aName");

    if (aDescription == null)
      throw new ArgumentNullException("aDescription");

    if(string.IsNullOrWhiteSpace(aName))
      throw new ArgumentOutOfRangeException("aName");

    UserLogServices.LOG_DEBUG("UserManager.BranchDuplicate", "Begin {0}, {1}", aGuid, aName);

    List<ATBranch> branchList = BranchQueryAll(false, false, true);
    foreach (var objB in branchList)
    {
      if (objB.Name == aName)
      {
        throw new ATContainerExceptionContainerExists(ResX.Ids_ExceptionBranchNotUniqueObj(aName));
      }
    }

    ATBranch objBranch = null;
    List<ATConfigGroup> cfgGroupList = null;
    CCreateBranchParams a_params = new CCreateBranchParams();
    a_params.manContainer = GetContainerManager();
    a_params.manRole = GetRoleManager();
    a_params.manRoleHolder = GetRoleHolderManager();

    lock (MuxBranch)
    {
      try
      {
        // Reads the source branch and its config groups; nothing has been created yet, so a
        // failure is wrapped without a revert.
        objBranch =  BranchQuery(aGuid, false);
        cfgGroupList = ConfigGroupQueryAll(aGuid, false, true, true);
      }
      catch (Exception queryException)
      {
        UserLogServices.LOG_DEBUG("UserManager.BranchDuplicate", "End {0}. Cannot query branch. Exception: {1}", aName, queryException.Message);
        throw new ATException(ResX.Ids_ExceptionBranchQueryObj, queryException);
      }

      // The queried source object is reused as the new branch: it gets a new guid, the new name
      // and description, and zero users and license counts.
      objBranch.Name = aName;
      objBranch.Description = aDescription;
      objBranch.ObjectGuid = ATGuid.NewGuid();
      objBranch.UserCount = 0;
      objBranch.LicenseTimestamp = string.Empty;
      objBranch.LicenseCountFax = 0;
      objBranch.LicenseCountVoicemail = 0;
      objBranch.LicenseCountFoundation = 0;
      objBranch.LicenseCountFeature = 0;
      objBranch.LicenseCountFaxAssigned = 0;
      objBranch.LicenseCountVoicemailAssigned = 0;
      objBranch.LicenseCountFoundationAssigned = 0;
      objBranch.LicenseCountFeatureAssigned = 0;

      try
      {
        objBranch.ObjectName = "Branch " + objBranch.ObjectGuid.ToString();

        branchList = BranchQueryAll(false, false, true);
        foreach (var objB in branchList)
        {
          if (objB.Name == objBranch.Name)
          {
            throw new ATContainerExceptionContainerExists(ResX.Ids_ExceptionContainerExistsGuidObj(objB.ObjectGuid.ToString()));
          }
        }

        objBranch.LicenseTimestamp = GetLicenseTimestamp();
        AdaptBranchFunctions(objBranch);

        lock (MuxDBWrite)
        {
          CreateBranch_Step1(objBranch, ref a_params);
          CreateBranch_Step2_StandardConfigGroup(ref a_params);

          // The first config group of the source is treated as the default: its templates and
          // functions seed the new default group. An empty list makes the indexer throw, which the
          // catch below turns into a revert and an ATException.
          var cfgGroup = cfgGroupList[0];
          AddTemplatesToConfigGroup(cfgGroup, a_params.objCfgGroupStandard, "UserManager.BranchDuplicate");

          UpdateWorkstationTemplateFunctions(a_params.objCfgGroupStandard, cfgGroup.Functions,
                                             new List<string>(), "UserManager.BranchDuplicate");

          UpdateTemplateCollectorList(a_params.objCfgGroupStandard,
                                      ATWorkstationManager.GetConfigGroupTeamplateFunctions(),
                                      "UserManager.BranchDuplicate");

          CreateBranch_Step3_Security(objBranch, ref a_params);
        }
        UserLogServices.LOG_DEBUG("UserManager.BranchDuplicate", "Branch {0}/{1} and default config group successfully created", objBranch.ObjectGuid, objBranch.Name);
      }
      catch (Exception exc)
      {
        // objBranch is non-null here because the query above succeeded, so the branch templates
        // are included in the revert.
        CreateBranch_RevertOnException(objBranch, a_params);
        UserLogServices.LOG_DEBUG("UserManager.BranchDuplicate", "End {0}/{1}. Cannot create branch or default config group. Exception: {2}", objBranch.ObjectGuid, objBranch.Name, exc.Message);
        if (exc is ATContainerExceptionContainerExists)
        {
          throw new ATException(ResX.Ids_ExceptionBranchNotUniqueObj(objBranch.Name), exc);
        }
        throw new ATException(ResX.Ids_ExceptionBranchCreateObj, exc);
      }
    }

    // Runs after MuxBranch is released and starts at index 1 because index 0 already seeded the
    // default group; each failed copy is logged and skipped, and the branch is kept.
    for (int index = 1; index < cfgGroupList.Count; index++)
    {
      var cfgGroup = cfgGroupList[index];
      try
      {
        ConfigGroupDuplicate(objBranch.ObjectGuid, cfgGroup);
      }
      catch (Exception exc)
      {
        UserLogServices.LOG_WARNING("UserManager.BranchDuplicate", "ids_EmptyResource",
          "Cannot duplicate config group " + cfgGroup.Name + ". Branch: " + objBranch.ObjectGuid.ToString() + ", " +
          objBranch.Name + ". Exception: " + exc.Message);
      }
    }

    // Authentication maps and the license notification run under MuxDBWrite only, and as in
    // BranchCreateNew their failures are only logged.
    lock (MuxDBWrite)
    {
      try
      {
        Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
      }
      catch (Exception objExceptionAuth)
      {
        UserLogServices.LOG_WARNING("UserManager.BranchDuplicate", "ids_EmptyResource",
          "Authentication error. Branch: " + objBranch.ObjectGuid.ToString() + ", " + objBranch.Name + ". Exception: " +
          objExceptionAuth.Message);
      }

      try
      {
        License.OnBranchCreated(this, objBranch);
      }
      catch (Exception objExcLicense)
      {
        UserLogServices.LOG_WARNING("UserManager.BranchDuplicate", "ids_EmptyResource",
          "Licence error. Branch: " + objBranch.ObjectGuid.ToString() + ", " + objBranch.Name + ". Exception: " +
          objExcLicense.Message);
      }
    }

    UserLogServices.LOG_DEBUG("UserManager.BranchDuplicate", "End. New branch created: {0} {1}", objBranch.ObjectGuid, objBranch.Name);
    return objBranch.ObjectGuid;

  }
}
}
