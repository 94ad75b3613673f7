// Stand-in for the host server's team data objects: the roles and member lists of a team and the
// member changes a team update produced.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas
{
  // A team: one member group (symmetric) or two member groups with a role each.
  [Serializable]
  public class ATTeamRoleInfo
  {
    private List<ATGuid> m_membersFirst = new List<ATGuid>();
    private List<ATGuid> m_membersSecond = new List<ATGuid>();

    public ATGuid ObjectGuid { get; set; }
    public bool IsSymmetric { get; set; }
    public ATUserRelationshipType RoleFirst { get; set; }
    public ATUserRelationshipType RoleSecond { get; set; }
    public List<ATGuid> MembersFirst { get => m_membersFirst; set => m_membersFirst = value ?? new List<ATGuid>(); }
    public List<ATGuid> MembersSecond { get => m_membersSecond; set => m_membersSecond = value ?? new List<ATGuid>(); }
  }

  [Serializable]
  public class ATGroupMembers
  {
    public ATGroupMembers(List<ATGuid> users, List<ATGuid> groups)
    {
      Users = users ?? new List<ATGuid>();
      Groups = groups ?? new List<ATGuid>();
    }

    public List<ATGuid> Users { get; }
    public List<ATGuid> Groups { get; }

    public override string ToString()
    {
      return "users " + Users.Count + ", groups " + Groups.Count;
    }
  }

  [Serializable]
  public class ATChangedGroupResult
  {
    public ATChangedGroupResult(ATGroupMembers added, ATGroupMembers removed)
    {
      Added = added ?? new ATGroupMembers(null, null);
      Removed = removed ?? new ATGroupMembers(null, null);
    }

    public ATGroupMembers Added { get; }
    public ATGroupMembers Removed { get; }

    public override string ToString()
    {
      return "added (" + Added + "), removed (" + Removed + ")";
    }
  }
}
