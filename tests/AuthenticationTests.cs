using System;
using System.Collections.Generic;
using System.Threading;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // J6: authentication and tokens, through the example's start.
  [Collection("Host")]
  public class AuthenticationTests
  {
    private const string Password = "Secret-12345";
    private static readonly Dictionary<string, KeyValuePair<ATGuid, ATGuid>> s_configGroups = new Dictionary<string, KeyValuePair<ATGuid, ATGuid>>();

    private readonly HostFixture m_host;

    public AuthenticationTests(HostFixture host)
    {
      m_host = host;
    }

    // A config group of its own (in a branch of the same name), made once per process.
    internal static ATGuid ConfigGroup(UMMain main, string name)
    {
      KeyValuePair<ATGuid, ATGuid> branchAndGroup;
      if (!s_configGroups.TryGetValue(name, out branchAndGroup))
      {
        ATBranch branch = main.BranchGetNew(name, string.Empty);
        main.BranchCreateNew(branch);
        ATConfigGroup configGroup = main.ConfigGroupGetNew(branch.ObjectGuid);
        configGroup.Name = name;
        main.ConfigGroupCreateNew(branch.ObjectGuid, configGroup);
        s_configGroups[name] = branchAndGroup = new KeyValuePair<ATGuid, ATGuid>(branch.ObjectGuid, configGroup.ObjectGuid);
      }
      return branchAndGroup.Value;
    }

    // The branch of ConfigGroup(main, name).
    internal static ATGuid Branch(UMMain main, string name)
    {
      ConfigGroup(main, name);
      return s_configGroups[name].Key;
    }

    // A user "name@<xmpp domain>" who logs in with Password (and by SID when one is given).
    internal static ATGuid NewUser(UMMain main, ATGuid configGroup, string name, string sid = null)
    {
      ATUserSerial user = main.UserGetNew(configGroup, ATGuid.EmptyGuid());
      user.FirstName = "Test";
      user.LastName = name;
      user.AccountName = name + user.AccountName;
      user.XmppAccount = string.Empty;
      user.Password = Password;
      user.LoginMode = (int)ATUserAuthenticationMode.Standard;
      if (sid != null)
      {
        user.LoginMode |= (int)ATUserAuthenticationMode.System;
        user.WindowsSid = sid;
      }
      return main.UserCreate(configGroup, user);
    }

    [Fact]
    public void UsersLogInByPasswordSidAndGuid()
    {
      UMMain main = m_host.Main;
      const string sid = "S-1-5-21-10-20-30-1006";
      ATGuid user = NewUser(main, ConfigGroup(main, "AuthTests"), "auth.login", sid);
      string account = main.UserGet(user).AccountName;
      ATSecurityAccessToken token;
      ATClientIdentity identity;

      Assert.Equal(user, main.GetSecurityAccessTokenSimple(account, Password, ATUserIncludeFlag.All).UserGuid);
      Assert.Throws<ATUserExceptionPassword>(() => main.GetSecurityAccessTokenSimple(account, "wrong", ATUserIncludeFlag.All));
      Assert.Null(main.GetSecurityAccessTokenSimple("nobody" + account, Password, ATUserIncludeFlag.All));

      main.WCFAuthenticateByAccountAndPassword(account, Password, out token, out identity);
      Assert.Equal(user, token.UserGuid);
      Assert.Equal("Test auth.login", identity.Fullname);
      Assert.Equal(0, main.GrpcAuthenticateByAccountAndPassword(account, Password, out token, out identity));
      Assert.Equal(user, token.UserGuid);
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
      ATGuid user = NewUser(main, ConfigGroup(main, "AuthTests"), "auth.lockout");
      string account = main.UserGet(user).AccountName;
      ATSecurityAccessToken token;
      ATClientIdentity identity;
      Action wrong = () => main.GrpcAuthenticateByAccountAndPassword(account, "wrong", out token, out identity);

      // a successful login starts the count again
      for (int i = 1; i < UMMain.LoginAttempts; i++) wrong();
      Assert.Equal(0, main.GrpcAuthenticateByAccountAndPassword(account, Password, out token, out identity));
      for (int i = 1; i < UMMain.LoginAttempts; i++) wrong();
      Assert.Equal(0, main.GrpcAuthenticateByAccountAndPassword(account, Password, out token, out identity));

      for (int i = 0; i < UMMain.LoginAttempts; i++) wrong();
      Assert.Equal(1538, main.GrpcAuthenticateByAccountAndPassword(account, Password, out token, out identity));
      ATUserException locked = Assert.Throws<ATUserException>(() => main.WCFAuthenticateByAccountAndPassword(account, Password, out token, out identity));
      Assert.Equal(1538, locked.HResult);
      ATUserSerial serial = main.UserGet(user);
      Assert.True(serial.AuthUserLocked);
      Assert.InRange(serial.AuthUserUnlockDateTime, DateTime.UtcNow.AddMinutes(UMMain.TimeoutWrongLoginMinutes - 1), DateTime.UtcNow.AddMinutes(UMMain.TimeoutWrongLoginMinutes));
    }

    [Fact]
    public void AuthorizationTokensExpire()
    {
      UMMain main = m_host.Main;
      ATGuid user = NewUser(main, ConfigGroup(main, "AuthTests"), "auth.session");
      string lasting = main.CreateAuthorizationToken(user, 60000);
      Assert.Equal(user, main.GetSecurityAccessTokenFromAuthorizationToken(lasting).UserGuid);
      Assert.Null(main.GetSecurityAccessTokenFromAuthorizationToken(ATGuid.NewGuid().ToString()));

      // without a lifetime a token lives as long as the session keys
      int timeout = main.SessionKeyTimeout;
      string key;
      try
      {
        main.SessionKeyTimeout = 500;
        key = main.CreateAuthorizationToken(user);
      }
      finally
      {
        main.SessionKeyTimeout = timeout;
      }
      Assert.NotEqual(lasting, key);
      Assert.Equal(user, main.GetSecurityAccessTokenFromAuthorizationToken(key).UserGuid);
      Thread.Sleep(700);
      Assert.Null(main.GetSecurityAccessTokenFromAuthorizationToken(key));
      Assert.Equal(user, main.GetSecurityAccessTokenFromAuthorizationToken(lasting).UserGuid);
    }

    [Fact]
    public void JwtRefreshTokensAreKeptPerSession()
    {
      UMMain main = m_host.Main;
      ATGuid user = NewUser(main, ConfigGroup(main, "AuthTests"), "auth.jwt");
      Guid session = Guid.NewGuid(), expiring = Guid.NewGuid();
      string token, reason;

      main.AddOrUpdateJwtRefreshToken(user, session, "first", TimeSpan.FromMinutes(5));
      main.AddOrUpdateJwtRefreshToken(user, session, "second", TimeSpan.FromMinutes(5));
      main.AddOrUpdateJwtRefreshToken(user, expiring, "old", TimeSpan.Zero);
      Assert.True(main.GetJwtRefreshToken(user, session, out token, out reason));
      Assert.Equal("second", token);
      Assert.False(main.GetJwtRefreshToken(user, expiring, out token, out reason));
      Assert.Contains("expired", reason);
      Assert.Throws<ATUserExceptionUserNotFound>(() => main.AddOrUpdateJwtRefreshToken(ATGuid.NewGuid(), session, "x", TimeSpan.FromMinutes(5)));

      main.RemoveJwtRefreshToken(user);
      Assert.False(main.GetJwtRefreshToken(user, session, out token, out reason));
    }
  }
}
