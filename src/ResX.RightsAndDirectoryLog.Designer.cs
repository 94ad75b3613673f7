namespace CALBEREL.Atlas.User {
    using CALBEREL.Atlas.Resource;
    
    
    /// <summary>
    ///   Represents the ResX strongly typed resource class.
    /// </summary>
    internal sealed partial class ResX {
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LogDirectoryErrorDNObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_logDirectoryErrorDN", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_NoLicenseServerAccess_Exception(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_noLicenseServerAccess_Exception", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_NoLicenseServerAccess_ExceptionObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_noLicenseServerAccess_Exception", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LicenseOwnerUnknowned {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseOwnerUnknowned");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LicenseOwnerUnknownedObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseOwnerUnknowned");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_NameLicenseContainer {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_nameLicenseContainer");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_NameLicenseContainerObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_nameLicenseContainer");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_DescriptionLicenseContainer {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_descriptionLicenseContainer");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_DescriptionLicenseContainerObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_descriptionLicenseContainer");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LicenseWrongSignature {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_LicenseWrongSignature");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LicenseWrongSignatureObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_LicenseWrongSignature");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_NoTemplateManagerAccess_Exception(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_noTemplateManagerAccess_Exception", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_NoTemplateManagerAccess_ExceptionObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_noTemplateManagerAccess_Exception", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_DescrLogCategoryTemplate {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryTemplate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_DescrLogCategoryTemplateObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryTemplate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_DescrLogCategoryLicense {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryLicense");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_DescrLogCategoryLicenseObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryLicense");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrTemplateEnumerate {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrTemplateEnumerate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrTemplateEnumerateObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrTemplateEnumerate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameTemplateEnumerate {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameTemplateEnumerate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameTemplateEnumerateObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameTemplateEnumerate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameTemplateRead {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameTemplateRead");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameTemplateReadObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameTemplateRead");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrTemplateRead {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrTemplateRead");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrTemplateReadObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrTemplateRead");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameTemplateWrite {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameTemplateWrite");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameTemplateWriteObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameTemplateWrite");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrTemplateWrite {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrTemplateWrite");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrTemplateWriteObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrTemplateWrite");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrTemplateChangeCollector {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrTemplateChangeCollector");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrTemplateChangeCollectorObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrTemplateChangeCollector");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameTemplateChangeCollector {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameTemplateChangeCollector");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameTemplateChangeCollectorObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameTemplateChangeCollector");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameLicenseChangeLicenseRight {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameLicenseChangeLicenseRight");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameLicenseChangeLicenseRightObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameLicenseChangeLicenseRight");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrLicenseChangeLicenseRight {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrLicenseChangeLicenseRight");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrLicenseChangeLicenseRightObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrLicenseChangeLicenseRight");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_ErrorLicensePathNotExists(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_errorLicensePathNotExists", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_ErrorLicensePathNotExistsObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_errorLicensePathNotExists", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_ErrorDefectLicenseFile(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_errorDefectLicenseFile", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_ErrorDefectLicenseFileObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_errorDefectLicenseFile", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LicenseFileProcessed(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LicenseFileProcessed", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LicenseFileProcessedObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LicenseFileProcessed", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_CantStoreLicensePackage(object arg0, object arg1, object arg2) {
            return ATResourceServices.Format("AtlasSrv", "ids_CantStoreLicensePackage", arg0, arg1, arg2);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_CantStoreLicensePackageObj(object arg0, object arg1, object arg2) {
            return new ATResourceString("AtlasSrv", "ids_CantStoreLicensePackage", arg0, arg1, arg2);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LicenseFileAdded(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LicenseFileAdded", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LicenseFileAddedObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LicenseFileAdded", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LicenseFileNotProcessedWrongMAC(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LicenseFileNotProcessedWrongMAC", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LicenseFileNotProcessedWrongMACObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LicenseFileNotProcessedWrongMAC", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LicenseFileNotProcessedExists(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_LicenseFileNotProcessedExists", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LicenseFileNotProcessedExistsObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_LicenseFileNotProcessedExists", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_ErrorWriteLicenseProductInfo(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_errorWriteLicenseProductInfo", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_ErrorWriteLicenseProductInfoObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_errorWriteLicenseProductInfo", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_DescrLogCategoryDirectory {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryDirectory");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_DescrLogCategoryDirectoryObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryDirectory");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_DescrLogCategoryEfDataModel {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryEfDataModel");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_DescrLogCategoryEfDataModelObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryEfDataModel");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameContainerMove {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameContainerMove");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameContainerMoveObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameContainerMove");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrContainerMove {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrContainerMove");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrContainerMoveObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrContainerMove");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_AutoShutDownServer {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_autoShutDownServer");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_AutoShutDownServerObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_autoShutDownServer");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameLicenseEnumerate {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameLicenseEnumerate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameLicenseEnumerateObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameLicenseEnumerate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrLicenseEnumerate {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrLicenseEnumerate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrLicenseEnumerateObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrLicenseEnumerate");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameLicenseImportPackage {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameLicenseImportPackage");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameLicenseImportPackageObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameLicenseImportPackage");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrLicenseImportPackage {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrLicenseImportPackage");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrLicenseImportPackageObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrLicenseImportPackage");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameLicenseRemovePackage {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameLicenseRemovePackage");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameLicenseRemovePackageObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameLicenseRemovePackage");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrLicenseRemovePackage {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrLicenseRemovePackage");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrLicenseRemovePackageObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrLicenseRemovePackage");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameLicenseRead {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameLicenseRead");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameLicenseReadObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameLicenseRead");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrNameLicenseRead {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrNameLicenseRead");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrNameLicenseReadObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrNameLicenseRead");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LogRemotingPnPDisabled(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_logRemotingPnPDisabled", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LogRemotingPnPDisabledObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_logRemotingPnPDisabled", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LogRemotingPnPSuccess(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_logRemotingPnPSuccess", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LogRemotingPnPSuccessObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_logRemotingPnPSuccess", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LogRemotingPnPFailed(object arg0, object arg1, object arg2) {
            return ATResourceServices.Format("AtlasSrv", "ids_logRemotingPnPFailed", arg0, arg1, arg2);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LogRemotingPnPFailedObj(object arg0, object arg1, object arg2) {
            return new ATResourceString("AtlasSrv", "ids_logRemotingPnPFailed", arg0, arg1, arg2);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LogRemotingUserLocked(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_logRemotingUserLocked", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LogRemotingUserLockedObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_logRemotingUserLocked", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LogRemotingUserIdentifiedSSPI(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_logRemotingUserIdentifiedSSPI", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LogRemotingUserIdentifiedSSPIObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_logRemotingUserIdentifiedSSPI", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LogRemotingUnknownUser(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_logRemotingUnknownUser", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LogRemotingUnknownUserObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_logRemotingUnknownUser", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LogRemotingUserIdentifiedAtlas(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_logRemotingUserIdentifiedAtlas", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LogRemotingUserIdentifiedAtlasObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_logRemotingUserIdentifiedAtlas", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_LogRemotingInvalidPwd(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_logRemotingInvalidPwd", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_LogRemotingInvalidPwdObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_logRemotingInvalidPwd", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_ErrorConfigLogHandlerFile(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_errorConfigLogHandlerFile", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_ErrorConfigLogHandlerFileObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_errorConfigLogHandlerFile", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_ErrorLogHandlerFile(object arg0, object arg1, object arg2) {
            return ATResourceServices.Format("AtlasSrv", "ids_errorLogHandlerFile", arg0, arg1, arg2);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_ErrorLogHandlerFileObj(object arg0, object arg1, object arg2) {
            return new ATResourceString("AtlasSrv", "ids_errorLogHandlerFile", arg0, arg1, arg2);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_ATLogExceptionMailHandler(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_ATLogExceptionMailHandler", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_ATLogExceptionMailHandlerObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_ATLogExceptionMailHandler", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDisplNameUserLockAccount {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameUserLockAccount");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDisplNameUserLockAccountObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameUserLockAccount");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_RightDescrUserLockAccount {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrUserLockAccount");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_RightDescrUserLockAccountObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightDescrUserLockAccount");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_WinEventDefaultApplicationFolder {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_winEventDefaultApplicationFolder");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_WinEventDefaultApplicationFolderObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_winEventDefaultApplicationFolder");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_WinEventDefaultApplicationSource {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_winEventDefaultApplicationSource");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_WinEventDefaultApplicationSourceObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_winEventDefaultApplicationSource");
            }
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_Log_MSQLConnectError(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_MSQLConnectError", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_Log_MSQLConnectErrorObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_log_MSQLConnectError", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_Log_MSQLConnectEmpty(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_MSQLConnectEmpty", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_Log_MSQLConnectEmptyObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_log_MSQLConnectEmpty", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_Log_MSQLConnectNotDbo(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_MSQLConnectNotDbo", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_Log_MSQLConnectNotDboObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_log_MSQLConnectNotDbo", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_Log_MSQLLockDownDatabaseError(object arg0, object arg1, object arg2, object arg3) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_MSQLLockDownDatabaseError", arg0, arg1, arg2, arg3);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_Log_MSQLLockDownDatabaseErrorObj(object arg0, object arg1, object arg2, object arg3) {
            return new ATResourceString("AtlasSrv", "ids_log_MSQLLockDownDatabaseError", arg0, arg1, arg2, arg3);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_Log_MSQLLockDownDatabaseInfo(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_MSQLLockDownDatabaseInfo", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_Log_MSQLLockDownDatabaseInfoObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_log_MSQLLockDownDatabaseInfo", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_Log_MSQLDatabaseNoMixedMode(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_MSQLDatabaseNoMixedMode", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_Log_MSQLDatabaseNoMixedModeObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_log_MSQLDatabaseNoMixedMode", arg0);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_Log_MSQLConnectProbingSuccess(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_MSQLConnectProbingSuccess", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_Log_MSQLConnectProbingSuccessObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_log_MSQLConnectProbingSuccess", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_Log_MSQLConnectProbingError(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_MSQLConnectProbingError", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_Log_MSQLConnectProbingErrorObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_log_MSQLConnectProbingError", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static string Ids_Log_MSQLConnectProbingNoAdmin(object arg0, object arg1) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_MSQLConnectProbingNoAdmin", arg0, arg1);
        }
        
        /// <summary>
        ///   Gets a resource string.
        /// </summary>
        public static ATResourceString Ids_Log_MSQLConnectProbingNoAdminObj(object arg0, object arg1) {
            return new ATResourceString("AtlasSrv", "ids_log_MSQLConnectProbingNoAdmin", arg0, arg1);
        }
    }
}
