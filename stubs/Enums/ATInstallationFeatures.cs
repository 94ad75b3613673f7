// Stand-in for the host server's installation features: optional parts of an installation that
// ATInstallation.HasFeature reports.
namespace CALBEREL.Atlas
{
  public enum ATInstallationFeatures
  {
    Voicemail,
    Fax,
    Sms,
    MobileClient
  }
}
