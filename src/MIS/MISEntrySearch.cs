using System;

namespace CALBEREL.Atlas.User.MIS
{
  /// <summary>
  /// parameters for a single search query
  /// </summary>
  [Serializable]
  public class MISEntrySearch
  {

    /// <summary>
    /// include a search in the endpoint MIS (local client contacts)
    /// </summary>
    public const int Endpoint = 0x00010000;

    /// <summary>
    /// include a search in the Atlas MIS (all teams, only to admins)
    /// </summary>
    public const int Atlas = 0x00020000;

    /// <summary>
    /// include a search in the Active Directory MIS (Users, Groups)
    /// </summary>
    public const int AD = 0x00040000;

    /// <summary>
    /// search for user accounts
    /// </summary>
    public const int User = 0x00000001;

    /// <summary>
    /// search for Groups
    /// </summary>
    public const int Group = 0x00000002;

    /// <summary>
    /// search for domain objects
    /// </summary>
    public const int Domain = 0x00000004;

    /// <summary>
    /// range
    /// </summary>
    public int Range;

    /// <summary>
    /// 
    /// </summary>
    public string Prefix;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="a_range"></param>
    /// <returns></returns>
    public bool IncludesRange(int a_range)
    {
      if ((Range & a_range) != 0) { return true; }
      return false;
    }
  }
}
