/*
 * Exposes the server's message texts as static members of ResX, each tying one key in the
 * "AtlasSrv" resource set to two accessors. The string form calls ATResourceServices on every use:
 * GetString for fixed texts, or Format with a freshly built argument array for texts with
 * placeholders. The Obj form only constructs a new ATResourceString from the same set name, key
 * and arguments, and performs no lookup itself. The class keeps no state, so members can be called
 * in any order and from anywhere in the assembly. The key literal, not the member name, decides
 * which text is used.
 */
namespace CALBEREL.Atlas.User {
    using System;
    
    
    /// <summary>
    ///    Strongly-typed and parameterized string resources.
    /// </summary>
    internal sealed partial class ResX {
        
        /// <summary>
        /// Uses the two-argument ATResourceString constructor, so no argument values travel with
        /// this key; every read of the property creates a new instance.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionRolholderWithEmptyGuidObj {
            get {
                // "AtlasSrv" is the same set-name literal every member in this class passes;
                // changing it here alone would move only this member to another set.
                return new CALBEREL.Atlas.Resource.ATResourceString(
					"AtlasSrv", "ids_ExceptionRolholderWithEmptyGuid");
			}
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Right &apos;{0}&apos; cannot be found in meta data of class &apos;{1}&apos;..
        /// </summary>
        public static string Ids_ExceptionRightNotFoundInMetaDatasOfClass(object arg0, object arg1) {
            // Packs both arguments into a new array in parameter order, so arg0 sits at index 0
            // for {0} (the right) and arg1 at index 1 for {1} (the class). For example, arg0
            // "Read" and arg1 "Contact" fill the summary text in that order.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionRightNotFoundInMetaDatasOfClass", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        /// Uses the same key and argument order as the string method above. No formatting happens
        /// here; the array is only handed to the constructor.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionRightNotFoundInMetaDatasOfClassObj(object arg0, object arg1) {
            // The three-argument constructor is used whenever a text has placeholders; swapping
            // arg0 and arg1 in this array would swap them in the resulting text too.
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionRightNotFoundInMetaDatasOfClass", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Right &apos;{0}&apos; cannot be found in attribute definition.
        /// </summary>
        public static string Ids_ExceptionRightNotFoundInAttributeDefinition(object arg0) {
            // Single-placeholder lookup: arg0 becomes the only element of a one-element array.
            // Because the parameter is object, a value type such as an int is boxed on the way in.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionRightNotFoundInAttributeDefinition", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Mirrors the string method above with key
        /// ids_ExceptionRightNotFoundInAttributeDefinition. Keep both key literals equal when
        /// editing, or the two forms would resolve to different texts.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionRightNotFoundInAttributeDefinitionObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionRightNotFoundInAttributeDefinition", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to &apos;{0}&apos;: One arg value is incorrect..
        /// </summary>
        public static string Ids_ExceptionRightNotFoundArgsNull(object arg0) {
            // Despite the ArgsNull in the name, the key takes one argument, which fills {0}. The
            // method never tests arg0 for null; it places it in the array as given.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionRightNotFoundArgsNull", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Builds the ATResourceString with a one-element array holding arg0; each call allocates a
        /// new array and a new instance.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionRightNotFoundArgsNullObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionRightNotFoundArgsNull", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to The User &apos;{0}&apos; has not enough to do this transaction..
        /// </summary>
        public static string Ids_ExceptionAccessDeniedX {
            // Uses GetString rather than Format, so this getter passes no argument values. Each
            // read performs a new lookup, since nothing is cached in this class.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionAccessDeniedX");
            }
        }
        
        /// <summary>
        /// Property form of the same key. Every read returns a new ATResourceString, so two reads
        /// give two distinct instances.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionAccessDeniedXObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionAccessDeniedX");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Deutsch.
        /// </summary>
        public static string Ids_DefaultLanguageTemplateName {
            // The default language template name is fetched on each read. The summary only says
            // what the entry is similar to; the value comes from the lookup.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_DefaultLanguageTemplateName");
            }
        }
        
        /// <summary>
        /// Shares the key ids_DefaultLanguageTemplateName with the string property above. Reading
        /// this getter runs no lookup; it only packages the set name and key.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DefaultLanguageTemplateNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_DefaultLanguageTemplateName");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to German vendor language.
        /// </summary>
        public static string Ids_DefaultLanguageTemplateDescription {
            // Description companion to the template name above. Both read the "AtlasSrv" set and
            // differ only in their key.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_DefaultLanguageTemplateDescription");
            }
        }
        
        /// <summary>
        /// Object form of the template description. It carries only the set name and key, because
        /// this text takes no arguments.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DefaultLanguageTemplateDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_DefaultLanguageTemplateDescription");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to  Language &lt;{0}&gt;.
        /// </summary>
        public static string Ids_DemoLanguageInfo(object arg0) {
            // One argument fills {0}. This method adds no characters of its own around the
            // looked-up result, so any spacing comes from the text itself.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_DemoLanguageInfo", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Same key, ids_DemoLanguageInfo, with arg0 in a one-element array. For example, arg0
        /// "it-IT" travels as {"it-IT"} inside the returned object.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DemoLanguageInfoObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_DemoLanguageInfo", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to  Italian.
        /// </summary>
        public static string Ids_LanguageItalian {
            // Fixed text with no placeholders, read through GetString on every access.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_LanguageItalian");
            }
        }
        
        /// <summary>
        /// Returns a new ATResourceString for ids_LanguageItalian on each read; no argument array
        /// is attached.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LanguageItalianObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_LanguageItalian");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Tying to contact local server but this is impossible. Maybe a firewall can&apos;t see a local programm or drive. Check your installation and security policies..
        /// </summary>
        public static string Ids_ExceptionRemotingLocal {
            // Message for failing to reach the local server. Because it goes through GetString, a
            // caller cannot insert a server name or path into it.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionRemotingLocal");
            }
        }
        
        /// <summary>
        /// Object counterpart for ids_ExceptionRemotingLocal. It is built with the two-argument
        /// constructor and carries no values.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionRemotingLocalObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionRemotingLocal");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to No DataBase Server found.
        /// </summary>
        public static string Ids_NoDbServerFound {
            // The key is ids_noDbServerFound with a lower-case n, while the property is
            // NoDbServerFound. The literal is what gets looked up, so copy it exactly instead of
            // deriving it from the property name.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_noDbServerFound");
            }
        }
        
        /// <summary>
        /// Uses the same lower-case key literal as the string property above. Keeping the two
        /// literals identical keeps both forms on one text.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_NoDbServerFoundObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_noDbServerFound");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Running..
        /// </summary>
        public static string Ids_Running {
            // Status word read on each access. Nothing here ties it to a running task; callers
            // decide when to show it.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_Running");
            }
        }
        
        /// <summary>
        /// Object form of the Running status; each read creates a new instance with only set name
        /// and key.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RunningObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_Running");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Finished..
        /// </summary>
        public static string Ids_Finished {
            // Status word paired with Ids_Running. The two keys are separate entries, and neither
            // accessor depends on the other.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_Finished");
            }
        }
        
        /// <summary>
        /// Object form of the Finished status. No lookup happens when this getter is read.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_FinishedObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_Finished");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Chefsiq..
        /// </summary>
        public static string Ids_XSGroupChefDescription {
            // Description text for a default group, returned exactly as looked up, with no
            // arguments.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_XSGroupChefDescription");
            }
        }
        
        /// <summary>
        /// Object form for the XSGroupChef description. A fresh instance is made on every read.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_XSGroupChefDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_XSGroupChefDescription");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Sekretare/Rezeptionisten..
        /// </summary>
        public static string Ids_XSGroupSekDescription {
            // Second group description in the same XSGroup family, under key
            // ids_XSGroupSekDescription.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_XSGroupSekDescription");
            }
        }
        
        /// <summary>
        /// Object form for the XSGroupSek description, carrying set name and key only.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_XSGroupSekDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_XSGroupSekDescription");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Log categories for WorkBoard domain registry..
        /// </summary>
        public static string Ids_DescrLogCategoryRegistry {
            // The key ids_descrLogCategoryRegistry starts with a lower-case descr, while the
            // property uses DescrLogCategoryRegistry. Pass the literal as written.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_descrLogCategoryRegistry");
            }
        }
        
        /// <summary>
        /// Object form that shares the lower-case key literal with the property above. Both must
        /// change together.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DescrLogCategoryRegistryObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_descrLogCategoryRegistry");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Error while updating Registry &apos;{0}&apos;: .
        /// </summary>
        public static string Ids_ErrorByRegistryUpdate(object arg0) {
            // arg0, the registry name, fills {0}. The summary text ends after a colon, and this
            // method appends nothing, so any error detail has to be concatenated by the caller.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_errorByRegistryUpdate", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form with the same lower-case key, ids_errorByRegistryUpdate, and arg0 in a
        /// one-element array.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ErrorByRegistryUpdateObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_errorByRegistryUpdate", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Template name &apos;{0}&apos; of &apos;{1}&apos; already exists\nin database system managment!.
        /// </summary>
        public static string Ids_TemplateNameOfDuplicate(object arg0, object arg1) {
            // Two placeholders: arg0 is the template name for {0] and arg1 the owner for {1}. For
            // example, arg0 "Standard" and arg1 "Branch A" keep that order in the array. This
            // method inserts no line break itself.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_TemplateNameOfDuplicate", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        /// Object form. The array order {arg0, arg1} must match the string method so that both
        /// forms produce the same sentence.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_TemplateNameOfDuplicateObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_TemplateNameOfDuplicate", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Error: selected template &apos;{0}&apos; do not exist..
        /// </summary>
        public static string Ids_TemplateNotExists(object arg0) {
            // arg0, the selected template name, fills {0}; this text takes only one argument.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_TemplateNotExists", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form for ids_TemplateNotExists. It carries arg0 in a new one-element array.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_TemplateNotExistsObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_TemplateNotExists", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Diese Vorlage wurde automatisch erzeugt..
        /// </summary>
        public static string Ids_TemplateWorkstationDefaultDescription {
            // Description for the automatically created workstation template; a fixed text with no
            // arguments.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_TemplateWorkstationDefaultDescription");
            }
        }
        
        /// <summary>
        /// Object form of the workstation default description. Each read builds a new instance.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_TemplateWorkstationDefaultDescriptionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_TemplateWorkstationDefaultDescription");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Vorlage des XpTel - TAPI Schnittstelle.
        /// </summary>
        public static string Ids_TemplateWorkstationDefaultName {
            // Name text for the workstation default template. It pairs with the description above
            // through a separate key.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_TemplateWorkstationDefaultName");
            }
        }
        
        /// <summary>
        /// Object form of the workstation default name, with set name and key only.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_TemplateWorkstationDefaultNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_TemplateWorkstationDefaultName");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Error: Could not create default template during setup for Table &apos;{0}&apos;.
        /// </summary>
        public static string Ids_TemplateWorkstationErrorCoulNotCreateDefault(object arg0) {
            // arg0, the table name, fills {0}. The key literal must stay character for character
            // as written, including CoulNotCreateDefault, because lookup uses that exact string.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_TemplateWorkstationErrorCoulNotCreateDefault", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form with the same key and arg0 in a one-element array.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_TemplateWorkstationErrorCoulNotCreateDefaultObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_TemplateWorkstationErrorCoulNotCreateDefault", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Server cannot create specified Object &apos;{0}&apos; in Package &apos;{1}Package&apos; of License &apos;{2}&apos;..
        /// </summary>
        public static string Ids_LicenseErrorObjectID(object arg0, object arg1, object arg2) {
            // Three placeholders in array order: arg0 is the object for {0}, arg1 the package for
            // {1}, arg2 the licence for {2}. For example, {"Line", "Base", "L-1"} reads as object
            // 'Line' in package 'BasePackage' of licence 'L-1'. Package already follows {1} in the
            // text, so pass the bare package name.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LicenseErrorObjectID", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        /// Object form. The three-element array keeps the same order as the string method.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseErrorObjectIDObj(object arg0, object arg1, object arg2) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_LicenseErrorObjectID", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Cannot read SchemaVersion from DataBase: .
        /// </summary>
        public static string Ids_CannotReadDBSchemaVersion {
            // Fixed text whose summary ends after a colon. This getter appends nothing, so a
            // reason has to be added by the caller.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_CannotReadDBSchemaVersion");
            }
        }
        
        /// <summary>
        /// Object form of ids_CannotReadDBSchemaVersion, with no arguments.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_CannotReadDBSchemaVersionObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_CannotReadDBSchemaVersion");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Allgemeine Parameter.
        /// </summary>
        public static string Ids_NameGenerelSettingsContainer {
            // The key ids_nameGenerelSettingsContainer begins with a lower-case name. The property
            // capitalises it, but the literal decides the lookup.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_nameGenerelSettingsContainer");
            }
        }
        
        /// <summary>
        /// Object form using the same lower-case key; both literals must stay identical.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_NameGenerelSettingsContainerObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_nameGenerelSettingsContainer");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Check Demo-License... / Not valid before &lt;{0}&gt; and after &lt;{1}&gt;.
        /// </summary>
        public static string Ids_DemoLicenenseInvalidSince(object arg0, object arg1) {
            // arg0 fills {0} as the "not valid before" bound and arg1 fills {1} as the "after"
            // bound. Passing them reversed would print the interval backwards. This method boxes
            // date values; it does not preformat them.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_DemoLicenenseInvalidSince", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        /// Object form with the same two-element array in the same order: earlier bound first,
        /// later bound second.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DemoLicenenseInvalidSinceObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_DemoLicenenseInvalidSince", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Check Demo-License... / Valid until &lt;&gt; days!.
        /// </summary>
        public static string Ids_DemoLicenenseValidUntil {
            // Fixed text with no arguments, read through GetString on each access.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_DemoLicenenseValidUntil");
            }
        }
        
        /// <summary>
        /// Object form of ids_DemoLicenenseValidUntil. Keep the key spelling exactly as written.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DemoLicenenseValidUntilObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_DemoLicenenseValidUntil");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to No Hotfixes are installed or we don&apos;t know theirs KB numbers in Qfe section of net registry..
        /// </summary>
        public static string Ids_NoDotNetHotFixInstalled {
            // Fixed message for the hotfix check. It takes no arguments, so it cannot list any KB
            // numbers itself.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_NoDotNetHotFixInstalled");
            }
        }
        
        /// <summary>
        /// Object form of ids_NoDotNetHotFixInstalled; a new instance is created per read.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_NoDotNetHotFixInstalledObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_NoDotNetHotFixInstalled");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Wrong timestamp in security header. Check systems time..
        /// </summary>
        public static string Ids_SrvSrv_Exception_WrongSecurityDate {
            // First of the server-to-server texts sharing the ids_SrvSrv_ key prefix; a fixed text
            // with no arguments.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_SrvSrv_Exception_WrongSecurityDate");
            }
        }
        
        /// <summary>
        /// Object form of the wrong-timestamp message, carrying set name and key only.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_SrvSrv_Exception_WrongSecurityDateObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_SrvSrv_Exception_WrongSecurityDate");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Security hash code is not valid..
        /// </summary>
        public static string Ids_SrvSrv_Exception_WrongSecurityHash {
            // Fixed text for a security hash that fails validation, read through GetString.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_SrvSrv_Exception_WrongSecurityHash");
            }
        }
        
        /// <summary>
        /// Object form of the wrong-hash message; no lookup happens when this getter is read.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_SrvSrv_Exception_WrongSecurityHashObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_SrvSrv_Exception_WrongSecurityHash");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to No security header in call..
        /// </summary>
        public static string Ids_SrvSrv_Exception_NoHeader {
            // Fixed text for a call that arrives without a security header.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_SrvSrv_Exception_NoHeader");
            }
        }
        
        /// <summary>
        /// Object form of the no-header message. Each read returns a distinct instance.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_SrvSrv_Exception_NoHeaderObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_SrvSrv_Exception_NoHeader");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Error on verifying source server hash code..
        /// </summary>
        public static string Ids_SrvSrv_Exception_VerifyHashCode {
            // Fixed text for a failure while verifying the source server's hash code. Its key is
            // separate from WrongSecurityHash above, so the two can be told apart.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_SrvSrv_Exception_VerifyHashCode");
            }
        }
        
        /// <summary>
        /// Object form of the verify-hash message.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_SrvSrv_Exception_VerifyHashCodeObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_SrvSrv_Exception_VerifyHashCode");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Server communication error: {0}.
        /// </summary>
        public static string Ids_SrvSrv_Error_Communication(object arg0) {
            // The only ids_SrvSrv_ text with a placeholder: arg0 fills {0}, for example an
            // exception message passed as arg0.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_SrvSrv_Error_Communication", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form of the communication error, with arg0 in a one-element array.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_SrvSrv_Error_CommunicationObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_SrvSrv_Error_Communication", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Server has no own security key..
        /// </summary>
        public static string Ids_SrvSrv_Exception_NoOwnSecurityKey {
            // Fixed text for a server that lacks its own security key.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_SrvSrv_Exception_NoOwnSecurityKey");
            }
        }
        
        /// <summary>
        /// Object form of the no-own-key message, built with the two-argument constructor.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_SrvSrv_Exception_NoOwnSecurityKeyObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_SrvSrv_Exception_NoOwnSecurityKey");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to File doesn&apos;t contain the required data &apos;{0}&apos;..
        /// </summary>
        public static string Ids_LicenseFileDataMissing(object arg0) {
            // arg0, the name of the required data item, fills {0}.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LicenseFileDataMissing", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form of ids_LicenseFileDataMissing, carrying arg0.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseFileDataMissingObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_LicenseFileDataMissing", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to File doesn&apos;t contain an valid public key &apos;{0}&apos;..
        /// </summary>
        public static string Ids_LicenseFileInvalid(object arg0) {
            // arg0 fills {0} in the invalid public key message.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LicenseFileInvalid", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form of ids_LicenseFileInvalid with a one-element array.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseFileInvalidObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_LicenseFileInvalid", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to License file{0} is corrupt: {1}.
        /// </summary>
        public static string Ids_LicenseFileInvalidException(object arg0, object arg1) {
            // arg0 fills {0}, which follows the word "file" with no space in the summary text, and
            // arg1 fills {1}, the reason. This method adds no separator, so any spacing belongs in
            // arg0.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LicenseFileInvalidException", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        /// Object form that keeps the {arg0, arg1} order of the string method.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseFileInvalidExceptionObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_LicenseFileInvalidException", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Error while setting version to &apos;{0}&apos;: .
        /// </summary>
        public static string Ids_ErrorSetLanguage(object arg0, object arg1) {
            // Takes two arguments and packs both, arg0 at index 0 and arg1 at index 1, under the
            // lower-case key ids_errorSetLanguage.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_errorSetLanguage", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        /// Object form with the same two-element array and the same lower-case key.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ErrorSetLanguageObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_errorSetLanguage", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Language setting &apos;{0}&apos; is not allowed for selection in client..
        /// </summary>
        public static string Ids_NotSupportedLanguage(object arg0) {
            // arg0, the language setting, fills {0}. The key literal starts
            // ids_notSupportedLanguage in lower case.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_notSupportedLanguage", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form with the same lower-case key; change both literals together.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_NotSupportedLanguageObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_notSupportedLanguage", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to ({0}) while {1} atlas object &apos;{2}&apos; in database.
        /// </summary>
        public static string Ids_ExceptionObjectStore(object arg0, object arg1, object arg2) {
            // Three arguments by position: arg0 for the bracketed {0}, arg1 for the operation word
            // {1}, arg2 for the object name {2}. For example, {"E1", "saving", "User 5"} fills
            // them left to right.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionObjectStore", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        /// Object form; the array order must stay arg0, arg1, arg2.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionObjectStoreObj(object arg0, object arg1, object arg2) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionObjectStore", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to ({0}) while asking for the complete license file reload from database (ftp table name = &apos;{1}&apos;, type = &apos;{2}&apos;)..
        /// </summary>
        public static string Ids_ExceptionAskForLicenseReload(object arg0, object arg1, object arg2) {
            // arg0 fills the bracketed {0}, arg1 the table name {1}, and arg2 the type {2}.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionAskForLicenseReload", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        /// Object form with the same three-element order as the string method.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionAskForLicenseReloadObj(object arg0, object arg1, object arg2) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionAskForLicenseReload", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to ({0}) while checking license &apos;{1}&apos;... It&apos;s not valid anymore..
        /// </summary>
        public static string Ids_ExceptionCheckLicensePackage(object arg0, object arg1) {
            // arg0 fills the bracketed {0}, and arg1, the licence name, fills {1}.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionCheckLicensePackage", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        /// Object form of the check-licence message with a two-element array.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCheckLicensePackageObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionCheckLicensePackage", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to  ({0}) while creating multible demo license client &apos;{1}&apos;...
        ///\nCould create DemoTime GUID or encrypt the key of this client..
        /// </summary>
        public static string Ids_ExceptionCreateMultibleDemoLicenseClientReload(object arg0, object arg1) {
            // arg0 fills the bracketed {0} and arg1 the client {1}. The summary spans two lines,
            // but this method adds no line break itself.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionCreateMultibleDemoLicenseClientReload", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        /// Object form with the same key and two-element array.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCreateMultibleDemoLicenseClientReloadObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionCreateMultibleDemoLicenseClientReload", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Exception while creating multible license client. Create instance or encrypt the client key..
        /// </summary>
        public static string Ids_ExceptionCreateMultibleLicenseClientReload {
            // Fixed text with no placeholders, unlike the demo variant above, which takes two
            // arguments.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionCreateMultibleLicenseClientReload");
            }
        }
        
        /// <summary>
        /// Object form of the multiple-client message, with set name and key only.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCreateMultibleLicenseClientReloadObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionCreateMultibleLicenseClientReload");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Exception while creating single demo license client. Create instance or encrypt the client key..
        /// </summary>
        public static string Ids_ExceptionCreateSingleDemoLicenseClientReload {
            // Fixed text for the single demo client case, read through GetString.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionCreateSingleDemoLicenseClientReload");
            }
        }
        
        /// <summary>
        /// Object form of the single demo client message.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCreateSingleDemoLicenseClientReloadObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionCreateSingleDemoLicenseClientReload");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Exception while creating single license client. Create instance or encrypt the client key..
        /// </summary>
        public static string Ids_ExceptionCreateSingleLicenseClientReload {
            // Fixed text for the single non-demo client case. The four client-creation keys differ
            // only in their Single/Multible and Demo parts, so pick the key that matches both.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ExceptionCreateSingleLicenseClientReload");
            }
        }
        
        /// <summary>
        /// Object form of the single licence client message.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionCreateSingleLicenseClientReloadObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ExceptionCreateSingleLicenseClientReload");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to ({0}) while getting owner name of license &apos;{1}&apos;...
        ///License object type &apos;{2}&apos;, Object-ID &apos;{3}&apos;, Text &apos;{4}&apos;, Lock &apos;{5}&apos;, Date &apos;{6}&apos;, Direction &apos;{7}&apos;.
        /// </summary>
        public static string Ids_ExceptionGetOwnerName(object arg0, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7) {
            // Eight arguments map by position: arg0 to the bracketed {0}, arg1 to the licence,
            // arg2 to the object type, arg3 to Object-ID, arg4 to Text, arg5 to Lock, arg6 to Date
            // and arg7 to Direction. Inserting or dropping one argument shifts every later
            // placeholder.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionGetOwnerName", new object[] {
                            arg0,
                            arg1,
                            arg2,
                            arg3,
                            arg4,
                            arg5,
                            arg6,
                            arg7});
        }
        
        /// <summary>
        /// Object form. Keep the eight-element array in exactly the same order as the string
        /// method, or the two forms would label the values differently.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionGetOwnerNameObj(object arg0, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionGetOwnerName", new object[] {
                            arg0,
                            arg1,
                            arg2,
                            arg3,
                            arg4,
                            arg5,
                            arg6,
                            arg7});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to ({0}) while renewing license &apos;{1}&apos;, type &apos;{2}&apos;..
        /// </summary>
        public static string Ids_ExceptionRenewLicenseReload(object arg0, object arg1, object arg2) {
            // arg0 fills the bracketed {0}, arg1 the licence {1}, and arg2 the type {2}.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionRenewLicenseReload", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        /// Object form of the renew message with the same three-element order.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionRenewLicenseReloadObj(object arg0, object arg1, object arg2) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionRenewLicenseReload", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to ({0}) while resetting license time to &apos;{1}&apos;, type &apos;{2}&apos;..
        /// </summary>
        public static string Ids_ExceptionResetLicenseTimeReload(object arg0, object arg1, object arg2) {
            // arg1, the target time, fills {1}, and arg2, the type, fills {2}. The values are
            // boxed as object and not formatted by this method.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ExceptionResetLicenseTimeReload", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        /// Object form of the reset-time message; the array order matches the string method.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionResetLicenseTimeReloadObj(object arg0, object arg1, object arg2) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ExceptionResetLicenseTimeReload", new object[] {
                            arg0,
                            arg1,
                            arg2});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Error while trying to retrieve date from Database Server..
        ///\n Reason: {0}.
        /// </summary>
        public static string Ids_ATObjectStoreSQLCouldNotRetrieveData(object arg0) {
            // arg0, the reason, is the single argument; in the summary text it appears after the
            // line break.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_ATObjectStoreSQLCouldNotRetrieveData", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form of the data-retrieval error with arg0.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ATObjectStoreSQLCouldNotRetrieveDataObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_ATObjectStoreSQLCouldNotRetrieveData", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Couldn&apos;t remove license collector &apos;{0}&apos; because register or translation of internal system error..
        /// </summary>
        public static string Ids_License_CouldNotRemoveLicCollector(object arg0) {
            // arg0 names the licence collector for {0}.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_License_CouldNotRemoveLicCollector", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form of the collector-removal message.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_License_CouldNotRemoveLicCollectorObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_License_CouldNotRemoveLicCollector", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Client remote object network reference do not exist. Network problem, error ident 206712..
        /// </summary>
        public static string Ids_License_DoNotExist {
            // Fixed text about a remote object reference that does not exist; this getter passes
            // no arguments.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_License_DoNotExist");
            }
        }
        
        /// <summary>
        /// Object form of ids_License_DoNotExist.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_License_DoNotExistObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_License_DoNotExist");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Starting clean up license tables in database (System administration/Setting/Register- und Sonderfunktionen).
        /// </summary>
        public static string Ids_LicenseCleanUpStart {
            // Start message for the licence table clean-up. It pairs with Ids_LicenseCleanUpStop
            // through a separate key.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_LicenseCleanUpStart");
            }
        }
        
        /// <summary>
        /// Object form of the clean-up start message.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseCleanUpStartObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_LicenseCleanUpStart");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Clean up license tables finished..
        /// </summary>
        public static string Ids_LicenseCleanUpStop {
            // End message of the clean-up pair. Nothing here checks that the start message was
            // shown first.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_LicenseCleanUpStop");
            }
        }
        
        /// <summary>
        /// Object form of the clean-up end message.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseCleanUpStopObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_LicenseCleanUpStop");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Unknown user dependent object for client &apos;{0}&apos; remove license dependencies.
        /// </summary>
        public static string Ids_LicenseRemoveLicenseUnknownUser(object arg0) {
            // arg0, the client, fills {0}.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LicenseRemoveLicenseUnknownUser", new object[] {
                            arg0});
        }
        
        /// <summary>
        /// Object form of the unknown-user message, carrying arg0.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LicenseRemoveLicenseUnknownUserObj(object arg0) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_LicenseRemoveLicenseUnknownUser", new object[] {
                            arg0});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Active direcory authentication of user &apos;{0}&apos; at &apos;{1}&apos; takes longer then 3 seconds..
        /// </summary>
        public static string Ids_LogADAuthSlow(object arg0, object arg1) {
            // arg0, the user, fills {0}, and arg1, the location, fills {1}. The three-second limit
            // is only part of the text; this method measures nothing.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LogADAuthSlow", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        /// Object form of the slow-authentication message with a two-element array.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogADAuthSlowObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_LogADAuthSlow", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Encryption &apos;{0}&apos; at &apos;{1}&apos; takes longer then 3 seconds..
        /// </summary>
        public static string Ids_LogEncryptionSlow(object arg0, object arg1) {
            // arg0 fills {0} and arg1 fills {1}. As with the authentication message above, the
            // time limit exists only in the text.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format("AtlasSrv", "ids_LogEncryptionSlow", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        /// Object form of the slow-encryption message.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogEncryptionSlowObj(object arg0, object arg1) {
            return new CALBEREL.Atlas.Resource.ATResourceString(
						"AtlasSrv", "ids_LogEncryptionSlow", new object[] {
                            arg0,
                            arg1});
        }
        
        /// <summary>
        ///    Looks up a localized string similar to User name or password are wrong..
        /// </summary>
        public static string Ids_ConnectionInvalidCredentials {
            // The key literal ids_connectionInvalidCredentials starts in lower case, unlike the
            // property name.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_connectionInvalidCredentials");
            }
        }
        
        /// <summary>
        /// Object form using the same lower-case key.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConnectionInvalidCredentialsObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_connectionInvalidCredentials");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Standardeinstellungen.
        /// </summary>
        public static string Ids_DefaultConfigGroupName {
            // Name of the default configuration group, a fixed text.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_DefaultConfigGroupName");
            }
        }
        
        /// <summary>
        /// Object form of the default group name.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DefaultConfigGroupNameObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_DefaultConfigGroupName");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Generelle Standardeinstellungen.
        /// </summary>
        public static string Ids_DefaultConfigGroupDescr {
            // Description of the default configuration group, under a key separate from the name
            // above.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_DefaultConfigGroupDescr");
            }
        }
        
        /// <summary>
        /// Object form of the default group description.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_DefaultConfigGroupDescrObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_DefaultConfigGroupDescr");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Mitarbeiter.
        /// </summary>
        public static string Ids_BranchSecGroupUsers {
            // Name of a branch security group. Names and descriptions come in Ids_BranchSecGroup
            // pairs, with the description under a Descr key.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_BranchSecGroupUsers");
            }
        }
        
        /// <summary>
        /// Object form of the branch users group name.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_BranchSecGroupUsersObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_BranchSecGroupUsers");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Alle Administratoren.
        /// </summary>
        public static string Ids_BranchSecGroupAdmins {
            // Name of the administrators' branch group.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_BranchSecGroupAdmins");
            }
        }
        
        /// <summary>
        /// Object form of the branch admins group name.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_BranchSecGroupAdminsObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_BranchSecGroupAdmins");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Interne Administratoren.
        /// </summary>
        public static string Ids_ConfigGroupSecGroupUsers {
            // Name of the configuration group's security group, under key
            // ids_ConfigGroupSecGroupUsers.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_ConfigGroupSecGroupUsers");
            }
        }
        
        /// <summary>
        /// Object form of the configuration security group name.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ConfigGroupSecGroupUsersObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_ConfigGroupSecGroupUsers");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Berechtigung zur Administration von Nutzern.
        /// </summary>
        public static string Ids_BranchSecGroupUsersDescr {
            // Description that pairs with Ids_BranchSecGroupUsers through the Descr key.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_BranchSecGroupUsersDescr");
            }
        }
        
        /// <summary>
        /// Object form of the branch users description.
        /// </summary>
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_BranchSecGroupUsersDescrObj {
            get {
                return new CALBEREL.Atlas.Resource.ATResourceString("AtlasSrv", "ids_BranchSecGroupUsersDescr");
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Berechtigung fuer alles.
        /// </summary>
        public static string Ids_BranchSecGroupAdminsDescr {
            // Description that pairs with Ids_BranchSecGroupAdmins, read through GetString like
            // the other fixed texts.
            get {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString("AtlasSrv", "ids_BranchSecGroupAdminsDescr");
            }
        }
    }
}
