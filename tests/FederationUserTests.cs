/*
 * Covers federation external users, which can be created only while federation is activated in the
 * configuration. The test covers creation, lookup by guid and by address, expiry of inactive
 * users, and single and bulk deletion; deletions are reported through OnFedExtUserDeleted on
 * another thread. The activation flag lives in static configuration, so the finally block resets
 * its key to restore the host's state for later tests. Expiry is forced by backdating each user's
 * DtToDelete and then calling the manager's private dequeue handler through reflection, instead of
 * waiting for its queue.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Federation external users, through the start.
  [Collection("Host")]
  public class FederationUserTests
  {
    private readonly HostFixture m_host;

    public FederationUserTests(HostFixture host)
    {
      m_host = host;
    }

    [Fact]
    public void FederationUsersLiveOnlyWhileFederationIsActivatedAndActive()
    {
      UMMain main = m_host.Main;
      ATConfigFile.IsFederationActivated = false;
      // With federation off, creation fails with ATContainerExceptionContainerNotFound.
      Assert.Throws<ATContainerExceptionContainerNotFound>(() => main.FedExtUserCreate("Fed", "Off", "fed.off@partner.example"));

      ATConfigFile.IsFederationActivated = true;
      try
      {
        // The well-known branches are created before the first user, which is then found under
        // FederationExtBranchGuid.
        main.BranchCreateWellKnown();
        ATGuid alice = main.FedExtUserCreate("Alice", "Partner", "sip:fed.alice@partner.example");
        ATGuid bob = main.FedExtUserCreate("Bob", "Partner", "fed.bob@partner.example");
        ATGuid carol = main.FedExtUserCreate("Carol", "Partner", "fed.carol@partner.example");
        // Addresses are unique: a second user with Bob's address throws ATUserExceptionUserExists.
        Assert.Throws<ATUserExceptionUserExists>(() => main.FedExtUserCreate("Bob", "Again", "fed.bob@partner.example"));
        Assert.True(new HashSet<ATGuid> { alice, bob, carol }.SetEquals(main.UserGetByBranch(ATServices.FederationExtBranchGuid)));

        // Lookup by address ignores the case of the address.
        Assert.Equal(bob, main.FedExtUserGetGuid("FED.BOB@partner.example"));
        ATUserSerial bobSerial = main.FedExtUserGet("fed.bob@partner.example");
        Assert.Equal("Partner", bobSerial.LastName);
        Assert.Equal("fed.bob@partner.example", bobSerial.Email);
        Assert.True(main.IsFedExtUserCreated(alice));
        ATGuid found;
        // The address with its 'sip:' prefix finds the user who was created with it.
        Assert.True(main.IsFedExtUserCreated("sip:fed.alice@partner.example", out found));
        Assert.Equal(alice, found);

        // Expiry: a user inactive past his time goes, activity by guid or address keeps one alive.
        var deleted = new List<ATGuid>();
        EventHandler<ATOnFedExtUserDeletedEventArgs> handler = (s, e) => { lock (deleted) deleted.AddRange(e.UserGuids); };
        main.OnFedExtUserDeleted += handler;
        foreach (ATGuid guid in new[] { alice, bob, carol })
        {
          // Backdating every user by one minute makes all three due for deletion; only the
          // activity calls below can spare one.
          main.Cfg.CollectUser.GetUserFromMap(guid, ATUserIncludeFlag.FederationExtUser).DtToDelete = DateTime.UtcNow.AddMinutes(-1);
        }
        // Activity is recorded for alice by guid and for bob by address, so carol is expected to
        // go while bob stays.
        main.FedExtUserSetActivity(alice);
        main.FedExtUserSetActivity("FED.BOB@partner.example");
        object manager = main.TempFederationExtUserManager;
        // Invokes the private handler with one queued item to run the expiry pass synchronously;
        // the argument must be a List<bool> to match the handler's parameter, or Invoke throws.
        manager.GetType().GetMethod("EventQueue_OnDequeueEvents", BindingFlags.Instance | BindingFlags.NonPublic)
          .Invoke(manager, new object[] { new List<bool> { true } });
        Assert.False(main.IsFedExtUserCreated(carol));
        Assert.True(main.IsFedExtUserCreated(bob));
        // The removal shows at once in IsFedExtUserCreated, while the deletion event has to be
        // awaited.
        Assert.True(StartTests.WaitFor(() => { lock (deleted) return deleted.Contains(carol); }));

        main.FedExtUserDelete(alice);
        Assert.False(main.IsFedExtUserCreated(alice));
        main.FedExtUserDelete("fed.bob@partner.example");
        // A deleted address maps to ATGuid.Empty.
        Assert.Equal(ATGuid.Empty, main.FedExtUserGetGuid("fed.bob@partner.example"));

        ATGuid dave = main.FedExtUserCreate("Dave", "Partner", "fed.dave@partner.example");
        main.FedExtUserDeleteAll();
        Assert.False(main.IsFedExtUserCreated(dave));
        // The wait covers dave, removed by the bulk delete, and bob, removed earlier by address.
        Assert.True(StartTests.WaitFor(() => { lock (deleted) return deleted.Contains(dave) && deleted.Contains(bob); }));
        main.OnFedExtUserDeleted -= handler;
      }
      finally
      {
        // Setting the key to null undoes the activation switched on above.
        ATConfigFile.Set(ATConfigFile.KeyIsFederationActivated, null);
      }
    }
  }
}
