/*
 * Offers one-level lookups on ADSearchBase: top-level domains, a domain entry's direct subdomains,
 * and the current domain's key. Subdomains come back null unless the entry has a key, a name and
 * the domain object type.
 */
using System.Collections;
using System.DirectoryServices;

namespace CALBEREL.Atlas.User.MIS
{
	public class ADSearchOnelevel : ADSearchBase
	{
		public static ArrayList EnumerateDomains ()
		{
			return enumerateDomains ();			
		}

		public static ArrayList EnumerateSubDomains (MISADEntry a_domain)
		{
			if (a_domain == null) {
				return null;
			}
			if (a_domain.Key == null) {
				return null;
			}
			if (a_domain.Name == null) {
				return null;
			}
			if (MISADEntry.ADObjectDomain != a_domain.ObjectType) {
				return null;
			}
			return enumerateSubDomains (a_domain);			
		}

		public static string GetCurrentDomain ()
		{
			MISADEntry currentDomain = getCurrentDomain ();
			if (currentDomain == null) {
				return null;
			}
			return currentDomain.Key;
		}
	}
}
