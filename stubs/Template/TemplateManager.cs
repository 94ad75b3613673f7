// Stand-in for the host server's template manager: generic templates, settings objects and
// template collectors kept in memory (TemplateStore). The template of a category that applies
// to an object is found in the object's collector; an object without a collector (a user), or
// whose collector allows inheritance, passes the question on to its parent. Parents come from
// the container manager (branches, config groups) and else from the directory (users).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Template
{
  public class TemplateManager : IATTemplateManager
  {
    public TemplateManager()
    {
    }

    public ATGuid TemplateCreate(ATTemplate a_template)
    {
      return TemplateStore.Create(a_template, ATGuid.Empty);
    }

    public ATGuid TemplateCreate(ATTemplate a_template, ATGuid a_templateContainerGuid)
    {
      return TemplateStore.Create(a_template, a_templateContainerGuid);
    }

    // Null when there is no generic template with that guid.
    // Settings objects and module templates are returned in their generic form (guid, container, category).
    public ATTemplate TemplateGet(ATGuid a_templateGuid)
    {
      ITemplateStoreItem item = TemplateStore.Get(a_templateGuid);
      if (item == null || item is ATTemplate)
      {
        return item as ATTemplate;
      }
      return new ATTemplate { Guid = item.StoreGuid, OwnerGuid = item.StoreOwner, Category = item.StoreCategory };
    }

    public void TemplateSave(ATTemplate a_template)
    {
      TemplateStore.Save(a_template, ATGuid.Empty);
    }

    public void TemplateSave(ATTemplate a_template, ATGuid a_templateContainerGuid)
    {
      TemplateStore.Save(a_template, a_templateContainerGuid);
    }

    // Deleting a template that is not there changes nothing.
    public void TemplateDelete(ATGuid a_templateGuid)
    {
      TemplateStore.Delete(a_templateGuid);
    }

    public ATGuid TemplateDuplicate(ATGuid a_templateGuid, ATGuid a_templateContainerGuid)
    {
      return TemplateStore.Duplicate(a_templateGuid, a_templateContainerGuid);
    }

    // By category, or else (every guid-typed parameter) the template with that guid.
    public ArrayList Query(ATTemplateQueryParam a_param, string a_value)
    {
      List<ITemplateStoreItem> items;
      if (a_param == ATTemplateQueryParam.Category)
      {
        items = TemplateStore.Query(i => i.StoreCategory == a_value);
      }
      else
      {
        ATGuid guid;
        if (!ATGuid.TryParse(a_value, out guid) || guid.IsEmptyGuid)
        {
          return new ArrayList();
        }
        items = TemplateStore.Query(i => i.StoreGuid == guid);
      }
      return new ArrayList(items);
    }

    public ATTemplate GetTemplateOfCategory(ATGuid a_ownerGuid, string a_category)
    {
      return Resolve(a_ownerGuid, a_category) as ATTemplate;
    }

    // An object without a collector gets a new, empty one that allows inheritance.
    public ATTemplateCollector GetTemplateCollector(ATGuid a_objectGuid)
    {
      return TemplateStore.GetCollector(a_objectGuid) ?? new ATTemplateCollector();
    }

    public void SetTemplateCollector(ATGuid a_objectGuid, ATTemplateCollector a_collector)
    {
      TemplateStore.SetCollector(a_objectGuid, a_collector);
    }

    // Null when there is no such template or value.
    public string GetLicenseValueFromTemplate(ATGuid a_configGroupGuid, string a_category, string a_path, ATGuid a_templateGuid)
    {
      ITemplateStoreItem item = a_templateGuid.IsEmptyGuid
        ? Resolve(a_configGroupGuid, a_category)
        : TemplateStore.Get(a_templateGuid);
      return item == null ? null : item.StoreValue(a_path);
    }

    private ITemplateStoreItem Resolve(ATGuid a_ownerGuid, string a_category)
    {
      var seen = new HashSet<ATGuid>();
      ATGuid current = a_ownerGuid;
      while (!current.IsEmptyGuid && seen.Add(current))
      {
        ATTemplateCollector collector = TemplateStore.GetCollector(current);
        if (collector != null)
        {
          ITemplateStoreItem item = TemplateStore.FindAssigned(collector, a_category);
          if (item != null)
          {
            return item;
          }
          if (!collector.InheritanceAllowed)
          {
            return null;
          }
        }
        current = GetParent(current);
      }
      return null;
    }

    private static ATGuid GetParent(ATGuid a_guid)
    {
      try
      {
        var containers = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameContainerManager) as ContainerManager;
        ATGuid parent;
        if (containers != null && containers.TryGetParent(a_guid, out parent))
        {
          return parent;
        }
      }
      catch (Exception)
      {
        // no container manager registered: only the directory can tell
      }
      try
      {
        ATDirectoryObject entry = ATDirectoryServices.ReadObject(a_guid, new StringCollection());
        if (entry != null)
        {
          return entry.ParentObjectGuid;
        }
      }
      catch (Exception)
      {
        // not in the directory either
      }
      return ATGuid.Empty;
    }
  }
}
