// Stand-in for the host server's contact-list module ("ContactList", "ContactList.Manager"):
// contact-list templates (kept in the common template manager, category "ContactList"); in memory:
// per-user contact-list settings and the notices it is given (master-data changes, removals of a
// user from all contact lists). There are no contact lists here: a removal affects no owner.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.ContactList
{
  public class ATCLContactListTemplateSerial
  {
    public ATCLContactListTemplateSerial()
    {
      Name = string.Empty;
      Description = string.Empty;
      DefaultRelationshipForExternal = ATUserRelationshipType.ExternalPerson;
      DefaultRelationshipForOtherBranches = ATUserRelationshipType.ExternalPerson;
      DefaultRelationshipForOwnBranch = ATUserRelationshipType.Coworker;
    }

    // Guid of the stored template; empty until it is saved.
    public ATGuid TemplateGuid { get; internal set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public ATGuid GuidTemplateContainer { get; set; }
    public ATUserRelationshipType DefaultRelationshipForExternal { get; set; }
    public ATUserRelationshipType DefaultRelationshipForOtherBranches { get; set; }
    public ATUserRelationshipType DefaultRelationshipForOwnBranch { get; set; }

    // Takes over the settings of another template; identity, name and container stay.
    public void CopyValuesFrom(ATCLContactListTemplateSerial a_other)
    {
      if (a_other == null)
      {
        throw new ArgumentNullException("a_other");
      }
      DefaultRelationshipForExternal = a_other.DefaultRelationshipForExternal;
      DefaultRelationshipForOtherBranches = a_other.DefaultRelationshipForOtherBranches;
      DefaultRelationshipForOwnBranch = a_other.DefaultRelationshipForOwnBranch;
    }
  }

  public class ATCLContactListUserSettingsSerial
  {
    public ATCLContactListUserSettingsSerial()
    {
      DefaultRelationshipFromTemplate = true;
      DefaultRelationshipMode = ATUserRelationshipMode.Unlimited;
    }

    public bool AllowDefaultRelationship { get; set; }
    public bool DefaultRelationshipFromTemplate { get; set; }
    public ATUserRelationshipMode DefaultRelationshipMode { get; set; }

    internal ATCLContactListUserSettingsSerial Copy()
    {
      return (ATCLContactListUserSettingsSerial)MemberwiseClone();
    }
  }

  public interface IATCLTemplateManager
  {
    ATCLContactListTemplateSerial TemplateNew();
    List<ATCLContactListTemplateSerial> TemplateQuery(ATTemplateQueryParam a_param, string a_value);
    ATGuid TemplateSave(ATCLContactListTemplateSerial a_template, bool a_informClients, bool a_updateUsers);
    void TemplateRemove(ATGuid a_guid);
  }

  public interface IATCLUserManager
  {
    ATCLContactListUserSettingsSerial UserContactListConfigQuery(ATGuid a_userGuid);
    void UserContactListConfigSave(ATGuid a_userGuid, ATCLContactListUserSettingsSerial a_settings);
  }

  public interface IATCLSrvManager
  {
    void OnMasterDataChanged(ATGuid a_userGuid);
    void OnMasterDataChanged(bool a_notifyClients, IEnumerable<ATGuid> a_userGuids);
    void EfRemoveUserContactFromAllContactLists(ATGuid a_userGuid, string a_serverTimestamp, ref List<ATGuid> a_affectedUsers);
  }

  public class ContactListManager : IATCLTemplateManager, IATCLUserManager, IATCLSrvManager
  {
    public const string TemplateCategory = "ContactList";

    private readonly Dictionary<ATGuid, ATCLContactListUserSettingsSerial> m_userSettings =
      new Dictionary<ATGuid, ATCLContactListUserSettingsSerial>();
    private readonly List<ATGuid> m_masterDataChanged = new List<ATGuid>();
    private readonly List<ATGuid> m_removedContacts = new List<ATGuid>();

    #region templates

    public ATCLContactListTemplateSerial TemplateNew()
    {
      return new ATCLContactListTemplateSerial();
    }

    // Category: all contact-list templates; every other parameter: the template with that guid.
    public List<ATCLContactListTemplateSerial> TemplateQuery(ATTemplateQueryParam a_param, string a_value)
    {
      List<ATCLContactListTemplateSerial> result = new List<ATCLContactListTemplateSerial>();
      if (a_param == ATTemplateQueryParam.Category)
      {
        if (a_value == TemplateCategory)
        {
          foreach (ATTemplate template in ModuleTemplates.GetAll(TemplateCategory))
          {
            result.Add(FromTemplate(template));
          }
        }
        return result;
      }

      ATGuid guid;
      if (ATGuid.TryParse(a_value, out guid))
      {
        ATTemplate template = ModuleTemplates.Get(TemplateCategory, guid);
        if (template != null)
        {
          result.Add(FromTemplate(template));
        }
      }
      return result;
    }

    public ATGuid TemplateSave(ATCLContactListTemplateSerial a_template, bool a_informClients, bool a_updateUsers)
    {
      if (a_template == null)
      {
        throw new ArgumentNullException("a_template");
      }
      Dictionary<string, string> values = new Dictionary<string, string>
      {
        { "DefaultRelationshipForExternal", a_template.DefaultRelationshipForExternal.ToString() },
        { "DefaultRelationshipForOtherBranches", a_template.DefaultRelationshipForOtherBranches.ToString() },
        { "DefaultRelationshipForOwnBranch", a_template.DefaultRelationshipForOwnBranch.ToString() }
      };
      a_template.TemplateGuid = ModuleTemplates.Save(TemplateCategory, a_template.TemplateGuid, a_template.Name,
        a_template.Description, a_template.GuidTemplateContainer, values);
      return a_template.TemplateGuid;
    }

    public void TemplateRemove(ATGuid a_guid)
    {
      if (ModuleTemplates.Get(TemplateCategory, a_guid) != null)
      {
        ModuleTemplates.Delete(a_guid);
      }
    }

    private static ATCLContactListTemplateSerial FromTemplate(ATTemplate a_template)
    {
      ATCLContactListTemplateSerial serial = new ATCLContactListTemplateSerial();
      serial.TemplateGuid = a_template.Guid;
      serial.Name = a_template.Name;
      serial.Description = a_template.Description;
      serial.GuidTemplateContainer = a_template.OwnerGuid;
      serial.DefaultRelationshipForExternal = Relationship(a_template, "DefaultRelationshipForExternal", serial.DefaultRelationshipForExternal);
      serial.DefaultRelationshipForOtherBranches = Relationship(a_template, "DefaultRelationshipForOtherBranches", serial.DefaultRelationshipForOtherBranches);
      serial.DefaultRelationshipForOwnBranch = Relationship(a_template, "DefaultRelationshipForOwnBranch", serial.DefaultRelationshipForOwnBranch);
      return serial;
    }

    private static ATUserRelationshipType Relationship(ATTemplate a_template, string a_unit, ATUserRelationshipType a_default)
    {
      ATUserRelationshipType value;
      return Enum.TryParse(ModuleTemplates.Value(a_template, a_unit, string.Empty), out value) ? value : a_default;
    }

    #endregion

    #region user settings

    // The user's settings; a user without own settings gets the defaults (relationship from the template).
    public ATCLContactListUserSettingsSerial UserContactListConfigQuery(ATGuid a_userGuid)
    {
      lock (m_userSettings)
      {
        ATCLContactListUserSettingsSerial settings;
        return m_userSettings.TryGetValue(a_userGuid, out settings) ? settings.Copy() : new ATCLContactListUserSettingsSerial();
      }
    }

    public void UserContactListConfigSave(ATGuid a_userGuid, ATCLContactListUserSettingsSerial a_settings)
    {
      if (a_settings == null)
      {
        throw new ArgumentNullException("a_settings");
      }
      lock (m_userSettings)
      {
        m_userSettings[a_userGuid] = a_settings.Copy();
      }
    }

    #endregion

    #region contact lists

    // Records the removal of the user from every contact list; no owner is affected, a_affectedUsers
    // is only created if null.
    public void EfRemoveUserContactFromAllContactLists(ATGuid a_userGuid, string a_serverTimestamp, ref List<ATGuid> a_affectedUsers)
    {
      if (a_affectedUsers == null)
      {
        a_affectedUsers = new List<ATGuid>();
      }
      lock (m_removedContacts)
      {
        m_removedContacts.Add(a_userGuid);
      }
    }

    // Users removed from all contact lists, in order of the requests.
    public List<ATGuid> RemovedContacts
    {
      get
      {
        lock (m_removedContacts)
        {
          return new List<ATGuid>(m_removedContacts);
        }
      }
    }

    #endregion

    #region master data

    public void OnMasterDataChanged(ATGuid a_userGuid)
    {
      lock (m_masterDataChanged)
      {
        m_masterDataChanged.Add(a_userGuid);
      }
    }

    // a_userGuids null: the master data of all users may have changed (no user is recorded).
    public void OnMasterDataChanged(bool a_notifyClients, IEnumerable<ATGuid> a_userGuids)
    {
      lock (m_masterDataChanged)
      {
        if (a_userGuids != null)
        {
          m_masterDataChanged.AddRange(a_userGuids);
        }
      }
    }

    // Users reported as changed, in order of the reports.
    public List<ATGuid> MasterDataChangedUsers
    {
      get
      {
        lock (m_masterDataChanged)
        {
          return new List<ATGuid>(m_masterDataChanged);
        }
      }
    }

    #endregion
  }
}
