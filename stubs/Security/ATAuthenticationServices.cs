// Stand-in for the host server's authentication context: per thread a stack of (token, identity)
// that impersonation pushes and reverting pops. A thread without a context runs as the system.
// Tokens of users come from the user manager (loader object ObjectNameNetAuthentication).
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas
{
  public static class AuthenticationCallContext
  {
    [ThreadStatic]
    private static Stack<KeyValuePair<Security.ATSecurityAccessToken, ATClientIdentity>> t_stack;

    // Drops every impersonation of the current thread.
    public static void DeleteContext()
    {
      t_stack = null;
    }

    internal static void Push(Security.ATSecurityAccessToken a_token, ATClientIdentity a_identity)
    {
      if (t_stack == null)
      {
        t_stack = new Stack<KeyValuePair<Security.ATSecurityAccessToken, ATClientIdentity>>();
      }
      t_stack.Push(new KeyValuePair<Security.ATSecurityAccessToken, ATClientIdentity>(a_token, a_identity));
    }

    internal static bool Pop()
    {
      if (t_stack == null || t_stack.Count == 0)
      {
        return false;
      }
      t_stack.Pop();
      return true;
    }

    internal static bool TryPeek(out Security.ATSecurityAccessToken a_token, out ATClientIdentity a_identity)
    {
      if (t_stack == null || t_stack.Count == 0)
      {
        a_token = null;
        a_identity = null;
        return false;
      }
      KeyValuePair<Security.ATSecurityAccessToken, ATClientIdentity> top = t_stack.Peek();
      a_token = top.Key;
      a_identity = top.Value;
      return true;
    }
  }
}

namespace CALBEREL.Atlas.Security
{
  public static class ATAuthenticationServices
  {
    private static readonly ATClientIdentity s_systemIdentity = new ATClientIdentity(ATServices.UserXSSystemGuid, "<system>", string.Empty);

    // Identity of the current thread's context (the system without one).
    public static ATClientIdentity ClientIdentity
    {
      get
      {
        ATSecurityAccessToken token;
        ATClientIdentity identity;
        return AuthenticationCallContext.TryPeek(out token, out identity) && identity != null ? identity : s_systemIdentity;
      }
    }

    internal static ATSecurityAccessToken CurrentToken
    {
      get
      {
        ATSecurityAccessToken token;
        ATClientIdentity identity;
        return AuthenticationCallContext.TryPeek(out token, out identity) ? token : ATSecurityAccessToken.SystemToken;
      }
    }

    // Runs the current thread as a_userGuid until RevertUser; false if the user manager has no
    // token for that user.
    public static bool ImpersonateUser(ATGuid a_userGuid)
    {
      ATSecurityAccessToken token;
      ATClientIdentity identity;
      if (!TryGetToken(a_userGuid, out token, out identity))
      {
        return false;
      }
      AuthenticationCallContext.Push(token, identity);
      return true;
    }

    // As above; a_throwOnFailure: throw instead of leaving the context unchanged.
    public static void ImpersonateUser(ATGuid a_userGuid, bool a_throwOnFailure)
    {
      if (!ImpersonateUser(a_userGuid) && a_throwOnFailure)
      {
        throw new ATException("Cannot impersonate user " + a_userGuid);
      }
    }

    public static void RevertUser()
    {
      AuthenticationCallContext.Pop();
    }

    public static void PushSystemToken()
    {
      AuthenticationCallContext.Push(ATSecurityAccessToken.SystemToken, s_systemIdentity);
    }

    public static void PopAuthenticationToken()
    {
      AuthenticationCallContext.Pop();
    }

    private static bool TryGetToken(ATGuid a_userGuid, out ATSecurityAccessToken a_token, out ATClientIdentity a_identity)
    {
      a_token = null;
      a_identity = null;
      if (a_userGuid == ATServices.UserXSSystemGuid)
      {
        a_token = ATSecurityAccessToken.SystemToken;
        a_identity = s_systemIdentity;
        return true;
      }
      if (a_userGuid.IsEmptyGuid)
      {
        return false;
      }
      try
      {
        IATNetAuthentication netAuthentication =
          ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameNetAuthentication) as IATNetAuthentication;
        if (netAuthentication == null)
        {
          return false;
        }
        // the host impersonates any existing user, whatever his login modes: the token comes from
        // an authorization token of the user manager's, the identity's locale from the language manager
        a_token = netAuthentication.GetSecurityAccessTokenFromAuthorizationToken(netAuthentication.CreateAuthorizationToken(a_userGuid));
        if (a_token == null)
        {
          return false;
        }
        object languages = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserLanguageManager);
        object locale = languages.GetType().GetMethod("GetUserLanguage", new[] { typeof(ATGuid) }).Invoke(languages, new object[] { a_userGuid });
        a_identity = new ATClientIdentity(a_userGuid, a_token.Name, locale as string);
        return true;
      }
      catch (Exception ex)
      {
        SecurityLogServices.LOG_DEBUG("ATAuthenticationServices.ImpersonateUser", "No token for user {0}: {1}", a_userGuid, ex.Message);
        return false;
      }
    }
  }
}
