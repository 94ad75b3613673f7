// Stand-in for the host server's generic directory query results: objects with named, string-valued
// properties, as read by ATDirectoryServices.GetChildObjects / ReadObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace CALBEREL.Atlas.Directory
{
  public class ATDirectoryObject
  {
    internal ATDirectoryObject(ATGuid objectGuid, ATGuid parentObjectGuid, string[] objectClass, ATDirectoryPropertyCollection properties)
    {
      ObjectGuid = objectGuid;
      ParentObjectGuid = parentObjectGuid;
      ObjectClass = objectClass;
      Properties = properties;
    }

    public ATGuid ObjectGuid { get; private set; }

    public ATGuid ParentObjectGuid { get; private set; }

    public string[] ObjectClass { get; private set; }

    public ATDirectoryPropertyCollection Properties { get; private set; }
  }

  public class ATDirectoryPropertyCollection
  {
    private readonly Dictionary<string, ATDirectoryProperty> m_properties = new Dictionary<string, ATDirectoryProperty>(StringComparer.OrdinalIgnoreCase);
    private readonly List<string> m_names = new List<string>();

    internal void Add(string name, string[] values)
    {
      if (!m_properties.ContainsKey(name))
      {
        m_names.Add(name);
      }
      m_properties[name] = new ATDirectoryProperty(name, new ATDirectoryValue(values));
    }

    public StringCollection Names
    {
      get
      {
        StringCollection names = new StringCollection();
        names.AddRange(m_names.ToArray());
        return names;
      }
    }

    // null when the property was not read or has no value stored
    public ATDirectoryProperty this[string name]
    {
      get
      {
        ATDirectoryProperty property;
        return name != null && m_properties.TryGetValue(name, out property) ? property : null;
      }
    }
  }

  public class ATDirectoryProperty
  {
    internal ATDirectoryProperty(string name, ATDirectoryValue values)
    {
      Name = name;
      Values = values;
    }

    public string Name { get; private set; }

    public ATDirectoryValue Values { get; private set; }
  }

  public class ATDirectoryValue
  {
    private readonly string[] m_values;

    internal ATDirectoryValue(string[] values)
    {
      m_values = values ?? new string[0];
    }

    public string[] ValueArray
    {
      get { return (string[])m_values.Clone(); }
    }

    public static explicit operator StringCollection(ATDirectoryValue value)
    {
      if (value == null)
      {
        return null;
      }
      StringCollection result = new StringCollection();
      result.AddRange(value.m_values);
      return result;
    }
  }

  public class ATDirectoryObjectDictionary : IEnumerable
  {
    private readonly List<ATDirectoryObject> m_objects;

    internal ATDirectoryObjectDictionary(List<ATDirectoryObject> objects)
    {
      m_objects = objects;
    }

    public int Count
    {
      get { return m_objects.Count; }
    }

    public ATGuid[] ObjectGuids
    {
      get { return m_objects.Select(o => o.ObjectGuid).ToArray(); }
    }

    // yields the ATDirectoryObject entries
    public IEnumerator GetEnumerator()
    {
      return m_objects.ToArray().GetEnumerator();
    }
  }
}
