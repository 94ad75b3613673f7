/*
 * Maps each text the server needs to a fixed key in the AtlasSrv resource set and offers it in two
 * forms: an immediate string from ATResourceServices, and an ATResourceString built from the same
 * set name, key and arguments. Texts without placeholders are static properties that call
 * GetString. Texts with placeholders are static methods that pass their object arguments to Format
 * in order. The class holds no state, so every access repeats the lookup or builds a new object,
 * and members can be called in any order. Each plain member and its Obj partner must name the
 * identical key.
 */
namespace CALBEREL.Atlas.User {
    using CALBEREL.Atlas.Resource;
    internal sealed partial class ResX {
        /// <summary>
        /// Passes arg0 to the constructor unchanged, with no conversion or check, so a null
        /// argument reaches ATResourceString as null.
        /// </summary>
        static public ATResourceString Ids_Log_graph_GraphAppPool_AppCredentialReleasedObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialReleased", arg0);
        }

        /// <summary>
        /// Formats at once with four arguments, handed to Format as arg0 to arg3 in that order; if
        /// a call site swaps two arguments, the values land in the wrong parts of the text and
        /// nothing here raises an error.
        /// </summary>
        static public string Ids_Log_graph_GraphAppPool_AppCredentialReleasedThrottled(object arg0, object arg1, object arg2, object arg3) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialReleasedThrottled", arg0, arg1, arg2, arg3);
        }

        /// <summary>
        /// Uses the same key and argument order as the method above, so any change to one must be
        /// made to the other or the two forms will produce different texts.
        /// </summary>
        static public ATResourceString Ids_Log_graph_GraphAppPool_AppCredentialReleasedThrottledObj(object arg0, object arg1, object arg2, object arg3) {
            return new ATResourceString("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialReleasedThrottled", arg0, arg1, arg2, arg3);
        }

        /// <summary>
        /// Forwards three arguments in order; the Obj form below takes the same three, so a call
        /// site can switch forms without reordering.
        /// </summary>
        static public string Ids_Log_graph_GraphAppPool_AppCredentialRemoved(object arg0, object arg1, object arg2) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialRemoved", arg0, arg1, arg2);
        }

        static public ATResourceString Ids_Log_graph_GraphAppPool_AppCredentialRemovedObj(object arg0, object arg1, object arg2) {
            return new ATResourceString("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialRemoved", arg0, arg1, arg2);
        }

        /// <summary>
        /// Has the same three-argument shape as the removal text; only the key differs.
        /// </summary>
        static public string Ids_Log_graph_GraphAppPool_AppCredentialRequested(object arg0, object arg1, object arg2) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialRequested", arg0, arg1, arg2);
        }

        static public ATResourceString Ids_Log_graph_GraphAppPool_AppCredentialRequestedObj(object arg0, object arg1, object arg2) {
            return new ATResourceString("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialRequested", arg0, arg1, arg2);
        }

        static public string Ids_Log_graph_GraphAppPool_AppCredentialUpdated(object arg0, object arg1, object arg2) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialUpdated", arg0, arg1, arg2);
        }

        static public ATResourceString Ids_Log_graph_GraphAppPool_AppCredentialUpdatedObj(object arg0, object arg1, object arg2) {
            return new ATResourceString("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialUpdated", arg0, arg1, arg2);
        }

        /// <summary>
        /// A property rather than a method because the text takes no arguments; the getter stores
        /// nothing, so GetString runs on every read.
        /// </summary>
        static public string Ids_Log_graph_GraphAppPool_Initialized {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_log_graph_GraphAppPool_Initialized");
            }
        }

        /// <summary>
        /// Each read returns a new ATResourceString, so two reads never yield the same instance.
        /// </summary>
        static public ATResourceString Ids_Log_graph_GraphAppPool_InitializedObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_log_graph_GraphAppPool_Initialized");
            }
        }

        static public string Ids_Log_graph_GraphWebhookManager_Initialized {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_log_graph_GraphWebhookManager_Initialized");
            }
        }

        static public ATResourceString Ids_Log_graph_GraphWebhookManager_InitializedObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_log_graph_GraphWebhookManager_Initialized");
            }
        }

        /// <summary>
        /// A fixed text with no argument, so the rejected URL cannot be placed into this message.
        /// </summary>
        static public string Ids_Log_graph_GraphWebhookManager_InvalidNotificationUrl {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_log_graph_GraphWebhookManager_InvalidNotificationUrl");
            }
        }

        static public ATResourceString Ids_Log_graph_GraphWebhookManager_InvalidNotificationUrlObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_log_graph_GraphWebhookManager_InvalidNotificationUrl");
            }
        }

        /// <summary>
        /// The key literal, not the member name, decides which entry Format reads.
        /// </summary>
        static public string Ids_Log_graph_GraphWebhookManager_NotificationInformationSet(object arg0, object arg1, object arg2) {
            return ATResourceServices.Format("AtlasSrv", "ids_log_graph_GraphWebhookManager_NotificationInformationSet", arg0, arg1, arg2);
        }

        static public ATResourceString Ids_Log_graph_GraphWebhookManager_NotificationInformationSetObj(object arg0, object arg1, object arg2) {
            return new ATResourceString("AtlasSrv", "ids_log_graph_GraphWebhookManager_NotificationInformationSet", arg0, arg1, arg2);
        }

        /// <summary>
        /// The key starts with ids_ex_ rather than ids_log_, and the property name follows the same
        /// split with Ids_Ex_.
        /// </summary>
        static public string Ids_Ex_graph_GraphSettingsManager_NoListenerHostDefined {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphSettingsManager_NoListenerHostDefined");
            }
        }

        static public ATResourceString Ids_Ex_graph_GraphSettingsManager_NoListenerHostDefinedObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_ex_graph_GraphSettingsManager_NoListenerHostDefined");
            }
        }

        /// <summary>
        /// Like the host text, it takes no arguments, so no port value can be inserted into it.
        /// </summary>
        static public string Ids_Ex_graph_GraphSettingsManager_NoListenerPortDefined {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphSettingsManager_NoListenerPortDefined");
            }
        }

        static public ATResourceString Ids_Ex_graph_GraphSettingsManager_NoListenerPortDefinedObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_ex_graph_GraphSettingsManager_NoListenerPortDefined");
            }
        }

        /// <summary>
        /// Example: a call with "L1" hands Format the set name, this key and the single value "L1".
        /// </summary>
        static public string Ids_ActionType_ResetLine(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_ResetLine", arg0);
        }

        static public ATResourceString Ids_ActionType_ResetLineObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_ResetLine", arg0);
        }

        /// <summary>
        /// Follows the line reset pattern with its own key; if the two shared a key, both actions
        /// would read the same text.
        /// </summary>
        static public string Ids_ActionType_ResetGateway(object arg0) {
            return ATResourceServices.Format("AtlasSrv", "ids_ActionType_ResetGateway", arg0);
        }

        static public ATResourceString Ids_ActionType_ResetGatewayObj(object arg0) {
            return new ATResourceString("AtlasSrv", "ids_ActionType_ResetGateway", arg0);
        }

        /// <summary>
        /// The key begins with lowercase ids_branch while the property says Ids_BranchCallCenter,
        /// so renaming the property never changes the lookup; only editing the key literal does.
        /// </summary>
        static public string Ids_BranchCallCenterDescription {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_branchCallCenterDescription");
            }
        }

        static public ATResourceString Ids_BranchCallCenterDescriptionObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_branchCallCenterDescription");
            }
        }

        static public string Ids_BranchCallCenterName {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_branchCallCenterName");
            }
        }

        static public ATResourceString Ids_BranchCallCenterNameObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_branchCallCenterName");
            }
        }

        /// <summary>
        /// The rights texts take no arguments, and the chat and screen-sharing entries differ only
        /// in their keys.
        /// </summary>
        static public string Ids_RightFederationAllowChat {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightFederationAllowChat");
            }
        }

        static public ATResourceString Ids_RightFederationAllowChatObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightFederationAllowChat");
            }
        }

        static public string Ids_RightFederationAllowScreenSharing {
            get {
                return ATResourceServices.GetString("AtlasSrv", "ids_rightFederationAllowScreenSharing");
            }
        }

        /// <summary>
        /// Like every Obj property, it builds a fresh instance from only the set name and key.
        /// </summary>
        static public ATResourceString Ids_RightFederationAllowScreenSharingObj {
            get {
                return new ATResourceString("AtlasSrv", "ids_rightFederationAllowScreenSharing");
            }
        }
    }
}
