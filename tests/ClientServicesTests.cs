/*
 * Checks that the client services act on the identity a call runs under. The test impersonates a
 * freshly made user, changes that user's password and language and takes a session key, then
 * verifies the results through the user manager outside the impersonation. Each impersonation is
 * paired with RevertUser in a finally block, so a failed assertion does not leave the thread
 * running as the test user.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Cryptography;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // The client services, on behalf of the user the call runs as.
  [Collection("Host")]
  public class ClientServicesTests
  {
    private const string Password = "Xx1!abcdefgh";
    private readonly HostFixture m_host;

    public ClientServicesTests(HostFixture host)
    {
      m_host = host;
    }

    [Fact]
    public void ClientServicesActForTheCallingUser()
    {
      UMMain main = m_host.Main;
      ATGuid user = TestData.User(main, TestData.Branch(main, "cltsvc.branch").GuidConfigGroupDefault, "cltsvc.user", u => u.Password = Password).ObjectGuid;
      var services = new ATCltServices();
      // The expected results are 2 for the offered versions 3, 1 and 2, and 0 when only 3 is
      // offered.
      Assert.Equal(2, services.QueryVersion(new[] { 3, 1, 2 }));
      Assert.Equal(0, services.QueryVersion(new[] { 3 }));

      string sessionKey;
      Assert.True(ATAuthenticationServices.ImpersonateUser(user));
      try
      {
        // A wrong old password yields a non-empty result and leaves the stored password unchanged;
        // success is signalled by an empty string.
        Assert.NotEqual(string.Empty, services.ChangePWD(ATCryptographyServices.EncryptNewPassword("wrong", "Yy2!abcdefgh")));
        Assert.Equal(Password, main.UserGetPassword(user));
        Assert.Equal(string.Empty, services.ChangePWD(ATCryptographyServices.EncryptNewPassword(Password, "Yy2!abcdefgh")));
        services.SetCurrentUserLanguage("it");
        sessionKey = services.GetSessionKey();
      }
      finally
      {
        ATAuthenticationServices.RevertUser();
      }
      Assert.Equal("Yy2!abcdefgh", main.UserGetPassword(user));
      // The session key taken while impersonating maps back to the same user.
      Assert.Equal(user, main.GetSecurityAccessTokenFromAuthorizationToken(sessionKey).UserGuid);

      Assert.True(ATAuthenticationServices.ImpersonateUser(user));
      try
      {
        // The language set during the first impersonation is read back under a second one, so it
        // was stored for the user.
        Assert.Equal("it", services.GetCurrentUserLanguage());
      }
      finally
      {
        ATAuthenticationServices.RevertUser();
      }
    }
  }
}
