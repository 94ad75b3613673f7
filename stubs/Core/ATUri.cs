// Stand-in for the host server's URI type: an address of a given kind, parsed from text.
// Three families of kinds:
// - user kinds (User, ExternalEntityAgent): a user guid, written "{guid}" or "user:{guid}" /
//   "entity:{guid}"; Value is the guid text; ToUserGuid gives the guid;
// - address kinds (Xmpp*, Sipxmpp, UserInfo, ExternalFederation*): "user@host[/resource]", with
//   an optional scheme ("xmpp:" for the XMPP kinds, "sip:" for Sipxmpp and ExternalFederation,
//   any of xmpp/sip/mailto for UserInfo); Value is the text without the scheme, UserInfo and
//   UserName the part before '@', Host the part after it;
// - URL kinds (File, Ftp, Http, Https, Nfs, Smtp): an absolute URL with that scheme
//   ("https://host/path", "smtp://host"); Value is the URL, Host and UserInfo come from it.
// "implicit scheme" (the bool of TryParse/IsUriValidAndNotEmpty and of ATValidation.IsValidUri)
// allows the address and user kinds without their scheme; URL kinds always need theirs.
// The constructor never throws: an unparsable text gives an ATUri with IsValid false.
// Two ATUris are equal when kind and value are equal (values of address and user kinds
// compared case-insensitively).
using System;
using System.Linq;

namespace CALBEREL.Atlas
{
  [Serializable]
  public class ATUri : IEquatable<ATUri>
  {
    public enum UriKind
    {
      Xmpp,
      XmppAddress,
      XmppAccount,
      XmppAddressPC,
      XmppAddressApp,
      Sipxmpp,
      UserInfo,
      ExternalFederation,
      ExternalFederationXmpp,
      ExternalFederationXmppTel,
      User,
      ExternalEntityAgent,
      File,
      Ftp,
      Http,
      Https,
      Nfs,
      Smtp
    }

    private readonly UriKind m_kind;
    private readonly string m_value;
    private readonly bool m_valid;
    private readonly bool m_hasScheme;
    private readonly string m_userInfo = string.Empty;
    private readonly string m_userName = string.Empty;
    private readonly string m_host = string.Empty;
    private readonly ATGuid m_userGuid = ATGuid.Empty;

    public ATUri(string a_text, UriKind a_kind)
    {
      m_kind = a_kind;
      string text = (a_text ?? string.Empty).Trim();
      m_value = text;
      if (text.Length == 0)
      {
        return;
      }
      if (IsUserKind(a_kind))
      {
        string rest;
        m_hasScheme = StripScheme(text, a_kind == UriKind.User ? new[] { "user" } : new[] { "entity" }, out rest);
        Guid guid;
        if (Guid.TryParse(rest, out guid))
        {
          m_userGuid = new ATGuid(guid);
          m_value = guid.ToString();
          m_valid = true;
        }
      }
      else if (IsUrlKind(a_kind))
      {
        Uri uri;
        string scheme = a_kind.ToString().ToLowerInvariant();
        if (Uri.TryCreate(text, System.UriKind.Absolute, out uri) && string.Equals(uri.Scheme, scheme, StringComparison.OrdinalIgnoreCase))
        {
          m_hasScheme = true;
          m_host = uri.Host ?? string.Empty;
          m_userInfo = uri.UserInfo ?? string.Empty;
          int colon = m_userInfo.IndexOf(':');
          m_userName = colon < 0 ? m_userInfo : m_userInfo.Substring(0, colon);
          m_valid = true;
        }
      }
      else
      {
        string rest;
        m_hasScheme = StripScheme(text, AddressSchemes(a_kind), out rest);
        int at = rest.IndexOf('@');
        if (at > 0 && at == rest.LastIndexOf('@'))
        {
          string user = rest.Substring(0, at);
          string host = rest.Substring(at + 1);
          int slash = host.IndexOf('/');
          if (slash >= 0)
          {
            host = host.Substring(0, slash);
          }
          if (!user.Any(char.IsWhiteSpace) && host.Length > 0 && Uri.CheckHostName(host) != UriHostNameType.Unknown)
          {
            m_value = rest;
            m_userInfo = user;
            m_userName = user;
            m_host = host;
            m_valid = true;
          }
        }
      }
    }

    public static ATUri FromUserGuid(ATGuid a_userGuid)
    {
      return new ATUri(a_userGuid.ToString(), UriKind.ExternalEntityAgent);
    }

    public UriKind Kind
    {
      get { return m_kind; }
    }

    public string Value
    {
      get { return m_value; }
    }

    public bool IsValid
    {
      get { return m_valid; }
    }

    public bool IsEmpty
    {
      get { return m_value.Length == 0 || (IsUserKind(m_kind) && m_valid && m_userGuid.IsEmptyGuid); }
    }

    public string UserInfo
    {
      get { return m_userInfo; }
    }

    public string UserName
    {
      get { return m_userName; }
    }

    public string Host
    {
      get { return m_host; }
    }

    // The user guid of a user kind; the empty guid for the other kinds.
    public ATGuid ToUserGuid()
    {
      return m_userGuid;
    }

    public static bool IsUriNullOrEmpty(ATUri a_uri)
    {
      return ReferenceEquals(a_uri, null) || a_uri.IsEmpty;
    }

    // Not null, not empty, valid, of one of the kinds (any kind when none is given), and written
    // with its scheme unless a_implicitScheme.
    public static bool IsUriValidAndNotEmpty(ATUri a_uri, bool a_implicitScheme, params UriKind[] a_kinds)
    {
      if (IsUriNullOrEmpty(a_uri) || !a_uri.m_valid)
      {
        return false;
      }
      if (a_kinds != null && a_kinds.Length > 0 && !a_kinds.Contains(a_uri.m_kind))
      {
        return false;
      }
      return a_implicitScheme || a_uri.m_hasScheme;
    }

    public static bool IsUriValidAndNotEmpty(ATUri a_uri, UriKind a_kind, bool a_implicitScheme)
    {
      return IsUriValidAndNotEmpty(a_uri, a_implicitScheme, new[] { a_kind });
    }

    // Tries the kinds in the given order (all kinds when none is given); Item2 is the first valid
    // parse, or null.
    public static Tuple<bool, ATUri> TryParse(string a_text, bool a_implicitScheme, params UriKind[] a_kinds)
    {
      UriKind[] kinds = a_kinds != null && a_kinds.Length > 0 ? a_kinds : (UriKind[])Enum.GetValues(typeof(UriKind));
      foreach (UriKind kind in kinds)
      {
        ATUri uri = new ATUri(a_text, kind);
        if (IsUriValidAndNotEmpty(uri, a_implicitScheme, kind))
        {
          return Tuple.Create(true, uri);
        }
      }
      return Tuple.Create(false, (ATUri)null);
    }

    public static bool TryParse(string a_text, UriKind a_kind, out ATUri a_uri)
    {
      ATUri uri = new ATUri(a_text, a_kind);
      a_uri = IsUriValidAndNotEmpty(uri, true, a_kind) ? uri : null;
      return a_uri != null;
    }

    internal static bool IsUserKind(UriKind a_kind)
    {
      return a_kind == UriKind.User || a_kind == UriKind.ExternalEntityAgent;
    }

    internal static bool IsUrlKind(UriKind a_kind)
    {
      return a_kind >= UriKind.File;
    }

    private static string[] AddressSchemes(UriKind a_kind)
    {
      switch (a_kind)
      {
        case UriKind.Sipxmpp:
        case UriKind.ExternalFederation:
          return new[] { "sip" };
        case UriKind.UserInfo:
          return new[] { "xmpp", "sip", "mailto" };
        default:
          return new[] { "xmpp" };
      }
    }

    private static bool StripScheme(string a_text, string[] a_schemes, out string a_rest)
    {
      foreach (string scheme in a_schemes)
      {
        if (a_text.StartsWith(scheme + ":", StringComparison.OrdinalIgnoreCase))
        {
          a_rest = a_text.Substring(scheme.Length + 1);
          return true;
        }
      }
      a_rest = a_text;
      return false;
    }

    public bool Equals(ATUri other)
    {
      if (ReferenceEquals(other, null))
      {
        return false;
      }
      return m_kind == other.m_kind
        && string.Equals(m_value, other.m_value, IsUrlKind(m_kind) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as ATUri);
    }

    public override int GetHashCode()
    {
      StringComparer comparer = IsUrlKind(m_kind) ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase;
      return ((int)m_kind * 397) ^ comparer.GetHashCode(m_value);
    }

    public static bool operator ==(ATUri a, ATUri b)
    {
      return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
    }

    public static bool operator !=(ATUri a, ATUri b)
    {
      return !(a == b);
    }

    public override string ToString()
    {
      return m_value;
    }
  }
}
