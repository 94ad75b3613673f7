// Stand-in for the host server's user relationship types: the role-holder kinds a user keeps for contacts,
// plus the values contact-list templates and team roles use.
namespace CALBEREL.Atlas
{
  public enum ATUserRelationshipType
  {
    Undefined = 0,
    Friend,
    Assistant,
    AssistantPlus,
    TeamMember,
    Coworker,
    ExternalPerson,
    UnknownPerson,
    BlockedPerson,
    Observer,
    ObservedUser,
    RelAllowedBlockedForAll,
    RelMutuallyAllowed,
    RelMutuallyBlocked,
    UNKNOWN,
    // The team roles' agent role is the coworker role a team's role holders start with.
    AGENT = Coworker
  }
}
