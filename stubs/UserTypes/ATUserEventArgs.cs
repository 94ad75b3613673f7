// Stand-in for the host server's user-management event payloads: what changed, for whom. They are
// plain data; the server hands them to the subscribed services.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas
{
  // Tells the caches of other services which part of a user's relationship data to drop.
  [Serializable]
  public class ATOnEmptyUserCacheParams
  {
    [Flags]
    public enum UserRelationshipChanges
    {
      None = 0,
      ContactsChanged = 0x1,
      BlockedChanged = 0x2,
      FollowedChanged = 0x4,
      RoleLinkedToContactChanges = 0x8,
      RoleResetChanges = 0x10,
      UserRoleChanges = 0x20,
      Moved = 0x40,
      Reset = 0x80,
      AllContacts = 0x100,
      IsReceptionistChanged = 0x200,
    }

    public ATOnEmptyUserCacheParams(UserRelationshipChanges changes, ATGuid userGuid, ATGuid publicContainer)
      : this(changes, userGuid, publicContainer, new HashSet<ATGuid>(), new HashSet<string>())
    {
    }

    // One contact (an empty guid or address means none).
    public ATOnEmptyUserCacheParams(UserRelationshipChanges changes, ATGuid userGuid, ATGuid publicContainer, ATGuid contactGuid, string contactAddress)
      : this(changes, userGuid, publicContainer, new HashSet<ATGuid>(), new HashSet<string>())
    {
      if (!contactGuid.IsEmptyGuid)
      {
        ContactGuids.Add(contactGuid);
      }
      if (!string.IsNullOrEmpty(contactAddress))
      {
        ContactAddresses.Add(contactAddress);
      }
    }

    public ATOnEmptyUserCacheParams(UserRelationshipChanges changes, ATGuid userGuid, ATGuid publicContainer, HashSet<ATGuid> contactGuids, HashSet<string> contactAddresses)
    {
      RelationshipChanges = changes;
      UserGuid = userGuid;
      PublicContainer = publicContainer;
      ContactGuids = contactGuids ?? new HashSet<ATGuid>();
      ContactAddresses = contactAddresses ?? new HashSet<string>();
    }

    public UserRelationshipChanges RelationshipChanges { get; }
    public ATGuid UserGuid { get; }
    public ATGuid PublicContainer { get; }
    public HashSet<ATGuid> ContactGuids { get; }
    public HashSet<string> ContactAddresses { get; }
  }

  [Serializable]
  public class ATOnFedExtUserDeletedEventArgs : EventArgs
  {
    public ATOnFedExtUserDeletedEventArgs(ATGuid userGuid)
      : this(new HashSet<ATGuid> { userGuid })
    {
    }

    public ATOnFedExtUserDeletedEventArgs(HashSet<ATGuid> userGuids)
    {
      UserGuids = userGuids ?? new HashSet<ATGuid>();
    }

    public HashSet<ATGuid> UserGuids { get; }
  }

  [Serializable]
  public class ATOnWebUserDeletedEventArgs : EventArgs
  {
    public ATOnWebUserDeletedEventArgs(ATGuid userGuid, string xmppAddress)
      : this(new Dictionary<ATGuid, string> { { userGuid, xmppAddress } })
    {
    }

    // User guid -> xmpp address of each deleted web user.
    public ATOnWebUserDeletedEventArgs(Dictionary<ATGuid, string> users)
    {
      Users = users ?? new Dictionary<ATGuid, string>();
    }

    public Dictionary<ATGuid, string> Users { get; }
  }

  // A template function (e.g. "Language") changed for some configuration groups of a branch.
  [Serializable]
  public class ATOnTemplateChangedEventArgs : EventArgs
  {
    public ATOnTemplateChangedEventArgs(ATGuid branch, ATGuid configGroup, ATGuid template, string function, List<Tuple<string, string, string>> changedValues)
      : this(branch, new List<ATGuid> { configGroup }, template, function, changedValues)
    {
    }

    public ATOnTemplateChangedEventArgs(ATGuid branch, List<ATGuid> configGroups, ATGuid template, string function, List<Tuple<string, string, string>> changedValues)
    {
      Branch = branch;
      ConfigGroups = configGroups ?? new List<ATGuid>();
      Template = template;
      Function = function ?? string.Empty;
      ChangedValues = changedValues ?? new List<Tuple<string, string, string>>();
    }

    public ATGuid Branch { get; }
    public List<ATGuid> ConfigGroups { get; }
    // Empty when the function is no longer in use by the groups.
    public ATGuid Template { get; }
    public string Function { get; }
    public List<Tuple<string, string, string>> ChangedValues { get; }
  }

  // Contact data of a user changed; Values maps each changed field to (old, new).
  [Serializable]
  public class ATOnUserMasterdataChangedEventArgs : EventArgs
  {
    [Flags]
    public enum EnChanged
    {
      None = 0,
      TelephoneNumber = 0x1,
      MobileTelephoneNumber = 0x2,
      HomeOfficeNumber = 0x4,
      HomePhoneNumber = 0x8,
      Email = 0x10,
    }

    public ATOnUserMasterdataChangedEventArgs(ATGuid configGroup, ATGuid user, EnChanged changed, Dictionary<EnChanged, Tuple<object, object>> values)
    {
      ConfigGroup = configGroup;
      User = user;
      Changed = changed;
      Values = values ?? new Dictionary<EnChanged, Tuple<object, object>>();
    }

    public ATGuid ConfigGroup { get; }
    public ATGuid User { get; }
    public EnChanged Changed { get; }
    public Dictionary<EnChanged, Tuple<object, object>> Values { get; }
  }

  // Something happened to a user that concerns its configuration group (the change log records it).
  [Serializable]
  public class ATOnUserTemplateChangedEventArgs : EventArgs
  {
    public enum EnAction
    {
      Add,
      Delete,
      ModifiedUser,
      BlockUser,
      OnMoved,
      OnSetInterlock,
      SetTemplate,
    }

    public ATOnUserTemplateChangedEventArgs(ATGuid configGroup, ATGuid user, EnAction action)
    {
      ConfigGroup = configGroup;
      User = user;
      Action = action;
    }

    public ATGuid ConfigGroup { get; }
    public ATGuid User { get; }
    public EnAction Action { get; }
  }
}
