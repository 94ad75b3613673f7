/*
 * Tests the administrator functions of UMMain on the host shared by the "Host" collection. One
 * test takes an administrator through create, query, update and delete, and checks the role, count
 * and membership answers at each step. The other test takes the well-known administrators group
 * out of the group map and expects the error to name it. Both tests read and change state that
 * other tests on the same host also see, so counts are compared with the value read at the start.
 */
using System;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Administrators, through the example's start.
  [Collection("Host")]
  public class AdminTests
  {
    private readonly HostFixture m_host;

    public AdminTests(HostFixture host)
    {
      m_host = host;
    }

    /// <summary>
    /// Builds an unsaved administrator from AdminGetNew with a fixed password, using the account
    /// name as the last name too. Two calls with the same account give two administrators with the
    /// same account name.
    /// </summary>
    private static ATAdministrator NewAdmin(UMMain main, string account)
    {
      ATAdministrator admin = main.AdminGetNew();
      admin.FirstName = "Admin";
      admin.LastName = account;
      admin.AccountName = account;
      admin.Password = "Admin-12345";
      return admin;
    }

    [Fact]
    public void AdministratorsAreCreatedQueriedUpdatedAndDeleted()
    {
      UMMain main = m_host.Main;
      ATGuid branch = TestData.Branch(main, "AdminTests").ObjectGuid;
      ATGuid configGroup = TestData.ConfigGroup(main, branch, "AdminTests").ObjectGuid;
      // Other tests on the shared host may already have added administrators, so only the
      // difference of one is checked later.
      int count = main.AdminGetCount();
      ATAdministrator admin = NewAdmin(main, "adm.crud");
      // AdminGetNew hands out the Root role before anything is stored.
      Assert.Equal(ATAdminRoleEnum.Root, admin.AdminRole);

      main.AdminCreateNew(admin);
      Assert.True(main.IsAdmin(admin.ObjectGuid));
      Assert.Equal(ATAdminRoleEnum.Root, main.AdminGetRoles(admin.ObjectGuid));
      Assert.Equal("adm.crud", main.AdminQuery(admin.ObjectGuid).AccountName);
      Assert.Contains(admin.ObjectGuid, main.AdminQueryAll().Select(a => a.ObjectGuid));
      Assert.Equal(count + 1, main.AdminGetCount());
      // A second administrator with an account name already in use is refused with ATException.
      Assert.Throws<ATException>(() => main.AdminCreateNew(NewAdmin(main, "adm.crud")));

      admin.Description = "branch admin";
      admin.ListBranches.Add(branch);
      // The password is emptied before the update; afterwards only the description and the branch
      // list are checked.
      admin.Password = string.Empty;
      main.AdminUpdate(admin);
      ATAdministrator stored = main.AdminQuery(admin.ObjectGuid);
      Assert.Equal("branch admin", stored.Description);
      Assert.Equal(new[] { branch }, stored.ListBranches);

      // An ordinary user in a configuration group is not an administrator and gets the role None.
      ATGuid user = TestData.User(main, configGroup, "adm.user", TestData.PasswordLogin).ObjectGuid;
      Assert.False(main.IsAdmin(user));
      Assert.Equal(ATAdminRoleEnum.None, main.AdminGetRoles(user));

      main.AdminDelete(admin.ObjectGuid);
      Assert.False(main.IsAdmin(admin.ObjectGuid));
      Assert.Equal(count, main.AdminGetCount());
    }

    [Fact]
    public void MissingAdminGroupIsNamedInTheError()
    {
      UMMain main = m_host.Main;
      USRGroup admins = main.Cfg.CollectGroup.GetGroupFromMap(ATServices.GroupXSAdminGuid);
      // The group object is kept so that the finally block can put the same one back, and later
      // tests on the shared host find it again.
      main.Cfg.CollectGroup.RemoveGroupFromMap(admins.ObjectGuid, admins.DN);
      try
      {
        ATUserExceptionGroupNotFound missing = Assert.Throws<ATUserExceptionGroupNotFound>(() => main.AdminQueryAll());
        // The message carries the group's display name from the resources, not its GUID.
        Assert.Contains(ResX.Ids_WellknownGroupXSAdminDisplName, missing.Message);
      }
      finally
      {
        main.Cfg.CollectGroup.AddGroupToMap(admins);
      }
    }
  }
}
