/*
 * Exercises the update thread behind MISUpdater.Instance, its message queue and the proxy-address
 * transform, all through the host fixture's UMMain. The batch test turns the sync flag on, creates
 * a user and watches him enter and leave the thread's batch through IsPending, which probes with
 * AddUser and then undoes the probe. The queue test blocks the thread with a held ProbeMessage and
 * queues a user check, a throwing probe and a marker probe behind it. It then releases the hold
 * and counts the debug log lines. Each test turns the sync flag off in a finally block so later
 * tests start with it off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.MIS;
using Xunit;

namespace Tests
{
  // The Active Directory proxy-address sync (MIS). Its thread, queue and messages run here;
  // every AD call fails under Mono (no domain), so no test reaches a directory.
  [Collection("Host")]
  public class MisTests
  {
    /// <summary>
    /// Shared by every class in the "Host" collection, so these tests act on the same running
    /// UMMain as the other test classes.
    /// </summary>
    private readonly HostFixture m_host;

    public MisTests(HostFixture host)
    {
      m_host = host;
    }

    [Fact]
    public void UpdateThreadRunsWithTheUserManagerAndBatchesUserChanges()
    {
      UMMain main = m_host.Main;
      // The instance must be the concrete thread type for the batch probes below; WaitFor allows
      // it the default 5 seconds to report working.
      var thread = Assert.IsType<MISUpdateThread>(MISUpdater.Instance);
      Assert.True(StartTests.WaitFor(thread.IsWorking));
      // A full reload must keep this very thread instance running, not replace it with a new one.
      main.ReloadAll();
      Assert.Same(thread, MISUpdater.Instance);
      Assert.True(thread.IsWorking());

      ATGuid group = TestData.ConfigGroup(main, "MisTests.batch").ObjectGuid;
      // The flag is switched on before the user is created, so that creating him is expected to
      // put him in the batch at once.
      main.SetSyncADProxyAddressesFlag(true);
      try
      {
        ATGuid user = TestData.User(main, group, "mis.batch", u =>
        {
          u.Email = "mis.batch@example.org";
          u.WindowsSid = "S-1-5-21-0-0-0-2901";
        }).ObjectGuid;
        Assert.True(IsPending(thread, user));

        // Taking the user out by hand first means the pending state asserted next can only come
        // from saving the changed e-mail address.
        thread.DeleteUser(user);
        ATUserSerial serial = main.UserGet(user);
        serial.Email = "mis.batch.new@example.org";
        main.UserSave(serial, ATUserSaveFlag.None);
        Assert.True(IsPending(thread, user));

        // Deleting the user is expected to drop him from the batch, so no pending change is left
        // for an object that no longer exists.
        main.UserDelete(user);
        Assert.False(IsPending(thread, user));
      }
      finally
      {
        main.SetSyncADProxyAddressesFlag(false);
      }
    }

    [Fact]
    public void QueuedUserChecksStopAtTheDirectoryLookupAndTheThreadGoesOn()
    {
      UMMain main = m_host.Main;
      var thread = (MISUpdateThread)MISUpdater.Instance;
      ATGuid user = TestData.User(main, TestData.ConfigGroup(main, "MisTests.check").ObjectGuid, "mis.check", u =>
      {
        u.Email = "mis.check@example.org";
        u.WindowsSid = "S-1-5-21-0-0-0-2902";
      }).ObjectGuid;
      // The flag stays off while the hold message is queued; it is turned on only once the thread
      // is blocked.
      main.SetSyncADProxyAddressesFlag(false);

      // Built unreleased, this probe blocks the thread inside Execute; waiting up to 120 seconds
      // for Started shows the thread has taken it, so every later message queues behind it.
      var hold = new ProbeMessage(false);
      Assert.Equal(MISError.Success, thread.AddMessage(hold));
      Assert.True(StartTests.WaitFor(() => hold.Started, 120000));
      // Already released, it runs straight through and marks that everything queued before it has
      // been handled.
      var after = new ProbeMessage(true);
      // The old value is kept so the finally block can restore it; if it was unset (null), setting
      // null there removes the variable again.
      string level = Environment.GetEnvironmentVariable("ATLAS_LOGLEVEL");
      string log;
      try
      {
        main.SetSyncADProxyAddressesFlag(true);
        Assert.Equal(MISError.Success, MISUpdater.PostUserCheckMessage());
        // A released probe that throws once it runs, placed between the user check and the marker.
        Assert.Equal(MISError.Success, thread.AddMessage(new ProbeMessage(true, true)));
        Assert.Equal(MISError.Success, thread.AddMessage(after));
        // The level is raised just before the capture, so that the UserGet begin lines counted
        // below can be written.
        Environment.SetEnvironmentVariable("ATLAS_LOGLEVEL", "DEBUG");
        log = TestData.CaptureErrors(() =>
        {
          // Releasing inside the capture lets the check, the throwing probe and the marker run
          // while standard error is redirected; the wait ends once the marker starts.
          hold.Release();
          Assert.True(StartTests.WaitFor(() => after.Started, 120000));
        });
      }
      finally
      {
        Environment.SetEnvironmentVariable("ATLAS_LOGLEVEL", level);
        // Released again in case an assertion failed before the capture, so the thread is not left
        // blocked for later tests; setting an already set event changes nothing.
        hold.Release();
        main.SetSyncADProxyAddressesFlag(false);
        main.UserDelete(user);
      }
      // Each of the two checks read the user for its directory lookup, then went on.
      Assert.Equal(2, log.Split('\n').Count(l => l.Contains("UserManager.UserGet: Begin") && l.Contains(user.ToString())));
      // The throwing probe did not stop the thread: the marker still ran and the thread still
      // reports working.
      Assert.True(thread.IsWorking());
    }

    [Fact]
    public void ProxyAddressesKeepOthersAndOnlyTheUsersSipAddress()
    {
      const string mail = "Mis.Rule@example.org";
      List<string> result;

      // With no addresses at all, the result is one SIP entry made from the mail in its own
      // spelling, and the kind is SetSipMail.
      Assert.Equal(MISProxyAddressesTransformResult.SetSipMail, MISProxyAddresses.Transform(mail, new List<string>(), out result));
      Assert.Equal(new[] { "SIP:Mis.Rule@example.org" }, result);

      // Other entries keep their order and spelling; the SIP entry for another address goes, and a
      // new one made from the mail is appended.
      Assert.Equal(MISProxyAddressesTransformResult.SetAddrs,
        MISProxyAddresses.Transform(mail, new List<string> { "SMTP:mis.rule@example.org", "sip:old@example.org" }, out result));
      Assert.Equal(new[] { "SMTP:mis.rule@example.org", "SIP:Mis.Rule@example.org" }, result);

      // A SIP entry that matches the mail apart from case is kept in its own spelling and place;
      // only the stale sip:old entry is removed.
      Assert.Equal(MISProxyAddressesTransformResult.SetAddrs,
        MISProxyAddresses.Transform(mail, new List<string> { "sip:old@example.org", "smtp:x@example.org", "sip:Mis.Rule@EXAMPLE.org" }, out result));
      Assert.Equal(new[] { "smtp:x@example.org", "sip:Mis.Rule@EXAMPLE.org" }, result);

      // One SMTP and one matching SIP entry give NoChange and a null list, so a caller must check
      // the kind before using the list.
      Assert.Equal(MISProxyAddressesTransformResult.NoChange,
        MISProxyAddresses.Transform(mail, new List<string> { "SMTP:mis.rule@example.org", "SIP:mis.rule@example.org" }, out result));
      Assert.Null(result);

      // An entry that already starts with a lowercase sip: prefix comes back unchanged, without a
      // second prefix.
      Assert.Equal("sip:mis.rule@example.org", MISProxyAddresses.CreateSipEntry("sip:mis.rule@example.org"));
    }

    // Whether the user waits in the updater's batch of user changes; leaves the batch as it was.
    private static bool IsPending(MISUpdateThread thread, ATGuid user)
    {
      // With false, AddUser returns MessageAddFailed when the user is already in the batch; for
      // any other result the probe is taken to have added him, and DeleteUser takes him out again.
      if (thread.AddUser(user, false) == MISError.MessageAddFailed)
      {
        return true;
      }
      thread.DeleteUser(user);
      return false;
    }

    // A message of the test's own: records that the thread ran it; holds the thread until released;
    // a failing one throws then.
    private sealed class ProbeMessage : IMISMessage
    {
      /// <summary>
      /// Starts set for a probe built released, so Wait returns at once; otherwise it stays unset
      /// until Release.
      /// </summary>
      private readonly ManualResetEventSlim m_release;
      private readonly bool m_fails;
      /// <summary>
      /// Volatile because the queue thread writes it while the test thread polls it through
      /// WaitFor.
      /// </summary>
      public volatile bool Started;

      public ProbeMessage(bool released, bool fails = false)
      {
        m_release = new ManualResetEventSlim(released);
        m_fails = fails;
      }

      public void Release() { m_release.Set(); }
      /// <summary>
      /// Fixed values the queue reads; no probe changes them.
      /// </summary>
      public MISMessageType MessageType { get { return MISMessageType.User; } }
      public MISMessagePriority Priority { get { return MISMessagePriority.Normal; } }
      public int Count { get { return 0; } }
      /// <summary>
      /// Started is set before blocking, so a waiting test sees the thread inside Execute even
      /// while it is held; the throw comes only after the release.
      /// </summary>
      public int Execute(MISSignalMessage a_signal)
      {
        Started = true;
        m_release.Wait();
        if (m_fails)
        {
          throw new InvalidOperationException("The probe fails.");
        }
        return 0;
      }
      public void Cleanup() { }
    }
  }
}
