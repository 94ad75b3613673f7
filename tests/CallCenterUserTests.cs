/*
 * Drives the call-centre user lifecycle of the shared user manager in one test. It formats an
 * agent's XMPP address, adds an agent to the default call-centre group, updates it and repeats the
 * update, adds a member of a provider-specific group and deletes both. Each step is checked
 * through the query methods, so the order matters: the member's group guid is read from the member
 * before the member is deleted, and the agent's queries are checked again after its deletion.
 */
using System;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Call-centre users, through the start.
  [Collection("Host")]
  public class CallCenterUserTests
  {
    private readonly HostFixture m_host;

    public CallCenterUserTests(HostFixture host)
    {
      m_host = host;
    }

    [Fact]
    public void CallCenterUsersAreAddedUpdatedAndDeleted()
    {
      UMMain main = m_host.Main;
      ATGuid agent = ATGuid.NewGuid();
      // With a null address argument, the formatted address is expected to begin with the agent's
      // guid, compared case-insensitively.
      ATUri address = main.CCUserFormatXmppAddress(agent, null);
      Assert.StartsWith(agent.ToString(), address.Value, StringComparison.OrdinalIgnoreCase);
      // An explicitly given address that is not a valid XMPP address is rejected with
      // ArgumentOutOfRangeException.
      Assert.Throws<ArgumentOutOfRangeException>(() => main.CCUserAddOrUpdate(agent, new ATUri("no address", ATUri.UriKind.XmppAddress), "A", "B", null, null, "cc"));

      Assert.True(main.CCUserAddOrUpdate(agent, null, "Carla", "Agent", new[] { "+49 30 1234" }, "first line", "cc-provider"));
      Assert.True(main.IsCCUserCreated(agent));
      Assert.True(main.IsCallCenterUser(agent));
      ATUserSerial user = main.CCUserGet(agent);
      Assert.Equal("Agent", user.LastName);
      Assert.Equal("+49 30 1234", user.TelephoneNumber);
      Assert.Equal(ATServices.CallCenterDefaultGroupGuid, user.ParentObjectGuid);

      Assert.True(main.CCUserAddOrUpdate(agent, null, "Carla", "Supervisor", new[] { "+49 30 1234" }, "first line", "cc-provider"));
      Assert.Equal("Supervisor", main.CCUserGet(agent).LastName);
      // Repeating the identical update returns false, so the boolean reports whether anything
      // changed.
      Assert.False(main.CCUserAddOrUpdate(agent, null, "Carla", "Supervisor", new[] { "+49 30 1234" }, "first line", "cc-provider"));

      // A user of a provider's own group: the group is made with him and goes with its last user.
      ATGuid parent = ATGuid.NewGuid(), member = ATGuid.NewGuid();
      // The two extra arguments give a parent guid and a group name; the group created for the
      // member is expected to carry the parent guid as text in its description.
      Assert.True(main.CCUserAddOrUpdate(member, null, "Cem", "Agent", null, null, "cc-provider", parent, "cc.provider.team"));
      ATGuid group = main.CCUserGet(member).ParentObjectGuid;
      Assert.Equal(parent.ToString(), main.ConfigGroupQuery(group, false, true, false).Description);
      Assert.True(main.IsCallCenterUser(member));

      Assert.True(main.CCUserDelete(member));
      // Deleting the group's only member also removes the group from the call-centre branch.
      Assert.DoesNotContain(main.ConfigGroupQueryAll(ATServices.CallCenterBranchGuid, false, false, false), g => g.ObjectGuid == group);
      Assert.True(main.CCUserDelete(agent));
      Assert.False(main.IsCCUserCreated(agent));
      Assert.False(main.IsCallCenterUser(agent));
      Assert.Null(main.CCUserGet(agent));
      // A second delete of a user that is gone returns false instead of throwing.
      Assert.False(main.CCUserDelete(agent));
    }
  }
}
