// Stand-in for the host server's password generator: random passwords from a cryptographic
// random source. The characters are drawn so that the password reaches the asked complexity
// (the classes lower case, upper case, digit, special): HighSecure uses all four, MidSecure
// lower, upper and digit, lower levels lower case and digits. A password is at least as long
// as the number of classes it needs.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas
{
  public static class ATPasswordGenerator
  {
    // Look-alikes (I, l, 1, O, 0) are left out, as the passwords are mailed to people.
    private const string Lower = "abcdefghijkmnopqrstuvwxyz";
    private const string Upper = "ABCDEFGHJKLMNPQRSTUVWXYZ";
    private const string Digits = "23456789";
    private const string Special = "!#$%&*+-=?@_";

    public static string CreatePassword(ATUserPasswordComplexity a_complexity, int a_length)
    {
      List<string> classes = new List<string> { Lower, Digits };
      if (a_complexity >= ATUserPasswordComplexity.MidSecure)
      {
        classes.Add(Upper);
      }
      if (a_complexity >= ATUserPasswordComplexity.HighSecure)
      {
        classes.Add(Special);
      }
      int length = Math.Max(a_length, classes.Count);
      string all = string.Concat(classes);
      char[] password = new char[length];
      using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
      {
        // one character of each class, the rest from all of them, then shuffled
        for (int i = 0; i < length; ++i)
        {
          string set = i < classes.Count ? classes[i] : all;
          password[i] = set[Next(rng, set.Length)];
        }
        for (int i = length - 1; i > 0; --i)
        {
          int j = Next(rng, i + 1);
          char c = password[i];
          password[i] = password[j];
          password[j] = c;
        }
      }
      return new string(password);
    }

    // A uniform random number in [0, a_max).
    private static int Next(RandomNumberGenerator a_rng, int a_max)
    {
      byte[] bytes = new byte[4];
      uint limit = uint.MaxValue - (uint.MaxValue % (uint)a_max);
      uint value;
      do
      {
        a_rng.GetBytes(bytes);
        value = BitConverter.ToUInt32(bytes, 0);
      }
      while (value >= limit);
      return (int)(value % (uint)a_max);
    }
  }
}
