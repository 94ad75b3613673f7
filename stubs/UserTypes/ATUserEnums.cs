// Stand-in for the host server's small user-management enums.
using System;

namespace CALBEREL.Atlas
{
  // Template functions of a configuration group, compared by name.
  public enum ATUserManagementFunction
  {
    Client,
    ContactList,
    Telephony,
  }

  public enum ATUserRelationshipMode
  {
    Unlimited,
  }

  // Bit 0 selects the VIP resource container of the configuration group.
  [Flags]
  public enum ATUserRelationshipRoleEnum
  {
    None = 0,
    PublicUser = 0x1,
    Receptionist = 0x2,
  }

  [Flags]
  public enum ATUserSaveFlag
  {
    None = 0,
    ForceModifyUserRelationship = 0x1,
    InformContactListSrv = 0x2,
    RelationshipRole = 0x4,
    SyncUserMasterData = 0x8,
  }

  // How user xmpp addresses are formed. Standard (the zero value) is account@xmpp-domain.
  public enum ATUserXmppFormat
  {
    Standard = 0,
    UserUserXp,
    UserKeyConst,
    AsPhoneNumber,
    Ucmanager,
  }
}
