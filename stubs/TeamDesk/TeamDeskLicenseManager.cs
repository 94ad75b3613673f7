// Stand-in for the host server's team-desk licence manager: it is told which users' licences
// changed or were deleted and when all licences were reloaded. There is no team desk here, so the
// notices change nothing.
using System.Collections.Generic;

namespace CALBEREL.Atlas.TeamDesk.License
{
  public class TeamDeskLicenseManager
  {
    public static readonly TeamDeskLicenseManager Instance = new TeamDeskLicenseManager();

    public void OnBranchLicenseChanged(ATGuid a_user)
    {
    }

    public void OnBranchLicenseChanged(IEnumerable<ATGuid> a_users)
    {
    }

    public void OnBranchLicenseDeleted(ATGuid a_user)
    {
    }

    // All licences were recalculated.
    public void OnReload()
    {
    }
  }
}
