// Stand-in for the password-complexity levels that the host server and the user manager share
// (namespace of the user manager; the host's exceptions and templates carry them). Ordered: a higher
// value is a stricter level.
namespace CALBEREL.Atlas.User
{
  public enum ATUserPasswordComplexity
  {
    NoSecurity = 0,
    LowSecure = 1,
    MidSecure = 2,
    HighSecure = 3
  }
}
