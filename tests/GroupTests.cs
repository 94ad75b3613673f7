/*
 * Tests security groups of the user manager: creating, reading, saving and deleting them, nested
 * membership and its effect on a user's access token and privileges, and access rights granted
 * through ACEs on a user's public container. Helpers build a group with given privilege bits
 * inside a config group and fetch a user's access token through the WCF token call, so the
 * asserted privileges are the ones a client session would receive. Each test makes its own config
 * group and users with TestData under distinct names, because all test classes share one user
 * manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Rights and access checks, security groups and membership, through the example's start.
  [Collection("Host")]
  public class GroupTests
  {
    private readonly HostFixture m_host;

    public GroupTests(HostFixture host)
    {
      m_host = host;
    }

    // A telephony line as the server stores it: a secured object that is public or not.
    [ATDirectoryClass("calberelAtlasVirtualLine")]
    private sealed class VirtualLine : ATDirectoryClassConfig
    {
      /// <summary>
      /// Stored under the named directory attribute when the line is inserted; its initial value is
      /// true.
      /// </summary>
      [ATDirectoryClassMember("calberelAtlasVirtualLine_PublicLine")]
      private bool m_publicLine = true;
    }

    /// <summary>
    /// Creates a group under the config group holding exactly the given privilege bits, replacing
    /// whatever bits GroupGetNew set, and returns the new group's guid.
    /// </summary>
    private static ATGuid NewGroup(UMMain main, ATGuid configGroup, string name, params int[] privileges)
    {
      ATGroupSerial group = main.GroupGetNew(configGroup, name, "group " + name);
      group.PrivilegeBits = new ATPrivilegeBits();
      foreach (int privilege in privileges)
      {
        group.PrivilegeBits.Add(privilege);
      }
      return main.GroupCreate(configGroup, group);
    }

    /// <summary>
    /// Returns the token the server builds for the user; the client identity that is also returned
    /// is discarded.
    /// </summary>
    private static ATSecurityAccessToken Token(UMMain main, ATGuid user)
    {
      ATSecurityAccessToken token;
      ATClientIdentity identity;
      main.WCFGetAccessTokenByUserGuid(user, out token, out identity);
      return token;
    }

    [Fact]
    public void GroupsAreCreatedReadSavedAndDeleted()
    {
      UMMain main = m_host.Main;
      ATGuid configGroup = TestData.ConfigGroup(main, "GroupTests.crud").ObjectGuid;
      ATGuid guid = NewGroup(main, configGroup, "grp.crud", 4);
      var changes = new List<DateTime>();
      ATDelegateOnGroupPrivilegeChanged onChanged = time => changes.Add(time);
      main.EventOnGroupPrivilegeChanged += onChanged;
      try
      {
        ATGroupSerial group = main.GroupGet(guid);
        Assert.Equal("grp.crud", group.Name);
        Assert.Equal(configGroup, group.ParentObjectGuid);
        Assert.True(main.GroupExists(guid));
        Assert.Contains(guid, main.GroupGetAll().Cast<ATGroupSerial>().Select(g => g.ObjectGuid));
        // GroupGetAll2 returns only those requested guids that exist, so the unknown guid is
        // skipped.
        Assert.Equal(guid, Assert.Single(main.GroupGetAll2(new ArrayList { guid, ATGuid.NewGuid() }).Cast<ATGroupSerial>()).ObjectGuid);
        // Filtering by name with an empty first argument finds the group by its ObjectName.
        Assert.Equal(guid, Assert.Single(main.GroupGetAll3(string.Empty, ATUserServices.Group.Filter.name, group.ObjectName).Cast<ATGroupSerial>()).ObjectGuid);

        group.Description = "changed";
        group.PrivilegeBits.Add(5);
        // Saving the privilege change raises EventOnGroupPrivilegeChanged once, as the count below
        // checks.
        main.GroupSave(group);
        Assert.Equal("changed", main.GroupGet(guid).Description);
        Assert.Equal(group.PrivilegeBits, main.GroupGet(guid).PrivilegeBits);
        Assert.Single(changes);
        // the copy read before the save is out of date now
        Assert.Throws<ATUserExceptionDirObjectModified>(() => main.GroupSave(group));

        // After Priv_GroupDelete, GroupGet throws ATUserExceptionGroupNotFound instead of
        // returning null.
        main.Priv_GroupDelete(guid, true);
        Assert.False(main.GroupExists(guid));
        Assert.Throws<ATUserExceptionGroupNotFound>(() => main.GroupGet(guid));
      }
      finally
      {
        main.EventOnGroupPrivilegeChanged -= onChanged;
      }
    }

    [Fact]
    public void PrivilegesFollowMembership()
    {
      UMMain main = m_host.Main;
      ATGuid configGroup = TestData.ConfigGroup(main, "GroupTests.members").ObjectGuid;
      ATGuid user = TestData.User(main, configGroup, "grp.member", TestData.PasswordLogin).ObjectGuid;
      ATGuid inner = NewGroup(main, configGroup, "grp.inner", 11);
      ATGuid outer = NewGroup(main, configGroup, "grp.outer", 12);

      main.GroupMemberAddUser(inner, user, true);
      // Outer contains inner, which contains the user; GroupGetMembers lists only direct members,
      // while GetUsersOfGroupsRecursive and the membership query follow the nesting.
      main.GroupMemberAddGroup(outer, inner, true);
      var users = new ArrayList();
      var groups = new ArrayList();
      var computers = new ArrayList();
      main.GroupGetMembers(outer, ref users, ref groups, ref computers);
      Assert.Empty(users);
      Assert.Equal(new ArrayList { inner }, groups);
      Assert.Equal(new[] { user }, main.GetUsersOfGroupsRecursive(outer));
      Assert.Contains(outer, main.UserGetGroupMembership(user));
      ATSecurityAccessToken token = Token(main, user);
      Assert.Contains(outer, token.Groups);
      // The token combines the privileges of every group reached through nesting: 11 from inner
      // and 12 from outer.
      Assert.Equal(Privileges(11, 12), token.Privileges);

      main.GroupMemberRemoveGroup(outer, inner, true);
      Assert.DoesNotContain(outer, main.UserGetGroupMembership(user));
      // Unlinking outer removes its privilege 12 from a freshly built token; removing the user
      // from inner afterwards leaves no privileges at all.
      Assert.Equal(Privileges(11), Token(main, user).Privileges);

      main.GroupMemberRemoveUser(inner, user, true);
      Assert.DoesNotContain(inner, main.UserGetGroupMembership(user));
      Assert.Equal(Privileges(), Token(main, user).Privileges);
    }

    /// <summary>
    /// Builds an ATPrivilegeBits holding exactly the given bits, for comparison with a token's
    /// privileges.
    /// </summary>
    private static ATPrivilegeBits Privileges(params int[] bits)
    {
      var privileges = new ATPrivilegeBits();
      foreach (int bit in bits)
      {
        privileges.Add(bit);
      }
      return privileges;
    }

    [Fact]
    public void AccessComesWithGroupMembership()
    {
      UMMain main = m_host.Main;
      ATGuid configGroup = TestData.ConfigGroup(main, "GroupTests.access").ObjectGuid;
      ATGuid owner = TestData.User(main, configGroup, "grp.owner", TestData.PasswordLogin).ObjectGuid;
      // the reader logs in with Windows only
      ATGuid reader = TestData.User(main, configGroup, "grp.reader", u => u.LoginMode = (int)ATUserAuthenticationMode.System).ObjectGuid;
      ATGuid readers = NewGroup(main, configGroup, "grp.readers");
      // the owner's public container lets the group read the owner and monitor the owner's line
      var container = new USRPublicResourceContainer();
      container.Read(main.UserGet(owner).PublicContainer);
      container.AddACE("Appointment.RightRead", readers, true);
      container.AddACE("VirtualLine.Monitor", readers, true);
      // The ACEs are written back here, but they grant nothing to the reader until he joins
      // readers.
      container.Modify(false);
      var line = new VirtualLine();
      // The line is inserted under the container's guid, so the rights granted there apply to it.
      line.Insert("cn", "grp.line", container.ObjectGuid);

      Assert.Contains("Appointment.RoleFriend", main.GetRightAttributes("user").Keys.Cast<string>());
      Assert.Contains("VirtualLine.Monitor", main.GetRightAttributes("calberelAtlasVirtualLine").Keys.Cast<string>());
      // Right names are known per directory class; an unknown class throws
      // ArgumentOutOfRangeException.
      Assert.Throws<ArgumentOutOfRangeException>(() => main.GetRightAttributes("printer"));
      // The owner holds read and delete on himself, while the reader has no access until he joins
      // the group.
      Assert.True(main.HasAccess(owner, null, "Appointment.RightRead"));
      Assert.True(main.HasAccess(owner, owner, "Appointment.RightDelete"));
      Assert.False(main.HasAccess(owner, reader, "Appointment.RightRead"));

      main.GroupMemberAddUser(readers, reader, true);
      Assert.Contains(readers, main.UserGetGroupMembership(reader));
      Assert.True(main.HasAccess(owner, reader, "Appointment.RightRead"));
      // With several rights, access is granted only when all of them are held: the reader has read
      // but not delete.
      Assert.False(main.HasAccess(owner, reader, "Appointment.RightRead", "Appointment.RightDelete"));
      var allowed = new List<string>();
      var denied = new List<string>();
      // HasAccessToUser fills the two lists with the granted and the refused rights.
      main.HasAccessToUser(reader, owner, allowed, denied);
      Assert.Contains("Appointment.RightRead", allowed);
      Assert.Contains("Appointment.RightDelete", denied);
      allowed.Clear();
      denied.Clear();
      main.HasAccessToLine(reader, line.ObjectGuid, allowed, denied);
      // Only Monitor is granted on the line; the other line rights, such as DialExternal, end up
      // in denied.
      Assert.Equal(new[] { "VirtualLine.Monitor" }, allowed);
      Assert.Contains("VirtualLine.DialExternal", denied);

      main.GroupMemberRemoveUser(readers, reader, true);
      // Leaving the group withdraws the right again.
      Assert.False(main.HasAccess(owner, reader, "Appointment.RightRead"));
    }
  }
}
