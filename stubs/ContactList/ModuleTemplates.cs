// Stand-in helper for the host server's module template managers (contact list, UMS, presence,
// federation): like the component's own template users, each module keeps its templates in the
// server's common template manager as an ATTemplate of its own category with one unit per value.
// So the common manager's duplicate/delete/query work on them too.
using System.Collections;
using System.Collections.Generic;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas
{
  internal static class ModuleTemplates
  {
    private static IATTemplateManager Manager
    {
      get
      {
        IATTemplateManager manager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameTemplateManager) as IATTemplateManager;
        if (manager == null)
        {
          throw new ATException("Null reference IATTemplateManager.");
        }
        return manager;
      }
    }

    private static string UnitPath(string a_category, string a_unit)
    {
      return a_category + "/CFG/" + a_unit;
    }

    // Creates the template (empty a_guid) or overwrites it; returns its guid.
    internal static ATGuid Save(string a_category, ATGuid a_guid, string a_name, string a_description, ATGuid a_container, IDictionary<string, string> a_values)
    {
      IATTemplateManager manager = Manager;
      ATTemplate template = a_guid.IsEmptyGuid ? null : manager.TemplateGet(a_guid);
      bool create = template == null;
      if (create)
      {
        template = new ATTemplate();
      }

      ATTemplateUnitCollection units = new ATTemplateUnitCollection();
      if (a_values != null)
      {
        foreach (KeyValuePair<string, string> kv in a_values)
        {
          units.Add(new ATTemplateUnit(UnitPath(a_category, kv.Key), kv.Value ?? string.Empty, false, 1));
        }
      }
      template.Units = units;
      template.Name = a_name ?? string.Empty;
      template.Description = a_description ?? string.Empty;
      template.Category = a_category;

      if (create)
      {
        return a_container.IsEmptyGuid ? manager.TemplateCreate(template) : manager.TemplateCreate(template, a_container);
      }
      if (a_container.IsEmptyGuid)
      {
        manager.TemplateSave(template);
      }
      else
      {
        manager.TemplateSave(template, a_container);
      }
      return a_guid;
    }

    // The template of this category with that guid, or null.
    internal static ATTemplate Get(string a_category, ATGuid a_guid)
    {
      if (a_guid.IsEmptyGuid)
      {
        return null;
      }
      ATTemplate template = Manager.TemplateGet(a_guid);
      return template != null && template.Category == a_category ? template : null;
    }

    internal static List<ATTemplate> GetAll(string a_category)
    {
      List<ATTemplate> result = new List<ATTemplate>();
      ArrayList list = Manager.Query(ATTemplateQueryParam.Category, a_category);
      if (list != null)
      {
        foreach (object o in list)
        {
          ATTemplate template = o as ATTemplate;
          if (template != null && template.Category == a_category)
          {
            result.Add(template);
          }
        }
      }
      return result;
    }

    // The first value of a unit, or a_default when the unit is missing or empty.
    internal static string Value(ATTemplate a_template, string a_unit, string a_default)
    {
      ATTemplateUnit unit = a_template.Units[UnitPath(a_template.Category, a_unit)];
      return unit != null && unit.Values.Count > 0 ? unit.Values[0] : a_default;
    }

    internal static void Delete(ATGuid a_guid)
    {
      if (!a_guid.IsEmptyGuid)
      {
        Manager.TemplateDelete(a_guid);
      }
    }
  }
}
