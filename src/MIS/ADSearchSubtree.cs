/*
 * Runs subtree searches of the directory for users, groups and domains through
 * System.DirectoryServices. Public entry points check their inputs and pick a base DN: the current
 * domain, the current naming context or the root naming context from ADSearchBase. They then build
 * an escaped LDAP filter and pass it to one of the findUsers, getUsers or getGroups helpers. Those
 * helpers hand a result-processing lambda to search or searchSid, which open the searcher, run
 * FindAll, invoke the lambda on the results and dispose everything. Results come back either as an
 * ArrayList of MISADEntry values, null on failure, or as a bool after entries are streamed to a
 * caller-supplied handler.
 */
using System;
using System.Collections;
using System.DirectoryServices;
using CALBEREL.Atlas;

namespace CALBEREL.Atlas.User.MIS
{
	public class ADSearchSubtree : ADSearchBase
	{
		/// <summary>
		/// Callback that search and searchSid invoke while the result collection is still
		/// undisposed; every lambda here returns null and reports through captured variables
		/// instead.
		/// </summary>
		private delegate ArrayList handleSearchResult (SearchResultCollection a_results);

		/// <summary>
		/// Both the attribute name and the value are escaped, so wildcards in either match
		/// literally; e.g. the value "ann*" becomes "ann\2a". The search runs under the current
		/// domain's key, not the current naming context that the other finders use.
		/// </summary>
		public static ArrayList FindUsersByAttribute (ADNamingContext a_nc, string a_attr, string a_value)
		{
			if (a_attr == null) {				
				return null;
			}
			if (a_value == null) {
				return null;				
			}
			MISADEntry currentDomain = getCurrentDomain();
			if (currentDomain == null) {				
				return null;
			}
			if (currentDomain.Key == null) {				
				return null;				
			}
			string ldapFilter = string.Format(FindUserByAttrFilter, escapeFilterValue (a_attr), escapeFilterValue (a_value));
			ArrayList al = findUsers(a_nc, currentDomain.Key, ldapFilter);
			return al;
		}

		/// <summary>
		/// List form: returns null when the SID is null, no current naming context exists, or the
		/// search fails; otherwise it returns a possibly empty list of complete user entries.
		/// </summary>
		public static ArrayList FindUserBySid (ADNamingContext a_nc, string a_sid)
		{
			if (a_sid == null) {
				return null;
			}
			string currentNamingContext = getCurrentNamingContext();
			if (currentNamingContext == null) {                							
				return null;
			}
			string ldapFilter = string.Format(SidSearchFilter, escapeFilterValue (a_sid));
			ArrayList al = findUsers(a_nc, currentNamingContext, ldapFilter);
			return al;
		}

		public static ArrayList FindUserByEmail (ADNamingContext a_nc, string a_mail)
		{
			if (a_mail == null) {				
				return null;
			}
			string currentNamingContext = getCurrentNamingContext();
			if (currentNamingContext == null) {                							
				return null;
			}
			// Only the mail value is escaped; PropMail is inserted into the filter's attribute
			// slot as a constant.
			string ldapFilter = string.Format(FindUserByAttrFilter, PropMail, escapeFilterValue (a_mail));
			ArrayList al = findUsers(a_nc, currentNamingContext, ldapFilter);
			return al;
		}		

		/// <summary>
		/// Streaming form on the global catalog: each found entry goes to a_handler.NextEntry. A
		/// null handler is rejected inside findUsers. Returns true when the search and the
		/// callbacks finished without an exception, even if the handler stopped early.
		/// </summary>
		public static bool FindUserBySid (string a_sid, IMISSearchResultHandler a_handler)
		{
			if (a_sid == null) {				
				return false;
			}
			string currentNamingContext = getCurrentNamingContext();
			if (currentNamingContext == null) {                							
				return false;
			}
			string ldapFilter = string.Format(SidSearchFilter, escapeFilterValue (a_sid));
			bool rt = findUsers(ADNamingContext.GC, currentNamingContext, ldapFilter, a_handler);
			return rt;
		}

		public static bool FindUserByEmail (string a_mail, IMISSearchResultHandler a_handler)
		{
			if (a_mail == null) {				
				return false;
			}
			if (a_handler == null) {				
				return false;
			}
			string currentNamingContext = getCurrentNamingContext();
			if (currentNamingContext == null) {                							
				return false;
			}
			string ldapFilter = string.Format(FindUserByAttrFilter, PropMail, escapeFilterValue (a_mail));
			bool rt = findUsers(ADNamingContext.GC, currentNamingContext, ldapFilter, a_handler);
			return rt;
		}

		/// <summary>
		/// Searches from the root naming context rather than the current one and goes through
		/// searchSid, so the handler receives results loaded with the searcher's default property
		/// set.
		/// </summary>
		public static bool FindUserBySid (string a_sid, IMISSearchResultCollectionHandler a_handler, object a_attr)
		{
			if (a_sid == null) {				
				return false;
			}
			string rootNamingContext = getRootNamingContext ();
			if (rootNamingContext == null) {                							
				return false;
			}
			string ldapFilter = string.Format(SidSearchFilter, escapeFilterValue (a_sid));
			bool rt = findUsersBySid(ADNamingContext.GC, rootNamingContext, ldapFilter, a_handler, a_attr);
			return rt;
		}

		/// <summary>
		/// Same collection-handler path as the SID variant, but through search, so only the five
		/// properties listed in findUsers are loaded.
		/// </summary>
		public static bool FindUserByEmail (string a_mail, IMISSearchResultCollectionHandler a_handler, object a_attr)
		{
			if (a_mail == null) {				
				return false;
			}
			if (a_handler == null) {				
				return false;
			}
			string rootNamingContext = getRootNamingContext ();
			if (rootNamingContext == null) {                							
				return false;
			}
			string ldapFilter = string.Format(FindUserByAttrFilter, PropMail, escapeFilterValue (a_mail));
			bool rt = findUsers(ADNamingContext.GC, rootNamingContext, ldapFilter, a_handler, a_attr);
			return rt;
		}

		public static ArrayList EnumerateUsers (ADNamingContext a_nc)
		{						
			// A null prefix makes getUsers use the unfiltered UserFilter.
			return EnumerateUsers (a_nc, null);
		}

		public static ArrayList EnumerateUsers (ADNamingContext a_nc, string a_prefix)
		{			
			string currentNamingContext = getCurrentNamingContext();
			if (currentNamingContext == null) {         								
				return null;
			}
			return getUsers (a_nc, currentNamingContext, a_prefix);
		}

		/// <summary>
		/// A null entry falls back to the current domain, and the entry's own NamingContext and Key
		/// choose where to search. When a Search object is present, its Range bitmask must contain
		/// the MISEntrySearch.User bit or null is returned; e.g. a Range holding only the Group bit
		/// yields null here but works in EnumerateGroups.
		/// </summary>
		public static ArrayList EnumerateUsers (MISADEntry a_entry)
		{						
			MISADEntry currentDomain = a_entry;
			if (currentDomain == null) {                				
				currentDomain = getCurrentDomain();
			}			
			if (currentDomain == null) {				
				return null;
			}
			if (currentDomain.Key == null) {				
				return null;				
			}
			if (currentDomain.Search == null) {
				return getUsers (currentDomain.NamingContext, currentDomain.Key, null);
			}	
			int range = MISEntrySearch.User;
			string prefix = currentDomain.Search.Prefix;
			range = currentDomain.Search.Range;
			if ((range & MISEntrySearch.User) == 0) {				
				return null;
			}
			return getUsers (currentDomain.NamingContext, currentDomain.Key, prefix);
		}

		public static ArrayList EnumerateGroups (ADNamingContext a_nc)
		{						
			return EnumerateGroups (a_nc, null);
		}

		public static ArrayList EnumerateGroups (ADNamingContext a_nc, string a_prefix)
		{										
			string currentNamingContext = getCurrentNamingContext();
			if (currentNamingContext == null) {         								
				return null;
			}
			return getGroups (a_nc, currentNamingContext, a_prefix);
		}

		/// <summary>
		/// Mirror of EnumerateUsers(MISADEntry) for groups, gated by the MISEntrySearch.Group bit
		/// of Search.Range.
		/// </summary>
		public static ArrayList EnumerateGroups (MISADEntry a_entry)
		{			
			MISADEntry currentDomain = a_entry;
			if (currentDomain == null) {                				
				currentDomain = getCurrentDomain();
			}
			if (currentDomain == null) {			
				return null;
			}
			if (currentDomain.Key == null) {				
				return null;				
			}
			if (currentDomain.Search == null) {
				return getGroups (currentDomain.NamingContext, currentDomain.Key, null);
			}	
			int range = MISEntrySearch.Group;
			string prefix = currentDomain.Search.Prefix;
			range = currentDomain.Search.Range;
			if ((range & MISEntrySearch.Group) == 0) {				
				return null;
			}
			return getGroups (currentDomain.NamingContext, currentDomain.Key, prefix);
		}

		/// <summary>
		/// Returns the top-level domains followed by every nested subdomain found recursively, or
		/// null when the domain lookup fails.
		/// </summary>
		public static ArrayList EnumerateDomains ()
		{
			ArrayList DomainList = enumerateDomains ();
			if (DomainList == null) {
				return null;
			}
			if (DomainList.Count < 1) {
				return DomainList;
			}
			// Iterates a snapshot because enumerateSubDomains appends to DomainList, and changing
			// an ArrayList inside its own foreach throws InvalidOperationException.
			foreach (object cur in DomainList.ToArray ()) {
				enumerateSubDomains (DomainList, cur as MISADEntry);
			}						
			return DomainList;
		}

		/// <summary>
		/// Depth-first walk: appends a domain's direct subdomains as a block, then recurses into
		/// each one. E.g. domain A with children B and C, where B has child D, turns [A] into [A,
		/// B, C, D]. An entry without a key, a name or the domain object type ends that branch.
		/// </summary>
		protected static void enumerateSubDomains (ArrayList a_domainList, MISADEntry a_domain)
		{
			if (a_domain == null) {
				return;
			}
			if (a_domain.Key == null) {
				return;
			}
			if (a_domain.Name == null) {
				return;
			}
			if (MISADEntry.ADObjectDomain != a_domain.ObjectType) {
				return;
			}
			ArrayList SubDomainList = enumerateSubDomains (a_domain);
			if (SubDomainList == null) {
				return;
			}
			if (SubDomainList.Count < 1) {
				return;
			}
			addRange (a_domainList, SubDomainList);
			foreach (object cur in SubDomainList) {
				enumerateSubDomains (a_domainList, cur as MISADEntry);	
			}				
		}

		/// <summary>
		/// Returns the key of the current domain entry, or null when there is none.
		/// </summary>
		public static string GetCurrentDomain ()
		{
			MISADEntry currentDomain = getCurrentDomain ();
			if (currentDomain == null) {
				return null;
			}
			return currentDomain.Key;
		}
			
		/// <summary>
		/// Returns 0 on success. It returns -1 when a_dn is null; no search runs and the handler is
		/// not called. It returns ErrorException when the search or the handler throws, and
		/// exception messages are not passed on.
		/// </summary>
		private static int search (ADNamingContext a_namingContext, string a_dn, string a_filter, string[] a_props2Load, handleSearchResult a_handler)
		{
			int rc = -1;
			if (a_dn == null) {
				return rc;
			}						
			// The search path is the prefix that getNamingContext gives for the chosen context,
			// followed directly by the DN.
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			sb.Append (getNamingContext (a_namingContext));
			sb.Append (a_dn);		
			string errorStr = null;						
			SearchResultCollection Results = null;
			DirectoryEntry SearchRoot = null;
			DirectorySearcher DirectorySearch = null;		
			try {
				SearchRoot = new DirectoryEntry (sb.ToString());					
				// The null filter given to the constructor is replaced by a_filter on the next
				// line; a_props2Load limits which attributes are returned.
				DirectorySearch = new DirectorySearcher (SearchRoot, null, a_props2Load);				
				DirectorySearch.Filter = a_filter;									
				Results = DirectorySearch.FindAll ();
				rc = 0;			
			}
			catch (Exception ex) {
				errorStr = ex.Message;
				rc = ErrorException;							
			}
			// The handler runs even if FindAll threw, so it may receive null; an exception while
			// it walks the results is also reported as ErrorException.
			try {
				a_handler.Invoke (Results);
			}
			catch (Exception ex) {
				errorStr = ex.Message;
				rc = ErrorException;							
			}					
			// The results are disposed only after the handler returns, so a handler must finish
			// reading the collection before it returns.
			if (Results != null) {
				Results.Dispose ();
				Results = null;				
			}
			if (SearchRoot != null) {
				SearchRoot.Dispose();
				SearchRoot = null;
			}
			if (DirectorySearch != null) {
				DirectorySearch.Dispose();
				DirectorySearch = null;
			}
			return rc;
		}

		/// <summary>
		/// Same flow and return codes as search, except that a_props2Load is not passed to the
		/// searcher, which then loads its default property set.
		/// </summary>
		private static int searchSid (ADNamingContext a_nc, string a_dn, string a_filter, string[] a_props2Load, handleSearchResult a_handler)
		{
			int rc = -1;
			if (a_dn == null) {
				return rc;
			}						
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			sb.Append (getNamingContext (a_nc));
			sb.Append (a_dn);		
			string errorStr = null;						
			SearchResultCollection Results = null;
			DirectoryEntry SearchRoot = null;
			DirectorySearcher DirectorySearch = null;		
			try {
				SearchRoot = new DirectoryEntry (sb.ToString());					
				DirectorySearch = new DirectorySearcher (SearchRoot);				
				DirectorySearch.Filter = a_filter;									
				Results = DirectorySearch.FindAll ();
				rc = 0;			
			}
			catch (Exception ex) {
				errorStr = ex.Message;
				rc = ErrorException;							
			}
			try {
				a_handler.Invoke (Results);
			}
			catch (Exception ex) {
				errorStr = ex.Message;
				rc = ErrorException;							
			}					
			if (Results != null) {
				Results.Dispose ();
				Results = null;				
			}
			if (SearchRoot != null) {
				SearchRoot.Dispose();
				SearchRoot = null;
			}
			if (DirectorySearch != null) {
				DirectorySearch.Dispose();
				DirectorySearch = null;
			}
			return rc;
		}		

		/// <summary>
		/// Builds MISADEntry users from each hit's DirectoryEntry, leaving out entries that fill
		/// rejects or that lack a key, SID or name. Returns null when the filter is null or search
		/// reports any nonzero code, so a failure is distinguishable from an empty list.
		/// </summary>
		private static ArrayList findUsers (ADNamingContext a_namingContext, string a_dn, string a_filter)
		{
			int rc = 0;			
        	string[] properties = {PropKey, PropName, PropSid, PropMail, PropProxyAddresses};
			ArrayList foundEntries = new ArrayList();						
			string ldapFilter = a_filter;
			if (ldapFilter == null) {				
				return null;
			}
			rc = search (a_namingContext, 
				         a_dn, 
				         ldapFilter, 
				         properties,
			   	(SearchResultCollection Results) => {	   		   
					DirectoryEntry de = null;
					ResultPropertyCollection cEntryAttrs = null;
					MISADEntry cADEntry = null;
					foreach (SearchResult cResults in Results) {
						if (cResults == null) {							
							continue;							
						}
						de = cResults.GetDirectoryEntry();
						if (de == null) {							
							continue;							
						}						
						cEntryAttrs = cResults.Properties;
						cADEntry = new MISADEntry();
						cADEntry.ObjectType = MISADEntry.ADObjectUser;												
						if (!fill (cADEntry, de)) {							
							// Each DirectoryEntry is closed with mclose on the skip path as well
							// as the normal path.
							mclose (ref de);							
							continue;							
						}
						cADEntry.ACEType = MISACEType.WindowsUser;
						addValidUser (cADEntry, foundEntries);									
						mclose (ref de);						
					} // foreach
					return null;
				});
			if (rc != 0) {				
				return null;
			}
			return foundEntries;
		}

		private static bool findUsers (ADNamingContext a_namingContext, string a_dn, string a_filter, IMISSearchResultHandler a_handler)
		{
			int rc = 0;			
        	string[] properties = {PropKey, PropName, PropSid, PropMail, PropProxyAddresses};
			ArrayList foundEntries = new ArrayList();						
			string ldapFilter = a_filter;
			if (ldapFilter == null) {				
				return false;
			}
			if (a_handler == null) {				
				return false;
			}	
			rc = search (a_namingContext, 
				         a_dn, 
				         ldapFilter, 
				         properties,
			   	(SearchResultCollection Results) => {	   		   
					bool result = false;
					DirectoryEntry de = null;
					ResultPropertyCollection cEntryAttrs = null;					
					// cnt is the total hit count and is passed with every entry, so the handler
					// knows how many to expect.
					int cnt=Results.Count;					
					foreach (SearchResult cResults in Results) {
						if (cResults == null) {							
							continue;							
						}
						de = cResults.GetDirectoryEntry();
						if (de == null) {							
							continue;							
						}											
						// The entry is closed right after NextEntry returns, so the handler must
						// not keep it; a false return stops the loop without counting as a
						// failure.
						result = a_handler.NextEntry (cnt, de);			   
						mclose (ref de);						
						if (!result) {                          							
							break;
						}
					} // foreach
					return null;
				});
			if (rc != 0) {				
				return false;
			}
			return true;
		}

		/// <summary>
		/// The handler receives the whole result collection at once. Its return code is captured
		/// through the closure into rc, and success needs both that code and the search code to be
		/// 0.
		/// </summary>
		private static bool findUsers (ADNamingContext a_namingContext, string a_dn, string a_filter, IMISSearchResultCollectionHandler a_handler, object a_attr)
		{
			int rc = 0;			
        	string[] properties = {PropKey, PropName, PropSid, PropMail, PropProxyAddresses};
			ArrayList foundEntries = new ArrayList();						
			string ldapFilter = a_filter;
			if (ldapFilter == null) {				
				return false;
			}
			if (a_handler == null) {				
				return false;
			}	
			int searchRc = search (a_namingContext, 
				         a_dn, 
				         ldapFilter, 
				         properties,
			   	(SearchResultCollection Results) => {	   
					rc = a_handler.HandleSearchResults (a_namingContext, Results, a_attr);
					return null;
				});
			if (searchRc != 0 || rc != 0) {				
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same as the collection variant of findUsers, but routed through searchSid.
		/// </summary>
		private static bool findUsersBySid (ADNamingContext a_namingContext, string a_dn, string a_filter, IMISSearchResultCollectionHandler a_handler, object a_attr)
		{
			int rc = 0;			
        	string[] properties = {PropKey, PropName, PropSid, PropMail, PropProxyAddresses};
			ArrayList foundEntries = new ArrayList();						
			string ldapFilter = a_filter;
			if (ldapFilter == null) {				
				return false;
			}
			if (a_handler == null) {				
				return false;
			}	
			int searchRc = searchSid (a_namingContext, 
				         a_dn, 
				         ldapFilter, 
				         properties,
			   	(SearchResultCollection Results) => {	   
					rc = a_handler.HandleSearchResults (a_namingContext, Results, a_attr);
					return null;
				});
			if (searchRc != 0 || rc != 0) {				
				return false;
			}
			return true;
		}

		/// <summary>
		/// A non-null prefix switches to SubstringUserFilter with the escaped prefix. Only the key,
		/// name and SID attributes are requested, and null is returned when the search fails.
		/// </summary>
		private static ArrayList getUsers (ADNamingContext a_namingContext, string a_dn, string a_prefix)
		{
			int rc = 0;			
        	string[] properties = {PropKey, PropName, PropSid};
			ArrayList foundEntries = new ArrayList();						
			string ldapFilter = UserFilter;
			if (!(a_prefix == null)) {
				ldapFilter = string.Format(SubstringUserFilter, escapeFilterValue (a_prefix));
			}
			rc = search (a_namingContext, 
				         a_dn, 
				         ldapFilter,
				         properties, 
				(SearchResultCollection Results) => {
					DirectoryEntry de = null;
					ResultPropertyCollection cEntryAttrs = null;
					MISADEntry cADEntry = null;
					foreach (SearchResult cResults in Results) {
						if (cResults == null) {							
							continue;							
						}
						de = cResults.GetDirectoryEntry();
						if (de == null) {							
							continue;							
						}						
						cEntryAttrs = cResults.Properties;
						cADEntry = new MISADEntry();
						cADEntry.ObjectType = MISADEntry.ADObjectUser;						
						if (!fill (cADEntry, de)) {							
							mclose (ref de);							
							continue;							
						}
						cADEntry.ACEType = MISACEType.WindowsUser;
						addValidUser (cADEntry, foundEntries);							
						mclose (ref de);						
					} // foreach
					return null;
				});
			if (rc != 0) {				
				return null;
			}
			return foundEntries;
		}

		/// <summary>
		/// Like getUsers, but for groups: no property list is passed, and entries are typed
		/// ADObjectGroup and WindowsGroup. An entry is kept only if fill succeeds and its key, SID
		/// and name are set.
		/// </summary>
		private static ArrayList getGroups (ADNamingContext a_namingContext, string a_dn, string a_prefix)
		{
			int rc = 0;			
        	string[] properties = null;
			ArrayList foundEntries = new ArrayList();						
			string ldapFilter = GroupFilter;
			if (!(a_prefix == null)) {
				ldapFilter = string.Format(SubstringGroupFilter, escapeFilterValue (a_prefix));
			}
			rc = search (a_namingContext, 
				         a_dn, 
				         ldapFilter,
			             properties, 
				(SearchResultCollection Results) => {
					DirectoryEntry de = null;
					ResultPropertyCollection cEntryAttrs = null;
					MISADEntry cADEntry = null;
					foreach (SearchResult cResults in Results) {
						if (cResults == null) {							
							continue;							
						}
						de = cResults.GetDirectoryEntry();
						if (de == null) {							
							continue;							
						}						
						cEntryAttrs = cResults.Properties;
						cADEntry = new MISADEntry();
						cADEntry.ObjectType = MISADEntry.ADObjectGroup;						
						if (!fill (cADEntry, de)) {							
							mclose (ref de);							
							continue;							
						}
						cADEntry.ACEType = MISACEType.WindowsGroup;
						addValidUser (cADEntry, foundEntries);							
						mclose (ref de);						
					} // foreach										
					return null;
				});
			if (rc != 0) {				
				return null;
			}
			return foundEntries;			
		}		

		/// <summary>
		/// Appends the entry only when Key, Sid and Name are all non-null; the bool result tells
		/// whether it was added.
		/// </summary>
		private static bool addValidUser (MISADEntry entry, ArrayList al)
		{
			bool bRet = false;			
           	if (entry.Key == null) {
				return bRet;
			}
            if (entry.Sid == null) {
				return bRet;
			}
            if (entry.Name == null) {
				return bRet;
			}			
			al.Add (entry);
			bRet = true;			
			return bRet;
		}

		/// <summary>
		/// Escapes the LDAP filter special characters backslash, asterisk, parentheses and NUL as a
		/// backslash plus two hex digits, per RFC 4515; e.g. "a(b)*" becomes "a\28b\29\2a". Each
		/// character is handled once, so nothing is escaped twice, and null stays null.
		/// </summary>
		private static string escapeFilterValue (string a_value)
		{
			if (a_value == null) {
				return null;
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			foreach (char c in a_value) {
				switch (c) {
				case '\\':
					sb.Append ("\\5c");
					break;
				case '*':
					sb.Append ("\\2a");
					break;
				case '(':
					sb.Append ("\\28");
					break;
				case ')':
					sb.Append ("\\29");
					break;
				case '\0':
					sb.Append ("\\00");
					break;
				default:
					sb.Append (c);
					break;
				}
			}
			return sb.ToString ();
		}
	}
}
