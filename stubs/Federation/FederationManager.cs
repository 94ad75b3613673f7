// Stand-in for the host server's federation module ("Federation", ATLoaderServices.ObjectFederationSettingsManager):
// federation templates kept in the common template manager (category "Federation"); federation is
// activated only when the settings file says so (ATConfigFile.IsFederationActivated).
using System;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas.Federation
{
  public class ATFederationTemplate
  {
    public ATFederationTemplate(string a_name, string a_description)
    {
      Name = a_name ?? string.Empty;
      Description = a_description ?? string.Empty;
    }

    // Guid of the stored template; empty until it is saved.
    public ATGuid TemplateGuid { get; internal set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public ATGuid GuidTemplateContainer { get; set; }
  }

  public interface IFederationTemplateManager
  {
    ATGuid SaveTemplate(ATFederationTemplate a_template);
  }

  public interface IFederationSettingsManager
  {
    bool IsActivated();
  }

  public class FederationManager : IFederationTemplateManager, IFederationSettingsManager
  {
    public const string TemplateCategory = "Federation";

    public ATGuid SaveTemplate(ATFederationTemplate a_template)
    {
      if (a_template == null)
      {
        throw new ArgumentNullException("a_template");
      }
      a_template.TemplateGuid = ModuleTemplates.Save(TemplateCategory, a_template.TemplateGuid, a_template.Name,
        a_template.Description, a_template.GuidTemplateContainer, null);
      return a_template.TemplateGuid;
    }

    public bool IsActivated()
    {
      return ATConfigFile.IsFederationActivated;
    }
  }
}
