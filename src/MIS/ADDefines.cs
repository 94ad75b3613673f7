/*
 * Holds shared constants for Active Directory access: result codes, sAMAccountType values, LDAP
 * and global catalog path prefixes, attribute names and LDAP filter templates whose {n}
 * placeholders are filled with string.Format. ADSearchBase and ADSearch inherit from it to use
 * them unqualified.
 */
namespace CALBEREL.Atlas.User.MIS
{
  /// <summary>
  /// Summary description for CADConst.
  /// </summary>
  public class ADDefines
  {
    /// <summary>
    /// Result codes: zero is success and negative values are failures.
    /// </summary>
    public const int ErrorSuccess = 0;
    public const int ErrorUnknown = -1;
    public const int ErrorException = -10001;

    #region AD-Konstanten (TCP-Port 389 - LDAP / TCP-Port 3268 - Globaler Katalog (GC))
    /// <summary>
    /// sAMAccountType values read from directory entries. The user filters below write the
    /// SAM_NORMAL_USER_ACCOUNT value as a literal, so changing it here does not change them.
    /// </summary>
    public const int SAM_NORMAL_USER_ACCOUNT = 805306368;    //nromaler Benutzer (default)
    public const int SAM_MACHINE_ACCOUNT     = 805306369;    //Computer
    public const int SAM_TRUST_ACCOUNT       = 805306370;

    // NamingContext
    public const string CatalogGC = "GC:";
    public const string CatalogLDAP = "LDAP:";
    public const string CatalogSeparator = "//";
    public const string ContextGC = CatalogGC + CatalogSeparator; //"GC://";
    public const string ContextLDAP = CatalogLDAP + CatalogSeparator; //"LDAP://";

    public const string SidSearchRoot = ContextLDAP + @"<SID={0}>";
    public const string GuidSearchRoot = ContextLDAP + @"<{0}>";
    public const string SidSearchFilter = @"(&(sAMAccountType=805306368)(objectSid={0}))";

    // AD Properties
    public const string PropKey               = @"distinguishedName";
    public const string PropName              = @"name";
    public const string PropDisplayName       = @"displayName";
    public const string PropGuid              = "objectGUID";
    public const string PropSid               = "objectSid";
    public const string PropRootNamingContext = "rootDomainNamingContext";
    public const string PropAccountType       = @"sAMAccountType";
    public const string PropAccountName       = @"sAMAccountName";
    public const string PropMail              = @"mail";
    public const string PropProxyAddresses    = @"proxyAddresses";
    public const string PropAllowedAttributes = @"allowedAttributesEffective";
    
    // Filter
    public const string GroupFilter = @"objectClass=group";
    /// <summary>
    /// {0} appears three times, so one search term is matched as a substring of name,
    /// sAMAccountName or displayName. For the term ab, any group whose name contains ab matches.
    /// </summary>
    public const string SubstringGroupFilter = @"(&(objectClass=group)(|(|(name=*{0}*)(sAMAccountName=*{0}*))(displayName=*{0}*)))";
    public const string UserFilter = @"(sAMAccountType=805306368)";
    public const string SubstringUserFilter = @"(&(sAMAccountType=805306368)(|(|(name=*{0}*)(sAMAccountName=*{0}*))(displayName=*{0}*)))";
    /// <summary>
    /// {0} takes an attribute name such as PropMail and {1} the exact value to match.
    /// </summary>
    public const string FindUserByAttrFilter = @"(&(sAMAccountType=805306368)({0}={1}))";
    #endregion
  }
}
