/*
 * Supplies user administration message text from the 'AtlasSrv' resource set, usually exposing
 * each message twice. The plain member returns a string right away. It calls GetString when the
 * entry takes no values, or Format when it does, with the caller's arguments packed into a new
 * object array in parameter order. The Obj twin passes the same set name, key and argument array
 * to a new ATResourceString instead of producing text in this class. Every member is static and
 * keeps no fields, so no state is shared beyond the repeated string literals, and the members can
 * be called in any order.
 */
namespace CALBEREL.Atlas.User {
    using System;
    
    
    internal sealed partial class ResX {
        
        /// <summary>
        ///    (Cached) 'Change voicemail PIN of userId: {0}' 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ActionType_ChangeVoicemailPINObj(object arg0) {
            // Builds a new ATResourceString on every call from the set name, the key and a
            // one-element array holding arg0. Nothing in this class keeps a reference to the
            // result, so each caller gets its own instance.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ActionType_ChangeVoicemailPIN", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to 'Reset voicemail PIN of userId: {0}'.
        /// </summary>
        public static string Ids_ActionType_ResetVoicemailPIN(object arg0) {
            // Format receives the key and a fresh array whose index 0 is arg0. With the text shown
            // in the summary, calling this with 42 gives text like 'Reset voicemail PIN of userId:
            // 42'. The exact wording comes from the stored resource entry, not from this method.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ActionType_ResetVoicemailPIN", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) 'Reset voicemail PIN of userId: {0}' 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ActionType_ResetVoicemailPINObj(object arg0) {
            // Repeats the key literal of the string method above rather than sharing a constant.
            // The two members return matching messages only while both literals are kept
            // identical, and a typo in one silently points only that member at a different entry.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ActionType_ResetVoicemailPIN", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to The 'relationship' object setting does not exist. A 'contactListSrv' module restart may be required. Leave the setting value unchanged, because the default setting value will be used..
        /// </summary>
        public static string Ids_UserRelationshipResetToDefault(object arg0) {
            // Places arg0 at index 0 of a new array. The set name, the key and that one value are
            // the only inputs, so the result depends entirely on the stored entry for this key.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserRelationshipResetToDefault", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) The 'relationship' object setting does not exist. A 'contactListSrv' module restart may be required. Leave the setting value unchanged, because the default setting value will be used. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserRelationshipResetToDefaultObj(object arg0) {
            // Hands arg0 and the relationship reset key to the ATResourceString constructor, so
            // callers get an object rather than text. The array is allocated per call and is
            // shared with no other instance built here.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserRelationshipResetToDefault", new object[]
                    {
                        arg0});
        }

        /// <summary>
        ///    Looks up a localized string similar to Resetting relationship setting to default value failed (userId: {0}).
        /// </summary>
        public static string Ids_UserRelationshipResetToDefaultException(object arg0) {
            // The user id goes to index 0, which the summary wording places inside the parentheses
            // after 'userId:'. For example, passing 17 yields a message ending in '(userId: 17)'.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserRelationshipResetToDefaultException", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Resetting relationship setting to default value failed (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserRelationshipResetToDefaultExceptionObj(object arg0) {
            // Takes the same key and argument as the failure string method above. If the resource
            // entry is renamed, both literals must change together, or the string and object forms
            // will report different entries.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserRelationshipResetToDefaultException", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to '<Top folder>'.
        /// </summary>
        public static string Ids_FolderOrganisation {
            // This is a property rather than a method because the entry takes no arguments. Each
            // read calls GetString again, since nothing is stored between reads.
            get {
                // GetString gets only the set name and the key, with no argument array, so the
                // returned text is the stored entry for 'ids_FolderOrganisation' as is.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_FolderOrganisation");
            }
        }
        
        /// <summary>
        ///    (Cached) '<Top folder>' 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_FolderOrganisationObj {
            // Each read of this getter runs the new expression again, so two reads yield two
            // distinct objects and ReferenceEquals between them is false.
            get {
                // Uses the two-argument constructor because there are no values to carry, unlike
                // the formatted entries, which also pass an object array.
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_FolderOrganisation");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to The 'client config' object setting does not exist. A 'clientconfigsrv' module restart may be required. Leave the setting value unchanged, because the default setting value will be used..
        /// </summary>
        public static string Ids_UserClientConfigResetToDefault(object arg0) {
            // Sends the client-config reset key and a one-element array to Format. This member
            // mirrors the relationship and user-presence reset methods and differs from them only
            // in the key literal.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserClientConfigResetToDefault", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) The 'client config' object setting does not exist. A 'clientconfigsrv' module restart may be required. Leave the setting value unchanged, because the default setting value will be used. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserClientConfigResetToDefaultObj(object arg0) {
            // arg0 is stored by reference in the new array. A reference-type argument is therefore
            // the same object the caller still holds, while a value-type argument is boxed as a
            // copy at this point.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserClientConfigResetToDefault", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Resetting Client config setting to default value failed (userId: {0}).
        /// </summary>
        public static string Ids_UserClientConfigResetToDefaultException(object arg0) {
            // Failure text that takes the user id at index 0. For example, passing "u-5" yields a
            // message ending in '(userId: u-5)' with the wording shown in the summary.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserClientConfigResetToDefaultException", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Resetting Client config setting to default value failed (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserClientConfigResetToDefaultExceptionObj(object arg0) {
            // Wraps the failure key and the user id for callers that expect an ATResourceString.
            // An int id is boxed when placed in the array, so later changes to the caller's
            // variable are not seen by the returned object.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserClientConfigResetToDefaultException", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to PIN of voicemail resetted for userId: {0}.
        /// </summary>
        public static string Ids_UserResetVoicemailPIN(object arg0) {
            // Confirms a voicemail PIN reset. The only dynamic part is arg0 at index 0, and the
            // rest of the sentence comes from the stored entry.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserResetVoicemailPIN", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) PIN of voicemail resetted for userId: {0}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserResetVoicemailPINObj(object arg0) {
            // Object form of the PIN-reset confirmation. Like its siblings, it allocates both the
            // argument array and the ATResourceString on each call.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserResetVoicemailPIN", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Resetting voicemail pin failed (userId: {0}).
        /// </summary>
        public static string Ids_UserResetVoicemailPINException(object arg0) {
            // Failure counterpart of the PIN-reset message, kept under its own key so the success
            // and failure entries can hold different text. arg0 again carries the user id.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserResetVoicemailPINException", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Resetting voicemail pin failed (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserResetVoicemailPINExceptionObj(object arg0) {
            // Uses the same key as the failure string above. Swapping in the success key here
            // would turn an error report into a confirmation without any compile-time warning,
            // since both are plain string literals.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserResetVoicemailPINException", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to The 'userpresence' object setting does not exist. A 'userpresencesrv' module restart may be required. Leave the setting value unchanged, because the default setting value will be used..
        /// </summary>
        public static string Ids_UserPresenceConfigResetToDefault(object arg0) {
            // Resolves the user-presence reset notice through Format with arg0 at index 0. Only
            // the key separates it from the relationship and client-config notices, so copying one
            // of those members means changing the key literal as well.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserPresenceConfigResetToDefault", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) The 'userpresence' object setting does not exist. A 'userpresencesrv' module restart may be required. Leave the setting value unchanged, because the default setting value will be used. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserPresenceConfigResetToDefaultObj(object arg0) {
            // Object form of the user-presence notice, built from the identical set name and key.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserPresenceConfigResetToDefault", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Resetting userpresence setting to default value failed (userId: {0}).
        /// </summary>
        public static string Ids_UserPresenceConfigResetToDefaultException(object arg0) {
            // User-presence reset failure text. Calling it with 99 yields a message ending in
            // '(userId: 99)' under the summary's wording.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserPresenceConfigResetToDefaultException", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Resetting userpresence setting to default value failed (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserPresenceConfigResetToDefaultExceptionObj(object arg0) {
            // Passes the user-presence failure key and arg0 to a new ATResourceString. The array
            // holds exactly one element, matching the single parameter.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserPresenceConfigResetToDefaultException", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Contact data of user refreshed (userId: {0}).
        /// </summary>
        public static string Ids_UserContactListRepair(object arg0) {
            // Confirmation for refreshed contact data. arg0 becomes index 0, which the summary
            // wording places after 'userId:'.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserContactListRepair", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Contact data of user refreshed (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserContactListRepairObj(object arg0) {
            // Same key and single argument as the confirmation string above, returned as an
            // ATResourceString built fresh on this call.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserContactListRepair", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Contact data of user reresh failed (userId: {0}).
        /// </summary>
        public static string Ids_UserContactListRepairException(object arg0) {
            // Failure text for the contact data refresh, kept under its own key so that a failed
            // refresh and a successful one resolve to different entries.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserContactListRepairException", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Contact data of user reresh failed (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserContactListRepairExceptionObj(object arg0) {
            // Object form of the refresh failure. The key literal must match the string method
            // above for both forms to describe the same event.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserContactListRepairException", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Contact roster of user reloaded (userId: {0}).
        /// </summary>
        public static string Ids_UserContactListReload(object arg0) {
            // Roster reload confirmation. The user id passed as arg0 is the only value handed to
            // Format, as in the other per-user messages.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserContactListReload", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Contact roster of user reloaded (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserContactListReloadObj(object arg0) {
            // Carries the roster reload key and arg0 into a new ATResourceString. Nothing is
            // cached between calls, despite the summary label.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserContactListReload", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Reload of contact roster failed (userId: {0}).
        /// </summary>
        public static string Ids_UserContactListReloadException(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserContactListReloadException", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Reload of contact roster failed (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserContactListReloadExceptionObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserContactListReloadException", new object[]
                    {
                        arg0});
        }

        /// <summary>
        ///    Looks up a localized string similar to Wrong contacts in VDir of user deleted (userId: {0}).
        /// </summary>
        public static string Ids_UserContactListRepairWrongVDirContacts(object arg0) {
            // Confirms deletion of wrong VDir contacts. As with the other contact messages, arg0
            // fills index 0 and nothing else is passed.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserContactListRepairWrongVDirContacts", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Wrong contacts in VDir of user deleted (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserContactListRepairWrongVDirContactsObj(object arg0) {
            // Object form for the VDir cleanup message, sharing the key literal with the string
            // method above.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserContactListRepairWrongVDirContacts", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Password for user reseted (userId: {0}).
        /// </summary>
        public static string Ids_UserResetPassword(object arg0) {
            // Password-reset confirmation with arg0 at index 0. For example, 3 gives a message
            // ending in '(userId: 3)' with the summary wording.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserResetPassword", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Password for user reseted (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserResetPasswordObj(object arg0) {
            // Builds the object form of the password-reset confirmation from the same set name,
            // key and a one-element array.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserResetPassword", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Reset of password for user {0} failed; {1}.
        /// </summary>
        public static string Ids_UserResetPasswordException(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserResetPasswordException", new object[] { arg0,
                        string.Empty});
        }
        
        /// <summary>
        ///    (Cached) Reset of password for user {0} failed; {1}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserResetPasswordExceptionObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserResetPasswordException", new object[]
                    {
                        arg0,
                        string.Empty});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Password sended for user (userId: {0}).
        /// </summary>
        public static string Ids_UserSendPassword(object arg0) {
            // Confirms that a password was sent. arg0 is the only value handed to Format, placed
            // at index 0.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserSendPassword", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Password sended for user (userId: {0}). 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserSendPasswordObj(object arg0) {
            // Object form of the password-sent confirmation. A new array and a new
            // ATResourceString are created on every call.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserSendPassword", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Send of password for user {0} failed; {1}.
        /// </summary>
        public static string Ids_UserSendPasswordException(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_UserSendPasswordException", new object[] { arg0,
                        string.Empty});
        }
        
        /// <summary>
        ///    (Cached) Send of password for user {0} failed; {1}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UserSendPasswordExceptionObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UserSendPasswordException", new object[]
                    {
                        arg0,
                        string.Empty});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to No email address found.
        /// </summary>
        public static string Ids_EmptyEmailAddress {
            // Fixed text with no arguments, fetched through GetString again on every read of the
            // property.
            get {
                // Only the set name and the key reach GetString, so the caller cannot add any
                // detail to this message through this member.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_EmptyEmailAddress");
            }
        }
        
        /// <summary>
        ///    (Cached) No email address found. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_EmptyEmailAddressObj {
            // Each access constructs a new ATResourceString for the empty-address key; the class
            // holds no field for it.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_EmptyEmailAddress");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Web Meeting External.
        /// </summary>
        public static string Ids_BranchWebMeetingName {
            // The key literal in this getter begins with a lower-case 'branch', while the property
            // name starts upper-case. Lookup uses the literal exactly as written, so renaming the
            // property leaves the resource entry untouched.
            get {
                // Fetches the web meeting name entry as plain text, with no arguments and no
                // formatting step in this method.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_branchWebMeetingName");
            }
        }
        
        /// <summary>
        ///    (Cached) Web Meeting External 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_BranchWebMeetingNameObj {
            // Object form of the web meeting name. It reads the same lower-case key as the string
            // property above.
            get {
                // Two-argument constructor, because this entry carries no values to substitute.
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_branchWebMeetingName");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Web Meeting URL External.
        /// </summary>
        public static string Ids_BranchWebMeetingDescription {
            // Plain text for the web meeting description entry, resolved on each read. Its key
            // also begins with lower-case 'branch'.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_branchWebMeetingDescription");
            }
        }
        
        /// <summary>
        ///    (Cached) Web Meeting URL External 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_BranchWebMeetingDescriptionObj {
            // Returns a fresh ATResourceString for the description key each time the getter runs.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_branchWebMeetingDescription");
            }
        }
        
        /// <summary>
        /// Returns the stored entry under 'ids_UrlWebMeeting' as is. Whatever text the entry holds
        /// comes from the resource set, and this getter neither builds nor checks it.
        /// </summary>
        public static string Ids_UrlWebMeeting {
            get {
                // GetString with no argument array, so no caller-supplied values are inserted into
                // this text here.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_UrlWebMeeting");
            }
        }
        
        /// <summary>
        /// Object form of the same key. Each access creates a new ATResourceString with no argument
        /// array.
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UrlWebMeetingObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UrlWebMeeting");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Failed to set error in WEB Meeting Url !!!.
        /// </summary>
        public static string Ids_InvalidGeneralUrlWebMeeting {
            // Fixed error text for a web meeting URL problem, resolved by GetString with no
            // arguments.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_InvalidGeneralUrlWebMeeting");
            }
        }
        
        /// <summary>
        ///    (Cached) Failed to set error in WEB Meeting Url !!! 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_InvalidGeneralUrlWebMeetingObj {
            // Object form of that error, created anew on each read from the set name and key
            // alone.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_InvalidGeneralUrlWebMeeting");
            }
        }
        
        /// <summary>
        /// Resolves the 'ids_branchFederationExtName' entry as plain text. The lower-case 'branch'
        /// in the key follows the web meeting keys, not the property name.
        /// </summary>
        public static string Ids_BranchFederationExtName {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_branchFederationExtName");
            }
        }
        
        /// <summary>
        /// Object form of the federation name entry, built from the same key literal on every read.
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_BranchFederationExtNameObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_branchFederationExtName");
            }
        }
        
        /// <summary>
        /// Plain text for the federation description entry. There is no summary here, so its
        /// wording is known only from the resource set.
        /// </summary>
        public static string Ids_BranchFederationExtDescription {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_branchFederationExtDescription");
            }
        }
        
        /// <summary>
        /// Each read yields a new ATResourceString for the federation description key, with no
        /// arguments attached.
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_BranchFederationExtDescriptionObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_branchFederationExtDescription");
            }
        }
        
        /// <summary>
        /// Plain text for the 'ids_UrlUMSettings' entry. The getter does no parsing or validation,
        /// so the value is whatever the entry stores.
        /// </summary>
        public static string Ids_UrlUMSettings {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_UrlUMSettings");
            }
        }
        
        /// <summary>
        /// Object form of the settings entry. It repeats the same key literal, so both getters must
        /// be edited together.
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_UrlUMSettingsObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_UrlUMSettings");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Failed to get external URL for user settings!.
        /// </summary>
        public static string Ids_InvalidGeneralUrlUMSettings {
            // Fixed error text for a failure to get the external settings URL. It carries no
            // values, so it contains no detail about the failed lookup.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_InvalidGeneralUrlUMSettings");
            }
        }
        
        /// <summary>
        ///    (Cached) Failed to get external URL for user settings! 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_InvalidGeneralUrlUMSettingsObj {
            // Object form of the settings URL error, created on each access.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_InvalidGeneralUrlUMSettings");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Database size reached in MB {0} of {1}.
        /// </summary>
        public static string Ids_LogWatchdogDbSizeReachedShort(object arg0, object arg1) {
            // Two values go into the array in parameter order. With the summary wording, calling
            // (512, 1024) yields 'Database size reached in MB 512 of 1024'. Passing them the other
            // way round would print the limit first, because nothing here checks their meaning.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_logWatchdogDbSizeReachedShort", new object[] { arg0,
                        arg1});
        }
        
        /// <summary>
        ///    (Cached) Database size reached in MB {0} of {1} 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogWatchdogDbSizeReachedShortObj(object arg0, object arg1) {
            // Stores both values in a two-element array, in the same order as the string method
            // above. arg0 stays the first number and arg1 the second.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_logWatchdogDbSizeReachedShort", new object[]
                    {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Hard disc space reached in MB {0} / {1} of {2}.
        /// </summary>
        public static string Ids_LogWatchdogHardDiscSizeReachedShort(object arg0, object arg1, object arg2) {
            // Three values in order. With the summary wording, (800, 900, 1000) reads 'Hard disc
            // space reached in MB 800 / 900 of 1000'. Each position is fixed by its index in the
            // array, not by any name.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_logWatchdogHardDiscSizeReachedShort", new object[] { arg0,
                        arg1,
                        arg2});
        }
        
        /// <summary>
        ///    (Cached) Hard disc space reached in MB {0} / {1} of {2} 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogWatchdogHardDiscSizeReachedShortObj(object arg0, object arg1, object arg2) {
            // Object form of the disk message. The three arguments keep the same order as in the
            // string method above.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_logWatchdogHardDiscSizeReachedShort", new object[]
                    {
                        arg0,
                        arg1,
                        arg2});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph Application Credential Display Name must not be empty.
        /// </summary>
        public static string Ids_Ex_graph_AppCredential_DisplayNameEmpty {
            // Validation text for an empty display name. It is fixed wording with no arguments, so
            // every read returns text for the same entry.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_AppCredential_DisplayNameEmpty");
            }
        }
        
        /// <summary>
        ///    (Cached) Graph Application Credential Display Name must not be empty 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_AppCredential_DisplayNameEmptyObj {
            // Object form of the empty display name error, built anew from the key on every
            // access.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_AppCredential_DisplayNameEmpty");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph Application Credential Id must not be empty.
        /// </summary>
        public static string Ids_Ex_graph_AppCredential_IdEmpty {
            // Validation text for an empty application credential Id, resolved with GetString and
            // no arguments.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_AppCredential_IdEmpty");
            }
        }
        
        /// <summary>
        ///    (Cached) Graph Application Credential Id must not be empty 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_AppCredential_IdEmptyObj {
            // Each read constructs a separate ATResourceString for the empty-Id key.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_AppCredential_IdEmpty");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to AppId must not be empty.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppCredential_AppIdEmpty {
            // The key segment 'GraphAppCredential' differs from the 'AppCredential' keys just
            // above. Each member names its entry explicitly, so neither group follows a pattern
            // that can be derived from the other.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphAppCredential_AppIdEmpty");
            }
        }
        
        /// <summary>
        ///    (Cached) AppId must not be empty 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppCredential_AppIdEmptyObj {
            // Object form of the empty AppId error, using the same 'GraphAppCredential' key
            // literal as the property above.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppCredential_AppIdEmpty");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Client Secret must not be empty.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppCredential_ClientSecretEmpty {
            // Validation text for an empty client secret. It has no arguments, so the message
            // never contains the secret value itself.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphAppCredential_ClientSecretEmpty");
            }
        }
        
        /// <summary>
        ///    (Cached) Client Secret must not be empty 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppCredential_ClientSecretEmptyObj {
            // Object form of the empty client secret error, allocated on each read.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppCredential_ClientSecretEmpty");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Domain must not be empty.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppCredential_DomainEmpty {
            // Validation text for an empty domain, fetched as plain stored text.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphAppCredential_DomainEmpty");
            }
        }
        
        /// <summary>
        ///    (Cached) Domain must not be empty 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppCredential_DomainEmptyObj {
            // New ATResourceString for the empty domain key on every access.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppCredential_DomainEmpty");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Domain is invalid. Valid domain must consist of at least two parts. Domain doesn't need to contain 'https://'.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppCredential_DomainInvalid {
            // Fixed validation text for a malformed domain. Since it takes no arguments, the
            // rejected value does not appear in this message.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphAppCredential_DomainInvalid");
            }
        }
        
        /// <summary>
        ///    (Cached) Domain is invalid. Valid domain must consist of at least two parts. Domain doesn't need to contain 'https://'. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppCredential_DomainInvalidObj {
            // Object form of the invalid domain error, built from the same key literal as the
            // property above.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppCredential_DomainInvalid");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Permissions Scope must not be empty.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppCredential_PermissionsScopeEmpty {
            // Validation text for an empty permissions scope, resolved by GetString on each read.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphAppCredential_PermissionsScopeEmpty");
            }
        }
        
        /// <summary>
        ///    (Cached) Permissions Scope must not be empty 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppCredential_PermissionsScopeEmptyObj {
            // Object form of the empty scope error, with no argument array.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppCredential_PermissionsScopeEmpty");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Redirect URL must not be empty.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppCredential_RedirectUrlEmpty {
            // Validation text for an empty redirect URL, returned as the stored entry.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphAppCredential_RedirectUrlEmpty");
            }
        }
        
        /// <summary>
        ///    (Cached) Redirect URL must not be empty 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppCredential_RedirectUrlEmptyObj {
            // Each access constructs a fresh ATResourceString for the redirect URL key.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppCredential_RedirectUrlEmpty");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Tenant must not be empty.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppCredential_TenantEmpty {
            // Validation text for an empty tenant, without any substituted value.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphAppCredential_TenantEmpty");
            }
        }
        
        /// <summary>
        ///    (Cached) Tenant must not be empty 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppCredential_TenantEmptyObj {
            // Object form of the empty tenant error, built from the set name and key only.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppCredential_TenantEmpty");
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Module type '{0}' not parsable.
        /// </summary>
        public static string Ids_Ex_graph_GraphModulePermissionRequirements_ModuleTypeNotParsable(object arg0) {
            // Format gets the module type as arg0. With the summary wording, "Foo" yields "Module
            // type 'Foo' not parsable."
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphModulePermissionRequirements_ModuleTypeNotParsable", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Module type '{0}' not parsable. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphModulePermissionRequirements_ModuleTypeNotParsableObj(object arg0) {
            // Object form of the module type error. It carries the same single argument and key as
            // the string method above.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphModulePermissionRequirements_ModuleTypeNotParsable", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Adding application credential failed: AppId '{0}', DisplayName '{1}', ClientSecret '{2}', Domain '{3}'.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_AppCredentialAddFailed(object arg0, object arg1, object arg2, object arg3) {
            // The array keeps parameter order, so under the summary wording arg0 is shown as the
            // AppId, arg1 as the display name, arg2 as the client secret and arg3 as the domain.
            // Swapping two arguments at a call site changes which label each value appears beside.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphAppPool_AppCredentialAddFailed", new object[] { arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        ///    (Cached) Adding application credential failed: AppId '{0}', DisplayName '{1}', ClientSecret '{2}', Domain '{3}'. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_AppCredentialAddFailedObj(object arg0, object arg1, object arg2, object arg3) {
            // Four-element array in the same order as the string method above, handed unchanged to
            // the ATResourceString constructor.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_AppCredentialAddFailed", new object[]
                    {
                        arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Application credential '{0}' does not exist.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_AppCredentialDoesNotExist(object arg0) {
            // The credential name or id to report goes to index 0, the only slot this message
            // uses.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphAppPool_AppCredentialDoesNotExist", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Application credential '{0}' does not exist. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_AppCredentialDoesNotExistObj(object arg0) {
            // Object form of the missing-credential error, with arg0 in a one-element array.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_AppCredentialDoesNotExist", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Removing application credential failed: AppId '{0}', Guid '{1}'.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_AppCredentialRemoveFailed(object arg0, object arg1) {
            // Two values, where arg0 shows as the AppId and arg1 as the Guid in the summary
            // wording. For example, ("a1", "g1") reads "AppId 'a1', Guid 'g1'".
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphAppPool_AppCredentialRemoveFailed", new object[] { arg0,
                        arg1});
        }
        
        /// <summary>
        ///    (Cached) Removing application credential failed: AppId '{0}', Guid '{1}'. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_AppCredentialRemoveFailedObj(object arg0, object arg1) {
            // Keeps the AppId first and the Guid second, matching the string method above.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_AppCredentialRemoveFailed", new object[]
                    {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Updating application credential failed: AppId '{0}', DisplayName '{1}', ClientSecret '{2}', Domain '{3}'.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_AppCredentialUpdateFailed(object arg0, object arg1, object arg2, object arg3) {
            // Uses the same four-slot order as the add-failure message, and only the key differs.
            // This lets the update and add errors be worded separately while sharing a call
            // pattern.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphAppPool_AppCredentialUpdateFailed", new object[] { arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        ///    (Cached) Updating application credential failed: AppId '{0}', DisplayName '{1}', ClientSecret '{2}', Domain '{3}'. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_AppCredentialUpdateFailedObj(object arg0, object arg1, object arg2, object arg3) {
            // Object form of the update failure, with the four arguments in declaration order.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_AppCredentialUpdateFailed", new object[]
                    {
                        arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Adding application credential failed, AppId '{0}' already exists.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_AppIdAlreadyExists(object arg0) {
            // Duplicate-AppId error, with the conflicting AppId at index 0. A separate key from
            // the duplicate-Id error below keeps the two conflicts distinguishable in the text.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphAppPool_AppIdAlreadyExists", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Adding application credential failed, AppId '{0}' already exists. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_AppIdAlreadyExistsObj(object arg0) {
            // Object form of the duplicate-AppId error, built from one argument.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_AppIdAlreadyExists", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Adding application credential failed, Id '{0}' already exists.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_IdAlreadyExists(object arg0) {
            // Duplicate-Id error, keyed apart from the duplicate-AppId message above, with the
            // conflicting Id at index 0.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphAppPool_IdAlreadyExists", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Adding application credential failed, Id '{0}' already exists. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_IdAlreadyExistsObj(object arg0) {
            // Object form of the duplicate-Id error, sharing its key with the string method above.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_IdAlreadyExists", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Initializing graph application pool failed: {0}.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_InitializeFailed(object arg0) {
            // arg0 carries the cause of the initialization failure. An exception object passed
            // here goes into the array as is, and its text form is produced inside Format rather
            // than in this method.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphAppPool_InitializeFailed", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Initializing graph application pool failed: {0}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_InitializeFailedObj(object arg0) {
            // Object form of the pool initialization error, holding the same single argument.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_InitializeFailed", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Currently only one graph app credential and domain is supported.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_OnlyOneGraphAppCredentialAndDomainSupported {
            // Fixed text for the one-credential-and-domain limit, served by GetString on each read
            // with no values added.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ex_graph_GraphAppPool_OnlyOneGraphAppCredentialAndDomainSupported");
            }
        }
        
        /// <summary>
        ///    (Cached) Currently only one graph app credential and domain is supported 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_OnlyOneGraphAppCredentialAndDomainSupportedObj {
            // Each read builds a new ATResourceString for that limit message, with no argument
            // array.
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_OnlyOneGraphAppCredentialAndDomainSupported");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Updating and saving permissions of all applications failed: {0}.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_UpdateAndSavePermissionsOfAllAppCredentialsFailed(object arg0) {
            // The failure cause for the all-applications permission update goes to index 0.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphAppPool_UpdateAndSavePermissionsOfAllAppCredentialsFailed", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Updating and saving permissions of all applications failed: {0}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_UpdateAndSavePermissionsOfAllAppCredentialsFailedObj(object arg0) {
            // Object form of that message, built from the same key and argument.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_UpdateAndSavePermissionsOfAllAppCredentialsFailed", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Updating and saving permissions of application credential failed: AppId '{0}', DisplayName '{1}', ClientSecret '{2}', Domain '{3}'.
        /// </summary>
        public static string Ids_Ex_graph_GraphAppPool_UpdateAndSavePermissionsOfAppCredentialFailed(object arg0, object arg1, object arg2, object arg3) {
            // Same four-slot order as the add and update failures, so arg2 again appears beside
            // the client secret label in the summary wording.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphAppPool_UpdateAndSavePermissionsOfAppCredentialFailed", new object[] { arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        ///    (Cached) Updating and saving permissions of application credential failed: AppId '{0}', DisplayName '{1}', ClientSecret '{2}', Domain '{3}'. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphAppPool_UpdateAndSavePermissionsOfAppCredentialFailedObj(object arg0, object arg1, object arg2, object arg3) {
            // Four arguments in declaration order, passed with the key to a new ATResourceString.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphAppPool_UpdateAndSavePermissionsOfAppCredentialFailed", new object[]
                    {
                        arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph credential data access: {0}.
        /// </summary>
        public static string Ids_Ex_graph_GraphCredentialDataAccess_Error(object arg0) {
            // Wraps a credential data access error. Whatever detail is passed as arg0 becomes the
            // text after the colon in the summary wording.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphCredentialDataAccess_Error", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Graph credential data access: {0}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphCredentialDataAccess_ErrorObj(object arg0) {
            // Object form of the credential data access error, with a one-element array.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphCredentialDataAccess_Error", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph credential data access: entry with id: {0} in database does not exist.
        /// </summary>
        public static string Ids_Ex_graph_GraphCredentialDataAccess_ErrorEntryDoesAlredyExist(object arg0) {
            // Per the summary wording, this resolves the entry-missing text for credential
            // storage, with the entry id at index 0. For example, 5 reads 'entry with id: 5'.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphCredentialDataAccess_ErrorEntryDoesAlredyExist", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Graph credential data access: entry with id: {0} in database does not exist. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphCredentialDataAccess_ErrorEntryDoesAlredyExistObj(object arg0) {
            // Object form with the same key literal and the entry id as the only argument.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphCredentialDataAccess_ErrorEntryDoesAlredyExist", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph notification data access: {0}.
        /// </summary>
        public static string Ids_Ex_graph_GraphNotificationDataAccess_Error(object arg0) {
            // Notification data access error, with the detail in arg0, following the same
            // single-slot shape as the credential data access message.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphNotificationDataAccess_Error", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Graph notification data access: {0}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphNotificationDataAccess_ErrorObj(object arg0) {
            // Object form of the notification data access error, allocated per call.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphNotificationDataAccess_Error", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph notification data access: entry with id: {0} in database does not exist.
        /// </summary>
        public static string Ids_Ex_graph_GraphNotificationDataAccess_ErrorEntryDoesAlredyExist(object arg0) {
            // Entry-missing text for notification storage, with the entry id at index 0, mirroring
            // the credential storage message except for the key.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphNotificationDataAccess_ErrorEntryDoesAlredyExist", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Graph notification data access: entry with id: {0} in database does not exist. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphNotificationDataAccess_ErrorEntryDoesAlredyExistObj(object arg0) {
            // Object form of the notification entry message, carrying the id in a one-element
            // array.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphNotificationDataAccess_ErrorEntryDoesAlredyExist", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph webhook manager: {0}.
        /// </summary>
        public static string Ids_Ex_graph_GraphWebhookManager_Error(object arg0) {
            // General webhook manager error. arg0 supplies the detail after the colon.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphWebhookManager_Error", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Graph webhook manager: {0}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphWebhookManager_ErrorObj(object arg0) {
            // Object form of the webhook manager error, built from the same key and argument.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphWebhookManager_Error", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph webhook manager: initialization failed: {0}.
        /// </summary>
        public static string Ids_Ex_graph_GraphWebhookManager_InitializeFailed(object arg0) {
            // Webhook manager initialization failure, with the cause at index 0. It is keyed
            // separately from the general webhook error above.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ex_graph_GraphWebhookManager_InitializeFailed", new object[] { arg0});
        }
        
        /// <summary>
        ///    (Cached) Graph webhook manager: initialization failed: {0}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_graph_GraphWebhookManager_InitializeFailedObj(object arg0) {
            // Object form of the initialization failure, created anew on each call.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ex_graph_GraphWebhookManager_InitializeFailed", new object[]
                    {
                        arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph application pool: app credential Id {0} has been added with AppId {1} and DisplayName {2}.
        /// </summary>
        public static string Ids_Log_graph_GraphAppPool_AppCredentialAdded(object arg0, object arg1, object arg2) {
            // Log text for an added credential, with arguments in the order Id, AppId,
            // DisplayName. For example, (7, "abc", "Main") reads 'app credential Id 7 has been
            // added with AppId abc and DisplayName Main'.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialAdded", new object[] { arg0,
                        arg1,
                        arg2});
        }
        
        /// <summary>
        ///    (Cached) Graph application pool: app credential Id {0} has been added with AppId {1} and DisplayName {2}. 
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Log_graph_GraphAppPool_AppCredentialAddedObj(object arg0, object arg1, object arg2) {
            // Three-element array in the same order as the string method above, so the Id stays
            // first and the display name last.
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialAdded", new object[]
                    {
                        arg0,
                        arg1,
                        arg2});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Graph application pool: app credential Id {0} has been released.
        /// </summary>
        public static string Ids_Log_graph_GraphAppPool_AppCredentialReleased(object arg0) {
            // Log text for a released credential, where arg0 fills index 0. For example, 12 gives
            // 'Graph application pool: app credential Id 12 has been released.'
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_log_graph_GraphAppPool_AppCredentialReleased", new object[] { arg0});
        }
    }
}
