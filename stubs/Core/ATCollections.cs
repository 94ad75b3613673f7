// Stand-in for the host server's collection types: guid and string lists and the thread-safe
// maps from a guid or a string to an object. The maps lock every access; enumerations and the
// *DeepCopy members work on a copy, so a caller may change the map while it walks the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CALBEREL.Atlas
{
  [Serializable]
  public class ATGuidCollection : Collection<ATGuid>
  {
  }

  [Serializable]
  public class ATStringCollection : Collection<string>
  {
  }

  // A set of guids in insertion order (adding a guid twice keeps one).
  [Serializable]
  public class ATSearchListGuid : IEnumerable<ATGuid>
  {
    private readonly List<ATGuid> m_list = new List<ATGuid>();

    public void Add(ATGuid a_guid)
    {
      lock (m_list)
      {
        if (!m_list.Contains(a_guid))
        {
          m_list.Add(a_guid);
        }
      }
    }

    public int Count
    {
      get
      {
        lock (m_list)
        {
          return m_list.Count;
        }
      }
    }

    public IEnumerator<ATGuid> GetEnumerator()
    {
      lock (m_list)
      {
        return new List<ATGuid>(m_list).GetEnumerator();
      }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }

  // A set of strings in insertion order (adding a string twice keeps one; ordinal comparison),
  // with an internal lock. Equals compares the contents, whatever the order.
  [Serializable]
  public class ATSearchListString : IEnumerable<string>
  {
    private readonly List<string> m_list = new List<string>();

    public ATSearchListString()
    {
    }

    public ATSearchListString(string[] a_items)
    {
      if (a_items != null)
      {
        foreach (string item in a_items)
        {
          Add(item);
        }
      }
    }

    public void Add(string a_item)
    {
      if (a_item == null)
      {
        return;
      }
      lock (m_list)
      {
        if (!m_list.Contains(a_item, StringComparer.Ordinal))
        {
          m_list.Add(a_item);
        }
      }
    }

    public void Add(ATSearchListString a_other)
    {
      if (a_other == null || ReferenceEquals(a_other, this))
      {
        return;
      }
      foreach (string item in a_other.KeysDeepCopy)
      {
        Add(item);
      }
    }

    public bool Contains(string a_item)
    {
      lock (m_list)
      {
        return m_list.Contains(a_item, StringComparer.Ordinal);
      }
    }

    public void Clear()
    {
      lock (m_list)
      {
        m_list.Clear();
      }
    }

    public int Count
    {
      get
      {
        lock (m_list)
        {
          return m_list.Count;
        }
      }
    }

    public string[] KeysDeepCopy
    {
      get
      {
        lock (m_list)
        {
          return m_list.ToArray();
        }
      }
    }

    public ATSearchListString Clone()
    {
      return new ATSearchListString(KeysDeepCopy);
    }

    public IEnumerator<string> GetEnumerator()
    {
      return ((IEnumerable<string>)KeysDeepCopy).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public override bool Equals(object obj)
    {
      ATSearchListString other = obj as ATSearchListString;
      if (other == null)
      {
        return false;
      }
      if (ReferenceEquals(other, this))
      {
        return true;
      }
      string[] mine = KeysDeepCopy;
      string[] theirs = other.KeysDeepCopy;
      return mine.Length == theirs.Length && new HashSet<string>(mine, StringComparer.Ordinal).SetEquals(theirs);
    }

    public override int GetHashCode()
    {
      int hash = 0;
      foreach (string item in KeysDeepCopy)
      {
        hash ^= StringComparer.Ordinal.GetHashCode(item);
      }
      return hash;
    }

    public override string ToString()
    {
      return string.Join(";", KeysDeepCopy);
    }
  }

  // Thread-safe map from a key to an object. The indexer returns null for a missing key and
  // sets (adds or replaces); Add throws for a key that is already there.
  // GetEnumerator yields the VALUES; GetMapEnumerator yields key/value entries.
  [Serializable]
  public abstract class ATMapToObject<TKey> : IEnumerable
  {
    private readonly Dictionary<TKey, object> m_map;

    protected ATMapToObject(IEqualityComparer<TKey> a_comparer)
    {
      m_map = new Dictionary<TKey, object>(a_comparer);
    }

    public object this[TKey a_key]
    {
      get
      {
        if (a_key == null)
        {
          return null;
        }
        lock (m_map)
        {
          object value;
          return m_map.TryGetValue(a_key, out value) ? value : null;
        }
      }
      set
      {
        lock (m_map)
        {
          m_map[a_key] = value;
        }
      }
    }

    public void Add(TKey a_key, object a_value)
    {
      lock (m_map)
      {
        m_map.Add(a_key, a_value);
      }
    }

    public void Remove(TKey a_key)
    {
      if (a_key == null)
      {
        return;
      }
      lock (m_map)
      {
        m_map.Remove(a_key);
      }
    }

    public bool Contains(TKey a_key)
    {
      if (a_key == null)
      {
        return false;
      }
      lock (m_map)
      {
        return m_map.ContainsKey(a_key);
      }
    }

    public bool ContainsValue(object a_value)
    {
      lock (m_map)
      {
        return m_map.Values.Any(v => Equals(v, a_value));
      }
    }

    public void Clear()
    {
      lock (m_map)
      {
        m_map.Clear();
      }
    }

    public int Count
    {
      get
      {
        lock (m_map)
        {
          return m_map.Count;
        }
      }
    }

    public TKey[] KeysDeepCopy
    {
      get
      {
        lock (m_map)
        {
          return m_map.Keys.ToArray();
        }
      }
    }

    public ArrayList ValuesDeepCopy
    {
      get
      {
        lock (m_map)
        {
          return new ArrayList(m_map.Values);
        }
      }
    }

    // A copy of the values.
    public ICollection Values
    {
      get { return ValuesDeepCopy; }
    }

    public IEnumerator GetEnumerator()
    {
      return ValuesDeepCopy.GetEnumerator();
    }

    public IDictionaryEnumerator GetMapEnumerator()
    {
      Hashtable copy = new Hashtable();
      lock (m_map)
      {
        foreach (KeyValuePair<TKey, object> pair in m_map)
        {
          copy[pair.Key] = pair.Value;
        }
      }
      return copy.GetEnumerator();
    }

    protected void CopyTo(ATMapToObject<TKey> a_target)
    {
      lock (m_map)
      {
        foreach (KeyValuePair<TKey, object> pair in m_map)
        {
          a_target.m_map[pair.Key] = pair.Value;
        }
      }
    }
  }

  [Serializable]
  public class ATMapGuidToObject : ATMapToObject<ATGuid>
  {
    public ATMapGuidToObject()
      : base(EqualityComparer<ATGuid>.Default)
    {
    }

    // A new map with the same entries (the values are shared).
    public ATMapGuidToObject Clone()
    {
      ATMapGuidToObject clone = new ATMapGuidToObject();
      CopyTo(clone);
      return clone;
    }
  }

  // Keys are compared ordinally (the component lower-cases them itself).
  [Serializable]
  public class ATMapStringToObject : ATMapToObject<string>
  {
    public ATMapStringToObject()
      : base(StringComparer.Ordinal)
    {
    }

    public ATMapStringToObject Clone()
    {
      ATMapStringToObject clone = new ATMapStringToObject();
      CopyTo(clone);
      return clone;
    }
  }
}
