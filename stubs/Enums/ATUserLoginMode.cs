// Stand-in for the host server's user login mode as reported to callers; a user's login-mode bits
// (ATUserAuthenticationMode) cast to it. Inactive marks a user that was not found.
namespace CALBEREL.Atlas
{
  public enum ATUserLoginMode
  {
    None = 0,
    Normal = ATUserAuthenticationMode.Standard | ATUserAuthenticationMode.System,
    Inactive = 0x100
  }
}
