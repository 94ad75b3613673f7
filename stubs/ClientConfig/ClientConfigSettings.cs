// Stand-in for the host server's client configuration settings template: which clients a config
// group offers (desktop "Commander", dashboard, mobile, team panel). Stored through the user
// settings manager like the other settings templates (category "Settings.ClientConfigSettings").
using CALBEREL.Atlas.Settings;

namespace CALBEREL.Atlas.ClientConfig
{
  public class ClientConfigSettings : ATSettingsBase
  {
    public ClientConfigSettings(ATGuid a_guid)
      : base(a_guid)
    {
      Commander = new ClientSwitch();
      Dashboard = new ClientSwitch();
      Mobile = new ClientSwitch();
      Teamview = new TeamviewSwitch();
    }

    public ClientSwitch Commander { get; private set; }
    public ClientSwitch Dashboard { get; private set; }
    public ClientSwitch Mobile { get; private set; }
    public TeamviewSwitch Teamview { get; private set; }

    protected override ATSettingsBase CopyDeep()
    {
      var copy = (ClientConfigSettings)base.CopyDeep();
      copy.Commander = new ClientSwitch { Available = Commander.Available };
      copy.Dashboard = new ClientSwitch { Available = Dashboard.Available };
      copy.Mobile = new ClientSwitch { Available = Mobile.Available };
      copy.Teamview = new TeamviewSwitch { PanelActive = Teamview.PanelActive };
      return copy;
    }

    // Clients are offered unless switched off.
    public class ClientSwitch
    {
      public bool Available { get; set; } = true;
    }

    public class TeamviewSwitch
    {
      public bool PanelActive { get; set; } = true;
    }
  }
}
