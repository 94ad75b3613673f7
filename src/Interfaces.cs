/*
 * Declares the contracts through which callers reach the user manager's services by interface
 * instead of by concrete class. The user, workstation and team-role contracts mostly look things
 * up by ATGuid, with a few writes; the language contract resolves a per-user or default language.
 * Ten of the interfaces declare no members and serve only as types.
 */
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Template;

// The service interfaces of the user manager. Each holds the members that code calls through it;
// UMMain (and ATWorkstationManager, ATUserLanguageManager, ATTeamRoleManager, ATCltServices) implement them.
namespace CALBEREL.Atlas.User
{
  public interface IATUserManager
  {
    void UserChangePassword(ATGuid a_guid, string a_cryptString);
    /// <summary>
    /// A call with only a guid uses NormalUser as the include flag, leaves out soft-deleted web
    /// users and excludes no flags; UserExists takes the same defaults. These defaults are compiled
    /// into each call site, so changing them affects only recompiled callers.
    /// </summary>
    ATUserSerial UserGet(ATGuid a_userGuid, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser, bool a_bSoftDeletedWebUser = false, ATUserIncludeFlag a_userExcludeFlag = ATUserIncludeFlag.None);
    bool UserExists(ATGuid aUserGuid, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser, bool a_bSoftDeletedWebUser = false, ATUserIncludeFlag a_userExcludeFlag = ATUserIncludeFlag.None);
    List<ATGuid> UserGetByConfigGroup(IReadOnlyList<ATGuid> aListConfigGroupGuids);
    ATGuid UserGetPublicContainer(ATGuid aGuid);
    /// <summary>
    /// Returns both containers through out parameters plus a bool, while UserGetPublicContainer
    /// returns only the public one.
    /// </summary>
    bool UserGetResourceContainer(ATGuid aGuid, out ATGuid aPublicContainer, out ATGuid aPrivateContainer);
    string UserGetName(ATGuid guid, bool addAccountName = true, bool addConfigGroupPath = false);
    /// <summary>
    /// Callers read the results as Item1, Item2 and Item3, so reordering the type arguments changes
    /// what each item holds.
    /// </summary>
    Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool> RelationshipUserGetContactV6(ATGuid aUserGuid, ATUri aContact);
  }

  public interface IATAdministratorManager { }
  public interface IATBranchManager { }
  public interface IATUserRelationshipManager { }
  public interface IATBranchRelationshipManager { }
  public interface IATUserPhotoManager { }
  public interface IATUserClientDataManager { }
  public interface IATWebUserManager { }
  public interface IATFederationExtUserManager { }
  public interface IATCallCenterUserManager { }
  public interface IATGeneralSettings { }

  public interface IATWorkstationManager
  {
    ATGuid CreateTemplate(ATWorkstationTemplate aWorkstationTemplate);
    bool SaveTemplate(ATGuid aObjectId, ATWorkstationTemplate aWorkstationTemplate);
    ATWorkstationTemplate GetTemplate(ATGuid a_objectId);
  }

  public interface IATTeamRoleManager
  {
    ATTeamRoleInfo GetTeamRoleInfo(ATGuid a_teamObjectGuid);
    void RemoveTeam(ATGuid a_teamObjectGuid);
    Tuple<ATChangedGroupResult, ATChangedGroupResult> AddOrUpdate(ATTeamRoleInfo a_roleInfo, string a_teamName);
    HashSet<ATGuid> GetUsersOfGroupsRecursive(ATGuid a_groupGuid);
    /// <summary>
    /// This method and the next map in opposite directions between a configuration group and its
    /// user security group.
    /// </summary>
    ATGuid GetUserSecGroupOfConfigGroup(ATGuid a_configGroupGuid);
    ATGuid GetConfigGroupOfUserSecGroup(ATGuid a_userSecGroupGuid);
  }
}

namespace CALBEREL.Atlas.User.Language
{
  public interface IATUserLanguageManager
  {
    string GetUserLanguage(ATGuid a_userGuid);
    string GetDefaultLanguage();
    ATGuid CreateLanguageTemplate(ATLanguageTemplate a_template);
  }
}

namespace CALBEREL.Atlas.User.Service.Interface
{
  // The services a client provides for the management server (ATCltServices).
  public interface IATCltServices
  {
    string ChangePWD(string a_cryptValue);
    int QueryVersion(int[] a_clientVersions);
    string GetCurrentUserLanguage();
    void SetCurrentUserLanguage(string a_language);
    string[] GetAvailableLanguages();
    string GetSessionKey();
  }
}
