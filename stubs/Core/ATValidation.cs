// Stand-in for the host server's input validation.
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALBEREL.Atlas
{
  public static class ATValidation
  {
    // local part: no blank, no '@'; domain: labels of letters, digits and '-', with at least one dot.
    private static readonly Regex s_email = new Regex(
      @"^[^@\s]+@[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?(?:\.[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?)+$",
      RegexOptions.CultureInvariant);

    public static bool IsValidEmail(string a_email)
    {
      return !string.IsNullOrWhiteSpace(a_email) && s_email.IsMatch(a_email.Trim());
    }

    // A valid address ("[xmpp:|sip:]user@host") or URL ("https://host/...") in the sense of ATUri;
    // a_implicitScheme allows an address without its scheme. A bare guid is no URI here.
    public static bool IsValidUri(string a_uri, bool a_implicitScheme)
    {
      if (string.IsNullOrWhiteSpace(a_uri))
      {
        return false;
      }
      ATUri.UriKind[] kinds = ((ATUri.UriKind[])Enum.GetValues(typeof(ATUri.UriKind))).Where(k => !ATUri.IsUserKind(k)).ToArray();
      return ATUri.TryParse(a_uri, a_implicitScheme, kinds).Item1;
    }
  }
}
