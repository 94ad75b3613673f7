/*
 * Sorts the users who observe an object into groups by their effective rights on it, so that every
 * group of users with identical rights shares one integer group code. For a user and an observed
 * object, GetRightList impersonates the user and checks each right definition against the cached
 * child objects, giving a sorted list of "+"/"-" strings. CreateRightCollectionUniqueKey joins
 * that list into one string and maps it to a code through a static dictionary, so equal right sets
 * get equal codes in every instance. AddUser and GetGroupForUser store the code per observed
 * object in m_tableObservedGuids. Security events put ChangedQueueItems into a timed queue, and
 * when it fires the child data is reloaded, codes are recomputed, users are moved between groups
 * and UserRightsChanged is raised for each move.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Collection;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.User.AuthorisationLookup
{
    /// <summary>
    /// Ermöglicht die Gruppierung von Berechtigungen für verschiedene Objekte
    /// Die von einem Benutzer beobachteten Objekte werden in Gruppen mit gleichen Berechtigungen zusammengefassst
    /// </summary>
    public class ATAuthorisationMultiLookup
    {
        /// <summary>
        /// Delay in milliseconds given to the security change queue as its wait time, so 5000 is
        /// five seconds.
        /// </summary>
        private const int WAIT_AFTER_SECURITYEVENT = 5000;// 5 sec
        /// <summary>
        /// Passed to the child object cache constructor as its release time.
        /// </summary>
        private const int CACHE_RELEASE_TIME = 1;        // minutes
        /// <summary>
        /// Right definitions keyed by object class name, or by a plain definition name when
        /// IsParentRights is set; GetRightList walks every entry for every lookup.
        /// </summary>
        private readonly Dictionary<string, MultiLookupEntry> m_rightDefinitions;
        /// <summary>
        /// Maps an observed object guid to its ObservedGuidGroup. The table is synchronized, but
        /// every multi-step read or update also locks SyncRoot so that check-then-act sequences
        /// stay consistent.
        /// </summary>
        private readonly Hashtable m_tableObservedGuids = Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Child data per observed object; GetRightList reads it and the refresh methods reload it
        /// before codes are recomputed.
        /// </summary>
        private readonly ATAuthorisationMultiLookupCache m_childObjects;
        /// <summary>
        /// Collects refresh requests from security events and calls
        /// m_securityChangedQueue_ExecuteRequested once its wait time is over.
        /// </summary>
        private readonly ATTimedAutoQueue<ChangedQueueItem> m_securityChangedQueue;

        /// <summary>
        /// Zwischengespeicherter UserManager
        /// </summary>
        private static IATUserManager m_userManager = null;

        /// <summary>
        /// Tabelle, die die Zuordnung der RightSets zum eindeutigen Schlüssel erledigt
        /// </summary>
        private static readonly ConcurrentDictionary<string, int> m_rightCollectionToUniqueKey = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Source of group codes, shared by all instances. It is only changed through
        /// Interlocked.Increment, so the first code handed out is int.MinValue + 1 and zero is
        /// skipped.
        /// </summary>
        private static int m_rightCollectionNextKey = int.MinValue;

        /// <summary>
        /// Event, dass eine Veränderung der Rechte eines Benutzers signalisiert
        /// </summary>
        public event EventHandler<UserRightsChangedEventArgs> UserRightsChanged;

        #region internal class ObservedGuidGroup
        /// <summary>
        /// For one observed object, maps each group code to the set of accessing users that
        /// currently have that code. Callers check ExistsUser before Add and MoveUser removes
        /// before it adds, which keeps each user in a single set.
        /// </summary>
        private class ObservedGuidGroup
        {
            private Hashtable m_hashUserGuid = new Hashtable(); // Key = hash of right tokens, 
                                                                //     Value = List of userGuids
            internal Hashtable CreateHashUserGroup()
            {
                // Inverts the group table into a snapshot of user guid to group code. Callers
                // iterate the snapshot outside the lock, which lets RefreshUser call MoveUser
                // while it walks the users. On an exception the error is logged and the entries
                // copied so far are returned.
                System.Collections.Hashtable hash = new System.Collections.Hashtable();
                try
                {
                    lock (m_hashUserGuid.SyncRoot)
                    {
                        foreach (DictionaryEntry de in m_hashUserGuid)
                        {
                            HashSet<ATGuid> guidSet = (HashSet<ATGuid>)de.Value;
                            foreach (ATGuid g in guidSet)
                            {
                                // If a user ever sat in two sets, the set enumerated last would
                                // decide the code in the snapshot.
                                hash[g] = de.Key;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    SecurityLogServices.LOG_ERROR("ATAuthorisationMultiLookup.CreateHashUserGroup", "ids_EmptyResource", exc);
                }
                return hash;
            }

            /// <summary>
            /// Creates the user set the first time a group code is seen; adding a user who is
            /// already in that set changes nothing.
            /// </summary>
            internal void Add(ATGuid a_accessUserGuid, int a_hashcode)
            {
                lock (m_hashUserGuid.SyncRoot)
                {
                    HashSet<ATGuid> accessUserSet;
                    if (!m_hashUserGuid.ContainsKey(a_hashcode))
                    {
                        accessUserSet = new HashSet<ATGuid>();
                        m_hashUserGuid.Add(a_hashcode, accessUserSet);
                    }
                    else
                    {
                        accessUserSet = (HashSet<ATGuid>)m_hashUserGuid[a_hashcode];
                    }
                    accessUserSet.Add(a_accessUserGuid);
                }
            }

            /// <summary>
            /// Linear search through every group; stops at the first set that contains the user and
            /// returns its code, otherwise false with a_hashCode set to 0.
            /// </summary>
            internal bool ExistsUser(ATGuid a_accessUserGuid, out int a_hashCode)
            {
                lock (m_hashUserGuid.SyncRoot)
                {
                    foreach (DictionaryEntry de in m_hashUserGuid)
                    {
                        if ((de.Value as HashSet<ATGuid>).Contains(a_accessUserGuid))
                        {
                            a_hashCode = (int)de.Key;
                            return true;
                        }
                    }
                    a_hashCode = 0;
                    return false;
                }
            }

            /// <summary>
            /// Drops a set once it is empty, so GroupCount only counts groups that still have
            /// members.
            /// </summary>
            internal void RemoveUser(ATGuid a_accessUserGuid, int a_hashCode)
            {
                lock (m_hashUserGuid.SyncRoot)
                {
                    HashSet<ATGuid> accessUserSet = m_hashUserGuid[a_hashCode] as HashSet<ATGuid>;
                    if (accessUserSet != null)
                    {
                        accessUserSet.Remove(a_accessUserGuid);
                        if (accessUserSet.Count == 0)
                        {
                            m_hashUserGuid.Remove(a_hashCode);
                        }
                    }
                }
            }

            /// <summary>
            /// The nested lock in ExistsUser and RemoveUser is taken again by the same thread,
            /// which Monitor allows, so the lookup and the removal happen as one step.
            /// </summary>
            internal void RemoveUser(ATGuid a_accessUserGuid)
            {
                lock (m_hashUserGuid.SyncRoot)
                {
                    int group;
                    if (ExistsUser(a_accessUserGuid, out group))
                    {
                        RemoveUser(a_accessUserGuid, group);
                    }
                }
            }

            /// <summary>
            /// Moves the user only if they are still in oldGroupCode. If another thread has already
            /// moved or removed them, it returns false and the caller raises no event.
            /// </summary>
            internal bool MoveUser(ATGuid a_accessUserGuid, int oldGroupCode, int newGroupCode)
            {
                lock (m_hashUserGuid.SyncRoot)
                {
                    HashSet<ATGuid> accessUserSet = m_hashUserGuid[oldGroupCode] as HashSet<ATGuid>;
                    if (accessUserSet != null && accessUserSet.Contains(a_accessUserGuid))
                    {
                        RemoveUser(a_accessUserGuid, oldGroupCode);
                        Add(a_accessUserGuid, newGroupCode);
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Number of non-empty groups; the outer RemoveUser drops the whole observed object
            /// when this reaches 0.
            /// </summary>
            internal int GroupCount
            {
                get
                {
                    lock (m_hashUserGuid.SyncRoot)
                    {
                        return m_hashUserGuid.Count;
                    }
                }
            }

            /// <summary>
            /// Returns the first user the set enumerates, an arbitrary member of the group, or
            /// EmptyGuid when the code is unknown or the set is empty.
            /// </summary>
            internal ATGuid GetOneUser(int groupCode)
            {
                lock (m_hashUserGuid.SyncRoot)
                {
                    HashSet<ATGuid> accessUserSet = m_hashUserGuid[groupCode] as HashSet<ATGuid>;
                    if (accessUserSet != null && accessUserSet.Count > 0)
                    {
                        return accessUserSet.ElementAt(0);
                    }
                    else
                    {
                        return ATGuid.EmptyGuid();
                    }
                }
            }

        }
        #endregion

        #region MultiLookupEntry
        /// <summary>
        /// Entry für einen Request mit den Angaben, welche Rechte je Objekt für eine Autorisierungsprüfung ermittelt werden sollen.
        /// </summary>
        public class MultiLookupEntry
        {
            /// <summary>
            /// Any value that is not already synchronized is wrapped, so once the setter has run
            /// the stored table is a synchronized one.
            /// </summary>
            private Hashtable m_allRightsTable;
            public Hashtable AllRightsTable
            {
                get { return m_allRightsTable; }
                set
                {
                    if (!value.IsSynchronized)
                        m_allRightsTable = Hashtable.Synchronized(value);
                    else
                        m_allRightsTable = value;
                }
            }

            /// <summary>
            /// The order of this array gives the position of each flag in the strings built by
            /// DoAccessCheck; for example, with Rights {"read","write"}, "+-" means read is granted
            /// and write is denied.
            /// </summary>
            public string[] Rights { get; set; }
            /// <summary>
            /// When true, the rights are checked once on the parent's secured object, with the
            /// public container as role parent and the definition key as list key. When false, each
            /// cached child object whose class name equals the key is checked.
            /// </summary>
            public bool IsParentRights { get; set; }

            /// <summary>
            /// Legt nur eine Instanz ohne Inhalt an. In diesem Fall müssen die Werte über die Properties gesetzt werden.
            /// </summary>
            public MultiLookupEntry() { }

            /// <summary>
            /// Legt eine Instanz mit allen Werten an
            /// </summary>
            public MultiLookupEntry(Hashtable a_allRightsTable, string[] a_rights, bool a_isParentRight)
            {
                AllRightsTable = a_allRightsTable;
                Rights = a_rights;
                IsParentRights = a_isParentRight;
            }

            public MultiLookupEntry(Hashtable a_allRightsTable, string[] a_rights) : this(a_allRightsTable, a_rights, false) { }
        }
        #endregion

        #region class UserRightsChangedEventArgs
        /// <summary>
        /// EventArgs für UserRightsChanged.
        /// </summary>
        public class UserRightsChangedEventArgs : EventArgs
        {

            /// <summary>
            /// Benutzer, dessen Rechte geändert wurden
            /// </summary>
            public ATGuid AccessUserGuid { get; private set; }

            /// <summary>
            /// Objekt, auf welches sich die Änderung bezieht
            /// </summary>
            public ATGuid ObservedUserGuid { get; private set; }
            /// <summary>
            /// Group codes as produced by CreateRightCollectionUniqueKey, before and after the
            /// refresh.
            /// </summary>
            public int OldGroupCode { get; private set; }
            public int NewGroupCode { get; private set; }

            internal UserRightsChangedEventArgs(ATGuid a_accessUserGuid, ATGuid a_observedUserGuid, int a_oldGroupCode, int a_newGroupCode)
            {
                AccessUserGuid = a_accessUserGuid;
                ObservedUserGuid = a_observedUserGuid;
                OldGroupCode = a_oldGroupCode;
                NewGroupCode = a_newGroupCode;
            }
        }
        #endregion

        #region construction
        /// <summary>
        /// Legt die Warteschlange für Security-Änderungen und den Cache der Kindobjekte an und startet die Aktualisierung.
        /// </summary>
        public ATAuthorisationMultiLookup(Dictionary<string, MultiLookupEntry> a_rightDefinitions)
        {
            // The dictionary is kept by reference, so later changes to it by the caller affect
            // later lookups.
            m_rightDefinitions = a_rightDefinitions;
            m_securityChangedQueue = new ATTimedAutoQueue<ChangedQueueItem>(TimeSpan.FromMilliseconds(WAIT_AFTER_SECURITYEVENT));
            // Each batch the queue releases is handled by m_securityChangedQueue_ExecuteRequested,
            // which runs the refresh and raises UserRightsChanged.
            m_securityChangedQueue.ExecuteRequested += new EventHandler<ATTimedAutoQueue<ChangedQueueItem>.ExecuteRequestedArgs>(m_securityChangedQueue_ExecuteRequested);
            m_childObjects = new ATAuthorisationMultiLookupCache(CACHE_RELEASE_TIME);
            // Subscribes to the security manager events and starts the queue, so a new instance
            // begins refreshing without any further call.
            InitRefreshing();

        }

        private void InitRefreshing()
        {
            // The security manager instance holds these handlers, so it keeps this lookup
            // referenced for as long as it is subscribed.
            ATSecurityManager.Instance.EventOnGroupPrivilegeChanged += Instance_EventOnGroupPrivilegeChanged;
            ATSecurityManager.Instance.EventOnSecurityChanged += Instance_EventOnSecurityChanged;
            StartRefreshing();
        }
        #endregion

        #region public functions

        /// <summary>
        /// Gibt eine Aufstellung der dem Lookup bekannten Security Definitionen zurück (Nur für logging."
        /// </summary>
        /// <returns></returns>
        public string GetDefinedRights()
        {
            // Writes each definition as its key, its IsParentRights flag and one indented line per
            // right, with a blank line between definitions.
            StringBuilder sb = new StringBuilder();
            foreach (var v in m_rightDefinitions)
            {
                sb.Append(v.Key);
                sb.AppendLine(":");
                sb.Append("  IsParentRights:");
                sb.Append(v.Value.IsParentRights);
                sb.AppendLine();
                sb.Append("  Rights:");
                sb.AppendLine();
                foreach (var r in v.Value.Rights)
                {
                    sb.Append("     ");
                    sb.Append(r);
                    sb.AppendLine();
                }
                sb.AppendLine();
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Drückt die Zuordnung von Key zu eindeutigem Key aller RightCollections aus (zum Debug)
        /// </summary>
        /// <returns></returns>
        public string TraceRightCollectionToUniqueKey()
        {
            // The table is static, so the dump lists the right strings and codes gathered by every
            // instance.
            StringBuilder sb = new StringBuilder();
            foreach (var v in m_rightCollectionToUniqueKey)
            {
                sb.Append(v.Key);
                sb.Append(":  ");
                sb.Append(v.Value);
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gibt ein Traceable Dump der aktuellen Benuzter/Gruppen Verteilung zurück (nur für logging)
        /// </summary>
        /// <returns></returns>
        public Dictionary<ATGuid, Dictionary<int, List<ATGuid>>> CreateObservedUserInfos()
        {
            // Builds observed object to group code to user list from the snapshots, all under the
            // table lock so the set of observed objects stays fixed while it is read.
            Dictionary<ATGuid, Dictionary<int, List<ATGuid>>> observedDictionary
                = new Dictionary<ATGuid, Dictionary<int, List<ATGuid>>>();
            lock (m_tableObservedGuids.SyncRoot)
            {
                foreach (DictionaryEntry observedGuidEntry in m_tableObservedGuids)
                {
                    ATGuid observedGuid = (ATGuid)observedGuidEntry.Key;
                    var hashUserGroupEntry = (ObservedGuidGroup)observedGuidEntry.Value;
                    var hashUserGroup = hashUserGroupEntry.CreateHashUserGroup();
                    var observedGroups = new Dictionary<int, List<ATGuid>>();
                    foreach (DictionaryEntry userEntry in hashUserGroup)
                    {
                        var userGuid = (ATGuid)userEntry.Key;
                        var groupCode = (int)userEntry.Value;

                        List<ATGuid> userList;
                        if (observedGroups.TryGetValue(groupCode, out userList))
                        {
                            userList.Add(userGuid);
                        }
                        else
                        {
                            observedGroups.Add(groupCode, new List<ATGuid> { userGuid });
                        }
                    }

                    observedDictionary.Add(observedGuid, observedGroups);
                }
            }
            return observedDictionary;
        }

        /// <summary>
        /// Liefert für einen User auf ein Objekt die eindeutige Gruppenmitgliedschaft.
        /// </summary>
        /// <param name="a_accessUserGuid">den Zugriff besitzender User</param>
        /// <param name="a_observedParentObjectGuid">von diesem User beobachtetes Objekt</param>
        public int CreateRightCollectionUniqueKey(ATGuid a_accessUserGuid, ATGuid a_observedParentObjectGuid, bool a_isObservingExternalUser = false)
        {
            // A null list means impersonating the user failed; 0 is returned, and the key counter
            // never produces 0.
            var rightList = GetRightList(a_accessUserGuid, a_observedParentObjectGuid);
            if (rightList == null)
            {
                return 0;
            }

            // The blocked check is skipped when the caller says the observed user is external.
            bool isBlocked = !a_isObservingExternalUser && IsBlockedPerson(a_accessUserGuid, ATUri.FromUserGuid(a_observedParentObjectGuid));

            // Keys come in the sorted order of the list, so the same rights always give the same
            // string. For example, entries "A":"+-" and "B":"++" of a blocked user give
            // "A:+-|B:++|Blocked|".
            var rightString = new StringBuilder();
            foreach (var kv in rightList)
            {
                rightString.Append(kv.Key);
                rightString.Append(':');
                rightString.Append(kv.Value);
                rightString.Append('|');
            }
            if (isBlocked)
            {
                rightString.Append("Blocked|");
            }

            // GetOrAdd stores one code per distinct string. Under contention the factory can run
            // more than once, which uses up counter values, but only one value is kept and
            // returned to every caller.
            int rightCollectionUnuqueKey = m_rightCollectionToUniqueKey.GetOrAdd(rightString.ToString(), (x) =>
            {
                int rightCollectionNextKey = Interlocked.Increment(ref m_rightCollectionNextKey);
                // Zero is skipped because it is the code returned when no rights list could be
                // built.
                if (rightCollectionNextKey == 0)
                {
                    rightCollectionNextKey = Interlocked.Increment(ref m_rightCollectionNextKey);
                }
                return rightCollectionNextKey;
            });

            return (rightCollectionUnuqueKey);
        }

        /// <summary>
        /// Prüft, ob der beobachtende Benutzer den beobachteten Benutzer blockiert hat.
        /// </summary>
        private bool IsBlockedPerson(ATGuid a_observingUser, ATUri a_observedUser)
        {
            // Returns false when the two users are the same, when no user manager can be loaded,
            // or when the observing user is not a normal user. Otherwise a defined relationship
            // type decides, and if it is Undefined the relationship set decides. Any exception is
            // logged and counts as not blocked.
            try
            {
                if (ATUri.FromUserGuid(a_observingUser)?.Equals(a_observedUser) == true)
                {
                    return false;
                }
                var userManager = GetUserManager();
                if (userManager == null)
                {
                    return false;
                }
                if (!userManager.UserExists(a_observingUser, ATUserIncludeFlag.NormalUser))
                {
                    return false;
                }
                (ATUserRelationshipType relationShipType, var relationShipTypeSet, bool _) = userManager.RelationshipUserGetContactV6(a_observingUser, a_observedUser);

                if (relationShipType != ATUserRelationshipType.Undefined)
                {
                    return relationShipType == ATUserRelationshipType.BlockedPerson;
                }

                return relationShipTypeSet?.Contains(ATUserRelationshipType.BlockedPerson) ?? false;
            }
            catch (Exception exc)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.IsBlockedPerson()", "{0}", exc);
                return false;
            }
        }

        /// <summary>
        /// Erstellt aus der entsprechenden Rights-Objektenliste eine Sortierte Liste.
        /// </summary>
        /// <param name="a_accessUserGuid">Der Zugreifende Benutzer</param>
        /// <param name="a_observedParentObjectGuid">Der Ziel-Parent von dem entsprechende kindereigenschaften überprüft werden</param>
        private SortedList<string, string> GetRightList(ATGuid a_accessUserGuid, ATGuid a_observedParentObjectGuid)
        {
            // Impersonation must succeed before access checks run as this user. After it succeeds,
            // the finally block always reverts it, even when the checks throw.
            if (!ATAuthenticationServices.ImpersonateUser(a_accessUserGuid))
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.GetRightsHashString()", "Cannot push authentication token for {0}", a_accessUserGuid);
                return null;
            }

            // If there is no cached child data or the checks fail early, the list stays empty. Its
            // string is then empty, which still gets its own code, distinct from 0.
            SortedList<string, string> tempResultRightList = new SortedList<string, string>();
            // GetPublicContainerGuid catches its own errors and returns EmptyGuid, so this call
            // outside the try block cannot skip the RevertUser in finally.
            ATGuid publicContainerGuid = GetPublicContainerGuid(a_observedParentObjectGuid);

            try
            {
                var childObjects = m_childObjects.Get(a_observedParentObjectGuid);
                if (childObjects != null)
                {
                    foreach (KeyValuePair<string, MultiLookupEntry> kvp in m_rightDefinitions)
                    {
                        if (kvp.Value.IsParentRights == false)
                        {
                            // Child definitions and parent definitions write into the same sorted
                            // list, child entries keyed by object guid and parent entries by
                            // definition name.
                            GetRightsHashChilds(childObjects, kvp.Key, kvp.Value, ref tempResultRightList);
                        }
                        else
                        {
                            GetRightsHashParent(childObjects, publicContainerGuid, kvp.Key, kvp.Value, ref tempResultRightList);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.GetRightsHashString()", "{0}", exc);
            }
            finally
            {
                ATAuthenticationServices.RevertUser();
            }
            return tempResultRightList;
        }

        /// <summary>
        /// Uses double-checked locking. An existing entry is returned under the first lock. The
        /// code is then computed outside the lock, because it impersonates and calls the user
        /// manager, and the second lock checks again so that a code stored meanwhile by another
        /// thread wins over tempHash.
        /// </summary>
        public void AddUser(ATGuid a_accessUserGuid, ATGuid a_observedParentObjectGuid, bool a_isObservingExternalUser, out int a_hashCode)
        {
            ObservedGuidGroup observedGuidGroup = null;
            lock (m_tableObservedGuids.SyncRoot)
            {
                if (m_tableObservedGuids.ContainsKey(a_observedParentObjectGuid))
                {
                    observedGuidGroup = (ObservedGuidGroup)m_tableObservedGuids[a_observedParentObjectGuid];

                    if (observedGuidGroup.ExistsUser(a_accessUserGuid, out a_hashCode))
                    {
                        return;
                    }
                }
            }
            // May return 0 when impersonation fails, and that 0 is then stored as the user's
            // group.
            var tempHash = CreateRightCollectionUniqueKey(a_accessUserGuid, a_observedParentObjectGuid, a_isObservingExternalUser);

            lock (m_tableObservedGuids.SyncRoot)
            {
                if (!m_tableObservedGuids.ContainsKey(a_observedParentObjectGuid))
                {
                    observedGuidGroup = new ObservedGuidGroup();
                    m_tableObservedGuids.Add(a_observedParentObjectGuid, observedGuidGroup);
                }
                else
                {
                    observedGuidGroup = (ObservedGuidGroup)m_tableObservedGuids[a_observedParentObjectGuid];
                }
                // another thread may have added the user in the meantime
                if (!observedGuidGroup.ExistsUser(a_accessUserGuid, out a_hashCode))
                {
                    a_hashCode = tempHash;
                    observedGuidGroup.Add(a_accessUserGuid, a_hashCode);
                }
            }
        }

        /// <summary>
        /// Entfernt einen Benutzer aus der festgelegten Gruppe
        /// </summary>
        /// <param name="a_accessUserGuid"></param>
        /// <param name="a_observedParentObjectGuid"></param>
        public void RemoveUser(ATGuid a_accessUserGuid, ATGuid a_observedParentObjectGuid)
        {
            // Removes the user from their group and then, when no group is left, the observed
            // object, so later refreshes no longer visit it.
            lock (m_tableObservedGuids.SyncRoot)
            {
                if (m_tableObservedGuids.ContainsKey(a_observedParentObjectGuid))
                {
                    ObservedGuidGroup observedGuidGroup = m_tableObservedGuids[a_observedParentObjectGuid] as ObservedGuidGroup;
                    int group;
                    if (observedGuidGroup.ExistsUser(a_accessUserGuid, out group))
                    {
                        observedGuidGroup.RemoveUser(a_accessUserGuid, group);
                    }

                    if (observedGuidGroup.GroupCount == 0)
                    {
                        m_tableObservedGuids.Remove(a_observedParentObjectGuid);
                    }
                }
            }
        }

        /// <summary>
        /// Liefert die Gruppe eines Benutzers und fügt ihn bei Bedarf hinzu
        /// </summary>
        /// <param name="a_accessUserGuid"></param>
        /// <param name="a_observedParentObjectGuid"></param>
        public int GetGroupForUser(ATGuid a_accessUserGuid, ATGuid a_observedParentObjectGuid, bool IsObservingExternalUser = false)
        {
            // Returns the existing code without recomputing it; only AddUser on a new user or a
            // queued refresh changes it.
            int tempGroup;
            AddUser(a_accessUserGuid, a_observedParentObjectGuid, IsObservingExternalUser, out tempGroup);
            return tempGroup;
        }

        /// <summary>
        /// Liefert einen User einer bestimmten Gruppe
        /// </summary>
        /// <param name="a_accessUserGuid"></param>
        /// <param name="a_observedParentObjectGuid"></param>
        public ATGuid GetUserOfGroup(int a_groupCode, ATGuid a_observedParentObjectGuid, ATGuid? a_accessUserGuid = null)
        {
            // Returns a member of a_groupCode for this observed object. When a_accessUserGuid is
            // given, that user must be in some group of the object, not necessarily a_groupCode,
            // or Empty is returned.
            ObservedGuidGroup observedGuidGroup = null;
            lock (m_tableObservedGuids.SyncRoot)
            {
                if (!m_tableObservedGuids.ContainsKey(a_observedParentObjectGuid))
                {
                    return ATGuid.EmptyGuid();
                }

                observedGuidGroup = m_tableObservedGuids[a_observedParentObjectGuid] as ObservedGuidGroup;
                int group;
                if (a_accessUserGuid.HasValue && !observedGuidGroup.ExistsUser(a_accessUserGuid.Value, out group))
                {
                    return ATGuid.Empty;
                }
                return observedGuidGroup.GetOneUser(a_groupCode);
            }
        }
        #endregion

        #region private functions

        #region check rights
        /// <summary>
        /// For each cached secured object of class a_objectName, adds the object guid string with
        /// its flag string. SortedList.Add throws on a duplicate key, and the inner catch logs that
        /// entry and goes on, so the first entry stays.
        /// </summary>
        private void GetRightsHashChilds(ATAuthorisationMultiLookupCache.CacheUserChildData a_userData, string a_objectName, MultiLookupEntry a_entry, ref SortedList<string, string> a_tempResultRightList)
        {

            try
            {
                if (a_userData == null)
                {
                    SecurityLogServices.LOG_DEBUGHIGH("ATAuthorisationMultiLookup.GetRightsHashChilds()", "a_userData is null");
                    return;
                }

                if (a_userData.SecuredObjectsList == null)
                {
                    SecurityLogServices.LOG_DEBUGHIGH("ATAuthorisationMultiLookup.GetRightsHashChilds()", "a_userData.SecuredObjectsList is null");
                    return;
                }

                foreach (ATAuthorisationMultiLookupCache.CacheUserSecuredObjectEntry userSecuredObject in a_userData.SecuredObjectsList)
                {
                    try
                    {
                        // for each object in list check entry settings
                        SecurityLogServices.LOG_DEBUGHIGH("ATAuthorisationMultiLookup.GetRightsHashChilds()", "Checking class {0} of user {1}", userSecuredObject.Classname, a_userData.UserGuid);
                        if (userSecuredObject.Classname == a_objectName)
                        {
                            // The child's own parent guid is passed as role parent, so the private
                            // container test in DoAccessCheck compares that parent.
                            string rightString = DoAccessCheck(a_userData, userSecuredObject.ParentObjectGuid, a_entry, userSecuredObject.SecuredObject);
                            a_tempResultRightList.Add(userSecuredObject.ObjectGuid.ToString(), rightString);
                        }
                    }
                    catch (Exception exc)
                    {
                        SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.GetRightsHashChilds()", "{0}", exc);
                    }
                }
            }
            catch (Exception exc)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.GetRightsHashChilds()", "{0}", exc);
            }
        }
        #endregion

        #region GetRightsHashParent
        /// <summary>
        /// Testet Rechte auf einem Parent Object
        /// </summary>
        private void GetRightsHashParent(ATAuthorisationMultiLookupCache.CacheUserChildData a_userData, ATGuid a_roleParentGuid, string a_objectName, MultiLookupEntry a_entry, ref SortedList<string, string> a_tempResultRightList)
        {
            // Checks the parent's own secured object once against a_roleParentGuid, the public
            // container, and stores the result under the definition name; an exception is logged
            // and leaves no entry.
            try
            {
                string rightString = DoAccessCheck(a_userData, a_roleParentGuid, a_entry, a_userData.SecuredObject);

                a_tempResultRightList.Add(a_objectName, rightString);

            }
            catch (Exception exc)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.GetRightsHashParent()", "{0}", exc);
            }
        }
        #endregion
        #endregion
        #region Helper

        /// <summary>
        /// Builds one character per right in a_entry.Rights: "+" if HasAccess is true, otherwise
        /// "-". If any check throws, the whole string is replaced by zeros of the same length, so
        /// with three rights a failure gives "000", which no "+"/"-" result can match.
        /// </summary>
        private static string DoAccessCheck(ATAuthorisationMultiLookupCache.CacheUserChildData a_userData, ATGuid a_roleParentGuid, MultiLookupEntry a_entry, ATSecuredObjectImpl a_securedObject)
        {
            StringBuilder sb = new StringBuilder();

            bool isPrivateContainer = IsPrivateContainer(a_userData, a_roleParentGuid);
            foreach (string right in a_entry.Rights)
            {
                try
                {
                    sb.Append(a_securedObject.HasAccess(right, a_entry.AllRightsTable, a_roleParentGuid, isPrivateContainer) ? "+" : "-");
                }
                catch (Exception exc)
                {
                    sb.Length = 0;
                    sb.Append("".PadLeft(a_entry.Rights.Length, '0'));
                    SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.DoAccessCheck", "{0}", exc);
                    break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Prüft, ob der übergebene Parent der private Container des Benutzers ist.
        /// </summary>
        /// <param name="a_roleParentGuid"></param>
        /// <returns></returns>
        private static bool IsPrivateContainer(ATAuthorisationMultiLookupCache.CacheUserChildData a_userData, ATGuid a_roleParentGuid)
        {
            // True only when the role parent equals the private container stored in the user's
            // cached data.
            return a_roleParentGuid == a_userData.PrivateContainerOfUser;
        }

        /// <summary>
        /// Liefert den PublicContainer für einen User
        /// </summary>
        /// <param name="a_userGuid"></param>
        /// <returns></returns>
        private ATGuid GetPublicContainerGuid(ATGuid a_userGuid)
        {
            // Any failure, including a user manager that could not be loaded, gives EmptyGuid.
            try
            {
                var userManager = GetUserManager();
                return userManager.UserGetPublicContainer(a_userGuid);
            }
            catch
            {
                return ATGuid.EmptyGuid();
            }
        }
        #endregion

        #region throw events
        /// <summary>
        /// Löst den Event UserRightsChanged aus
        /// </summary>
        /// <param name="a_args"></param>
        private void ThrowUserRightsChanged(UserRightsChangedEventArgs a_args)
        {
            // The outer catch covers reading the invocation list; failures of single handlers are
            // caught inside the loop.
            try
            {
                if (UserRightsChanged == null) return;
                // Jeder Empfänger wird einzeln benachrichtigt; ein Fehler bei einem Empfänger beendet nicht die Benachrichtigung der übrigen.
                Delegate[] list = UserRightsChanged.GetInvocationList();
                foreach (Delegate d in list)
                {
                    try
                    {
                        EventHandler<UserRightsChangedEventArgs> handler = (EventHandler<UserRightsChangedEventArgs>)d;
                        if (handler != null)
                        {
                            handler(this, a_args);
                        }
                    }
                    catch (Exception exc)
                    {
                        SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.ThrowUserRightsChanged", "{0}", exc);
                    }
                }
            }
            catch (Exception exc)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.ThrowUserRightsChanged", "{0}", exc);
            }
        }
        #endregion

        #region refresh states

        /// <summary>
        /// Pending items are dropped because a full refresh covers them. The new item keeps
        /// ObservedUserGuid at its default and has no accessors, which the handler uses to pick the
        /// refresh-all branch when that guid reads as empty.
        /// </summary>
        public void SetRefreshStateAll()
        {
            m_securityChangedQueue.Clear();
            m_securityChangedQueue.Add(new ChangedQueueItem());
        }

        public void SetRefreshStateForUser(ATGuid a_observedUserGuid, IEnumerable<ATGuid> a_accessorList = null)
        {
            // The accessors are copied into a new HashSet, so later changes to the caller's
            // sequence do not reach the queued item.
            m_securityChangedQueue.Add(new ChangedQueueItem() { ObservedUserGuid = a_observedUserGuid, AccessUserSet = a_accessorList == null ? null : new HashSet<ATGuid>(a_accessorList) });
        }


        public void StartRefreshing()
        {
            // Also called from the constructor through InitRefreshing.
            m_securityChangedQueue.Start();
        }

        public void StopRefreshing()
        {
            m_securityChangedQueue.Stop();
        }

        /// <summary>
        /// Queue item naming the observed user to refresh and, optionally, the accessing users to
        /// check again.
        /// </summary>
        private class ChangedQueueItem : ATTimedAutoQueue<ChangedQueueItem>.ICheckForDuplicateHashcode
        {
            public ATGuid ObservedUserGuid { get; set; }
            public HashSet<ATGuid> AccessUserSet { get; set; }

            /// <summary>
            /// Builds the string observed guid + "---" + the accessors joined by commas, in the
            /// set's enumeration order, and hashes it. Items with the same observed user and no
            /// accessors therefore give the same value.
            /// </summary>
            public int GetDuplicateHashcode()
            {
                var hashString = new StringBuilder(ObservedUserGuid.ToString());
                hashString.Append("---");
                if (AccessUserSet != null && AccessUserSet.Count > 0)
                {
                    hashString.Append(string.Join(",", AccessUserSet));
                }
                return hashString.ToString().GetHashCode();
            }
        }

        /// <summary>
        /// Deletes the call context first so that no user left over on this thread affects the
        /// impersonation done during the refresh.
        /// </summary>
        private void m_securityChangedQueue_ExecuteRequested(object a_sender, ATTimedAutoQueue<ChangedQueueItem>.ExecuteRequestedArgs a_changedData)
        {
            SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.m_securityChangedQueue_ExecuteRequested()", "Execute for user: {0}", a_changedData.Key.ObservedUserGuid);
            AuthenticationCallContext.DeleteContext(); // remove any users

            ATGuid userGuid = a_changedData.Key.ObservedUserGuid;

            try
            {
                // No observed user leads to a refresh of all observed objects, either for every
                // accessor or only for the accessors listed.
                if (userGuid.IsEmptyGuid)
                {
                    if (a_changedData.Key.AccessUserSet == null || a_changedData.Key.AccessUserSet.Count == 0)
                    {
                        ExecuteRefreshAll();
                    }
                    else
                    {
                        ExecuteRefreshAllForAccessor(a_changedData.Key.AccessUserSet);
                    }
                }
                else
                {
                    ExecuteRefreshUser(userGuid, a_changedData.Key.AccessUserSet);
                    // Each accessor is also refreshed as an observed object, with the observed
                    // user as its only accessor, so the codes in the other direction are
                    // recomputed as well.
                    a_changedData.Key.AccessUserSet?.ToList().ForEach(a_accessUser => ExecuteRefreshUser(a_accessUser, new HashSet<ATGuid> { userGuid }));
                }
            }
            catch (Exception exc)
            {
                SecurityLogServices.LOG_ERROR("ATAuthorisationMultiLookup.m_securityChangedQueue_ExecuteRequested", "ids_EmptyResource", exc);
            }

        }

        /// <summary>
        /// Lädt die Kindobjekte aller beobachteten Objekte neu und prüft die Gruppen aller Benutzer
        /// </summary>
        private void ExecuteRefreshAll()
        {
            // update child objects storage object
            var keySet = CreateKeySet();
            // Reloading before RefreshUser makes the recomputed codes use the new child data and
            // not the cached state.
            m_childObjects.Reload(keySet);
            foreach (var userGuid in keySet)
            {
                RefreshUser(userGuid, null);
            }
        }
        /// <summary>
        /// Lädt die Kindobjekte aller beobachteten Objekte neu und prüft die Gruppen der angegebenen Benutzer
        /// </summary>
        private void ExecuteRefreshAllForAccessor(HashSet<ATGuid> a_accessUserSet)
        {
            // update child objects storage object
            var keySet = CreateKeySet();
            m_childObjects.Reload(keySet);
            foreach (var userGuid in keySet)
            {
                RefreshUser(userGuid, a_accessUserSet);
            }
        }

        /// <summary>
        /// Lädt die Kindobjekte eines beobachteten Objekts neu und prüft die Gruppen der zugreifenden Benutzer
        /// </summary>
        private void ExecuteRefreshUser(ATGuid a_observedUserGuid, HashSet<ATGuid> a_accessUserSet)
        {
            // update child objects storage object
            var keySet = new HashSet<ATGuid>() { a_observedUserGuid };
            m_childObjects.Reload(keySet);
            RefreshUser(a_observedUserGuid, a_accessUserSet);
        }

        /// <summary>
        /// Copies the observed keys under the lock so the refresh can loop over them while other
        /// threads add or remove objects.
        /// </summary>
        private HashSet<ATGuid> CreateKeySet()
        {
            HashSet<ATGuid> keySet = new HashSet<ATGuid>();
            try
            {
                lock (m_tableObservedGuids.SyncRoot)
                {
                    foreach (ATGuid observedGuid in m_tableObservedGuids.Keys)
                    {
                        keySet.Add(observedGuid);
                    }
                }
            }
            catch (Exception exc)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.CreateKeySet", "{0}", exc);
            }
            return keySet;
        }

        /// <summary>
        /// Berechnet die Gruppen der zugreifenden Benutzer eines beobachteten Objekts neu und meldet Änderungen
        /// </summary>
        private void RefreshUser(ATGuid a_observedUserGuid, HashSet<ATGuid> a_accessUserList)
        {
            // A null or empty accessor set means that every user of the observed object is checked
            // again.
            HashSet<ATGuid> accessUserList = a_accessUserList ?? new HashSet<ATGuid>();

            ObservedGuidGroup observedGroup;
            lock (m_tableObservedGuids.SyncRoot)
            {
                // The Hashtable indexer gives null for a missing key, so an object that is no
                // longer observed is skipped.
                observedGroup = m_tableObservedGuids[a_observedUserGuid] as ObservedGuidGroup;
            }
            if (observedGroup == null)
            {
                return;
            }

            // Works on a snapshot, so MoveUser can change the group table during the loop.
            Hashtable hashList = observedGroup.CreateHashUserGroup();
            foreach (DictionaryEntry de in hashList)
            {
                var accessUserGuid = (ATGuid)de.Key;
                if (accessUserList.Count > 0 && !accessUserList.Contains(accessUserGuid))
                {
                    continue;
                }
                var groupCode = (int)de.Value;

                // Recomputes the code with the current child data; the user's old code stays
                // stored until MoveUser succeeds.
                var newGroupCode = CreateRightCollectionUniqueKey(accessUserGuid, a_observedUserGuid);

                // group must be changed
                if (groupCode != newGroupCode)
                {
                    // The event is raised only when MoveUser actually moved the user, so no event
                    // follows a user removed or moved by another thread in the meantime.
                    if (observedGroup.MoveUser(accessUserGuid, groupCode, newGroupCode))
                    {
                        var args = new UserRightsChangedEventArgs(accessUserGuid, a_observedUserGuid, groupCode, newGroupCode);
                        ThrowUserRightsChanged(args);
                    }
                }
            }
        }
        #endregion

        #region event handling
        /// <summary>
        /// Diese Methode wird aufgerufen wenn ein Security Event im System erstellt wird
        /// </summary>
        private void Instance_EventOnSecurityChanged(DateTime a_dt, ATOnEmptyUserCacheParams a_params)
        {
            // Without parameters the cause of the change is unknown, so everything is refreshed.
            if (a_params == null)
            {
                SetRefreshStateAll();
                return;
            }
            
            // A contact change refreshes only the user's own observed object, for all of its
            // accessors.
            if (a_params.RelationshipChanges.HasFlag(ATOnEmptyUserCacheParams.UserRelationshipChanges.ContactsChanged))
            {
                SetRefreshStateForUser(a_params.UserGuid);
            }
            
            // Block or follow changes also pass the contact guids as accessors, which makes the
            // handler refresh each contact's object with this user as accessor as well.
            if (a_params.RelationshipChanges.HasFlag(ATOnEmptyUserCacheParams.UserRelationshipChanges.BlockedChanged) ||
                a_params.RelationshipChanges.HasFlag(ATOnEmptyUserCacheParams.UserRelationshipChanges.FollowedChanged))
            {
                SetRefreshStateForUser(a_params.UserGuid, a_params.ContactGuids);
            }
        }

        /// <summary>
        /// Diese Methode wird aufgerufen wenn sich Gruppenberechtigungen ändern
        /// </summary>
        private void Instance_EventOnGroupPrivilegeChanged(DateTime a_dt)
        {
            // A group privilege change can affect any user, so all observed objects are queued for
            // a full refresh.
            SetRefreshStateAll();
        }

        /// <summary>
        /// Loads the user manager on first use and keeps it in a static field for all instances; a
        /// null result is not kept, so the next call tries again.
        /// </summary>
        private static IATUserManager GetUserManager()
        {
            if (m_userManager == null)
            {
                m_userManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager) as IATUserManager;
            }
            return m_userManager;
        }

        #endregion
    }
}
