/*
 * Drives the host through start, reload, stop and restart, and checks general settings,
 * proxy-address sync settings, health-client clean-up and event delivery through UMMain. WaitFor
 * polls a condition every 20 ms until it holds or a deadline passes, and the other test classes
 * use it for effects that show up later. EventObserver records event names under a lock, so the
 * test thread can read the list while events are added. WebGuest fills a new web-meeting user
 * ready for WebUserCreate.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using CALBEREL.Atlas;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.HealthManagement;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.MIS;
using Example;
using Xunit;

namespace Tests
{
  // Start, settings, health client and events, through the example's start.
  [Collection("Host")]
  public class StartTests
  {
    private readonly HostFixture m_host;

    public StartTests(HostFixture host)
    {
      m_host = host;
    }

    /// <summary>
    /// The condition is checked before any sleep, so true comes back at once when it already holds;
    /// with the 5000 ms default and 20 ms sleeps that makes at most about 250 checks. The deadline
    /// uses UtcNow, so a change of local time does not move it.
    /// </summary>
    internal static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
    {
      var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
      while (!condition())
      {
        // Tested only after the condition, so a condition that turns true right at the deadline
        // still counts.
        if (DateTime.UtcNow > until)
        {
          return false;
        }
        Thread.Sleep(20);
      }
      return true;
    }

    [Fact]
    public void StartReloadAndStop()
    {
      UMMain main = m_host.Main;
      Assert.False(ATLoaderServices.ShutDownRequested);
      // The loader must hand out this same instance under the user-manager names.
      Assert.Same(main, ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager));
      Assert.NotNull(MISUpdater.Instance);
      int groups = main.GroupGetAll().Count;
      Assert.True(main.GroupExists(ATServices.GroupXSUserGuid));

      // A reload must neither lose nor add groups.
      main.ReloadAll();
      Assert.Equal(groups, main.GroupGetAll().Count);
      Assert.NotNull(MISUpdater.Instance);

      // Stop clears the updater instance; Start builds a new UMMain with the same groups, and the
      // stop does not count as a shutdown request.
      UserManagerHost.Stop();
      Assert.Null(MISUpdater.Instance);
      UserManagerHost.Start();
      Assert.NotSame(main, UMMain.Instance);
      Assert.Equal(groups, UMMain.Instance.GroupGetAll().Count);
      Assert.False(ATLoaderServices.ShutDownRequested);
    }

    [Fact]
    public void GeneralSettingsAndProxyAddressSyncSettingsAreStored()
    {
      UMMain main = m_host.Main;
      var settings = main.GeneralSettings;
      // The value is flipped rather than set, so there is a real change whatever state earlier
      // tests left behind.
      settings.CreateUserByFirstLogin = !settings.CreateUserByFirstLogin;
      main.GeneralSettings = settings;
      Assert.Equal(settings.CreateUserByFirstLogin, main.GeneralSettings.CreateUserByFirstLogin);

      main.SetSyncADProxyAddressesSID("S-1-5-21-1-2-3");
      main.SetSyncADProxyAddressesDomainList(new StringCollection { "example.org", "example.net" });
      // A new settings object is expected to read the stored values, so these checks cover what
      // was stored, not only the setters.
      var stored = new USRGeneralSettings();
      Assert.Equal("S-1-5-21-1-2-3", stored.SyncADProxyAddressesSID);
      Assert.Equal(new[] { "example.org", "example.net" }, stored.SyncADProxyAddressesDomainList.Cast<string>());
      Assert.Equal("S-1-5-21-1-2-3", main.GetSyncADProxyAddressesSID());

      main.SetSyncADProxyAddressesFlag(true);
      Assert.True(main.GetSyncADProxyAddressesFlag());
      Assert.True(new USRGeneralSettings().SyncADProxyAddresses);
      // The flag is left off again for the other tests.
      main.SetSyncADProxyAddressesFlag(false);
      Assert.False(new USRGeneralSettings().SyncADProxyAddresses);
    }

    [Fact]
    public void HealthClientIsRegisteredAndCleansUpOnce()
    {
      UMMain main = m_host.Main;
      IATHealthClient client = main;
      Assert.Contains(client, ATHealthManagementServices.GetHealthManager().Clients);
      List<ATHealthResource> resources = client.GetRequiredResources();
      // Exactly one required resource is expected.
      ATHealthResource resource = Assert.Single(resources);
      Assert.NotNull(resource);

      // A manual trigger cleans nothing; an initial trigger reports Ok for the resource; after
      // Stop even an initial trigger gives an empty result.
      Assert.Empty(client.CleanUp(ATHealthTrigger.Manual, resources));
      Assert.Equal(ATHealthCleanUpResult.Ok, client.CleanUp(ATHealthTrigger.Initial, resources)[resource]);
      client.Stop();
      Assert.Empty(client.CleanUp(ATHealthTrigger.Initial, resources));
    }

    private sealed class EventObserver : IObserver<KeyValuePair<string, object>>
    {
      public readonly List<string> Events = new List<string>();
      /// <summary>
      /// The lock keeps adds from the event source apart from the test's own reads and Clear.
      /// </summary>
      public void OnNext(KeyValuePair<string, object> value) { lock (Events) Events.Add(value.Key); }
      public void OnError(Exception error) { }
      public void OnCompleted() { }
    }

    [Fact]
    public void EventsReachRegisteredModules()
    {
      UMMain main = m_host.Main;
      var observer = new EventObserver();
      string key = main.AddUserManagerEvents("EventTestModule");
      ATLoaderServices.RegisterObject("EventTestModule", key, observer);
      string domain = ATGeneralSettingsManager.Instance.XmppDomain;
      // Checked without waiting, so OnXmppDomainChanged must reach the registered observer before
      // the setter returns.
      ATGeneralSettingsManager.Instance.XmppDomain = "events.example";
      Assert.Contains("OnXmppDomainChanged", observer.Events);
      // Once removed, the observer must see nothing when the domain is restored; restoring also
      // undoes the change for other tests.
      main.RemoveUserManagerEvents(key);
      observer.Events.Clear();
      ATGeneralSettingsManager.Instance.XmppDomain = domain;
      Assert.Empty(observer.Events);

      var user = ATGuid.NewGuid();
      var clientConfig = (ClientConfigManager)ATLoaderServices.GetObject("ClientConfig", "ClientConfig.Manager");
      // Any guid will do: the change is expected to appear in the client-config manager's change
      // list with the LanguageId section, polled because it comes later.
      main.OnUserLanguageChanged(user);
      Assert.True(WaitFor(() => clientConfig.GetChanges().Any(c => c.UserGuid == user && c.Sections == CCServerSectionType.LanguageId)));

      ATOnWebUserDeletedEventArgs deleted = null;
      // The handler is attached before the guest is created and deleted, so the deletion event
      // cannot be missed.
      main.OnWebUserDeleted += (s, e) => deleted = e;
      ATUserSerial guest = main.WebUserCreate(ATServices.WebMeetingBranchGuid, WebGuest(main, "guest.events"), null, ATGuid.NewGuid(), ATGuid.EmptyGuid());
      main.WebUserDelete(guest.ObjectGuid, true);
      Assert.True(WaitFor(() => deleted != null));
    }

    internal static ATUserSerial WebGuest(UMMain main, string account)
    {
      // A new user in the web-meeting default group with just enough filled in for WebUserCreate;
      // the account also forms the mail address.
      ATUserSerial guest = main.UserGetNew(ATServices.WebMeetingDefaultGroupGuid, ATGuid.EmptyGuid());
      guest.FirstName = "Guest";
      guest.LastName = account;
      guest.AccountName = account;
      guest.Email = account + "@example.org";
      return guest;
    }
  }
}
