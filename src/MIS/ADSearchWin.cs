/*
 * Looks up one principal in the current domain through AccountManagement, using the entry's
 * Search.Prefix as the identity. Any principal found is appended to a list as a MISADEntry user.
 * Errors and misses leave the list unchanged.
 */
using System;
using System.Collections;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;

namespace CALBEREL.Atlas.User.MIS
{
	public class ADSearchWin
	{
		/// <summary>
		/// A null list is replaced by a new one, which the ref parameter hands back.
		/// </summary>
		public static void EnumerateUsers (MISADEntry a_entry, ref ArrayList a_al)
		{
			if (a_al == null) {
				a_al = new ArrayList ();
			}
			enumUsers (a_entry, a_al);			
		}

		private static int enumUsers (MISADEntry a_entry, ArrayList al)
		{
			int rc = -1;
			if (a_entry == null) {
				return rc;
			}
			if (al == null) {
				return rc;
			}
			string errorStr = null;			
			MISEntrySearch sp = a_entry.Search;
			if (sp == null) {
				return rc;
			}
			string qbeStr = sp.Prefix;
			if (qbeStr == null) {
				return rc;
			}
			PrincipalContext pc = null;
			Principal usr = null;			
			try {
				pc = new PrincipalContext (ContextType.Domain);
				// FindByIdentity yields at most one principal, so each call adds at most one
				// entry.
				usr = Principal.FindByIdentity (pc, qbeStr);
			}
			catch (Exception ex) {
				errorStr = ex.Message;
				if (usr != null) {
					usr.Dispose ();
					usr = null;
				}
			}
			if (usr == null) {
				if (pc != null) {
					pc.Dispose ();
				}
				return rc;
			}
			addValidUser (usr, al);
			if (usr != null) {
				usr.Dispose ();
				usr = null;
			}
			pc.Dispose ();
			return rc;
		}

		/// <summary>
		/// Principals without a SID are skipped. Name falls back to DisplayName and DisplayName to
		/// Name, so one present value fills both.
		/// </summary>
		private static bool addValidUser (Principal usr, ArrayList al)
		{
			bool bRet = false;			
			MISADEntry de = new MISADEntry ();			
			SecurityIdentifier si = usr.Sid;
			if (si == default(SecurityIdentifier)) {
				return bRet;
			}
			de.Sid = si.ToString ();
			de.Key = usr.DistinguishedName;
			de.Name = usr.Name;
			if (de.Name == null) {
				de.Name = usr.DisplayName;
			}
			de.DisplayName = usr.DisplayName;
			if (de.DisplayName == null) {
				de.DisplayName = de.Name;
			}			
			bRet = addValidUser (de, al);
			return bRet;
		}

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
			// The type fields are set after Add; the list holds the same object, so it sees these
			// values.
			entry.ACEType = MISACEType.WindowsUser;
			entry.ObjectType = MISADEntry.ADObjectUser;
			bRet = true;			
			return bRet;
		}
	}
}
