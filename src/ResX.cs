#pragma warning disable 1591

namespace CALBEREL.Atlas.User {
    internal sealed partial class ResX {
        
        /// <summary>
        /// A method because the key is formatted. arg0 goes unchanged, after the table name
        /// "AtlasClt" and the key, into ATResourceServices.Format, and the result is returned as
        /// is. Lookup depends only on the key literal, which keeps "ex" lower-case while the member
        /// spells "Ex". Renaming the member leaves lookup alone, whereas editing the literal points
        /// it at another entry.
        /// </summary>
        public static string Ids_Ex_ATObjectWithoutATMarshalByRefObject(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_ATObjectWithoutATMarshalByRefObject", arg0);
        }
        
        /// <summary>
        /// Passes the same table, key and argument as the method above to the ATResourceString
        /// constructor instead of calling ATResourceServices, so this member itself produces no
        /// text. Every call constructs a new instance. Keep its key literal identical to its
        /// companion's, or the two forms will name different entries.
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_ATObjectWithoutATMarshalByRefObjectObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_ATObjectWithoutATMarshalByRefObject", arg0);
        }

        /// <summary>
        /// The widest signature in the class: four values passed in declared order. For
        /// Ids_ATResourceException1(a, b, c, d), Format receives "AtlasClt",
        /// "ids_ATResourceException1", a, b, c, d. Swapping two values at a call site swaps what
        /// Format sees in those positions. Nothing here checks that four values are what the entry
        /// needs.
        /// </summary>
        public static string Ids_ATResourceException1(object arg0, object arg1, object arg2, object arg3) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ATResourceException1", arg0, arg1, arg2, arg3);
        }
        
        /// <summary>
        /// Same key and same four parameters in the same order as Ids_ATResourceException1. If the
        /// number of values that key needs changes, both signatures have to change together, since
        /// only the shared literal ties them to each other.
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ATResourceException1Obj(object arg0, object arg1, object arg2, object arg3) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ATResourceException1", arg0, arg1, arg2, arg3);
        }

        /// <summary>
        /// Single-argument form for its key. arg0 is typed object, so any value compiles here,
        /// including null or a boxed number, and it is handed on unchanged. How it appears in the
        /// text is settled inside Format, not in this class.
        /// </summary>
        public static string Ids_ATResourceException2(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ATResourceException2", arg0);
        }
        
        /// <summary>
        /// Object form of Ids_ATResourceException2, passing arg0 to the ATResourceString
        /// constructor rather than formatting it here.
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ATResourceException2Obj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ATResourceException2", arg0);
        }

        /// <summary>
        /// Two values, forwarded as arg0 then arg1. For Ids_ATResourceLoader(x, y), Format gets
        /// "AtlasClt", "ids_ATResourceLoader", x, y, so the parameter order here fixes which value
        /// lands in which position for every caller.
        /// </summary>
        public static string Ids_ATResourceLoader(object arg0, object arg1) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ATResourceLoader", arg0, arg1);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ATResourceLoaderObj(object arg0, object arg1) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ATResourceLoader", arg0, arg1);
        }
        
        /// <summary>
        /// A property rather than a method because the key takes no values, so it calls GetString
        /// instead of Format. Nothing is cached: each read of the property performs a fresh lookup,
        /// so reading it inside a loop repeats the call each time.
        /// </summary>
        public static string Ids_Ex_RemotingLoginAppLockException {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_RemotingLoginAppLockException");
            }
        }
        
        /// <summary>
        /// Zero-argument object form: the ATResourceString constructor gets only the table and key.
        /// The getter runs new on every read, so each read yields a freshly constructed value.
        /// Callers that want one shared value must keep it themselves.
        /// </summary>
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_RemotingLoginAppLockExceptionObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_RemotingLoginAppLockException");
            }
        }
        
        /// <summary>
        /// One value for this message. As with the other formatted members, arg0 is not validated
        /// here and reaches Format in its original form.
        /// </summary>
        public static string Ids_Ex_RemotingSequenceErrorException(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_RemotingSequenceErrorException", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_RemotingSequenceErrorExceptionObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_RemotingSequenceErrorException", arg0);
        }

        public static string Ids_Ex_RemotingUserAbortException {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_RemotingUserAbortException");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_RemotingUserAbortExceptionObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_RemotingUserAbortException");
            }
        }

        /// <summary>
        /// Zero-argument key, so only the table and key reach GetString. The returned string comes
        /// straight from that call, with no trimming or fallback added in this class.
        /// </summary>
        public static string Ids_Ex_RemotingAnonymousNotAllowedException {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_RemotingAnonymousNotAllowedException");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_RemotingAnonymousNotAllowedExceptionObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_RemotingAnonymousNotAllowedException");
            }
        }
        
        public static string Ids_Ex_NoLogonHandlerAvailableException {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_NoLogonHandlerAvailableException");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_NoLogonHandlerAvailableExceptionObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_NoLogonHandlerAvailableException");
            }
        }
        
        /// <summary>
        /// First of a run of LogonMessage keys, each exposed as a read-only property pair: a string
        /// getter via GetString and an Obj getter via new ATResourceString. None takes values, so
        /// each key is read with no arguments passed.
        /// </summary>
        public static string Ids_LogonMessage_NoError {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_NoError");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_NoErrorObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_NoError");
            }
        }
        
        public static string Ids_LogonMessage_Locked {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_Locked");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_LockedObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_Locked");
            }
        }
        
        public static string Ids_LogonMessage_WrongUser {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_WrongUser");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_WrongUserObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_WrongUser");
            }
        }
        
        public static string Ids_LogonMessage_SessionTimeout {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_SessionTimeout");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_SessionTimeoutObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_SessionTimeout");
            }
        }
        
        /// <summary>
        /// Separate from Ids_LogonMessage_SessionTimeout and Ids_LogonMessage_Timeout. The three
        /// getters pass three distinct key literals, and nothing in this class maps one onto
        /// another, so a caller gets only the entry it names.
        /// </summary>
        public static string Ids_LogonMessage_NonceTimeout {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_NonceTimeout");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_NonceTimeoutObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_NonceTimeout");
            }
        }
        
        public static string Ids_LogonMessage_Unknown {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_Unknown");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_UnknownObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_Unknown");
            }
        }
        
        public static string Ids_LogonMessage_Timeout {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_Timeout");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_TimeoutObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_Timeout");
            }
        }
        
        public static string Ids_LogonMessage_Internal {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_Internal");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_InternalObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_Internal");
            }
        }

        public static string Ids_LogonMessage_InvalidPackage {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_InvalidPackage");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_InvalidPackageObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_InvalidPackage");
            }
        }
        
        /// <summary>
        /// Shares words with Ids_Ex_RemotingAnonymousNotAllowedException, but the two getters look
        /// up separate key literals. Editing the entry behind one does not affect the other.
        /// </summary>
        public static string Ids_LogonMessage_AnonymousNotAllowed {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_LogonMessage_AnonymousNotAllowed");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_LogonMessage_AnonymousNotAllowedObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_LogonMessage_AnonymousNotAllowed");
            }
        }

        /// <summary>
        /// Formatted with one value. The key literal again keeps "ex" lower-case while the member
        /// name capitalizes it, and the literal is what Format receives.
        /// </summary>
        public static string Ids_Ex_SSPIErrorException(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_SSPIErrorException", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_SSPIErrorExceptionObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_SSPIErrorException", arg0);
        }
        
        public static string Ids_Ex_RemotingInvalidActionException {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_RemotingInvalidActionException");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_RemotingInvalidActionExceptionObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_RemotingInvalidActionException");
            }
        }
        
        /// <summary>
        /// Zero-argument key read through GetString. This getter and the Obj getter that follows
        /// must carry the identical literal for both forms to refer to one entry.
        /// </summary>
        public static string Ids_Ex_noValidIdentity {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_noValidIdentity");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_noValidIdentityObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_noValidIdentity");
            }
        }
        
        /// <summary>
        /// Takes the value to insert as arg0. For Ids_Ex_parameterCanNotBeNull("name"), Format
        /// receives "AtlasClt", "ids_ex_parameterCanNotBeNull", "name". arg0 is itself unchecked,
        /// so a null here is passed on as a null argument rather than raising anything in this
        /// method.
        /// </summary>
        public static string Ids_Ex_parameterCanNotBeNull(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_parameterCanNotBeNull", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_parameterCanNotBeNullObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_parameterCanNotBeNull", arg0);
        }

        /// <summary>
        /// Two values in fixed order, arg0 before arg1. Ids_Ex_wrongCollectionType(p, q) hands
        /// Format p in the first slot and q in the second. Callers must keep to that order, because
        /// nothing here labels which value is which.
        /// </summary>
        public static string Ids_Ex_wrongCollectionType(object arg0, object arg1) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_wrongCollectionType", arg0, arg1);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_wrongCollectionTypeObj(object arg0, object arg1) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_wrongCollectionType", arg0, arg1);
        }

        /// <summary>
        /// Zero-argument key whose literal is used exactly as written. The member and the resource
        /// entry must stay character-for-character alike, since a change on one side alone makes
        /// the lookup name a different key.
        /// </summary>
        public static string Ids_Ex_remotingWithoutSecurityCannel {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_remotingWithoutSecurityCannel");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_remotingWithoutSecurityCannelObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_remotingWithoutSecurityCannel");
            }
        }

        public static string Ids_Ex_unknownedKey {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_unknownedKey");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_unknownedKeyObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_unknownedKey");
            }
        }
        
        public static string Ids_Ex_invalidType {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_invalidType");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_invalidTypeObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_invalidType");
            }
        }
        
        /// <summary>
        /// Same pattern as the surrounding getters: no arguments, GetString on each read, key
        /// literal matched exactly as written.
        /// </summary>
        public static string Ids_Ex_pricipalWithOutSesionHandler {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_pricipalWithOutSesionHandler");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_pricipalWithOutSesionHandlerObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_pricipalWithOutSesionHandler");
            }
        }
        
        public static string Ids_Ex_noBeginEncode {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_noBeginEncode");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_noBeginEncodeObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_noBeginEncode");
            }
        }
        
        public static string Ids_Ex_noPinForObject {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_noPinForObject");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_noPinForObjectObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_noPinForObject");
            }
        }

        /// <summary>
        /// One value for the filter-element message. arg0 is the only thing callers supply, because
        /// the table and key are fixed literals.
        /// </summary>
        public static string Ids_Ex_unknownedFilterElement(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_unknownedFilterElement", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_unknownedFilterElementObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_unknownedFilterElement", arg0);
        }

        /// <summary>
        /// Two values, arg0 then arg1. For example, Ids_Ex_invalidCompareOperator(x, y) sends
        /// "AtlasClt", "ids_ex_invalidCompareOperator", x, y to Format, and the Obj form below
        /// passes the same four to its constructor.
        /// </summary>
        public static string Ids_Ex_invalidCompareOperator(object arg0, object arg1) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_invalidCompareOperator", arg0, arg1);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_invalidCompareOperatorObj(object arg0, object arg1) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_invalidCompareOperator", arg0, arg1);
        }

        public static string Ids_Ex_notImplementedFilterClass(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_notImplementedFilterClass", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_notImplementedFilterClassObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_notImplementedFilterClass", arg0);
        }
        
        /// <summary>
        /// Single-value method. Like every formatted member here, it returns Format's result
        /// directly, so if Format throws, the exception is not caught in this class and reaches the
        /// caller.
        /// </summary>
        public static string Ids_Ex_genericParmNullNotAllowed(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_genericParmNullNotAllowed", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_genericParmNullNotAllowedObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_genericParmNullNotAllowed", arg0);
        }

        /// <summary>
        /// Two-value form whose arguments travel in declared order. The Obj companion below takes
        /// the same two values in the same order.
        /// </summary>
        public static string Ids_Ex_genericParmWrongType(object arg0, object arg1) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_genericParmWrongType", arg0, arg1);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_genericParmWrongTypeObj(object arg0, object arg1) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_genericParmWrongType", arg0, arg1);
        }

        public static string Ids_Ex_invalidParameter(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_invalidParameter", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_invalidParameterObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_invalidParameter", arg0);
        }

        /// <summary>
        /// One value, forwarded unchanged. Its key differs from the one used by
        /// Ids_Ex_invalidParameter above, so the two methods look up separate entries even though
        /// both take a single argument.
        /// </summary>
        public static string Ids_Ex_invalidParameterOrParamNull(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_invalidParameterOrParamNull", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_invalidParameterOrParamNullObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_invalidParameterOrParamNull", arg0);
        }

        public static string Ids_Ex_cantFindParameter(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_cantFindParameter", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_cantFindParameterObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_cantFindParameter", arg0);
        }
        
        /// <summary>
        /// Zero-argument property pair: GetString here, and new ATResourceString in the Obj getter,
        /// both with the same literal.
        /// </summary>
        public static string Ids_Ex_noChangeListenerInstalled {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_noChangeListenerInstalled");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_noChangeListenerInstalledObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_noChangeListenerInstalled");
            }
        }
        
        public static string Ids_Ex_reauthenticationNotSupported {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_reauthenticationNotSupported");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_reauthenticationNotSupportedObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_reauthenticationNotSupported");
            }
        }
        
        /// <summary>
        /// Key literal matched exactly as written. This getter and its Obj partner below share it,
        /// so they stay aligned only while both literals are edited together.
        /// </summary>
        public static string Ids_Ex_sessionHandlerWithoutSecuteInterface {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_sessionHandlerWithoutSecuteInterface");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_sessionHandlerWithoutSecuteInterfaceObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_sessionHandlerWithoutSecuteInterface");
            }
        }
        
        public static string Ids_Ex_SessionHandlerWithoutSecureCltPnPWnd {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ex_SessionHandlerWithoutSecureCltPnPWnd");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_SessionHandlerWithoutSecureCltPnPWndObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_SessionHandlerWithoutSecureCltPnPWnd");
            }
        }
        
        /// <summary>
        /// One value for the date-time filter message. Whatever object is passed goes on to Format
        /// untouched, since no conversion happens in this class.
        /// </summary>
        public static string Ids_Ex_WrongDateTimeInFilterElement(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ex_WrongDateTimeInFilterElement", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_Ex_WrongDateTimeInFilterElementObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ex_WrongDateTimeInFilterElement", arg0);
        }
        
        /// <summary>
        /// The key literal starts with "ids_exception" rather than "ids_ex_", while the member
        /// starts with Ids_Exception. The prefix carries no meaning in this class; only the literal
        /// as written is passed to GetString.
        /// </summary>
        public static string Ids_ExceptionWrongCollectionTypeForObjectStoreStreamCollection {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_exceptionWrongCollectionTypeForObjectStoreStreamCollection");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionWrongCollectionTypeForObjectStoreStreamCollectionObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_exceptionWrongCollectionTypeForObjectStoreStreamCollection");
            }
        }
        
        /// <summary>
        /// First of four ATQuery getter pairs. Each passes no arguments, so no caller values enter
        /// the text.
        /// </summary>
        public static string Ids_ExceptionATQueryOperantMissing {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_exceptionATQueryOperantMissing");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionATQueryOperantMissingObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_exceptionATQueryOperantMissing");
            }
        }
        
        public static string Ids_ExceptionATQueryWrongOperantCount {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_exceptionATQueryWrongOperantCount");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionATQueryWrongOperantCountObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_exceptionATQueryWrongOperantCount");
            }
        }
        
        public static string Ids_ExceptionATQueryAttributeNameMissing {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_exceptionATQueryAttributeNameMissing");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionATQueryAttributeNameMissingObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_exceptionATQueryAttributeNameMissing");
            }
        }
        
        public static string Ids_ExceptionATQueryStringMissing {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_exceptionATQueryStringMissing");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionATQueryStringMissingObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_exceptionATQueryStringMissing");
            }
        }
        
        /// <summary>
        /// Two values in declared order. For Ids_ExceptionWrongValueTypeForCollection(v, t), Format
        /// receives v and then t after the table and key.
        /// </summary>
        public static string Ids_ExceptionWrongValueTypeForCollection(object arg0, object arg1) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_exceptionWrongValueTypeForCollection", arg0, arg1);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionWrongValueTypeForCollectionObj(object arg0, object arg1) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_exceptionWrongValueTypeForCollection", arg0, arg1);
        }
        
        /// <summary>
        /// Connection messages start here. This one is formatted with two values forwarded as arg0
        /// then arg1, and the Obj form below mirrors the same pair.
        /// </summary>
        public static string Ids_ConnectionConnectedAsUser(object arg0, object arg1) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ConnectionConnectedAsUser", arg0, arg1);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionConnectedAsUserObj(object arg0, object arg1) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionConnectedAsUser", arg0, arg1);
        }
        
        /// <summary>
        /// Two values again, passed in order. Keep call sites consistent with the order declared
        /// here, as both forms forward the values positionally.
        /// </summary>
        public static string Ids_ConnectionInvariantUcUsername(object arg0, object arg1) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ConnectionInvariantUcUsername", arg0, arg1);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionInvariantUcUsernameObj(object arg0, object arg1) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionInvariantUcUsername", arg0, arg1);
        }
        
        /// <summary>
        /// Zero-argument key read through GetString on every access. No state in this class records
        /// whether it has been read before.
        /// </summary>
        public static string Ids_ConnectionLoginModeNotAllowed {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionLoginModeNotAllowed");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionLoginModeNotAllowedObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionLoginModeNotAllowed");
            }
        }
        
        public static string Ids_ConnectionNotConnected {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionNotConnected");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionNotConnectedObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionNotConnected");
            }
        }
        
        public static string Ids_ConnectionInvalidWindowsCredentials {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionInvalidWindowsCredentials");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionInvalidWindowsCredentialsObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionInvalidWindowsCredentials");
            }
        }
        
        /// <summary>
        /// Takes one value, forwarded as arg0 to Format under the key "ids_Empty". The parameter
        /// list here, not the member name, says how many values callers must pass.
        /// </summary>
        public static string Ids_Empty(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_Empty", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_EmptyObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_Empty", arg0);
        }
        
        /// <summary>
        /// Zero-argument key. The getter pair returns either the looked-up string or a new
        /// ATResourceString holding the table and key.
        /// </summary>
        public static string Ids_ConnectionAlreadyConnected {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionAlreadyConnected");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionAlreadyConnectedObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionAlreadyConnected");
            }
        }
        
        public static string Ids_ConnectionCouldNotStartUcSso {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionCouldNotStartUcSso");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionCouldNotStartUcSsoObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionCouldNotStartUcSso");
            }
        }
        
        /// <summary>
        /// Two zero-argument discovery keys follow, NoResult then TooMuchResults, each with its own
        /// literal. Choosing between them is left to callers.
        /// </summary>
        public static string Ids_ConnectionDiscoveryNoResult {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionDiscoveryNoResult");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionDiscoveryNoResultObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionDiscoveryNoResult");
            }
        }
        
        public static string Ids_ConnectionDiscoveryTooMuchResults {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionDiscoveryTooMuchResults");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionDiscoveryTooMuchResultsObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionDiscoveryTooMuchResults");
            }
        }
        
        public static string Ids_ConnectionFailedCheckSettingsOrTryLater {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionFailedCheckSettingsOrTryLater");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionFailedCheckSettingsOrTryLaterObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionFailedCheckSettingsOrTryLater");
            }
        }
        
        /// <summary>
        /// Zero-argument form of the configuration-file message.
        /// Ids_ConnectionInvalidConfigurationFileSectionMissing below uses a different key and
        /// takes one value, so the two are not interchangeable.
        /// </summary>
        public static string Ids_ConnectionInvalidConfigurationFile {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionInvalidConfigurationFile");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionInvalidConfigurationFileObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionInvalidConfigurationFile");
            }
        }
        
        /// <summary>
        /// One value forwarded as arg0. Callers supply the only variable part, with the table and
        /// key fixed.
        /// </summary>
        public static string Ids_ConnectionInvalidConfigurationFileSectionMissing(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ConnectionInvalidConfigurationFileSectionMissing", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionInvalidConfigurationFileSectionMissingObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionInvalidConfigurationFileSectionMissing", arg0);
        }
        
        /// <summary>
        /// Single-argument method. For Ids_ConnectionInvalidServerAddress(a), Format receives
        /// "AtlasClt", "ids_ConnectionInvalidServerAddress", a.
        /// </summary>
        public static string Ids_ConnectionInvalidServerAddress(object arg0) {
            return global::CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasClt", "ids_ConnectionInvalidServerAddress", arg0);
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionInvalidServerAddressObj(object arg0) {
            return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionInvalidServerAddress", arg0);
        }
        
        /// <summary>
        /// Zero-argument key, read freshly on every access through GetString.
        /// </summary>
        public static string Ids_ConnectionKeepAliveFails {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionKeepAliveFails");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionKeepAliveFailsObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionKeepAliveFails");
            }
        }
        
        public static string Ids_ConnectionNoAccessToUcSso {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionNoAccessToUcSso");
            }
        }
        
        public static global::CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionNoAccessToUcSsoObj {
            get {
                return new global::CALBEREL.Atlas.Resource.ATResourceString("AtlasClt", "ids_ConnectionNoAccessToUcSso");
            }
        }
        
        /// <summary>
        /// Read-only property over a zero-argument key, fetched through GetString each time it is
        /// read. The getter adds nothing to the returned string.
        /// </summary>
        public static string Ids_ConnectionServerEndpointNotAvailable {
            get {
                return global::CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasClt", "ids_ConnectionServerEndpointNotAvailable");
            }
        }
    }
}
#pragma warning restore 1591
