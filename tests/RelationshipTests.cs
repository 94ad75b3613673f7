/*
 * Covers the one-way relationships stored per user through UMMain. It tests adding and removing
 * contacts of a type, reading them in the V5 and V6 forms, blocking, resetting to defaults, rights
 * overrides and the default role parent. Each test builds its own branch, config group and users
 * through TestData.Users under a distinct prefix. U turns a user guid into the ATUri that the add,
 * remove and block calls take, while the V5 getters and the role-holder check take guids directly.
 * Some checks follow ReloadAll or poll the role manager's notices, so they cover stored and
 * later-reported state as well as the immediate result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Relationships between users, kept in the role holders of the role-holder stand-in.
  [Collection("Host")]
  public class RelationshipTests
  {
    private readonly HostFixture m_host;

    public RelationshipTests(HostFixture host)
    {
      m_host = host;
    }

    private static ATUri U(ATGuid user)
    {
      return ATUri.FromUserGuid(user);
    }

    [Fact]
    public void ContactsAreAddedReadBackAndRemoved()
    {
      UMMain main = m_host.Main;
      ATGuid[] u;
      TestData.Users(main, "rel1", out u, "anna", "ben", "cora", "dan");
      ATGuid anna = u[0], ben = u[1], cora = u[2], dan = u[3];
      // Added in mixed case; the later lookup in lowercase still finds it, so federation addresses
      // are matched without regard to case.
      var partner = new ATUri("Ext@Partner.example", ATUri.UriKind.ExternalFederationXmpp);

      main.RelationshipUserAddContact(anna, ATUserRelationshipType.Friend, U(ben));
      // One set can mix a user URI and a federation address under a single type.
      main.RelationshipUserAddContacts(anna, ATUserRelationshipType.BlockedPerson, new HashSet<ATUri> { U(cora), partner });

      Assert.True(main.RelationshipUserGetContactInRoleHolder(anna, ben));
      Assert.False(main.RelationshipUserGetContactInRoleHolder(anna, dan));
      // One-way: ben being in anna's role holder says nothing about anna in ben's.
      Assert.False(main.RelationshipUserGetContactInRoleHolder(ben, anna));
      Assert.Equal(ATUserRelationshipType.Friend, main.RelationshipUserGetContactV5(anna, ben));
      Assert.Equal(ATUserRelationshipType.BlockedPerson, main.RelationshipUserGetContactV5(anna, cora));
      // A user with no relationship reads as Undefined rather than throwing.
      Assert.Equal(ATUserRelationshipType.Undefined, main.RelationshipUserGetContactV5(anna, dan));
      // V6 takes a URI and returns a tuple whose first item is the relationship type.
      Assert.Equal(ATUserRelationshipType.Friend, main.RelationshipUserGetContactV6(anna, U(ben)).Item1);
      Assert.Equal(ATUserRelationshipType.BlockedPerson, main.RelationshipUserGetContactV6(anna, new ATUri("ext@partner.example", ATUri.UriKind.ExternalFederationXmpp)).Item1);
      Assert.True(main.RelationshipIsContactBlocked(anna, U(cora)));
      Assert.True(main.RelationshipIsContactBlocked(anna, partner));
      Assert.False(main.RelationshipIsContactBlocked(anna, U(ben)));

      // a harmless mistake: a contact that is neither a user nor a federation address
      Assert.Throws<ArgumentOutOfRangeException>(() => main.RelationshipUserAddContact(anna, ATUserRelationshipType.Friend, new ATUri("dan@local.example", ATUri.UriKind.Xmpp)));

      main.RelationshipUserRemoveContact(anna, U(ben));
      // Removal by set takes the user and the federation address together, as the add did.
      main.RelationshipUserRemoveContacts(anna, new HashSet<ATUri> { U(cora), partner });
      // After removal the contact is gone from the role holder, its type reads Undefined, and
      // neither of the removed contacts counts as blocked.
      Assert.False(main.RelationshipUserGetContactInRoleHolder(anna, ben));
      Assert.Equal(ATUserRelationshipType.Undefined, main.RelationshipUserGetContactV5(anna, ben));
      Assert.False(main.RelationshipIsContactBlocked(anna, U(cora)));
      Assert.False(main.RelationshipIsContactBlocked(anna, partner));
    }

    [Fact]
    public void AContactHasOneRelationshipAndKeepsItsHolder()
    {
      UMMain main = m_host.Main;
      ATGuid[] u;
      TestData.Users(main, "rel2", out u, "anna", "ben", "cora");
      ATGuid anna = u[0], ben = u[1], cora = u[2];

      main.RelationshipUserAddContact(anna, ATUserRelationshipType.TeamMember, U(ben));
      // Two contacts of the same type sit side by side.
      main.RelationshipUserAddContact(anna, ATUserRelationshipType.TeamMember, U(cora));
      Assert.Equal(ATUserRelationshipType.TeamMember, main.RelationshipUserGetContactV5(anna, ben));
      Assert.Equal(ATUserRelationshipType.TeamMember, main.RelationshipUserGetContactV5(anna, cora));

      // Adding ben again as BlockedPerson replaces his TeamMember type, because a contact holds
      // one type at a time; cora keeps hers.
      main.RelationshipUserAddContacts(anna, ATUserRelationshipType.BlockedPerson, new HashSet<ATUri> { U(ben) });
      Assert.True(main.RelationshipIsContactBlocked(anna, U(ben)));
      Assert.Equal(ATUserRelationshipType.BlockedPerson, main.RelationshipUserGetContactV5(anna, ben));
      Assert.Equal(ATUserRelationshipType.TeamMember, main.RelationshipUserGetContactV5(anna, cora));

      // the role holder is recorded with the user: it survives a reload from the directory
      main.ReloadAll();
      // Both the changed type and the untouched contact are checked after the reload.
      Assert.True(main.RelationshipIsContactBlocked(anna, U(ben)));
      Assert.True(main.RelationshipUserGetContactInRoleHolder(anna, cora));
    }

    [Fact]
    public void ResetToDefaultAndUpdateContactsInformTheRoleManager()
    {
      UMMain main = m_host.Main;
      ATGuid[] u;
      TestData.Users(main, "rel3", out u, "anna", "ben", "cora");
      ATGuid anna = u[0], ben = u[1], cora = u[2];
      main.RelationshipUserAddContacts(anna, ATUserRelationshipType.Friend, new HashSet<ATUri> { U(ben), U(cora) });
      main.RelationshipUserAddContact(anna, ATUserRelationshipType.BlockedPerson, new ATUri("spam@partner.example", ATUri.UriKind.ExternalFederationXmpp));
      // ben's own relationship to anna is there to show that resetting anna leaves relationships
      // held by others alone.
      main.RelationshipUserAddContact(ben, ATUserRelationshipType.Friend, U(anna));

      var done = new List<ATGuid>();
      ATGuid unknown = ATGuid.NewGuid();
      // The list holds a guid with no user; the callback still gets both guids, in the order
      // asked, so it reports every requested guid rather than only those found.
      main.RelationshipUserResetToDefault(new List<ATGuid> { anna, unknown }, guids => done.AddRange(guids));

      Assert.Equal(new[] { anna, unknown }, done);
      // The reset clears the user contacts and the blocked federation address alike.
      Assert.False(main.RelationshipUserGetContactInRoleHolder(anna, ben));
      Assert.False(main.RelationshipUserGetContactInRoleHolder(anna, cora));
      Assert.False(main.RelationshipIsContactBlocked(anna, new ATUri("spam@partner.example", ATUri.UriKind.ExternalFederationXmpp)));
      Assert.True(main.RelationshipUserGetContactInRoleHolder(ben, anna));

      // Both overloads are used, the single guid and the list.
      main.RelationshipUserUpdateContacts(cora);
      main.RelationshipUserUpdateContacts(new List<ATGuid> { ben });
      // True once the role manager holds an empty-user-cache notice for that user with that kind
      // of change; notices with null Params are skipped.
      Func<ATGuid, ATOnEmptyUserCacheParams.UserRelationshipChanges, bool> noticed = (user, change) =>
        RoleManager.Instance.GetEmptyUserCacheNotices().Any(n => n.Params != null && n.Params.UserGuid == user && n.Params.RelationshipChanges == change);
      // Each notice is polled because it arrives later: Reset for the user that was reset,
      // AllContacts for the two whose contacts were updated.
      Assert.True(StartTests.WaitFor(() => noticed(anna, ATOnEmptyUserCacheParams.UserRelationshipChanges.Reset)));
      Assert.True(StartTests.WaitFor(() => noticed(cora, ATOnEmptyUserCacheParams.UserRelationshipChanges.AllContacts)));
      Assert.True(StartTests.WaitFor(() => noticed(ben, ATOnEmptyUserCacheParams.UserRelationshipChanges.AllContacts)));
    }

    [Fact]
    public void DeniedRightsOverrideTheRelationshipUntilSetToDefault()
    {
      UMMain main = m_host.Main;
      ATGuid[] u;
      TestData.Users(main, "rel4", out u, "anna", "ben");
      ATGuid anna = u[0], ben = u[1];
      main.RelationshipUserAddContact(anna, ATUserRelationshipType.Friend, U(ben));
      // Through the Friend relationship, anna grants ben the appointment read right.
      Assert.True(main.HasAccess(anna, ben, "Appointment.RightRead"));

      // The first list denies rights; ShowUserName is not in it and stays granted.
      main.RelationshipUserChangeRights(anna, new List<string> { "Appointment.RightRead" }, null);
      Assert.False(main.HasAccess(anna, ben, "Appointment.RightRead"));
      Assert.True(main.HasAccess(anna, ben, "Appointment.ShowUserName"));

      // The right given in the second list goes back to its default, so the Friend relationship
      // grants it again.
      main.RelationshipUserChangeRights(anna, null, new List<string> { "Appointment.RightRead" });
      Assert.True(main.HasAccess(anna, ben, "Appointment.RightRead"));
    }

    [Fact]
    public void DefaultRoleParentIsTheConfigGroupContainerUnlessTheUserChoseVip()
    {
      UMMain main = m_host.Main;
      ATGuid[] u;
      ATConfigGroup cg = TestData.Users(main, "rel5", out u, "anna", "ben", "cora");
      ATGuid anna = u[0], ben = u[1], cora = u[2];
      // ben is blocked and cora has no relationship; the checks below set the two cases against
      // each other.
      main.RelationshipUserAddContact(anna, ATUserRelationshipType.BlockedPerson, U(ben));
      ATGuid parent;
      bool vip, inRoleHolder, blocked;
      ATUserRelationshipMode mode;

      // With no contact given, the parent is the config group's resource container and vip is
      // false.
      Assert.True(main.RelationshipUserGetDefaultRoleParentGuid(anna, out parent, out vip));
      Assert.Equal(cg.GuidResContainer, parent);
      Assert.False(vip);
      Assert.True(main.RelationshipUserGetDefaultRoleParentGuid(anna, cora, out parent, out vip));
      Assert.Equal(cg.GuidResContainer, parent);
      // For a blocked contact the older overload returns false, while V6 returns true and reports
      // through its out values that ben is in the role holder and blocked.
      Assert.False(main.RelationshipUserGetDefaultRoleParentGuid(anna, ben, out parent, out vip));
      Assert.True(main.RelationshipUserGetDefaultRoleParentGuidV6(anna, ben, null, out parent, out vip, out inRoleHolder, out mode, out blocked));
      Assert.Equal(cg.GuidResContainer, parent);
      Assert.True(inRoleHolder);
      Assert.True(blocked);
      // cora, who is not in the role holder, still gets the default parent, with inRoleHolder
      // false.
      Assert.True(main.RelationshipUserGetDefaultRoleParentGuidV6(anna, cora, null, out parent, out vip, out inRoleHolder, out mode, out blocked));
      Assert.False(inRoleHolder);

      var contactLists = (ContactListManager)ATLoaderServices.GetObject("ContactList", "ContactList.Manager");
      // Allowing the default relationship without the template is expected to switch the parent to
      // the VIP container and set vip.
      contactLists.UserContactListConfigSave(anna, new ATCLContactListUserSettingsSerial { AllowDefaultRelationship = true, DefaultRelationshipFromTemplate = false });
      Assert.True(main.RelationshipUserGetDefaultRoleParentGuid(anna, out parent, out vip));
      Assert.Equal(cg.GuidResContainerVip, parent);
      Assert.True(vip);
    }
  }
}
