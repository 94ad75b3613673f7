/*
 * Tests branches through UMMain: the well-known branches, and creating a branch with its security
 * groups, containers and default configuration group. It also covers refusal of a duplicate name,
 * the branch tree, duplication, deletion, and how a branch update passes a removed function on to
 * the branch's configuration groups. The container manager is fetched from the loader services so
 * that the test can check containers directly, not only through UMMain.
 */
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Branches (tenants), through the example's start.
  [Collection("Host")]
  public class BranchTests
  {
    private readonly HostFixture m_host;

    public BranchTests(HostFixture host)
    {
      m_host = host;
    }

    [Fact]
    public void BranchesAreCreatedQueriedDuplicatedAndDeleted()
    {
      UMMain main = m_host.Main;
      var containers = (IATContainerManager)ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameContainerManager);

      // The start made the well-known branches (the federation branch only while federation is activated).
      main.BranchCreateWellKnown();
      // The well-known branches count as branches, yet BranchQueryAll with all three flags false
      // leaves the web meeting branch out.
      Assert.True(main.BranchIsBranch(ATServices.WebMeetingBranchGuid));
      Assert.True(main.BranchIsBranch(ATServices.CallCenterBranchGuid));
      Assert.DoesNotContain(main.BranchQueryAll(false, false, false), b => b.ObjectGuid == ATServices.WebMeetingBranchGuid);

      ATBranch a = TestData.Branch(main, "branch.A");
      ATConfigGroup cg = TestData.ConfigGroup(main, a.ObjectGuid, "branch.A.cg");
      ATConfigGroup def = main.ConfigGroupQueryDefault(a.ObjectGuid);
      // A new branch's function list begins with the workstation manager's branch functions, in
      // the same order.
      Assert.Equal(ATWorkstationManager.GetBranchFunctions(), a.Functions.Take(ATWorkstationManager.GetBranchFunctions().Count));
      Assert.True(main.GroupExists(a.GuidSecGroupUsers));
      Assert.True(main.GroupExists(a.GuidSecGroupAdmins));
      Assert.True(main.GroupExists(def.GuidSecGroupUsers));
      Assert.True(containers.ContainerExists(a.GuidTemplateContainer, null));
      // The default configuration group is found again through the GUID of its workstation
      // template.
      Assert.Equal(def.ObjectGuid, main.ConfigGroupQueryByTemplate(def.GuidWorkstation).ObjectGuid);
      // The coworker role holder of the default group has the coworker role in that group's
      // resource container.
      Assert.Equal(ATServices.RoleCoworker, RoleManager.Instance.GetRoleOfRoleHolder(def.GuidResContainer, def.GuidRoleHolderCoworkerOwnBranch));

      // A second branch with the same name is refused and leaves the first one whole.
      var exc = Assert.Throws<ATException>(() => main.BranchCreateNew(main.BranchGetNew("branch.A", "")));
      // The refusal comes from the container layer: ATException wraps
      // ATContainerExceptionContainerExists.
      Assert.IsType<ATContainerExceptionContainerExists>(exc.InnerException);
      Assert.Single(main.BranchQueryAll(false, false), b => b.Name == "branch.A");
      Assert.True(main.GroupExists(a.GuidSecGroupUsers));

      Assert.True(main.BranchIsBranch(a.ObjectGuid));
      // A configuration group's GUID is not taken for a branch.
      Assert.False(main.BranchIsBranch(cg.ObjectGuid));
      // A root administrator with an empty GUID is made only to ask BranchGetTree, which pairs
      // each branch with its configuration groups. Only "branch.A.cg" appears for branch A,
      // without the default group.
      var root = new ATAdministrator(ATGuid.EmptyGuid()) { AdminRole = ATAdminRoleEnum.Root };
      var tree = main.BranchGetTree(root).Single(t => t.Item1.ObjectGuid == a.ObjectGuid);
      Assert.Equal(new[] { "branch.A.cg" }, tree.Item2.Select(g => g.Name));
      main.QueryAll(out var branches, out var groups);
      Assert.Contains(branches, b => b.ObjectGuid == a.ObjectGuid);
      Assert.Contains(groups, g => g.ObjectGuid == cg.ObjectGuid);

      ATGuid bGuid = main.BranchDuplicate(a.ObjectGuid, "branch.B", "copy");
      ATBranch b2 = main.BranchQuery(bGuid, true);
      Assert.Equal("branch.B", b2.Name);
      // The duplicate gets copies of both configuration groups, default first, each with a new
      // security group.
      Assert.Equal(new[] { def.Name, "branch.A.cg" }, main.ConfigGroupQueryAll(bGuid, false, false).Select(g => g.Name));
      Assert.NotEqual(def.GuidSecGroupUsers, main.ConfigGroupQueryDefault(bGuid).GuidSecGroupUsers);
      // Duplicating onto an existing name throws the container exception itself, unlike
      // BranchCreateNew, which wraps it.
      Assert.Throws<ATContainerExceptionContainerExists>(() => main.BranchDuplicate(a.ObjectGuid, "branch.B", ""));

      main.BranchDelete(bGuid);
      Assert.False(main.BranchIsBranch(bGuid));
      Assert.False(main.GroupExists(b2.GuidSecGroupUsers));
      Assert.True(main.BranchIsBranch(a.ObjectGuid));
      // Deleting branch A also removes its configuration group's container and security group.
      main.BranchDelete(a.ObjectGuid);
      Assert.Null(containers.ContainerGet(cg.ObjectGuid));
      Assert.False(main.GroupExists(cg.GuidSecGroupUsers));
    }

    [Fact]
    public void BranchUpdateRemovesFunctionsFromItsConfigGroupsAndAddsThemBack()
    {
      UMMain main = m_host.Main;
      ATBranch branch = TestData.Branch(main, "branch.update");
      ATConfigGroup cg = TestData.ConfigGroup(main, branch.ObjectGuid, "branch.update.cg");

      // Removing a function from the branch and updating also takes it out of the default group
      // and out of the other configuration group. The rename carries over into the name of the
      // branch's admin group.
      branch.Functions.Remove("Fax");
      branch.Name = "branch.update.renamed";
      main.BranchUpdate(branch);
      Assert.DoesNotContain("Fax", main.BranchQuery(branch.ObjectGuid).Functions);
      Assert.DoesNotContain("Fax", main.ConfigGroupQueryDefault(branch.ObjectGuid).Functions);
      Assert.DoesNotContain("Fax", main.ConfigGroupQuery(cg.ObjectGuid).Functions);
      Assert.StartsWith("branch.update.renamed", main.GroupGet(branch.GuidSecGroupAdmins).Name);

      // The branch is read back, so the second update starts from the stored function list.
      branch = main.BranchQuery(branch.ObjectGuid);
      branch.Functions.Add("Fax");
      main.BranchUpdate(branch);
      Assert.Contains("Fax", main.BranchQuery(branch.ObjectGuid).Functions);
      // The branch is deleted so that it does not stay on the shared host.
      main.BranchDelete(branch.ObjectGuid);
    }
  }
}
