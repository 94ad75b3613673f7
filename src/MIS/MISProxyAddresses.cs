/*
 * Decides what an AD user's proxyAddresses list should become so that it holds a SIP entry for the
 * user's email. Transform and CreateSipEntry are the public entry points; both catch exceptions,
 * log them, and fall back to NoChange or null. transformProxyAddrs uses splitProxyAddrs to sort
 * existing values into SIP entries that match the email, other SIP entries, and non-SIP values. It
 * then rebuilds the list without the other SIP entries and adds a new SIP entry when none matched.
 * Comparisons use trimmed, lower-cased copies, while the values written back keep their original
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;


namespace CALBEREL.Atlas.User.MIS {
   public class MISProxyAddresses {
      /// <summary>
      /// Lower-case prefix used for matching, since contents are lower-cased before comparison.
      /// </summary>
      public const string KeySip = "sip:";
      /// <summary>
      /// Upper-case prefix used when a new entry is created.
      /// </summary>
      public const string KeySipCreateEntry = "SIP:";

      /// <summary>
      /// transformedAddrs is set only when the result is not NoChange, so callers see null both for
      /// no change and on error.
      /// </summary>
      public static MISProxyAddressesTransformResult Transform(string a_email, List<string> proxyAddresses, out List<string> transformedAddrs) {
         transformedAddrs = null;
         MISProxyAddressesTransformResult ret = MISProxyAddressesTransformResult.NoChange;
         if (a_email == null) { return ret; }

         try {
            List<string> _trans;
            ret = transformProxyAddrs(a_email, proxyAddresses, out _trans);
            if (ret != MISProxyAddressesTransformResult.NoChange) {
               transformedAddrs = _trans;
            }
         }
         catch (Exception x) {
            logex("Transform()", x);
            ret = MISProxyAddressesTransformResult.NoChange;
         }
         return ret;
      }

      /// <summary>
      /// Returns null for a null or blank email, or if building the entry throws.
      /// </summary>
      public static string CreateSipEntry(string a_Email) {
         string ret =  null;
         try {
            ret = createSipEmail(a_Email);
         }
         catch (Exception x) {
            logex("CreateSipEntry()", x);
            ret = null;
         }
         return ret;
      }

      private static MISProxyAddressesTransformResult transformProxyAddrs(string a_email, List<string> proxyAddresses, out List<string> transformedAddresses) {
         transformedAddresses = null;
         MISProxyAddressesTransformResult ret = MISProxyAddressesTransformResult.NoChange;
         
         if (a_email == null) {
            return ret;
         }

         string newSipEMail;

         List<string> addrs = new List<string>();
         if (proxyAddresses == null || proxyAddresses.Count < 1) {
            newSipEMail = createSipEmail(a_email);
            if (newSipEMail == null) {
               return ret;
            }
            addrs.Add(newSipEMail);
            transformedAddresses = addrs;
            return MISProxyAddressesTransformResult.SetSipMail;
         }

         bool bParse;
         List<string> others = null;
         List<string> sips = null;
         List<string> sipemail = null;
                     
         // splitProxyAddrs fails only for null or empty lists, and those are handled above.
         bParse = splitProxyAddrs(a_email, proxyAddresses, out others, out sips, out sipemail);
         if (bParse == false) {
            return ret;
         }
         bool addSipEmail = false;
         bool setAddrs = false;
         // Non-SIP values come first, then matching SIP values. Non-matching SIP values are left
         // out of the rebuilt list.
         add(addrs, others);
         add(addrs, sipemail);

         // Any SIP entry that points elsewhere forces a write even when a matching entry exists,
         // so that the rebuilt list without it is stored.
         if (sips != null && sips.Count > 0) {
            //different sipaddr?
            addSipEmail = true;
         }
         // With no matching SIP entry, a new one is appended. If the email is blank, nothing is
         // returned for writing.
         if (sipemail == null || sipemail.Count < 1) {
            //sipmail not provided?!
            newSipEMail = createSipEmail(a_email);
            if (newSipEMail == null) {
               return ret;
            }
            addrs.Add(newSipEMail);
            transformedAddresses = addrs;
            setAddrs = true;
         }

         // When neither flag is set, the list already holds only non-SIP values and matching SIP
         // values, so NoChange is returned.
         if (setAddrs == true || addSipEmail == true) {
            ret = MISProxyAddressesTransformResult.SetAddrs;
            transformedAddresses = addrs;
         }

         return ret;
      }

      /// <summary>
      /// Null or blank values are skipped and land in none of the lists. Each output list stays
      /// null until its first item. Returns true for any non-empty input.
      /// </summary>
      private static bool splitProxyAddrs(string a_email, List<string> proxyAddresses, 
         out List<string> proxyOthers, out List<string> proxySips, out List<string> proxySipEmail ) 
      {
         
         bool r = false;
         proxyOthers = null;
         proxySips = null;
         proxySipEmail = null;
         if (proxyAddresses == null) {
            return false;
         }

         if (proxyAddresses.Count < 1) {
            return false;
         }
         
         string normEmail = null;
         // normEmail is null for a blank email, and containsSipEmail then classes every SIP value
         // as SipOther.
         normalizeEmail(a_email, out normEmail);
         string sn_content;
         ParseSipResult sipres;
         foreach(string val in proxyAddresses) {
            if (val == null) { continue; }
            r = normalizeProxyAddr(val, out sn_content);
            if (r == false) { continue; }
            
            sipres = containsSipEmail(normEmail, sn_content);
            
            if (ParseSipResult.SipEmail == sipres) {
               if (proxySipEmail == null) {
                  proxySipEmail = new List<string>();
               }
               proxySipEmail.Add(val);
            }
            else if (ParseSipResult.SipOther == sipres) {
               if (proxySips == null) {
                  proxySips = new List<string>();
               }
               proxySips.Add(val);
            }
            else {
               if (proxyOthers == null) {
                  proxyOthers = new List<string>();
               }
                              proxyOthers.Add(val);
            }
         }
         return true;
      }

      private static string createSipEmail(string a_email) {
         if (a_email == null) {
            return null;
         }
         string resultNorm = null;

         string result = a_email;
         normalizeEmail(a_email, out resultNorm);
         if (resultNorm == null) {
            return null;
         }
         if (resultNorm.StartsWith(KeySip)) {
            return result;
         }
         result = KeySipCreateEntry + a_email;
         return result;
      }

      /// <summary>
      /// Trims and lower-cases both arguments, and fails when either one is null or blank.
      /// </summary>
      private static bool normalizeArguments(string a_email, string a_content, out string normEmail, out string normContent) {
         normEmail = null;
         normContent = null;
         
         if (a_content == null) {
            return false;
         }
         
         if (a_email == null) {
            return false;
         }

         string em_trim = a_email.Trim();
         if (em_trim == null) { return false; }
         if (em_trim.Length < 1) { return false; }

         string ct_trim = a_content.Trim();
         if (ct_trim == null) { return false; }
         if (ct_trim.Length < 1) { return false; }

         normEmail = em_trim.ToLower();
         normContent = ct_trim.ToLower();

         return true;
      }

      /// <summary>
      /// Trims and lower-cases a single value. A null or whitespace-only value returns false and
      /// leaves normContent null.
      /// </summary>
      private static bool normalizeProxyAddr(string a_content, out string normContent) {
         normContent = null;

         if (a_content == null) {
            return false;
         }

         string ct_trim = a_content.Trim();
         if (ct_trim == null) { return false; }
         if (ct_trim.Length < 1) { return false; }

         normContent = ct_trim.ToLower();

         return true;
      }

      /// <summary>
      /// Applies the same trimming and lower-casing to the email.
      /// </summary>
      private static bool normalizeEmail(string a_email, out string normEmail) {
         normEmail = null;
         if (a_email == null) {
            return false;
         }

         string em_trim = a_email.Trim();
         if (em_trim == null) { return false; }
         if (em_trim.Length < 1) { return false; }

         normEmail = em_trim.ToLower();
         return true;
      }

      private static ParseSipResult containsSipEmail(string a_normEmail, string a_normContent) {
         ParseSipResult ret = ParseSipResult.None;
         
         int i = a_normContent.IndexOf(KeySip);
         if (i > -1) {
            if (a_normEmail == null) {
               //no email is not sip
               return ParseSipResult.SipOther;
            }
            string emailSip;
            if (a_normEmail.StartsWith(KeySip)) {
               emailSip = a_normEmail;
            }
            else {
               emailSip = KeySip + a_normEmail;
            }

            //проверить, содержит ли sip его email-адрес?
            i = a_normContent.IndexOf(emailSip);
            if (i > -1) {
               return ParseSipResult.SipEmail;
            }
            else {
               return ParseSipResult.SipOther;
            }
         }
         return ret;
      }

      /// <summary>
      /// Appends the non-empty values from toadd. A null toadd is a no-op that still returns true;
      /// only a null target returns false.
      /// </summary>
      private static bool add(List<string> target, List<string> toadd) {
         if (target == null) {
            return false;
         }
         if (toadd == null) {
            return true;
         }
         foreach (string val in toadd) {
            if (val == null) { continue; }
            if (val.Length < 1) { continue; }
            target.Add(val);
         }

         return true;
      }
      
      #region log
      protected static string getLogClass() { return "MISProxyAddresses"; }
      protected static void logi(string a_func, string a_msg) {
         string loc = string.Format("{0}.{1}", getLogClass(), a_func);
         UserLogServices.LOG_INFO(loc, "ids_EmptyResource", a_msg);
      }

      protected static void logd(string a_func, string a_msg) {
         string loc = string.Format("{0}.{1}", getLogClass(), a_func);
         UserLogServices.LOG_DEBUG(loc, "ids_EmptyResource", a_msg);
      }

      protected static void logw(string a_func, string a_msg) {
         string loc = string.Format("{0}.{1}", getLogClass(), a_func);
         UserLogServices.LOG_WARNING(loc, "ids_EmptyResource", a_msg);
      }

      protected static void loge(string a_func, string a_msg) {
         string loc = string.Format("{0}.{1}", getLogClass(), a_func);
         UserLogServices.LOG_ERROR(loc, "ids_EmptyResource", a_msg);
      }

      /// <summary>
      /// Logs the exception message at error level, and the full exception with the current stack
      /// at debug level.
      /// </summary>
      protected static void logex(string a_func, Exception x) {
         string loc = string.Format("{0}.{1}", getLogClass(), a_func);
         string logmsg = string.Format("Exception:\r\n{0}\r\nStackTrace:\r\n{1}", x, new StackTrace());
            UserLogServices.LOG_ERROR(loc, "ids_EmptyResource", x.Message);
            UserLogServices.LOG_DEBUG(loc, "ids_EmptyResource", logmsg);

      }
      #endregion
   }
}
