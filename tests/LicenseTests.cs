using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.User;
using Xunit;

namespace Tests
{
  // J12: licences and features; the licence server refuses every request.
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
      ATBranch branch = TestData.Branch(main, "j12.branch");
      ATConfigGroup cg = TestData.ConfigGroup(main, branch.ObjectGuid, "j12.cg");
      Assert.NotEqual(main.GetLicenseTimestamp(), main.GetLicenseTimestamp());
      Assert.False(string.IsNullOrEmpty(branch.LicenseTimestamp));

      ATUserSerial user = null;
      int refused = server.RefusedRequestCount;
      string log = TestData.CaptureErrors(() => user = TestData.User(main, cg.ObjectGuid, "j12.user"));
      Assert.Contains("Licence error. User: " + user.ObjectGuid, log);
      Assert.True(main.UserExists(user.ObjectGuid));
      Assert.Equal(1, main.BranchQuery(branch.ObjectGuid, true).UserCount);
      Assert.True(server.RefusedRequestCount > refused);

      log = TestData.CaptureErrors(() => main.LicenseReload());
      Assert.Contains("UserManager.LicenseReload: ids_EmptyResource: Licence error. Exception: Licence request refused", log);

      // Branch and config-group jobs that request licences again still do their work.
      branch = main.BranchQuery(branch.ObjectGuid);
      branch.Functions.Remove("Telephony");
      log = TestData.CaptureErrors(() => main.BranchUpdate(branch));
      Assert.Contains("Licence function error. Branch: " + branch.ObjectGuid, log);
      Assert.DoesNotContain("Telephony", main.ConfigGroupQuery(cg.ObjectGuid).Functions);
      cg = main.ConfigGroupQuery(cg.ObjectGuid);
      cg.Functions.Remove("Presence");
      log = TestData.CaptureErrors(() => main.ConfigGroupUpdate(cg, ATGuid.EmptyGuid(), null, null));
      Assert.Contains("Licence function error. Config group: " + cg.ObjectGuid, log);
      Assert.DoesNotContain("Presence", main.ConfigGroupQuery(cg.ObjectGuid).Functions);

      // Counts from the licence server are copied into the branches; unknown branches are skipped.
      var counts = new Dictionary<ATGuid, Dictionary<int, int>>
      {
        { branch.ObjectGuid, new Dictionary<int, int> { { 0, 10 }, { 27, 3 } } },
        { ATGuid.NewGuid(), new Dictionary<int, int> { { 0, 1 } } }
      };
      main.UpdateLicenseCountConfigured(counts);
      main.UpdateLicenseCountAssigned(counts);
      branch = main.BranchQuery(branch.ObjectGuid);
      Assert.Equal(new[] { 10, 3, 0, 10, 3 }, new[] { branch.LicenseCountFoundation, branch.LicenseCountVoicemail, branch.LicenseCountFax, branch.LicenseCountFoundationAssigned, branch.LicenseCountVoicemailAssigned });

      main.UserDelete(user.ObjectGuid);
      Assert.False(main.UserExists(user.ObjectGuid));
      main.BranchDelete(branch.ObjectGuid);
    }

    [Fact]
    public void FunctionsAreMappedToFeatures()
    {
      UMMain main = m_host.Main;
      Assert.Equal(new[] { ATFeature.Telephony, ATFeature.Conferencing, ATFeature.AnyDevice, ATFeature.Softphone, ATFeature.Fax },
        main.FunctionsToFeatures(new[] { "Telephony", "Fax", "Announcement" }, null).ToArray());

      var defined = main.FunctionsToDefinedFeatures(new[] { "Telephony", "Client", "Fax", "ContactList" });
      Assert.Equal(new[] { ATFeature.Fax, ATFeature.Telephony }, defined.Item1.OrderBy(f => f.ToString()).ToArray());
      Assert.Equal(new[] { ATFeature.Conferencing, ATFeature.AnyDevice, ATFeature.Softphone, ATFeature.DesktopClient, ATFeature.MobileClient, ATFeature.Dashboard, ATFeature.TeamPanel },
        defined.Item2.ToArray());
    }
  }
}
