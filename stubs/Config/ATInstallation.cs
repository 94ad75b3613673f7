// Stand-in for the host server's installation facts, read from the settings file (ATConfigFile):
// - "InstalledFeatures": names of ATInstallationFeatures separated by commas; absent = all
//   features installed, empty = none;
// - "InstalledProduct": a name of ATProductCALBEREL, default Server;
// and the product codes of the licence server that users and branches are counted in.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.License;

namespace CALBEREL.Atlas
{
  public static class ATInstallation
  {
    public const string InstalledFeaturesKey = "InstalledFeatures";

    public static bool HasFeature(ATInstallationFeatures a_feature)
    {
      string text = ATConfigFile.GetValue(InstalledFeaturesKey);
      if (text == null)
      {
        return true;
      }
      return text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
        .Any(name => string.Equals(name.Trim(), a_feature.ToString(), StringComparison.OrdinalIgnoreCase));
    }
  }

  public enum ATProductCALBEREL
  {
    Server,
    CollaborationSuite
  }

  public class ATProductInfoFromRegistry
  {
    public const string InstalledProductKey = "InstalledProduct";

    public ATProductCALBEREL GetInstalledProduct()
    {
      return ATConfigFile.GetEnum(InstalledProductKey, ATProductCALBEREL.Server);
    }
  }

  public static class ATProductCode
  {
    // The user product codes a user may hold; all of them are released when a user's licences go.
    public static List<int> GetUserCodesToRelease()
    {
      return new List<int>
      {
        ATLicenseServer.CodeFoundation,
        ATLicenseServer.CodeFeature,
        ATLicenseServer.CodeFax,
        ATLicenseServer.CodeVoicemail,
        ATLicenseServer.CodeSms
      };
    }

    // The product codes a branch has a contingent for.
    public static List<int> GetBranchCodes()
    {
      return GetUserCodesToRelease();
    }
  }

  // General server settings: XmppDomain (setting "XmppDomain", default "ucserver.local"; setting
  // the property stores the value through ATConfigFile.Set and raises XmppDomainChanged when it
  // changes) and LicenseContingentsEnabled (setting "LicenseContingentsEnabled", default false).
  public class ATGeneralSettingsManager
  {
    public const string XmppDomainKey = "XmppDomain";
    public const string LicenseContingentsEnabledKey = "LicenseContingentsEnabled";
    public const string DefaultXmppDomain = "ucserver.local";

    private static readonly ATGeneralSettingsManager s_instance = new ATGeneralSettingsManager();
    private readonly object m_lock = new object();

    public static ATGeneralSettingsManager Instance
    {
      get { return s_instance; }
    }

    public event EventHandler XmppDomainChanged;

    public string XmppDomain
    {
      get
      {
        string domain = ATConfigFile.GetValue(XmppDomainKey);
        return string.IsNullOrWhiteSpace(domain) ? DefaultXmppDomain : domain.Trim();
      }
      set
      {
        if (string.IsNullOrWhiteSpace(value))
        {
          throw new ArgumentException("The XMPP domain must not be empty.", nameof(value));
        }
        bool changed;
        lock (m_lock)
        {
          changed = !string.Equals(XmppDomain, value.Trim(), StringComparison.OrdinalIgnoreCase);
          ATConfigFile.Set(XmppDomainKey, value.Trim());
        }
        if (changed)
        {
          XmppDomainChanged?.Invoke(this, EventArgs.Empty);
        }
      }
    }

    public bool LicenseContingentsEnabled
    {
      get { return ATConfigFile.GetBool(LicenseContingentsEnabledKey, false); }
      set { ATConfigFile.Set(LicenseContingentsEnabledKey, value ? "true" : "false"); }
    }
  }
}
