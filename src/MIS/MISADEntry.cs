/*
 * Represents one Active Directory object (a domain, group or user) as an IMISEntry. It carries the
 * distinguished name as Key, plus name, display name, SID, GUID, account data, mail and proxy
 * addresses. ADSearchBase.fill populates a default-constructed instance from directory properties
 * and then sets ObjectType. The constructors build entries directly from a SID, DN and name and
 * fix ACEType to user or group. The constructors set only ACEType, so IsUser stays false until
 * ObjectType is assigned.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml.Serialization;

namespace CALBEREL.Atlas.User.MIS
{
  /// <summary>
  /// Collaboration for teams (ActiveDirectory)
  /// </summary>
  [Serializable]
  public class MISADEntry : IMISEntry
  {
    //
    // AD object types which are set into member m_objectType
    //
    public const int ADObjectOther = 0;   //36.0 default
    /// <summary>
    /// Values for ObjectType. ADObjectOther (0) is also the field default, so an entry counts as
    /// other until a type is assigned.
    /// </summary>
    public const int ADObjectDomain = 1;  //36.2
    public const int ADObjectGroup = 2;   //36.3
    public const int ADObjectUser = 3;    //36.4

    #region private members
    string m_displayName;
    string m_name;
    string m_dn;
    string m_guid;
    string m_sid;
    string m_mail;
    int m_objectType;
    int m_accountType;
    string m_accountName;
    ArrayList m_proxyAddresses;
    MISEntrySearch m_search;
    /// <summary>
    /// Starts as WindowsUnknown and is changed only by the constructors and the ACEType setter. The
    /// setter cannot set it back to WindowsUnknown.
    /// </summary>
    MISACEType m_aceType = MISACEType.WindowsUnknown;
    ADNamingContext m_namingContext;
    #endregion
    /// <summary>
    /// DefaultCTor
    /// </summary>
    public MISADEntry() : base() { }

    /// <summary>
    /// internally used CTor
    /// </summary>
    /// <param name="a_sid"></param>
    /// <param name="a_dn"></param>
    /// <param name="a_name"></param>
    /// <param name="a_displayName"></param>
    /// <param name="a_isUser"></param>
    public MISADEntry(string a_sid, string a_dn, string a_name, string a_displayName, bool a_isUser)
    {
      m_sid = a_sid;
      m_dn = a_dn;
      m_displayName = a_displayName;
      m_name = a_name;
      // With a_isUser false the entry becomes a group ACE; ObjectType is left at ADObjectOther
      // either way.
      if (a_isUser)
      {
        m_aceType = MISACEType.WindowsUser;
      }
      else
      {
        m_aceType = MISACEType.WindowsGroup;
      }
    }

    /// <summary>
    /// internally used CTor
    /// </summary>
    /// <param name="a_sid"></param>
    /// <param name="a_dn"></param>
    /// <param name="a_name"></param>
    /// <param name="a_isUser"></param>
    public MISADEntry(string a_sid, string a_dn, string a_name, bool a_isUser)
      : this(a_sid, a_dn, a_name, a_name, a_isUser)
    {
    }

    /// <summary>
    /// internally used CTor
    /// </summary>
    /// <param name="a_sid"></param>
    /// <param name="a_dn"></param>
    /// <param name="a_name"></param>
    public MISADEntry(string a_sid, string a_dn, string a_name)
      : this(a_sid, a_dn, a_name, a_name, true)
    {
    }

    #region IMISEntry Members

    public MISEntryType EntryType
    {
      get { return MISEntryType.AD; }
    }

    /// <summary>
    /// 
    /// </summary>
    public string DisplayName
    {
      get { return m_displayName; }
      set { m_displayName = value; }
    }
    /// <summary>
    /// 
    /// </summary>
    public string Name
    {
      get { return m_name; }
      set { m_name = value; }
    }

    /// <summary>
    /// 
    /// </summary>
    public string Key
    {
      get { return m_dn; }
      set { m_dn = value; }
    }
    /// <summary>
    /// 
    /// </summary>
    public MISACEType ACEType
    {
      get { return m_aceType; }
      set
      {
        // Values other than WindowsGroup or WindowsUser are ignored silently, and the previous ACE
        // type is kept.
        if (MISACEType.WindowsGroup == value
            || MISACEType.WindowsUser == value)
        {
          m_aceType = value;
        }
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public bool IsUser()
    {
      // Returns true for ADObjectGroup as well as ADObjectUser, and false for ADObjectOther,
      // ADObjectDomain or any other value. ACEType is not consulted.
      if (MISADEntry.ADObjectGroup == m_objectType)
      {
        return true;
      }
      if (MISADEntry.ADObjectUser == m_objectType)
      {
        return true;
      }
      return false;
    }
    #endregion

    /// <summary>
    /// 
    /// </summary>
    public MISEntrySearch Search
    {
      get { return m_search; }
      set { m_search = value; }
    }
    /// <summary>
    /// 
    /// </summary>
    public string Guid
    {
      get { return m_guid; }
      set { m_guid = value; }
    }
    /// <summary>
    /// 
    /// </summary>
    public string Sid
    {
      get { return m_sid; }
      set { m_sid = value; }
    }

    /// <summary>
    /// ADObjectOther, ADObjectDomain, ADObjectGroup, ADObjectUser
    /// </summary>
    public int ObjectType
    {
      get { return m_objectType; }
      set
      {
        // Negative values are ignored and the previous type stays. Non-negative values outside the
        // four constants are stored as given.
        if (value < 0)
        {
          return;
        }
        m_objectType = value;
      }
    }

    /// <summary>
    /// depreciated
    /// </summary>
    public int AccountType
    {
      get { return m_accountType; }
      set { m_accountType = value; }
    }

    /// <summary>
    /// samAccountName
    /// </summary>
    public string AccountName
    {
      get { return m_accountName; }
      set { m_accountName = value; }
    }
    /// <summary>
    /// mail
    /// </summary>
    public string Mail
    {
      get { return m_mail; }
      set { m_mail = value; }
    }
    /// <summary>
    /// proxyAddresses
    /// </summary>
    public ArrayList ProxyAddresses
    {
      // The getter and setter pass the same ArrayList reference, so a caller that changes the list
      // changes this entry.
      get { return m_proxyAddresses; }
      set { m_proxyAddresses = value; }
    }

    /// <summary>
    /// ADNamingContext
    /// </summary>
    public ADNamingContext NamingContext
    {
      get { return m_namingContext; }
      set { m_namingContext = value; }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="sb"></param>
    public void Print(StringBuilder sb)
    {
      // Appends a multi-line dump of account name, name, mail and proxy addresses; a null builder
      // makes the call do nothing.
      if (sb == null) { return; }
      sb.AppendLine();
      sb.Append("AccountNamme: "); sb.AppendLine(print(m_accountName));
      sb.Append("Name: "); sb.AppendLine(print(m_name));
      sb.Append("Email: "); sb.AppendLine(print(m_mail));
      sb.Append("ProxyAddresses: ");
      // A null list and an empty list both print as null. Each string address goes on its own
      // line, and non-string items are skipped.
      if ((m_proxyAddresses == null)
          || (m_proxyAddresses.Count < 1))
      {
        sb.AppendLine("null");
      }
      else
      {
        foreach (Object o in m_proxyAddresses)
        {
          string s = o as string;
          if (s != null)
          {
            sb.AppendLine(print(s));
          }
        }
      }
      sb.AppendLine();
    }

    /// <summary>
    /// helper
    /// </summary>
    /// <param name="a_member"></param>
    /// <returns></returns>
    private string print(string a_member)
    {
      // Substitutes the text null so that missing members still produce a readable line.
      if (a_member == null)
      {
        return "null";
      }
      return a_member;
    }
  }
}
