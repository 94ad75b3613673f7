// Stand-in for the host server's directory mapping attributes: a class names its object classes
// (and table), a field names the directory attribute it is stored under.
using System;

namespace CALBEREL.Atlas.Directory
{
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
  public class ATDirectoryClassAttribute : Attribute
  {
    private readonly string[] m_objectClasses;

    public ATDirectoryClassAttribute(string objectClass)
      : this(new[] { objectClass })
    {
    }

    public ATDirectoryClassAttribute(string[] objectClasses)
    {
      m_objectClasses = objectClasses ?? new string[0];
    }

    public string[] ObjectClasses
    {
      get { return (string[])m_objectClasses.Clone(); }
    }

    public string TableName { get; set; }

    // The table an object of this class is kept in: TableName, else the most specific object class.
    internal string Table
    {
      get
      {
        if (!string.IsNullOrEmpty(TableName))
        {
          return TableName;
        }
        return m_objectClasses.Length > 0 ? m_objectClasses[m_objectClasses.Length - 1] : string.Empty;
      }
    }
  }

  [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
  public class ATDirectoryClassMemberAttribute : Attribute
  {
    public ATDirectoryClassMemberAttribute(string name)
      : this(name, 0)
    {
    }

    public ATDirectoryClassMemberAttribute(string name, int size)
    {
      Name = name;
      Size = size;
    }

    public string Name { get; private set; }

    // Column size; -1 = unlimited, 0 = type default.
    public int Size { get; private set; }

    public bool Index { get; set; }

    // "dn" marks a multi-valued attribute holding distinguished names.
    public string PropertyType { get; set; }
  }
}
