// Stand-in for the host server's user authentication modes: the bits of a user's login mode.
// Standard = account and password (also the service logins), System = Windows SID, SystemAccessTokens = other system ids.
using System;

namespace CALBEREL.Atlas
{
  [Flags]
  public enum ATUserAuthenticationMode
  {
    None = 0,
    Standard = 1,
    System = 2,
    SystemAccessTokens = 4
  }
}
