// Stand-in for the host server's team-desk licence manager: it is told which users' licences
// changed or were deleted and when all licences were reloaded, and keeps that in memory.
using System.Collections.Generic;

namespace CALBEREL.Atlas.TeamDesk.License
{
  public class TeamDeskLicenseManager
  {
    public static readonly TeamDeskLicenseManager Instance = new TeamDeskLicenseManager();

    private readonly HashSet<ATGuid> m_changedUsers = new HashSet<ATGuid>();
    private readonly HashSet<ATGuid> m_deletedUsers = new HashSet<ATGuid>();
    private int m_reloadCount;

    public void OnBranchLicenseChanged(ATGuid a_user)
    {
      lock (this)
      {
        m_changedUsers.Add(a_user);
        m_deletedUsers.Remove(a_user);
      }
    }

    public void OnBranchLicenseChanged(IEnumerable<ATGuid> a_users)
    {
      if (a_users == null)
      {
        return;
      }
      foreach (ATGuid user in a_users)
      {
        OnBranchLicenseChanged(user);
      }
    }

    public void OnBranchLicenseDeleted(ATGuid a_user)
    {
      lock (this)
      {
        m_changedUsers.Remove(a_user);
        m_deletedUsers.Add(a_user);
      }
    }

    // All licences were recalculated: what was reported before is superseded.
    public void OnReload()
    {
      lock (this)
      {
        m_changedUsers.Clear();
        m_deletedUsers.Clear();
        ++m_reloadCount;
      }
    }

    public List<ATGuid> ChangedUsers
    {
      get
      {
        lock (this)
        {
          return new List<ATGuid>(m_changedUsers);
        }
      }
    }

    public List<ATGuid> DeletedUsers
    {
      get
      {
        lock (this)
        {
          return new List<ATGuid>(m_deletedUsers);
        }
      }
    }

    public int ReloadCount
    {
      get
      {
        lock (this)
        {
          return m_reloadCount;
        }
      }
    }
  }
}
