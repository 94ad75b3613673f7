// Stand-in for the host server's directory database: every directory object kept in memory by
// object guid, with its parent, RDN/DN, object classes, table, time stamps, a deep copy of its
// mapped fields (by attribute name) and, for secured objects, its owner and access control entries.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.Directory
{
  internal sealed class ATDirectoryEntry
  {
    public ATGuid ObjectGuid;
    public ATGuid ParentObjectGuid;
    public string RDN;
    public string DN;
    public string ObjectName;
    public string[] ObjectClass;
    public string Table;
    public DateTime CreateTimeStamp;
    public DateTime ModifyTimeStamp;
    public long Sequence;
    public readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    public ATSecuredObjectImpl Security; // null: not a secured object
  }

  internal static class ATDirectoryStore
  {
    internal const string SecuredClass = "calberelAtlasDirectoryClassSecured";
    internal const string SecuredObjectProperty = "calberelAtlasDirectoryClassSecured_securedObject";

    private static readonly object s_lock = new object();
    private static readonly Dictionary<ATGuid, ATDirectoryEntry> s_entries = new Dictionary<ATGuid, ATDirectoryEntry>();
    private static readonly Dictionary<ATGuid, List<ATGuid>> s_children = new Dictionary<ATGuid, List<ATGuid>>();
    private static readonly ConcurrentDictionary<Type, KeyValuePair<string, FieldInfo>[]> s_fieldMaps =
      new ConcurrentDictionary<Type, KeyValuePair<string, FieldInfo>[]>();
    private static DateTime s_lastTimeStamp = DateTime.MinValue;
    private static long s_sequence;

    static ATDirectoryStore()
    {
      Reset();
    }

    // Empties the store; only the configuration root and the organisation root remain.
    internal static void Reset()
    {
      lock (s_lock)
      {
        s_entries.Clear();
        s_children.Clear();
        AddRoot(ATDirectoryServices.ConfigurationRootGuid, "cn", "Configuration");
        AddRoot(ATDirectoryServices.OrganisationRootGuid, "ou", "Organisation");
      }
    }

    private static void AddRoot(ATGuid guid, string attribute, string name)
    {
      DateTime now = NextTimeStamp();
      string rdn = ATDirectoryServices.BuildRDN(attribute, name, true);
      ATDirectoryEntry entry = new ATDirectoryEntry
      {
        ObjectGuid = guid,
        ParentObjectGuid = ATGuid.Empty,
        RDN = rdn,
        DN = rdn,
        ObjectName = name,
        ObjectClass = new[] { "top", "container" },
        Table = "container",
        CreateTimeStamp = now,
        ModifyTimeStamp = now,
        Sequence = ++s_sequence
      };
      s_entries[guid] = entry;
    }

    // Strictly increasing, so two modifications in quick succession never share a time stamp.
    private static DateTime NextTimeStamp()
    {
      DateTime now = DateTime.UtcNow;
      if (now <= s_lastTimeStamp)
      {
        now = s_lastTimeStamp.AddTicks(1);
      }
      s_lastTimeStamp = now;
      return now;
    }

    #region operations on directory classes

    internal static void Read(ATDirectoryClass a_object, ATGuid a_guid)
    {
      if (a_object == null) throw new ArgumentNullException("a_object");
      lock (s_lock)
      {
        ATDirectoryEntry entry = GetEntry(a_guid);
        foreach (KeyValuePair<string, FieldInfo> member in GetFieldMap(a_object.GetType()))
        {
          object value;
          if (entry.Values.TryGetValue(member.Key, out value))
          {
            if (value == null ? !member.Value.FieldType.IsValueType : member.Value.FieldType.IsInstanceOfType(value))
            {
              member.Value.SetValue(a_object, DeepCopy(value));
            }
          }
        }
        ATDirectoryClassConfig secured = a_object as ATDirectoryClassConfig;
        if (secured != null)
        {
          secured.SecurityForStore = entry.Security == null ? new ATSecuredObjectImpl() : entry.Security.Clone();
        }
        a_object.SetIdentity(entry.ObjectGuid, entry.ParentObjectGuid, entry.RDN, entry.DN, entry.ObjectName,
          (string[])entry.ObjectClass.Clone(), entry.CreateTimeStamp, entry.ModifyTimeStamp);
      }
    }

    internal static void Insert(ATDirectoryClass a_object, string a_rdn, ATGuid a_parentGuid)
    {
      if (a_object == null) throw new ArgumentNullException("a_object");
      string attribute, value;
      if (!ATDirectoryServices.TryParseRDN(a_rdn, out attribute, out value))
      {
        throw new ArgumentException("Invalid RDN '" + a_rdn + "'.", "a_rdn");
      }

      ATDirectoryEntry entry;
      bool fireSecurityChanged = false;
      lock (s_lock)
      {
        ATGuid guid = a_object.ObjectGuid.IsEmptyGuid ? ATGuid.NewGuid() : a_object.ObjectGuid;
        if (s_entries.ContainsKey(guid))
        {
          throw new ATDirectoryNotUniqueException(new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryNotUniqueException", guid, a_parentGuid));
        }
        CheckUniqueRDN(a_rdn, a_parentGuid, guid);

        DateTime now = NextTimeStamp();
        Type type = a_object.GetType();
        entry = new ATDirectoryEntry
        {
          ObjectGuid = guid,
          ParentObjectGuid = a_parentGuid,
          RDN = a_rdn,
          DN = BuildDN(a_rdn, a_parentGuid),
          ObjectName = value,
          ObjectClass = a_object.ObjectClass != null && a_object.ObjectClass.Length > 0
            ? (string[])a_object.ObjectClass.Clone()
            : GetObjectClasses(type),
          Table = GetTable(type),
          CreateTimeStamp = now,
          ModifyTimeStamp = now,
          Sequence = ++s_sequence
        };
        SaveValues(a_object, entry);

        ATDirectoryClassConfig secured = a_object as ATDirectoryClassConfig;
        if (secured != null)
        {
          ATDirectoryEntry parent;
          if (s_entries.TryGetValue(a_parentGuid, out parent) && parent.Security != null)
          {
            if (secured.UserInheritanceAllowedOnInsert)
            {
              secured.SecurityForStore.AddAcesFrom(parent.Security);
            }
            if (secured.OwnerRoleholderInheritanceAllowedOnInsert && secured.Owner.IsEmptyGuid)
            {
              secured.Owner = parent.Security.Owner;
            }
          }
          entry.Security = secured.SecurityForStore.Clone();
          fireSecurityChanged = entry.Security.HasAces;
        }

        s_entries[guid] = entry;
        GetChildList(a_parentGuid, true).Add(guid);
        a_object.SetIdentity(entry.ObjectGuid, entry.ParentObjectGuid, entry.RDN, entry.DN, entry.ObjectName,
          (string[])entry.ObjectClass.Clone(), entry.CreateTimeStamp, entry.ModifyTimeStamp);
      }
      if (fireSecurityChanged)
      {
        ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, null);
      }
    }

    internal static void Modify(ATDirectoryClass a_object, bool a_rename)
    {
      if (a_object == null) throw new ArgumentNullException("a_object");
      bool fireSecurityChanged = false;
      lock (s_lock)
      {
        ATDirectoryEntry entry = GetEntry(a_object.ObjectGuid);
        if (a_rename && !string.IsNullOrEmpty(a_object.RDN) && a_object.RDN != entry.RDN)
        {
          Rename(entry, a_object.RDN, a_object.ObjectName);
        }
        else if (a_rename && !string.IsNullOrEmpty(a_object.ObjectName))
        {
          entry.ObjectName = a_object.ObjectName;
        }
        SaveValues(a_object, entry);

        ATDirectoryClassConfig secured = a_object as ATDirectoryClassConfig;
        if (secured != null)
        {
          ATSecuredObjectImpl security = secured.SecurityForStore.Clone();
          fireSecurityChanged = entry.Security == null ? security.HasAces : entry.Security.ToString() != security.ToString();
          entry.Security = security;
        }

        entry.ModifyTimeStamp = NextTimeStamp();
        if (a_rename)
        {
          a_object.SetLocation(entry.ParentObjectGuid, entry.RDN, entry.DN, entry.ObjectName, entry.ModifyTimeStamp);
        }
        else
        {
          a_object.SetStoredModifyTimeStamp(entry.ModifyTimeStamp);
        }
      }
      if (fireSecurityChanged)
      {
        ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, null);
      }
    }

    internal static void Move(ATDirectoryClass a_object, ATGuid a_newParentGuid)
    {
      if (a_object == null) throw new ArgumentNullException("a_object");
      lock (s_lock)
      {
        ATDirectoryEntry entry = GetEntry(a_object.ObjectGuid);
        if (a_newParentGuid == entry.ObjectGuid || CollectSubtree(entry.ObjectGuid).Contains(a_newParentGuid))
        {
          throw new ArgumentException("An object cannot be moved below itself.", "a_newParentGuid");
        }
        CheckUniqueRDN(entry.RDN, a_newParentGuid, entry.ObjectGuid);

        GetChildList(entry.ParentObjectGuid, true).Remove(entry.ObjectGuid);
        GetChildList(a_newParentGuid, true).Add(entry.ObjectGuid);
        entry.ParentObjectGuid = a_newParentGuid;
        UpdateDN(entry);
        entry.ModifyTimeStamp = NextTimeStamp();
        a_object.SetLocation(entry.ParentObjectGuid, entry.RDN, entry.DN, entry.ObjectName, entry.ModifyTimeStamp);
      }
    }

    internal static void Delete(ATDirectoryClass a_object)
    {
      if (a_object == null) throw new ArgumentNullException("a_object");
      bool fireSecurityChanged = false;
      lock (s_lock)
      {
        ATDirectoryEntry entry = GetEntry(a_object.ObjectGuid);
        List<ATGuid> subtree = CollectSubtree(entry.ObjectGuid);
        subtree.Add(entry.ObjectGuid);
        foreach (ATGuid guid in subtree)
        {
          ATDirectoryEntry removed;
          if (s_entries.TryGetValue(guid, out removed))
          {
            fireSecurityChanged |= removed.Security != null && removed.Security.HasAces;
            s_entries.Remove(guid);
            s_children.Remove(guid);
          }
        }
        GetChildList(entry.ParentObjectGuid, true).Remove(entry.ObjectGuid);
      }
      if (fireSecurityChanged)
      {
        ATSecurityManager.Instance.FireOnSecurityChanged(DateTime.Now, null);
      }
    }

    #endregion

    #region queries

    internal static List<ATDirectoryObject> GetChildObjects(ATGuid a_parentGuid, string[] a_attributes, string[] a_objectClasses, bool a_recursive)
    {
      lock (s_lock)
      {
        IEnumerable<ATGuid> guids = a_recursive ? CollectSubtree(a_parentGuid) : GetChildList(a_parentGuid, false);
        List<ATDirectoryObject> result = new List<ATDirectoryObject>();
        foreach (ATDirectoryEntry entry in guids.Select(g => s_entries[g]).OrderBy(e => e.Sequence))
        {
          if (a_objectClasses == null || a_objectClasses.Length == 0
            || entry.ObjectClass.Any(c => a_objectClasses.Contains(c, StringComparer.OrdinalIgnoreCase)))
          {
            result.Add(ToDirectoryObject(entry, a_attributes));
          }
        }
        return result;
      }
    }

    internal static ATDirectoryObject ReadObject(ATGuid a_guid, StringCollection a_properties)
    {
      lock (s_lock)
      {
        ATDirectoryEntry entry = GetEntry(a_guid);
        string[] names = a_properties == null ? null : a_properties.Cast<string>().ToArray();
        return ToDirectoryObject(entry, names);
      }
    }

    internal static ATGuid[] GetObjectGuidsOfClass(Type a_type)
    {
      if (a_type == null) throw new ArgumentNullException("a_type");
      string table = GetTable(a_type);
      lock (s_lock)
      {
        return s_entries.Values.Where(e => string.Equals(e.Table, table, StringComparison.OrdinalIgnoreCase))
          .OrderBy(e => e.Sequence).Select(e => e.ObjectGuid).ToArray();
      }
    }

    // Decision of the stored object's own entries (a_includeObject) and of the secured objects
    // directly below it (its role holders), a_exclude left out: true/false, or null if none applies.
    internal static bool? Decide(ATGuid a_guid, ATGuid a_exclude, bool a_includeObject, ICollection<ATGuid> a_principals, string a_right)
    {
      lock (s_lock)
      {
        bool allowed = false;
        ATDirectoryEntry entry;
        if (a_includeObject && s_entries.TryGetValue(a_guid, out entry) && entry.Security != null)
        {
          bool? own = entry.Security.Decide(a_principals, a_right);
          if (own.HasValue)
          {
            return own;
          }
        }
        foreach (ATGuid child in GetChildList(a_guid, false))
        {
          ATDirectoryEntry holder = s_entries[child];
          if (child == a_exclude || holder.Security == null)
          {
            continue;
          }
          bool? decision = holder.Security.Decide(a_principals, a_right);
          if (decision == false)
          {
            return false;
          }
          allowed |= decision == true;
        }
        return allowed ? true : (bool?)null;
      }
    }

    #endregion

    #region helpers

    private static ATDirectoryEntry GetEntry(ATGuid a_guid)
    {
      ATDirectoryEntry entry;
      if (a_guid.IsEmptyGuid || !s_entries.TryGetValue(a_guid, out entry))
      {
        throw new ATDirectoryUnknownObjectException(new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryUnknownObjectException", a_guid));
      }
      return entry;
    }

    private static List<ATGuid> GetChildList(ATGuid a_parentGuid, bool a_create)
    {
      List<ATGuid> list;
      if (!s_children.TryGetValue(a_parentGuid, out list))
      {
        list = new List<ATGuid>();
        if (a_create)
        {
          s_children[a_parentGuid] = list;
        }
      }
      return list;
    }

    private static List<ATGuid> CollectSubtree(ATGuid a_guid)
    {
      List<ATGuid> result = new List<ATGuid>();
      Queue<ATGuid> pending = new Queue<ATGuid>();
      pending.Enqueue(a_guid);
      while (pending.Count > 0)
      {
        foreach (ATGuid child in GetChildList(pending.Dequeue(), false))
        {
          result.Add(child);
          pending.Enqueue(child);
        }
      }
      return result;
    }

    private static void CheckUniqueRDN(string a_rdn, ATGuid a_parentGuid, ATGuid a_self)
    {
      string key = ATDirectoryServices.NormalizeRDN(a_rdn);
      foreach (ATGuid sibling in GetChildList(a_parentGuid, false))
      {
        if (sibling != a_self && ATDirectoryServices.NormalizeRDN(s_entries[sibling].RDN) == key)
        {
          throw new ATDirectoryNotUniqueException(new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryNotUniqueException", a_rdn, a_parentGuid));
        }
      }
    }

    // DN = "RDN, parent DN"; a parent that is not in this store is written as "objectGUID=<guid>".
    private static string BuildDN(string a_rdn, ATGuid a_parentGuid)
    {
      if (a_parentGuid.IsEmptyGuid)
      {
        return a_rdn;
      }
      ATDirectoryEntry parent;
      string parentDN = s_entries.TryGetValue(a_parentGuid, out parent) ? parent.DN : "objectGUID=" + a_parentGuid;
      return a_rdn + ", " + parentDN;
    }

    private static void UpdateDN(ATDirectoryEntry a_entry)
    {
      a_entry.DN = BuildDN(a_entry.RDN, a_entry.ParentObjectGuid);
      foreach (ATGuid child in GetChildList(a_entry.ObjectGuid, false))
      {
        UpdateDN(s_entries[child]);
      }
    }

    private static void Rename(ATDirectoryEntry a_entry, string a_newRdn, string a_objectName)
    {
      string oldAttribute, newAttribute, oldValue, newValue;
      if (!ATDirectoryServices.TryParseRDN(a_newRdn, out newAttribute, out newValue))
      {
        throw new ArgumentException("Invalid RDN '" + a_newRdn + "'.", "a_newRdn");
      }
      ATDirectoryServices.TryParseRDN(a_entry.RDN, out oldAttribute, out oldValue);
      if (!string.Equals(oldAttribute, newAttribute, StringComparison.OrdinalIgnoreCase))
      {
        throw new ATDirectoryRenameChangedRDNAttributeException(a_entry.ObjectGuid.ToString(), a_entry.RDN, a_newRdn);
      }
      CheckUniqueRDN(a_newRdn, a_entry.ParentObjectGuid, a_entry.ObjectGuid);
      a_entry.RDN = a_newRdn;
      // an object name the caller changed is kept, else the name follows the RDN value
      a_entry.ObjectName = string.IsNullOrEmpty(a_objectName) || a_objectName == a_entry.ObjectName ? newValue : a_objectName;
      UpdateDN(a_entry);
    }

    private static void SaveValues(ATDirectoryClass a_object, ATDirectoryEntry a_entry)
    {
      foreach (KeyValuePair<string, FieldInfo> member in GetFieldMap(a_object.GetType()))
      {
        a_entry.Values[member.Key] = DeepCopy(member.Value.GetValue(a_object));
      }
    }

    // Attribute name → field, over the class and its base classes (private fields too); where a
    // derived class hides a field under the same attribute name, the derived field wins.
    private static KeyValuePair<string, FieldInfo>[] GetFieldMap(Type a_type)
    {
      return s_fieldMaps.GetOrAdd(a_type, type =>
      {
        Dictionary<string, FieldInfo> map = new Dictionary<string, FieldInfo>(StringComparer.OrdinalIgnoreCase);
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
          foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          {
            ATDirectoryClassMemberAttribute attribute = field.GetCustomAttribute<ATDirectoryClassMemberAttribute>(false);
            if (attribute != null && !string.IsNullOrEmpty(attribute.Name) && !map.ContainsKey(attribute.Name))
            {
              map.Add(attribute.Name, field);
            }
          }
        }
        return map.ToArray();
      });
    }

    private static ATDirectoryClassAttribute GetClassAttribute(Type a_type)
    {
      return a_type.GetCustomAttribute<ATDirectoryClassAttribute>(true);
    }

    internal static string GetTable(Type a_type)
    {
      ATDirectoryClassAttribute attribute = GetClassAttribute(a_type);
      return attribute != null ? attribute.Table : a_type.Name;
    }

    private static string[] GetObjectClasses(Type a_type)
    {
      List<string> classes = new List<string> { "top" };
      if (typeof(ATDirectoryClassConfig).IsAssignableFrom(a_type))
      {
        classes.Add(SecuredClass);
      }
      ATDirectoryClassAttribute attribute = GetClassAttribute(a_type);
      classes.AddRange(attribute != null ? attribute.ObjectClasses : new[] { a_type.Name });
      return classes.ToArray();
    }

    // Copies mutable values, so that the store and the objects never share them.
    internal static object DeepCopy(object a_value)
    {
      if (a_value == null || a_value is string || a_value.GetType().IsValueType)
      {
        return a_value;
      }
      ATSearchListString searchList = a_value as ATSearchListString;
      if (searchList != null)
      {
        return searchList.Clone();
      }
      StringCollection strings = a_value as StringCollection;
      if (strings != null)
      {
        StringCollection copy = new StringCollection();
        foreach (string s in strings)
        {
          copy.Add(s);
        }
        return copy;
      }
      Array array = a_value as Array;
      if (array != null)
      {
        Array copy = (Array)array.Clone();
        for (int i = 0; i < copy.Length; i++)
        {
          copy.SetValue(DeepCopy(copy.GetValue(i)), i);
        }
        return copy;
      }
      Type type = a_value.GetType();
      if (type.IsGenericType)
      {
        Type definition = type.GetGenericTypeDefinition();
        if (definition == typeof(HashSet<>) || definition == typeof(List<>) || definition == typeof(Dictionary<,>))
        {
          // element copies are shallow: the elements are strings and guids
          return Activator.CreateInstance(type, a_value);
        }
      }
      ICloneable cloneable = a_value as ICloneable;
      if (cloneable != null)
      {
        return cloneable.Clone();
      }
      return a_value;
    }

    private static ATDirectoryObject ToDirectoryObject(ATDirectoryEntry a_entry, string[] a_attributes)
    {
      Dictionary<string, string[]> all = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
      all["objectGUID"] = new[] { a_entry.ObjectGuid.ToString() };
      all["objectClass"] = (string[])a_entry.ObjectClass.Clone();
      all["distinguishedName"] = new[] { a_entry.DN };
      all["name"] = new[] { a_entry.ObjectName };
      string rdnAttribute, rdnValue;
      if (ATDirectoryServices.TryParseRDN(a_entry.RDN, out rdnAttribute, out rdnValue))
      {
        all[rdnAttribute] = new[] { rdnValue };
      }
      foreach (KeyValuePair<string, object> value in a_entry.Values)
      {
        all[value.Key] = ToStrings(value.Value);
      }
      if (a_entry.Security != null)
      {
        all[SecuredObjectProperty] = new[] { a_entry.Security.ToString() };
      }

      ATDirectoryPropertyCollection properties = new ATDirectoryPropertyCollection();
      IEnumerable<string> names = a_attributes ?? (IEnumerable<string>)all.Keys;
      foreach (string name in names)
      {
        string[] values;
        if (name != null && all.TryGetValue(name, out values))
        {
          properties.Add(name, values);
        }
      }
      return new ATDirectoryObject(a_entry.ObjectGuid, a_entry.ParentObjectGuid, (string[])a_entry.ObjectClass.Clone(), properties);
    }

    private static string[] ToStrings(object a_value)
    {
      if (a_value == null)
      {
        return new string[0];
      }
      if (a_value is string || a_value.GetType().IsValueType || a_value is ATPrivilegeBits)
      {
        return new[] { Convert.ToString(a_value, System.Globalization.CultureInfo.InvariantCulture) };
      }
      byte[] bytes = a_value as byte[];
      if (bytes != null)
      {
        return new[] { Convert.ToBase64String(bytes) };
      }
      ATDbFieldByteArray byteField = a_value as ATDbFieldByteArray;
      if (byteField != null)
      {
        return byteField.Field == null ? new string[0] : new[] { Convert.ToBase64String(byteField.Field) };
      }
      ATDbFieldHashSetGuid guidField = a_value as ATDbFieldHashSetGuid;
      if (guidField != null)
      {
        return guidField.Hashset.Select(g => g.ToString()).ToArray();
      }
      ATDbFieldStringDictionary dictionaryField = a_value as ATDbFieldStringDictionary;
      if (dictionaryField != null)
      {
        return dictionaryField.Dictionary == null ? new string[0] : dictionaryField.Dictionary.Select(p => p.Key + "=" + p.Value).ToArray();
      }
      IEnumerable enumerable = a_value as IEnumerable;
      if (enumerable == null)
      {
        // lists with an enumerator but without IEnumerable (ATSearchListString)
        MethodInfo getEnumerator = a_value.GetType().GetMethod("GetEnumerator", Type.EmptyTypes);
        IEnumerator enumerator = getEnumerator == null ? null : getEnumerator.Invoke(a_value, null) as IEnumerator;
        if (enumerator == null)
        {
          return new[] { a_value.ToString() };
        }
        List<string> items = new List<string>();
        while (enumerator.MoveNext())
        {
          items.Add(Convert.ToString(enumerator.Current, System.Globalization.CultureInfo.InvariantCulture));
        }
        return items.ToArray();
      }
      return enumerable.Cast<object>().Select(o => Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
    }

    #endregion
  }
}
