// Stand-in for the host server's role and role-holder contracts, as the component calls them.
// A role holder lives in a container (resource container, public container of a user, security
// group), carries one role and holds members: object guids and SIP/XMPP addresses.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Role
{
  public interface IATRoleManager
  {
    // Empties the security caches the change touches; null means all users.
    void FireOnEmptyUserCache(ATOnEmptyUserCacheParams aParams);
  }

  public interface IATRoleHolderManager
  {
    void CreateRoleHolder(ATGuid a_containerGuid, ATGuid a_roleHolderGuid, string a_name, ATGuid a_roleGuid, ATSearchListGuid a_members);
    void CreateRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, string a_name, ATGuid a_roleGuid, ATUri a_contact);
    void CreateRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, string a_name, ATGuid a_roleGuid, HashSet<ATGuid> a_contactGuids, HashSet<string> a_contactAddresses);

    void AddToRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, ATUri a_contact);
    void AddToRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, HashSet<ATGuid> a_contactGuids, HashSet<string> a_contactAddresses);

    void RemoveFromRoleHolder(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, ATUri a_contact, bool a_fireOnEmptyUserCache);
    void RemoveFromRoleHolderMultiple(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, HashSet<ATGuid> a_contactGuids, HashSet<string> a_contactAddresses, bool a_fireOnEmptyUserCache);
    void RemoveFromRoleHolderAll(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid, bool a_fireOnEmptyUserCache);

    bool RoleHolderContains(ATGuid a_roleHolderGuid, ATGuid a_memberGuid);
    bool RoleHolderContains(ATGuid a_roleHolderGuid, string a_memberAddress);

    void SetRoleInRoleHolder(ATGuid a_containerGuid, ATGuid a_roleHolderGuid, ATGuid a_roleGuid);
    ATGuid GetRoleOfRoleHolder(ATGuid a_containerGuid, ATGuid a_roleHolderGuid);

    // Empties the security cache of one user.
    void FireOnEmptyUserCache(ATGuid a_userGuid, ATGuid a_containerGuid, ATGuid a_roleHolderGuid);
  }
}
