// Stand-in for the host server's user include flags: which kinds of users a lookup covers.
// The component's user maps (UMCollectUser) test these bits; NormalUser also covers call-centre users.
using System;

namespace CALBEREL.Atlas
{
  [Flags]
  public enum ATUserIncludeFlag
  {
    None = 0,
    NormalUser = 1,
    SystemUser = 2,        // call-centre users
    WebUser = 4,
    FederationExtUser = 8,
    All = NormalUser | SystemUser | WebUser | FederationExtUser
  }
}
