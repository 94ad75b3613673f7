/*
 * Exercises web (conference) users on the shared host: creation in the web-meeting branch,
 * conference and organizer lookup, saving, language, deletion by user, by conference and in bulk,
 * and removal of expired users. Both tests share one UMMain from HostFixture, so each test either
 * deletes the users it creates or relies on later bulk deletion. The expiry test also changes a
 * global config value and restores it in a finally block, so later tests in the collection see the
 * default again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Web (conference) users, through the start.
  [Collection("Host")]
  public class WebUserTests
  {
    /// <summary>
    /// Supplied by xUnit from the "Host" collection, so every test here works against the same
    /// running host and its user map.
    /// </summary>
    private readonly HostFixture m_host;

    public WebUserTests(HostFixture host)
    {
      m_host = host;
    }

    private static ATUserSerial Create(UMMain main, string account, ATGuid conference, ATGuid organizer)
    {
      return main.WebUserCreate(ATServices.WebMeetingBranchGuid, StartTests.WebGuest(main, account), null, conference, organizer);
    }

    // What the expiry timer of the web-user manager calls.
    private static void RunExpiry(object manager)
    {
      manager.GetType().GetMethod("EventQueue_OnDequeueEvents", BindingFlags.Instance | BindingFlags.NonPublic)
        .Invoke(manager, new object[] { new List<bool> { true } });
    }

    [Fact]
    public void WebUsersAreCreatedSavedFoundAndDeleted()
    {
      UMMain main = m_host.Main;
      ATGuid conference = ATGuid.NewGuid(), organizer = ATGuid.NewGuid(), other = ATGuid.NewGuid();
      ATUserSerial a = Create(main, "web.a", conference, organizer);
      ATUserSerial b = Create(main, "web.b", conference, ATGuid.EmptyGuid());
      ATUserSerial c = Create(main, "web.c", other, ATGuid.EmptyGuid());
      Assert.True(main.IsWebUserCreated(a.ObjectGuid));
      // Creation in any branch other than the web-meeting branch must throw, even with otherwise
      // valid arguments.
      Assert.Throws<ATUserException>(() => main.WebUserCreate(ATServices.CallCenterBranchGuid, StartTests.WebGuest(main, "web.x"), null, conference, organizer));

      ATGuid found;
      Assert.True(main.WebUserGetConference(a.ObjectGuid, out found));
      Assert.Equal(conference, found);
      Assert.Equal(organizer, main.WebUserGetConferenceOrganizer(a.ObjectGuid));

      a.LastName = "Renamed";
      a.Email = "renamed@example.org";
      string previous;
      // The out value carries the email held before the save, which is why it still shows the
      // address the guest was created with rather than the new one.
      ATUserSerial saved = main.WebUserSave(a, null, out previous);
      Assert.Equal("web.a@example.org", previous);
      Assert.Equal("Renamed", saved.LastName);
      main.WebUserSetLanguage(a.ObjectGuid, "de");
      Assert.Equal("de", main.Cfg.CollectUser.GetUserFromMap(a.ObjectGuid, ATUserIncludeFlag.WebUser).Language);

      // Deleted at once: gone, yet its conference is still known among the soft-deleted.
      main.WebUserDelete(a.ObjectGuid, true);
      Assert.False(main.IsWebUserCreated(a.ObjectGuid));
      // The trailing true widens the lookup to soft-deleted users; without it this call would fail
      // now that the user is gone.
      Assert.True(main.WebUserGetConference(a.ObjectGuid, out found, true));
      Assert.Equal(organizer, main.WebUserGetConferenceOrganizer(a.ObjectGuid, true));

      // By conference: only that conference's users are marked to go after their sessions close,
      // and only they lose their refresh tokens.
      Guid session = Guid.NewGuid();
      string token, reason;
      main.AddOrUpdateJwtRefreshToken(b.ObjectGuid, session, "b", TimeSpan.FromMinutes(5));
      main.AddOrUpdateJwtRefreshToken(c.ObjectGuid, session, "c", TimeSpan.FromMinutes(5));
      main.WebUserDeleteByConference(conference);
      // A DtToDelete other than DateTime.MinValue means the user is scheduled for removal, not
      // removed yet.
      Assert.NotEqual(DateTime.MinValue, main.Cfg.CollectUser.GetUserFromMap(b.ObjectGuid, ATUserIncludeFlag.WebUser).DtToDelete);
      Assert.Equal(DateTime.MinValue, main.Cfg.CollectUser.GetUserFromMap(c.ObjectGuid, ATUserIncludeFlag.WebUser).DtToDelete);
      Assert.False(main.GetJwtRefreshToken(b.ObjectGuid, session, out token, out reason));
      Assert.True(main.GetJwtRefreshToken(c.ObjectGuid, session, out token, out reason));

      main.WebUserDeleteAll();
      Assert.False(main.IsWebUserCreated(b.ObjectGuid));
      Assert.False(main.IsWebUserCreated(c.ObjectGuid));
    }

    [Fact]
    public void ExpiredWebUsersAreRemoved()
    {
      UMMain main = m_host.Main;
      // With a one-hour limit, users stamped two hours back are over it and a user stamped now is
      // under it.
      ATConfigFile.WebMeetingUserExpiredHours = 1;
      try
      {
        ATUserSerial old = Create(main, "web.old", ATGuid.NewGuid(), ATGuid.EmptyGuid());
        ATUserSerial young = Create(main, "web.young", ATGuid.NewGuid(), ATGuid.EmptyGuid());
        ATUserSerial gone = Create(main, "web.gone", ATGuid.NewGuid(), ATGuid.EmptyGuid());
        foreach (ATUserSerial user in new[] { old, gone })
        {
          // The user is fetched from the map so its timestamps are changed in place before the
          // expiry pass reads them.
          main.Cfg.CollectUser.GetUserFromMap(user.ObjectGuid, ATUserIncludeFlag.WebUser).SetTimeStamps(DateTime.UtcNow.AddHours(-2));
        }
        main.WebUserDelete(gone.ObjectGuid, true);

        var deleted = new List<ATGuid>();
        EventHandler<ATOnWebUserDeletedEventArgs> handler = (s, e) => { lock (deleted) deleted.AddRange(e.Users.Keys); };
        main.OnWebUserDeleted += handler;
        RunExpiry(main.TempWebUserManager);

        Assert.False(main.IsWebUserCreated(old.ObjectGuid));
        Assert.True(main.IsWebUserCreated(young.ObjectGuid));
        ATGuid conference;
        // The soft-deleted user was also older than the limit, so the pass purges it from the
        // soft-deleted records as well.
        Assert.False(main.WebUserGetConference(gone.ObjectGuid, out conference, true));
        // The deleted event may arrive on another thread, so the test polls and locks the list
        // that the handler fills.
        Assert.True(StartTests.WaitFor(() => { lock (deleted) return deleted.Contains(old.ObjectGuid); }));
        main.OnWebUserDeleted -= handler;
        main.WebUserDelete(young.ObjectGuid, true);
      }
      finally
      {
        // Setting the key to null returns the expiry hours to the default for the tests that run
        // after this one.
        ATConfigFile.Set(ATConfigFile.KeyWebMeetingUserExpiredHours, null);
      }
    }
  }
}
