// Stand-in for the host server's user helper functions shared by server and clients: display
// names, user keys, the constant xmpp address form, include-flag tests and the filter kinds of the
// user/group queries.
using System;
using System.Text;

namespace CALBEREL.Atlas
{
  public static class ATUserCltServices
  {
    // Host part of constant xmpp addresses; they do not follow the server's xmpp domain.
    private const string ConstXmppDomain = "user.const";

    // "First Last"; either part may be empty.
    public static string BuildUserName(string a_firstName, string a_lastName)
    {
      string first = (a_firstName ?? string.Empty).Trim();
      string last = (a_lastName ?? string.Empty).Trim();
      if (first.Length == 0)
      {
        return last;
      }
      return last.Length == 0 ? first : first + " " + last;
    }

    // A stable key usable as xmpp local part: the account name (else first and last name) reduced
    // to lower-case letters and digits, plus the first 8 hex digits of the user guid.
    public static string ToXPhoneUserKey(ATGuid a_userGuid, (string account, string firstName, string lastName) a_names)
    {
      string source = a_names.account;
      if (string.IsNullOrWhiteSpace(source))
      {
        source = (a_names.firstName ?? string.Empty) + "." + (a_names.lastName ?? string.Empty);
      }
      int at = source.IndexOf('@');
      if (at >= 0)
      {
        source = source.Substring(0, at);
      }
      var sb = new StringBuilder();
      foreach (char c in source.ToLowerInvariant())
      {
        if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || ((c == '.' || c == '-') && sb.Length > 0))
        {
          sb.Append(c);
        }
        if (sb.Length == 24)
        {
          break;
        }
      }
      string name = sb.ToString().TrimEnd('.', '-');
      string id = a_userGuid.Guid.ToString("N").Substring(0, 8);
      return name.Length == 0 ? id : name + "." + id;
    }

    // Constant xmpp address of a user: "<guid>@host" or "<key>_<guid>@host" (guid without dashes).
    public static string ToXPhoneUserConstXmpp(ATGuid a_userGuid, bool a_guidOnly, string a_userKey)
    {
      string guid = a_userGuid.Guid.ToString("N");
      string local = a_guidOnly || string.IsNullOrEmpty(a_userKey) ? guid : a_userKey + "_" + guid;
      return local + "@" + ConstXmppDomain;
    }

    // Inverse of ToXPhoneUserConstXmpp; null if the address is not of that form.
    public static (ATGuid guid, string key)? TryParseXPhoneUserConstXmpp(string a_xmppAddress)
    {
      if (string.IsNullOrEmpty(a_xmppAddress))
      {
        return null;
      }
      int at = a_xmppAddress.IndexOf('@');
      string local = at >= 0 ? a_xmppAddress.Substring(0, at) : a_xmppAddress;
      if (local.Length < 32)
      {
        return null;
      }
      Guid guid;
      if (!Guid.TryParseExact(local.Substring(local.Length - 32), "N", out guid))
      {
        return null;
      }
      string key = null;
      if (local.Length > 32)
      {
        if (local[local.Length - 33] != '_')
        {
          return null;
        }
        key = local.Substring(0, local.Length - 33);
      }
      return (new ATGuid(guid), key);
    }
  }

  public static class ATUserServices
  {
    public static bool HasAnyFlag(ATUserIncludeFlag a_value, ATUserIncludeFlag a_flags)
    {
      return (a_value & a_flags) != 0;
    }

    public static class User
    {
      public enum Filter
      {
        ALL,
        LOGIN_OR_LASTNAME,
        FIRSTNAME,
        FAXNUMBER,
        PHONENUMBER,
        MOBILEPHONENUMBER,
        EMAIL,
      }
    }

    public static class Group
    {
      public enum Filter
      {
        all,
        name,
      }
    }
  }
}
