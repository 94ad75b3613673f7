// Stand-in for the host server's registry sets: classes whose fields carry [ATRegistryUnit] are
// read from and written to a store kept in memory. A set class names itself with [ATRegistrySet]
// and is read below a root set (whose [ATRegistrySet] gives the path). A value is stored under
// root path / set name / category / owner guid / unit name; units of Department.Server are
// shared by all owners. Read fills the fields (fields without a stored value keep what they
// have) and remembers root, category and path, so that a later Write(owner) stores in the same
// place. With a category, a unit without a stored value takes the value of the template of that
// category that the template manager gives for the owner (unit path: root path / path / unit name).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.Registry
{
  public static class ATRegistryDepartments
  {
    public enum Department
    {
      Server,
      User
    }
  }

  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  public class ATRegistrySetAttribute : Attribute
  {
    public ATRegistrySetAttribute(string a_name, string a_path)
    {
      Name = a_name ?? string.Empty;
      Path = a_path ?? string.Empty;
    }

    public string Name { get; private set; }
    public string Path { get; private set; }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public class ATRegistryUnitAttribute : Attribute
  {
    public ATRegistryUnitAttribute(string a_name, object a_department)
    {
      Name = a_name ?? string.Empty;
      Department = a_department is ATRegistryDepartments.Department ? (ATRegistryDepartments.Department)a_department : ATRegistryDepartments.Department.User;
    }

    public string Name { get; private set; }
    public ATRegistryDepartments.Department Department { get; private set; }
  }

  // A root of registry sets; its [ATRegistrySet] path is the root path.
  public class ATRegistrySetRoot
  {
    internal string RootPath
    {
      get
      {
        ATRegistrySetAttribute attribute = (ATRegistrySetAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ATRegistrySetAttribute));
        return attribute == null ? GetType().Name : (attribute.Path.Length > 0 ? attribute.Path : attribute.Name);
      }
    }
  }

  public class ATRegistrySetArray
  {
    private static readonly object s_lock = new object();
    private static readonly Dictionary<string, object> s_store = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

    private string m_location;

    public void Read(ATRegistrySetRoot a_root, string a_path, ATGuid a_owner, string a_category)
    {
      m_location = Location(a_root, a_path, a_category);
      var missing = new List<KeyValuePair<FieldInfo, ATRegistryUnitAttribute>>();
      lock (s_lock)
      {
        foreach (KeyValuePair<FieldInfo, ATRegistryUnitAttribute> unit in Units())
        {
          object value;
          if (s_store.TryGetValue(Key(a_owner, unit.Value), out value))
          {
            unit.Key.SetValue(this, value);
          }
          else
          {
            missing.Add(unit);
          }
        }
      }
      if (missing.Count == 0 || string.IsNullOrEmpty(a_category))
      {
        return;
      }
      var templates = (IATTemplateManager)ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameTemplateManager);
      ATTemplate template = templates.GetTemplateOfCategory(a_owner, a_category);
      if (template == null)
      {
        return;
      }
      foreach (KeyValuePair<FieldInfo, ATRegistryUnitAttribute> unit in missing)
      {
        // the template's unit at root path / path / unit name
        string path = string.Join("/", new[] { a_root == null ? null : a_root.RootPath, a_path, unit.Value.Name }.Where(p => !string.IsNullOrEmpty(p)));
        ATTemplateUnit templateUnit = template.Units[path];
        if (templateUnit != null && templateUnit.Values.Count > 0)
        {
          unit.Key.SetValue(this, Convert.ChangeType(templateUnit.Values[0], unit.Key.FieldType, CultureInfo.InvariantCulture));
        }
      }
    }

    // Stores the fields for the owner, at the place of the last Read (or the default place:
    // no root, no path, no category).
    public void Write(ATGuid a_owner)
    {
      if (m_location == null)
      {
        m_location = Location(null, null, null);
      }
      lock (s_lock)
      {
        foreach (KeyValuePair<FieldInfo, ATRegistryUnitAttribute> unit in Units())
        {
          s_store[Key(a_owner, unit.Value)] = unit.Key.GetValue(this);
        }
      }
    }

    private string Location(ATRegistrySetRoot a_root, string a_path, string a_category)
    {
      ATRegistrySetAttribute attribute = (ATRegistrySetAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ATRegistrySetAttribute));
      string setName = attribute == null ? GetType().Name : attribute.Name;
      return string.Join("/", a_root == null ? string.Empty : a_root.RootPath, a_path ?? string.Empty, setName, a_category ?? string.Empty);
    }

    private string Key(ATGuid a_owner, ATRegistryUnitAttribute a_unit)
    {
      string owner = a_unit.Department == ATRegistryDepartments.Department.Server ? "server" : a_owner.ToString();
      return m_location + "/" + owner + "/" + a_unit.Name;
    }

    private IEnumerable<KeyValuePair<FieldInfo, ATRegistryUnitAttribute>> Units()
    {
      for (Type type = GetType(); type != null && type != typeof(ATRegistrySetArray); type = type.BaseType)
      {
        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          ATRegistryUnitAttribute unit = (ATRegistryUnitAttribute)Attribute.GetCustomAttribute(field, typeof(ATRegistryUnitAttribute));
          if (unit != null)
          {
            yield return new KeyValuePair<FieldInfo, ATRegistryUnitAttribute>(field, unit);
          }
        }
      }
    }
  }
}
