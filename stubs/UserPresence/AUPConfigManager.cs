// Stand-in for the host server's presence module ("UserPresence", "AUPConfigManager"): presence
// templates kept in the common template manager (category "UserPresence"), and the rights a
// presence object defines.
using System;
using System.Collections;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.UserPresence;

namespace CALBEREL.Atlas.UserPresence
{
  public class AUPUserPresenceTemplateSerial
  {
    public AUPUserPresenceTemplateSerial()
    {
      Name = string.Empty;
      Description = string.Empty;
    }

    // Guid of the stored template; empty until it is saved.
    public ATGuid TemplateGuid { get; internal set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public ATGuid GuidTemplateContainer { get; set; }
  }

  public class AUPConfigManager : CALBEREL.Atlas.Config.IAUPConfigManager
  {
    public const string TemplateCategory = "UserPresence";
    public const string ObjectTypePresence = "calberelAtlasUserPresence";

    // The rights of a presence object (what others may see of and do with a user's presence and appointments).
    private static readonly string[] m_presenceRights =
    {
      "Appointment.RightCreate",
      "Appointment.RightModify",
      "Appointment.RightDelete",
      "Appointment.RightRead",
      "Appointment.ShowUserName",
      "Appointment.ShowUserEmail",
      "Appointment.ShowUserCompany",
      "Appointment.ShowInfoPublicCommonStatus",
      "Appointment.ShowInfoPublicTeamStatus",
      "Appointment.ShowInfoPublicAllStatus",
      "Appointment.ShowInfoPublicCompanyText",
      "Appointment.ShowInfoPublicTeamText",
      "Appointment.ShowInfoPublicProfileName",
      "Appointment.ShowInfoPublicPeriod",
      "Appointment.ShowInfoPublicCreator",
      "Appointment.ShowInfoPrivateCommonStatus",
      "Appointment.ShowInfoPrivateTeamStatus",
      "Appointment.ShowInfoPrivateAllStatus",
      "Appointment.ShowInfoPrivateCompanyText",
      "Appointment.ShowInfoPrivateTeamText",
      "Appointment.ShowInfoPrivateProfileName",
      "Appointment.ShowInfoPrivatePeriod",
      "Appointment.ShowInfoPrivateCreator",
      "AppointmentPattern.RightCreate",
      "AppointmentPattern.RightModify",
      "AppointmentPattern.RightDelete",
      "AppointmentPattern.RightRead",
      "AppointmentPattern.RightEnumerate"
    };

    public AUPUserPresenceTemplateSerial CreateTemplate()
    {
      return new AUPUserPresenceTemplateSerial();
    }

    public ATGuid SaveTemplate(AUPUserPresenceTemplateSerial a_template)
    {
      if (a_template == null)
      {
        throw new ArgumentNullException("a_template");
      }
      a_template.TemplateGuid = ModuleTemplates.Save(TemplateCategory, a_template.TemplateGuid, a_template.Name,
        a_template.Description, a_template.GuidTemplateContainer, null);
      return a_template.TemplateGuid;
    }

    public void DeleteTemplate(ATGuid a_guid)
    {
      if (ModuleTemplates.Get(TemplateCategory, a_guid) != null)
      {
        ModuleTemplates.Delete(a_guid);
      }
    }

    // A copy of the template in another template container.
    public ATGuid TemplateDuplicate(ATGuid a_from, ATGuid a_templateContainer)
    {
      ATTemplate source = ModuleTemplates.Get(TemplateCategory, a_from);
      if (source == null)
      {
        throw new ATException("Presence template " + a_from + " not found.");
      }
      AUPUserPresenceTemplateSerial copy = new AUPUserPresenceTemplateSerial();
      copy.Name = source.Name;
      copy.Description = source.Description;
      copy.GuidTemplateContainer = a_templateContainer;
      return SaveTemplate(copy);
    }

    // Right name -> ATRightAttribute for the presence object type; empty for any other type.
    public Hashtable GetRightAttributes(string a_objectType)
    {
      Hashtable rights = new Hashtable();
      if (a_objectType == ObjectTypePresence)
      {
        foreach (string right in m_presenceRights)
        {
          ATRightAttribute attribute = new ATRightAttribute(right);
          attribute.DisplNameIds = "UserPresence:ids_right" + right.Replace(".", string.Empty);
          attribute.DescriptionStr = string.Empty;
          rights[right] = attribute;
        }
      }
      return rights;
    }
  }
}

namespace CALBEREL.Atlas.Config
{
  public interface IAUPConfigManager
  {
    AUPUserPresenceTemplateSerial CreateTemplate();
    ATGuid SaveTemplate(AUPUserPresenceTemplateSerial a_template);
    void DeleteTemplate(ATGuid a_guid);
    ATGuid TemplateDuplicate(ATGuid a_from, ATGuid a_templateContainer);
    Hashtable GetRightAttributes(string a_objectType);
  }
}
