// Stand-in for the host server's well-known objects: fixed, distinct guids of the system users,
// groups, roles, containers and the special branches (web meeting, external federation, call
// centre). Scheme 00000000-0000-0000-0000-000000000XYY: X = 1 users, 2 groups, 3 roles
// (...0303 is the "Owner" role the component names itself), 4 containers, 5 branches.
namespace CALBEREL.Atlas
{
  public static class ATServices
  {
    private static ATGuid G(string a_last)
    {
      return new ATGuid("00000000-0000-0000-0000-000000000" + a_last);
    }

    // System users.
    public static readonly ATGuid UserXSSystemGuid = G("101");
    public static readonly ATGuid UserXSAnonymGuid = G("102");
    public static readonly ATGuid UserXSAtlasAdminGuid = G("103");
    public static readonly ATGuid UserXSExternalSystemAccessGuid = G("104");
    public static readonly ATGuid UserXSTSPSystemAccessGuid = G("105");
    public static readonly ATGuid UserXSTSPPrivateSystemAccessGuid = G("106");

    // System groups.
    public static readonly ATGuid GroupXSAllGuid = G("201");
    public static readonly ATGuid GroupXSUserGuid = G("202");
    public static readonly ATGuid GroupXSAdminGuid = G("203");
    public static readonly ATGuid GroupXSExternalContacts = G("204");

    // Relationship roles (0303 = Owner).
    public static readonly ATGuid RoleCoworker = G("301");
    public static readonly ATGuid RoleTeamMember = G("302");
    public static readonly ATGuid RoleAssistant = G("304");
    public static readonly ATGuid RoleAssistantPlus = G("305");
    public static readonly ATGuid RoleFriend = G("306");
    public static readonly ATGuid RoleBlockedPerson = G("307");
    public static readonly ATGuid RoleExternalPerson = G("308");
    public static readonly ATGuid RoleUnknownPerson = G("309");
    public static readonly ATGuid RoleObserver = G("310");
    public static readonly ATGuid RoleObservedUser = G("311");

    // Containers.
    public static readonly ATGuid ContainerXSAdminGuid = G("401");
    public static readonly ATGuid ContainerXSTeamGuid = G("402");

    // Special branches: the branch, its users' security group, its default config group and
    // that config group's users' security group.
    public static readonly ATGuid WebMeetingBranchGuid = G("501");
    public static readonly ATGuid WebMeetingBranchUsersGuid = G("502");
    public static readonly ATGuid WebMeetingDefaultGroupGuid = G("503");
    public static readonly ATGuid WebMeetingDefaultGroupUsersGuid = G("504");
    public static readonly ATGuid FederationExtBranchGuid = G("511");
    public static readonly ATGuid FederationExtBranchUsersGuid = G("512");
    public static readonly ATGuid FederationExtDefaultGroupGuid = G("513");
    public static readonly ATGuid FederationExtDefaultGroupUsersGuid = G("514");
    public static readonly ATGuid CallCenterBranchGuid = G("521");
    public static readonly ATGuid CallCenterBranchUsersGuid = G("522");
    public static readonly ATGuid CallCenterDefaultGroupGuid = G("523");
    public static readonly ATGuid CallCenterDefaultGroupUsersGuid = G("524");
  }
}
