namespace CALBEREL.Atlas.User {
    using System;
    using CALBEREL.Atlas.Resource;
    /// <summary>
    /// Fassade für resource string
    /// </summary>
    internal sealed partial class ResX {

        /// <summary>
        /// Looks up Object for string ids_ActionType_Move
        /// </summary>
        /// <returns>{0} moved</returns>
        public static ATResourceString Ids_ActionType_MoveObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Move", new object[]{ arg0 });
        }

        /// <summary>
        /// Looks up string ids_ActionType_Read
        /// </summary>
        /// <returns>{0} retrieved</returns>
        public static string Ids_ActionType_Read(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Read", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Read
        /// </summary>
        /// <returns>{0} retrieved</returns>
        public static ATResourceString Ids_ActionType_ReadObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Read", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_Unknown
        /// </summary>
        /// <returns>{0} unknown action</returns>
        public static string Ids_ActionType_Unknown(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Unknown", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Unknown
        /// </summary>
        /// <returns>{0} unknown action</returns>
        public static ATResourceString Ids_ActionType_UnknownObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Unknown", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_Update
        /// </summary>
        /// <returns>{0} updated</returns>
        public static string Ids_ActionType_Update(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Update", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Update
        /// </summary>
        /// <returns>{0} updated</returns>
        public static ATResourceString Ids_ActionType_UpdateObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Update", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_Execute
        /// </summary>
        /// <returns>{0} executed</returns>
        public static string Ids_ActionType_Execute(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Execute", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Execute
        /// </summary>
        /// <returns>{0} executed</returns>
        public static ATResourceString Ids_ActionType_ExecuteObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Execute", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_Duplicate
        /// </summary>
        /// <returns>{0} duplicated</returns>
        public static string Ids_ActionType_Duplicate(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Duplicate", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Duplicate
        /// </summary>
        /// <returns>{0} duplicated</returns>
        public static ATResourceString Ids_ActionType_DuplicateObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Duplicate", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_Lock
        /// </summary>
        /// <returns>{0} locked</returns>
        public static string Ids_ActionType_Lock(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Lock", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Lock
        /// </summary>
        /// <returns>{0} locked</returns>
        public static ATResourceString Ids_ActionType_LockObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Lock", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_Unlock
        /// </summary>
        /// <returns>{0} unlocked</returns>
        public static string Ids_ActionType_Unlock(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Unlock", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Unlock
        /// </summary>
        /// <returns>{0} unlocked</returns>
        public static ATResourceString Ids_ActionType_UnlockObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Unlock", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_ResetPassword
        /// </summary>
        /// <returns>{0} reset password</returns>
        public static string Ids_ActionType_ResetPassword(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_ResetPassword", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_ResetPassword
        /// </summary>
        /// <returns>{0} reset password</returns>
        public static ATResourceString Ids_ActionType_ResetPasswordObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_ResetPassword", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_Reset
        /// </summary>
        /// <returns>{0} reset</returns>
        public static string Ids_ActionType_Reset(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Reset", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Reset
        /// </summary>
        /// <returns>{0} reset</returns>
        public static ATResourceString Ids_ActionType_ResetObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Reset", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_Import
        /// </summary>
        /// <returns>{0} imported</returns>
        public static string Ids_ActionType_Import(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Import", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Import
        /// </summary>
        /// <returns>{0} imported</returns>
        public static ATResourceString Ids_ActionType_ImportObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Import", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_ActionType_Release
        /// </summary>
        /// <returns>{0} release</returns>
        public static string Ids_ActionType_Release(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_Release", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_ActionType_Release
        /// </summary>
        /// <returns>{0} released</returns>
        public static ATResourceString Ids_ActionType_ReleaseObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_Release", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_descrLogCategoryCommon
        /// </summary>
        /// <returns>Common</returns>
        public static string Ids_DescrLogCategoryCommon {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryCommon");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_descrLogCategoryCommon
        /// </summary>
        /// <returns>Common</returns>
        public static ATResourceString Ids_DescrLogCategoryCommonObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryCommon");
            }
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiredSinceACoupleOfDaysProduct
        /// </summary>
        /// <returns>Your product licence has expired. Please contact support. The licence expires in {0} day(s). After the expiry date you won't be able to use the server for longer than {1} days.</returns>
        public static string Ids_LicenseExpiredSinceACoupleOfDaysProduct(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LicenseExpiredSinceACoupleOfDaysProduct", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiredSinceACoupleOfDaysProduct
        /// </summary>
        /// <returns>Your product licence has expired. Please contact support. The licence expires in {0} day(s). After the expiry date you won't be able to use the server for longer than {1} days.</returns>
        public static ATResourceString Ids_LicenseExpiredSinceACoupleOfDaysProductObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LicenseExpiredSinceACoupleOfDaysProduct", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiredSinceACoupleOfDaysTest
        /// </summary>
        /// <returns>Your licence has expired since {0} days. Please contact support. The extended test period expires in {1} day(s), after the expiry date you won't be able to use the server anymore.</returns>
        public static string Ids_LicenseExpiredSinceACoupleOfDaysTest(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LicenseExpiredSinceACoupleOfDaysTest", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiredSinceACoupleOfDaysTest
        /// </summary>
        /// <returns>Your licence has expired since {0} days. Please contact support. The extended test period expires in {1} day(s), after the expiry date you won't be able to use the server anymore.</returns>
        public static ATResourceString Ids_LicenseExpiredSinceACoupleOfDaysTestObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LicenseExpiredSinceACoupleOfDaysTest", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiredSinceYesterdayProduct
        /// </summary>
        /// <returns>Your product licence has expired. Please contact support.</returns>
        public static string Ids_LicenseExpiredSinceYesterdayProduct {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseExpiredSinceYesterdayProduct");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiredSinceYesterdayProduct
        /// </summary>
        /// <returns>Your product licence has expired. Please contact support.</returns>
        public static ATResourceString Ids_LicenseExpiredSinceYesterdayProductObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseExpiredSinceYesterdayProduct");
            }
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiredSinceYesterdayTest
        /// </summary>
        /// <returns>Your license has expired since yesterday. Please contact support.</returns>
        public static string Ids_LicenseExpiredSinceYesterdayTest {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseExpiredSinceYesterdayTest");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiredSinceYesterdayTest
        /// </summary>
        /// <returns>Your license has expired since yesterday. Please contact support.</returns>
        public static ATResourceString Ids_LicenseExpiredSinceYesterdayTestObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseExpiredSinceYesterdayTest");
            }
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiresInACoupleOfDaysProduct
        /// </summary>
        /// <returns>Your product licence expires in {0} day(s). Please contact support. After the expiry date you won't be able to use the server for longer than {1} days.</returns>
        public static string Ids_LicenseExpiresInACoupleOfDaysProduct(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LicenseExpiresInACoupleOfDaysProduct", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiresInACoupleOfDaysProduct
        /// </summary>
        /// <returns>Your product licence expires in {0} day(s). Please contact support. After the expiry date you won't be able to use the server for longer than {1} days.</returns>
        public static ATResourceString Ids_LicenseExpiresInACoupleOfDaysProductObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LicenseExpiresInACoupleOfDaysProduct", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiresInACoupleOfDaysTest
        /// </summary>
        /// <returns>Your test license expires in {0} day(s). Please contact support. The extended test period expires in {1} day(s), after the expiry date you won't be able to use the server anymore.</returns>
        public static string Ids_LicenseExpiresInACoupleOfDaysTest(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LicenseExpiresInACoupleOfDaysTest", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiresInACoupleOfDaysTest
        /// </summary>
        /// <returns>Your test license expires in {0} day(s). Please contact support. The extended test period expires in {1} day(s), after the expiry date you won't be able to use the server anymore.</returns>
        public static ATResourceString Ids_LicenseExpiresInACoupleOfDaysTestObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LicenseExpiresInACoupleOfDaysTest", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiresTodayProduct
        /// </summary>
        /// <returns>Your product licence expires today. Please contact support.</returns>
        public static string Ids_LicenseExpiresTodayProduct {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseExpiresTodayProduct");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiresTodayProduct
        /// </summary>
        /// <returns>Your product licence expires today. Please contact support.</returns>
        public static ATResourceString Ids_LicenseExpiresTodayProductObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseExpiresTodayProduct");
            }
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiresTodayTest
        /// </summary>
        /// <returns>Your test license expires today. Please contact support.</returns>
        public static string Ids_LicenseExpiresTodayTest {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseExpiresTodayTest");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiresTodayTest
        /// </summary>
        /// <returns>Your test license expires today. Please contact support.</returns>
        public static ATResourceString Ids_LicenseExpiresTodayTestObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseExpiresTodayTest");
            }
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiresTomorrowProduct
        /// </summary>
        /// <returns>Your product licence expires tomorrow. Please contact support.</returns>
        public static string Ids_LicenseExpiresTomorrowProduct {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseExpiresTomorrowProduct");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiresTomorrowProduct
        /// </summary>
        /// <returns>Your product licence expires tomorrow. Please contact support.</returns>
        public static ATResourceString Ids_LicenseExpiresTomorrowProductObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseExpiresTomorrowProduct");
            }
        }

        /// <summary>
        /// Looks up string ids_LicenseExpiresTomorrowTest
        /// </summary>
        /// <returns>Your test license expires tomorrow. Please contact support.</returns>
        public static string Ids_LicenseExpiresTomorrowTest {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseExpiresTomorrowTest");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseExpiresTomorrowTest
        /// </summary>
        /// <returns>Your test license expires tomorrow. Please contact support.</returns>
        public static ATResourceString Ids_LicenseExpiresTomorrowTestObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseExpiresTomorrowTest");
            }
        }

        /// <summary>
        /// Looks up string ids_log_ModuleStart
        /// </summary>
        /// <returns>{0} started</returns>
        public static string Ids_Log_ModuleStart(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_ModuleStart", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_log_ModuleStart
        /// </summary>
        /// <returns>{0} started</returns>
        public static ATResourceString Ids_Log_ModuleStartObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_log_ModuleStart", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_log_ModuleStop
        /// </summary>
        /// <returns>{0} stopped</returns>
        public static string Ids_Log_ModuleStop(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_ModuleStop", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_log_ModuleStop
        /// </summary>
        /// <returns>{0} stopped</returns>
        public static ATResourceString Ids_Log_ModuleStopObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_log_ModuleStop", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_log_Container
        /// </summary>
        /// <returns>Container</returns>
        public static string Ids_Log_Container {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_log_Container");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_log_Container
        /// </summary>
        /// <returns>Container</returns>
        public static ATResourceString Ids_Log_ContainerObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_log_Container");
            }
        }

        /// <summary>
        /// Looks up string ids_UserTemporaryLocked
        /// </summary>
        /// <returns>User {0} could not login for a long time. User is temporary locked for time {1} (local time). Please contact your administrator or wait till this time.</returns>
        public static string Ids_UserTemporaryLocked(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_UserTemporaryLocked", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_UserTemporaryLocked
        /// </summary>
        /// <returns>User {0} could not login for a long time. User is temporary locked for time {1} (local time). Please contact your administrator or wait till this time.</returns>
        public static ATResourceString Ids_UserTemporaryLockedObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_UserTemporaryLocked", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_NameSystemSettingsContainer
        /// </summary>
        /// <returns>System Settings</returns>
        public static string Ids_NameSystemSettingsContainer {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_NameSystemSettingsContainer");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_NameSystemSettingsContainer
        /// </summary>
        /// <returns>System Settings</returns>
        public static ATResourceString Ids_NameSystemSettingsContainerObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_NameSystemSettingsContainer");
            }
        }

        /// <summary>
        /// Looks up string ids_WrongPassword
        /// </summary>
        /// <returns>Wrong password.</returns>
        public static string Ids_WrongPassword {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_WrongPassword");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_WrongPassword
        /// </summary>
        /// <returns>Wrong password.</returns>
        public static ATResourceString Ids_WrongPasswordObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_WrongPassword");
            }
        }

        /// <summary>
        /// Looks up string ids_Log_ActionAuthorizationLevel_Inappropriate_Details
        /// </summary>
        /// <returns>Current Authorization level is '{0}'. Required Authorization level is at least '{1}'. Action text: '{2}'</returns>
        public static string Ids_Log_ActionAuthorizationLevel_Inappropriate_Details(object arg0, object arg1, object arg2) {
            return ATResourceServices.Format("AtlasSrv", "ids_Log_ActionAuthorizationLevel_Inappropriate_Details", new object[]{ arg0, arg1, arg2});
        }

        /// <summary>
        /// Looks up Object for string ids_Log_ActionAuthorizationLevel_Inappropriate_Details
        /// </summary>
        /// <returns>Current Authorization level is '{0}'. Required Authorization level is at least '{1}'. Action text: '{2}'</returns>
        public static ATResourceString Ids_Log_ActionAuthorizationLevel_Inappropriate_DetailsObj(object arg0, object arg1, object arg2) {
            return new ATResourceString("AtlasSrv", "ids_Log_ActionAuthorizationLevel_Inappropriate_Details", new object[]{ arg0, arg1, arg2});
        }

        /// <summary>
        /// Looks up string ids_Log_ActionAuthorizationLevel_Inappropriate
        /// </summary>
        /// <returns>Authorization level is to low.</returns>
        public static string Ids_Log_ActionAuthorizationLevel_Inappropriate {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_Log_ActionAuthorizationLevel_Inappropriate");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_Log_ActionAuthorizationLevel_Inappropriate
        /// </summary>
        /// <returns>Authorization level is to low.</returns>
        public static ATResourceString Ids_Log_ActionAuthorizationLevel_InappropriateObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_Log_ActionAuthorizationLevel_Inappropriate");
            }
        }

        /// <summary>
        /// Looks up string ids_logWatchdogHardDiscSizeReached
        /// </summary>
        /// <returns>Hard disc limit (actual: {0}; limit: {1}) reached. Full database required: {2}. Current log file size ({3}) may run into trouble when doing backup and database shrinking. Please free at least {4}.</returns>
        public static string Ids_LogWatchdogHardDiscSizeReached(object arg0, object arg1, object arg2, object arg3, object arg4) {
            return ATResourceServices.Format("AtlasSrv", "ids_logWatchdogHardDiscSizeReached", new object[]{ arg0, arg1, arg2, arg3, arg4});
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogHardDiscSizeReached
        /// </summary>
        /// <returns>Hard disc limit (actual: {0}; limit: {1}) reached. Full database required: {2}. Current log file size ({3}) may run into trouble when doing backup and database shrinking. Please free at least {4}.</returns>
        public static ATResourceString Ids_LogWatchdogHardDiscSizeReachedObj(object arg0, object arg1, object arg2, object arg3, object arg4) {
            return new ATResourceString("AtlasSrv", "ids_logWatchdogHardDiscSizeReached", new object[]{ arg0, arg1, arg2, arg3, arg4});
        }

        /// <summary>
        /// Looks up string ids_logWatchdogDbSizeReached
        /// </summary>
        /// <returns>Database size limit (actual: {0}; limit: {1}) reached. Available database memory: {2}; Full database required: {3}. Please free at least {3}.</returns>
        public static string Ids_LogWatchdogDbSizeReached(object arg0, object arg1, object arg2, object arg3) {
            return ATResourceServices.Format("AtlasSrv", "ids_logWatchdogDbSizeReached", new object[]{ arg0, arg1, arg2, arg3});
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogDbSizeReached
        /// </summary>
        /// <returns>Database size limit (actual: {0}; limit: {1}) reached. Available database memory: {2}; Full database required: {3}. Please free at least {3}.</returns>
        public static ATResourceString Ids_LogWatchdogDbSizeReachedObj(object arg0, object arg1, object arg2, object arg3) {
            return new ATResourceString("AtlasSrv", "ids_logWatchdogDbSizeReached", new object[]{ arg0, arg1, arg2, arg3});
        }

        /// <summary>
        /// Looks up string ids_logWatchdogNoProblems
        /// </summary>
        /// <returns>Server orders have been created again</returns>
        public static string Ids_LogWatchdogNoProblems {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_logWatchdogNoProblems");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogNoProblems
        /// </summary>
        /// <returns>Server orders have been created again</returns>
        public static ATResourceString Ids_LogWatchdogNoProblemsObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_logWatchdogNoProblems");
            }
        }

        /// <summary>
        /// Looks up string ids_InvalidGeneralUrlDocumentation
        /// </summary>
        /// <returns>&lt;Standard-URL is not configured in General settings&gt;</returns>
        public static string Ids_InvalidGeneralUrlDocumentation {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_InvalidGeneralUrlDocumentation");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_InvalidGeneralUrlDocumentation
        /// </summary>
        /// <returns>&lt;Standard-URL is not configured in General settings&gt;</returns>
        public static ATResourceString Ids_InvalidGeneralUrlDocumentationObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_InvalidGeneralUrlDocumentation");
            }
        }

        /// <summary>
        /// Looks up string ids_InvalidGeneralUrlMobile
        /// </summary>
        /// <returns>&lt;Standard-URL is not configured in General settings&gt;</returns>
        public static string Ids_InvalidGeneralUrlMobile {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_InvalidGeneralUrlMobile");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_InvalidGeneralUrlMobile
        /// </summary>
        /// <returns>&lt;Standard-URL is not configured in General settings&gt;</returns>
        public static ATResourceString Ids_InvalidGeneralUrlMobileObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_InvalidGeneralUrlMobile");
            }
        }

        /// <summary>
        /// Looks up string ids_LicenseUnknownSystemId
        /// </summary>
        /// <returns>System has unkown system id. Please contact support</returns>
        public static string Ids_LicenseUnknownSystemId {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseUnknownSystemId");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseUnknownSystemId
        /// </summary>
        /// <returns>System has unkown system id. Please contact support</returns>
        public static ATResourceString Ids_LicenseUnknownSystemIdObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseUnknownSystemId");
            }
        }

        /// <summary>
        /// Looks up string ids_UrlDashboardSearch
        /// </summary>
        /// <returns>&lt;URL for Dashboard search is not configured in General settings&gt;</returns>
        public static string Ids_UrlDashboardSearch {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_UrlDashboardSearch");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_UrlDashboardSearch
        /// </summary>
        /// <returns>&lt;URL for Dashboard search is not configured in General settings&gt;</returns>
        public static ATResourceString Ids_UrlDashboardSearchObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_UrlDashboardSearch");
            }
        }

        /// <summary>
        /// Looks up string ids_UrlDocumentation
        /// </summary>
        /// <returns>&lt;URL for documentation is not configured in General settings&gt;</returns>
        public static string Ids_UrlDocumentation {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_UrlDocumentation");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_UrlDocumentation
        /// </summary>
        /// <returns>&lt;URL for documentation is not configured in General settings&gt;</returns>
        public static ATResourceString Ids_UrlDocumentationObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_UrlDocumentation");
            }
        }

        /// <summary>
        /// Looks up string ids_UrlMobile
        /// </summary>
        /// <returns>&lt;URL for Mobile view is not configured in General settings&gt;</returns>
        public static string Ids_UrlMobile {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_UrlMobile");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_UrlMobile
        /// </summary>
        /// <returns>&lt;URL for Mobile view is not configured in General settings&gt;</returns>
        public static ATResourceString Ids_UrlMobileObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_UrlMobile");
            }
        }

        /// <summary>
        /// Looks up string ids_descriptionLicenseContainerEs
        /// </summary>
        /// <returns>Container for licenses.</returns>
        public static string Ids_DescriptionLicenseContainerEs {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_descriptionLicenseContainerEs");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_descriptionLicenseContainerEs
        /// </summary>
        /// <returns>Container for licenses.</returns>
        public static ATResourceString Ids_DescriptionLicenseContainerEsObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_descriptionLicenseContainerEs");
            }
        }

        /// <summary>
        /// Looks up string ids_UrlAnalytics
        /// </summary>
        /// <returns>&lt;URL for Analytics is not configured in General settings&gt;</returns>
        public static string Ids_UrlAnalytics {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_UrlAnalytics");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_UrlAnalytics
        /// </summary>
        /// <returns>&lt;URL for Analytics is not configured in General settings&gt;</returns>
        public static ATResourceString Ids_UrlAnalyticsObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_UrlAnalytics");
            }
        }

        /// <summary>
        /// Looks up string ids_TemplateFaxHeadline
        /// </summary>
        /// <returns>Template is empty. If no template is configured, default template from source code will be taken.</returns>
        public static string Ids_TemplateFaxHeadline {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_TemplateFaxHeadline");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_TemplateFaxHeadline
        /// </summary>
        /// <returns>Template is empty. If no template is configured, default template from source code will be taken.</returns>
        public static ATResourceString Ids_TemplateFaxHeadlineObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_TemplateFaxHeadline");
            }
        }

        /// <summary>
        /// Looks up string ids_logWatchdogDbSizeWillBeReached
        /// </summary>
        /// <returns>Database size limit (actual: {0}; limit: {1}) will be reached after doubling. Available database memory is {2}.</returns>
        public static string Ids_LogWatchdogDbSizeWillBeReached(object arg0, object arg1, object arg2) {
            return ATResourceServices.Format("AtlasSrv", "ids_logWatchdogDbSizeWillBeReached", new object[]{ arg0, arg1, arg2});
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogDbSizeWillBeReached
        /// </summary>
        /// <returns>Database size limit (actual: {0}; limit: {1}) will be reached after doubling. Available database memory is {2}.</returns>
        public static ATResourceString Ids_LogWatchdogDbSizeWillBeReachedObj(object arg0, object arg1, object arg2) {
            return new ATResourceString("AtlasSrv", "ids_logWatchdogDbSizeWillBeReached", new object[]{ arg0, arg1, arg2});
        }

        /// <summary>
        /// Looks up string ids_logWatchdogHardDiscSizeWillBeReached
        /// </summary>
        /// <returns>Hard disc limit (actual: {0}; limit: {1}) will be reached after a log file backup with size {2}. {3} database shrinking will increase filesize up to {4}. Available filememory is {5}.</returns>
        public static string Ids_LogWatchdogHardDiscSizeWillBeReached(object arg0, object arg1, object arg2, object arg3, object arg4, object arg5) {
            return ATResourceServices.Format("AtlasSrv", "ids_logWatchdogHardDiscSizeWillBeReached", new object[]{ arg0, arg1, arg2, arg3, arg4, arg5});
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogHardDiscSizeWillBeReached
        /// </summary>
        /// <returns>Hard disc limit (actual: {0}; limit: {1}) will be reached after a log file backup with size {2}. {3} database shrinking will increase filesize up to {4}. Available filememory is {5}.</returns>
        public static ATResourceString Ids_LogWatchdogHardDiscSizeWillBeReachedObj(object arg0, object arg1, object arg2, object arg3, object arg4, object arg5) {
            return new ATResourceString("AtlasSrv", "ids_logWatchdogHardDiscSizeWillBeReached", new object[]{ arg0, arg1, arg2, arg3, arg4, arg5});
        }

        /// <summary>
        /// Looks up string ids_logWatchdogSomeClientsCouldNotReleaseResources
        /// </summary>
        /// <returns>It wasn't possible to clean up resources which was allocated before more than {0} minutes. If this repeats it will not be possible to execute more server calls (like client connections, logins, database calls) and you will have to restart the server or the machine!.</returns>
        public static string Ids_LogWatchdogSomeClientsCouldNotReleaseResources(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_logWatchdogSomeClientsCouldNotReleaseResources", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogSomeClientsCouldNotReleaseResources
        /// </summary>
        /// <returns>It wasn't possible to clean up resources which was allocated before more than {0} minutes. If this repeats it will not be possible to execute more server calls (like client connections, logins, database calls) and you will have to restart the server or the machine!.</returns>
        public static ATResourceString Ids_LogWatchdogSomeClientsCouldNotReleaseResourcesObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_logWatchdogSomeClientsCouldNotReleaseResources", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_logWatchdogNotReleasableResourcesMsg
        /// </summary>
        /// <returns>It wasn't possible to clean up resources which was allocated before more than {0} minutes. If this repeats it will not be possible to execute more server calls (like client connections, logins, database calls) and you will have to restart the server or the machine!.</returns>
        public static string Ids_LogWatchdogNotReleasableResourcesMsg(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_logWatchdogNotReleasableResourcesMsg", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogNotReleasableResourcesMsg
        /// </summary>
        /// <returns>It wasn't possible to clean up resources which was allocated before more than {0} minutes. If this repeats it will not be possible to execute more server calls (like client connections, logins, database calls) and you will have to restart the server or the machine!.</returns>
        public static ATResourceString Ids_LogWatchdogNotReleasableResourcesMsgObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_logWatchdogNotReleasableResourcesMsg", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_logWatchdogRequiredResourcesMsg
        /// </summary>
        /// <returns>{0} Resources from {1} are required for some time. This is really much. Expected allover 10 resources.</returns>
        public static string Ids_LogWatchdogRequiredResourcesMsg(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_logWatchdogRequiredResourcesMsg", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogRequiredResourcesMsg
        /// </summary>
        /// <returns>{0} Resources from {1} are required for some time. This is really much. Expected allover 10 resources.</returns>
        public static ATResourceString Ids_LogWatchdogRequiredResourcesMsgObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_logWatchdogRequiredResourcesMsg", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_LogWatchdogPendingDBCallsLimitReached
        /// </summary>
        /// <returns>Number of pending DB calls is larger {0}. Actual number of counted pending DB calls is {1}. Not all of the pending db calls may really be pending anymore. But something weird may have happen.</returns>
        public static string Ids_LogWatchdogPendingDBCallsLimitReached(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LogWatchdogPendingDBCallsLimitReached", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_LogWatchdogPendingDBCallsLimitReached
        /// </summary>
        /// <returns>Number of pending DB calls is larger {0}. Actual number of counted pending DB calls is {1}. Not all of the pending db calls may really be pending anymore. But something weird may have happen.</returns>
        public static ATResourceString Ids_LogWatchdogPendingDBCallsLimitReachedObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LogWatchdogPendingDBCallsLimitReached", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_LogWatchdogPendingWcfCallsLimitReached
        /// </summary>
        /// <returns>Number of pending WCF calls is larger {0}. Actual number of counted pending WCF calls is {1}. Not all of the pending wcf calls may really be pending anymore. But something weird may have happen.</returns>
        public static string Ids_LogWatchdogPendingWcfCallsLimitReached(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LogWatchdogPendingWcfCallsLimitReached", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_LogWatchdogPendingWcfCallsLimitReached
        /// </summary>
        /// <returns>Number of pending WCF calls is larger {0}. Actual number of counted pending WCF calls is {1}. Not all of the pending wcf calls may really be pending anymore. But something weird may have happen.</returns>
        public static ATResourceString Ids_LogWatchdogPendingWcfCallsLimitReachedObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LogWatchdogPendingWcfCallsLimitReached", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_logWatchdogEnterSafeMode
        /// </summary>
        /// <returns>Entering safe mode! It wasn't possible to cleanup limit of WCF calls wait time. The resource problems are: {0}</returns>
        public static string Ids_LogWatchdogEnterSafeMode(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_logWatchdogEnterSafeMode", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogEnterSafeMode
        /// </summary>
        /// <returns>Entering safe mode! It wasn't possible to cleanup limit of WCF calls wait time. The resource problems are: {0}</returns>
        public static ATResourceString Ids_LogWatchdogEnterSafeModeObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_logWatchdogEnterSafeMode", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_logChangeLogEnterSafeMode
        /// </summary>
        /// <returns>Entering resource safe mode</returns>
        public static string Ids_LogChangeLogEnterSafeMode {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_logChangeLogEnterSafeMode");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_logChangeLogEnterSafeMode
        /// </summary>
        /// <returns>Entering resource safe mode</returns>
        public static ATResourceString Ids_LogChangeLogEnterSafeModeObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_logChangeLogEnterSafeMode");
            }
        }

        /// <summary>
        /// Looks up string ids_logChangeLogLeaveSafeMode
        /// </summary>
        /// <returns>Leaving resource safe mode</returns>
        public static string Ids_LogChangeLogLeaveSafeMode {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_logChangeLogLeaveSafeMode");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_logChangeLogLeaveSafeMode
        /// </summary>
        /// <returns>Leaving resource safe mode</returns>
        public static ATResourceString Ids_LogChangeLogLeaveSafeModeObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_logChangeLogLeaveSafeMode");
            }
        }

        /// <summary>
        /// Looks up string ids_logChangeLogUnscheduledCleanUp
        /// </summary>
        /// <returns>Unscheduled clean-up</returns>
        public static string Ids_LogChangeLogUnscheduledCleanUp {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_logChangeLogUnscheduledCleanUp");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_logChangeLogUnscheduledCleanUp
        /// </summary>
        /// <returns>Unscheduled clean-up</returns>
        public static ATResourceString Ids_LogChangeLogUnscheduledCleanUpObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_logChangeLogUnscheduledCleanUp");
            }
        }

        /// <summary>
        /// Looks up string ids_logChangeLogSqlServerVirtualLogFilesCount
        /// </summary>
        /// <returns>Virutal log files count</returns>
        public static string Ids_LogChangeLogSqlServerVirtualLogFilesCount {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_logChangeLogSqlServerVirtualLogFilesCount");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_logChangeLogSqlServerVirtualLogFilesCount
        /// </summary>
        /// <returns>Virutal log files count</returns>
        public static ATResourceString Ids_LogChangeLogSqlServerVirtualLogFilesCountObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_logChangeLogSqlServerVirtualLogFilesCount");
            }
        }

        /// <summary>
        /// Looks up string ids_logSqlServerVirtualLogFilesCount
        /// </summary>
        /// <returns>Changing virtual log files count from {0} to {1}</returns>
        public static string Ids_LogSqlServerVirtualLogFilesCount(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_logSqlServerVirtualLogFilesCount", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_logSqlServerVirtualLogFilesCount
        /// </summary>
        /// <returns>Changing virtual log files count from {0} to {1}</returns>
        public static ATResourceString Ids_LogSqlServerVirtualLogFilesCountObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_logSqlServerVirtualLogFilesCount", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_CleanUpSummary
        /// </summary>
        /// <returns>In {0} tables the oldest {1} elements older {2} (or more as {3} elements to keep) were deleted plus another {4} elements with invalid connections were deleted.</returns>
        public static string Ids_CleanUpSummary(object arg0, object arg1, object arg2, object arg3, object arg4, object arg5) {
            return ATResourceServices.Format("AtlasSrv", "ids_CleanUpSummary", new object[]{ arg0, arg1, arg2, arg3, arg4, arg5});
        }

        /// <summary>
        /// Looks up Object for string ids_CleanUpSummary
        /// </summary>
        /// <returns>In {0} tables the oldest {1} elements older {2} (or more as {3} elements to keep) were deleted plus another {4} elements with invalid connections were deleted.</returns>
        public static ATResourceString Ids_CleanUpSummaryObj(object arg0, object arg1, object arg2, object arg3, object arg4, object arg5) {
            return new ATResourceString("AtlasSrv", "ids_CleanUpSummary", new object[]{ arg0, arg1, arg2, arg3, arg4, arg5});
        }

        /// <summary>
        /// Looks up string ids_IndexReorganizationError
        /// </summary>
        /// <returns>Overall processed indexes {0}. {1} with error(s).</returns>
        public static string Ids_IndexReorganizationError(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_IndexReorganizationError", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_IndexReorganizationError
        /// </summary>
        /// <returns>Overall processed indexes {0}. {1} with error(s).</returns>
        public static ATResourceString Ids_IndexReorganizationErrorObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_IndexReorganizationError", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_IndexReorganizationException
        /// </summary>
        /// <returns>Overall processed indexes {0}. Exception on {1} index(es).</returns>
        public static string Ids_IndexReorganizationException(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_IndexReorganizationException", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up Object for string ids_IndexReorganizationException
        /// </summary>
        /// <returns>Overall processed indexes {0}. Exception on {1} index(es).</returns>
        public static ATResourceString Ids_IndexReorganizationExceptionObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_IndexReorganizationException", new object[]{ arg0, arg1});
        }

        /// <summary>
        /// Looks up string ids_IndexReorganizationFinished
        /// </summary>
        /// <returns>Overall processed indexes {0}.</returns>
        public static string Ids_IndexReorganizationFinished(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_IndexReorganizationFinished", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_IndexReorganizationFinished
        /// </summary>
        /// <returns>Overall processed indexes {0}.</returns>
        public static ATResourceString Ids_IndexReorganizationFinishedObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_IndexReorganizationFinished", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_descriptionTeamContainer
        /// </summary>
        /// <returns>Container for Teams.</returns>
        public static string Ids_DescriptionTeamContainer {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_descriptionTeamContainer");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_descriptionTeamContainer
        /// </summary>
        /// <returns>Container for Teams.</returns>
        public static ATResourceString Ids_DescriptionTeamContainerObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_descriptionTeamContainer");
            }
        }

        /// <summary>
        /// Looks up string ids_logWatchdogUnscheduledCleanUp
        /// </summary>
        /// <returns>Unscheduled clean-up started to reach minimum free disk space of {0} Mbyte.</returns>
        public static string Ids_LogWatchdogUnscheduledCleanUp(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_logWatchdogUnscheduledCleanUp", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up Object for string ids_logWatchdogUnscheduledCleanUp
        /// </summary>
        /// <returns>Unscheduled clean-up started to reach minimum free disk space of {0} Mbyte.</returns>
        public static ATResourceString Ids_LogWatchdogUnscheduledCleanUpObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_logWatchdogUnscheduledCleanUp", new object[]{ arg0});
        }

        /// <summary>
        /// Looks up string ids_LicenseFileContainsOldLicenses.
        /// </summary>
        /// <returns>Important Note: License file contains licenses of former clients which aren't valid anymore. Atlas Server will write newly created licenses into separate license file.</returns>
        public static string Ids_LicenseFileContainsOldLicenses {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseFileContainsOldLicenses");
            }
        }

        /// <summary>
        /// Looks up Object for string ids_LicenseFileContainsOldLicenses.
        /// </summary>
        /// <returns>Important Note: License file contains licenses of former clients which aren't valid anymore. Atlas Server will write newly created licenses into separate license file.</returns>
        public static ATResourceString Ids_LicenseFileContainsOldLicensesObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseFileContainsOldLicenses");
            }
        }

        /// <summary>
        /// Looks up string ids_ActionType_ChangeVoicemailPIN
        /// </summary>
        /// <returns>{0} voicemail PIN changed</returns>
        public static string Ids_ActionType_ChangeVoicemailPIN(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_ChangeVoicemailPIN", new object[]{ arg0});
        }
    }
}
