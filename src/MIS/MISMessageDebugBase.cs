/*
 * Provides a dry-run version of the proxyAddresses update for AD users. It takes a directory
 * search result and works out what the SIP entry in proxyAddresses should be. Instead of writing
 * to the directory, it records the intended change in a StringBuilder.
 * handleSearchResultsDebugImplEx wraps handleSearchResultsDebugImpl so that exceptions become
 * ErrorException. The impl opens the single matched entry, reopens it through an LDAP context if
 * needed, and dumps its properties with print. It then either builds a new SIP entry or applies
 * MISProxyAddresses.Transform, and hands the result to setValDebug or setValsDebug, which only
 * record it. getAllUsersDebug supplies the user list that the debug message walks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.DirectoryServices;


namespace CALBEREL.Atlas.User.MIS {
   public class MISMessageDebugBase : MISMessageBase {
      public MISMessageDebugBase() {
      }

      /// <summary>
      /// Any exception from the impl is logged and mapped to ErrorException, so callers get a
      /// status code rather than an exception.
      /// </summary>
      protected int handleSearchResultsDebugImplEx(ADNamingContext a_nc, SearchResultCollection a_searchResults, object a_attr, StringBuilder a_out) {
         int ret = 0;
         try {
            ret = handleSearchResultsDebugImpl(a_nc, a_searchResults, a_attr, a_out);
         }
         catch (Exception x) {
            ret = ErrorException;
            logex("handleSearchResultsImplEx()", x);
         }
         return ret;
      }

      /// <summary>
      /// Returns 0 for no results, for multiple matches, or for a finished update. Returns
      /// ErrorUnknown for null results, a missing param or email, or a failed set. Returns
      /// ErrorOpenProps or ErrorException when the entry cannot be opened.
      /// </summary>
      protected int handleSearchResultsDebugImpl(ADNamingContext a_nc, SearchResultCollection a_searchResults, object a_attr, StringBuilder a_out) {
         if (a_searchResults == null) {
            return ErrorUnknown;
         }

         int count = a_searchResults.Count;

         if (count < 1) {
            return 0;
         }

         // a_attr must be a MISMessageParam that carries an Email, since the new SIP value is
         // built from that address.
         MISMessageParam param = a_attr as MISMessageParam;
         if (param == null) {
            return ErrorUnknown;
         }

         if (param.Email == null) {
            return ErrorUnknown;
         }

         // With more than one match there is no way to tell which entry to update. Each match's
         // name and mail is logged as a warning, and the method reports 0 rather than an error.
         if (count > 1) {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("AD search returned multiple values");
            sb.AppendLine("Unable to set 'ProxyAddresses accordingly");
            sb.AppendLine("The following entries were returned:");
            DirectoryEntry _de = null;
            PropertyCollection propCol = null;
            foreach (SearchResult _sr in a_searchResults) {
               if (_sr == null) { continue; }
               _de = _sr.GetDirectoryEntry();
               if (_de == null) { continue; }
               propCol = _de.Properties;
               if (propCol == null) { continue; }
               addLog(sb, propCol, "name");
               addLog(sb, propCol, "mail");
               mclose(ref _de);
            }

            logw("Set ProxyAddresses failed", sb.ToString());
            return 0;
         }

         // Starts as ErrorOpenProps and becomes 0 only once a property collection has been
         // obtained.
         int ret = ErrorOpenProps;
         List<string> proxyAddresses = null;
         List<string> transformedAddrs = null;
         DirectoryEntry de = null;
         PropertyCollection props = null;
         try {

            SearchResult sr = a_searchResults[0];
            if (sr == null) {
               return 0;
            }

            de = sr.GetDirectoryEntry();
            if (de == null) {
               return 0;
            }
            props = de.Properties;
            string ldapContext = null;
            // When isLdapContextRequired yields another path, the entry is reopened through it.
            // The old entry is closed only after the new one exists. deadd is nulled after the
            // swap so that the mclose below does not close the entry now held in de.
            if (isLdapContextRequired(a_nc, de, out ldapContext)) {
               DirectoryEntry deadd = null;
               try {
                  deadd = new DirectoryEntry(ldapContext);

                  if (deadd != null) {
                     mclose(ref de);
                     de = deadd;
                     deadd = null;
                     props = de.Properties;
                  }                       
               }
               catch (Exception diX) {
                  // If the alternate path cannot be opened, the failure is logged and the original
                  // entry and properties are kept.
                  logex("handleSearchResultsImpl().isLdapContextChangeRequired()", diX);
                  
               }
               mclose(ref deadd);
            }

            if (props != null) {
               ret = 0;
            }
         }
         catch (Exception x) {
            logex("handleSearchResultsImpl().OpenDirectoryEntry()", x);
            mclose(ref de);
            ret = ErrorException;
         }

         // On failure de is closed here. From this point on, each return path closes de itself.
         if (ret != 0) {
            mclose(ref de);
            return ret;
         }

         //debug:
         print(props, a_out);
         

         // With no proxyAddresses attribute at all, a single SIP entry built from the email
         // becomes the whole new value.
         if (props.Contains("proxyAddresses") == false) {
            if (param.Email != null) {
               string createSip = MISProxyAddresses.CreateSipEntry(param.Email);
               bool bSetVal = setValDebug(de, "proxyAddresses", createSip, a_out);
               mclose(ref de);
               if (bSetVal == false) {
                  return ErrorUnknown;
               }
               return 0;
            }
         }

         getVals(props, "proxyAddresses", ref proxyAddresses);
         // Transform returns NoChange when nothing needs writing, and in that case no set is
         // recorded.
         MISProxyAddressesTransformResult transformResult = MISProxyAddresses.Transform(param.Email, proxyAddresses, out transformedAddrs);
         if (transformResult == MISProxyAddressesTransformResult.NoChange) {
            mclose(ref de);
            return 0;
         }

         bool bSetVals = setValsDebug(de, "proxyAddresses", transformedAddrs, a_out);
         mclose(ref de);
         if (bSetVals == false) {
            return ErrorUnknown;
         }
         return 0;
      }

      /// <summary>
      /// Tries to fetch the UMMain singleton once and caches it in m_userManager; a failure leaves
      /// it null. Even when the manager is found, entries stays null, so the list always comes from
      /// ADSearchSubtree.EnumerateUsers against the global catalog.
      /// </summary>
      protected ArrayList getAllUsersDebug() {
         ArrayList entries = null;
         if (m_userManager == null) {
            try {
               m_userManager = UMMain.Instance;
            }
            catch {
               m_userManager = null;
            }
         }
         UMMain mgr = null;
         if ((m_userManager != null)) {
            mgr = m_userManager as UMMain;
            if (mgr != null) {
               entries = null;
            }
         }

         if (entries == null) {
            entries = ADSearchSubtree.EnumerateUsers(ADNamingContext.GC);
         }
         return entries;
      }


      /// <summary>
      /// Records what would be set and committed instead of calling InvokeSet and CommitChanges;
      /// dire itself is not touched. A null value is shown as an empty string. Returns true unless
      /// appending to a_out throws, for example when a_out is null, and that exception is logged.
      /// </summary>
      protected bool setValDebug(DirectoryEntry dire, string PropName, string val, StringBuilder a_out) {
         bool rflag = false;
         object retval = val == null ? "" : val;
         object[] _tmp = new object[] { retval };
         try {
            a_out.Append("setValDebug().DirecoryEntry.InvokeSet(");
            a_out.Append(PropName);
            a_out.AppendLine(")");
            print(_tmp, a_out);
            rflag = true;
         }
         catch (Exception x) {
            logex("setDirectoryEntry().InvokeSet()", x);
            rflag = false;
         }

         if (rflag == false) {
            return false;
         }

         try {
            a_out.Append("setValDebug().DirecoryEntry.CommitChanges(");
            a_out.Append(PropName);
            a_out.AppendLine(")");
            rflag = true;
         }
         catch (Exception x) {
            logex("setDirectoryEntry().CommitChanges()", x);
            rflag = false;
         }
         return rflag;
      }

      protected bool setValsDebug(DirectoryEntry dire, string PropName, List<string> vals, StringBuilder a_out) {
         bool rflag = false;
         object[] _vals;
         if (vals == null) {
            _vals = new object[] { "" };
         }
         else {
            List<object> cvals = new List<object>();
            foreach (string val in vals) {
               if (val == null) { continue; }
               cvals.Add(val);
            }
            _vals = cvals.ToArray();
         }
         try {
            a_out.Append("setValsDebug().DirecoryEntry.InvokeSet(");
            a_out.Append(PropName);
            a_out.AppendLine(")");
            print(_vals, a_out);
            rflag = true;
         }
         catch (Exception x) {
            logex("setDirectoryEntries().InvokeSet()", x);
            rflag = false;
         }

         if (rflag == false) {
            return false;
         }

         try {
            a_out.Append("setValsDebug().DirecoryEntry.CommitChanges(");
            a_out.Append(PropName);
            a_out.AppendLine(")");

            rflag = true;
         }
         catch (Exception x) {
            logex("setDirectoryEntries().CommitChanges()", x);
            rflag = false;
         }
         return rflag;
      }

      /// <summary>
      /// Prints each non-null argument on its own line. A null array, an empty array or a null
      /// builder writes nothing.
      /// </summary>
      protected void print(object[] args, StringBuilder sb) {
         if (args == null) {
            return;
         }
         if (args.Length < 1) {
            return;
         }
         if (sb == null) {
            return;
         }


         foreach (object ob in args) {
            if (ob == null) { continue; }
            string s = ob.ToString();
            if (s == null) {
               sb.AppendLine("null");
            }
            else {
               sb.AppendLine(s);
            }
         }
      }

      /// <summary>
      /// Walks the collection expecting PropertyValueCollection items and skips anything else. Each
      /// property is printed by name through the keyed overload.
      /// </summary>
      protected static bool print(IDictionary props, StringBuilder sb) {
         if (props == null) {
            return false;
         }
         if (sb == null) {
            return false;
         }
         string key;
         PropertyValueCollection pvc;
         foreach (object ob in props) {
            pvc = ob as PropertyValueCollection;
            if (pvc == null) { continue; }
            key = pvc.PropertyName;
            if (key == null) { continue; }
            print(props, key, sb);
         }

         return true;
      }

      /// <summary>
      /// Writes a "PropKey:" header followed by one line per non-null value. Returns false when the
      /// key is missing, its value is null or empty, the value is neither a dictionary nor a list,
      /// or enumeration throws.
      /// </summary>
      protected static bool print(IDictionary props, string key, StringBuilder sb) {
         if (props == null) {
            return false;
         }
         if (key == null) {
            return false;
         }
         bool ret = false;
         if (props.Contains(key) == false) {
            return false;
         }

         sb.AppendLine();
         sb.Append("PropKey: ");
         sb.AppendLine(key);

         ICollection col = (ICollection)props[key];

         if (col == null) {
            return false;
         }

         if (col.Count < 1) {
            return false;
         }

         try {
            IDictionary idict = col as IDictionary;
            if (idict != null) {
               foreach (object ob in idict) {
                  if (ob == null) { continue; }
                  sb.AppendLine(ob.ToString());
               }
               return true;
            }

            IList ilist = col as IList;
            if (ilist != null) {
               foreach (object ob in ilist) {
                  if (ob == null) { continue; }
                  sb.AppendLine(ob.ToString());
               }
               return true;

            }
         }
         catch {
            ret = false;
         }

         return ret;
      }
   }
}
