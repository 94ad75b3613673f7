/*
 * Builds a team in the team role manager with a lead in the first member list and two agents in
 * the second, then updates it and removes it. AddOrUpdate returns a pair of changes, one per
 * member list, each listing the added and removed users, and GetTeamRoleInfo reads the stored team
 * back. A role given as UNKNOWN is read back as AGENT, both on create and on update.
 */
using System.Collections.Generic;
using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Teams of the team role manager, their members and roles.
  [Collection("Host")]
  public class TeamRoleTests
  {
    private readonly HostFixture m_host;

    public TeamRoleTests(HostFixture host)
    {
      m_host = host;
    }

    [Fact]
    public void TeamMembersAndRolesAreKept()
    {
      UMMain main = m_host.Main;
      ATGuid configGroup = TestData.Branch(main, "teamrole.branch").GuidConfigGroupDefault;
      ATGuid lead = TestData.User(main, configGroup, "teamrole.lead").ObjectGuid;
      ATGuid agent1 = TestData.User(main, configGroup, "teamrole.agent1").ObjectGuid;
      ATGuid agent2 = TestData.User(main, configGroup, "teamrole.agent2").ObjectGuid;
      IATTeamRoleManager teams = ATTeamRoleManager.Instance;
      var info = new ATTeamRoleInfo
      {
        ObjectGuid = ATGuid.NewGuid(),
        RoleFirst = ATUserRelationshipType.TeamMember,
        RoleSecond = ATUserRelationshipType.UNKNOWN,
        MembersFirst = new List<ATGuid> { lead },
        MembersSecond = new List<ATGuid> { agent1, agent2 },
      };

      // On create every member counts as added, in the order given.
      var changes = teams.AddOrUpdate(info, "teamrole.one");
      Assert.Equal(new[] { lead }, changes.Item1.Added.Users);
      Assert.Equal(new[] { agent1, agent2 }, changes.Item2.Added.Users);
      ATTeamRoleInfo read = teams.GetTeamRoleInfo(info.ObjectGuid);
      // With different roles on the two sides the team is not symmetric.
      Assert.False(read.IsSymmetric);
      Assert.Equal(ATUserRelationshipType.TeamMember, read.RoleFirst);
      Assert.Equal(ATUserRelationshipType.AGENT, read.RoleSecond);
      Assert.Equal(new[] { lead }, read.MembersFirst);
      Assert.Equal(new[] { agent1, agent2 }, read.MembersSecond);

      // The update sets the first role to UNKNOWN and drops agent1; only agent1 is reported as
      // removed and nothing as added.
      info.RoleFirst = ATUserRelationshipType.UNKNOWN;
      info.MembersSecond = new List<ATGuid> { agent2 };
      changes = teams.AddOrUpdate(info, "teamrole.one");
      Assert.Equal(new[] { agent1 }, changes.Item2.Removed.Users);
      Assert.Empty(changes.Item2.Added.Users);
      read = teams.GetTeamRoleInfo(info.ObjectGuid);
      Assert.Equal(ATUserRelationshipType.AGENT, read.RoleFirst);
      Assert.Equal(new[] { agent2 }, read.MembersSecond);

      teams.RemoveTeam(info.ObjectGuid);
      // A removed team reads back as null.
      Assert.Null(teams.GetTeamRoleInfo(info.ObjectGuid));
    }
  }
}
