// Stand-in for the host server's template manager contract, as the component calls it.
using System.Collections;

namespace CALBEREL.Atlas.Template
{
  public interface IATTemplateManager
  {
    ATGuid TemplateCreate(ATTemplate a_template);
    ATGuid TemplateCreate(ATTemplate a_template, ATGuid a_templateContainerGuid);
    ATTemplate TemplateGet(ATGuid a_templateGuid);
    void TemplateSave(ATTemplate a_template);
    void TemplateSave(ATTemplate a_template, ATGuid a_templateContainerGuid);
    void TemplateDelete(ATGuid a_templateGuid);
    ATGuid TemplateDuplicate(ATGuid a_templateGuid, ATGuid a_templateContainerGuid);
    ArrayList Query(ATTemplateQueryParam a_param, string a_value);

    // The template of a category that applies to an object (user, config group, branch).
    ATTemplate GetTemplateOfCategory(ATGuid a_ownerGuid, string a_category);
    ATTemplateCollector GetTemplateCollector(ATGuid a_objectGuid);
    void SetTemplateCollector(ATGuid a_objectGuid, ATTemplateCollector a_collector);

    // A value of a template (a_templateGuid, or else the template of a_category that applies to
    // a_configGroupGuid) at a unit path such as "Telephony/CFG/General/ConferencingEnabled".
    string GetLicenseValueFromTemplate(ATGuid a_configGroupGuid, string a_category, string a_path, ATGuid a_templateGuid);
  }
}
