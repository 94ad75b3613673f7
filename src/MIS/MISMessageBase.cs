/*
 * Shared base for MIS messages that look up a user in Active Directory by SID or email and bring
 * the user's proxyAddresses attribute in line with that email. A subclass builds MISMessageParam
 * values, either from user-manager GUIDs or from MISADEntry objects. It passes each one to
 * findADUser with itself as the result handler and routes the handler's results into
 * handleSearchResultsImplEx. That path opens the single matching entry, switches a global-catalog
 * path to LDAP when needed, and writes the transformed proxyAddresses back. The static
 * getVal/getVals helpers read one or all values of a directory property, while setVal/setVals
 * write and commit them, logging diagnostics when the commit fails.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using CALBEREL.Atlas.User.MIS;

namespace CALBEREL.Atlas.User.MIS
{
  public class MISMessageBase
  {

    /// <summary>
    /// Return codes used here: zero means success and negative values mark failures; ErrorSuccess
    /// and ErrorNone share the value 0, so callers can compare against either.
    /// </summary>
    public const int ErrorSuccess       = 0;

    public const int ErrorNone          = 0;
    public const int ErrorUnknown       = -1;
    public const int ErrorInit          = -2;
    public const int ErrorInvalidArg    = -3;

    public const int ErrorOpenProps     = -201;

    /// <summary>
    /// handleSearchResultsImplEx returns ErrorException when handleSearchResultsImpl throws.
    /// </summary>
    public const int ErrorDisposed      = -10001;
    public const int ErrorException     = -10002;

    /// <summary>
    /// Milliseconds a subclass pauses between users; MISMessageUserCheck sleeps this long before
    /// each user, so 1000 users take at least 200 seconds.
    /// </summary>
    public const int TimeoutGetNextUser = 200;

    /// <summary>
    /// Cached user manager, filled from UMMain.Instance on first use by getAllUsers or getNextUser
    /// and reused afterwards; it stays null if fetching the instance throws or yields null.
    /// </summary>
    protected IATUserManager m_userManager ; 

    /// <summary>
    /// A null or empty Sid selects a search by Email; otherwise the SID is used even when an email
    /// is also set. The param is passed along with the handler, so it comes back as the attribute
    /// object that handleSearchResultsImpl casts to MISMessageParam. Returns false for a null or
    /// invalid param, or when the search throws, in which case the exception is logged.
    /// </summary>
    protected bool findADUser( IMISSearchResultCollectionHandler a_handler
                             , MISMessageParam a_param )
    {
      if (null == a_param) {
        return false;
      }

      if (!a_param.IsValid()) {
        return false;
      }

      try {
        if (string.IsNullOrEmpty(a_param.Sid))
        {
          return ADSearchSubtree.FindUserByEmail(a_param.Email, a_handler, a_param);
        }
        else
        {
          return ADSearchSubtree.FindUserBySid(a_param.Sid, a_handler, a_param);
        }
      } catch (Exception x) {
        logex("findADUser()",x);
        return false;
      }
    }

    /// <summary>
    /// Any exception from handleSearchResultsImpl is logged and turned into ErrorException, so it
    /// does not escape into the search code that calls the handler.
    /// </summary>
    protected int handleSearchResultsImplEx( ADNamingContext      a_nc
                                           , SearchResultCollection a_searchResults
                                           , Object a_attr)
    {
      int result ; 
      try {
        result = handleSearchResultsImpl(a_nc, a_searchResults, a_attr);
      } catch (Exception x) {
        result = ErrorException;
        logex("handleSearchResultsImplEx()", x);
      }
      return result;
    }

    /// <summary>
    /// No results returns ErrorNone without a change. More than one result is logged as a warning
    /// listing each entry's name and mail, also returns ErrorNone, and nothing is written. A
    /// missing param or email returns ErrorUnknown. Failing to open the entry gives ErrorOpenProps
    /// or ErrorException, and a failed write gives ErrorUnknown.
    /// </summary>
    protected int handleSearchResultsImpl( ADNamingContext      a_nc
                                         , SearchResultCollection a_searchResults
                                         , Object a_attr)
    {

      if (null == a_searchResults) {
        return MISMessageBase.ErrorUnknown; 
      }

      int resultCount = a_searchResults.Count;
      if (1 > resultCount) {
        return MISMessageBase.ErrorNone;
      }

      MISMessageParam misParam = a_attr as MISMessageParam ;
      if (null == misParam) {
        return MISMessageBase.ErrorUnknown;
      }

      if (null == misParam.Email) {
        return MISMessageBase.ErrorUnknown;
      }

      if (1 < resultCount) {

        StringBuilder sbMessage = new StringBuilder();
        sbMessage.AppendLine("AD search returned multiple values");
        sbMessage.AppendLine("Unable to set 'ProxyAddresses accordingly");
        sbMessage.AppendLine("The following entries were returned:");

        // Each entry opened only for the log is disposed right after its name and mail are read.
        foreach (SearchResult osr in a_searchResults)
        {
          if (null != osr) {
            System.DirectoryServices.DirectoryEntry docr = osr.GetDirectoryEntry();
            if (null != docr) {
              PropertyCollection pc = docr.Properties;
              if (null != pc) {
                addLog(sbMessage, pc, "name");
                addLog(sbMessage, pc, "mail");
                mclose(ref docr);
              }
            }
          }
        }

        logw("Set ProxyAddresses failed", sbMessage.ToString());
        return MISMessageBase.ErrorNone;
      }

      // Stays ErrorOpenProps unless the entry's property collection is obtained in the try below.
      int errResult = ErrorOpenProps;
      List<string> origList = null ;
      List<string> updatedList = null ; 

      System.DirectoryServices.DirectoryEntry de = null;
      PropertyCollection pcFirst = null;

      try {
        // Only the first result is used; the multi-result case has already returned.
        SearchResult s = a_searchResults[0];
        if (null == s) {
          return MISMessageBase.ErrorNone;
        }

        de = s.GetDirectoryEntry();     
        if (null == de) {
          return MISMessageBase.ErrorNone;
        }

        pcFirst = de.Properties;

        string ldapContextDN = null;
        // A global-catalog hit is reopened through LDAP using its distinguishedName, and the
        // original entry is disposed and replaced. If opening the LDAP entry throws, the
        // global-catalog entry is kept and the error is only logged.
        if (isLdapContextRequired( a_nc, de, out ldapContextDN))
        {
          DirectoryEntry deLdap = null;
          try {
            deLdap = new DirectoryEntry(ldapContextDN);
            if (null != deLdap) { 
              mclose(ref de);
              de = deLdap;
              // Cleared so that the mclose below does not dispose the entry now held in de.
              deLdap = null;
              pcFirst = de.Properties;
            }

          }
          catch (Exception x) {
            logex("handleSearchResultsImpl().isLdapContextChangeRequired()", x);
          }
          mclose(ref deLdap);

        }

        if (null != pcFirst) {
          errResult = ErrorNone;
        }

      } catch (Exception x) {
        logex("handleSearchResultsImpl().OpenDirectoryEntry()", x);
        mclose(ref de);
        errResult = MISMessageBase.ErrorException;
      }

      // Each failure path disposes de before returning, as does each path below once the write is
      // done.
      if (ErrorNone != errResult) {
        mclose(ref de);
        return errResult;

      }

      bool bSetResult ;

      // With no proxyAddresses value yet, a single SIP entry built from the email is written as
      // the whole attribute.
      if (!pcFirst.Contains("proxyAddresses")) {
        string newProxy = MISProxyAddresses.CreateSipEntry(misParam.Email);
        bSetResult = setVal(de, "proxyAddresses", newProxy);
        mclose(ref de);
        if (!bSetResult) {
          return ErrorUnknown;
        }
        return ErrorNone;
      }

      // Existing values are read as strings; Transform returns the new list through updatedList
      // and reports whether anything changed.
      getVals(pcFirst, "proxyAddresses", ref origList);

      MISProxyAddressesTransformResult mpatr
        = MISProxyAddresses.Transform(misParam.Email, origList, out updatedList);

      // if proxyAddresses didn't change, no need to set it.
      if (mpatr == MISProxyAddressesTransformResult.NoChange) { 
        mclose(ref de);
        return ErrorNone;
      }

      bSetResult = setVals(de, "proxyAddresses", updatedList);
      mclose(ref de);
      if (!bSetResult) {
        return ErrorUnknown;
      }
      return ErrorNone;
    }

    protected bool isLdapContextRequired( ADNamingContext ac, DirectoryEntry de, out string ldapDN)
    {
      ldapDN = null;

      if (null == de) {
        return false;
      }

      PropertyCollection pc = de.Properties;

      if (ac != ADNamingContext.GC) {
        return false;
      }

      if (null == pc) {
        return false;
      }

      if (1 > pc.Count ) {
        return false;
      }

      string dn = null;

      getVal<string>(pc, "distinguishedName", ref dn);
      if (null == dn) {
        return false;
      }

      if (dn.StartsWith("LDAP://")) {
        return false;
      }

      StringBuilder sb = new StringBuilder();

      if (dn.StartsWith("GC://")) {
        sb.Append("LDAP://");
        sb.Append(dn.Remove( 0, "GC://".Length ));
        ldapDN = sb.ToString();
        return true;
      }

      sb.Append("LDAP://");
      sb.Append(dn);
      ldapDN = sb.ToString();
      return true;

    }

    /// <summary>
    /// Returns the ArrayList from UMMain.UserGetAllGuids, or null when no user manager can be
    /// obtained or the cached one is not a UMMain.
    /// </summary>
    protected ArrayList getAllUsers()
    {
      if (null == m_userManager) {
        try {
          m_userManager = UMMain.Instance;
        } 
        catch 
        {
          m_userManager = null; 
        }
        if (null == m_userManager) {
          return null;
        }
      }

      UMMain um = m_userManager as UMMain;

      if (null == um) {
        return null;
      }

      ArrayList al = null;
      al = um.UserGetAllGuids();

      return al;
    }

    /// <summary>
    /// Loads one user by GUID as a normal user; a failing lookup is logged as a warning and yields
    /// null, so callers skip that user.
    /// </summary>
    protected ATUserSerial getNextUser(CALBEREL.Atlas.ATGuid a_guid)
    {

      if (null == m_userManager) {
        try {
          m_userManager = UMMain.Instance;
        } 
        catch 
        {
          m_userManager = null; 
        }
        if (null == m_userManager) {
          return null;
        }
      }
      
      try {
        return m_userManager.UserGet(a_guid, ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);
      } catch (Exception x) {
        logw("getNextUser(ATGuid)", x.Message);
        return null;
      }
    }

    /// <summary>
    /// Copies the user's WindowsSid and Email; returns null if the user cannot be loaded or reading
    /// those properties throws. Validity is left to the caller.
    /// </summary>
    protected MISMessageParam getNextMessageParam(ATGuid a_guid)
    {
      ATUserSerial atUser = getNextUser(a_guid);
      if (null == atUser) {
        return null;
      }
      MISMessageParam mmp = new MISMessageParam();
      try {
        mmp.Sid   = atUser.WindowsSid;
        mmp.Email = atUser.Email;
      } catch (Exception x) {
        logex("getNextMessageParam()", x);
        mmp = null;
      }
      return mmp;
    }

    /// <summary>
    /// Only MISADEntry objects with a non-empty Sid produce a param; anything else yields null.
    /// </summary>
    protected MISMessageParam getNextMessageParam(IMISEntry a_entry)
    {
      if (null == a_entry) {
        return null;
      }
      MISADEntry entry = a_entry as MISADEntry;
      if (null == entry) {
        return null;
      }

      if (string.IsNullOrEmpty(entry.Sid)) {
        return null;
      }

      MISMessageParam mmp = new MISMessageParam();
      try {
        mmp.Sid   = entry.Sid;
        mmp.Email = entry.Mail ;
      } catch (Exception x) {
        logex("getNextMessageParam()", x);
        mmp = null;
      }
      return mmp;
    }

    /// <summary>
    /// Disposes the entry and nulls the caller's variable, so a second call on the same variable
    /// does nothing.
    /// </summary>
    protected static void mclose( ref System.DirectoryServices.DirectoryEntry pDirEntry ) { 
      if (null != pDirEntry) {
        pDirEntry.Dispose();
        pDirEntry = null ; 
      }
    }


    /// <summary>
    /// Writes one value and commits it at once; a null value is written as an empty string. Returns
    /// false if assigning or committing throws. A commit failure is logged with the entry's
    /// distinguishedName and its allowedAttributesEffective list, to show whether the attribute is
    /// writable there.
    /// </summary>
    protected bool setVal(System.DirectoryServices.DirectoryEntry dire, string PropName, string val)
    {
      bool bOk = false ;

      string msg = null;
      object val1 = (null == val) ? (System.Object)"" : val ;
      object[] valArr = { val1 };

      try {
        dire.Properties[PropName].Value = valArr;
        bOk = true;
      } catch (Exception x) {
        logex("setDirectoryEntry().InvokeSet()", x);
        bOk = false;
      }

      if (false == bOk) {
        return false;
      }
  
      try {
        dire.CommitChanges();
        bOk = true;
      } catch (Exception semc) {

        string dn = null;
        string allowedEffective = null;

        getDN(dire, out dn);
        if (string.IsNullOrEmpty(dn)) {
          dn = "Unable to determine distinguishedName";
        }
        getAllowedAttributes(dire, out allowedEffective);
        if (null == allowedEffective) {
          allowedEffective = "Unable to determine allowed attributes effective";
        }
        msg = String.Format("Exception caught: ({0}), dn({1}), allowedAttrs({2})", semc.Message, dn, allowedEffective);
        loge("setDirectoryEntry().CommitChanges()", msg);
        bOk = false; 
      }  
      return bOk;
    }

    /// <summary>
    /// Works like setVal for a list: null items are dropped, so ["a", null, "b"] writes two values,
    /// and a null list writes a single empty string.
    /// </summary>
    protected bool setVals(System.DirectoryServices.DirectoryEntry dire, string PropName, List<string> vals)
    {
      bool bOk = false;

      string msg = null;


      object[] valArr;
      if (null == vals) {
        valArr = new object[1] { "" };
      } else {
        List<object> objs = new List<object>();
        foreach (string lsVal in vals)
        {
          if (null != lsVal) {
            objs.Add(lsVal);
          }  
        }
        valArr = objs.ToArray();
      }

      try {
        dire.Properties[PropName].Value = valArr;
        bOk = true;
      } catch (Exception x) {
        logex("setDirectoryEntries().InvokeSet()", x);
        bOk = false;
      }

      if (!bOk) {
        return false;
      }

      try {
        dire.CommitChanges();
        bOk = true;
      } catch (Exception semc) {

        string dn = null;
        string allowedEffective = null;

        getDN(dire, out dn);
        if (string.IsNullOrEmpty(dn)) {
          dn = "Unable to determine distinguishedName";
        }
        getAllowedAttributes(dire, out allowedEffective);
        if (null == allowedEffective) {
          allowedEffective = "Unable to determine allowed attributes effective";
        }
        msg = String.Format("Exception caught: ({0}), dn({1}), allowedAttrs({2})", semc.Message, dn, allowedEffective);
        loge("setDirectoryEntries().CommitChanges()", msg);
        bOk = false; 
      }  
      return bOk;
    }

    /// <summary>
    /// a_dn stays null and false is returned when distinguishedName is missing or reading it
    /// throws.
    /// </summary>
    protected static bool getDN(System.DirectoryServices.DirectoryEntry de, out string a_dn)
    {
      a_dn = null;
      if (null == de) {
        return false;
      }

      bool bOk ; 
      string s = null;
      try {
        bOk = getVal<string>(de.Properties, "distinguishedName", ref s);
        if (bOk) {
          a_dn = s;
        }
      } catch {
        a_dn = null;
        bOk = false; 
      }
      return bOk;
    }

    /// <summary>
    /// Joins the allowed attribute names one per line, skipping empty names; resultVals stays null
    /// when the list could not be read.
    /// </summary>
    protected static bool getAllowedAttributes( System.DirectoryServices.DirectoryEntry de
                                              , out string resultVals)
    {
      resultVals = null;
      bool bOk ; 
      List<string> resultList = null; 
      bOk = getAllowedAttributes(de, out resultList); 
      if (resultList != null)
      {
        StringBuilder sb = new StringBuilder();
        foreach (string s in resultList)
        {
          if (!string.IsNullOrEmpty(s))
          {
            sb.AppendLine(s);
          }
        }
        resultVals = sb.ToString();
      }
      return bOk;
    }

    protected static bool getAllowedAttributes( System.DirectoryServices.DirectoryEntry de
                                              , out List<string> resultVals)
    {
      resultVals = null;
      
      if (null == de) {
        return false;
      }

      bool bOk ; 
      List<string> s = null;

      try {
        // allowedAttributesEffective is a constructed attribute, so it is loaded into the property
        // cache explicitly before it is read; a failed refresh returns false.
        de.RefreshCache(new string[] { "allowedAttributesEffective" });
      } catch { 
        return false;
      }

      try {
        bOk = getVals(de.Properties, "allowedAttributesEffective", ref s);
        if (bOk) {
          resultVals = s;
        }
      } catch {
        resultVals = null;
        bOk = false;
      }
      return bOk;
    }

    /// <summary>
    /// Returns the first value stored under key, cast to RESULT. Fails with the default value for a
    /// null dictionary or key, a missing key, an empty value collection, a collection that is
    /// neither IDictionary nor IList, or a value that does not cast.
    /// </summary>
    protected static bool getVal<RESULT>( IDictionary props
                                        , string key
                                        , ref RESULT val)
    {
      val = default(RESULT);

      if (null == props) {
        return false;
      }

      if (null == key) {
        return false;
      }

      bool bOk = false ;

        
      if (!props.Contains(key)) {
        return false;
      }

      System.Collections.ICollection vs = (System.Collections.ICollection)props[key];
      if (null == vs) {
        return false;
      }

      if ( 1 > vs.Count) {
        return false;
      }

      try {

        System.Collections.IDictionary dictVal = vs as System.Collections.IDictionary;
        if (null != dictVal) {
          val = (RESULT)dictVal[0];
          return true; 
        }  

        System.Collections.IList IListVal = vs as System.Collections.IList;
        if (null != IListVal) {
          val = (RESULT)IListVal[0];
          return true; 
        }  

      } catch {
        val = default(RESULT);
        bOk = false;
      }  

      return bOk;
    }
    /// <summary>
    /// Works like getVal, but converts every non-null value with ToString; a missing key or an
    /// empty collection leaves resultVals null and returns false.
    /// </summary>
    protected static bool getVals( IDictionary props
                                 , string key
                                 , ref List<string> resultVals)
    {
      resultVals = null;

      if (null == props) {
        return false;
      }

      if (null == key) {
        return false;
      }

      bool bOk = false ;

        
      if (!props.Contains(key)) {
        return false;
      }

      System.Collections.ICollection vs = (System.Collections.ICollection)props[key];

      if (null == vs) {
        return false;
      }

      if ( 1 > vs.Count) {
        return false;
      }

      try {

        System.Collections.IDictionary dictVal = vs as System.Collections.IDictionary;
        if (null != dictVal) {
          resultVals = new List<string>();
          foreach (object sVal in dictVal) {
            if (null != sVal) {
              resultVals.Add(sVal.ToString());
            }
          }
          return true; 
        }  

        System.Collections.IList IListVal = vs as System.Collections.IList;
        if (null != IListVal) {
          resultVals = new List<string>();
          foreach (object sVal in IListVal) {
            if (null != sVal) {
              resultVals.Add(sVal.ToString());
            }
          }
          return true; 
        }  

      } catch {
        resultVals = null;
        bOk = false;
      }  

      return bOk;
    }

    /// <summary>
    /// Modifies a_source in place. On a duplicate key the entry already in a_source wins, and null
    /// or empty keys are skipped. When either side is null or empty, the other dictionary object
    /// itself is returned, so the result can be the same instance as a_add.
    /// </summary>
    protected Dictionary<string, MISMessageParam> add(
      Dictionary<string, MISMessageParam> a_source,
      Dictionary<string, MISMessageParam> a_add)
    {
      if (null == a_add) {
        return a_source;
      }

      if (0 == a_add.Count) {
        return a_source;
      }

      if (null == a_source) {
        return a_add;
      }

      if (0 == a_source.Count) {
        return a_add;
      }

      string key ;  

      foreach (KeyValuePair<string, MISMessageParam> pair in a_add) {
        key = pair.Key ; 
        if (string.IsNullOrEmpty(key)) { continue;}
        if (a_source.ContainsKey(key)) { continue;}
        a_source.Add( key, pair.Value); 
      }
      return a_source;
    }

    /// <summary>
    /// Appends a line of the form name: value, writing the word null when the property has no
    /// value.
    /// </summary>
    protected static void addLog(StringBuilder sb, IDictionary props, string PropName)
    {
      string s = null;
      getVal<string>(props, PropName, ref s);
      string disp = (null == s) ? "null" : s;
      sb.Append(PropName);
      sb.Append(": ");
      sb.AppendLine(disp);
    }

    /// <summary>
    /// Subclasses override this so that log sources read as ClassName.method.
    /// </summary>
    protected virtual string getLogClass() { return ("MISMessageBase"); }
    protected void logi(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_INFO(srcFunc, "ids_EmptyResource", a_msg);    
    }

    protected void logd(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_DEBUG(srcFunc, "ids_EmptyResource", a_msg);
    }

    protected void logw(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_WARNING(srcFunc, "ids_EmptyResource", a_msg);
    }

    protected void loge(string a_func, string a_msg)
    {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      UserLogServices.LOG_ERROR(srcFunc, "ids_EmptyResource", a_msg);
    }

    /// <summary>
    /// Logs the exception message as an error, and the full exception plus the current call stack
    /// at debug level.
    /// </summary>
    protected void logex(string a_func, Exception x) {
      string srcFunc = String.Format("{0}.{1}", getLogClass(), a_func);
      string msg = String.Format("Exception:\r\n{0}\r\nStackTrace:\r\n{1}", x, new System.Diagnostics.StackTrace());
      UserLogServices.LOG_ERROR(srcFunc, "ids_EmptyResource", x.Message);
      UserLogServices.LOG_DEBUG(srcFunc, "ids_EmptyResource", msg);
    }

  }
}
