/*
 * Tests licence handling against a licence server that refuses every request. A refusal is logged
 * with the user's guid, but user creation still succeeds; a reload logs the refusal; and licence
 * counts handed in per branch are copied into that branch. TestData.CaptureErrors returns the
 * error log written during the action, and the assertions search that log.
 */
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // Licences and features; the licence server refuses every request.
  [Collection("Host")]
  public class LicenseTests
  {
    private readonly HostFixture m_host;

    public LicenseTests(HostFixture host)
    {
      m_host = host;
    }

    [Fact]
    public void RefusedLicencesAreReportedAndBlockNoJob()
    {
      UMMain main = m_host.Main;
      ATLicenseServer server = ATLicenseServices.GetLicenseServer2();
      ATBranch branch = TestData.Branch(main, "lic.branch");
      ATConfigGroup cg = TestData.ConfigGroup(main, branch.ObjectGuid, "lic.cg");
      // Two consecutive timestamps differ, and a new branch is given a timestamp.
      Assert.NotEqual(main.GetLicenseTimestamp(), main.GetLicenseTimestamp());
      Assert.False(string.IsNullOrEmpty(branch.LicenseTimestamp));

      ATUserSerial user = null;
      int refused = server.RefusedRequestCount;
      string log = TestData.CaptureErrors(() => user = TestData.User(main, cg.ObjectGuid, "lic.user"));
      Assert.Contains("Licence error. User: " + user.ObjectGuid, log);
      Assert.True(main.UserExists(user.ObjectGuid));
      Assert.Equal(1, main.BranchQuery(branch.ObjectGuid, true).UserCount);
      // Each refusal is counted by the server, while the user still exists and is counted in the
      // branch.
      Assert.True(server.RefusedRequestCount > refused);

      log = TestData.CaptureErrors(() => main.LicenseReload());
      Assert.Contains("UserManager.LicenseReload: ids_EmptyResource: Licence error. Exception: Licence request refused", log);

      // Counts from the licence server are copied into the branches; unknown branches are skipped.
      var counts = new Dictionary<ATGuid, Dictionary<int, int>>
      {
        { branch.ObjectGuid, new Dictionary<int, int> { { 0, 10 }, { 27, 3 } } },
        { ATGuid.NewGuid(), new Dictionary<int, int> { { 0, 1 } } }
      };
      // The assertion expects key 0 to feed the foundation counts and key 27 the voicemail counts,
      // while the absent fax count stays 0; the entry for the unknown branch is skipped without
      // error.
      main.UpdateLicenseCountConfigured(counts);
      main.UpdateLicenseCountAssigned(counts);
      branch = main.BranchQuery(branch.ObjectGuid);
      // The configured and assigned counts are both 10 and 3 because the same dictionary was
      // passed to both updates.
      Assert.Equal(new[] { 10, 3, 0, 10, 3 }, new[] { branch.LicenseCountFoundation, branch.LicenseCountVoicemail, branch.LicenseCountFax, branch.LicenseCountFoundationAssigned, branch.LicenseCountVoicemailAssigned });

      // The user is deleted before its branch.
      main.UserDelete(user.ObjectGuid);
      Assert.False(main.UserExists(user.ObjectGuid));
      main.BranchDelete(branch.ObjectGuid);
    }
  }
}
