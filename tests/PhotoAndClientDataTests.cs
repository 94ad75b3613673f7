/*
 * Checks that per-user photos and client data are saved, read back and kept apart per user, and
 * that they survive ReloadAll. The photo test also polls the contact-list manager for the saving
 * user, since that save passed InformContactListSrv. Text turns a client-data dictionary into a
 * key-sorted string, so the asserts do not depend on dictionary order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Photos, client data: kept in the users' own-settings objects.
  [Collection("Host")]
  public class PhotoAndClientDataTests
  {
    private readonly HostFixture m_host;

    public PhotoAndClientDataTests(HostFixture host)
    {
      m_host = host;
    }

    [Fact]
    public void PhotoIsSavedReadBackReplacedAndDeleted()
    {
      UMMain main = m_host.Main;
      ATGuid[] u;
      TestData.Users(main, "photo", out u, "anna", "ben");
      ATGuid anna = u[0], ben = u[1];
      // Only compared byte for byte; the values carry no meaning for the test.
      var photo = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };

      Assert.Null(main.PhotoGet(ben));
      main.PhotoSave(anna, photo, ATUserSaveFlag.InformContactListSrv);
      // The caller's array is changed after the save; the assert below expects the stored photo to
      // keep the bytes as they were saved.
      photo[4] = 0xFF;
      Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 }, main.PhotoGet(anna));
      Assert.Null(main.PhotoGet(ben));
      var contactLists = (ContactListManager)ATLoaderServices.GetObject("ContactList", "ContactList.Manager");
      // Polled because the notice is expected to reach the contact-list manager some time after
      // the save returns.
      Assert.True(StartTests.WaitFor(() => contactLists.MasterDataChangedUsers.Contains(anna)));

      // Saved with no flag and then reloaded: the replacement must survive ReloadAll.
      main.PhotoSave(anna, new byte[] { 7, 8 }, ATUserSaveFlag.None);
      main.ReloadAll();
      Assert.Equal(new byte[] { 7, 8 }, main.PhotoGet(anna));
      // Saving null removes the photo, so it then reads as null, like for a user who never had
      // one.
      main.PhotoSave(anna, null, ATUserSaveFlag.None);
      Assert.Null(main.PhotoGet(anna));
    }

    private static string Text(Dictionary<string, string> data)
    {
      // A null dictionary stays null, so it can be told apart from an empty one, which gives "";
      // {theme=dark, layout=wide} gives "layout=wide;theme=dark".
      return data == null ? null : string.Join(";", data.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + kv.Value));
    }

    [Fact]
    public void ClientDataIsSavedMergedReplacedAndUpdated()
    {
      UMMain main = m_host.Main;
      ATGuid[] u;
      TestData.Users(main, "cdata", out u, "anna", "ben");
      ATGuid anna = u[0], ben = u[1];

      main.ClientDataSave(anna, new Dictionary<string, string> { { "layout", "wide" }, { "theme", "dark" } });
      // Without the third argument the save merges: theme is overwritten, layout kept and zoom
      // added.
      main.ClientDataSave(anna, new Dictionary<string, string> { { "theme", "light" }, { "zoom", "2" } });
      Assert.Equal("layout=wide;theme=light;zoom=2", Text(main.ClientDataGet(anna)));
      var zoom = new Dictionary<string, string> { { "zoom", "3" } };
      // False replaces the whole set, dropping layout and theme; changing zoom afterwards must not
      // reach the stored value.
      main.ClientDataSave(anna, zoom, false);
      zoom["zoom"] = "4";
      Assert.Equal("zoom=3", Text(main.ClientDataGet(anna)));

      // The callback's return decides whether its change is kept: true stores pinned, false throws
      // away zoom=9, so zoom stays 3.
      main.ClientDataUpdate(anna, data => { data["pinned"] = "ben"; return true; });
      main.ClientDataUpdate(anna, data => { data["zoom"] = "9"; return false; });
      Assert.Equal("pinned=ben;zoom=3", Text(main.ClientDataGet(anna)));
      // For a user with no data yet the callback still gets a dictionary to fill, and its entry is
      // stored.
      main.ClientDataUpdate(ben, data => { data["first"] = "1"; return true; });
      Assert.Equal("first=1", Text(main.ClientDataGet(ben)));

      // a harmless mistake: no data
      Assert.Throws<ArgumentNullException>(() => main.ClientDataSave(ben, null));
      // After the refused null save, a reload shows both users' data as it was.
      main.ReloadAll();
      Assert.Equal("pinned=ben;zoom=3", Text(main.ClientDataGet(anna)));
      Assert.Equal("first=1", Text(main.ClientDataGet(ben)));
    }
  }
}
