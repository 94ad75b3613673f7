// Stand-in for the host server's search filter with wildcards. The search text is split at
// blanks into terms; '*' stands for any characters and '?' for one. Check is true when every
// term is found (case-insensitively, anywhere inside) in at least one of the given texts. An
// empty search text matches everything.
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALBEREL.Atlas
{
  public class ATSearchString
  {
    private readonly Regex[] m_terms;

    public ATSearchString(string a_searchText)
    {
      m_terms = (a_searchText ?? string.Empty)
        .Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
        .Select(t => new Regex(Regex.Escape(t).Replace(@"\*", ".*").Replace(@"\?", "."),
          RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline))
        .ToArray();
    }

    public bool Check(string[] a_texts)
    {
      if (m_terms.Length == 0)
      {
        return true;
      }
      string[] texts = (a_texts ?? new string[0]).Where(t => !string.IsNullOrEmpty(t)).ToArray();
      return m_terms.All(term => texts.Any(t => term.IsMatch(t)));
    }
  }
}
