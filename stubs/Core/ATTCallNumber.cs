// Stand-in for the host server's phone number. GetCnoHash gives a key under which the variants
// of one number meet:
// - only the digits count (blanks, '-', '/', '(', ')' ... are dropped), a leading '+' or "00"
//   marks an international number;
// - an international number of the home country loses its country code, then one '0' that may
//   follow it ("+49 (0)711 ..."); a national number loses its leading trunk '0';
// - what remains is the national number; a number of another country keeps "+" and its country
//   code.
// So "+49 711 123", "0049 711 123", "+49 (0)711-123" and "0711 123" all give "711123" for the
// home country code 49. The argument of GetCnoHash is the home country code (digits, as string or
// number); null takes the setting "CountryCode" (default 49).
using System;
using System.Globalization;
using System.Linq;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas
{
  public class ATTCallNumber
  {
    public const string CountryCodeKey = "CountryCode";
    private readonly string m_number;

    public ATTCallNumber(string a_number)
    {
      m_number = a_number ?? string.Empty;
    }

    public string GetCnoHash(object a_homeCountryCode)
    {
      string home = a_homeCountryCode == null
        ? (ATConfigFile.GetValue(CountryCodeKey) ?? "49")
        : Convert.ToString(a_homeCountryCode, CultureInfo.InvariantCulture);
      home = new string((home ?? string.Empty).Where(char.IsDigit).ToArray());

      string text = m_number.Trim();
      bool international = text.StartsWith("+", StringComparison.Ordinal);
      string digits = new string(text.Where(c => c >= '0' && c <= '9').ToArray());
      if (!international && digits.StartsWith("00", StringComparison.Ordinal))
      {
        international = true;
        digits = digits.Substring(2);
      }
      if (digits.Length == 0)
      {
        return string.Empty;
      }
      if (international)
      {
        if (home.Length == 0 || !digits.StartsWith(home, StringComparison.Ordinal))
        {
          return "+" + digits;
        }
        digits = digits.Substring(home.Length);
      }
      if (digits.StartsWith("0", StringComparison.Ordinal))
      {
        digits = digits.Substring(1);
      }
      return digits;
    }

    public override string ToString()
    {
      return m_number;
    }
  }
}
