namespace CALBEREL.Atlas.User
{
  /// <summary>
  /// Measures the complexity class of a password from its content: its length and how many of the
  /// character classes lower case, upper case, digit and other it uses. The classes are ordered like
  /// ATUserPasswordComplexity, so a password meets a requirement when its class is at least as high.
  /// </summary>
  internal static class ATUserPasswordComplexityHelper
  {
    private const int LOW_MIN_LENGTH = 6;
    private const int MID_MIN_LENGTH = 8;

    /// <summary>
    /// NoSecurity: shorter than 6 characters (or empty).
    /// LowSecure: at least 6 characters.
    /// MidSecure: at least 8 characters from at least 3 of the 4 character classes.
    /// HighSecure: at least 8 characters from all 4 character classes.
    /// </summary>
    public static ATUserPasswordComplexity GetPasswordComplexity(string a_password)
    {
      if (string.IsNullOrEmpty(a_password) || a_password.Length < LOW_MIN_LENGTH)
      {
        return ATUserPasswordComplexity.NoSecurity;
      }

      bool lower = false, upper = false, digit = false, other = false;
      foreach (char c in a_password)
      {
        if (char.IsLower(c)) lower = true;
        else if (char.IsUpper(c)) upper = true;
        else if (char.IsDigit(c)) digit = true;
        else other = true;
      }
      int classes = (lower ? 1 : 0) + (upper ? 1 : 0) + (digit ? 1 : 0) + (other ? 1 : 0);

      if (a_password.Length >= MID_MIN_LENGTH && classes == 4)
      {
        return ATUserPasswordComplexity.HighSecure;
      }
      if (a_password.Length >= MID_MIN_LENGTH && classes >= 3)
      {
        return ATUserPasswordComplexity.MidSecure;
      }
      return ATUserPasswordComplexity.LowSecure;
    }
  }
}
