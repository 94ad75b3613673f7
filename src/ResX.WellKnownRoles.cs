/*
 * Maps each text the directory service uses onto a fixed key in the "AtlasSrv" resource table,
 * usually in two forms. Each plain member calls ATResourceServices.GetString, or
 * ATResourceServices.Format when the text takes arguments, and returns the result at once. Each
 * member ending in Obj builds a new ATResourceString from the same table name, key and arguments
 * and hands that object back without resolving it. The class has no fields or state, so reading a
 * member twice does two lookups or builds two objects, and nothing needs to be called in any
 * order.
 */
namespace CALBEREL.Atlas.User
{
    using CALBEREL.Atlas.Resource;

    internal sealed partial class ResX
    {
        /// <summary>
        /// Does the lookup on every read and stores nothing, so a caller that keeps the returned
        /// string in a field keeps the text as it was at that read. The key is written out by hand,
        /// not taken from the property name: Ids_RightDescrRoleRead pairs with
        /// "ids_rightDescrRoleRead", the same name with its first letter lowercased. Renaming the
        /// property leaves the key as it is, and changing the key needs a matching entry in the
        /// "AtlasSrv" table.
        /// </summary>
        public static string Ids_RightDescrRoleRead { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleRead"); } }   
        /// <summary>
        /// Builds a new ATResourceString on every read from "AtlasSrv" and the same key as the
        /// string property above, so the two forms of one text can't drift apart unless one literal
        /// is edited alone. Nothing is shared between reads, and GetString is not called here.
        /// </summary>
        public static ATResourceString Ids_RightDescrRoleReadObj { get { return new ATResourceString("AtlasSrv", "ids_rightDescrRoleRead"); } }   
        /// <summary>
        /// Description of the enumerate right for roles, in the same pattern. Each right has its
        /// own description key and display name key, so a new right needs two entries in the table
        /// and, by this pattern, four members here.
        /// </summary>
        public static string Ids_RightDescrRoleEnumerate { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleEnumerate"); } }   
        public static ATResourceString Ids_RightDescrRoleEnumerateObj { get { return new ATResourceString("AtlasSrv", "ids_rightDescrRoleEnumerate"); } }   
        /// <summary>
        /// Description of the create right for roles. Lookup happens on each read, like every
        /// string getter in this class.
        /// </summary>
        public static string Ids_RightDescrRoleCreate { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleCreate"); } }   
        public static ATResourceString Ids_RightDescrRoleCreateObj { get { return new ATResourceString("AtlasSrv", "ids_rightDescrRoleCreate"); } }   
        /// <summary>
        /// Description of the delete right for roles. It is paired with the Obj form below through
        /// the identical key literal.
        /// </summary>
        public static string Ids_RightDescrRoleDelete { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleDelete"); } }   
        public static ATResourceString Ids_RightDescrRoleDeleteObj { get { return new ATResourceString("AtlasSrv", "ids_rightDescrRoleDelete"); } }   
        /// <summary>
        /// Display names for the role rights start here and use the "ids_rightDisplName" prefix,
        /// while the descriptions above use "ids_rightDescr". Both prefixes carry the same right
        /// suffix, such as RoleEnumerate, so the two texts for one right can be found by that
        /// suffix.
        /// </summary>
        public static string Ids_RightDisplNameRoleEnumerate { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleEnumerate"); } }   
        public static ATResourceString Ids_RightDisplNameRoleEnumerateObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleEnumerate"); } }   
        public static string Ids_RightDisplNameRoleRead { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleRead"); } }   
        public static ATResourceString Ids_RightDisplNameRoleReadObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleRead"); } }   
        /// <summary>
        /// Display name of the write right for roles. Like the others it is a separate key from any
        /// description text, so each one is localized on its own.
        /// </summary>
        public static string Ids_RightDisplNameRoleWrite { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleWrite"); } }   
        public static ATResourceString Ids_RightDisplNameRoleWriteObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleWrite"); } }   
        public static string Ids_RightDisplNameRoleCreate { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleCreate"); } }   
        public static ATResourceString Ids_RightDisplNameRoleCreateObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleCreate"); } }   
        public static string Ids_RightDisplNameRoleDelete { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleDelete"); } }   
        public static ATResourceString Ids_RightDisplNameRoleDeleteObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleDelete"); } }   
        /// <summary>
        /// First text that takes an argument, so it is a method rather than a property and calls
        /// Format instead of GetString. arg0 is typed object, so any value is accepted and turning
        /// it into text is left to ATResourceServices.Format.
        /// </summary>
        public static string Ids_ExceptionDeletePredefinedGroup(object arg0) { return ATResourceServices.Format("AtlasSrv", "ids_exceptionDeletePredefinedGroup", arg0); } 
        /// <summary>
        /// Passes arg0 into the ATResourceString together with the key, so the deferred form
        /// carries the same argument as the string form. Each call builds a new object holding
        /// whatever arg0 was at call time.
        /// </summary>
        public static ATResourceString Ids_ExceptionDeletePredefinedGroupObj(object arg0) { return new ATResourceString("AtlasSrv", "ids_exceptionDeletePredefinedGroup", arg0); } 
        /// <summary>
        /// Same shape as the group message above but with its own key for containers. Only the key
        /// literal differs between the two.
        /// </summary>
        public static string Ids_ExceptionDeletePredefinedContainer(object arg0) { return ATResourceServices.Format("AtlasSrv", "ids_exceptionDeletePredefinedContainer", arg0); } 
        public static ATResourceString Ids_ExceptionDeletePredefinedContainerObj(object arg0) { return new ATResourceString("AtlasSrv", "ids_exceptionDeletePredefinedContainer", arg0); } 
        /// <summary>
        /// Message keyed "ids_ex_ATDirectoryModifiedException". The key keeps the uppercase "AT"
        /// after "ids_ex_", so the lowercase-first-letter pattern only applies to the very first
        /// character of the name.
        /// </summary>
        public static string Ids_Ex_ATDirectoryModifiedException(object arg0) { return ATResourceServices.Format("AtlasSrv", "ids_ex_ATDirectoryModifiedException", arg0); } 
        public static ATResourceString Ids_Ex_ATDirectoryModifiedExceptionObj(object arg0) { return new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryModifiedException", arg0); } 
        /// <summary>
        /// Companion message under its own "ids_ex_" key and with the same single argument. It
        /// follows the same pattern as the modified message above.
        /// </summary>
        public static string Ids_Ex_ATDirectoryNotReadException(object arg0) { return ATResourceServices.Format("AtlasSrv", "ids_ex_ATDirectoryNotReadException", arg0); } 
        public static ATResourceString Ids_Ex_ATDirectoryNotReadExceptionObj(object arg0) { return new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryNotReadException", arg0); } 
        /// <summary>
        /// Takes two arguments and forwards them to Format in the order arg0, arg1. Callers must
        /// keep that order, because swapping them would put each value into the other's place in
        /// the localized text.
        /// </summary>
        public static string Ids_ExceptionAccessDenied(object arg0, object arg1) { return ATResourceServices.Format("AtlasSrv", "ids_exceptionAccessDenied", arg0, arg1); } 
        /// <summary>
        /// The deferred form gets arg0 and arg1 in the same order as the string form above. That
        /// keeps both forms of this message matched.
        /// </summary>
        public static ATResourceString Ids_ExceptionAccessDeniedObj(object arg0, object arg1) { return new ATResourceString("AtlasSrv", "ids_exceptionAccessDenied", arg0, arg1); } 
        /// <summary>
        /// A separate key with no arguments, so it is a property and uses GetString. It shares only
        /// the name prefix with the two-argument access-denied message above, not its key or
        /// placeholders.
        /// </summary>
        public static string Ids_ExceptionAccessDenied_Internal { get { return ATResourceServices.GetString("AtlasSrv", "ids_exceptionAccessDenied_Internal"); } }   
        public static ATResourceString Ids_ExceptionAccessDenied_InternalObj { get { return new ATResourceString("AtlasSrv", "ids_exceptionAccessDenied_Internal"); } }   
        /// <summary>
        /// Single-argument message under "ids_exceptionRoleExistsGuid". Whatever the caller passes
        /// as arg0 is handed to Format unchanged.
        /// </summary>
        public static string Ids_ExceptionRoleExistsGuid(object arg0) { return ATResourceServices.Format("AtlasSrv", "ids_exceptionRoleExistsGuid", arg0); } 
        public static ATResourceString Ids_ExceptionRoleExistsGuidObj(object arg0) { return new ATResourceString("AtlasSrv", "ids_exceptionRoleExistsGuid", arg0); } 
        /// <summary>
        /// Display names for the rights on role holders. They come in the order create, delete,
        /// enumerate, read, write, and each one has a description further down under the
        /// "ids_rightDescrRoleHolder" prefix.
        /// </summary>
        public static string Ids_RightDisplNameRoleHolderCreate { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleHolderCreate"); } }   
        public static ATResourceString Ids_RightDisplNameRoleHolderCreateObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleHolderCreate"); } }   
        public static string Ids_RightDisplNameRoleHolderDelete { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleHolderDelete"); } }   
        public static ATResourceString Ids_RightDisplNameRoleHolderDeleteObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleHolderDelete"); } }   
        public static string Ids_RightDisplNameRoleHolderEnumerate { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleHolderEnumerate"); } }   
        public static ATResourceString Ids_RightDisplNameRoleHolderEnumerateObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleHolderEnumerate"); } }   
        public static string Ids_RightDisplNameRoleHolderRead { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleHolderRead"); } }   
        public static ATResourceString Ids_RightDisplNameRoleHolderReadObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleHolderRead"); } }   
        public static string Ids_RightDisplNameRoleHolderWrite { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameRoleHolderWrite"); } }   
        public static ATResourceString Ids_RightDisplNameRoleHolderWriteObj { get { return new ATResourceString("AtlasSrv", "ids_rightDisplNameRoleHolderWrite"); } }   
        /// <summary>
        /// Descriptions for the role holder rights. They match the display names above by suffix,
        /// not by position, since here write comes before read.
        /// </summary>
        public static string Ids_RightDescrRoleHolderCreate { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleHolderCreate"); } }   
        public static ATResourceString Ids_RightDescrRoleHolderCreateObj { get { return new ATResourceString("AtlasSrv", "ids_rightDescrRoleHolderCreate"); } }   
        public static string Ids_RightDescrRoleHolderDelete { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleHolderDelete"); } }   
        public static ATResourceString Ids_RightDescrRoleHolderDeleteObj { get { return new ATResourceString("AtlasSrv", "ids_rightDescrRoleHolderDelete"); } }   
        public static string Ids_RightDescrRoleHolderEnumerate { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleHolderEnumerate"); } }   
        public static ATResourceString Ids_RightDescrRoleHolderEnumerateObj { get { return new ATResourceString("AtlasSrv", "ids_rightDescrRoleHolderEnumerate"); } }   
        public static string Ids_RightDescrRoleHolderWrite { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleHolderWrite"); } }   
        public static ATResourceString Ids_RightDescrRoleHolderWriteObj { get { return new ATResourceString("AtlasSrv", "ids_rightDescrRoleHolderWrite"); } }   
        public static string Ids_RightDescrRoleHolderRead { get { return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleHolderRead"); } }   
        public static ATResourceString Ids_RightDescrRoleHolderReadObj { get { return new ATResourceString("AtlasSrv", "ids_rightDescrRoleHolderRead"); } }   
        /// <summary>
        /// Name and description of the role container. They are two separate keys, and the matching
        /// pair for the admin container follows.
        /// </summary>
        public static string Ids_NameRoleContainer { get { return ATResourceServices.GetString("AtlasSrv", "ids_nameRoleContainer"); } }   
        public static ATResourceString Ids_NameRoleContainerObj { get { return new ATResourceString("AtlasSrv", "ids_nameRoleContainer"); } }   
        public static string Ids_DescriptionRoleContainer { get { return ATResourceServices.GetString("AtlasSrv", "ids_descriptionRoleContainer"); } }   
        public static ATResourceString Ids_DescriptionRoleContainerObj { get { return new ATResourceString("AtlasSrv", "ids_descriptionRoleContainer"); } }   
        /// <summary>
        /// Name of the admin container. Like every key here it is fixed at compile time, so the
        /// text changes only through the resource table.
        /// </summary>
        public static string Ids_NameAdminContainer { get { return ATResourceServices.GetString("AtlasSrv", "ids_nameAdminContainer"); } }   
        public static ATResourceString Ids_NameAdminContainerObj { get { return new ATResourceString("AtlasSrv", "ids_nameAdminContainer"); } }   
        public static string Ids_DescriptionAdminContainer { get { return ATResourceServices.GetString("AtlasSrv", "ids_descriptionAdminContainer"); } }   
        public static ATResourceString Ids_DescriptionAdminContainerObj { get { return new ATResourceString("AtlasSrv", "ids_descriptionAdminContainer"); } }   
        /// <summary>
        /// Built-in groups start here. Each one has a Descr key and a DisplName key, and each key
        /// has a string form and an Obj form, so one group takes four members.
        /// </summary>
        public static string Ids_WellknownGroupXSIntranetDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSIntranetDescr"); } }   
        public static ATResourceString Ids_WellknownGroupXSIntranetDescrObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSIntranetDescr"); } }   
        public static string Ids_WellknownGroupXSIntranetDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSIntranetDisplName"); } }   
        public static ATResourceString Ids_WellknownGroupXSIntranetDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSIntranetDisplName"); } }   
        public static string Ids_WellknownGroupXSInternetDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSInternetDescr"); } }   
        public static ATResourceString Ids_WellknownGroupXSInternetDescrObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSInternetDescr"); } }   
        public static string Ids_WellknownGroupXSInternetDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSInternetDisplName"); } }   
        public static ATResourceString Ids_WellknownGroupXSInternetDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSInternetDisplName"); } }   
        /// <summary>
        /// Description and display name of the XSAll group. They follow the same four-member
        /// pattern as the intranet and internet groups above.
        /// </summary>
        public static string Ids_WellknownGroupXSAllDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSAllDescr"); } }   
        public static ATResourceString Ids_WellknownGroupXSAllDescrObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSAllDescr"); } }   
        public static string Ids_WellknownGroupXSAllDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSAllDisplName"); } }   
        public static ATResourceString Ids_WellknownGroupXSAllDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSAllDisplName"); } }   
        public static string Ids_WellknownGroupXSAdminDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSAdminDescr"); } }   
        public static ATResourceString Ids_WellknownGroupXSAdminDescrObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSAdminDescr"); } }   
        public static string Ids_WellknownGroupXSAdminDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSAdminDisplName"); } }   
        public static ATResourceString Ids_WellknownGroupXSAdminDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSAdminDisplName"); } }   
        public static string Ids_WellknownGroupXSUserDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSUserDescr"); } }   
        public static ATResourceString Ids_WellknownGroupXSUserDescrObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSUserDescr"); } }   
        public static string Ids_WellknownGroupXSUserDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSUserDisplName"); } }   
        public static ATResourceString Ids_WellknownGroupXSUserDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSUserDisplName"); } }   
        /// <summary>
        /// Texts for the XSAnonym group, under keys that keep that spelling. The key literals must
        /// match the table entries exactly.
        /// </summary>
        public static string Ids_WellknownGroupXSAnonymDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSAnonymDescr"); } }   
        public static ATResourceString Ids_WellknownGroupXSAnonymDescrObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSAnonymDescr"); } }   
        public static string Ids_WellknownGroupXSAnonymDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSAnonymDisplName"); } }   
        public static ATResourceString Ids_WellknownGroupXSAnonymDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSAnonymDisplName"); } }   
        public static string Ids_WellknownGroupXSAuthenticateDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSAuthenticateDescr"); } }   
        public static ATResourceString Ids_WellknownGroupXSAuthenticateDescrObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSAuthenticateDescr"); } }   
        public static string Ids_WellknownGroupXSAuthenticateDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownGroupXSAuthenticateDisplName"); } }   
        public static ATResourceString Ids_WellknownGroupXSAuthenticateDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownGroupXSAuthenticateDisplName"); } }   
        /// <summary>
        /// Built-in users start here and use the "ids_wellknownUser" prefix instead of
        /// "ids_wellknownGroup". The Descr and DisplName pattern stays the same.
        /// </summary>
        public static string Ids_WellknownUserXSSystemDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownUserXSSystemDescr"); } }   
        public static ATResourceString Ids_WellknownUserXSSystemDescrObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownUserXSSystemDescr"); } }   
        public static string Ids_WellknownUserXSSystemDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownUserXSSystemDisplName"); } }   
        public static ATResourceString Ids_WellknownUserXSSystemDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownUserXSSystemDisplName"); } }   
        public static string Ids_WellknownUserXSOwnerDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownUserXSOwnerDescr"); } }   
        public static ATResourceString Ids_WellknownUserXSOwnerDescrObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownUserXSOwnerDescr"); } }   
        public static string Ids_WellknownUserXSOwnerDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_wellknownUserXSOwnerDisplName"); } }   
        public static ATResourceString Ids_WellknownUserXSOwnerDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_wellknownUserXSOwnerDisplName"); } }   
        /// <summary>
        /// Privilege texts start here. For these the description comes before the display name, and
        /// BackupRestore is split around AllAllowed, so pairs are matched by key name, not by
        /// order.
        /// </summary>
        public static string Ids_PrivilegeBackupRestoreDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_privilegeBackupRestoreDescr"); } }   
        public static ATResourceString Ids_PrivilegeBackupRestoreDescrObj { get { return new ATResourceString("AtlasSrv", "ids_privilegeBackupRestoreDescr"); } }   
        public static string Ids_PrivilegeAllAllowedDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_privilegeAllAllowedDescr"); } }   
        public static ATResourceString Ids_PrivilegeAllAllowedDescrObj { get { return new ATResourceString("AtlasSrv", "ids_privilegeAllAllowedDescr"); } }   
        public static string Ids_PrivilegeAllAllowedDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_privilegeAllAllowedDisplName"); } }   
        public static ATResourceString Ids_PrivilegeAllAllowedDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_privilegeAllAllowedDisplName"); } }   
        public static string Ids_PrivilegeBackupRestoreDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_privilegeBackupRestoreDisplName"); } }   
        public static ATResourceString Ids_PrivilegeBackupRestoreDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_privilegeBackupRestoreDisplName"); } }   
        /// <summary>
        /// Single description text with no display name key next to it. It is looked up like the
        /// others on every read.
        /// </summary>
        public static string Ids_DescriptionAtlasAdmin { get { return ATResourceServices.GetString("AtlasSrv", "ids_descriptionAtlasAdmin"); } }   
        public static ATResourceString Ids_DescriptionAtlasAdminObj { get { return new ATResourceString("AtlasSrv", "ids_descriptionAtlasAdmin"); } }   
        /// <summary>
        /// Standalone text under "ids_attributeDescriptionEmpty". It has no arguments, so it is a
        /// property resolved with GetString.
        /// </summary>
        public static string Ids_AttributeDescriptionEmpty { get { return ATResourceServices.GetString("AtlasSrv", "ids_attributeDescriptionEmpty"); } }   
        public static ATResourceString Ids_AttributeDescriptionEmptyObj { get { return new ATResourceString("AtlasSrv", "ids_attributeDescriptionEmpty"); } }   
        /// <summary>
        /// Built-in roles start here, using the "ids_roleXS" prefix. Each role again has a Descr
        /// key and a DisplName key.
        /// </summary>
        public static string Ids_RoleXSAdminDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleXSAdminDescr"); } }   
        public static ATResourceString Ids_RoleXSAdminDescrObj { get { return new ATResourceString("AtlasSrv", "ids_roleXSAdminDescr"); } }   
        public static string Ids_RoleXSAdminDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleXSAdminDisplName"); } }   
        public static ATResourceString Ids_RoleXSAdminDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_roleXSAdminDisplName"); } }   
        public static string Ids_RoleXSOwnerDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleXSOwnerDescr"); } }   
        public static ATResourceString Ids_RoleXSOwnerDescrObj { get { return new ATResourceString("AtlasSrv", "ids_roleXSOwnerDescr"); } }   
        public static string Ids_RoleXSOwnerDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleXSOwnerDisplName"); } }   
        public static ATResourceString Ids_RoleXSOwnerDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_roleXSOwnerDisplName"); } }   
        public static string Ids_RoleXSDefaultUserDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleXSDefaultUserDescr"); } }   
        public static ATResourceString Ids_RoleXSDefaultUserDescrObj { get { return new ATResourceString("AtlasSrv", "ids_roleXSDefaultUserDescr"); } }   
        public static string Ids_RoleXSDefaultUserDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleXSDefaultUserDisplName"); } }   
        public static ATResourceString Ids_RoleXSDefaultUserDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_roleXSDefaultUserDisplName"); } }   
        /// <summary>
        /// Description of the organization root container. It is read like every other container
        /// text in this class.
        /// </summary>
        public static string Ids_DescriptionOrganizationRootContainer { get { return ATResourceServices.GetString("AtlasSrv", "ids_descriptionOrganizationRootContainer"); } }   
        public static ATResourceString Ids_DescriptionOrganizationRootContainerObj { get { return new ATResourceString("AtlasSrv", "ids_descriptionOrganizationRootContainer"); } }   
        /// <summary>
        /// Role holder texts use "ids_roleholder" with a lowercase h, unlike the "RoleHolder"
        /// spelling in the right keys above. Both spellings have to be kept exactly as written for
        /// the lookups to match.
        /// </summary>
        public static string Ids_RoleholderXSAdminDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleholderXSAdminDescr"); } }   
        public static ATResourceString Ids_RoleholderXSAdminDescrObj { get { return new ATResourceString("AtlasSrv", "ids_roleholderXSAdminDescr"); } }   
        public static string Ids_RoleholderXSDefaultUserDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleholderXSDefaultUserDescr"); } }   
        public static ATResourceString Ids_RoleholderXSDefaultUserDescrObj { get { return new ATResourceString("AtlasSrv", "ids_roleholderXSDefaultUserDescr"); } }   
        public static string Ids_RoleholderXSOwnerDescr { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleholderXSOwnerDescr"); } }   
        public static ATResourceString Ids_RoleholderXSOwnerDescrObj { get { return new ATResourceString("AtlasSrv", "ids_roleholderXSOwnerDescr"); } }   
        public static string Ids_RoleholderXSOwnerDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleholderXSOwnerDisplName"); } }   
        public static ATResourceString Ids_RoleholderXSOwnerDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_roleholderXSOwnerDisplName"); } }   
        public static string Ids_RoleholderXSAdminDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleholderXSAdminDisplName"); } }   
        public static ATResourceString Ids_RoleholderXSAdminDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_roleholderXSAdminDisplName"); } }   
        public static string Ids_RoleholderXSDefaultUserDisplName { get { return ATResourceServices.GetString("AtlasSrv", "ids_roleholderXSDefaultUserDisplName"); } }   
        public static ATResourceString Ids_RoleholderXSDefaultUserDisplNameObj { get { return new ATResourceString("AtlasSrv", "ids_roleholderXSDefaultUserDisplName"); } }   
        /// <summary>
        /// Description of the configuration root container. It calls GetString on each read, the
        /// same as the other string getters in this class.
        /// </summary>
        public static string Ids_DescriptionConfigurationRootContainer { get { return ATResourceServices.GetString("AtlasSrv", "ids_descriptionConfigurationRootContainer"); } }   
    }
}
