/*
 * Exercises config groups of a branch through the shared user manager. The tests cover creation
 * with name checks, queries by branch, template and path pattern, template-change events, renaming
 * and deletion, and the default relationship roles a group gives to external, other-branch and
 * own-branch users. Each test builds its own branches with TestData and deletes them at its end,
 * because all test classes share one host. Template-change events arrive on another thread, so
 * they are collected under a lock by ListenTemplateChanged and polled with StartTests.WaitFor
 * before the assertions run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Config groups, their templates and their default relationships.
  [Collection("Host")]
  public class ConfigGroupTests
  {
    private readonly HostFixture m_host;

    public ConfigGroupTests(HostFixture host)
    {
      m_host = host;
    }

    // Collects the OnTemplateChanged events of one branch (they are raised on another thread);
    // the receivers need the user manager as the sender.
    private static List<ATOnTemplateChangedEventArgs> ListenTemplateChanged(UMMain main, ATGuid branch)
    {
      var events = new List<ATOnTemplateChangedEventArgs>();
      // Events from other branches, or from any sender other than main, are dropped so that
      // activity from other tests' branches does not reach this list.
      main.OnTemplateChanged += (s, e) => { if (e.Branch == branch && s == main) lock (events) events.Add(e); };
      return events;
    }

    [Fact]
    public void ConfigGroupsAreCreatedFoundChangedAndDeleted()
    {
      UMMain main = m_host.Main;
      ATBranch a = TestData.Branch(main, "cgtest.path.A");
      ATBranch b = TestData.Branch(main, "cgtest.path.B");
      ATConfigGroup def = main.ConfigGroupQueryDefault(a.ObjectGuid);
      ATConfigGroup sales = TestData.ConfigGroup(main, a.ObjectGuid, "sales");
      ATConfigGroup support = TestData.ConfigGroup(main, a.ObjectGuid, "support");
      ATConfigGroup salesB = TestData.ConfigGroup(main, b.ObjectGuid, "sales");

      // A second group of the same name in the branch is refused; an empty name too.
      ATConfigGroup again = main.ConfigGroupGetNew(a.ObjectGuid);
      again.Name = "sales";
      // A duplicate name fails with ATException wrapping ATContainerExceptionContainerExists; the
      // count below shows that neither refused create added a group.
      Assert.IsType<ATContainerExceptionContainerExists>(Assert.Throws<ATException>(() => main.ConfigGroupCreateNew(a.ObjectGuid, again)).InnerException);
      Assert.Throws<ATException>(() => main.ConfigGroupCreateNew(a.ObjectGuid, main.ConfigGroupGetNew(a.ObjectGuid)));
      // The three groups are the branch's default group plus sales and support; salesB belongs to
      // branch B.
      Assert.Equal(3, main.ConfigGroupGetCount(new List<ATGuid> { a.ObjectGuid }));

      // A new group takes its functions from the default group.
      Assert.Equal(def.Functions, sales.Functions);
      Assert.Equal(new[] { def.ObjectGuid, sales.ObjectGuid, support.ObjectGuid }, main.ConfigGroupQueryAll(a.ObjectGuid, true, true).Select(g => g.ObjectGuid));
      // The groups that inherit Fax from the default group are listed without the default group
      // itself.
      Assert.Equal(new[] { sales.ObjectGuid, support.ObjectGuid }, main.ConfigGroupQueryAllInherited(def, "Fax").Select(g => g.ObjectGuid));
      // A path is the branch name, then ' > ' and the group name; for the default group it is the
      // branch name alone.
      Assert.Equal("cgtest.path.A > sales", main.ConfigGroupGetPath(sales.ObjectGuid));
      Assert.Equal("cgtest.path.A", main.ConfigGroupGetPath(def.ObjectGuid));
      Assert.Equal("cgtest.path.A", main.ConfigGroupGetBranchName(support.ObjectGuid));
      ATGuid language = main.ConfigGroupGetTemplate(sales.ObjectGuid, "Language");
      Assert.Equal(sales.ObjectGuid, main.ConfigGroupQueryByTemplate(language).ObjectGuid);

      Assert.Equal(new[] { sales.ObjectGuid }, main.ConfigGroupGetFromPath("cgtest.path.A/sales"));
      Assert.Equal(new[] { def.ObjectGuid }, main.ConfigGroupGetFromPath("cgtest.path.A"));
      Assert.Equal(new[] { sales.ObjectGuid, support.ObjectGuid }, main.ConfigGroupGetFromPath("cgtest.path.A/s*"));
      Assert.Equal(3, main.ConfigGroupGetFromPath("cgtest.path.A/*").Count);
      Assert.Equal(new[] { sales.ObjectGuid, salesB.ObjectGuid }, main.ConfigGroupGetFromPath("cgtest.path.*/sales"));
      Assert.Equal(new[] { def.ObjectGuid, main.ConfigGroupQueryDefault(b.ObjectGuid).ObjectGuid }, main.ConfigGroupGetFromPath("cgtest.path.*/"));
      Assert.Empty(main.ConfigGroupGetFromPath("cgtest.path.A/nothing"));

      // A template change of the default group reaches the groups that inherit the function.
      var events = ListenTemplateChanged(main, a.ObjectGuid);
      // Announcing a change to the default group's language template is expected to produce one
      // event that lists the default group and both groups inheriting from it.
      main.ConfigGroupTemplateChanged(def.GuidLanguage, "Language", new List<Tuple<string, string, string>>());
      Assert.True(StartTests.WaitFor(() => { lock (events) return events.Any(e => e.Template == def.GuidLanguage); }));
      // Single also proves that the change was announced only once for the branch.
      lock (events) Assert.Equal(new[] { def.ObjectGuid, sales.ObjectGuid, support.ObjectGuid }, events.Single().ConfigGroups);

      main.ConfigGroupUpdateNameAndDescription(support.ObjectGuid, "support2", "2nd level");
      Assert.Equal("2nd level", main.ConfigGroupQuery(support.ObjectGuid).Description);
      main.ConfigGroupRename(support.ObjectGuid, "helpdesk");
      Assert.Equal("helpdesk", main.ConfigGroupQuery(support.ObjectGuid).Name);
      // Renaming also renames the config group's security users group, whose name contains the
      // config group name.
      Assert.Contains("helpdesk", main.GroupGet(support.GuidSecGroupUsers).Name);
      // Renaming to the name of a sibling group is refused.
      Assert.Throws<ATException>(() => main.ConfigGroupRename(support.ObjectGuid, "sales"));

      main.ConfigGroupDelete(support.ObjectGuid);
      Assert.Throws<ATException>(() => main.ConfigGroupQuery(support.ObjectGuid));
      // Deleting the config group removes its security users group too, which leaves two groups in
      // the branch.
      Assert.False(main.GroupExists(support.GuidSecGroupUsers));
      Assert.Equal(2, main.ConfigGroupGetCount(new List<ATGuid> { a.ObjectGuid }));
      main.BranchDelete(a.ObjectGuid);
      main.BranchDelete(b.ObjectGuid);
    }

    [Fact]
    public void ConfigGroupUpdateOfTheDefaultGroupNamesTheTemplateOfAFunctionItKeeps()
    {
      UMMain main = m_host.Main;
      ATBranch branch = TestData.Branch(main, "cgtest.update");
      ATConfigGroup noFax = TestData.ConfigGroup(main, branch.ObjectGuid, "nofax");
      // The function is removed from the local copy only; it takes effect through
      // ConfigGroupUpdate, which is passed an empty template guid and no category or changes.
      noFax.Functions.Remove("Fax");
      main.ConfigGroupUpdate(noFax, ATGuid.EmptyGuid(), null, null);
      Assert.DoesNotContain("Fax", main.ConfigGroupQuery(noFax.ObjectGuid).Functions);

      // The default group keeps Fax: the event names its fax template, whatever its groups do.
      ATConfigGroup def = main.ConfigGroupQueryDefault(branch.ObjectGuid);
      var events = ListenTemplateChanged(main, branch.ObjectGuid);
      // Updating the default group with its fax template and the category Fax raises one event for
      // that template, even though nofax no longer has the function.
      main.ConfigGroupUpdate(def, def.GuidFax, "Fax", new List<Tuple<string, string, string>>());
      Assert.True(StartTests.WaitFor(() => { lock (events) return events.Count > 0; }));
      lock (events) Assert.Equal(def.GuidFax, events.Single().Template);
      main.BranchDelete(branch.ObjectGuid);
    }

    [Fact]
    public void DefaultRelationshipsOfAConfigGroupAreSet()
    {
      UMMain main = m_host.Main;
      ATBranch branch = TestData.Branch(main, "cgtest.relationships");
      ATConfigGroup cg = TestData.ConfigGroup(main, branch.ObjectGuid, "cgtest.relationships.cg");
      RoleManager roles = RoleManager.Instance;

      // Each setter assigns a role to one of the group's role holders in its resource container,
      // read back through RoleManager: external persons, coworkers of other branches and coworkers
      // of the own branch.
      main.RelationshipSetDefaultForExternal(cg.ObjectGuid, ATUserRelationshipType.BlockedPerson);
      main.RelationshipSetDefaultForOtherBranches(cg.ObjectGuid, ATUserRelationshipType.TeamMember);
      main.RelationshipSetDefaultForOwnBranch(cg.ObjectGuid, ATUserRelationshipType.Assistant);
      Assert.Equal(ATServices.RoleBlockedPerson, roles.GetRoleOfRoleHolder(cg.GuidResContainer, cg.GuidRoleHolderExternalPerson));
      Assert.Equal(ATServices.RoleTeamMember, roles.GetRoleOfRoleHolder(cg.GuidResContainer, cg.GuidRoleHolderCoworker));
      Assert.Equal(ATServices.RoleAssistant, roles.GetRoleOfRoleHolder(cg.GuidResContainer, cg.GuidRoleHolderCoworkerOwnBranch));

      // External users may not be made friends; the holder keeps its role.
      Assert.Throws<ArgumentOutOfRangeException>(() => main.RelationshipSetDefaultForExternal(cg.ObjectGuid, ATUserRelationshipType.Friend));
      Assert.Equal(ATServices.RoleBlockedPerson, roles.GetRoleOfRoleHolder(cg.GuidResContainer, cg.GuidRoleHolderExternalPerson));
      // A branch guid is passed where a config group guid is expected, so the own-branch setter
      // throws ATException.
      Assert.Throws<ATException>(() => main.RelationshipSetDefaultForOwnBranch(branch.ObjectGuid, ATUserRelationshipType.Coworker));
      main.BranchDelete(branch.ObjectGuid);
    }
  }
}
