namespace CALBEREL.Atlas.User {
    /// <summary>
    ///   Label support class.
    /// </summary>
    internal sealed partial class ResX {
        
        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionServerEndpointNotAvailable&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionServerEndpointNotAvailableObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionServerEndpointNotAvailable");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionServerNotAvailable&quot; Label.
        /// </summary>
        public static string Ids_ConnectionServerNotAvailable {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionServerNotAvailable");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionServerNotAvailable&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionServerNotAvailableObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionServerNotAvailable");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUnknownError&quot; Label.
        /// </summary>
        public static string Ids_ConnectionUnknownError(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ConnectionUnknownError", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUnknownError&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionUnknownErrorObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionUnknownError", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUserCanceledConnection&quot; Label.
        /// </summary>
        public static string Ids_ConnectionUserCanceledConnection {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionUserCanceledConnection");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUserCanceledConnection&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionUserCanceledConnectionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionUserCanceledConnection");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUserChangedToOfflineMode&quot; Label.
        /// </summary>
        public static string Ids_ConnectionUserChangedToOfflineMode {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionUserChangedToOfflineMode");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUserChangedToOfflineMode&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionUserChangedToOfflineModeObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionUserChangedToOfflineMode");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExternalProcess_CouldNotConnect&quot; Label.
        /// </summary>
        public static string Ids_ExternalProcess_CouldNotConnect {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ExternalProcess_CouldNotConnect");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExternalProcess_CouldNotConnect&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExternalProcess_CouldNotConnectObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ExternalProcess_CouldNotConnect");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUnknownTransmittedException&quot; Label.
        /// </summary>
        public static string Ids_ConnectionUnknownTransmittedException(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ConnectionUnknownTransmittedException", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUnknownTransmittedException&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionUnknownTransmittedExceptionObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionUnknownTransmittedException", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionCouldNotOpenDataTransferChannel&quot; Label.
        /// </summary>
        public static string Ids_ConnectionCouldNotOpenDataTransferChannel {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionCouldNotOpenDataTransferChannel");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionCouldNotOpenDataTransferChannel&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionCouldNotOpenDataTransferChannelObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionCouldNotOpenDataTransferChannel");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_InvalidTicket&quot; Label.
        /// </summary>
        public static string Ids_Connection_DataTransfer_InvalidTicket {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_Connection_DataTransfer_InvalidTicket");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_InvalidTicket&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_DataTransfer_InvalidTicketObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_DataTransfer_InvalidTicket");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_NoAccessRight&quot; Label.
        /// </summary>
        public static string Ids_Connection_DataTransfer_NoAccessRight {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_Connection_DataTransfer_NoAccessRight");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_NoAccessRight&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_DataTransfer_NoAccessRightObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_DataTransfer_NoAccessRight");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_UnknownDownloadType&quot; Label.
        /// </summary>
        public static string Ids_Connection_DataTransfer_UnknownDownloadType {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_Connection_DataTransfer_UnknownDownloadType");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_UnknownDownloadType&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_DataTransfer_UnknownDownloadTypeObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_DataTransfer_UnknownDownloadType");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_UnknownUploadType&quot; Label.
        /// </summary>
        public static string Ids_Connection_DataTransfer_UnknownUploadType {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_Connection_DataTransfer_UnknownUploadType");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_UnknownUploadType&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_DataTransfer_UnknownUploadTypeObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_DataTransfer_UnknownUploadType");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_Error&quot; Label.
        /// </summary>
        public static string Ids_Connection_DataTransfer_Error(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_Connection_DataTransfer_Error", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_Error&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_DataTransfer_ErrorObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_DataTransfer_Error", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_Canceled&quot; Label.
        /// </summary>
        public static string Ids_Connection_DataTransfer_Canceled {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_Connection_DataTransfer_Canceled");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_DataTransfer_Canceled&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_DataTransfer_CanceledObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_DataTransfer_Canceled");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Ex_WrongGuidInFilterElement&quot; Label.
        /// </summary>
        public static string Ids_Ex_WrongGuidInFilterElement(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_WrongGuidInFilterElement", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Ex_WrongGuidInFilterElement&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_WrongGuidInFilterElementObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_WrongGuidInFilterElement", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Ex_WrongIntegerInFilterElement&quot; Label.
        /// </summary>
        public static string Ids_Ex_WrongIntegerInFilterElement(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_WrongIntegerInFilterElement", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Ex_WrongIntegerInFilterElement&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_WrongIntegerInFilterElementObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_WrongIntegerInFilterElement", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_PasswordComplexityLevelHighDescription&quot; Label.
        /// </summary>
        public static string Ids_PasswordComplexityLevelHighDescription {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_PasswordComplexityLevelHighDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_PasswordComplexityLevelHighDescription&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_PasswordComplexityLevelHighDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_PasswordComplexityLevelHighDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_PasswordComplexityLevelLowDescription&quot; Label.
        /// </summary>
        public static string Ids_PasswordComplexityLevelLowDescription {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_PasswordComplexityLevelLowDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_PasswordComplexityLevelLowDescription&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_PasswordComplexityLevelLowDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_PasswordComplexityLevelLowDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_PasswordComplexityLevelMiddleDescription&quot; Label.
        /// </summary>
        public static string Ids_PasswordComplexityLevelMiddleDescription {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_PasswordComplexityLevelMiddleDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_PasswordComplexityLevelMiddleDescription&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_PasswordComplexityLevelMiddleDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_PasswordComplexityLevelMiddleDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExceptionWrongPasswordComplexity&quot; Label.
        /// </summary>
        public static string Ids_ExceptionWrongPasswordComplexity(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_exceptionWrongPasswordComplexity", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExceptionWrongPasswordComplexity&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionWrongPasswordComplexityObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_exceptionWrongPasswordComplexity", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionLoginFailed&quot; Label.
        /// </summary>
        public static string Ids_ConnectionLoginFailed {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionLoginFailed");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionLoginFailed&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionLoginFailedObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionLoginFailed");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUserLocked&quot; Label.
        /// </summary>
        public static string Ids_ConnectionUserLocked {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionUserLocked");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionUserLocked&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionUserLockedObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionUserLocked");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_ES_LONG&quot; Label.
        /// </summary>
        public static string PROD_ES_LONG {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "PROD-ES-LONG");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_ES_LONG&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString PROD_ES_LONGObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "PROD-ES-LONG");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_ES_SHORT&quot; Label.
        /// </summary>
        public static string PROD_ES_SHORT {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "PROD-ES-SHORT");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_ES_SHORT&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString PROD_ES_SHORTObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "PROD-ES-SHORT");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_ES_VERSION&quot; Label.
        /// </summary>
        public static string PROD_ES_VERSION {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "PROD-ES-VERSION");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_ES_VERSION&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString PROD_ES_VERSIONObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "PROD-ES-VERSION");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_UC_LONG&quot; Label.
        /// </summary>
        public static string PROD_UC_LONG {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "PROD-UC-LONG");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_UC_LONG&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString PROD_UC_LONGObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "PROD-UC-LONG");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_UC_SHORT&quot; Label.
        /// </summary>
        public static string PROD_UC_SHORT {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "PROD-UC-SHORT");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_UC_SHORT&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString PROD_UC_SHORTObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "PROD-UC-SHORT");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_UC_VERSION&quot; Label.
        /// </summary>
        public static string PROD_UC_VERSION {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "PROD-UC-VERSION");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_UC_VERSION&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString PROD_UC_VERSIONObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "PROD-UC-VERSION");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_VD_LONG&quot; Label.
        /// </summary>
        public static string PROD_VD_LONG {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "PROD-VD-LONG");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_VD_LONG&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString PROD_VD_LONGObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "PROD-VD-LONG");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_VD_SHORT&quot; Label.
        /// </summary>
        public static string PROD_VD_SHORT {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "PROD-VD-SHORT");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_VD_SHORT&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString PROD_VD_SHORTObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "PROD-VD-SHORT");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_VD_VERSION&quot; Label.
        /// </summary>
        public static string PROD_VD_VERSION {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "PROD-VD-VERSION");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;PROD_VD_VERSION&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString PROD_VD_VERSIONObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "PROD-VD-VERSION");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_LogCommonDescription&quot; Label.
        /// </summary>
        public static string Ids_LogCommonDescription {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogCommonDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_LogCommonDescription&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogCommonDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogCommonDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_LogCommonName&quot; Label.
        /// </summary>
        public static string Ids_LogCommonName {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogCommonName");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_LogCommonName&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogCommonNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogCommonName");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionStateDescription&quot; Label.
        /// </summary>
        public static string Ids_ConnectionStateDescription(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ConnectionStateDescription", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionStateDescription&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionStateDescriptionObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionStateDescription", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_LogWcfDescription&quot; Label.
        /// </summary>
        public static string Ids_LogWcfDescription {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogWcfDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_LogWcfDescription&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogWcfDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogWcfDescription");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_LogWcfName&quot; Label.
        /// </summary>
        public static string Ids_LogWcfName {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogWcfName");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_LogWcfName&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogWcfNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogWcfName");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_NoAutoLogin&quot; Label.
        /// </summary>
        public static string Ids_Connection_NoAutoLogin {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_Connection_NoAutoLogin");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_NoAutoLogin&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_NoAutoLoginObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_NoAutoLogin");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_NoServerWithAutoConnection&quot; Label.
        /// </summary>
        public static string Ids_Connection_NoServerWithAutoConnection {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_Connection_NoServerWithAutoConnection");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_NoServerWithAutoConnection&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_NoServerWithAutoConnectionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_NoServerWithAutoConnection");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ATIPServices_Exception_Argument&quot; Label.
        /// </summary>
        public static string Ids_ATIPServices_Exception_Argument {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ATIPServices_Exception_Argument");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ATIPServices_Exception_Argument&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ATIPServices_Exception_ArgumentObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ATIPServices_Exception_Argument");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ATIPServices_Exception_NoIPV4Address&quot; Label.
        /// </summary>
        public static string Ids_ATIPServices_Exception_NoIPV4Address(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ATIPServices_Exception_NoIPV4Address", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ATIPServices_Exception_NoIPV4Address&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ATIPServices_Exception_NoIPV4AddressObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ATIPServices_Exception_NoIPV4Address", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ATIPServices_Exception_NoLocalIPV4Address&quot; Label.
        /// </summary>
        public static string Ids_ATIPServices_Exception_NoLocalIPV4Address(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ATIPServices_Exception_NoLocalIPV4Address", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ATIPServices_Exception_NoLocalIPV4Address&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ATIPServices_Exception_NoLocalIPV4AddressObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ATIPServices_Exception_NoLocalIPV4Address", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ATIPServices_Exception_NoLocalIPV4Addresses&quot; Label.
        /// </summary>
        public static string Ids_ATIPServices_Exception_NoLocalIPV4Addresses(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ATIPServices_Exception_NoLocalIPV4Addresses", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ATIPServices_Exception_NoLocalIPV4Addresses&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ATIPServices_Exception_NoLocalIPV4AddressesObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ATIPServices_Exception_NoLocalIPV4Addresses", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExceptionGetHardwareId&quot; Label.
        /// </summary>
        public static string Ids_ExceptionGetHardwareId(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_exceptionGetHardwareId", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExceptionGetHardwareId&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionGetHardwareIdObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_exceptionGetHardwareId", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_And&quot; Label.
        /// </summary>
        public static string Ids_And {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_And");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_And&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_AndObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_And");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_InvalidSASLicenseDate&quot; Label.
        /// </summary>
        public static string Ids_Connection_InvalidSASLicenseDate {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_Connection_InvalidSASLicenseDate");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_InvalidSASLicenseDate&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_InvalidSASLicenseDateObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_InvalidSASLicenseDate");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExtendedSettingsName&quot; Label.
        /// </summary>
        public static string Ids_ExtendedSettingsName {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ExtendedSettingsName");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExtendedSettingsName&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExtendedSettingsNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ExtendedSettingsName");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExtendedSettingsValue&quot; Label.
        /// </summary>
        public static string Ids_ExtendedSettingsValue {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ExtendedSettingsValue");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExtendedSettingsValue&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExtendedSettingsValueObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ExtendedSettingsValue");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_0_FOUNDATION&quot; Label.
        /// </summary>
        public static string LICENSE_0_FOUNDATION {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-0-FOUNDATION");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_0_FOUNDATION&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_0_FOUNDATIONObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-0-FOUNDATION");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_21_OFFICE_TAPI&quot; Label.
        /// </summary>
        public static string LICENSE_21_OFFICE_TAPI {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-21-OFFICE-TAPI");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_21_OFFICE_TAPI&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_21_OFFICE_TAPIObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-21-OFFICE-TAPI");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_24_UC_B_CHANNELV1&quot; Label.
        /// </summary>
        public static string LICENSE_24_UC_B_CHANNELV1 {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-24-UC-B-CHANNELV1");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_24_UC_B_CHANNELV1&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_24_UC_B_CHANNELV1Obj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-24-UC-B-CHANNELV1");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_26_UC_FAX&quot; Label.
        /// </summary>
        public static string LICENSE_26_UC_FAX {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-26-UC-FAX");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_26_UC_FAX&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_26_UC_FAXObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-26-UC-FAX");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_27_UC_VOICEMAIL&quot; Label.
        /// </summary>
        public static string LICENSE_27_UC_VOICEMAIL {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-27-UC-VOICEMAIL");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_27_UC_VOICEMAIL&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_27_UC_VOICEMAILObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-27-UC-VOICEMAIL");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_36_UC_AUTOATTENDANT&quot; Label.
        /// </summary>
        public static string LICENSE_36_UC_AUTOATTENDANT {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-36-UC-AUTOATTENDANT");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_36_UC_AUTOATTENDANT&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_36_UC_AUTOATTENDANTObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-36-UC-AUTOATTENDANT");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_37_VDIR_ADVANCED_ADDITIONAL_DB&quot; Label.
        /// </summary>
        public static string LICENSE_37_VDIR_ADVANCED_ADDITIONAL_DB {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-37-VDIR-ADVANCED-ADDITIONAL-DB");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_37_VDIR_ADVANCED_ADDITIONAL_DB&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_37_VDIR_ADVANCED_ADDITIONAL_DBObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-37-VDIR-ADVANCED-ADDITIONAL-DB");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_41_SOFTWARE_ASSURANCE&quot; Label.
        /// </summary>
        public static string LICENSE_41_SOFTWARE_ASSURANCE {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-41-SOFTWARE-ASSURANCE");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_41_SOFTWARE_ASSURANCE&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_41_SOFTWARE_ASSURANCEObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-41-SOFTWARE-ASSURANCE");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_42_ANALYTICS&quot; Label.
        /// </summary>
        public static string LICENSE_42_ANALYTICS {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-42-ANALYTICS");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_42_ANALYTICS&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_42_ANALYTICSObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-42-ANALYTICS");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_44_FOUNDATION_FEATURE_PACK&quot; Label.
        /// </summary>
        public static string LICENSE_44_FOUNDATION_FEATURE_PACK {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-44-FOUNDATION-FEATURE-PACK");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_44_FOUNDATION_FEATURE_PACK&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_44_FOUNDATION_FEATURE_PACKObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-44-FOUNDATION-FEATURE-PACK");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_45_APPLINK&quot; Label.
        /// </summary>
        public static string LICENSE_45_APPLINK {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-45-APPLINK");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_45_APPLINK&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_45_APPLINKObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-45-APPLINK");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_9_SERVER&quot; Label.
        /// </summary>
        public static string LICENSE_9_SERVER {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-9-SERVER");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_9_SERVER&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_9_SERVERObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-9-SERVER");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionStateConnecting&quot; Label.
        /// </summary>
        public static string Ids_ConnectionStateConnecting {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionStateConnecting");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionStateConnecting&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionStateConnectingObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionStateConnecting");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionStateDisconnecting&quot; Label.
        /// </summary>
        public static string Ids_ConnectionStateDisconnecting {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionStateDisconnecting");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ConnectionStateDisconnecting&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionStateDisconnectingObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionStateDisconnecting");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_OnlyLocalClientsAllowed&quot; Label.
        /// </summary>
        public static string Ids_Connection_OnlyLocalClientsAllowed {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_Connection_OnlyLocalClientsAllowed");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Connection_OnlyLocalClientsAllowed&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_OnlyLocalClientsAllowedObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Connection_OnlyLocalClientsAllowed");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Ex_ActionID_UnknownedForManager&quot; Label.
        /// </summary>
        public static string Ids_Ex_ActionID_UnknownedForManager(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_ActionID_UnknownedForManager", arg0, arg1);
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_Ex_ActionID_UnknownedForManager&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_ActionID_UnknownedForManagerObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_ActionID_UnknownedForManager", arg0, arg1);
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_46_IP_CHANNEL&quot; Label.
        /// </summary>
        public static string LICENSE_46_IP_CHANNEL {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "LICENSE-46-IP-CHANNEL");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_46_IP_CHANNEL&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_46_IP_CHANNELObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-46-IP-CHANNEL");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExceptionLogin&quot; Label.
        /// </summary>
        public static string Ids_ExceptionLogin {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ExceptionLogin");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExceptionLogin&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionLoginObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ExceptionLogin");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExceptionUserLockedPermanent&quot; Label.
        /// </summary>
        public static string Ids_ExceptionUserLockedPermanent {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ExceptionUserLockedPermanent");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ExceptionUserLockedPermanent&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUserLockedPermanentObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ExceptionUserLockedPermanent");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ServiceRelease&quot; Label.
        /// </summary>
        public static string Ids_ServiceRelease {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ServiceRelease");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;Ids_ServiceRelease&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ServiceReleaseObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ServiceRelease");
            }
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_0_FOUNDATION_FORMAT&quot; Label.
        /// </summary>
        public static string LICENSE_0_FOUNDATION_FORMAT(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "LICENSE-0-FOUNDATION-FORMAT", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_0_FOUNDATION_FORMAT&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_0_FOUNDATION_FORMATObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-0-FOUNDATION-FORMAT", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_21_OFFICE_TAPI_FORMAT&quot; Label.
        /// </summary>
        public static string LICENSE_21_OFFICE_TAPI_FORMAT(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "LICENSE-21-OFFICE-TAPI-FORMAT", arg0);
        }

        /// <summary>
        /// Returns resource string for the &quot;LICENSE_21_OFFICE_TAPI_FORMAT&quot; Label.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_21_OFFICE_TAPI_FORMATObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "LICENSE-21-OFFICE-TAPI-FORMAT", arg0);
        }
    }
}
