/*
 * Tests how UMMain turns account names, passwords, Windows SIDs and user GUIDs into security
 * access tokens. It also tests how repeated wrong passwords lock a user, how authorization tokens
 * expire, and how JWT refresh tokens are kept per session. Each test makes its own user in its own
 * configuration group through TestData, so the tests share the host but not the users. As the
 * asserts show, the WCF entry points throw on failure, while the gRPC entry points return a code:
 * 0 on success and 1538 on a wrong password or a locked user.
 */
using System;
using System.Threading;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Authentication and tokens, through the example's start.
  [Collection("Host")]
  public class AuthenticationTests
  {
    private readonly HostFixture m_host;

    public AuthenticationTests(HostFixture host)
    {
      m_host = host;
    }

    [Fact]
    public void UsersLogInByPasswordSidAndGuid()
    {
      UMMain main = m_host.Main;
      // This SID is stored on the user below and looked up again through WCFGetAccessTokenBySid
      // and GetSecurityAccessToken.
      const string sid = "S-1-5-21-10-20-30-1006";
      ATGuid user = TestData.User(main, TestData.ConfigGroup(main, "AuthTests.login").ObjectGuid, "auth.login", u =>
      {
        // Both flags are set, so the same user can log in by password and is also found by the
        // SID.
        u.LoginMode = (int)(ATUserAuthenticationMode.Standard | ATUserAuthenticationMode.System);
        u.WindowsSid = sid;
      }).ObjectGuid;
      string account = main.UserGet(user).AccountName;
      ATSecurityAccessToken token;
      ATClientIdentity identity;

      Assert.Equal(user, main.GetSecurityAccessTokenSimple(account, TestData.Password, ATUserIncludeFlag.All).UserGuid);
      // A wrong password throws ATUserExceptionPassword, while an unknown account gives null
      // instead.
      Assert.Throws<ATUserExceptionPassword>(() => main.GetSecurityAccessTokenSimple(account, "wrong", ATUserIncludeFlag.All));
      Assert.Null(main.GetSecurityAccessTokenSimple("nobody" + account, TestData.Password, ATUserIncludeFlag.All));

      main.WCFAuthenticateByAccountAndPassword(account, TestData.Password, out token, out identity);
      Assert.Equal(user, token.UserGuid);
      // The full name is the one that TestData.User gives this user.
      Assert.Equal("Test auth.login", identity.Fullname);
      Assert.Equal(0, main.GrpcAuthenticateByAccountAndPassword(account, TestData.Password, out token, out identity));
      Assert.Equal(user, token.UserGuid);
      // gRPC reports the wrong password by returning 1538 and leaving the token null, without
      // throwing.
      Assert.Equal(1538, main.GrpcAuthenticateByAccountAndPassword(account, "wrong", out token, out identity));
      Assert.Null(token);

      main.WCFGetAccessTokenByAccount(account, out token, out identity);
      Assert.Equal(user, token.UserGuid);
      main.WCFGetAccessTokenByUserGuid(user, out token, out identity);
      Assert.Equal(user, token.UserGuid);
      main.WCFGetAccessTokenBySid(sid, out token, out identity);
      Assert.Equal(user, token.UserGuid);
      Assert.Equal(user, main.GetSecurityAccessToken(sid).UserGuid);
      Assert.Null(main.GetSecurityAccessToken("S-1-5-21-10-20-30-9999"));
    }

    [Fact]
    public void WrongPasswordsLockTheUserForAWhile()
    {
      UMMain main = m_host.Main;
      ATGuid user = TestData.User(main, TestData.ConfigGroup(main, "AuthTests.lockout").ObjectGuid, "auth.lockout", TestData.PasswordLogin).ObjectGuid;
      string account = main.UserGet(user).AccountName;
      ATSecurityAccessToken token;
      ATClientIdentity identity;
      // Each call is one failed gRPC login; its return code is thrown away.
      Action wrong = () => main.GrpcAuthenticateByAccountAndPassword(account, "wrong", out token, out identity);

      // a successful login starts the count again
      for (int i = 1; i < UMMain.LoginAttempts; i++) wrong();
      // One failure short of UMMain.LoginAttempts still lets the right password in. With N
      // attempts allowed, N−1 failures leave the user open, and the count then starts again.
      Assert.Equal(0, main.GrpcAuthenticateByAccountAndPassword(account, TestData.Password, out token, out identity));
      for (int i = 1; i < UMMain.LoginAttempts; i++) wrong();
      Assert.Equal(0, main.GrpcAuthenticateByAccountAndPassword(account, TestData.Password, out token, out identity));

      // Reaching the full LoginAttempts in a row locks the user. From then on even the right
      // password gets 1538 from gRPC, and WCF throws ATUserException with HResult 1538.
      for (int i = 0; i < UMMain.LoginAttempts; i++) wrong();
      Assert.Equal(1538, main.GrpcAuthenticateByAccountAndPassword(account, TestData.Password, out token, out identity));
      ATUserException locked = Assert.Throws<ATUserException>(() => main.WCFAuthenticateByAccountAndPassword(account, TestData.Password, out token, out identity));
      Assert.Equal(1538, locked.HResult);
      ATUserSerial serial = main.UserGet(user);
      Assert.True(serial.AuthUserLocked);
      // The unlock time is UTC and must lie in the last minute before now plus
      // TimeoutWrongLoginMinutes. With a timeout of 5, that is between 4 and 5 minutes ahead.
      Assert.InRange(serial.AuthUserUnlockDateTime, DateTime.UtcNow.AddMinutes(UMMain.TimeoutWrongLoginMinutes - 1), DateTime.UtcNow.AddMinutes(UMMain.TimeoutWrongLoginMinutes));
    }

    [Fact]
    public void AuthorizationTokensExpire()
    {
      UMMain main = m_host.Main;
      ATGuid user = TestData.User(main, TestData.ConfigGroup(main, "AuthTests.session").ObjectGuid, "auth.session", TestData.PasswordLogin).ObjectGuid;
      // This token has an explicit lifetime of 60000, and it still resolves after the 700 ms sleep
      // below.
      string lasting = main.CreateAuthorizationToken(user, 60000);
      Assert.Equal(user, main.GetSecurityAccessTokenFromAuthorizationToken(lasting).UserGuid);
      // A GUID string that was never issued resolves to null, not to an exception.
      Assert.Null(main.GetSecurityAccessTokenFromAuthorizationToken(ATGuid.NewGuid().ToString()));

      // without a lifetime a token lives as long as the session keys
      int timeout = main.SessionKeyTimeout;
      string key;
      try
      {
        // SessionKeyTimeout is shared state of the host. The finally block restores it, but the
        // token created in between keeps the 500.
        main.SessionKeyTimeout = 500;
        key = main.CreateAuthorizationToken(user);
      }
      finally
      {
        main.SessionKeyTimeout = timeout;
      }
      Assert.NotEqual(lasting, key);
      Assert.Equal(user, main.GetSecurityAccessTokenFromAuthorizationToken(key).UserGuid);
      // Sleeping 700 passes the 500 given to the key above with 200 to spare.
      Thread.Sleep(700);
      Assert.Null(main.GetSecurityAccessTokenFromAuthorizationToken(key));
      Assert.Equal(user, main.GetSecurityAccessTokenFromAuthorizationToken(lasting).UserGuid);
    }

    [Fact]
    public void JwtRefreshTokensAreKeptPerSession()
    {
      UMMain main = m_host.Main;
      ATGuid user = TestData.User(main, TestData.ConfigGroup(main, "AuthTests.jwt").ObjectGuid, "auth.jwt", TestData.PasswordLogin).ObjectGuid;
      Guid session = Guid.NewGuid(), expiring = Guid.NewGuid();
      string token, reason;

      // A second call for the same user and session replaces the stored token, so "second" is read
      // back.
      main.AddOrUpdateJwtRefreshToken(user, session, "first", TimeSpan.FromMinutes(5));
      main.AddOrUpdateJwtRefreshToken(user, session, "second", TimeSpan.FromMinutes(5));
      // A zero lifetime stores a token that has already expired. Reading it gives false and a
      // reason that mentions expiry.
      main.AddOrUpdateJwtRefreshToken(user, expiring, "old", TimeSpan.Zero);
      Assert.True(main.GetJwtRefreshToken(user, session, out token, out reason));
      Assert.Equal("second", token);
      Assert.False(main.GetJwtRefreshToken(user, expiring, out token, out reason));
      Assert.Contains("expired", reason);
      // A user GUID that does not exist throws ATUserExceptionUserNotFound.
      Assert.Throws<ATUserExceptionUserNotFound>(() => main.AddOrUpdateJwtRefreshToken(ATGuid.NewGuid(), session, "x", TimeSpan.FromMinutes(5)));

      // Removal takes only the user, and afterwards the token of the kept session is gone too.
      main.RemoveJwtRefreshToken(user);
      Assert.False(main.GetJwtRefreshToken(user, session, out token, out reason));
    }
  }
}
