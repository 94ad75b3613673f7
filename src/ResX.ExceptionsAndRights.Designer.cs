namespace CALBEREL.Atlas.User {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed partial class ResX {
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_BranchSecGroupAdminsDescrObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_BranchSecGroupAdminsDescr");
            }
        }
        
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConfigGroupSecGroupUsersDescrObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ConfigGroupSecGroupUsersDescr");
            }
        }

        public static string Ids_ConfigGroupSecGroupUsersDescr {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ConfigGroupSecGroupUsersDescr");
            }
        }
        
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_BranchSecGroupAssistantsObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_BranchSecGroupAssistants");
            }
        }

        public static string Ids_BranchSecGroupAssistants {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_BranchSecGroupAssistants");
            }
        }
        
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_BranchSecGroupAssistantsDescrObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_BranchSecGroupAssistantsDescr");
            }
        }

        public static string Ids_BranchSecGroupAssistantsDescr {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_BranchSecGroupAssistantsDescr");
            }
        }
        
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConfigGroupSecGroupAssistantsObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ConfigGroupSecGroupAssistants");
            }
        }

        public static string Ids_ConfigGroupSecGroupAssistants {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ConfigGroupSecGroupAssistants");
            }
        }
        
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConfigGroupSecGroupAssistantsDescrObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ConfigGroupSecGroupAssistantsDescr");
            }
        }

        public static string Ids_ConfigGroupSecGroupAssistantsDescr {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ConfigGroupSecGroupAssistantsDescr");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ProductLanguageInfoObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ProductLanguageInfo", arg0);
        }

        public static string Ids_ProductLanguageInfo(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ProductLanguageInfo", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ProductLanguageInfo1Obj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ProductLanguageInfo1", arg0);
        }

        public static string Ids_ProductLanguageInfo1(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ProductLanguageInfo1", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionConfigGroupNotUniqueObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionConfigGroupNotUnique", arg0);
        }

        public static string Ids_ExceptionConfigGroupNotUnique(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionConfigGroupNotUnique", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionConfigGroupUpdateObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionConfigGroupUpdate");
            }
        }

        public static string Ids_ExceptionConfigGroupUpdate {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionConfigGroupUpdate");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionConfigGroupCreateObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionConfigGroupCreate");
            }
        }

        public static string Ids_ExceptionConfigGroupCreate {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionConfigGroupCreate");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionConfigGroupQueryObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionConfigGroupQuery");
            }
        }

        public static string Ids_ExceptionConfigGroupQuery {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionConfigGroupQuery");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionConfigGroupDeleteObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionConfigGroupDelete");
            }
        }

        public static string Ids_ExceptionConfigGroupDelete {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionConfigGroupDelete");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionBranchNotUniqueObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionBranchNotUnique", arg0);
        }

        public static string Ids_ExceptionBranchNotUnique(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionBranchNotUnique", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionBranchUpdateObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionBranchUpdate");
            }
        }

        public static string Ids_ExceptionBranchUpdate {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionBranchUpdate");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionBranchCreateObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionBranchCreate");
            }
        }

        public static string Ids_ExceptionBranchCreate {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionBranchCreate");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionBranchQueryObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionBranchQuery");
            }
        }

        public static string Ids_ExceptionBranchQuery {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionBranchQuery");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionBranchDeleteObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionBranchDelete");
            }
        }

        public static string Ids_ExceptionBranchDelete {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionBranchDelete");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionAdminNotUniqueNameObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionAdminNotUniqueName", arg0);
        }

        public static string Ids_ExceptionAdminNotUniqueName(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionAdminNotUniqueName", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionAdminNotUniqueAccountObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionAdminNotUniqueAccount", arg0);
        }

        public static string Ids_ExceptionAdminNotUniqueAccount(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionAdminNotUniqueAccount", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionAdminRoleObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionAdminRole");
            }
        }

        public static string Ids_ExceptionAdminRole {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionAdminRole");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_CantDeleteFileObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_CantDeleteFile", arg0, arg1);
        }

        public static string Ids_CantDeleteFile(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_CantDeleteFile", arg0, arg1);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_CantRenameFileObj(object arg0, object arg1, object arg2) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_CantRenameFile", arg0, arg1, arg2);
        }

        public static string Ids_CantRenameFile(object arg0, object arg1, object arg2) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_CantRenameFile", arg0, arg1, arg2);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseFileNotProcessedWrongHardwareIdObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_LicenseFileNotProcessedWrongHardwareId", arg0, arg1);
        }

        public static string Ids_LicenseFileNotProcessedWrongHardwareId(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LicenseFileNotProcessedWrongHardwareId", arg0, arg1);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionTemplateNotFoundObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionTemplateNotFound", arg0);
        }

        public static string Ids_ExceptionTemplateNotFound(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionTemplateNotFound", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ProductLicenenseInvalidSinceObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ProductLicenenseInvalidSince", arg0, arg1);
        }

        public static string Ids_ProductLicenenseInvalidSince(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ProductLicenenseInvalidSince", arg0, arg1);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ProductLicenenseValidUntilObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ProductLicenenseValidUntil");
            }
        }

        public static string Ids_ProductLicenenseValidUntil {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ProductLicenenseValidUntil");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_HardwareIdNetworkAdapterDoesNotExistsObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_HardwareIdNetworkAdapterDoesNotExists");
            }
        }

        public static string Ids_HardwareIdNetworkAdapterDoesNotExists {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_HardwareIdNetworkAdapterDoesNotExists");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseAddBranchBranchAlreadyExistsExceptionObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_LicenseAddBranchBranchAlreadyExistsException", arg0);
        }

        public static string Ids_LicenseAddBranchBranchAlreadyExistsException(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LicenseAddBranchBranchAlreadyExistsException", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseContingentDisabledExceptionObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_LicenseContingentDisabledException", arg0);
        }

        public static string Ids_LicenseContingentDisabledException(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LicenseContingentDisabledException", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseBranchDoesNotExistsExceptionObj(object arg0, object arg1, object arg2) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_LicenseBranchDoesNotExistsException", arg0, arg1, arg2);
        }

        public static string Ids_LicenseBranchDoesNotExistsException(object arg0, object arg1, object arg2) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LicenseBranchDoesNotExistsException", arg0, arg1, arg2);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_CannotSetValueObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_CannotSetValue", arg0);
        }

        public static string Ids_CannotSetValue(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_CannotSetValue", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_CannotSetUnknownValueObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_CannotSetUnknownValue");
            }
        }

        public static string Ids_CannotSetUnknownValue {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_CannotSetUnknownValue");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_MonitorNumbersAfterTeamPickupObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_MonitorNumbersAfterTeamPickup");
            }
        }

        public static string Ids_MonitorNumbersAfterTeamPickup {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_MonitorNumbersAfterTeamPickup");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_MyGlobalAssistantObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_MyGlobalAssistant");
            }
        }

        public static string Ids_MyGlobalAssistant {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_MyGlobalAssistant");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_AllowGlobalAssistantObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_AllowGlobalAssistant");
            }
        }

        public static string Ids_AllowGlobalAssistant {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_AllowGlobalAssistant");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DefaultRelationshipForExternalObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "Ids_DefaultRelationshipForExternal");
            }
        }

        public static string Ids_DefaultRelationshipForExternal {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "Ids_DefaultRelationshipForExternal");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DefaultRelationshipForOtheBranchesObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "Ids_DefaultRelationshipForOtheBranches");
            }
        }

        public static string Ids_DefaultRelationshipForOtheBranches {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "Ids_DefaultRelationshipForOtheBranches");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DefaultRelationshipForOwnBranchObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "Ids_DefaultRelationshipForOwnBranch");
            }
        }

        public static string Ids_DefaultRelationshipForOwnBranch {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "Ids_DefaultRelationshipForOwnBranch");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_CannotChangePrivateRelationshipObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_CannotChangePrivateRelationship");
            }
        }

        public static string Ids_CannotChangePrivateRelationship {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_CannotChangePrivateRelationship");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_WellknownGroupXSGlobalAssistantsDescrObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_wellknownGroupXSGlobalAssistantsDescr");
            }
        }

        public static string Ids_WellknownGroupXSGlobalAssistantsDescr {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSGlobalAssistantsDescr");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_WellknownGroupXSGlobalAssistantsDisplNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_wellknownGroupXSGlobalAssistantsDisplName");
            }
        }

        public static string Ids_WellknownGroupXSGlobalAssistantsDisplName {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSGlobalAssistantsDisplName");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_WellknownGroupXSExternalContactsDescrObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_wellknownGroupXSExternalContactsDescr");
            }
        }

        public static string Ids_WellknownGroupXSExternalContactsDescr {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSExternalContactsDescr");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_WellknownGroupXSExternalContactsDisplNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_wellknownGroupXSExternalContactsDisplName");
            }
        }

        public static string Ids_WellknownGroupXSExternalContactsDisplName {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSExternalContactsDisplName");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_AddBranchContingentDisabledExceptionObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_AddBranchContingentDisabledException", arg0);
        }

        public static string Ids_AddBranchContingentDisabledException(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_AddBranchContingentDisabledException", arg0);
        }

        public static string Ids_RightRoleAssistant {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleAssistant");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleAssistantObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleAssistant");
            }
        }

        public static string Ids_RightRoleAssistantPlus {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleAssistantPlus");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleAssistantPlusObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleAssistantPlus");
            }
        }

        public static string Ids_RightRoleObserver {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleObserver");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleObserverObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleObserver");
            }
        }

        public static string Ids_RightRoleObservedUser {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleObservedUser");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleObservedUserObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleObservedUser");
            }
        }

        public static string Ids_RightRoleBlockedPerson {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleBlockedPerson");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleBlockedPersonObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleBlockedPerson");
            }
        }

        public static string Ids_RightRoleCoworker {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleCoworker");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleCoworkerObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleCoworker");
            }
        }

        public static string Ids_RightRoleExternalPerson {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleExternalPerson");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleExternalPersonObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleExternalPerson");
            }
        }

        public static string Ids_RightRoleFriend {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleFriend");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleFriendObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleFriend");
            }
        }

        public static string Ids_RightRoleTeamMember {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleTeamMember");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleTeamMemberObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleTeamMember");
            }
        }

        public static string Ids_RightRoleUnknownPerson {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleUnknownPerson");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleUnknownPersonObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleUnknownPerson");
            }
        }

        public static string Ids_RightRoleShowUserPicture {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightRoleShowUserPicture");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightRoleShowUserPictureObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightRoleShowUserPicture");
            }
        }

        public static string Ids_RightShowUserLocation {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightShowUserLocation");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightShowUserLocationObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightShowUserLocation");
            }
        }

        public static string Ids_RightMonitorNumbersAfterTeamPickup {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightMonitorNumbersAfterTeamPickup");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightMonitorNumbersAfterTeamPickupObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightMonitorNumbersAfterTeamPickup");
            }
        }

        public static string Ids_InvalidXmppAddress {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_InvalidXmppAddress");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_InvalidXmppAddressObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_InvalidXmppAddress");
            }
        }

        public static string Ids_XmppAddressMustBeEmpty {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_XmppAddressMustBeEmpty");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_XmppAddressMustBeEmptyObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_XmppAddressMustBeEmpty");
            }
        }

        public static string Ids_InvalidAccountName {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_InvalidAccountName");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_InvalidAccountNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_InvalidAccountName");
            }
        }

        public static string Ids_InvalidAccountNameAdmin {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_InvalidAccountNameAdmin");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_InvalidAccountNameAdminObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_InvalidAccountNameAdmin");
            }
        }

        public static string Ids_NotEqualAccountNameAndXmppAddress {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_NotEqualAccountNameAndXmppAddress");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_NotEqualAccountNameAndXmppAddressObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_NotEqualAccountNameAndXmppAddress");
            }
        }

        public static string Ids_InvalidAccountDomain {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_InvalidAccountDomain");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_InvalidAccountDomainObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_InvalidAccountDomain");
            }
        }

        public static string Ids_InvalidGeneralXmppDomain {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_InvalidGeneralXmppDomain");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_InvalidGeneralXmppDomainObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_InvalidGeneralXmppDomain");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ActionType_CreateObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ActionType_Create", arg0);
        }

        public static string Ids_ActionType_Create(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ActionType_Create", arg0);
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ActionType_DeleteObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ActionType_Delete", arg0);
        }

        public static string Ids_ActionType_Delete(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ActionType_Delete", arg0);
        }

        public static string Ids_ActionType_Move(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ActionType_Move", arg0);
        }
    }
}
