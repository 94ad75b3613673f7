// Stand-in for the host server's directory services: RDN helpers, the two well-known roots and
// queries over the in-memory directory store (ATDirectoryStore).
using System;
using System.Collections.Specialized;
using System.Text;

namespace CALBEREL.Atlas.Directory
{
  public static class ATDirectoryServices
  {
    public static readonly ATGuid ConfigurationRootGuid = new ATGuid("3c6f0a51-1d2e-4b8a-9a11-000000000001");
    public static readonly ATGuid OrganisationRootGuid = new ATGuid("3c6f0a51-1d2e-4b8a-9a11-000000000002");

    private const string SpecialChars = ",+\"\\<>;=";

    // "attribute=value"; a_escape escapes the characters that are special in a DN.
    public static string BuildRDN(string a_attribute, string a_value, bool a_escape)
    {
      if (string.IsNullOrEmpty(a_attribute)) throw new ArgumentNullException("a_attribute");
      return a_attribute + "=" + (a_escape ? Escape(a_value ?? string.Empty) : a_value);
    }

    public static bool IsValidRDN(string a_rdn)
    {
      string attribute, value;
      return TryParseRDN(a_rdn, out attribute, out value);
    }

    // Objects directly below a_parentGuid (or the whole subtree), whose object classes contain one
    // of a_objectClasses (all when null or empty), with the attributes a_attributes (all when null).
    public static ATDirectoryObjectDictionary GetChildObjects(ATGuid a_parentGuid, string[] a_attributes, string[] a_objectClasses, bool a_recursive)
    {
      return new ATDirectoryObjectDictionary(ATDirectoryStore.GetChildObjects(a_parentGuid, a_attributes, a_objectClasses, a_recursive));
    }

    // Throws ATDirectoryUnknownObjectException when there is no such object.
    public static ATDirectoryObject ReadObject(ATGuid a_guid, StringCollection a_properties)
    {
      return ATDirectoryStore.ReadObject(a_guid, a_properties);
    }

    // Guids of all stored objects kept in the table of a_type (its ATDirectoryClass TableName, else
    // its most specific object class), in insertion order; e.g. typeof(USRUser) gives all users.
    public static ATGuid[] GetObjectGuidsOfClass(Type a_type)
    {
      return ATDirectoryStore.GetObjectGuidsOfClass(a_type);
    }

    internal static string Escape(string a_value)
    {
      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < a_value.Length; i++)
      {
        char c = a_value[i];
        bool leading = i == 0 && (c == ' ' || c == '#');
        bool trailing = i == a_value.Length - 1 && c == ' ';
        if (SpecialChars.IndexOf(c) >= 0 || leading || trailing)
        {
          sb.Append('\\');
        }
        sb.Append(c);
      }
      return sb.ToString();
    }

    // Splits "attribute=value" and unescapes the value; false when the RDN is not well formed
    // (no attribute, empty value, unescaped special character).
    internal static bool TryParseRDN(string a_rdn, out string a_attribute, out string a_value)
    {
      a_attribute = null;
      a_value = null;
      if (string.IsNullOrEmpty(a_rdn))
      {
        return false;
      }
      int eq = a_rdn.IndexOf('=');
      if (eq <= 0)
      {
        return false;
      }
      string attribute = a_rdn.Substring(0, eq).Trim();
      if (attribute.Length == 0 || !char.IsLetter(attribute[0]))
      {
        return false;
      }
      foreach (char c in attribute)
      {
        if (!char.IsLetterOrDigit(c) && c != '-' && c != '_')
        {
          return false;
        }
      }
      string raw = a_rdn.Substring(eq + 1);
      StringBuilder value = new StringBuilder();
      for (int i = 0; i < raw.Length; i++)
      {
        char c = raw[i];
        if (c == '\\')
        {
          if (i + 1 >= raw.Length)
          {
            return false;
          }
          value.Append(raw[++i]);
        }
        else if (SpecialChars.IndexOf(c) >= 0)
        {
          return false;
        }
        else
        {
          value.Append(c);
        }
      }
      if (value.Length == 0)
      {
        return false;
      }
      a_attribute = attribute;
      a_value = value.ToString();
      return true;
    }

    // Comparable form of an RDN (attribute and value compared without case, as in a directory).
    internal static string NormalizeRDN(string a_rdn)
    {
      string attribute, value;
      return TryParseRDN(a_rdn, out attribute, out value)
        ? attribute.ToLowerInvariant() + "=" + value.ToLowerInvariant()
        : (a_rdn ?? string.Empty).ToLowerInvariant();
    }
  }
}
