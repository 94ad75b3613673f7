using System;
using System.Collections.Generic;
using System.IO;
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

    // What the component logs (standard error) while a_action runs.
    private static string Log(Action a_action)
    {
      TextWriter error = Console.Error;
      var log = new StringWriter();
      Console.SetError(log);
      try
      {
        a_action();
      }
      finally
      {
        Console.SetError(error);
      }
      return log.ToString();
    }

    [Fact]
    public void RefusedLicencesAreReportedAndBlockNoJob()
    {
      UMMain main = m_host.Main;
      ATLicenseServer server = ATLicenseServices.GetLicenseServer2();
      ATBranch branch = BranchTests.CreateBranch(main, "j12.branch");
      ATConfigGroup cg = BranchTests.CreateConfigGroup(main, branch.ObjectGuid, "j12.cg");
      Assert.NotEqual(main.GetLicenseTimestamp(), main.GetLicenseTimestamp());
      Assert.False(string.IsNullOrEmpty(branch.LicenseTimestamp));

      ATUserSerial user = main.UserGetNew(cg.ObjectGuid, ATGuid.EmptyGuid());
      user.FirstName = "Lic";
      user.LastName = "Refused";
      user.Password = "j12-Secret";
      user.AccountName = user.XmppAccount = "j12.user@" + ATGeneralSettingsManager.Instance.XmppDomain;
      int refused = server.RefusedRequestCount;
      string log = Log(() => user.ObjectGuid = main.UserCreate(cg.ObjectGuid, user));
      Assert.Contains("Licence error. User: " + user.ObjectGuid, log);
      Assert.True(main.UserExists(user.ObjectGuid));
      Assert.Equal(1, main.BranchQuery(branch.ObjectGuid, true).UserCount);
      Assert.True(server.RefusedRequestCount > refused);

      log = Log(() => main.LicenseReload());
      Assert.Contains("UserManager.LicenseReload: ids_EmptyResource: Licence error. Exception: Licence request refused", log);

      // Branch and config-group jobs that request licences again still do their work.
      branch = main.BranchQuery(branch.ObjectGuid);
      branch.Functions.Remove("Telephony");
      log = Log(() => main.BranchUpdate(branch));
      Assert.Contains("Licence function error. Branch: " + branch.ObjectGuid, log);
      Assert.DoesNotContain("Telephony", main.ConfigGroupQuery(cg.ObjectGuid).Functions);
      cg = main.ConfigGroupQuery(cg.ObjectGuid);
      cg.Functions.Remove("Presence");
      log = Log(() => main.ConfigGroupUpdate(cg, ATGuid.EmptyGuid(), null, null));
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
