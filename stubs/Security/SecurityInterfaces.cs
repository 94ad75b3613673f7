// Stand-in for the host server's security contracts that the user manager implements, and small
// security settings.
using System;

namespace CALBEREL.Atlas.Security
{
  // Implemented by the user manager (registered as loader object ObjectNameNetAuthentication).
  public interface IATNetAuthentication
  {
    string CreateAuthorizationToken(ATGuid a_userId);

    // used by ATAuthenticationServices.ImpersonateUser
    ATSecurityAccessToken GetSecurityAccessTokenFromAuthorizationToken(string a_sessionKey);
  }

  // Implemented by the user manager (registered as loader object ObjectNameUserManager).
  public interface IATSecUserManager
  {
    // relayed by ATSecurityManager.EventOnGroupPrivilegeChanged
    event ATDelegateOnGroupPrivilegeChanged EventOnGroupPrivilegeChanged;
  }

  public enum ATUserSecurityMode
  {
    None = 0
  }
}

namespace CALBEREL.Atlas
{
  // Server-to-server authentication is not part of this stand-in: always off.
  public sealed class SrvSrvAuthenticationHelper
  {
    public static readonly SrvSrvAuthenticationHelper Instance = new SrvSrvAuthenticationHelper();

    private SrvSrvAuthenticationHelper()
    {
    }

    public bool IsSrvSrvCommunicationEnabled
    {
      get { return false; }
    }
  }
}
