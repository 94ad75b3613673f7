using System;
using System.Collections;
using System.DirectoryServices;
using System.Security.Principal;
using System.Runtime.InteropServices;

namespace CALBEREL.Atlas.User.MIS
{
  /// <summary>
  /// getADUsers used in MISAD.cs
  /// </summary>
  public class ADSearch : ADDefines
  {

    /// <summary>
    /// search in domains with a LDAP 'Subtree' search
    /// 
    /// Gets all users with login for email account
    /// </summary>
    public class Subtree : ADSearchSubtree
    {
    }

    /// <summary>
    /// search for a domain with a LDAP 'Onelevel' search
    /// 
    /// Gets search results by sid. Necessary, because
    /// not all users may show up in search results using sname, displayName,
    /// or DN filters. Searching by sid always works, and sids are the primary
    /// key used when looking up users.
    /// </summary>
    public class Onelevel : ADSearchOnelevel
    {
    }

    /// <summary>
    /// search for members of a given (context) group with GetMembers() method of IADsGroup
    /// </summary>
    public class Win : ADSearchWin
    {
    }
  }

  /// <summary>
  /// provide helper methods for a search under the AD
  /// </summary>
  public class ADSearchBase : ADDefines
  {
    //
    // SubDomains
    //
    protected static ArrayList enumerateSubDomains(MISADEntry a_entry)
    {
      ArrayList entries = null;
      if (a_entry == null) { return null; }
      if (a_entry.Key == null) { return null; }
      if (a_entry.Name == null) { return null; }
      string x;
      System.DirectoryServices.ActiveDirectory.DirectoryContext ctx;
      System.DirectoryServices.ActiveDirectory.Domain appDomain = null;
      System.DirectoryServices.ActiveDirectory.DomainCollection subs = null;
      try
      {
        ctx = new System.DirectoryServices.ActiveDirectory.DirectoryContext(System.DirectoryServices.ActiveDirectory.DirectoryContextType.Domain, a_entry.Name);
        appDomain = System.DirectoryServices.ActiveDirectory.Domain.GetDomain(ctx);
        subs = appDomain.Children;

        //the set of child domains represented by this instance
        entries = fill(subs);
      }
      catch (Exception ex) { x = ex.Message; }
      free(subs);
      if (appDomain != null)
      {
        appDomain.Dispose();
        appDomain = null;
      }
      return entries;
    }

    protected static ArrayList fill(System.DirectoryServices.ActiveDirectory.DomainCollection subs)
    {
      if (subs == null) { return null; }
      ArrayList result = new ArrayList();
      foreach (Object o in subs)
      {
        if (o != null)
        {
          System.DirectoryServices.ActiveDirectory.Domain subDomain =
            o as System.DirectoryServices.ActiveDirectory.Domain;
          if (subDomain != null)
          {
            DirectoryEntry de = subDomain.GetDirectoryEntry();
            if (de != null)
            {
              MISADEntry entry = new MISADEntry();
              if (fill(entry, de))
              {
                entry.ObjectType = MISADEntry.ADObjectDomain;
                result.Add(entry);
              }
              mclose(ref de);
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// dispose all IDisposable objects in the passed in collection
    /// of AppDomains rom the AD
    /// </summary>
    /// <param name="subs"></param>
    protected static void free(System.DirectoryServices.ActiveDirectory.DomainCollection subs)
    {
      if (subs == null) { return; }
      foreach (Object o in subs)
      {
        if (o != null)
        {
          System.DirectoryServices.ActiveDirectory.Domain subDomain =
            o as System.DirectoryServices.ActiveDirectory.Domain;
          if (subDomain != null)
          {
            try { subDomain.Dispose(); }
            catch { }
          }
        }
      }
    }

    // get AD domains starting with the upper forest,
    // or the current domain
    protected static ArrayList enumerateDomains()
    {
      ArrayList result = null;
      result = enumerateForrest();
      if (result == null)
      {
        result = enumerateCurrentDomain();
      }
      return result;
    }

    // get AD clone for the key of next higher object in AD tree
    // .. uses static LDAP binding
    protected static string getRootNamingContext()
    {
      string x;
      DirectoryEntry rootDSE = null;
      PropertyCollection props;
      string sContext = null;
      try
      {
        // peek at Active Directory RootDSE with GC port 
        rootDSE = new DirectoryEntry("GC://RootDSE");
        props = rootDSE.Properties;
        if (props.Contains(ADDefines.PropRootNamingContext))
        {
          sContext = props[ADDefines.PropRootNamingContext].Value.ToString();
        }
      }
      catch (Exception ex) { x = ex.Message; sContext = null; }
      try
      {
        // free
        if (rootDSE != null)
        {
          rootDSE.Dispose();
          rootDSE = null;
        }
      }
      catch { }
      return sContext;
    }

    // get the AD clone for the key of the resident domain of the caller
    // .. uses dynamic LDAP binding, .. MSDN:
    // "Be aware that GetCurrentDomain requires client-side domain membership and/or
    // DNS registration for instance information. GetCurrentDomain will throw an
    // exception if the computer by which GetCurrentDomain is called is not a
    // member of an AD DS domain or running on a domain controller."
    //
    protected static string getCurrentNamingContext()
    {
      string x;
      System.DirectoryServices.ActiveDirectory.Domain ad = null;
      DirectoryEntry rootDSE = null;
      PropertyCollection props;
      string result = null;
      try
      {
        ad = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain();
        if (ad == null)
        {
          return null;
        }
        rootDSE = ad.GetDirectoryEntry();
        if (rootDSE == null)
        {
          if (ad != null) { ad.Dispose(); ad = null; }
          return null;
        }
        props = rootDSE.Properties;
        if (props != null)
        {
          getVal<string>(props, ADDefines.PropKey, out result);
        }
      }
      catch (Exception ex) { x = ex.Message; result = null; }
      try
      {
        if (rootDSE != null)
        {
          rootDSE.Dispose();
          rootDSE = null;
        }
        if (ad != null)
        {
          ad.Dispose();
          ad = null;
        }
      }
      catch { }
      return result;
    }

    // get AD current domain entry struct
    // .. uses dynamic LDAP binding, .. MSDN:
    // "Be aware that GetCurrentDomain requires client-side domain membership and/or
    // DNS registration for instance information. GetCurrentDomain will throw an
    // exception if the computer by which GetCurrentDomain is called is not a
    // member of an AD DS domain or running on a domain controller."
    //
    protected static MISADEntry getCurrentDomain()
    {
      string x;
      System.DirectoryServices.ActiveDirectory.Domain ad = null;
      DirectoryEntry rootDSE = null;
      MISADEntry result = null;
      try
      {
        ad = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain();
        if (ad == null)
        {
          return null;
        }
        rootDSE = ad.GetDirectoryEntry();
        if (rootDSE == null)
        {
          ad.Dispose();
          return null;
        }
        result = new MISADEntry();
        if (fill(result, rootDSE))
        {
          result.ObjectType = MISADEntry.ADObjectDomain;
        }
      }
      catch (Exception ex) { x = ex.Message; result = null; }
      finally
      {
        if (rootDSE != null) { rootDSE.Dispose(); }
        if (ad != null) { ad.Dispose(); }
      }
      return result;
    }

    // get AD domains starting with the upper forest,
    // or the current domain
    protected static ArrayList enumerateCurrentDomain()
    {
      MISADEntry current = null;
      current = getCurrentDomain();
      if (current == null)
      {
        return null;
      }
      ArrayList result = new ArrayList();
      result.Add(current);
      return result;
    }

    // get AD domains starting with the upper forest,
    // or the current domain
    protected static ArrayList enumerateForrest()
    {
      string x;
      ArrayList result = new ArrayList();
      System.DirectoryServices.ActiveDirectory.Forest ad = null;
      System.DirectoryServices.ActiveDirectory.DomainCollection upper = null;
      try
      {
        ad =
             System.DirectoryServices.ActiveDirectory.Forest.GetCurrentForest();
        if (ad == null)
        {
          return null;
        }
        DirectoryEntry de;
        MISADEntry entry;
        upper = ad.Domains;
        if (upper == null)
        {
          return null;
        }
        foreach (System.DirectoryServices.ActiveDirectory.Domain dom in upper)
        {
          de = dom.GetDirectoryEntry();
          if (de != null)
          {
            entry = new MISADEntry();
            if (fill(entry, de))
            {
              entry.ObjectType = MISADEntry.ADObjectDomain;
              result.Add(entry);
            }
            de.Dispose();
            de = null;
          }
        }
      }
      catch (Exception ex) { x = ex.Message; result = null; }
      finally
      {
        free(upper);
        if (ad != null) { ad.Dispose(); }
      }
      return result;
    }

    // fill DIR properties
    protected static bool fill(MISADEntry a_entry, DirectoryEntry a_de)
    {
      bool result = false;
      if (a_de == null) { return result; }
      PropertyCollection props = a_de.Properties;
      result = fill(a_entry, props);
      return result;
    }

    // fill DirectorySearcher result
    protected static bool fill(MISADEntry a_entry, SearchResult a_de)
    {
      bool result = false;
      if (a_de == null) { return result; }
      ResultPropertyCollection props = a_de.Properties;
      result = fill(a_entry, props);
      return result;
    }

    // fill property hash
    protected static bool fill(MISADEntry a_entry, IDictionary a_dict)
    {
      bool result = false;
      IDictionary props = a_dict;
      if (props == null) { return result; }
      ArrayList proxyAddresses = null;
      string displayName;
      string val_s = null;
      int val_i = 0;
      byte[] val_ba = null;

      getVal<string>(props, ADDefines.PropKey, out val_s);
      if (val_s == null) { return false; }  //sine qua non
      a_entry.Key = val_s;

      // get Name
      getVal<string>(props, ADDefines.PropName, out val_s);

      // get DisplayName
      getVal<string>(props, ADDefines.PropDisplayName, out displayName);

      if (val_s == null)
      {
        val_s = displayName;
      }
      a_entry.Name = val_s;
      a_entry.DisplayName = displayName;
      if (displayName == null)
      {
        a_entry.DisplayName = val_s;
      }

      // get ObjectSid
      getVal<byte[]>(props, ADDefines.PropSid, out val_ba);
      if (val_ba != null)
      {
        a_entry.Sid = convertSid(val_ba);
      }

      // get ObjectGuid
      getVal<byte[]>(props, ADDefines.PropGuid, out val_ba);
      if (val_ba != null)
      {
        Guid g = new Guid(val_ba);
        a_entry.Guid = g.ToString();
      }

      // get sAMAccountType
      getVal<int>(props, ADDefines.PropAccountType, out val_i);
      a_entry.AccountType = val_i;

      // get sAMAccountName
      getVal<string>(props, ADDefines.PropAccountName, out val_s);
      a_entry.AccountName = val_s;

      // get Mail
      getVal<string>(props, ADDefines.PropMail, out val_s);
      a_entry.Mail = val_s;

      // get ProxyAddresses
      getVals(props, ADDefines.PropProxyAddresses, out proxyAddresses);
      a_entry.ProxyAddresses = proxyAddresses;

      result = true;
      return result;
    }

    protected static bool getVal<RESULT>(IDictionary props, string key, out RESULT val)
    {
      val = default(RESULT);
      if (props == null) { return false; }
      if (key == null) { return false; }
      bool result = false;
      if (!props.Contains(key)) { return false; }
      ICollection c = (ICollection)props[key];
      if (c == null) { return false; }
      if (c.Count < 1) { return false; }
      try
      {
        IDictionary d = c as IDictionary;
        if (d != null)
        {
          val = (RESULT)d[0];
          return true;
        }
        IList l = c as IList;
        if (l != null)
        {
          val = (RESULT)l[0];
          return true;
        }
      }
      catch
      {
        val = default(RESULT);
        result = false;
      }
      return result;
    }

    protected static bool getVals(IDictionary props, string key, out ArrayList resultVals)
    {
      resultVals = null;
      if (props == null) { return false; }
      if (key == null) { return false; }
      bool result = false;
      if (!props.Contains(key)) { return false; }
      ICollection c = (ICollection)props[key];
      if (c == null) { return false; }
      if (c.Count < 1) { return false; }
      try
      {
        IDictionary d = c as IDictionary;
        if (d != null)
        {
          resultVals = new ArrayList();
          foreach (Object o in d)
          {
            if (o != null)
            {
              resultVals.Add(o);
            }
          }
          return true;
        }
        IList l = c as IList;
        if (l != null)
        {
          resultVals = new ArrayList();
          foreach (Object o in l)
          {
            if (o != null)
            {
              resultVals.Add(o);
            }
          }
          return true;
        }
      }
      catch
      {
        resultVals = null;
        result = false;
      }
      return result;
    }

    // covert AD Sid to string
    protected static string convertSid(byte[] btSid)
    {
      SecurityIdentifier sid;
      string result = null;
      try
      {
        sid = new SecurityIdentifier(btSid, 0);
        result = sid.ToString();
      }
      catch
      {
        result = null;
      }
      return result;
    }

    // get the AD key for the given team
    protected static MISADEntry getEntry(IMISEntry a_entry)
    {
      MISADEntry result = null;
      if (a_entry != null)
      {
        result = a_entry as MISADEntry;
        if (result == null)
        {
          return null;
        }
      }
      if (result == null)
      {
        result = getCurrentDomain();
        if (result == null)
        {
          return null;
        }
      }
      return result;
    }

    protected static void addRange(ArrayList a_target, ArrayList a_source)
    {
      if (a_target == null) { return; }
      if (a_source == null) { return; }
      foreach (Object o in a_source)
      {
        if (o != null)
        {
          a_target.Add(o);
        }
      }
    }

    /// <summary>
    /// easy to use close of a DirectoryEntry D;
    /// </summary>
    /// <param name="pDirEntry"></param>
    protected static void mclose(ref DirectoryEntry pDirEntry)
    {
      if (pDirEntry != null)
      {
        pDirEntry.Dispose();
        pDirEntry = null;
      }
    }

    protected static string getNamingContext(ADNamingContext a_nc)
    {
      string result;
      switch (a_nc)
      {
        case ADNamingContext.LDAP: result = ContextLDAP; break;
        case ADNamingContext.GC: result = ContextGC; break;
        default: result = ContextLDAP; break;
      }
      return result;
    }
  }
}
