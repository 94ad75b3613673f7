// Stand-in for the host server's database field holders: mutable values that a directory class
// stores in one column (a byte array, a guid set, a string dictionary).
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas
{
  [Serializable]
  public class ATDbFieldByteArray : ICloneable
  {
    public byte[] Field { get; set; }

    public ATDbFieldByteArray Clone()
    {
      return new ATDbFieldByteArray { Field = Field == null ? null : (byte[])Field.Clone() };
    }

    object ICloneable.Clone()
    {
      return Clone();
    }
  }

  [Serializable]
  public class ATDbFieldHashSetGuid : ICloneable
  {
    private HashSet<ATGuid> m_hashset = new HashSet<ATGuid>();

    public HashSet<ATGuid> Hashset
    {
      get { return m_hashset; }
    }

    // Replaces the content by the given guids (the set object itself stays the same).
    public void Swap(IEnumerable<ATGuid> guids)
    {
      HashSet<ATGuid> copy = guids == null ? new HashSet<ATGuid>() : new HashSet<ATGuid>(guids);
      lock (this)
      {
        m_hashset.Clear();
        m_hashset.UnionWith(copy);
      }
    }

    public ATDbFieldHashSetGuid Clone()
    {
      ATDbFieldHashSetGuid result = new ATDbFieldHashSetGuid();
      lock (this)
      {
        result.m_hashset.UnionWith(m_hashset);
      }
      return result;
    }

    object ICloneable.Clone()
    {
      return Clone();
    }
  }

  [Serializable]
  public class ATDbFieldStringDictionary : ICloneable
  {
    private Dictionary<string, string> m_dictionary;

    // null = no data stored yet; the field stores a copy of what it is set to
    public Dictionary<string, string> Dictionary
    {
      get { return m_dictionary; }
      set { m_dictionary = value == null ? null : new Dictionary<string, string>(value, value.Comparer); }
    }

    public ATDbFieldStringDictionary Clone()
    {
      return new ATDbFieldStringDictionary { Dictionary = Dictionary };
    }

    object ICloneable.Clone()
    {
      return Clone();
    }
  }
}
