/*
 * Tests the authorisation lookups of the user module against rights that other modules declare.
 * The single lookup test gives a Folder some ACEs and checks which added users hold which rights.
 * It also checks how users with equal rights share one snapshot, and how the lookup is listed in
 * the global ATAuthorisationSingleLookupCollection until CleanUp. The multi lookup test uses the
 * telephony virtual line manager to grant the monitor right on a line and groups the watchers of
 * one observed user by their rights. It then waits for UserRightsChanged events after refresh
 * requests and after a block relationship is added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.AuthorisationLookup;
using Xunit;

namespace Tests
{
  // Which users hold which rights on a secured object (single lookup) and observers grouped
  // by their right sets (multi lookup), as other modules use them.
  [Collection("Host")]
  public class AuthorisationLookupTests
  {
    private readonly HostFixture m_host;

    public AuthorisationLookupTests(HostFixture host)
    {
      m_host = host;
    }

    // A secured object of another module, owned by a user.
    [ATRight("Lookup.Read")]
    [ATRight("Lookup.Write")]
    private sealed class Folder : ATDirectoryClassConfig
    {
      /// <summary>
      /// Each Folder gets a fresh GUID, so objects from earlier runs on the shared host never
      /// collide; only the owner is set here.
      /// </summary>
      public Folder(ATGuid a_owner)
        : base(ATGuid.NewGuid())
      {
        Owner = a_owner;
      }
    }

    [Fact]
    public void SingleLookupTellsWhichUsersHoldWhichRights()
    {
      UMMain main = m_host.Main;
      ATGuid[] u;
      TestData.Users(main, "authlookup.single", out u, "owner", "writer", "reader1", "reader2", "stranger");
      ATGuid owner = u[0], writer = u[1], reader1 = u[2], reader2 = u[3], stranger = u[4];
      // The owner gets no ACE and is not added to the lookup below.
      var folder = new Folder(owner);
      folder.AddACE("Lookup.Read", writer, true);
      folder.AddACE("Lookup.Write", writer, true);
      folder.AddACE("Lookup.Read", reader1, true);
      folder.AddACE("Lookup.Read", reader2, true);

      // The second argument names the lookup; the collection snapshot below finds the lookup by an
      // entry ending in that name.
      var lookup = new ATAuthorisationSingleLookup(folder, "authlookup.single.folder");
      try
      {
        // The stranger holds no ACE on the folder but is still added, so the lookup has to answer
        // for him.
        foreach (ATGuid user in new[] { writer, reader1, reader2, stranger })
        {
          lookup.AddUser(user);
        }
        Assert.True(lookup.CheckAuthorisation(writer, "Lookup.Write"));
        Assert.True(lookup.CheckAuthorisation(reader1, "Lookup.Read"));
        Assert.False(lookup.CheckAuthorisation(reader1, "Lookup.Write"));
        Assert.False(lookup.CheckAuthorisation(stranger, "Lookup.Read"));
        // A right the Folder does not declare throws ArgumentException, whereas a declared right
        // the user lacks gives false.
        Assert.Throws<ArgumentException>(() => lookup.CheckAuthorisation(writer, "Lookup.Delete"));
        // reader1 and reader2 hold the same rights, so one snapshot object serves both. Writer,
        // the readers and the stranger make 3 snapshots.
        Assert.Same(lookup.GetSnapshot(reader1), lookup.GetSnapshot(reader2));
        Assert.Equal(3, lookup.GetAuthorisationSnapshots().Count);

        var snapshot = ATAuthorisationSingleLookupCollection.Instance.CreateSnapshot().Single(s => s.Item1.EndsWith("authlookup.single.folder"));
        // The user counts per snapshot are 1 (writer), 1 (stranger) and 2 (both readers).
        Assert.Equal(new[] { 1, 1, 2 }, snapshot.Item2.Values.Select(users => users.Count).OrderBy(n => n));
        Assert.Contains(snapshot.Item2.Values, users => users.OrderBy(u => u.ToString()).SequenceEqual(new[] { reader1, reader2 }.OrderBy(u => u.ToString())));

        lookup.RemoveUser(reader1);
        // Removing reader1 leaves reader2 in the shared snapshot, so there are still 3. Removing
        // reader2 as well drops that snapshot, which leaves 2 and makes GetSnapshot return null.
        Assert.Equal(3, lookup.GetAuthorisationSnapshots().Count);
        lookup.RemoveUser(reader2);
        Assert.Equal(2, lookup.GetAuthorisationSnapshots().Count);
        Assert.Null(lookup.GetSnapshot(reader2));
      }
      finally
      {
        lookup.CleanUp();
      }
      // After CleanUp the global collection no longer lists this lookup.
      Assert.DoesNotContain(ATAuthorisationSingleLookupCollection.Instance.CreateSnapshot(), s => s.Item1.EndsWith("authlookup.single.folder"));
    }

    private const string LineClass = "calberelAtlasVirtualLine";

    // A virtual line of the telephony module whose monitor right the given users hold.
    private static void SetLine(ATGuid a_owner, ATGuid a_line, params ATGuid[] a_monitors)
    {
      // Builds the text form that ATSecuredObjectImpl.Parse reads: the line, its owner, an empty
      // role parent, and one ace entry per given user naming VirtualLine.Monitor.
      string text = "object=" + a_line + ";owner=" + a_owner + ";roleParent=" + ATGuid.Empty
        + string.Concat(a_monitors.Select(m => ";ace=+|" + m + "|VirtualLine.Monitor"));
      // The test calls this again for the same line to widen the list of users holding the monitor
      // right.
      ATTVirtualLineManager.Instance.AddLine(a_owner, a_line, a_owner, ATSecuredObjectImpl.Parse(text));
    }

    [Fact]
    public void MultiLookupGroupsObserversAndReportsRightChanges()
    {
      UMMain main = m_host.Main;
      ATGuid[] u;
      TestData.Users(main, "authlookup.multi", out u, "observed", "monitor", "other1", "other2");
      ATGuid observed = u[0], monitor = u[1], other1 = u[2], other2 = u[3];
      ATGuid line = ATGuid.NewGuid();
      SetLine(observed, line, monitor);
      // The entry is keyed by the line class and maps the right name to its attribute;
      // VirtualLine.Monitor is the one right the entry lists.
      var rights = new Hashtable { { "VirtualLine.Monitor", new ATRightAttribute("VirtualLine.Monitor") } };
      var lookup = new ATAuthorisationMultiLookup(new Dictionary<string, ATAuthorisationMultiLookup.MultiLookupEntry>
      {
        { LineClass, new ATAuthorisationMultiLookup.MultiLookupEntry(rights, new[] { "VirtualLine.Monitor" }) },
      });
      var changed = new List<ATAuthorisationMultiLookup.UserRightsChangedEventArgs>();
      lookup.UserRightsChanged += (s, e) => { lock (changed) changed.Add(e); };
      try
      {
        // A user holding the monitor right lands in a different group from users who hold nothing.
        // other1 and other2 share one group.
        int monitorGroup = lookup.GetGroupForUser(monitor, observed);
        int otherGroup = lookup.GetGroupForUser(other1, observed);
        Assert.NotEqual(monitorGroup, otherGroup);
        Assert.Equal(otherGroup, lookup.GetGroupForUser(other2, observed));
        Assert.Equal(monitor, lookup.GetUserOfGroup(monitorGroup, observed));

        // other1 and other2 may monitor the line now; the telephony module asks for a refresh of each.
        SetLine(observed, line, monitor, other1, other2);
        // Refreshes are asked for one user at a time. The events arrive later, which is why the
        // test polls for up to 15000 ms.
        lookup.SetRefreshStateForUser(observed, new[] { other1 });
        lookup.SetRefreshStateForUser(observed, new[] { other2 });
        Assert.True(StartTests.WaitFor(() => { lock (changed) return changed.Count == 2; }, 15000));
        Assert.All(changed, e => Assert.Equal(observed, e.ObservedUserGuid));
        Assert.Equal(new[] { other1, other2 }.OrderBy(u => u.ToString()), changed.Select(e => e.AccessUserGuid).OrderBy(u => u.ToString()));
        // Once other1 and other2 hold the same right as monitor, both events report monitor's
        // group.
        Assert.All(changed, e => Assert.Equal(monitorGroup, e.NewGroupCode));
        Assert.Equal(monitorGroup, lookup.GetGroupForUser(other2, observed));

        // other1 blocks the observed user: the change of his role holder reaches the lookup by itself
        main.RelationshipUserAddContact(other1, ATUserRelationshipType.BlockedPerson, ATUri.FromUserGuid(observed));
        Assert.True(StartTests.WaitFor(() => { lock (changed) return changed.Any(e => e.AccessUserGuid == other1 && e.NewGroupCode != monitorGroup); }, 15000));
        Assert.NotEqual(lookup.GetGroupForUser(other2, observed), lookup.GetGroupForUser(other1, observed));
        Assert.Equal(monitorGroup, lookup.GetGroupForUser(other2, observed));
      }
      finally
      {
        // StopRefreshing runs even when an assert fails, so the lookup sends no more events after
        // the test.
        lookup.StopRefreshing();
      }
    }
  }
}
