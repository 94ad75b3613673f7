// Stand-in for the host server's template storage: one in-memory store per process for every
// kind of template the template manager and the user settings manager write (generic templates,
// settings objects), plus the template collectors of objects. It keeps copies and hands out
// copies. Other stand-in modules whose templates the template manager must reach (duplicate,
// delete) can keep them here by implementing ITemplateStoreItem.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.Template
{
  internal interface ITemplateStoreItem
  {
    ATGuid StoreGuid { get; set; }
    // The template container the item lives in.
    ATGuid StoreOwner { get; set; }
    string StoreCategory { get; }
    ITemplateStoreItem StoreCopy();
    // The value at a unit path ("Module/CFG/..."), or null.
    string StoreValue(string a_path);
  }

  internal static class TemplateStore
  {
    private static readonly object m_lock = new object();
    private static readonly Dictionary<ATGuid, ITemplateStoreItem> m_items = new Dictionary<ATGuid, ITemplateStoreItem>();
    private static readonly Dictionary<ATGuid, ATTemplateCollector> m_collectors = new Dictionary<ATGuid, ATTemplateCollector>();

    // Stores a copy with a new guid (or the item's own, if set and free) below a_owner; the guid
    // and owner are also set on the given item.
    internal static ATGuid Create(ITemplateStoreItem a_item, ATGuid a_owner)
    {
      if (a_item == null)
      {
        throw new ArgumentNullException(nameof(a_item));
      }
      lock (m_lock)
      {
        if (a_item.StoreGuid.IsEmptyGuid)
        {
          a_item.StoreGuid = ATGuid.NewGuid();
        }
        if (m_items.ContainsKey(a_item.StoreGuid))
        {
          throw new InvalidOperationException("Template " + a_item.StoreGuid + " exists already.");
        }
        a_item.StoreOwner = a_owner;
        m_items[a_item.StoreGuid] = a_item.StoreCopy();
        return a_item.StoreGuid;
      }
    }

    // Overwrites a stored item. With a_owner set the item moves to that container; otherwise an
    // empty owner keeps the stored one.
    internal static void Save(ITemplateStoreItem a_item, ATGuid a_owner)
    {
      if (a_item == null)
      {
        throw new ArgumentNullException(nameof(a_item));
      }
      lock (m_lock)
      {
        ITemplateStoreItem stored;
        if (!m_items.TryGetValue(a_item.StoreGuid, out stored))
        {
          throw new KeyNotFoundException("Template " + a_item.StoreGuid + " not found.");
        }
        if (!a_owner.IsEmptyGuid)
        {
          a_item.StoreOwner = a_owner;
        }
        else if (a_item.StoreOwner.IsEmptyGuid)
        {
          a_item.StoreOwner = stored.StoreOwner;
        }
        m_items[a_item.StoreGuid] = a_item.StoreCopy();
      }
    }

    internal static bool Contains(ATGuid a_guid)
    {
      lock (m_lock)
      {
        return m_items.ContainsKey(a_guid);
      }
    }

    internal static ITemplateStoreItem Get(ATGuid a_guid)
    {
      lock (m_lock)
      {
        ITemplateStoreItem item;
        return m_items.TryGetValue(a_guid, out item) ? item.StoreCopy() : null;
      }
    }

    // Removes the item and its entries in all collectors; false when it was not there.
    internal static bool Delete(ATGuid a_guid)
    {
      lock (m_lock)
      {
        if (!m_items.Remove(a_guid))
        {
          return false;
        }
        foreach (ATTemplateCollector collector in m_collectors.Values)
        {
          collector.Templates.RemoveAll(g => g == a_guid);
        }
        return true;
      }
    }

    internal static ATGuid Duplicate(ATGuid a_sourceGuid, ATGuid a_owner)
    {
      lock (m_lock)
      {
        ITemplateStoreItem source;
        if (!m_items.TryGetValue(a_sourceGuid, out source))
        {
          throw new KeyNotFoundException("Template " + a_sourceGuid + " not found.");
        }
        ITemplateStoreItem copy = source.StoreCopy();
        copy.StoreGuid = ATGuid.NewGuid();
        copy.StoreOwner = a_owner;
        m_items[copy.StoreGuid] = copy;
        return copy.StoreGuid;
      }
    }

    internal static List<ITemplateStoreItem> Query(Func<ITemplateStoreItem, bool> a_filter)
    {
      lock (m_lock)
      {
        return m_items.Values.Where(a_filter).Select(i => i.StoreCopy()).ToList();
      }
    }

    // The collector of an object, or null when none was set.
    internal static ATTemplateCollector GetCollector(ATGuid a_objectGuid)
    {
      lock (m_lock)
      {
        ATTemplateCollector collector;
        return m_collectors.TryGetValue(a_objectGuid, out collector) ? collector.Copy() : null;
      }
    }

    internal static void SetCollector(ATGuid a_objectGuid, ATTemplateCollector a_collector)
    {
      if (a_collector == null)
      {
        throw new ArgumentNullException(nameof(a_collector));
      }
      lock (m_lock)
      {
        m_collectors[a_objectGuid] = a_collector.Copy();
      }
    }

    // The first template of a_category assigned to the object itself, or null.
    internal static ITemplateStoreItem FindAssigned(ATTemplateCollector a_collector, string a_category)
    {
      lock (m_lock)
      {
        foreach (ATGuid guid in a_collector.Templates)
        {
          ITemplateStoreItem item;
          if (m_items.TryGetValue(guid, out item) && item.StoreCategory == a_category)
          {
            return item.StoreCopy();
          }
        }
        return null;
      }
    }
  }
}
