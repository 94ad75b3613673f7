/*
 * Keeps track of a user's relationships to contacts and answers which relationship applies.
 * Internal users are keyed by guid and federated SIP/XMPP users by address, and each contact is
 * stored in per-relationship role holders attached to the user. Public entry points look the user
 * up in aMain.Cfg.CollectUser, take UMMain.MuxDBWrite for writes, and delegate to private helpers
 * that walk the user's role holders through the role holder manager. Adding always removes the
 * contact from the user's holders first, so a contact moves between relationships instead of being
 * listed twice. Read paths combine the explicit holder entry with default relationships, tested
 * either by impersonating the contact or through a reduced federation access token. Config-group
 * defaults are set under MuxBranch and then MuxDBWrite, and security caches are flushed through
 * the role manager, partly on background tasks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.DirectoryServices.AccountManagement;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Subscriber;
using CALBEREL.Atlas.MonitorSrv;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.DataProvider;
using CALBEREL.Atlas.Xml;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.Language;

namespace CALBEREL.Atlas.User {

  /// <summary>
  /// Has no instance fields. All state lives in the UMMain, the user objects and the role holder
  /// manager passed into each call, plus the two static lookup maps below.
  /// </summary>
  internal class UMRelationship {

    /// <summary>
    /// Maps each of the ten relationship types to its role guid; GetRole reads it and throws for
    /// any type not listed, for example Undefined. It must stay the exact inverse of
    /// m_roleGuid2Relationship, so a new relationship type needs an entry in both maps.
    /// </summary>
    private static readonly Dictionary<ATUserRelationshipType, ATGuid> m_relationship2RoleGuid = new Dictionary<ATUserRelationshipType, ATGuid>() {
                                                                                                                                                   { ATUserRelationshipType.BlockedPerson          , ATServices.RoleBlockedPerson  },
                                                                                                                                                   { ATUserRelationshipType.Coworker         , ATServices.RoleCoworker       },
                                                                                                                                                   { ATUserRelationshipType.ExternalPerson         , ATServices.RoleExternalPerson },
                                                                                                                                                   { ATUserRelationshipType.Friend           , ATServices.RoleFriend         },
                                                                                                                                                   { ATUserRelationshipType.UnknownPerson          , ATServices.RoleUnknownPerson  },
                                                                                                                                                   { ATUserRelationshipType.Assistant        , ATServices.RoleAssistant      },
                                                                                                                                                   { ATUserRelationshipType.TeamMember       , ATServices.RoleTeamMember     },
                                                                                                                                                   { ATUserRelationshipType.AssistantPlus    , ATServices.RoleAssistantPlus  },
                                                                                                                                                   { ATUserRelationshipType.Observer         , ATServices.RoleObserver       },
                                                                                                                                                   { ATUserRelationshipType.ObservedUser     , ATServices.RoleObservedUser   }
                                                                                                                                                 };
    /// <summary>
    /// Inverse of m_relationship2RoleGuid, used by GetRelationship, which returns Undefined for
    /// guids not listed. It is internal, so code outside this class may read it too. Adding an
    /// entry with a role guid that is already present would throw during type initialization,
    /// because the collection initializer calls Dictionary.Add, which rejects duplicate keys.
    /// </summary>
    internal static readonly Dictionary<ATGuid, ATUserRelationshipType> m_roleGuid2Relationship = new Dictionary<ATGuid, ATUserRelationshipType>() {
                                                                                                                                                  { ATServices.RoleBlockedPerson  , ATUserRelationshipType.BlockedPerson       },
                                                                                                                                                  { ATServices.RoleCoworker       , ATUserRelationshipType.Coworker      },
                                                                                                                                                  { ATServices.RoleExternalPerson , ATUserRelationshipType.ExternalPerson      },
                                                                                                                                                  { ATServices.RoleFriend         , ATUserRelationshipType.Friend        },
                                                                                                                                                  { ATServices.RoleUnknownPerson  , ATUserRelationshipType.UnknownPerson       },
                                                                                                                                                  { ATServices.RoleAssistant      , ATUserRelationshipType.Assistant     },
                                                                                                                                                  { ATServices.RoleTeamMember     , ATUserRelationshipType.TeamMember    },
                                                                                                                                                  { ATServices.RoleAssistantPlus  , ATUserRelationshipType.AssistantPlus },
                                                                                                                                                  { ATServices.RoleObserver       , ATUserRelationshipType.Observer      },
                                                                                                                                                  { ATServices.RoleObservedUser   , ATUserRelationshipType.ObservedUser  }
                                                                                                                                                };

    /// <summary>
    /// Adds a contact to a user and updates user rights
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuid">User</param>
    /// <param name="aRelationship">Relationship</param>
    /// <param name="aContact">Contact</param>
    internal void UserAddContact(UMMain aMain, ATGuid aUserGuid, ATUserRelationshipType aRelationship, ATUri aContact) {      
      // Validation runs before the user lookup and before the lock. Both null and empty URIs raise
      // ArgumentNullException. Only the four external kinds (entity agent guid, SIP federation,
      // XMPP and XMPP-tel) are accepted; any other kind raises ArgumentOutOfRangeException.
      if (aContact == null) {
        throw new ArgumentNullException("aContact");
      }
      if (aContact.IsEmpty) {
        throw new ArgumentNullException("aContact");
      }
      if ((aContact.Kind != ATUri.UriKind.ExternalEntityAgent) && (aContact.Kind != ATUri.UriKind.ExternalFederation) && (aContact.Kind != ATUri.UriKind.ExternalFederationXmpp) && (aContact.Kind != ATUri.UriKind.ExternalFederationXmppTel)) {
        throw new ArgumentOutOfRangeException("aContact");
      }

      UserLogServices.LOG_DEBUG("UMRelationship.UserAddContact", "Begin. User {0}, contact {1}", aUserGuid, aContact);
      // GetUserFromMapWithException sits outside the try block, so a user missing from the map
      // surfaces with whatever exception that call throws, rather than being wrapped as
      // Ids_CannotChangePrivateRelationshipObj.
      USRUser user = aMain.Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UMRelationship.UserAddContact", ATUserIncludeFlag.NormalUser);
      try {
        // Removal and insertion share one MuxDBWrite lock, so no other writer holding that lock
        // can run between them. Removal comes first because it also scans the target holder for
        // the seven types it covers; if the order were swapped, the entry just added would be
        // removed again. Passing false means the removals fire no cache events on this path.
        lock (UMMain.MuxDBWrite) {
          // Suche, ob der Kontakt in einem RoleHolder eingetragen ist. Wenn der Kontakt irgendwo eingetragen ist, dann lösche den Kontakt dort raus
          RemoveSingleContactFromRoleHolders(aMain, user, aContact, false);

          // Kontakt in die Rolle vom aUser eintragen
          AddContactToRoleHolder(aMain, user, aRelationship, aContact);
        }
      } catch (Exception exc) {
        UserLogServices.LOG_DEBUG("UMRelationship.UserAddContact", "End. Exception: {0}", exc.Message);
        // Any failure inside the lock is logged and rethrown as ATException with the original
        // exception as inner exception. One example is the ArgumentException from GetRole when a
        // holder must be created for an unmapped relationship.
        throw new ATException(ResX.Ids_CannotChangePrivateRelationshipObj, exc);
      }
      UserLogServices.LOG_DEBUG("UMRelationship.UserAddContact", "End. User {0}, contact {1}", aUserGuid, aContact);
    }

    internal void UpdateAfterUserMoved(UMMain aMain, USRUser aUser, Container.ATConfigGroup aConfigGroupNew) {
      if (aUser == null) {
        throw new ArgumentNullException("aUser");
      }
      if (aConfigGroupNew == null) {
        throw new ArgumentNullException("aConfigGroupNew");
      }
    }

    /// <summary>
    /// Splits a mixed contact set into internal contacts keyed by user guid and federated contacts
    /// keyed by a lower-case address string, the two forms the role holder manager's batch calls
    /// take. Empty URIs and kinds outside the four external ones are dropped silently. The HashSets
    /// collapse duplicates, so two URIs that differ only in letter case become one address.
    /// </summary>
    private void SplitContacts(HashSet<ATUri> aContacts, out HashSet<ATGuid> aContactGuids, out HashSet<string> aContactSipXmppAddresses) {
      if (aContacts == null) {
        throw new ArgumentNullException("aContacts");
      }
      // aContactGuids without EmptyGuid
      aContactGuids = new HashSet<ATGuid>(aContacts.Where(e => e.Kind == ATUri.UriKind.ExternalEntityAgent && (!e.IsEmpty)).Select(e => e.ToUserGuid()).ToList());
      // Removes EmptyGuid in case ToUserGuid produced it for an entity-agent URI, so no empty guid
      // reaches the role holder calls.
      aContactGuids.Remove(ATGuid.EmptyGuid());
      aContactSipXmppAddresses = new HashSet<string>(aContacts.Where(e => (!e.IsEmpty) && ((e.Kind == ATUri.UriKind.ExternalFederation) || (e.Kind == ATUri.UriKind.ExternalFederationXmppTel) || (e.Kind == ATUri.UriKind.ExternalFederationXmpp))).Select(e => (e.Kind != ATUri.UriKind.ExternalFederationXmpp) ? (e.UserName + "@" + e.Host).ToLower() : e.Value.ToLower()).ToList());
    }

    /// <summary>
    /// Adds a contacts to a user and updates user rights
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuid">User</param>
    /// <param name="aRelationship">Relationship</param>
    /// <param name="aContacts">Contacts</param>
    internal void UserAddContacts(UMMain aMain, ATGuid aUserGuid, ATUserRelationshipType aRelationship, HashSet<ATUri> aContacts) {      
      // A null set throws, but an empty set returns before the user lookup, so an unknown
      // aUserGuid goes unnoticed when there is nothing to add.
      if (aContacts == null) {
        throw new ArgumentNullException("aContacts");
      }
      if (aContacts.Count == 0) {
        return;
      }

      UserLogServices.LOG_DEBUG("UMRelationship.UserAddContacts", "Begin. User {0}, {1} contacts", aUserGuid, aContacts.Count);
      USRUser user = aMain.Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UMRelationship.UserAddContacts", ATUserIncludeFlag.NormalUser);
      try {
        // aContactGuids without EmptyGuid
        HashSet<ATGuid> contactGuids;
        HashSet<string> contactSipXmppAddresses;
        SplitContacts(aContacts, out contactGuids, out contactSipXmppAddresses);
        // After splitting, both sets can be empty even though aContacts was not, for example when
        // every URI was empty or of an unsupported kind. That case returns before taking the lock
        // and without creating any holder.
        if (contactGuids.Count == 0 && contactSipXmppAddresses.Count == 0) {
          UserLogServices.LOG_DEBUG("UMRelationship.UserAddContacts", "End. User {0}, no contacts to add", aUserGuid);
          return;
        }
        // Same remove-then-add order as UserAddContact, but with batch calls that take the guid
        // set and the address set together.
        lock (UMMain.MuxDBWrite) {
          // Suche, ob der Kontakt in einem RoleHolder eingetragen ist. Wenn der Kontakt irgendwo eingetragen ist, dann lösche den Kontakt dort raus
          RemoveContactsFromRoleHolders(aMain, user, contactGuids, contactSipXmppAddresses, false);

          // Kontakt in die Rolle vom aUser eintragen
          AddContactsToRoleHolder(aMain, user, aRelationship, contactGuids, contactSipXmppAddresses);
        }
      } catch (Exception exc) {
        UserLogServices.LOG_DEBUG("UMRelationship.UserAddContacts", "End. Exception: {0}", exc.Message);
        throw new ATException(ResX.Ids_CannotChangePrivateRelationshipObj, exc);
      }
      UserLogServices.LOG_DEBUG("UMRelationship.UserAddContacts", "End. User {0}, {1} contacts", aUserGuid, aContacts.Count);
    }

    /// <summary>
    /// Removes a contact from a user and updates user rights
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuid">User</param>
    /// <param name="aContact">Contact</param>
    internal void UserRemoveContact(UMMain aMain, ATGuid aUserGuid, ATUri aContact) {
      // Accepts exactly the same URI kinds as UserAddContact, with the same exceptions. It only
      // removes, and passes true so that each holder removal fires the empty-user-cache event,
      // unlike the add path.
      if (aContact == null) {
        throw new ArgumentNullException("aContact");
      }
      if (aContact.IsEmpty) {
        throw new ArgumentNullException("aContact");
      }
      if ((aContact.Kind != ATUri.UriKind.ExternalEntityAgent) && (aContact.Kind != ATUri.UriKind.ExternalFederation) && (aContact.Kind != ATUri.UriKind.ExternalFederationXmpp) && (aContact.Kind != ATUri.UriKind.ExternalFederationXmppTel)) {
        throw new ArgumentOutOfRangeException("aContact");
      }

      UserLogServices.LOG_DEBUG("UMRelationship.UserRemoveContact", "Begin. User {0}, contact {1}", aUserGuid, aContact);
      USRUser user = aMain.Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UMRelationship.UserRemoveContact", ATUserIncludeFlag.NormalUser);
      try {
        lock (UMMain.MuxDBWrite) {
          // Suche, ob der Kontakt in einem RoleHolder eingetragen ist. Wenn der Kontakt irgendwo eingetragen ist, dann lösche den Kontakt dort raus
          RemoveSingleContactFromRoleHolders(aMain, user, aContact, true);
        }
      } catch (Exception exc) {
        UserLogServices.LOG_DEBUG("UMRelationship.UserRemoveContact", "End. Exception: {0}", exc.Message);
        throw new ATException(ResX.Ids_CannotChangePrivateRelationshipObj, exc);
      }
      UserLogServices.LOG_DEBUG("UMRelationship.UserRemoveContact", "End.User {0}, contact {1}", aUserGuid, aContact);
    }

    /// <summary>
    /// Removes contacts from a user and updates user rights
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuid">User</param>
    /// <param name="aContacts">Contacts</param>
    internal void UserRemoveContacts(UMMain aMain, ATGuid aUserGuid, HashSet<ATUri> aContacts) {
      if (aContacts == null) {
        throw new ArgumentNullException("aContacts");
      }
      if (aContacts.Count == 0) {
        return;
      }

      UserLogServices.LOG_DEBUG("UMRelationship.UserRemoveContacts", "Begin. User {0}, {1} contacts", aUserGuid, aContacts.Count);
      USRUser user = aMain.Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UMRelationship.UserRemoveContacts", ATUserIncludeFlag.NormalUser);
      try {
        // aContactGuids without EmptyGuid
        HashSet<ATGuid> contactGuids;
        HashSet<string> contactSipXmppAddresses;
        // There is no early return when splitting leaves both sets empty. In that case the batch
        // removal still runs, with empty sets, for every holder the user has.
        SplitContacts(aContacts, out contactGuids, out contactSipXmppAddresses);
        lock (UMMain.MuxDBWrite) {
          // Suche, ob der Kontakt in einem RoleHolder eingetragen ist. Wenn der Kontakt irgendwo eingetragen ist, dann lösche den Kontakt dort raus
          RemoveContactsFromRoleHolders(aMain, user, contactGuids, contactSipXmppAddresses, true);
        }
      } catch (Exception exc) {
        UserLogServices.LOG_DEBUG("UMRelationship.UserRemoveContacts", "End. Exception: {0}", exc.Message);
        throw new ATException(ResX.Ids_CannotChangePrivateRelationshipObj, exc);
      }
      UserLogServices.LOG_DEBUG("UMRelationship.UserRemoveContacts", "End.User {0}, {1} contacts", aUserGuid, aContacts.Count);
    }

    /// <summary>
    /// True only when every bit of a_adminRole is set in the admin's role mask. For example, with
    /// roles ItUserAdmin|X and a_adminRole ItUserAdmin, the AND gives ItUserAdmin and the result is
    /// true. Any exception from AdminGetRoles is swallowed and yields false.
    /// </summary>
    private bool HasAdminRole(UMMain a_main, ATGuid a_adminGuid, ATAdminRoleEnum a_adminRole) {
      try {
        return ((a_main.AdminGetRoles(a_adminGuid) & a_adminRole) == a_adminRole);
      }
      catch { }
      return false;
    }

    /// <summary>
    /// Removes all contacts from a user and updates user rights
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuids">Users</param>
    /// <param name="aUserGuidsDone">Called after every aUserGuids from aUserGuids done; Can be null</param>
    internal void UserResetToDefault(UMMain aMain, List<ATGuid> aUserGuids, Action<IEnumerable<ATGuid>> aUserGuidsDone) {
      // Null or empty input returns before the client identity, role mask or server language are
      // read.
      if (aUserGuids == null || aUserGuids.Count == 0) {
        return;
      }

      // The caller's name, the caller's admin flag and the change-log culture are computed once
      // for the whole batch and reused for every user's change-log entry. They come from the
      // authenticated client identity and the server language.
      string clientName = ATAuthenticationServices.ClientIdentity.Fullname;
      bool isAdmin = HasAdminRole(aMain, ATAuthenticationServices.ClientIdentity.UserGuid, ATAdminRoleEnum.ItUserAdmin);
      string cultureName = ATUserLanguageManager.Instance.GetServerLanguage();
      System.Globalization.CultureInfo changeLogCulture = System.Globalization.CultureInfo.CreateSpecificCulture(cultureName);

      foreach (ATGuid uguid in aUserGuids) {
        // Users missing from the normal-user map still count as done: the callback fires for them,
        // they are skipped, and no change-log entry is written.
        USRUser user = aMain.Cfg.CollectUser.GetNormalUserFromMap(uguid);
        if (user == null) {
          if (aUserGuidsDone != null) {
            aUserGuidsDone(new List<ATGuid>() { uguid });
          }
          continue;
        }
        try {
          // The lock is taken per user rather than around the loop, so other writers can run
          // between users of a long batch. Passing false defers cache events; one batched update
          // follows the loop.
          lock (UMMain.MuxDBWrite) {
            // Suche, ob der Kontakt in einem RoleHolder eingetragen ist. Wenn der Kontakt irgendwo eingetragen ist, dann lösche den Kontakt dort raus
            RemoveAllContactsFromRoleHolders(aMain, user, false);
          }
          // A success writes an entry with a null exception, and a failure writes an entry with
          // the caught exception. If writing the success entry itself throws, the catch writes a
          // second entry carrying that exception. A failure for one user does not stop the others.
          user.AddToChangeLog_UserRelationshipReset(clientName, isAdmin, changeLogCulture, null);
        }
        catch (Exception exc) {
          user.AddToChangeLog_UserRelationshipReset(clientName, isAdmin, changeLogCulture, exc);
          // The continue still runs the finally block, so aUserGuidsDone is invoked for each
          // existing user on both the success path and the failure path.
          continue;
        }
        finally {
          if (aUserGuidsDone != null) {
            aUserGuidsDone(new List<ATGuid>() { uguid });
          }
        }
      }
      // The cache update receives the full input list, including users that were missing or that
      // failed. When it notifies per user, UpdateSecurityCaches skips guids that are no longer in
      // the map.
      UpdateSecurityCaches(aMain, aUserGuids, ATOnEmptyUserCacheParams.UserRelationshipChanges.Reset, "UMRelationship.UserResetToDefault");
    }

    /// <summary>
    /// Tells the role manager that the relationships of the users to their contacts have changed
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuids">Users</param>
    internal void UserUpdateContacts(UMMain aMain, List<ATGuid> aUserGuids) {
      // Writes nothing. It only schedules a cache refresh with the AllContacts change kind and
      // returns before that refresh has run.
      if (aUserGuids == null || aUserGuids.Count == 0) {
        return;
      }
      UpdateSecurityCaches(aMain, aUserGuids, ATOnEmptyUserCacheParams.UserRelationshipChanges.AllContacts, "UMRelationship.UserUpdateContacts");
    }

    /// <summary>
    /// Schedules the notification on a background task and returns at once. The try covers only
    /// logging and scheduling, so errors raised inside the task are not logged here. The task reads
    /// aUserGuids later, so callers must not change the list after the call.
    /// </summary>
    private void UpdateSecurityCaches(UMMain aMain, List<ATGuid> aUserGuids, ATOnEmptyUserCacheParams.UserRelationshipChanges aChanges, string aSource) {
      try {
        UserLogServices.LOG_DEBUG(aSource, "Update security caches for {0} users", aUserGuids.Count);
        System.Threading.Tasks.Task.Factory.StartNew(() => {
          IATRoleManager srvMgr = aMain.GetRoleManager();
          // Without a role manager, nothing is notified and no error is reported.
          if (srvMgr == null) {
            return;
          }
          // Wenn die Anzahl der Nutzer größer als 10 ist, dann ist die Wahrscheinlichkeit größer 
          // das mehrere Nutzer mehrfach betroffen sind(jeder Nutzer mit einen anderen Snychronisationswert)
          if (aUserGuids.Count > 10) {
            // For more than ten users, a single FireOnEmptyUserCache(null) call, run on a further
            // task, replaces the per-user notices. With exactly ten users the loop below sends ten
            // separate notices; with eleven, one null notice is sent.
            System.Threading.Tasks.Task.Factory.StartNew(() => {
                srvMgr.FireOnEmptyUserCache(null);
            }); // Abgekoppelt vom create thread
            return;
          }
          // Each notice carries the change kind, the user's guid and public container, and empty
          // guid and address sets. A notice that fails is swallowed, so the remaining users are
          // still notified.
          foreach (ATGuid uguid in aUserGuids) {
            USRUser user = aMain.Cfg.CollectUser.GetNormalUserFromMap(uguid);
            if (user != null) {
              try {
                srvMgr.FireOnEmptyUserCache(new ATOnEmptyUserCacheParams(aChanges, user.ObjectGuid, user.PublicContainer, new HashSet<ATGuid>(), new HashSet<string>()));
              }
              catch { }
            }
          }
        });
      }
      catch (Exception exc) {
        UserLogServices.LOG_DEBUG(aSource, "Cannot update security caches. Exception: {0}", exc.Message);
      }
    }

    /// <summary>
    /// Gets the relationship
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuid">User</param>
    /// <param name="aContactGuid">Contact</param>
    /// <returns>Relationship</returns>
    internal ATUserRelationshipType UserGetContactV5(UMMain aMain, ATGuid aUserGuid, ATGuid aContactGuid) {
      // Takes the user from the map, throwing if it is missing, and delegates. Unlike the V6 path,
      // admins and internal users are not treated separately here.
      UserLogServices.LOG_DEBUG("UMRelationship.UserGetContactV5", "Begin. User {0}, contact {1}", aUserGuid, aContactGuid);
      USRUser user = aMain.Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UMRelationship.UserGetContactV5", ATUserIncludeFlag.NormalUser);
      ATUserRelationshipType relationshipType = GetRelationshipOfContactV5(aMain, user, aContactGuid);
      UserLogServices.LOG_DEBUG("UMRelationship.UserGetContactV5", "End. User {0}, contact {1}, relationship={2}", aUserGuid, aContactGuid, relationshipType.ToString());
      return relationshipType;
    }

    /// <summary>
    /// Returns a tuple with three items: the explicit relationship from the user's role holders,
    /// every default relationship that applies to the contact, and whether the user's default group
    /// is the VIP one. The logged tuple text shows the list only by its type name, because
    /// List&lt;T&gt;.ToString does not print the elements.
    /// </summary>
    internal Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool> UserGetContactV6(UMMain aMain, ATGuid aUserGuid, ATUri aContact) {
      UserLogServices.LOG_DEBUG("UMRelationship.UserGetContactV6", "Begin. User {0}, contact {1}", aUserGuid, aContact);
      USRUser user = aMain.Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UMRelationship.UserGetContactV6", ATUserIncludeFlag.NormalUser);
      Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool> tuple = GetRelationshipOfContactV6(aMain, user, aContact);
      UserLogServices.LOG_DEBUG("UMRelationship.UserGetContactV6", "End. User {0}, contact {1}, relationship={2}", aUserGuid, aContact, tuple.ToString());
      return tuple;
    }

    /// <summary>
    /// Uses GetUserFromMap without an exception, so an unknown user, an admin or an internal user
    /// is never reported as blocked. Guid contacts and federated addresses go to separate checks.
    /// The address is built as in SplitContacts and lowercased by the callee. Any other URI kind
    /// yields false.
    /// </summary>
    internal bool IsContactBlocked(UMMain aMain, ATGuid aUserGuid, ATUri aContact) {
      USRUser user = aMain.Cfg.CollectUser.GetUserFromMap(aUserGuid, ATUserIncludeFlag.NormalUser);
      if (user == null || user.IsAdmin || user.InternalUser) {
        return false;
      }
      if (aContact.Kind == ATUri.UriKind.ExternalEntityAgent) {
        ATGuid contactGuid = aContact.ToUserGuid();
        return IsBlockedRelationshipOfContactV6_ContactGuid(aMain, user, contactGuid);
      }
      if (aContact.Kind == ATUri.UriKind.ExternalFederation || aContact.Kind == ATUri.UriKind.ExternalFederationXmpp || aContact.Kind == ATUri.UriKind.ExternalFederationXmppTel) {
        string contactSipXmppAddress = (aContact.Kind == ATUri.UriKind.ExternalFederationXmpp) ? aContact.Value : (aContact.UserName + "@" + aContact.Host);
        return IsBlockedRelationshipOfContactV6_SipXmppAddress(aMain, user, contactSipXmppAddress);
      }
      return false;
    }

    /// <summary>
    /// Check, if the contact is in one role holder of the user
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuid">User</param>
    /// <param name="aContactGuid">Contact</param>
    /// <returns>true, if the contact is found in on role holder</returns>
    internal bool UserGetContactInRoleHolder(UMMain aMain, ATGuid aUserGuid, ATGuid aContactGuid) {
      // Admins and internal users always report false without any holder being queried. For other
      // users, a hit in any of the seven scanned holders counts, BlockedPerson included.
      UserLogServices.LOG_DEBUG("UMRelationship.UserGetContactInRoleHolder", "Begin. User {0}, contact {1}", aUserGuid, aContactGuid);
      USRUser user = aMain.Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UMRelationship.UserGetContactInRoleHolder", ATUserIncludeFlag.NormalUser);
      bool ret = false;
      if (!user.IsAdmin && !user.InternalUser) {
        ret = IsContactInRoleHolder(aMain, user, aContactGuid) != ATUserRelationshipType.Undefined;
      }
      UserLogServices.LOG_DEBUG("UMRelationship.UserGetContactInRoleHolder", "End. User {0}, contact {1}, Contact is in role holder={2}", aUserGuid, aContactGuid, ret.ToString());
      return ret;
    }

    /// <summary>
    /// Gets the group for aUserGuid, where the user is in
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuid">User</param>
    /// <param name="aDefaultRelationshipRoleParent">Out Param: Group which represents the default relationship for aUserGuid, can be empty</param>
    /// <param name="aVip">The parent is the Vip Group</param>
    /// <returns>true if and only if the Group exists</returns>
    internal bool UserGetDefaultRoleParentGuid(UMMain aMain, ATGuid aUserGuid, out ATGuid aDefaultRelationshipRoleParent, out bool aVip) {
      // The outs are reset first, so on every false path the caller sees EmptyGuid and false. Any
      // exception, including one from the user lookup, is swallowed into false.
      aDefaultRelationshipRoleParent = ATGuid.EmptyGuid();
      aVip = false;
      try {
        USRUser user = aMain.Cfg.CollectUser.GetNormalUserFromMap(aUserGuid);
        if (user == null || user.IsAdmin || user.InternalUser) {
          return false;
        }
        aDefaultRelationshipRoleParent = GetDefaultRoleParentGuid(aMain, user, out aVip);
        return !aDefaultRelationshipRoleParent.IsEmptyGuid;
      }
      catch { }
      return false;
    }

    /// <summary>
    /// Gets the group for aUserGuid, where the user is in
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuid">User</param>
    /// <param name="aContactGuid">Contact</param>
    /// <param name="aDefaultRelationshipRoleParent">Out Param: Group which represents the default relationship for aUserGuid, can be empty</param>
    /// <param name="aVip">The parent is the Vip Group</param>
    /// <returns>true if and only if the Group exists and the contact is not in a role holder of user aUserGuid</returns>
    internal bool UserGetDefaultRoleParentGuid(UMMain aMain, ATGuid aUserGuid, ATGuid aContactGuid, out ATGuid aDefaultRelationshipRoleParent, out bool aVip) {
      // Works like the two-out overload, but also returns false when the contact guid is already
      // in one of the user's seven scanned holders. Only the guid form is looked up; federated
      // addresses are not checked by this overload.
      aDefaultRelationshipRoleParent = ATGuid.EmptyGuid();
      aVip = false;
      try {
        USRUser user = aMain.Cfg.CollectUser.GetNormalUserFromMap(aUserGuid);
        if (user == null) {
          return false;
        }
        if (user.IsAdmin || user.InternalUser) {
          return false;
        }
        if (IsContactInRoleHolder(aMain, user, aContactGuid) != ATUserRelationshipType.Undefined) {
          return false;
        }
        aDefaultRelationshipRoleParent = GetDefaultRoleParentGuid(aMain, user, out aVip);
        return !aDefaultRelationshipRoleParent.IsEmptyGuid;
      }
      catch { }
      return false;
    }

    /// <summary>
    /// Returns false only when the user is missing, admin or internal, has no default group, or an
    /// exception occurs. A contact found in a holder still yields true, with the holder information
    /// in the outs.
    /// </summary>
    internal bool UserGetDefaultRoleParentGuidV6(UMMain aMain, ATGuid aUserGuid, ATGuid aContactGuid, string aContactXmppAddress, out ATGuid aDefaultRelationshipRoleParent, out bool aVip, out bool aIsContactInRoleHolder, out ATUserRelationshipMode aRelationshipMode, out bool aIsContactBlocked) {
      aDefaultRelationshipRoleParent = ATGuid.EmptyGuid();
      aVip = false;
      aIsContactInRoleHolder = false;
      aRelationshipMode = ATUserRelationshipMode.Unlimited;
      aIsContactBlocked = false;
      try {
        USRUser user = aMain.Cfg.CollectUser.GetNormalUserFromMap(aUserGuid);
        if (user == null) {
          return false;
        }
        if (user.IsAdmin || user.InternalUser) {
          return false;
        }
        aDefaultRelationshipRoleParent = GetDefaultRoleParentGuid(aMain, user, out aVip);
        if (aDefaultRelationshipRoleParent.IsEmptyGuid) {
          return false;
        }
        // An empty guid skips the guid lookup. Otherwise the guid lookup runs first, and the
        // address lookup runs only if the guid found nothing, so for a contact given both ways the
        // guid entry decides. The blocked flag always comes from the same lookup that set
        // aIsContactInRoleHolder.
        ATUserRelationshipType relationshipType = ATUserRelationshipType.Undefined;
        if (!aContactGuid.IsEmptyGuid) {
          relationshipType = IsContactInRoleHolder(aMain, user, aContactGuid);
          aIsContactInRoleHolder = relationshipType != ATUserRelationshipType.Undefined;
          aIsContactBlocked = relationshipType == ATUserRelationshipType.BlockedPerson;
        }
        if (!aIsContactInRoleHolder && !string.IsNullOrEmpty(aContactXmppAddress)) {
          // aContactXmppAddress is passed to the holder lookup as given. The holders store
          // addresses in the lower-case form produced by SplitContacts.
          relationshipType = IsContactInRoleHolder(aMain, user, aContactXmppAddress);
          aIsContactInRoleHolder = relationshipType != ATUserRelationshipType.Undefined;
          aIsContactBlocked = relationshipType == ATUserRelationshipType.BlockedPerson;
        }
        // The relationship mode stays Unlimited when there is no contact-list manager or no
        // settings exist for the user.
        IATCLUserManager contactListManager = aMain.GetContactListUserManager();
        if (contactListManager != null) {
          ATCLContactListUserSettingsSerial userSettings = contactListManager.UserContactListConfigQuery(aUserGuid);
          if (userSettings != null) {
            aRelationshipMode = userSettings.DefaultRelationshipMode;
          }
        }
        return true;
      }
      catch { }
      // An exception thrown after some outs were set still returns false, so the outs are
      // meaningful only when the result is true. For example, a failure in
      // UserContactListConfigQuery leaves aDefaultRelationshipRoleParent and the holder flags
      // filled in.
      return false;
    }

    /// <summary>
    /// Change the rights of the user aUserGuid
    /// </summary>
    /// <param name="aMain">UMMain</param>
    /// <param name="aUserGuid">User</param>
    /// <param name="aDeniedRights">Rights, who should be disabled</param>
    /// <param name="aSetToDefault">Rights, who should the config group default value</param>
    internal void UserChangeRights(UMMain aMain, ATGuid aUserGuid, List<string> aDeniedRights, List<string> aSetToDefault) {
      // Errors in ChangeRights are wrapped as Ids_CannotSetUnknownValueObj, not as the
      // relationship resource used by the contact methods. Either list may be null.
      UserLogServices.LOG_DEBUG("UMRelationship.UserChangeRights", "Begin. User {0}", aUserGuid);
      USRUser user = aMain.Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UMRelationship.UserChangeRights", ATUserIncludeFlag.NormalUser);
      try {
        lock (UMMain.MuxDBWrite) {
          ChangeRights(aMain, user, aDeniedRights, aSetToDefault);
        }
      } catch (Exception exc) {
        UserLogServices.LOG_DEBUG("UMRelationship.UserChangeRights", "End. Exception: {0}", exc.Message);
        throw new ATException(ResX.Ids_CannotSetUnknownValueObj, exc);
      }
      UserLogServices.LOG_DEBUG("UMRelationship.UserChangeRights", "End.User {0}", aUserGuid);
    }

    /// <summary>
    /// Setzt den Default-Wert für der Beziehung von einem Nutzer "außerhalb der Firma" gegen alle Firmeneigenen Nutzer
    /// Im Mitarbeitergruppen wird die vorhandene Einstellung geändert.
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aConfiGroupGuid">Der Guid vom Containerelement, aus der Liste kommen soll</param>
    /// <param name="aRelationship">Beziehung/Rolle</param>
    internal void SetDefaultForExternal(UMMain aMain, ATGuid aConfiGroupGuid, ATUserRelationshipType aRelationship) {
      // Accepts only BlockedPerson, ExternalPerson, UnknownPerson and Coworker, a narrower set
      // than the two branch setters. Any other value throws before any service is fetched.
      UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForExternal", "Begin. Config group {0}, {1}", aConfiGroupGuid, aRelationship.ToString());
      if (aRelationship != ATUserRelationshipType.BlockedPerson && aRelationship != ATUserRelationshipType.ExternalPerson && aRelationship != ATUserRelationshipType.UnknownPerson && aRelationship != ATUserRelationshipType.Coworker) {
        throw new ArgumentOutOfRangeException("aRelationship");
      }
      IATContainerManager srvContainer = aMain.GetContainerManager();
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();

      // MuxBranch is taken before MuxDBWrite here and in the two branch setters. Any new path that
      // needs both locks must take them in this order to avoid a deadlock.
      lock (UMMain.MuxBranch) {
        ATConfigGroup cg = srvContainer.ContainerGet(aConfiGroupGuid) as ATConfigGroup;
        // A guid that names no container and a container that is not an ATConfigGroup both end
        // here. This exception is thrown outside the inner try, so it is not wrapped as
        // Ids_CannotSetValueObj.
        if (cg == null) {
          UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForExternal", "End. Config group not found");
          ATResourceString resObj = ResX.Ids_ExceptionContainerNotFoundGuidObj(aConfiGroupGuid);
          throw new ATException(ResX.Ids_ExceptionConfigGroupQueryObj, new ATContainerExceptionContainerNotFound(resObj));
        }
        try {
          // Rolle, die der Beziehung zugeordnet ist
          ATGuid roleGuid = GetRole(aRelationship);

          // Setze den Inhalt vom RoleHolder aGuidRoleHolder auf den RoleHolder aGuidRole
          // Der RoleHolder muss existieren. Die Rolle und die Rollenmitgliedschaft wird gesichert bzw. neu angelegt.
          // Die Folgbeziehungen werden unterstützt; Es werden muss alles gesetzt werden
          // aMain darf nicht gesperrt sein.
          lock (UMMain.MuxDBWrite) {
            // Writes the role for the config group's GuidRoleHolderExternalPerson inside its
            // resource container. GetRole cannot fail for the four accepted values, because all of
            // them are in m_relationship2RoleGuid.
            srvRoleHolder.SetRoleInRoleHolder(cg.GuidResContainer, cg.GuidRoleHolderExternalPerson, roleGuid);
          }
        } catch (Exception exc) {
          UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForExternal", "End. Exception: {0}", exc.Message);
          throw new ATException(ResX.Ids_CannotSetValueObj(ResX.Ids_DefaultRelationshipForExternal), exc);
        }
      }
      UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForExternal", "End. Config group {0}, {1}", aConfiGroupGuid, aRelationship.ToString());
    }

    /// <summary>
    /// Setzt den Default-Wert für der Beziehung von einem Nutzer aus der Firma gegen alle Firmeneigenen Nutzer, wenn der Nutzer ein anderes Kosmosid hat
    /// Im Mitarbeitergruppen wird die vorhandene Einstellung geändert.
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aConfiGroupGuid">Der Guid vom Containerelement, aus der Liste kommen soll</param>
    /// <param name="aRelationship">Beziehung/Rolle</param>
    internal void SetDefaultForOtherBranches(UMMain aMain, ATGuid aConfiGroupGuid, ATUserRelationshipType aRelationship) {
      UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForOtherBranches", "Begin. Config group {0}, {1}", aConfiGroupGuid, aRelationship.ToString());
      // Accepts seven values: the four of SetDefaultForExternal plus Assistant, TeamMember and
      // AssistantPlus. Friend, Observer and ObservedUser are rejected.
      if (aRelationship != ATUserRelationshipType.BlockedPerson && aRelationship != ATUserRelationshipType.Coworker && aRelationship != ATUserRelationshipType.ExternalPerson && aRelationship != ATUserRelationshipType.UnknownPerson && aRelationship != ATUserRelationshipType.Assistant && aRelationship != ATUserRelationshipType.TeamMember && aRelationship != ATUserRelationshipType.AssistantPlus) {
        throw new ArgumentOutOfRangeException("aRelationship");
      }
      IATContainerManager srvContainer = aMain.GetContainerManager();
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();

      lock (UMMain.MuxBranch) {
        ATConfigGroup cg = srvContainer.ContainerGet(aConfiGroupGuid) as ATConfigGroup;
        if (cg == null) {
          UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForOtherBranches", "End. Config group not found");
          ATResourceString resObj = ResX.Ids_ExceptionContainerNotFoundGuidObj(aConfiGroupGuid);
          throw new ATException(ResX.Ids_ExceptionConfigGroupQueryObj, new ATContainerExceptionContainerNotFound(resObj));
        }
        try {
          // Rolle, die der Beziehung zugeordnet ist
          ATGuid roleGuid = GetRole(aRelationship);

          // Setze den Inhalt vom RoleHolder aGuidRoleHolder auf den RoleHolder aGuidRole
          // Der RoleHolder muss existieren. Die Rolle und die Rollenmitgliedschaft wird gesichert bzw. neu angelegt.
          // Die Folgbeziehungen werden unterstützt; Es werden muss alles gesetzt werden
          // aMain darf nicht gesperrt sein.
          lock (UMMain.MuxDBWrite) {
            // Targets GuidRoleHolderCoworker, the holder for users from other branches.
            srvRoleHolder.SetRoleInRoleHolder(cg.GuidResContainer, cg.GuidRoleHolderCoworker, roleGuid);
          }
        } catch (Exception exc) {
          UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForOtherBranches", "End. Exception: {0}", exc.Message);
          throw new ATException(ResX.Ids_CannotSetValueObj(ResX.Ids_DefaultRelationshipForOtheBranches), exc);
        }
      }
      UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForOtherBranches", "End. Config group {0}, {1}", aConfiGroupGuid, aRelationship.ToString());
    }

    /// <summary>
    /// Setzt den Default-Wert für der Beziehung von einem Nutzer aus der Firma gegen alle Firmeneigenen Nutzer, wenn der Nutzer das gleiche Kosmosid hat.
    /// Im Mitarbeitergruppen wird die vorhandene Einstellung geändert.
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aConfiGroupGuid">Der Guid vom Containerelement, aus der Liste kommen soll</param>
    /// <param name="aRelationship">Beziehung/Rolle</param>
    internal void SetDefaultForOwnBranch(UMMain aMain, ATGuid aConfiGroupGuid, ATUserRelationshipType aRelationship) {
      UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForOwnBranch", "Begin. Config group {0}, {1}", aConfiGroupGuid, aRelationship.ToString());
      // Same accepted set, lock order and not-found handling as SetDefaultForOtherBranches.
      if (aRelationship != ATUserRelationshipType.BlockedPerson && aRelationship != ATUserRelationshipType.Coworker && aRelationship != ATUserRelationshipType.ExternalPerson && aRelationship != ATUserRelationshipType.UnknownPerson && aRelationship != ATUserRelationshipType.Assistant && aRelationship != ATUserRelationshipType.TeamMember && aRelationship != ATUserRelationshipType.AssistantPlus) {
        throw new ArgumentOutOfRangeException("aRelationship");
      }
      IATContainerManager srvContainer = aMain.GetContainerManager();
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();

      lock (UMMain.MuxBranch) {
        ATConfigGroup cg = srvContainer.ContainerGet(aConfiGroupGuid) as ATConfigGroup;
        if (cg == null) {
          UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForOwnBranch", "End. Config group not found");
          ATResourceString resObj = ResX.Ids_ExceptionContainerNotFoundGuidObj(aConfiGroupGuid);
          throw new ATException(ResX.Ids_ExceptionConfigGroupQueryObj, new ATContainerExceptionContainerNotFound(resObj));
        }
        try {
          // Rolle, die der Beziehung zugeordnet ist
          ATGuid roleGuid = GetRole(aRelationship);

          // Setze den Inhalt vom RoleHolder aGuidRoleHolder auf den RoleHolder aGuidRole
          // Der RoleHolder muss existieren. Die Rolle und die Rollenmitgliedschaft wird gesichert bzw. neu angelegt.
          // Die Folgbeziehungen werden unterstützt; Es werden muss alles gesetzt werden
          // aMain darf nicht gesperrt sein.
          lock (UMMain.MuxDBWrite) {
            // Only the target holder, GuidRoleHolderCoworkerOwnBranch, and the error resource
            // differ from SetDefaultForOtherBranches.
            srvRoleHolder.SetRoleInRoleHolder(cg.GuidResContainer, cg.GuidRoleHolderCoworkerOwnBranch, roleGuid);
          }
        } catch (Exception exc) {
          UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForOwnBranch", "End. Exception: {0}", exc.Message);
          throw new ATException(ResX.Ids_CannotSetValueObj(ResX.Ids_DefaultRelationshipForOwnBranch), exc);
        }
      }
      UserLogServices.LOG_DEBUG("UMRelationship.SetDefaultForOwnBranch", "End. Config group {0}, {1}", aConfiGroupGuid, aRelationship.ToString());
    }

    /// <summary>
    /// Entfernt einen Eintrag aus alle Rollenmitgliedschaften der Nutzer in der Kosmos.
    /// Dies bedeutet, wenn es ein Nutzereintrag gelöscht wird, sollen sich die Nutzer, die diesen Kontakt vorher in irgendwelchen Rolle hatten, so behandeln, als wenn dieser Kontakt unbekannt ist
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aContactGuid">Der Guid des gelöschten Nutzers</param>
    internal void OnContactDeleted(UMMain aMain, ATGuid aContactGuid) {
      // Walks every normal user in the map, so the cost grows with the number of users. Admins and
      // internal users are skipped, as in the read paths.
      UserLogServices.LOG_DEBUG("UMRelationship.OnContactDeleted", "Begin. Contact {0}", aContactGuid);
      ATGuid[] userGuids = aMain.Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
      if (userGuids == null || userGuids.Length == 0) {
        return;
      }
      foreach (ATGuid itUserGuid in userGuids) {
        try {
          USRUser user = aMain.Cfg.CollectUser.GetNormalUserFromMap(itUserGuid);
          if (user == null || user.IsAdmin || user.InternalUser) {
            continue;
          }
          // The lock is taken per user, so a long sweep does not hold MuxDBWrite throughout.
          // Passing true fires cache events for each holder touched. A failure for one user is
          // logged and the sweep continues.
          lock (UMMain.MuxDBWrite) {
            RemoveSingleContactFromRoleHolders(aMain, user, ATUri.FromUserGuid(aContactGuid), true);
          }
        }
        catch (Exception exc) {
          UserLogServices.LOG_DEBUG("UMRelationship.OnContactDeleted", "Exception: {0}", exc.Message);
        }
      }
      UserLogServices.LOG_DEBUG("UMRelationship.UserRemoveContact", "End. Contact {0}", aContactGuid);
    }

    /// <summary>
    /// Versucht den Guid einer Rolle zu holen
    /// </summary>
    /// <param name="a_relationship">Rolle</param>
    /// <returns>Guid; ArgumentException, wenn die Rolle unbekannt ist</returns>
    internal ATGuid GetRole(ATUserRelationshipType a_relationship) {
      // For example, Friend returns ATServices.RoleFriend, while Undefined or any other value not
      // in the map throws ArgumentException.
      ATGuid guid;
      if (m_relationship2RoleGuid.TryGetValue(a_relationship, out guid)) {
        return guid;
      }
      throw new ArgumentException("aRelationship");
    }

    /// <summary>
    /// Versucht die Rolle zu einem Guid zu holen
    /// </summary>
    /// <param name="a_role">Rollen Guid</param>
    /// <returns>Rolle oder Undefined, wenn unbekannt</returns>
    internal ATUserRelationshipType GetRelationship(ATGuid a_role) {
      // Reverse lookup: an unknown or empty guid yields Undefined instead of throwing.
      ATUserRelationshipType rel;
      if (m_roleGuid2Relationship.TryGetValue(a_role, out rel)) {
        return rel;
      }
      return ATUserRelationshipType.Undefined;
    }

    /// <summary>
    /// Finds the relationship by impersonating the contact and testing the contact's access to the
    /// user's public container, one Appointment role right at a time; the first right granted wins.
    /// An empty guid returns Undefined without impersonating, and so does a failed impersonation.
    /// </summary>
    private ATUserRelationshipType GetRelationshipOfContactV5(UMMain aMain, USRUser aUser, ATGuid aContactGuid) {
      if(aUser == null) {
        throw new ArgumentNullException("aUser");
      }
      if(aContactGuid.IsEmptyGuid) {
        return ATUserRelationshipType.Undefined;
      }
      if (!ATAuthenticationServices.ImpersonateUser(aContactGuid)) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.GetRelationshipOfContactV5", "Cannot impersonate contact {0}, user {1}", aContactGuid, aUser.ObjectGuid);
        return ATUserRelationshipType.Undefined;
      }
      try {
        // Order matters: Friend is tested before Assistant, so a contact holding both rights is
        // reported as Friend. RoleAssistantPlus also maps to Assistant, RoleObserver to Coworker
        // and RoleObservedUser to ExternalPerson, so V5 never returns AssistantPlus, Observer or
        // ObservedUser.
        if (aUser.HasAccess("Appointment.RoleFriend", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.Friend;
        }
        if (aUser.HasAccess("Appointment.RoleAssistant", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.Assistant;
        }
        if (aUser.HasAccess("Appointment.RoleAssistantPlus", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.Assistant;
        }
        if (aUser.HasAccess("Appointment.RoleTeamMember", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.TeamMember;
        }
        if (aUser.HasAccess("Appointment.RoleCoworker", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.Coworker;
        }
        if (aUser.HasAccess("Appointment.RoleObserver", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.Coworker;
        }
        if (aUser.HasAccess("Appointment.RoleExternalPerson", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.ExternalPerson;
        }
        if (aUser.HasAccess("Appointment.RoleObservedUser", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.ExternalPerson;
        }
        if (aUser.HasAccess("Appointment.RoleUnknownPerson", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.UnknownPerson;
        }
        if (aUser.HasAccess("Appointment.RoleBlockedPerson", aUser.PublicContainer, false)) {
          return ATUserRelationshipType.BlockedPerson;
        }
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.GetRelationshipOfContactV5", "No relationship found, contact {0}, user {1}", aContactGuid, aUser.ObjectGuid);
        return ATUserRelationshipType.Undefined;
      }
      catch (Exception exc) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.GetRelationshipOfContactV5", "Exception '{0}', contact {1}, user {2}", exc, aContactGuid, aUser.ObjectGuid);
        // Exceptions from HasAccess are logged with the full exception and reported as Undefined.
        return ATUserRelationshipType.Undefined;
      }
      finally {
        // Reverting in finally restores the caller's identity on every exit after a successful
        // impersonation, including the early returns above.
        ATAuthenticationServices.RevertUser();
      }
    }

    /// <summary>
    /// Admins and internal users get Undefined with a null list. Otherwise the URI kind chooses
    /// guid or address handling, and the address is formed as in SplitContacts before the callee
    /// lowercases it. Unsupported kinds also give Undefined with a null list, so callers must
    /// handle a null Item2.
    /// </summary>
    private Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool> GetRelationshipOfContactV6(UMMain aMain, USRUser aUser, ATUri aContact) {
      if (aUser == null) {
        throw new ArgumentNullException("aUser");
      }
      if (aUser.IsAdmin || aUser.InternalUser) {
        return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(ATUserRelationshipType.Undefined, null, false);
      }
      if (aContact.Kind == ATUri.UriKind.ExternalEntityAgent) {
        ATGuid contactGuid = aContact.ToUserGuid();
        return GetRelationshipOfContactV6_ContactGuid(aMain, aUser, contactGuid);
      }
      if (aContact.Kind == ATUri.UriKind.ExternalFederation || aContact.Kind == ATUri.UriKind.ExternalFederationXmpp || aContact.Kind == ATUri.UriKind.ExternalFederationXmppTel) {
        string contactSipXmppAddress = (aContact.Kind == ATUri.UriKind.ExternalFederationXmpp) ? aContact.Value : (aContact.UserName + "@" + aContact.Host);
        return GetRelationshipOfContactV6_SipXmppAddress(aMain, aUser, contactSipXmppAddress);
      }
      return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(ATUserRelationshipType.Undefined, null, false);
    }

    /// <summary>
    /// Works in two stages. First the explicit holder entry and the VIP flag are read under the
    /// caller's identity; a failure there is logged and falls back to Undefined and false without
    /// aborting. Then the contact is impersonated, and each default relationship right is tested
    /// against the user's public container.
    /// </summary>
    private Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool> GetRelationshipOfContactV6_ContactGuid(UMMain aMain, USRUser aUser, ATGuid aContactGuid) {
      if (aContactGuid.IsEmptyGuid) {
        return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(ATUserRelationshipType.Undefined, null, false);
      }
      ATUserRelationshipType userRelationshipOfContact;
      bool isVip;
      List<ATUserRelationshipType> atUserRelationshipTypes;
      try {
        userRelationshipOfContact = IsContactInRoleHolder(aMain, aUser, aContactGuid);
        // Only the out flag is used; the returned guid is discarded.
        GetDefaultRoleParentGuid(aMain, aUser, out isVip);
      } catch ( Exception exception) {
        userRelationshipOfContact = ATUserRelationshipType.Undefined;
        isVip = false;
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.GetRelationshipOfContactV6_ContactGuid", "Exception IsContactInRoleHolder '{0}', contact {1}, user {2}", exception, aContactGuid, aUser.ObjectGuid);
      }
      // Impersonation starts only after stage one, so the holder and VIP lookups do not run as the
      // contact. A failed impersonation discards the stage-one results.
      if (!ATAuthenticationServices.ImpersonateUser(aContactGuid)) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.GetRelationshipOfContactV6_ContactGuid", "Cannot impersonate contact {0}, user {1}", aContactGuid, aUser.ObjectGuid);
        return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(ATUserRelationshipType.Undefined, null, false);
      }
      // Unlike V5, every matching default is collected, not just the first, in the fixed order
      // AssistantPlus, Assistant, TeamMember, Observer, ObservedUser, Coworker, Friend,
      // ExternalPerson, UnknownPerson, BlockedPerson. For example, a contact with Friend and
      // Coworker defaults yields [Coworker, Friend].
      atUserRelationshipTypes = new List<ATUserRelationshipType>();
      try {
        if (aUser.HasDefaultRelationship("Appointment.RoleAssistantPlus", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.AssistantPlus);
        }
        if (aUser.HasDefaultRelationship("Appointment.RoleAssistant", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.Assistant);
        }
        if (aUser.HasDefaultRelationship("Appointment.RoleTeamMember", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.TeamMember);
        }
        if (aUser.HasDefaultRelationship("Appointment.RoleObserver", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.Observer);
        }
        if (aUser.HasDefaultRelationship("Appointment.RoleObservedUser", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.ObservedUser);
        }
        if (aUser.HasDefaultRelationship("Appointment.RoleCoworker", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.Coworker);
        }
        if (aUser.HasDefaultRelationship("Appointment.RoleFriend", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.Friend);
        }
        if (aUser.HasDefaultRelationship("Appointment.RoleExternalPerson", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.ExternalPerson);
        }
        if (aUser.HasDefaultRelationship("Appointment.RoleUnknownPerson", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.UnknownPerson);
        }
        if (aUser.HasDefaultRelationship("Appointment.RoleBlockedPerson", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.BlockedPerson);
        }
        return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(userRelationshipOfContact, atUserRelationshipTypes, isVip);
      }
      catch (Exception exc) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.GetRelationshipOfContactV6_ContactGuid", "Exception '{0}', contact {1}, user {2}", exc, aContactGuid, aUser.ObjectGuid);
        // A failure while testing discards both the partial list and the stage-one results.
        return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(ATUserRelationshipType.Undefined, null, false);
      }
      finally {
        ATAuthenticationServices.RevertUser();
      }
    }

    /// <summary>
    /// The contact counts as blocked if the explicit holder entry is BlockedPerson, or else if the
    /// impersonated contact has the BlockedPerson default. An explicit entry other than
    /// BlockedPerson does not end the check, so the default is still tested. A failing holder
    /// lookup is logged and also falls through to the default test.
    /// </summary>
    private bool IsBlockedRelationshipOfContactV6_ContactGuid(UMMain aMain, USRUser aUser, ATGuid aContactGuid) {
      if (aContactGuid.IsEmptyGuid) {
        return false;
      }
      try {
        ATUserRelationshipType relationshipType = IsContactInRoleHolder(aMain, aUser, aContactGuid);
        if (relationshipType == ATUserRelationshipType.BlockedPerson) {
          return true;
        }
      }
      catch (Exception exception) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.IsBlockedRelationshipOfContactV6_ContactGuid", "Exception IsContactInRoleHolder '{0}', contact {1}, user {2}", exception, aContactGuid, aUser.ObjectGuid);
      }
      // A failed impersonation returns false without calling RevertUser, since no identity was
      // switched.
      if (!ATAuthenticationServices.ImpersonateUser(aContactGuid)) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.IsBlockedRelationshipOfContactV6_ContactGuid", "Cannot impersonate contact {0}, user {1}", aContactGuid, aUser.ObjectGuid);
        return false;
      }
      try {
        if (aUser.HasDefaultRelationship("Appointment.RoleBlockedPerson", aUser.PublicContainer)) {
          return true;
        }
      }
      catch (Exception ex) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.IsBlockedRelationshipOfContactV6_ContactGuid", "Exception '{0}', contact {1}, user {2}", ex, aContactGuid, aUser.ObjectGuid);
      }
      finally {
        ATAuthenticationServices.RevertUser();
      }
      return false;
    }

    /// <summary>
    /// Federated counterpart of the guid version. The address is lowercased to match stored holder
    /// entries. Instead of impersonation, a reduced federation access token is built for the
    /// address and passed to each HasDefaultRelationship call, so no identity has to be reverted
    /// afterwards.
    /// </summary>
    private Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool> GetRelationshipOfContactV6_SipXmppAddress(UMMain aMain, USRUser aUser, string aContactSipXmppAddress) {
      if (string.IsNullOrEmpty(aContactSipXmppAddress)) {
        return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(ATUserRelationshipType.Undefined, null, false);
      }
      aContactSipXmppAddress = aContactSipXmppAddress.ToLower();
      ATUserRelationshipType userRelationshipOfContact;
      bool isVip;
      try {
        userRelationshipOfContact = IsContactInRoleHolder(aMain, aUser, aContactSipXmppAddress);
        GetDefaultRoleParentGuid(aMain, aUser, out isVip);
      }
      catch ( Exception exception) {
        userRelationshipOfContact = ATUserRelationshipType.Undefined;
        isVip = false;
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.GetRelationshipOfContactV6_SipXmppAddress", "Exception IsContactInRoleHolder '{0}', contact {1}, user {2}", exception, aContactSipXmppAddress, aUser.ObjectGuid);
      }
      // The user's display name, or "Federation" when it is empty, is passed to the token builder
      // along with the address.
      string userName = ATUserCltServices.BuildUserName(aUser.FirstName, aUser.LastName);
      if (string.IsNullOrEmpty(userName)) {
        userName = "Federation";
      }
      ATSecurityAccessToken federationToken = aMain.Cfg.CollectAuth.GetAccessTokenOfFederationUser_Reduced(aMain, aContactSipXmppAddress, userName);
      // Without a token the result is Undefined with a null list, even if stage one found an
      // explicit entry.
      if(federationToken == null) {
        return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(ATUserRelationshipType.Undefined, null, false);
      }
      // Same fixed order and collect-all rule as the guid version.
      List<ATUserRelationshipType> atUserRelationshipTypes = new List<ATUserRelationshipType>();
      try {
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleAssistantPlus", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.AssistantPlus);
        }
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleAssistant", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.Assistant);
        }
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleTeamMember", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.TeamMember);
        }
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleObserver", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.Observer);
        }
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleObservedUser", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.ObservedUser);
        }
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleCoworker", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.Coworker);
        }
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleFriend", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.Friend);
        }
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleExternalPerson", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.ExternalPerson);
        }
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleUnknownPerson", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.UnknownPerson);
        }
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleBlockedPerson", aUser.PublicContainer)) {
          atUserRelationshipTypes.Add(ATUserRelationshipType.BlockedPerson);
        }
        return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(userRelationshipOfContact, atUserRelationshipTypes, isVip);
      }
      catch (Exception exc) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.GetRelationshipOfContactV6_SipXmppAddress", "Exception '{0}', contact {1}, user {2}", exc, aContactSipXmppAddress, aUser.ObjectGuid);
        return new Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool>(ATUserRelationshipType.Undefined, null, false);
      }
    }

    /// <summary>
    /// Same two-stage rule as the guid blocked check, using the lowercased address and a federation
    /// token. A missing token or a failing token check gives false unless stage one already found
    /// BlockedPerson.
    /// </summary>
    private bool IsBlockedRelationshipOfContactV6_SipXmppAddress(UMMain aMain, USRUser aUser, string aContactSipXmppAddress) {
      if (string.IsNullOrEmpty(aContactSipXmppAddress)) {
        return false;
      }
      aContactSipXmppAddress = aContactSipXmppAddress.ToLower();
      try {
        ATUserRelationshipType relationshipType = IsContactInRoleHolder(aMain, aUser, aContactSipXmppAddress);
        if (relationshipType == ATUserRelationshipType.BlockedPerson) {
          return true;
        }
      }
      catch (Exception exception) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.IsBlockedRelationshipOfContactV6_SipXmppAddress", "Exception IsContactInRoleHolder '{0}', contact {1}, user {2}", exception, aContactSipXmppAddress, aUser.ObjectGuid);
      }
      string userName = ATUserCltServices.BuildUserName(aUser.FirstName, aUser.LastName);
      if (string.IsNullOrEmpty(userName)) {
        userName = "Federation";
      }
      ATSecurityAccessToken federationToken = aMain.Cfg.CollectAuth.GetAccessTokenOfFederationUser_Reduced(aMain, aContactSipXmppAddress, userName);
      if (federationToken == null) {
        return false;
      }
      try {
        if (aUser.HasDefaultRelationship(federationToken, "Appointment.RoleBlockedPerson", aUser.PublicContainer)) {
          return true;
        }
      } catch (Exception ex) {
        // Protokoll
        UserLogServices.LOG_DEBUG("UMRelationship.IsBlockedRelationshipOfContactV6_SipXmppAddress", "Exception '{0}', contact {1}, user {2}", ex, aContactSipXmppAddress, aUser.ObjectGuid);
      }
      return false;
    }

    /// <summary>
    /// Entfernt den Kontakt aus der Rollenmitgliedschaft. 
    /// Wenn der Nutzer bereits in einen anderen Membership war, dann wird diesen Eintrag asu dem alten Membership rausgelöscht
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aUser">Der USRUser</param>
    /// <param name="aContact">Der Nutzer der rausgelöscht werden soll</param>
    /// <param name="aFireOnEmptyUserCache">Soll das Event FireOnEmptyUserCache getriggert werden</param>
    private void RemoveSingleContactFromRoleHolders(UMMain aMain, USRUser aUser, ATUri aContact, bool aFireOnEmptyUserCache) {
      // Removes one contact from each of the user's seven relationship holders in turn: Assistant,
      // BlockedPerson, Coworker, ExternalPerson, Friend, TeamMember and UnknownPerson. Types
      // without a holder (empty guid) are skipped, and the AssistantPlus, Observer and
      // ObservedUser holders are not visited. aFireOnEmptyUserCache is passed unchanged to each
      // removal.
      if(aUser == null) {
        throw new ArgumentNullException("aUser");
      }
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();
      ATGuid publicContainer = aUser.PublicContainer;
      ATGuid rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Assistant);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolder(aUser.ObjectGuid, publicContainer, rolehandler, aContact, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.BlockedPerson);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolder(aUser.ObjectGuid, publicContainer, rolehandler, aContact, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Coworker);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolder(aUser.ObjectGuid, publicContainer, rolehandler, aContact, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.ExternalPerson);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolder(aUser.ObjectGuid, publicContainer, rolehandler, aContact, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Friend);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolder(aUser.ObjectGuid, publicContainer, rolehandler, aContact, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.TeamMember);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolder(aUser.ObjectGuid, publicContainer, rolehandler, aContact, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.UnknownPerson);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolder(aUser.ObjectGuid, publicContainer, rolehandler, aContact, aFireOnEmptyUserCache);
      }
    }

    /// <summary>
    /// Entfernt den Kontakt aus der Rollenmitgliedschaft. 
    /// Wenn der Nutzer bereits in einen anderen Membership war, dann wird diesen Eintrag asu dem alten Membership rausgelöscht
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aUser">Der USRUser</param>
    /// <param name="aContactGuids">Die Nutzer die rausgelöscht werden sollen</param>
    /// <param name="aContactSipXmppAddresses">Die Kontaktliste</param>
    /// <param name="aFireOnEmptyUserCache">Soll das Event FireOnEmptyUserCache getriggert werden</param>
    private void RemoveContactsFromRoleHolders(UMMain aMain, USRUser aUser, HashSet<ATGuid> aContactGuids, HashSet<string> aContactSipXmppAddresses, bool aFireOnEmptyUserCache) {
      // Batch form of RemoveSingleContactFromRoleHolders over the same seven holders; each holder
      // receives the guid set and the address set in one call. Null sets throw, while empty sets
      // are passed through.
      if (aUser == null) {
        throw new ArgumentNullException("aUser");
      }
      if (aContactGuids == null) {
        throw new ArgumentNullException("aContactGuids");
      }
      if (aContactSipXmppAddresses == null) {
        throw new ArgumentNullException("aContactSipXmppAddresses");
      }
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();
      ATGuid publicContainer = aUser.PublicContainer;

      ATGuid rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Assistant);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderMultiple(aUser.ObjectGuid, publicContainer, rolehandler, aContactGuids, aContactSipXmppAddresses, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.BlockedPerson);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderMultiple(aUser.ObjectGuid, publicContainer, rolehandler, aContactGuids, aContactSipXmppAddresses, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Coworker);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderMultiple(aUser.ObjectGuid, publicContainer, rolehandler, aContactGuids, aContactSipXmppAddresses, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.ExternalPerson);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderMultiple(aUser.ObjectGuid, publicContainer, rolehandler, aContactGuids, aContactSipXmppAddresses, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Friend);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderMultiple(aUser.ObjectGuid, publicContainer, rolehandler, aContactGuids, aContactSipXmppAddresses, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.TeamMember);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderMultiple(aUser.ObjectGuid, publicContainer, rolehandler, aContactGuids, aContactSipXmppAddresses, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.UnknownPerson);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderMultiple(aUser.ObjectGuid, publicContainer, rolehandler, aContactGuids, aContactSipXmppAddresses, aFireOnEmptyUserCache);
      }
    }

    /// <summary>
    /// Empties the same seven holders with RemoveFromRoleHolderAll. The user's holder guids are not
    /// cleared here, so later adds still find the holders through GetRelationshipRoleHolder.
    /// </summary>
    private void RemoveAllContactsFromRoleHolders(UMMain aMain, USRUser aUser, bool aFireOnEmptyUserCache) {
      if (aUser == null) {
        throw new ArgumentNullException("aUser");
      }
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();
      ATGuid publicContainer = aUser.PublicContainer;

      ATGuid rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Assistant);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderAll(aUser.ObjectGuid, publicContainer, rolehandler, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.BlockedPerson);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderAll(aUser.ObjectGuid, publicContainer, rolehandler, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Coworker);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderAll(aUser.ObjectGuid, publicContainer, rolehandler, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.ExternalPerson);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderAll(aUser.ObjectGuid, publicContainer, rolehandler, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Friend);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderAll(aUser.ObjectGuid, publicContainer, rolehandler, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.TeamMember);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderAll(aUser.ObjectGuid, publicContainer, rolehandler, aFireOnEmptyUserCache);
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.UnknownPerson);
      if (!rolehandler.IsEmptyGuid) {
        srvRoleHolder.RemoveFromRoleHolderAll(aUser.ObjectGuid, publicContainer, rolehandler, aFireOnEmptyUserCache);
      }
    }

    /// <summary>
    /// Fügt einen Kontakt in einen RoleHolder eines Nutzers ein.
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aUser">Der USRUser</param>
    /// <param name="aRelationship">Die Beziehung</param>
    /// <param name="aContact">Der Kontakt der hinzugefügt werden soll.</param>
    private void AddContactToRoleHolder(UMMain aMain, USRUser aUser, ATUserRelationshipType aRelationship, ATUri aContact) {
      // Adds one contact to the holder for aRelationship, creating that holder on first use.
      if (aUser == null) {
        throw new ArgumentNullException("aUser");
      }
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();
      // RoleHolder holen
      ATGuid rolehandler = aUser.GetRelationshipRoleHolder(aRelationship);

      // With no holder yet, a new guid is generated and the holder is created with a name built
      // from the enum, for example "RoleHolderFriend", together with its role and the first
      // contact. Only after CreateRoleHolder returns is the guid stored on a freshly loaded copy
      // of the user and persisted via UpdateUser; the aUser instance itself is not changed.
      if (rolehandler.IsEmptyGuid) {
        // Nutzer unabhänging holen, da wir für einen Guest die Datenbankabfragen vermeiden wollen.
        USRUser user2 = USRUser.CreateInstanceFromDirectory(aUser.ObjectGuid, null);

        rolehandler = ATGuid.NewGuid();
        // GetRole throws for relationship types outside the map, before CreateRoleHolder is
        // called.
        ATGuid role = GetRole(aRelationship);
        srvRoleHolder.CreateRoleHolder(aUser.ObjectGuid, aUser.PublicContainer, rolehandler, "RoleHolder" + aRelationship.ToString(), role, aContact);

        user2.SetRelationshipRoleHolder(aRelationship, rolehandler);
        aMain.Cfg.UpdateUser(user2, user2.AccountName, false, false);
      } else {
      srvRoleHolder.AddToRoleHolder(aUser.ObjectGuid, aUser.PublicContainer, rolehandler, aContact);
      }
    }

    /// <summary>
    /// Fügt einen Kontakt in einen RoleHolder eines Nutzers ein.
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aUser">Der USRUser</param>
    /// <param name="aRelationship">Die Beziehung</param>
    /// <param name="aContactGuids">Die zu bearbeitete Kontaktliste mit Guid.</param>
    /// <param name="aContactSipXmppAddresses">Die zu bearbeitete Kontaktliste sip/xmpp Adressen.</param>
    private void AddContactsToRoleHolder(UMMain aMain, USRUser aUser, ATUserRelationshipType aRelationship, HashSet<ATGuid> aContactGuids, HashSet<string> aContactSipXmppAddresses) {
      // Batch form of AddContactToRoleHolder. A newly created holder starts with both contact
      // sets; otherwise both sets are added to the existing holder in one call. Null sets throw.
      if (aUser == null) {
        throw new ArgumentNullException("aUser");
      }
      if (aContactGuids == null) {
        throw new ArgumentNullException("aContactGuids");
      }
      if (aContactSipXmppAddresses == null) {
        throw new ArgumentNullException("aContactSipXmppAddresses");
      }
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();
      // RoleHolder holen
      ATGuid rolehandler = aUser.GetRelationshipRoleHolder(aRelationship);

      if (rolehandler.IsEmptyGuid) {
        // Nutzer unabhänging holen, da wir für einen Guest die Datenbankabfragen vermeiden wollen.
        USRUser user2 = USRUser.CreateInstanceFromDirectory(aUser.ObjectGuid, null);

        rolehandler = ATGuid.NewGuid();
        ATGuid role = GetRole(aRelationship);
        srvRoleHolder.CreateRoleHolder(aUser.ObjectGuid, aUser.PublicContainer, rolehandler, "RoleHolder" + aRelationship.ToString(), role, aContactGuids, aContactSipXmppAddresses);

        user2.SetRelationshipRoleHolder(aRelationship, rolehandler);
        aMain.Cfg.UpdateUser(user2, user2.AccountName, false, false);
      } else {
        srvRoleHolder.AddToRoleHolder(aUser.ObjectGuid, aUser.PublicContainer, rolehandler, aContactGuids, aContactSipXmppAddresses);
      }
    }

    /// <summary>
    /// Schaut, in welchen RoleHolder eines Nutzers sich der Kontakt befindet
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aUser">Der USRUser</param>
    /// <param name="aContactGuid">Der Nutzer, der gesucht werden soll</param>
    /// <returns>Liefert den Gefundenen RoleHolder oder leer, wenn der Kontakt nirgends zu finden ist.</returns>
    private ATUserRelationshipType IsContactInRoleHolder(UMMain aMain, USRUser aUser, ATGuid aContactGuid) {
      // Returns the first holder that contains the guid, checked in the fixed order Assistant,
      // BlockedPerson, Coworker, ExternalPerson, Friend, TeamMember, UnknownPerson, or Undefined
      // if none does. For example, a contact in both Coworker and Friend is reported as Coworker.
      // Holders for AssistantPlus, Observer and ObservedUser are not consulted, so entries there
      // read as Undefined.
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();
      ATGuid rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Assistant);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactGuid)) {
        return ATUserRelationshipType.Assistant;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.BlockedPerson);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactGuid)) {
        return ATUserRelationshipType.BlockedPerson;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Coworker);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactGuid)) {
        return ATUserRelationshipType.Coworker;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.ExternalPerson);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactGuid)) {
        return ATUserRelationshipType.ExternalPerson;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Friend);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactGuid)) {
        return ATUserRelationshipType.Friend;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.TeamMember);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactGuid)) {
        return ATUserRelationshipType.TeamMember;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.UnknownPerson);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactGuid)) {
        return ATUserRelationshipType.UnknownPerson;
      }
      return ATUserRelationshipType.Undefined;
    }

    /// <summary>
    /// Same scan, keyed by address. The string is matched exactly as given, so the federated
    /// relationship and blocked checks lowercase it first, to match entries stored by
    /// SplitContacts.
    /// </summary>
    private ATUserRelationshipType IsContactInRoleHolder(UMMain aMain, USRUser aUser, string aContactSipXmppAddress) {
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();
      ATGuid rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Assistant);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactSipXmppAddress)) {
        return ATUserRelationshipType.Assistant;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.BlockedPerson);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactSipXmppAddress)) {
        return ATUserRelationshipType.BlockedPerson;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Coworker);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactSipXmppAddress)) {
        return ATUserRelationshipType.Coworker;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.ExternalPerson);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactSipXmppAddress)) {
        return ATUserRelationshipType.ExternalPerson;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.Friend);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactSipXmppAddress)) {
        return ATUserRelationshipType.Friend;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.TeamMember);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactSipXmppAddress)) {
        return ATUserRelationshipType.TeamMember;
      }
      rolehandler = aUser.GetRelationshipRoleHolder(ATUserRelationshipType.UnknownPerson);
      if (!rolehandler.IsEmptyGuid && srvRoleHolder.RoleHolderContains(rolehandler, aContactSipXmppAddress)) {
        return ATUserRelationshipType.UnknownPerson;
      }
      return ATUserRelationshipType.Undefined;
    }

    /// <summary>
    /// Versucht die Mitgliedsgruppe des Nutzers aus dem Rollenholder aGuidRoleHolder zu holen
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aUser">Der USRUser</param>
    /// <param name="aVip">The parent is the Vip Group</param>
    /// <returns>Guid oder EmptyGuid, wenn diese nicht angelegt ist</returns>
    private ATGuid GetDefaultRoleParentGuid(UMMain aMain, USRUser aUser, out bool aVip) {
      // Chooses the user's default relationship group in three steps. A PublicUser bit in
      // RelationshipRole selects the VIP resource container of the parent config group. Failing
      // that, contact-list settings that allow a default relationship not taken from the template
      // also select VIP. Otherwise the normal resource container is used. aVip is true only when a
      // VIP lookup returned a non-empty guid.
      aVip = false;
      IATContainerManager srvContainer = aMain.GetContainerManager();
      if(srvContainer == null) {
        return ATGuid.EmptyGuid();
      }
      // Bit test: when RelationshipRole contains the PublicUser flag plus others, the AND is
      // non-zero, and this branch runs regardless of the contact-list settings.
      if ((aUser.RelationshipRole & (int)ATUserRelationshipRoleEnum.PublicUser) != 0) {
        ATGuid guid = srvContainer.ConfigGroupGuidGetResContainerVip(aUser.ParentObjectGuid);
        if (!guid.IsEmptyGuid) {
          aVip = true;
        }
        return guid;
      }
      IATCLUserManager srvContactList = aMain.GetContactListUserManager();
      // A missing contact-list manager yields EmptyGuid rather than falling through to the normal
      // container below.
      if(srvContactList == null) {
        return ATGuid.EmptyGuid();
      }
      ATCLContactListUserSettingsSerial userSettings = srvContactList.UserContactListConfigQuery(aUser.ObjectGuid);
      if ((userSettings != null) && (userSettings.AllowDefaultRelationship) && (!userSettings.DefaultRelationshipFromTemplate)) {
        ATGuid guid = srvContainer.ConfigGroupGuidGetResContainerVip(aUser.ParentObjectGuid);
        if (!guid.IsEmptyGuid) {
          aVip = true;
        }
        return guid;
      }
      return srvContainer.ConfigGroupGuidGetResContainer(aUser.ParentObjectGuid);
    }

    /// <summary>
    /// Ändert die Rechte an dem aUser
    /// </summary>
    /// <param name="aMain">Die UMMain</param>
    /// <param name="aUser">Der USRUser</param>
    /// <param name="aDeniedRights">Rechte, die explizit abgelehnt werden sollen.</param>
    /// <param name="aSetToDefault">Rechte, die vom ConfigGroup einkopiert werden sollen</param>
    private void ChangeRights(UMMain aMain, USRUser aUser, List<string> aDeniedRights, List<string> aSetToDefault) {
      // Edits a freshly loaded directory copy of the user, not aUser. Rights in aSetToDefault are
      // only removed. Rights in aDeniedRights are removed and then added back as one ACE for
      // GroupXSAllGuid with false. A right in both lists ends up with that ACE, because the denied
      // list is applied second.
      if(aUser == null) {
        throw new ArgumentNullException("aUser");
      }
      IATRoleHolderManager srvRoleHolder = aMain.GetRoleHolderManager();
      // Nutzer unabhänging holen, da wir für einen Guest die Datenbankabfragen vermeiden wollen.
      USRUser user2 = USRUser.CreateInstanceFromDirectory(aUser.ObjectGuid, null);

      if (aSetToDefault != null) {
        foreach (string itRight in aSetToDefault) {
          user2.RemoveRight(itRight);
        }
      }

      if (aDeniedRights != null) {
        foreach (string itRight in aDeniedRights) {
          user2.RemoveRight(itRight);
          user2.AddACE(itRight, ATServices.GroupXSAllGuid, false);
        }
      }

      // The user is persisted first. The cache event then fires synchronously on this thread, not
      // through the background path of UpdateSecurityCaches.
      aMain.Cfg.UpdateUser(user2, user2.AccountName, false, false);
      // Cache des Nutzers leeren, damit die Änderung auch gleich für ATSync bzw. ATOMTecWeb gültig ist
      srvRoleHolder.FireOnEmptyUserCache(user2.ObjectGuid, user2.PublicContainer, ATGuid.EmptyGuid());
    }
  }
}
