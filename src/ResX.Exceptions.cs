/*
 * Maps message keys in the "AtlasSrv" resource table to pairs of static accessors. One accessor of
 * each pair resolves the text at once through ATResourceServices. The other returns a new
 * ATResourceString that carries the same table, key and arguments rather than resolved text.
 * Messages without placeholders are properties that call GetString, and messages with arguments
 * are methods that copy their parameters, in declaration order, into a fresh object array passed
 * to Format. Nothing is cached and no state is shared between members, so members may be called in
 * any order and each call does its own lookup or allocation.
 */
namespace CALBEREL.Atlas.User {
    
    
    internal sealed partial class ResX {
        
        /// <summary>
        /// Three-argument form: arg0, arg1 and arg2 land at indexes 0, 1 and 2 in that order, so
        /// calling it with ("Name", 40, 32) hands Format the array {"Name", 40, 32}; reordering
        /// these parameters changes which position each value occupies in what Format receives.
        /// </summary>
        public static string Ids_Log_MSQLTruncateValue(object arg0, object arg1, object arg2) {
            // A new array is allocated on every call, so callers never share an argument array;
            // arguments are not checked here, and a null argument is stored as a null element.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_log_MSQLTruncateValue", new object[] {
                        arg0,
                        arg1,
                        arg2});
        }
        
        /// <summary>
        /// Twin of the method above, with the same key and the same argument order, but the values
        /// go to the ATResourceString constructor instead of being formatted now. Keep its
        /// parameter list identical to the string form so both describe the same message for the
        /// same inputs.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Log_MSQLTruncateValueObj(object arg0, object arg1, object arg2) {
            // The array holds the argument references as passed; this method converts nothing to
            // text, so whatever the object later produces depends on the values those references
            // point to.
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_log_MSQLTruncateValue", new object[] {
                        arg0,
                        arg1,
                        arg2});
        }

        /// <summary>
        /// Single-argument message: the one value becomes element 0, so passing "abc" yields the
        /// array {"abc"} for Format.
        /// </summary>
        public static string Ids_WrongExpiredDateFormat(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_wrongExpiredDateFormat", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Object form of the same key; every call allocates both a new array and a new
        /// ATResourceString, so two calls with equal arguments still return distinct instances.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_WrongExpiredDateFormatObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_wrongExpiredDateFormat", new object[] {
                        arg0});
        }

        /// <summary>
        /// The parameter is typed object and is wrapped explicitly, so an object[] passed as arg0
        /// becomes one element of a new array rather than being spread into several arguments.
        /// </summary>
        public static string Ids_WrongLicenseDatas(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_wrongLicenseDatas", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Uses the same key literal as Ids_WrongLicenseDatas; if either key is edited alone, the
        /// text form and the object form would look up different entries.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_WrongLicenseDatasObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_wrongLicenseDatas", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// No-argument message exposed as a property: nothing is stored, so each read performs a
        /// new GetString lookup and returns whatever the service yields at that moment.
        /// </summary>
        public static string Ids_RightDisplNameUserChangePassword {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameUserChangePassword");
            }
        }
        
        /// <summary>
        /// Unlike the argument-taking Obj methods, this passes no argument array and uses the
        /// two-parameter ATResourceString constructor.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameUserChangePasswordObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightDisplNameUserChangePassword");
            }
        }
        
        /// <summary>
        /// Getters here add no validation or fallback; whatever GetString returns or throws for
        /// this key reaches the caller unchanged.
        /// </summary>
        public static string Ids_RightDescrUserChangePassword {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightDescrUserChangePassword");
            }
        }
        
        /// <summary>
        /// Each read allocates a new ATResourceString, so comparing two reads of this property by
        /// reference is always false.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrUserChangePasswordObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightDescrUserChangePassword");
            }
        }

        /// <summary>
        /// The argument is forwarded untouched; a value type such as an int is boxed when it is
        /// passed to the object parameter, before it goes into the array.
        /// </summary>
        public static string Ids_ChangePWDResult(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_changePWDResult", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Same key and single argument as Ids_ChangePWDResult; the boxed value, if any, is what
        /// the ATResourceString receives.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ChangePWDResultObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_changePWDResult", new object[] {
                        arg0});
        }

        /// <summary>
        /// Two-argument message: calling it with ("abc", 7) builds {"abc", 7}, with arg0 at index 0
        /// and arg1 at index 1.
        /// </summary>
        public static string Ids_WrongOSFilterDateFormat(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_wrongOSFilterDateFormat", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// Keeps arg0 before arg1 exactly as the string form does, so both produce the same
        /// arrangement of values for the same key.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_WrongOSFilterDateFormatObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_wrongOSFilterDateFormat", new object[] {
                        arg0,
                        arg1});
        }

        /// <summary>
        /// Read-only property with no setter; callers cannot change the text through this class,
        /// only read what GetString returns.
        /// </summary>
        public static string Ids_Product22Description {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_product22Description");
            }
        }

        /// <summary>
        /// A fresh object on each access; a caller that needs the same instance twice must store
        /// the first result itself.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Product22DescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_product22Description");
            }
        }
        
        /// <summary>
        /// Resolved on each read; holding the returned string keeps the text as it was at the time
        /// of the read, since later reads may return something else.
        /// </summary>
        public static string Ids_RightDisplNameRestrictedWrite {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRestrictedWrite");
            }
        }
        
        /// <summary>
        /// Object counterpart of Ids_RightDisplNameRestrictedWrite, built from the same table and
        /// key and without arguments.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameRestrictedWriteObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightDisplNameRestrictedWrite");
            }
        }
        
        /// <summary>
        /// Shares the "RestrictedWrite" suffix with the pair above but is a separate key; changing
        /// one entry's text does not affect the other.
        /// </summary>
        public static string Ids_RightDescrNameRestrictedWrite {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_rightDescrNameRestrictedWrite");
            }
        }
        
        /// <summary>
        /// Allocates on every access like the other Obj properties; a loop that reads it repeatedly
        /// creates one object per iteration.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrNameRestrictedWriteObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_rightDescrNameRestrictedWrite");
            }
        }
        
        /// <summary>
        /// Plain lookup with no arguments.
        /// </summary>
        public static string Ids_DescrLogCategoryWatchdog {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryWatchdog");
            }
        }
        
        /// <summary>
        /// Object form; like every Obj member, it hands the constructor the table name first and
        /// the key second.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DescrLogCategoryWatchdogObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_descrLogCategoryWatchdog");
            }
        }

        /// <summary>
        /// One argument, forwarded as element 0; this method and the next three differ only in
        /// their keys, so the key literal alone chooses which message is produced.
        /// </summary>
        public static string Ids_LogWatchdogThreadpoolWorkerThreadLimitReached(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_logWatchdogThreadpoolWorkerThreadLimitReached", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Object twin of the worker-thread limit message; a caller can pass it along without
        /// formatting it first.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogWatchdogThreadpoolWorkerThreadLimitReachedObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_logWatchdogThreadpoolWorkerThreadLimitReached", new object[] {
                        arg0});
        }

        /// <summary>
        /// Same shape as the limit message above, a single argument at index 0, but under its own
        /// key.
        /// </summary>
        public static string Ids_LogWatchdogThreadpoolWorkerThreadMedianReached(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_logWatchdogThreadpoolWorkerThreadMedianReached", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Keeps the same single argument and key as
        /// Ids_LogWatchdogThreadpoolWorkerThreadMedianReached.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogWatchdogThreadpoolWorkerThreadMedianReachedObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_logWatchdogThreadpoolWorkerThreadMedianReached", new object[] {
                        arg0});
        }

        /// <summary>
        /// The completion-port variant of the limit message; it follows the same one-argument
        /// layout as the worker-thread variant, so callers can choose between them by key alone.
        /// </summary>
        public static string Ids_LogWatchdogThreadpoolCompletionPortThreadLimitReached(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_logWatchdogThreadpoolCompletionPortThreadLimitReached", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Object form for the completion-port limit key, argument passed unchanged.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogWatchdogThreadpoolCompletionPortThreadLimitReachedObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_logWatchdogThreadpoolCompletionPortThreadLimitReached", new object[] {
                        arg0});
        }

        /// <summary>
        /// Completion-port counterpart of the median message; arg0 is the only value in the array.
        /// </summary>
        public static string Ids_LogWatchdogThreadpoolCompletionPortThreadMedianReached(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_logWatchdogThreadpoolCompletionPortThreadMedianReached", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Builds the same one-element array as its string twin, so both carry the same value for
        /// this key.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogWatchdogThreadpoolCompletionPortThreadMedianReachedObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_logWatchdogThreadpoolCompletionPortThreadMedianReached", new object[] {
                        arg0});
        }

        /// <summary>
        /// No-argument message; the property body is the whole behaviour, with no check on the
        /// returned text.
        /// </summary>
        public static string Ids_UserDeleteDenied {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_userDeleteDenied");
            }
        }

        /// <summary>
        /// Each read creates a new ATResourceString for this key.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_UserDeleteDeniedObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_userDeleteDenied");
            }
        }

        /// <summary>
        /// Resolved at each read through GetString, like every other property in this class.
        /// </summary>
        public static string Ids_DescriptionExternalSystemAccess {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_descriptionExternalSystemAccess");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DescriptionExternalSystemAccessObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_descriptionExternalSystemAccess");
            }
        }

        /// <summary>
        /// Property read performs a lookup every time; callers reading it in a hot path repeat that
        /// lookup on each access.
        /// </summary>
        public static string Ids_ModuleName {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_moduleName");
            }
        }

        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ModuleNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_moduleName");
            }
        }
        
        /// <summary>
        /// This and the next two properties read one key each; their texts are independent entries
        /// in the same table.
        /// </summary>
        public static string Ids_LanguageGerman {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_languageGerman");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LanguageGermanObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_languageGerman");
            }
        }
        
        /// <summary>
        /// Same pattern as the property above, with a different key.
        /// </summary>
        public static string Ids_LanguageEnglish {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_languageEnglish");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LanguageEnglishObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_languageEnglish");
            }
        }
        
        /// <summary>
        /// Same pattern again; adding another entry of this kind means adding both a string
        /// property and an Obj property with the identical key.
        /// </summary>
        public static string Ids_LanguageFrench {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_languageFrench");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LanguageFrenchObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_languageFrench");
            }
        }

        /// <summary>
        /// The key starts with an upper-case "C" while most keys start lower-case; key literals are
        /// passed exactly as written, so the casing must match the resource entry as it is named.
        /// </summary>
        public static string Ids_CtiLicenseDescription {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_CtiLicenseDescription");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_CtiLicenseDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_CtiLicenseDescription");
            }
        }

        /// <summary>
        /// The exception messages that follow mostly take one argument placed at index 0; the
        /// string form is resolved here, before any throw that uses it.
        /// </summary>
        public static string Ids_ExceptionEnum(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionEnum", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Object form of the same exception text, available where an ATResourceString is wanted
        /// instead of resolved text.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionEnumObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionEnum", new object[] {
                        arg0});
        }

        /// <summary>
        /// Forwarded without inspection; passing null yields the array {null}.
        /// </summary>
        public static string Ids_ExceptionUnknownedClass(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionUnknownedClass", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUnknownedClassObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionUnknownedClass", new object[] {
                        arg0});
        }

        /// <summary>
        /// One-argument message with no checks; whether arg0 is a key, an object or a name is up to
        /// the caller, since only its reference is stored.
        /// </summary>
        public static string Ids_ExceptionObjectExistsInMap(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionObjectExistsInMap", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionObjectExistsInMapObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionObjectExistsInMap", new object[] {
                        arg0});
        }

        /// <summary>
        /// Same one-element layout as the neighbouring exception messages.
        /// </summary>
        public static string Ids_ExceptionUnknowedObjectType(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionUnknowedObjectType", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUnknowedObjectTypeObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionUnknowedObjectType", new object[] {
                        arg0});
        }

        /// <summary>
        /// Single argument at index 0 for this key.
        /// </summary>
        public static string Ids_ExceptionByLoadContainer(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionByLoadContainer", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionByLoadContainerObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionByLoadContainer", new object[] {
                        arg0});
        }

        /// <summary>
        /// Begins a series of "Multiple…" keys that all take exactly one argument; they differ only
        /// in key literal.
        /// </summary>
        public static string Ids_ExceptionMultipleBuildInFromTyp(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionMultipleBuildInFromTyp", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionMultipleBuildInFromTypObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionMultipleBuildInFromTyp", new object[] {
                        arg0});
        }

        /// <summary>
        /// Same single-argument layout under a different key.
        /// </summary>
        public static string Ids_ExceptionMultipleOrganisationRootContainer(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionMultipleOrganisationRootContainer", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionMultipleOrganisationRootContainerObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionMultipleOrganisationRootContainer", new object[] {
                        arg0});
        }

        /// <summary>
        /// Single-argument message; its key differs from the one above by a single word, so check
        /// the literal carefully when copying a pair.
        /// </summary>
        public static string Ids_ExceptionMultipleConfigurationRootContainer(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionMultipleConfigurationRootContainer", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionMultipleConfigurationRootContainerObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionMultipleConfigurationRootContainer", new object[] {
                        arg0});
        }

        /// <summary>
        /// One argument, one key, a fresh array on each call.
        /// </summary>
        public static string Ids_ExceptionMultipleRoleContainer(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionMultipleRoleContainer", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionMultipleRoleContainerObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionMultipleRoleContainer", new object[] {
                        arg0});
        }

        /// <summary>
        /// Same layout, separate entry.
        /// </summary>
        public static string Ids_ExceptionMultipleLogContainer(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionMultipleLogContainer", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionMultipleLogContainerObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionMultipleLogContainer", new object[] {
                        arg0});
        }

        /// <summary>
        /// Same layout, separate entry.
        /// </summary>
        public static string Ids_ExceptionMultipleLicenseContainer(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionMultipleLicenseContainer", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionMultipleLicenseContainerObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionMultipleLicenseContainer", new object[] {
                        arg0});
        }

        /// <summary>
        /// Same layout, separate entry.
        /// </summary>
        public static string Ids_ExceptionMultipleTemplateContainer(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionMultipleTemplateContainer", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionMultipleTemplateContainerObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionMultipleTemplateContainer", new object[] {
                        arg0});
        }

        /// <summary>
        /// The most general key of this series, with the same single-argument shape as the specific
        /// ones.
        /// </summary>
        public static string Ids_ExceptionMultipleContainers(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionMultipleContainers", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionMultipleContainersObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionMultipleContainers", new object[] {
                        arg0});
        }

        /// <summary>
        /// Two arguments: calling it with ("A", "B") builds {"A", "B"}, so the value that must
        /// appear first in the message goes in arg0.
        /// </summary>
        public static string Ids_ExceptionContainerInstallation(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionContainerInstallation", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// Keeps the two arguments in the same order as the string form.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionContainerInstallationObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionContainerInstallation", new object[] {
                        arg0,
                        arg1});
        }

        /// <summary>
        /// Two-argument message with the same ordering rule: arg0 at index 0, arg1 at index 1.
        /// </summary>
        public static string Ids_ExceptionContainerDelete(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionContainerDelete", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// Object twin; swapping its parameters relative to the string form would make the two
        /// disagree for identical inputs.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionContainerDeleteObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionContainerDelete", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// Fixed text with no placeholders, exposed as a property.
        /// </summary>
        public static string Ids_ExceptionCanOnlyCreateOE {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_exceptionCanOnlyCreateOE");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCanOnlyCreateOEObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionCanOnlyCreateOE");
            }
        }

        /// <summary>
        /// One argument at index 0; value types are boxed on the way in.
        /// </summary>
        public static string Ids_ExceptionObjectstoreWrongDatatype(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionObjectstoreWrongDatatype", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionObjectstoreWrongDatatypeObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionObjectstoreWrongDatatype", new object[] {
                        arg0});
        }

        /// <summary>
        /// One argument; a Guid passed here is boxed into the array as it is, not converted to text
        /// by this method.
        /// </summary>
        public static string Ids_ExceptionObjectstoreGuidNotFound(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionObjectstoreGuidNotFound", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionObjectstoreGuidNotFoundObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionObjectstoreGuidNotFound", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Fixed text read anew on each access.
        /// </summary>
        public static string Ids_CollectionNotModifible {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_collectionNotModifible");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_CollectionNotModifibleObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_collectionNotModifible");
            }
        }
        
        /// <summary>
        /// Key literal starts upper-case, unlike most; it is passed as written.
        /// </summary>
        public static string Ids_RegistryNameNotInEnum {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_RegistryNameNotInEnum");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RegistryNameNotInEnumObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_RegistryNameNotInEnum");
            }
        }

        /// <summary>
        /// One argument; an exception or a type name passed here is stored by reference in the
        /// array.
        /// </summary>
        public static string Ids_CantCreateLogHandlerInstance(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_cantCreateLogHandlerInstance", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_CantCreateLogHandlerInstanceObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_cantCreateLogHandlerInstance", new object[] {
                        arg0});
        }

        /// <summary>
        /// Key literal begins "ids_W…" with an upper-case letter after the prefix, and is passed
        /// exactly as written.
        /// </summary>
        public static string Ids_WrongHandlerClass(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_WrongHandlerClass", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_WrongHandlerClassObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_WrongHandlerClass", new object[] {
                        arg0});
        }

        /// <summary>
        /// Single-argument message at index 0.
        /// </summary>
        public static string Ids_ExceptionObjectStoreWrongColumnType(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_exceptionObjectStoreWrongColumnType", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionObjectStoreWrongColumnTypeObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_exceptionObjectStoreWrongColumnType", new object[] {
                        arg0});
        }

        /// <summary>
        /// One argument forwarded without checks.
        /// </summary>
        public static string Ids_ExceptionRightWillNotChecked(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionRightWillNotChecked", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionRightWillNotCheckedObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionRightWillNotChecked", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Fixed text, no arguments.
        /// </summary>
        public static string Ids_ExceptionMapsCantBeNull {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionMapsCantBeNull");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionMapsCantBeNullObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionMapsCantBeNull");
            }
        }
        
        /// <summary>
        /// Fixed text; the returned string is built by GetString on each read.
        /// </summary>
        public static string Ids_ExceptionUserGetAccessTokenIsEmptyGuid {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionUserGetAccessTokenIsEmptyGuid");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUserGetAccessTokenIsEmptyGuidObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionUserGetAccessTokenIsEmptyGuid");
            }
        }
        
        /// <summary>
        /// This and the next property are fixed texts under separate keys.
        /// </summary>
        public static string Ids_ExceptionSyncGroupMapsFailed {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionSyncGroupMapsFailed");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionSyncGroupMapsFailedObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionSyncGroupMapsFailed");
            }
        }
        
        /// <summary>
        /// Same pattern as the property above, with its own key.
        /// </summary>
        public static string Ids_ExceptionSyncUserMapsFailed {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionSyncUserMapsFailed");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionSyncUserMapsFailedObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionSyncUserMapsFailed");
            }
        }

        /// <summary>
        /// This method and the next two take one argument each and share the
        /// "ExceptionActualisationOf" key prefix; only the suffix selects the entry.
        /// </summary>
        public static string Ids_ExceptionActualisationOfGroupUsers(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionActualisationOfGroupUsers", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionActualisationOfGroupUsersObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionActualisationOfGroupUsers", new object[] {
                        arg0});
        }

        /// <summary>
        /// Same single-argument layout.
        /// </summary>
        public static string Ids_ExceptionActualisationOfGroupAdministrators(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionActualisationOfGroupAdministrators", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionActualisationOfGroupAdministratorsObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionActualisationOfGroupAdministrators", new object[] {
                        arg0});
        }

        /// <summary>
        /// Same single-argument layout.
        /// </summary>
        public static string Ids_ExceptionActualisationOfAdministrator(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionActualisationOfAdministrator", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionActualisationOfAdministratorObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionActualisationOfAdministrator", new object[] {
                        arg0});
        }

        /// <summary>
        /// One argument at index 0; this and the update message that follows have the same shape
        /// and differ by key alone.
        /// </summary>
        public static string Ids_ExceptionCantCreateUserForSystemAccess(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionCantCreateUserForSystemAccess", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCantCreateUserForSystemAccessObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionCantCreateUserForSystemAccess", new object[] {
                        arg0});
        }

        /// <summary>
        /// Counterpart of the create message, same argument layout.
        /// </summary>
        public static string Ids_ExceptionCantUpdateUserForSystemAccess(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionCantUpdateUserForSystemAccess", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCantUpdateUserForSystemAccessObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionCantUpdateUserForSystemAccess", new object[] {
                        arg0});
        }

        /// <summary>
        /// One argument forwarded unchanged.
        /// </summary>
        public static string Ids_ExceptionCantGetContainerManagerRef(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionCantGetContainerManagerRef", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCantGetContainerManagerRefObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionCantGetContainerManagerRef", new object[] {
                        arg0});
        }

        /// <summary>
        /// Two arguments, so calling it with ("X", "Y") builds {"X", "Y"}; unlike the
        /// container-manager message above, this one needs both values.
        /// </summary>
        public static string Ids_ExceptionCantGetTemplateManagerRef(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionCantGetTemplateManagerRef", new object[] {
                        arg0,
                        arg1});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCantGetTemplateManagerRefObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionCantGetTemplateManagerRef", new object[] {
                        arg0,
                        arg1});
        }

        /// <summary>
        /// One argument; a Guid value is boxed into the array as it is.
        /// </summary>
        public static string Ids_ExceptionRoleHolderExistsGuid(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionRoleHolderExistsGuid", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionRoleHolderExistsGuidObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionRoleHolderExistsGuid", new object[] {
                        arg0});
        }

        /// <summary>
        /// Two arguments in order; this message and the next take the same shape and are chosen by
        /// key alone.
        /// </summary>
        public static string Ids_ExceptionSqlAddJEntry(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionSqlAddJEntry", new object[] {
                        arg0,
                        arg1});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionSqlAddJEntryObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionSqlAddJEntry", new object[] {
                        arg0,
                        arg1});
        }

        /// <summary>
        /// Same two-argument layout as the message above, under a separate key.
        /// </summary>
        public static string Ids_ExceptionAddJEntry(object arg0, object arg1) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionAddJEntry", new object[] {
                        arg0,
                        arg1});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionAddJEntryObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionAddJEntry", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// Fixed text; it needs no argument because the message takes no value.
        /// </summary>
        public static string Ids_ExceptionEmptyLicenseClientGuid {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionEmptyLicenseClientGuid");
            }
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionEmptyLicenseClientGuidObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionEmptyLicenseClientGuid");
            }
        }

        /// <summary>
        /// One argument; a key name passed here goes into the array unchanged.
        /// </summary>
        public static string Ids_EmptyResource(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_EmptyResource", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_EmptyResourceObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_EmptyResource", new object[] {
                        arg0});
        }

        /// <summary>
        /// Single-argument message; arg0 is the only element.
        /// </summary>
        public static string Ids_ExceptionNotSuppordedColumnType(object arg0) {
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionNotSuppordedColumnType", new object[] {
                        arg0});
        }
        
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionNotSuppordedColumnTypeObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionNotSuppordedColumnType", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Fixed text resolved with GetString on each access; an object form would be built with
        /// the same table and key, as the other Obj properties do.
        /// </summary>
        public static string Ids_ExceptionRolholderWithEmptyGuid {
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionRolholderWithEmptyGuid");
            }
        }
    }
}
