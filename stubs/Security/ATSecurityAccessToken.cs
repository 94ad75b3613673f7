// Stand-in for the host server's access token and client identity: who a call runs as (user,
// groups, privileges, home folder), as the user manager builds them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Security
{
  [Serializable]
  public class ATSecurityAccessToken
  {
    public enum UserTypeEnum
    {
      Common,
      User,
      Group,
      Anonym,
      Extern,
      ExternalAdmin,
      ExternalContact,
      LinkedUser,
      WebUser,
      FederationUser,
      ExtFederationUser = FederationUser
    }

    public static readonly ATSecurityAccessToken SystemToken = new ATSecurityAccessToken(
      ATServices.UserXSSystemGuid, null, null, ATGuid.Empty, UserTypeEnum.Common, string.Empty, "System");

    private readonly ATGuid[] m_groups;

    public ATSecurityAccessToken(ATGuid a_userGuid, ATPrivilegeBits a_privileges, ArrayList a_groups, ATGuid a_folderGuid,
      UserTypeEnum a_userType, string a_account, string a_name)
    {
      UserGuid = a_userGuid;
      Privileges = a_privileges == null ? new ATPrivilegeBits() : a_privileges.Clone();
      List<ATGuid> groups = new List<ATGuid>();
      if (a_groups != null)
      {
        foreach (object group in a_groups)
        {
          if (group is ATGuid)
          {
            groups.Add((ATGuid)group);
          }
        }
      }
      m_groups = groups.ToArray();
      FolderGuid = a_folderGuid;
      UserType = a_userType;
      Account = a_account ?? string.Empty;
      Name = a_name ?? string.Empty;
    }

    public ATGuid UserGuid { get; private set; }

    public ATPrivilegeBits Privileges { get; private set; }

    public ATGuid[] Groups
    {
      get { return (ATGuid[])m_groups.Clone(); }
    }

    // the user's root folder (resource container), empty for none
    public ATGuid FolderGuid { get; private set; }

    public UserTypeEnum UserType { get; private set; }

    public string Account { get; private set; }

    public string Name { get; private set; }

    internal bool IsSystem
    {
      get { return ReferenceEquals(this, SystemToken) || UserGuid == ATServices.UserXSSystemGuid; }
    }

    // The principals access control entries are matched against: the user, its groups, its
    // folder and the group of all users.
    internal HashSet<ATGuid> GetPrincipals()
    {
      HashSet<ATGuid> principals = new HashSet<ATGuid>(m_groups);
      if (!UserGuid.IsEmptyGuid)
      {
        principals.Add(UserGuid);
      }
      if (!FolderGuid.IsEmptyGuid)
      {
        principals.Add(FolderGuid);
      }
      principals.Add(ATServices.GroupXSAllGuid);
      return principals;
    }

    public override string ToString()
    {
      return "Token(" + UserGuid + ", " + UserType + ", '" + Name + "')";
    }
  }
}

namespace CALBEREL.Atlas
{
  [Serializable]
  public class ATClientIdentity
  {
    public ATClientIdentity(ATGuid a_userGuid, string a_fullname, string a_locale)
    {
      UserGuid = a_userGuid;
      Fullname = a_fullname ?? string.Empty;
      Locale = a_locale ?? string.Empty;
    }

    public ATGuid UserGuid { get; private set; }

    public string Fullname { get; private set; }

    public string Locale { get; private set; }
  }
}
