// Stand-in for the host server's unified-messaging module ("UMSModule", "UMS.UMSManagerServer"):
// its template manager keeps SMS, fax, voicemail, announcement and collaboration templates in the
// common template manager (one category each, one unit per value).
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.UMS.Config.User;

namespace CALBEREL.Atlas.UMS
{
  public interface IUMSManagerConfig
  {
    IUMSTemplateManager ManagerUMSTemplate { get; }
  }

  public class UMSManagerServer : IUMSManagerConfig
  {
    private readonly UMSTemplateManager m_templateManager = new UMSTemplateManager();

    public IUMSTemplateManager ManagerUMSTemplate
    {
      get { return m_templateManager; }
    }
  }
}

namespace CALBEREL.Atlas.UMS.Config.User
{
  // What the UMS templates have in common.
  public abstract class UMSTemplateSerial
  {
    protected UMSTemplateSerial()
    {
      Name = string.Empty;
      Description = string.Empty;
    }

    // Guid of the stored template; empty until it is saved.
    public ATGuid TemplateGuid { get; internal set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public ATGuid GuidTemplateContainer { get; set; }

    internal abstract string Category { get; }
    internal abstract Dictionary<string, string> GetValues();
    internal abstract void SetValues(ATTemplate a_template);
  }

  public class UMSSmsTemplateSerial : UMSTemplateSerial
  {
    internal const string CategoryName = "UMS.Sms";

    internal override string Category { get { return CategoryName; } }

    internal override Dictionary<string, string> GetValues()
    {
      return new Dictionary<string, string>();
    }

    internal override void SetValues(ATTemplate a_template)
    {
    }
  }

  public class UMSVoiceMailTemplateSerial : UMSTemplateSerial
  {
    internal const string CategoryName = "UMS.VoiceMail";

    internal override string Category { get { return CategoryName; } }

    internal override Dictionary<string, string> GetValues()
    {
      return new Dictionary<string, string>();
    }

    internal override void SetValues(ATTemplate a_template)
    {
    }
  }

  public class UMSFaxHeadline
  {
    public UMSFaxHeadline()
    {
      Headline = string.Empty;
    }

    public string Headline { get; set; }
  }

  public class UMSFaxCoverPage
  {
    public ATGuid DefaultCoverPage { get; set; }
  }

  public class UMSFaxTemplateSerial : UMSTemplateSerial
  {
    internal const string CategoryName = "UMS.Fax";

    public UMSFaxTemplateSerial()
    {
      FaxHeadline = new UMSFaxHeadline();
      DefaultCoverPage = new UMSFaxCoverPage();
    }

    public UMSFaxHeadline FaxHeadline { get; private set; }
    public UMSFaxCoverPage DefaultCoverPage { get; private set; }

    internal override string Category { get { return CategoryName; } }

    internal override Dictionary<string, string> GetValues()
    {
      return new Dictionary<string, string>
      {
        { "FaxHeadline", FaxHeadline.Headline },
        { "DefaultCoverPage", DefaultCoverPage.DefaultCoverPage.ToString() }
      };
    }

    internal override void SetValues(ATTemplate a_template)
    {
      FaxHeadline.Headline = ModuleTemplates.Value(a_template, "FaxHeadline", string.Empty);
      ATGuid coverPage;
      DefaultCoverPage.DefaultCoverPage = ATGuid.TryParse(ModuleTemplates.Value(a_template, "DefaultCoverPage", string.Empty), out coverPage)
        ? coverPage
        : ATGuid.EmptyGuid();
    }
  }

  public class UMSAnnouncementRuleTemplateSerial : UMSTemplateSerial
  {
    internal const string CategoryName = "UMS.Announcement";

    public UMSAnnouncementRuleTemplateSerial()
    {
      Language = string.Empty;
    }

    // Language of the announcements and whether the default rules are part of the template.
    public string Language { get; set; }
    public bool DefaultRules { get; set; }

    internal override string Category { get { return CategoryName; } }

    internal override Dictionary<string, string> GetValues()
    {
      return new Dictionary<string, string>
      {
        { "Language", Language },
        { "DefaultRules", DefaultRules.ToString() }
      };
    }

    internal override void SetValues(ATTemplate a_template)
    {
      Language = ModuleTemplates.Value(a_template, "Language", string.Empty);
      bool rules;
      DefaultRules = bool.TryParse(ModuleTemplates.Value(a_template, "DefaultRules", string.Empty), out rules) && rules;
    }
  }

  public class UMSCollaborationTemplateSerial : UMSTemplateSerial
  {
    internal const string CategoryName = "UMS.Collaboration";

    public UMSCollaborationTemplateSerial()
    {
      FastViewerIntranetServerAddress = string.Empty;
      FastViewerWebCollaborationLicenseKey = string.Empty;
    }

    public string FastViewerIntranetServerAddress { get; set; }
    public string FastViewerWebCollaborationLicenseKey { get; set; }

    internal override string Category { get { return CategoryName; } }

    internal override Dictionary<string, string> GetValues()
    {
      return new Dictionary<string, string>
      {
        { "FastViewerIntranetServerAddress", FastViewerIntranetServerAddress },
        { "FastViewerWebCollaborationLicenseKey", FastViewerWebCollaborationLicenseKey }
      };
    }

    internal override void SetValues(ATTemplate a_template)
    {
      FastViewerIntranetServerAddress = ModuleTemplates.Value(a_template, "FastViewerIntranetServerAddress", string.Empty);
      FastViewerWebCollaborationLicenseKey = ModuleTemplates.Value(a_template, "FastViewerWebCollaborationLicenseKey", string.Empty);
    }
  }

  public interface IUMSTemplateManager
  {
    UMSSmsTemplateSerial SmsTemplateNew();
    UMSFaxTemplateSerial FaxTemplateNew();
    UMSVoiceMailTemplateSerial VoiceMailTemplateNew();
    UMSAnnouncementRuleTemplateSerial AnnouncementTemplateDefaultNew(string a_language, bool a_addDefaultRules);
    UMSCollaborationTemplateSerial CollaborationTemplateNew();
    ATGuid TemplateSave(UMSTemplateSerial a_template, bool a_informClients);
    ATGuid FaxTemplateDuplicate(ATGuid a_from, ATGuid a_templateContainer, ATGuid a_configGroup);
    void TemplateRemove(ATGuid a_guid);
  }

  public class UMSTemplateManager : IUMSTemplateManager
  {
    private static readonly string[] m_categories =
    {
      UMSSmsTemplateSerial.CategoryName, UMSFaxTemplateSerial.CategoryName, UMSVoiceMailTemplateSerial.CategoryName,
      UMSAnnouncementRuleTemplateSerial.CategoryName, UMSCollaborationTemplateSerial.CategoryName
    };

    public UMSSmsTemplateSerial SmsTemplateNew()
    {
      return new UMSSmsTemplateSerial();
    }

    public UMSFaxTemplateSerial FaxTemplateNew()
    {
      return new UMSFaxTemplateSerial();
    }

    public UMSVoiceMailTemplateSerial VoiceMailTemplateNew()
    {
      return new UMSVoiceMailTemplateSerial();
    }

    public UMSAnnouncementRuleTemplateSerial AnnouncementTemplateDefaultNew(string a_language, bool a_addDefaultRules)
    {
      UMSAnnouncementRuleTemplateSerial template = new UMSAnnouncementRuleTemplateSerial();
      template.Language = a_language ?? string.Empty;
      template.DefaultRules = a_addDefaultRules;
      return template;
    }

    public UMSCollaborationTemplateSerial CollaborationTemplateNew()
    {
      return new UMSCollaborationTemplateSerial();
    }

    public ATGuid TemplateSave(UMSTemplateSerial a_template, bool a_informClients)
    {
      if (a_template == null)
      {
        throw new ArgumentNullException("a_template");
      }
      a_template.TemplateGuid = ModuleTemplates.Save(a_template.Category, a_template.TemplateGuid, a_template.Name,
        a_template.Description, a_template.GuidTemplateContainer, a_template.GetValues());
      return a_template.TemplateGuid;
    }

    // A copy of the fax template in another template container (of config group a_configGroup).
    public ATGuid FaxTemplateDuplicate(ATGuid a_from, ATGuid a_templateContainer, ATGuid a_configGroup)
    {
      ATTemplate source = ModuleTemplates.Get(UMSFaxTemplateSerial.CategoryName, a_from);
      if (source == null)
      {
        throw new ATException("Fax template " + a_from + " not found.");
      }
      UMSFaxTemplateSerial copy = new UMSFaxTemplateSerial();
      copy.Name = source.Name;
      copy.Description = source.Description;
      copy.SetValues(source);
      copy.GuidTemplateContainer = a_templateContainer;
      return TemplateSave(copy, false);
    }

    public void TemplateRemove(ATGuid a_guid)
    {
      foreach (string category in m_categories)
      {
        if (ModuleTemplates.Get(category, a_guid) != null)
        {
          ModuleTemplates.Delete(a_guid);
          return;
        }
      }
    }
  }
}
