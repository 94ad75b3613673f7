// Stand-in for the host server's administrator roles (a set of flags; Root administers every branch).
using System;

namespace CALBEREL.Atlas
{
  [Flags]
  public enum ATAdminRoleEnum
  {
    None = 0,
    Root = 1,
    Organizational = 2,
    SrvUser = 4,
    ItUserAdmin = 8
  }
}
