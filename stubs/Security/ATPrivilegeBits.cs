// Stand-in for the host server's privilege bits: a growable bit set with value equality.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CALBEREL.Atlas.Security
{
  [Serializable]
  public class ATPrivilegeBits : ICloneable
  {
    private ulong[] m_words = new ulong[0];

    public ATPrivilegeBits()
    {
    }

    // Sets one bit.
    public void Add(int a_bit)
    {
      if (a_bit < 0) throw new ArgumentOutOfRangeException("a_bit");
      lock (this)
      {
        int word = a_bit / 64;
        if (word >= m_words.Length)
        {
          Array.Resize(ref m_words, word + 1);
        }
        m_words[word] |= 1UL << (a_bit % 64);
      }
    }

    // Adds all bits of a_other (union).
    public void Add(ATPrivilegeBits a_other)
    {
      if (a_other == null)
      {
        return;
      }
      ulong[] other = a_other.GetWords();
      lock (this)
      {
        if (other.Length > m_words.Length)
        {
          Array.Resize(ref m_words, other.Length);
        }
        for (int i = 0; i < other.Length; i++)
        {
          m_words[i] |= other[i];
        }
      }
    }

    // Clears one bit.
    public void Remove(int a_bit)
    {
      if (a_bit < 0) throw new ArgumentOutOfRangeException("a_bit");
      lock (this)
      {
        int word = a_bit / 64;
        if (word < m_words.Length)
        {
          m_words[word] &= ~(1UL << (a_bit % 64));
        }
      }
    }

    // Clears all bits.
    public void Remove()
    {
      lock (this)
      {
        m_words = new ulong[0];
      }
    }

    public ATPrivilegeBits Clone()
    {
      return new ATPrivilegeBits { m_words = GetWords() };
    }

    object ICloneable.Clone()
    {
      return Clone();
    }

    private ulong[] GetWords()
    {
      lock (this)
      {
        return (ulong[])m_words.Clone();
      }
    }

    // Words without trailing zero words, so that equal sets compare equal whatever their history.
    private ulong[] GetTrimmedWords()
    {
      ulong[] words = GetWords();
      int length = words.Length;
      while (length > 0 && words[length - 1] == 0)
      {
        length--;
      }
      Array.Resize(ref words, length);
      return words;
    }

    public override bool Equals(object obj)
    {
      ATPrivilegeBits other = obj as ATPrivilegeBits;
      if (ReferenceEquals(other, null))
      {
        return false;
      }
      return ReferenceEquals(this, other) || GetTrimmedWords().SequenceEqual(other.GetTrimmedWords());
    }

    public override int GetHashCode()
    {
      int hash = 17;
      foreach (ulong word in GetTrimmedWords())
      {
        hash = hash * 31 + word.GetHashCode();
      }
      return hash;
    }

    public static bool operator ==(ATPrivilegeBits a, ATPrivilegeBits b)
    {
      return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
    }

    public static bool operator !=(ATPrivilegeBits a, ATPrivilegeBits b)
    {
      return !(a == b);
    }

    // The set bits, e.g. "1,5,64".
    public override string ToString()
    {
      ulong[] words = GetWords();
      List<string> bits = new List<string>();
      for (int i = 0; i < words.Length * 64; i++)
      {
        if ((words[i / 64] & (1UL << (i % 64))) != 0)
        {
          bits.Add(i.ToString(CultureInfo.InvariantCulture));
        }
      }
      return string.Join(",", bits);
    }
  }
}
