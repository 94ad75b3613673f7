// Stand-in for the host server's generic templates: a named template of a category, owned by a
// template container, holding units (a path and its string values), and the template collector
// that lists the templates assigned to an object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace CALBEREL.Atlas.Template
{
  public class ATTemplateUnit
  {
    // The two trailing constructor arguments are kept with the unit; the component never reads
    // them back.
    private readonly bool m_flag;
    private readonly int m_kind;

    public ATTemplateUnit(string a_path, StringCollection a_values, bool a_flag, int a_kind)
    {
      Path = a_path ?? throw new ArgumentNullException(nameof(a_path));
      Values = new StringCollection();
      if (a_values != null)
      {
        foreach (string value in a_values)
        {
          Values.Add(value);
        }
      }
      m_flag = a_flag;
      m_kind = a_kind;
    }

    public ATTemplateUnit(string a_path, string a_value, bool a_flag, int a_kind)
      : this(a_path, (StringCollection)null, a_flag, a_kind)
    {
      Values.Add(a_value);
    }

    public string Path { get; }
    public StringCollection Values { get; }

    internal ATTemplateUnit Copy()
    {
      return new ATTemplateUnit(Path, Values, m_flag, m_kind);
    }
  }

  public class ATTemplateUnitCollection : IEnumerable<ATTemplateUnit>
  {
    private readonly List<ATTemplateUnit> m_units = new List<ATTemplateUnit>();

    // A unit with the same path replaces the earlier one.
    public void Add(ATTemplateUnit a_unit)
    {
      if (a_unit == null)
      {
        throw new ArgumentNullException(nameof(a_unit));
      }
      m_units.RemoveAll(u => u.Path == a_unit.Path);
      m_units.Add(a_unit);
    }

    // The unit at a path, or null.
    public ATTemplateUnit this[string a_path]
    {
      get { return m_units.FirstOrDefault(u => u.Path == a_path); }
    }

    public int Count
    {
      get { return m_units.Count; }
    }

    public IEnumerator<ATTemplateUnit> GetEnumerator()
    {
      return m_units.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    internal ATTemplateUnitCollection Copy()
    {
      var copy = new ATTemplateUnitCollection();
      foreach (ATTemplateUnit unit in m_units)
      {
        copy.m_units.Add(unit.Copy());
      }
      return copy;
    }
  }

  public class ATTemplate : ITemplateStoreItem
  {
    public ATTemplate()
      : this(new ATTemplateUnitCollection())
    {
    }

    public ATTemplate(ATTemplateUnitCollection a_units)
    {
      Units = a_units ?? new ATTemplateUnitCollection();
      Guid = ATGuid.Empty;
      OwnerGuid = ATGuid.Empty;
      Name = string.Empty;
      Description = string.Empty;
      Category = string.Empty;
    }

    // Given by the template manager when the template is created.
    public ATGuid Guid { get; internal set; }
    // The template container the template lives in.
    public ATGuid OwnerGuid { get; internal set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Category { get; set; }
    public ATTemplateUnitCollection Units { get; set; }

    ATGuid ITemplateStoreItem.StoreGuid
    {
      get { return Guid; }
      set { Guid = value; }
    }

    ATGuid ITemplateStoreItem.StoreOwner
    {
      get { return OwnerGuid; }
      set { OwnerGuid = value; }
    }

    string ITemplateStoreItem.StoreCategory
    {
      get { return Category; }
    }

    ITemplateStoreItem ITemplateStoreItem.StoreCopy()
    {
      var copy = (ATTemplate)MemberwiseClone();
      copy.Units = Units == null ? new ATTemplateUnitCollection() : Units.Copy();
      return copy;
    }

    // The first value of the unit at a path, or null.
    string ITemplateStoreItem.StoreValue(string a_path)
    {
      ATTemplateUnit unit = Units == null ? null : Units[a_path];
      return unit != null && unit.Values.Count > 0 ? unit.Values[0] : null;
    }
  }

  // The templates assigned to one object (organisation root, branch, config group). With
  // InheritanceAllowed the object also takes what its parent has for a category it lacks.
  public class ATTemplateCollector
  {
    public ATTemplateCollector()
    {
      InheritanceAllowed = true;
      Templates = new List<ATGuid>();
    }

    public bool InheritanceAllowed { get; set; }
    public List<ATGuid> Templates { get; set; }

    internal ATTemplateCollector Copy()
    {
      var copy = new ATTemplateCollector();
      copy.InheritanceAllowed = InheritanceAllowed;
      copy.Templates = Templates == null ? new List<ATGuid>() : new List<ATGuid>(Templates);
      return copy;
    }
  }
}
