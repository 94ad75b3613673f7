/*
 * Maps each text of the AtlasSrv resource set to a pair of static accessors on ResX. One accessor
 * returns the finished string through ATResourceServices: GetString for texts without
 * placeholders, and Format with arg0..argN for texts with placeholders. The other accessor returns
 * a new ATResourceString built from the same base name, key and arguments. Both members of a pair
 * must name the same key and take the same arguments in the same order, or the two forms drift
 * apart. The class keeps no state, so each call looks the text up again and no call order is
 * needed.
 */
namespace CALBEREL.Atlas.User {
  using System;
  
  // For Access to Resource Strings
  using System.Resources;
  using CALBEREL.Atlas.Resource;
    internal sealed partial class ResX {
        #region Ids_DescriptionConfigurationRootContainer
        /// <summary>A string like "Configuration container to customize Atlas."</summary>
        public static ATResourceString Ids_DescriptionConfigurationRootContainerObj
        {
            get {
                // Only the deferred form is declared for this key, so a caller needing the
                // finished text must resolve the returned object. Each read of the property builds
                // a new ATResourceString with base name AtlasSrv and no arguments, because the
                // summary text has no placeholders.
                return new ATResourceString("AtlasSrv", "ids_descriptionConfigurationRootContainer");
            }
        }
        #endregion
        #region Ids_ExceptionInterlockSameSysId
        /// <summary>A string like "Banning &apos;{0}&apos; with classtype &apos;{1}&apos;, because SysId > 0 (&apos;{2}&apos;,&apos;{3}&apos;,&apos;{4}&apos;)"</summary>
        public static string Ids_ExceptionInterlockSameSysId(object arg0, object arg1, object arg2, object arg3, object arg4)
        {
            // Fills the five placeholders by position, arg0 into {0} through arg4 into {4}. With
            // the summary text, the arguments "jdoe", "User", 3, 7 and 9 give "Banning 'jdoe' with
            // classtype 'User', because SysId > 0 ('3','7','9')". All parameters are typed object,
            // so swapping two still compiles and only swaps their places in the message.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionInterlockSameSysId", arg0, arg1, arg2, arg3, arg4);
        }
        /// <summary>A string like "Banning &apos;{0}&apos; with classtype &apos;{1}&apos;, because SysId > 0 (&apos;{2}&apos;,&apos;{3}&apos;,&apos;{4}&apos;)"</summary>
        public static ATResourceString Ids_ExceptionInterlockSameSysIdObj(object arg0, object arg1, object arg2, object arg3, object arg4)
        {
            // Takes the same five arguments in the same order as the string form above, so a call
            // site can switch forms without reordering. A new instance is created on every call.
            return new ATResourceString("AtlasSrv", "ids_exceptionInterlockSameSysId", arg0, arg1, arg2, arg3, arg4);
        }
        #endregion
        #region Ids_ExceptionInterlockLoginAttempts
        /// <summary>A string like "Banning login attempt because BannedUntilDate > now!"</summary>
        public static string Ids_ExceptionInterlockLoginAttempts {
            get {
                // Uses GetString rather than Format because this text has no placeholders. The
                // class caches nothing, so the lookup runs again on every read.
                return ATResourceServices.GetString("AtlasSrv", "ids_exceptionInterlockLoginAttempts");
            }
        }
        /// <summary>A string like "Banning login attempt because BannedUntilDate > now!"</summary>
        public static ATResourceString Ids_ExceptionInterlockLoginAttemptsObj
        {
            get {
                // Uses the same base name and key as the string property above. Changing the key
                // in only one of the two places makes the forms yield different texts.
                return new ATResourceString("AtlasSrv", "ids_exceptionInterlockLoginAttempts");
            }
        }
        #endregion
        #region Ids_ExceptionGroupNotFound
        /// <summary>A string like "Group &apos;{0}&apos; not found!"</summary>
        public static string Ids_ExceptionGroupNotFound(object arg0)
        {
            // The text has one placeholder. For a group named "Admins", the summary text becomes
            // "Group 'Admins' not found!". The argument is typed object, so how it is rendered is
            // left to ATResourceServices.Format.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionGroupNotFound", arg0);
        }
        /// <summary>A string like "Group &apos;{0}&apos; not found!"</summary>
        public static ATResourceString Ids_ExceptionGroupNotFoundObj(object arg0)
        {
            // Must keep naming ids_exceptionGroupNotFound, the same key as the string form, so
            // both forms produce the same message for the same argument.
            return new ATResourceString("AtlasSrv", "ids_exceptionGroupNotFound", arg0);
        }
        #endregion
        #region Ids_ExceptionGroupNotFoundGuid
        /// <summary>A string like "Group with GUID &apos;{0}&apos; not found!"</summary>
        public static string Ids_ExceptionGroupNotFoundGuid(object arg0)
        {
            // arg0 is typed object, so a Guid value can be passed as it is, without converting it
            // to a string first. The value fills the single {0} between the quotes.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionGroupNotFoundGuid", arg0);
        }
        /// <summary>A string like "Group with GUID &apos;{0}&apos; not found!"</summary>
        public static ATResourceString Ids_ExceptionGroupNotFoundGuidObj(object arg0)
        {
            // Uses its own key, separate from ids_exceptionGroupNotFound, so a lookup by GUID and
            // a lookup by name report different texts, each with one argument.
            return new ATResourceString("AtlasSrv", "ids_exceptionGroupNotFoundGuid", arg0);
        }
        #endregion
        #region Ids_ExceptionUserModified
        /// <summary>A string like "User has been modified by someone else. Please reload. (Concurency Exception) User is &apos;{0}&apos;."</summary>
        public static string Ids_ExceptionUserModified(object arg0)
        {
            // arg0 names the user whose stored state no longer matches. With "jdoe", the summary
            // text ends in "User is 'jdoe'.".
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionUserModified", arg0);
        }
        /// <summary>A string like "User has been modified by someone else. Please reload. (Concurency Exception) User is &apos;{0}&apos;."</summary>
        public static ATResourceString Ids_ExceptionUserModifiedObj(object arg0)
        {
            // Same single argument as the string form. Because every call creates a new object,
            // two calls never return the same instance.
            return new ATResourceString("AtlasSrv", "ids_exceptionUserModified", arg0);
        }
        #endregion
        #region Ids_ExceptionGroupModified
        /// <summary>A string like "User has been modified by someone else. Please reload. (Concurency Exception) Group is &apos;{0}&apos;."</summary>
        public static string Ids_ExceptionGroupModified(object arg0)
        {
            // The argument fills the placeholder at the end of the text. The key
            // ids_exceptionGroupModified is separate from ids_exceptionUserModified, so each text
            // is held in its own resource entry.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionGroupModified", arg0);
        }
        /// <summary>A string like "User has been modified by someone else. Please reload. (Concurency Exception) Group is &apos;{0}&apos;."</summary>
        public static ATResourceString Ids_ExceptionGroupModifiedObj(object arg0)
        {
            // Mirrors the string form with the same key and one argument, so an edit to either
            // member of the pair must be made to both.
            return new ATResourceString("AtlasSrv", "ids_exceptionGroupModified", arg0);
        }
        #endregion
        #region Ids_ExceptionWrongPassword
        /// <summary>A string like "Invalid username or wrong password for user &apos;{0}&apos;!"</summary>
        public static string Ids_ExceptionWrongPassword(object arg0)
        {
            // arg0 fills the only placeholder. For example, "jdoe" gives "Invalid username or
            // wrong password for user 'jdoe'!". The same text covers both an unknown name and a
            // wrong password.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionWrongPassword", arg0);
        }
        /// <summary>A string like "Invalid username or wrong password for user &apos;{0}&apos;!"</summary>
        public static ATResourceString Ids_ExceptionWrongPasswordObj(object arg0)
        {
            // The argument goes to the ATResourceString constructor unchanged, together with base
            // name AtlasSrv and the key.
            return new ATResourceString("AtlasSrv", "ids_exceptionWrongPassword", arg0);
        }
        #endregion
        #region Ids_ExceptionContainerNotFoundGuid
        /// <summary>A string like "Container with GUID &apos;{0}&apos; not found!"</summary>
        public static string Ids_ExceptionContainerNotFoundGuid(object arg0)
        {
            // Built like the group GUID message: one placeholder, with the GUID passed as object
            // and rendered by ATResourceServices.Format.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionContainerNotFoundGuid", arg0);
        }
        /// <summary>A string like "Container with GUID &apos;{0}&apos; not found!"</summary>
        public static ATResourceString Ids_ExceptionContainerNotFoundGuidObj(object arg0)
        {
            // Deferred twin of the container GUID message, with the same key and the same single
            // argument.
            return new ATResourceString("AtlasSrv", "ids_exceptionContainerNotFoundGuid", arg0);
        }
        #endregion
        #region Ids_ExceptionContainerModified
        /// <summary>A string like "Container has been modified by someone else. Please reload. (Concurency Exception) Container is &apos;{0}&apos;."</summary>
        public static string Ids_ExceptionContainerModified(object arg0)
        {
            // One argument naming the container. The key differs from the user and group variants
            // only in its middle word, so a typo there fetches another entity's text with no error
            // at compile time.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionContainerModified", arg0);
        }
        /// <summary>A string like "Container has been modified by someone else. Please reload. (Concurency Exception) Container is &apos;{0}&apos;."</summary>
        public static ATResourceString Ids_ExceptionContainerModifiedObj(object arg0)
        {
            // Same key and argument as the string form. A new instance is built on each call.
            return new ATResourceString("AtlasSrv", "ids_exceptionContainerModified", arg0);
        }
        #endregion
        #region Ids_NameLogContainer
        /// <summary>A string like "AtlasSrv"</summary>
        public static string Ids_NameLogContainer {
            get {
                // This text serves as a name, not a sentence. Its summary value equals the base
                // name AtlasSrv, but the two are separate values: the base name is written into
                // every call, and this entry lives in the resource set.
                return ATResourceServices.GetString("AtlasSrv", "ids_nameLogContainer");
            }
        }
        /// <summary>A string like "AtlasSrv"</summary>
        public static ATResourceString Ids_NameLogContainerObj
        {
            get {
                // Each read returns a new ATResourceString, so comparing two reads by reference
                // never finds them equal.
                return new ATResourceString("AtlasSrv", "ids_nameLogContainer");
            }
        }
        #endregion
        #region Ids_DescriptionLogContainer
        /// <summary>A string like "Container to logically group logtargets for these Applications.\nUnder this container the logtargets for the Server AtlasSrv are defined"</summary>
        public static string Ids_DescriptionLogContainer {
            get {
                // The summary shows a \n, so the text contains a line break and spans two lines
                // wherever it is shown. GetString is enough because there is nothing to fill in.
                return ATResourceServices.GetString("AtlasSrv", "ids_descriptionLogContainer");
            }
        }
        /// <summary>A string like "Container to logically group logtargets for these Applications.\nUnder this container the logtargets for the Server AtlasSrv are defined"</summary>
        public static ATResourceString Ids_DescriptionLogContainerObj
        {
            get {
                // Same key as the string property. There are no arguments because the text has no
                // placeholders.
                return new ATResourceString("AtlasSrv", "ids_descriptionLogContainer");
            }
        }
        #endregion
        #region Ids_ExceptionLogHandlerChanged
        /// <summary>A string like "Modifying the HandlerClass is not permitted. (Handler: &apos;{0}&apos;)."</summary>
        public static string Ids_ExceptionLogHandlerChanged(object arg0)
        {
            // arg0 identifies the handler whose HandlerClass a caller tried to change. For
            // example, "DbHandler" gives "Modifying the HandlerClass is not permitted. (Handler:
            // 'DbHandler').".
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionLogHandlerChanged", arg0);
        }
        /// <summary>A string like "Modifying the HandlerClass is not permitted. (Handler: &apos;{0}&apos;)."</summary>
        public static ATResourceString Ids_ExceptionLogHandlerChangedObj(object arg0)
        {
            // Takes the same single argument as the string form, in the same position.
            return new ATResourceString("AtlasSrv", "ids_exceptionLogHandlerChanged", arg0);
        }
        #endregion
        #region Ids_DescrLogCategoryUser
        /// <summary>A string like "Atlas, User"</summary>
        public static string Ids_DescrLogCategoryUser {
            get {
                // Log category names follow the shape "Atlas, <area>", with sub-areas as "Atlas,
                // User/<area>". This entry is the plain User category, without a slash.
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryUser");
            }
        }
        /// <summary>A string like "Atlas, User"</summary>
        public static ATResourceString Ids_DescrLogCategoryUserObj
        {
            get {
                // Deferred form of the User category name, with the same key.
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryUser");
            }
        }
        #endregion
        #region Ids_DescrLogCategoryContainer
        /// <summary>A string like "Atlas, User/Container"</summary>
        public static string Ids_DescrLogCategoryContainer {
            get {
                // A sub-area of User. The summary value "Atlas, User/Container" adds "/Container"
                // to the User category text.
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryContainer");
            }
        }
        /// <summary>A string like "Atlas, User/Container"</summary>
        public static ATResourceString Ids_DescrLogCategoryContainerObj
        {
            get {
                // New instance per read, with the same key as the string property above.
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryContainer");
            }
        }
        #endregion
        #region Ids_DescrLogCategoryRole
        /// <summary>A string like "Atlas, User/Role"</summary>
        public static string Ids_DescrLogCategoryRole {
            get {
                // Role sub-area of User, built the same way as the container category: "Atlas,
                // User/Role" in the summary.
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryRole");
            }
        }
        /// <summary>A string like "Atlas, User/Role"</summary>
        public static ATResourceString Ids_DescrLogCategoryRoleObj
        {
            get {
                // Same key as the string form. There are no arguments because the category name
                // has no placeholders.
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryRole");
            }
        }
        #endregion
        #region Ids_LogLoadUserBegin
        /// <summary>A string like "Start loading user-tenants"</summary>
        public static string Ids_LogLoadUserBegin {
            get {
                // Takes no arguments. The matching end texts below take either a count and a time,
                // or an exception.
                return ATResourceServices.GetString("AtlasSrv", "ids_logLoadUserBegin");
            }
        }
        /// <summary>A string like "Start loading user-tenants"</summary>
        public static ATResourceString Ids_LogLoadUserBeginObj
        {
            get {
                // Deferred form of the start message, with the same key.
                return new ATResourceString("AtlasSrv", "ids_logLoadUserBegin");
            }
        }
        #endregion
        #region Ids_LogLoadUserEnd_Exception
        /// <summary>A string like "Loading user-tenants failed with Exception &apos;{0}&apos;"</summary>
        public static string Ids_LogLoadUserEnd_Exception(object arg0)
        {
            // Has one placeholder, for the exception. Unlike the role variant further down, this
            // text has no LoadTime placeholder, so it takes only arg0.
            return ATResourceServices.Format("AtlasSrv", "ids_logLoadUserEnd_Exception", arg0);
        }
        /// <summary>A string like "Loading user-tenants failed with Exception &apos;{0}&apos;"</summary>
        public static ATResourceString Ids_LogLoadUserEnd_ExceptionObj(object arg0)
        {
            // Takes the same single argument as the string form.
            return new ATResourceString("AtlasSrv", "ids_logLoadUserEnd_Exception", arg0);
        }
        #endregion
        #region Ids_LogLoadUserEnd
        /// <summary>A string like "Finished loading user-tenants. Cnt:{0} LoadTime:{1} sec"</summary>
        public static string Ids_LogLoadUserEnd(object arg0, object arg1)
        {
            // arg0 fills Cnt and arg1 fills LoadTime. With 1250 and 4, the summary text reads
            // "Finished loading user-tenants. Cnt:1250 LoadTime:4 sec". The text labels the time
            // in seconds, so a caller holding milliseconds must convert before passing it.
            return ATResourceServices.Format("AtlasSrv", "ids_logLoadUserEnd", arg0, arg1);
        }
        /// <summary>A string like "Finished loading user-tenants. Cnt:{0} LoadTime:{1} sec"</summary>
        public static ATResourceString Ids_LogLoadUserEndObj(object arg0, object arg1)
        {
            // Keeps the count-then-time order of the string form. Swapping them puts the time
            // after Cnt.
            return new ATResourceString("AtlasSrv", "ids_logLoadUserEnd", arg0, arg1);
        }
        #endregion
        #region Ids_LogCannotLoadUser_Exception
        /// <summary>A string like "Cannot load user &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotLoadUser_Exception(object arg0, object arg1, object arg2)
        {
            // Three placeholders, in the order user, domain, exception. For example, "jdoe",
            // "CORP" and an exception give "Cannot load user 'jdoe', Domain 'CORP' with Exception
            // '...'".
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotLoadUser_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Cannot load user &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotLoadUser_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Same three arguments in the same order as the string form.
            return new ATResourceString("AtlasSrv", "ids_logCannotLoadUser_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogCannotLoadGroup_Exception
        /// <summary>A string like "Cannot load group &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotLoadGroup_Exception(object arg0, object arg1, object arg2)
        {
            // Same shape as the user variant: group, domain, exception. Only the key and the word
            // "group" differ.
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotLoadGroup_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Cannot load group &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotLoadGroup_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Deferred form taking the group, domain and exception arguments.
            return new ATResourceString("AtlasSrv", "ids_logCannotLoadGroup_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogAlertUserManager
        /// <summary>A string like "More than one user exist with DN &apos;{0}&apos;. Please correct ObjectStore."</summary>
        public static string Ids_LogAlertUserManager(object arg0)
        {
            // arg0 is the DN that matched more than one user. With "cn=jdoe,ou=Staff", the text
            // reads "More than one user exist with DN 'cn=jdoe,ou=Staff'. Please correct
            // ObjectStore.".
            return ATResourceServices.Format("AtlasSrv", "ids_logAlertUserManager", arg0);
        }
        /// <summary>A string like "More than one user exist with DN &apos;{0}&apos;. Please correct ObjectStore."</summary>
        public static ATResourceString Ids_LogAlertUserManagerObj(object arg0)
        {
            // Same key and single DN argument as the string form.
            return new ATResourceString("AtlasSrv", "ids_logAlertUserManager", arg0);
        }
        #endregion
        #region Ids_LogCannotLoadWellknownGroup_Exception
        /// <summary>A string like "Cannot load well known group &apos;{0}&apos;/&apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotLoadWellknownGroup_Exception(object arg0, object arg1, object arg2)
        {
            // The first two placeholders are printed as '{0}'/'{1}', joined by a slash, and the
            // exception goes into {2}. For example, "Admins" and "S-1" give "Cannot load well
            // known group 'Admins'/'S-1' with Exception '...'".
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotLoadWellknownGroup_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Cannot load well known group &apos;{0}&apos;/&apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotLoadWellknownGroup_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Three arguments, in the order of the string form.
            return new ATResourceString("AtlasSrv", "ids_logCannotLoadWellknownGroup_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogCannotLoadWellknownUser_Exception
        /// <summary>A string like "Cannot load well known user &apos;{0}&apos;/&apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotLoadWellknownUser_Exception(object arg0, object arg1, object arg2)
        {
            // Same layout as the well-known group text: two identifiers joined by a slash, then
            // the exception as the third argument.
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotLoadWellknownUser_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Cannot load well known user &apos;{0}&apos;/&apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotLoadWellknownUser_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Deferred form, with the same key and three arguments.
            return new ATResourceString("AtlasSrv", "ids_logCannotLoadWellknownUser_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogCannotUpdateWellknownGroup_Exception
        /// <summary>A string like "Cannot update well known group &apos;{0}&apos;/&apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotUpdateWellknownGroup_Exception(object arg0, object arg1, object arg2)
        {
            // Uses the same three-argument layout as the load variant but a separate key,
            // ids_logCannotUpdate..., so load and update failures stay distinguishable in the log.
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotUpdateWellknownGroup_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Cannot update well known group &apos;{0}&apos;/&apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotUpdateWellknownGroup_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Same key and argument order as the string form above.
            return new ATResourceString("AtlasSrv", "ids_logCannotUpdateWellknownGroup_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogCannotUpdateWellknownUser_Exception
        /// <summary>A string like "Cannot update well known user &apos;{0}&apos;/&apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotUpdateWellknownUser_Exception(object arg0, object arg1, object arg2)
        {
            // Update counterpart for well-known users. Its three placeholders are laid out like
            // those of the group update text.
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotUpdateWellknownUser_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Cannot update well known user &apos;{0}&apos;/&apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotUpdateWellknownUser_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Deferred form of the well-known user update message.
            return new ATResourceString("AtlasSrv", "ids_logCannotUpdateWellknownUser_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogAlertRoleManager
        /// <summary>A string like "More than one role exist with DN &apos;{0}&apos;. Please correct ObjectStore."</summary>
        public static string Ids_LogAlertRoleManager(object arg0)
        {
            // Works like the user duplicate alert, but its own key gives the role wording. arg0 is
            // the duplicated DN.
            return ATResourceServices.Format("AtlasSrv", "ids_logAlertRoleManager", arg0);
        }
        /// <summary>A string like "More than one role exist with DN &apos;{0}&apos;. Please correct ObjectStore."</summary>
        public static ATResourceString Ids_LogAlertRoleManagerObj(object arg0)
        {
            // Same single DN argument as the string form.
            return new ATResourceString("AtlasSrv", "ids_logAlertRoleManager", arg0);
        }
        #endregion
        #region Ids_LogLoadRoleBegin
        /// <summary>A string like "Start loading roles"</summary>
        public static string Ids_LogLoadRoleBegin {
            get {
                // Start text for the role load. No arguments are taken.
                return ATResourceServices.GetString("AtlasSrv", "ids_logLoadRoleBegin");
            }
        }
        /// <summary>A string like "Start loading roles"</summary>
        public static ATResourceString Ids_LogLoadRoleBeginObj
        {
            get {
                // Deferred form of the role start text.
                return new ATResourceString("AtlasSrv", "ids_logLoadRoleBegin");
            }
        }
        #endregion
        #region Ids_LogLoadRoleEnd
        /// <summary>A string like "Finished loading role-attributes. Cnt:{0} Inserted:{1} LoadTime:{2} sec"</summary>
        public static string Ids_LogLoadRoleEnd(object arg0, object arg1, object arg2)
        {
            // Three placeholders: Cnt, Inserted, LoadTime. With 80, 5 and 2, the summary text
            // reads "Finished loading role-attributes. Cnt:80 Inserted:5 LoadTime:2 sec". This is
            // one more argument than the user end text, which has no Inserted value.
            return ATResourceServices.Format("AtlasSrv", "ids_logLoadRoleEnd", arg0, arg1, arg2);
        }
        /// <summary>A string like "Finished loading role-attributes. Cnt:{0} Inserted:{1} LoadTime:{2} sec"</summary>
        public static ATResourceString Ids_LogLoadRoleEndObj(object arg0, object arg1, object arg2)
        {
            // Keeps the order count, inserted, time. Passing them in a different order misplaces
            // the numbers silently.
            return new ATResourceString("AtlasSrv", "ids_logLoadRoleEnd", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogLoadRoleEnd_Exception
        /// <summary>A string like "Loading roles failed with Exception &apos;{0}&apos; LoadTime:{1} sec"</summary>
        public static string Ids_LogLoadRoleEnd_Exception(object arg0, object arg1)
        {
            // Two placeholders: the exception into {0} and the load time in seconds into {1}. The
            // user failure text above takes only the exception.
            return ATResourceServices.Format("AtlasSrv", "ids_logLoadRoleEnd_Exception", arg0, arg1);
        }
        /// <summary>A string like "Loading roles failed with Exception &apos;{0}&apos; LoadTime:{1} sec"</summary>
        public static ATResourceString Ids_LogLoadRoleEnd_ExceptionObj(object arg0, object arg1)
        {
            // Takes the same two arguments as the string form, the exception first.
            return new ATResourceString("AtlasSrv", "ids_logLoadRoleEnd_Exception", arg0, arg1);
        }
        #endregion
        #region Ids_LogRoleManagerSync_Exception
        /// <summary>A string like "RoleManager &apos;{0}&apos; synchronization error in validation phase. FaultyObject &apos;{1}&apos;. DN &apos;{2}&apos;. ({3})"</summary>
        public static string Ids_LogRoleManagerSync_Exception(object arg0, object arg1, object arg2, object arg3)
        {
            // Four placeholders: the RoleManager name, the faulty object, the DN, and a fourth
            // value printed in parentheses at the end. With "RM1", "obj", "cn=r1" and "detail",
            // the text ends "... DN 'cn=r1'. (detail)".
            return ATResourceServices.Format("AtlasSrv", "ids_logRoleManagerSync_Exception", arg0, arg1, arg2, arg3);
        }
        /// <summary>A string like "RoleManager &apos;{0}&apos; synchronization error in validation phase. FaultyObject &apos;{1}&apos;. DN &apos;{2}&apos;. ({3})"</summary>
        public static ATResourceString Ids_LogRoleManagerSync_ExceptionObj(object arg0, object arg1, object arg2, object arg3)
        {
            // Four arguments, in the order of the string form.
            return new ATResourceString("AtlasSrv", "ids_logRoleManagerSync_Exception", arg0, arg1, arg2, arg3);
        }
        #endregion
        #region Ids_LogCannotLoadRoleHolder_Exception
        /// <summary>A string like "Load rolemembers for role &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotLoadRoleHolder_Exception(object arg0, object arg1, object arg2)
        {
            // Three placeholders: role, domain, exception. The key uses RoleHolder, while the
            // summary text speaks of rolemembers; both refer to this one entry.
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotLoadRoleHolder_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Load rolemembers for role &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotLoadRoleHolder_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Deferred form with the role, domain and exception arguments.
            return new ATResourceString("AtlasSrv", "ids_logCannotLoadRoleHolder_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogCannotLoadRole_Exception
        /// <summary>A string like "Cannot load role &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotLoadRole_Exception(object arg0, object arg1, object arg2)
        {
            // Same role, domain, exception layout as the role holder text, but under its own key.
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotLoadRole_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Cannot load role &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotLoadRole_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Takes the same three arguments as the string form.
            return new ATResourceString("AtlasSrv", "ids_logCannotLoadRole_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogAlertContainerManager
        /// <summary>A string like "More than one container exist with DN &apos;{0}&apos;. Please correct ObjectStore."</summary>
        public static string Ids_LogAlertContainerManager(object arg0)
        {
            // Container counterpart of the duplicate DN alerts. arg0 is the DN found more than
            // once.
            return ATResourceServices.Format("AtlasSrv", "ids_logAlertContainerManager", arg0);
        }
        /// <summary>A string like "More than one container exist with DN &apos;{0}&apos;. Please correct ObjectStore."</summary>
        public static ATResourceString Ids_LogAlertContainerManagerObj(object arg0)
        {
            // Same key and DN argument as the string form.
            return new ATResourceString("AtlasSrv", "ids_logAlertContainerManager", arg0);
        }
        #endregion
        #region Ids_LogLoadContainerBegin
        /// <summary>A string like "Start loading containers"</summary>
        public static string Ids_LogLoadContainerBegin {
            get {
                // Start text for the container load. It takes no arguments.
                return ATResourceServices.GetString("AtlasSrv", "ids_logLoadContainerBegin");
            }
        }
        /// <summary>A string like "Start loading containers"</summary>
        public static ATResourceString Ids_LogLoadContainerBeginObj
        {
            get {
                // Deferred form of the container start text.
                return new ATResourceString("AtlasSrv", "ids_logLoadContainerBegin");
            }
        }
        #endregion
        #region Ids_LogLoadContainerEnd
        /// <summary>A string like "Finished loading container-attributes. Cnt:{0} Inserted:{1} LoadTime:{2} sec"</summary>
        public static string Ids_LogLoadContainerEnd(object arg0, object arg1, object arg2)
        {
            // Same three-number layout as the role end text. With 300, 12 and 6, it reads
            // "Finished loading container-attributes. Cnt:300 Inserted:12 LoadTime:6 sec".
            return ATResourceServices.Format("AtlasSrv", "ids_logLoadContainerEnd", arg0, arg1, arg2);
        }
        /// <summary>A string like "Finished loading container-attributes. Cnt:{0} Inserted:{1} LoadTime:{2} sec"</summary>
        public static ATResourceString Ids_LogLoadContainerEndObj(object arg0, object arg1, object arg2)
        {
            // Count, inserted and time, in the order of the string form.
            return new ATResourceString("AtlasSrv", "ids_logLoadContainerEnd", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogLoadContainerEnd_Exception
        /// <summary>A string like "Loading containers failed with Exception &apos;{0}&apos;"</summary>
        public static string Ids_LogLoadContainerEnd_Exception(object arg0)
        {
            // Only the exception is filled in. Unlike the role failure text, no load time is
            // passed.
            return ATResourceServices.Format("AtlasSrv", "ids_logLoadContainerEnd_Exception", arg0);
        }
        /// <summary>A string like "Loading containers failed with Exception &apos;{0}&apos;"</summary>
        public static ATResourceString Ids_LogLoadContainerEnd_ExceptionObj(object arg0)
        {
            // Takes the same single argument as the string form.
            return new ATResourceString("AtlasSrv", "ids_logLoadContainerEnd_Exception", arg0);
        }
        #endregion
        #region Ids_LogCannotLoadContainer_Exception
        /// <summary>A string like "Cannot load container &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotLoadContainer_Exception(object arg0, object arg1, object arg2)
        {
            // Container, domain, exception: the same three-argument shape as the other cannot-load
            // texts.
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotLoadContainer_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Cannot load container &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotLoadContainer_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Deferred form with the three arguments in the same order.
            return new ATResourceString("AtlasSrv", "ids_logCannotLoadContainer_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogCannotLoadOrganizationalUnit_Exception
        /// <summary>A string like "Cannot load organizational unit &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static string Ids_LogCannotLoadOrganizationalUnit_Exception(object arg0, object arg1, object arg2)
        {
            // The organizational unit variant of the cannot-load texts, taking the unit, domain
            // and exception.
            return ATResourceServices.Format("AtlasSrv", "ids_logCannotLoadOrganizationalUnit_Exception", arg0, arg1, arg2);
        }
        /// <summary>A string like "Cannot load organizational unit &apos;{0}&apos;, Domain &apos;{1}&apos; with Exception &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogCannotLoadOrganizationalUnit_ExceptionObj(object arg0, object arg1, object arg2)
        {
            // Same key and argument order as the string form.
            return new ATResourceString("AtlasSrv", "ids_logCannotLoadOrganizationalUnit_Exception", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_ExceptionUserExistsDN
        /// <summary>A string like "User is already existing! (DN &apos;{0}&apos;)."</summary>
        public static string Ids_ExceptionUserExistsDN(object arg0)
        {
            // arg0 is the DN that is already taken. With "cn=jdoe,ou=Staff", the text ends "(DN
            // 'cn=jdoe,ou=Staff').".
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionUserExistsDN", arg0);
        }
        /// <summary>A string like "User is already existing! (DN &apos;{0}&apos;)."</summary>
        public static ATResourceString Ids_ExceptionUserExistsDNObj(object arg0)
        {
            // Deferred form of the user-exists text, with one DN argument.
            return new ATResourceString("AtlasSrv", "ids_exceptionUserExistsDN", arg0);
        }
        #endregion
        #region Ids_ExceptionGroupExistsDN
        /// <summary>A string like "Group is already existing! (DN &apos;{0}&apos;)."</summary>
        public static string Ids_ExceptionGroupExistsDN(object arg0)
        {
            // Group counterpart of the user-exists text, with its own key and one DN argument.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionGroupExistsDN", arg0);
        }
        /// <summary>A string like "Group is already existing! (DN &apos;{0}&apos;)."</summary>
        public static ATResourceString Ids_ExceptionGroupExistsDNObj(object arg0)
        {
            // Same key and argument as the string form.
            return new ATResourceString("AtlasSrv", "ids_exceptionGroupExistsDN", arg0);
        }
        #endregion
        #region Ids_DescrLogCategoryDictionary
        /// <summary>A string like "Atlas, User/Dictionary"</summary>
        public static string Ids_DescrLogCategoryDictionary {
            get {
                // Another User sub-area category, shaped "Atlas, User/Dictionary" like the
                // container and role categories.
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryDictionary");
            }
        }
        /// <summary>A string like "Atlas, User/Dictionary"</summary>
        public static ATResourceString Ids_DescrLogCategoryDictionaryObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryDictionary");
            }
        }
        #endregion
        #region Ids_DescrLogLoader
        /// <summary>A string like "Atlas, Loader"</summary>
        public static string Ids_DescrLogLoader {
            get {
                // A top-level category, "Atlas, Loader", with no "User/" part, unlike the sub-area
                // categories above.
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogLoader");
            }
        }
        /// <summary>A string like "Atlas, Loader"</summary>
        public static ATResourceString Ids_DescrLogLoaderObj
        {
            get {
                // Deferred form of the Loader category name.
                return new ATResourceString("AtlasSrv", "ids_descrLogLoader");
            }
        }
        #endregion
        #region Ids_DescrLogCategoryObjectStore
        /// <summary>A string like "Atlas, Objectstore"</summary>
        public static string Ids_DescrLogCategoryObjectStore {
            get {
                // Top-level category "Atlas, Objectstore", fetched like the other category names,
                // without arguments.
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryObjectStore");
            }
        }
        /// <summary>A string like "Atlas, Objectstore"</summary>
        public static ATResourceString Ids_DescrLogCategoryObjectStoreObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryObjectStore");
            }
        }
        #endregion
        #region Ids_DescrLogCategoryRemoting
        /// <summary>A string like "Atlas, Remoting"</summary>
        public static string Ids_DescrLogCategoryRemoting {
            get {
                // Top-level category "Atlas, Remoting".
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryRemoting");
            }
        }
        /// <summary>A string like "Atlas, Remoting"</summary>
        public static ATResourceString Ids_DescrLogCategoryRemotingObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryRemoting");
            }
        }
        #endregion
        #region Ids_DescrLogCategorySecurity
        /// <summary>A string like "Atlas, Security"</summary>
        public static string Ids_DescrLogCategorySecurity {
            get {
                // Top-level category "Atlas, Security".
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategorySecurity");
            }
        }
        /// <summary>A string like "Atlas, Security"</summary>
        public static ATResourceString Ids_DescrLogCategorySecurityObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategorySecurity");
            }
        }
        #endregion
        #region Ids_DescrLogCategoryData
        /// <summary>A string like "Atlas, Data"</summary>
        public static string Ids_DescrLogCategoryData {
            get {
                // Top-level category "Atlas, Data".
                return ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryData");
            }
        }
        /// <summary>A string like "Atlas, Data"</summary>
        public static ATResourceString Ids_DescrLogCategoryDataObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrLogCategoryData");
            }
        }
        #endregion
        #region Ids_RoleXSUserStandardRoleDescription
        /// <summary>A string like "This is a standard xSharpUser role."</summary>
        public static string Ids_RoleXSUserStandardRoleDescription {
            get {
                // Default description text for the standard role. The summary spells the role
                // xSharpUser, while the key shortens it to XSUser.
                return ATResourceServices.GetString("AtlasSrv", "ids_roleXSUserStandardRoleDescription");
            }
        }
        /// <summary>A string like "This is a standard xSharpUser role."</summary>
        public static ATResourceString Ids_RoleXSUserStandardRoleDescriptionObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_roleXSUserStandardRoleDescription");
            }
        }
        #endregion
        #region Ids_RoleXSUserStandardRoleDisplName
        /// <summary>A string like "Atlas Standard User"</summary>
        public static string Ids_RoleXSUserStandardRoleDisplName {
            get {
                // Display name of the same standard role. The key ends in DisplName, kept exactly
                // as spelled.
                return ATResourceServices.GetString("AtlasSrv", "ids_roleXSUserStandardRoleDisplName");
            }
        }
        /// <summary>A string like "Atlas Standard User"</summary>
        public static ATResourceString Ids_RoleXSUserStandardRoleDisplNameObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_roleXSUserStandardRoleDisplName");
            }
        }
        #endregion
        #region Ids_NoRoleManagerFound_Exception
        /// <summary>A string like "No RoleManager-Object found!. Maybe the configuration is not valid."</summary>
        public static string Ids_NoRoleManagerFound_Exception {
            get {
                // No placeholders. The text carries a hint about the configuration, so it is
                // fetched with GetString.
                return ATResourceServices.GetString("AtlasSrv", "ids_noRoleManagerFound_Exception");
            }
        }
        /// <summary>A string like "No RoleManager-Object found!. Maybe the configuration is not valid."</summary>
        public static ATResourceString Ids_NoRoleManagerFound_ExceptionObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_noRoleManagerFound_Exception");
            }
        }
        #endregion
        #region Ids_RoleholderXSUserStandardRoleDisplName
        /// <summary>A string like "Standard User Roleholder"</summary>
        public static string Ids_RoleholderXSUserStandardRoleDisplName {
            get {
                // Display name for the role holder of the standard role. Its key begins
                // ids_roleholder, which keeps it apart from the role's own display name.
                return ATResourceServices.GetString("AtlasSrv", "ids_roleholderXSUserStandardRoleDisplName");
            }
        }
        /// <summary>A string like "Standard User Roleholder"</summary>
        public static ATResourceString Ids_RoleholderXSUserStandardRoleDisplNameObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_roleholderXSUserStandardRoleDisplName");
            }
        }
        #endregion
        #region Ids_RoleholderXSUserStandardRoleDescr
        /// <summary>A string like "The roleholders of the standard role xSharpUser Standard User."</summary>
        public static string Ids_RoleholderXSUserStandardRoleDescr {
            get {
                // Description for the same role holder. Its key ends in Descr, not Description,
                // and must stay spelled that way to match the entry.
                return ATResourceServices.GetString("AtlasSrv", "ids_roleholderXSUserStandardRoleDescr");
            }
        }
        /// <summary>A string like "The roleholders of the standard role xSharpUser Standard User."</summary>
        public static ATResourceString Ids_RoleholderXSUserStandardRoleDescrObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_roleholderXSUserStandardRoleDescr");
            }
        }
        #endregion
        #region Ids_ExceptionObjectstoreDataChanged
        /// <summary>A string like "Dirty Objects found after objectstore action. Objectstore is possibly corrupted!. ({0})"</summary>
        public static string Ids_ExceptionObjectstoreDataChanged {
            get {
                // This accessor takes no arguments, so the {0} shown in the summary text is not
                // filled here.
                return ATResourceServices.GetString("AtlasSrv", "ids_exceptionObjectstoreDataChanged");
            }
        }
        /// <summary>A string like "Dirty Objects found after objectstore action. Objectstore is possibly corrupted!. ({0})"</summary>
        public static ATResourceString Ids_ExceptionObjectstoreDataChangedObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_exceptionObjectstoreDataChanged");
            }
        }
        #endregion
        #region Ids_NameTemplateContainer
        /// <summary>A string like "Template Container"</summary>
        public static string Ids_NameTemplateContainer {
            get {
                // Default name of the template container, with no placeholders.
                return ATResourceServices.GetString("AtlasSrv", "ids_nameTemplateContainer");
            }
        }
        /// <summary>A string like "Template Container"</summary>
        public static ATResourceString Ids_NameTemplateContainerObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_nameTemplateContainer");
            }
        }
        #endregion
        #region Ids_DescriptionTemplateContainer
        /// <summary>A string like "Container to customize Atlas"</summary>
        public static string Ids_DescriptionTemplateContainer {
            get {
                // Default description of the template container. It is a separate entry from the
                // root configuration container description at the top of the class.
                return ATResourceServices.GetString("AtlasSrv", "ids_descriptionTemplateContainer");
            }
        }
        /// <summary>A string like "Container to customize Atlas"</summary>
        public static ATResourceString Ids_DescriptionTemplateContainerObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_descriptionTemplateContainer");
            }
        }
        #endregion
        #region Ids_LogExceptionNoCategory
        /// <summary>A string like "Exception without Category.&#xD;&#xA;{0}"</summary>
        public static string Ids_LogExceptionNoCategory {
            get {
                // In the summary, &#xD;&#xA; is a carriage return and line feed, so the text puts
                // a line break between its first sentence and the {0}.
                return ATResourceServices.GetString("AtlasSrv", "ids_logExceptionNoCategory");
            }
        }
        /// <summary>A string like "Exception without Category.&#xD;&#xA;{0}"</summary>
        public static ATResourceString Ids_LogExceptionNoCategoryObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_logExceptionNoCategory");
            }
        }
        #endregion
        #region Ids_LogEventHandlerDiagnostic
        /// <summary>A string like "Start &apos;{2}&apos;-EventHandler (&apos;{0}&apos;, Claz &apos;{1}&apos;)"</summary>
        public static string Ids_LogEventHandlerDiagnostic {
            get {
                // The placeholders appear in the text in the order {2}, {0}, {1}. Whoever fills
                // them must map values by index, not by their position in the sentence. Unlike
                // most keys here, this one keeps a capital letter after ids_.
                return ATResourceServices.GetString("AtlasSrv", "ids_LogEventHandlerDiagnostic");
            }
        }
        /// <summary>A string like "Start &apos;{2}&apos;-EventHandler (&apos;{0}&apos;, Claz &apos;{1}&apos;)"</summary>
        public static ATResourceString Ids_LogEventHandlerDiagnosticObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_LogEventHandlerDiagnostic");
            }
        }
        #endregion
        #region Ids_DefaultParmLogEVHDB
        /// <summary>A string like "ATLAS, P:InternalData, P:NotFoundMessages, P:ExternalOutput"</summary>
        public static string Ids_DefaultParmLogEVHDB {
            get {
                // The value is a comma-separated list. Split on commas, the summary text yields
                // four items, the first being ATLAS. The key keeps its capitals,
                // ids_DefaultParmLogEVHDB, and must match the entry as written.
                return ATResourceServices.GetString("AtlasSrv", "ids_DefaultParmLogEVHDB");
            }
        }
        /// <summary>A string like "ATLAS, P:InternalData, P:NotFoundMessages, P:ExternalOutput"</summary>
        public static ATResourceString Ids_DefaultParmLogEVHDBObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_DefaultParmLogEVHDB");
            }
        }
        #endregion
        #region Ids_DescrPrivResContainer
        /// <summary>A string like "Container for the DotNetResource objects"</summary>
        public static string Ids_DescrPrivResContainer {
            get {
                // Description of the container for the DotNetResource objects. It takes no
                // arguments.
                return ATResourceServices.GetString("AtlasSrv", "ids_descrPrivResContainer");
            }
        }
        /// <summary>A string like "Container for the DotNetResource objects"</summary>
        public static ATResourceString Ids_DescrPrivResContainerObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrPrivResContainer");
            }
        }
        #endregion
        #region Ids_DescrPublicResContainer
        /// <summary>A string like "Atlas, Container for public string resources"</summary>
        public static string Ids_DescrPublicResContainer {
            get {
                // Description of the public string resource container, using the "Atlas, ..."
                // prefix seen in the category names.
                return ATResourceServices.GetString("AtlasSrv", "ids_descrPublicResContainer");
            }
        }
        /// <summary>A string like "Atlas, Container for public string resources"</summary>
        public static ATResourceString Ids_DescrPublicResContainerObj
        {
            get {
                return new ATResourceString("AtlasSrv", "ids_descrPublicResContainer");
            }
        }
        #endregion
        #region Ids_Ex_ATDirectoryRenameChangedRDNAttributeException
        /// <summary>A string like "RenameObjectDN: Changing the RDN-Attribute is not allowed! Dn: &apos;{0}&apos;, NewRdn: &apos;{1}&apos;, RDN-Attribute: &apos;{2}&apos;."</summary>
        public static string Ids_Ex_ATDirectoryRenameChangedRDNAttributeException(object arg0, object arg1, object arg2)
        {
            // Three placeholders: the current DN, the new RDN and the RDN attribute. With
            // "cn=a,ou=x", "uid=a" and "cn", the text reads "... Dn: 'cn=a,ou=x', NewRdn: 'uid=a',
            // RDN-Attribute: 'cn'.". The key begins ids_ex_, unlike the ids_exception... keys.
            return ATResourceServices.Format("AtlasSrv", "ids_ex_ATDirectoryRenameChangedRDNAttributeException", arg0, arg1, arg2);
        }
        /// <summary>A string like "RenameObjectDN: Changing the RDN-Attribute is not allowed! Dn: &apos;{0}&apos;, NewRdn: &apos;{1}&apos;, RDN-Attribute: &apos;{2}&apos;."</summary>
        public static ATResourceString Ids_Ex_ATDirectoryRenameChangedRDNAttributeExceptionObj(object arg0, object arg1, object arg2)
        {
            // Deferred form with the DN, new RDN and attribute, in the order of the string form.
            return new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryRenameChangedRDNAttributeException", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogDirectoryErrorObject
        /// <summary>A string like "Read-Exception in ATDirectory interface Class: &apos;{0}&apos; DN: &apos;{1}&apos;"</summary>
        public static string Ids_LogDirectoryErrorObject(object arg0, object arg1)
        {
            // Two placeholders: the class name into {0} and the DN into {1}. For example,
            // "LdapDir" and "cn=a" give "Read-Exception in ATDirectory interface Class: 'LdapDir'
            // DN: 'cn=a'".
            return ATResourceServices.Format("AtlasSrv", "ids_logDirectoryErrorObject", arg0, arg1);
        }
        /// <summary>A string like "Read-Exception in ATDirectory interface Class: &apos;{0}&apos; DN: &apos;{1}&apos;"</summary>
        public static ATResourceString Ids_LogDirectoryErrorObjectObj(object arg0, object arg1)
        {
            // Takes the same two arguments as the string form, the class name first.
            return new ATResourceString("AtlasSrv", "ids_logDirectoryErrorObject", arg0, arg1);
        }
        #endregion
        #region Ids_LogDirectoryErrorInsert
        /// <summary>A string like "Error while inserting new object in ATDirectory interface! Dn: &apos;{0}&apos;, ContainerDn: &apos;{1}&apos; NewRdn: &apos;{2}&apos;"</summary>
        public static string Ids_LogDirectoryErrorInsert(object arg0, object arg1, object arg2)
        {
            // Three placeholders: the object's DN, the container DN, and the new RDN. Mixing up
            // the two DN arguments still compiles and yields a misleading log line.
            return ATResourceServices.Format("AtlasSrv", "ids_logDirectoryErrorInsert", arg0, arg1, arg2);
        }
        /// <summary>A string like "Error while inserting new object in ATDirectory interface! Dn: &apos;{0}&apos;, ContainerDn: &apos;{1}&apos; NewRdn: &apos;{2}&apos;"</summary>
        public static ATResourceString Ids_LogDirectoryErrorInsertObj(object arg0, object arg1, object arg2)
        {
            // Same key and three-argument order as the string form.
            return new ATResourceString("AtlasSrv", "ids_logDirectoryErrorInsert", arg0, arg1, arg2);
        }
        #endregion
        #region Ids_LogDirectoryErrorDN
        /// <summary>A string like "Error while finding Directory of DN: &apos;{0}&apos; (CltContext: &apos;{1}&apos;). No interface matches found. Maybe this DN is not handled by any Atlas Directory interface, or is an invalid DN"</summary>
        public static string Ids_LogDirectoryErrorDN(object arg0, object arg1)
        {
            // Two placeholders: the DN into {0} and the client context into {1}. Only this
            // finished-string form is declared for ids_logDirectoryErrorDN.
            return ATResourceServices.Format("AtlasSrv", "ids_logDirectoryErrorDN", arg0, arg1);
        }
        #endregion
    }
}
