/*
 * Keeps, for one secured object, a cache of which of a fixed list of rights each registered user
 * holds. Users with identical granted-right lists share one snapshot, stored under an integer key
 * that is the same in every lookup in the process. AddUser computes a user's rights while
 * impersonating that user and subscribes to security events the first time a user is added.
 * Security and privilege events put refresh tasks on one static queue. A single shared background
 * thread drains that queue about 20 seconds after it is signalled, recomputes rights and hands the
 * changes to OnAuthorisationChanged. A singleton collection tracks lookups that have event
 * subscriptions so their user and right mappings can be dumped for debugging.
 */
#region Using Directives

using System;
using System.Security.Principal;
using System.Threading;
using System.Resources;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using CALBEREL.Atlas.Security;
using System.Linq;
using System.Text;
using CALBEREL.Atlas.Loader;

#endregion

namespace CALBEREL.Atlas.User.AuthorisationLookup
{
	/// <summary>
	/// Each lookup keeps two maps. m_userData maps a user to a snapshot key, and m_snapshotData
	/// maps that key to the snapshot. Each key held by a user is meant to have a snapshot entry,
	/// and snapshots that no user refers to are dropped on removal and refresh. All of this state
	/// is guarded by SyncRoot.
	/// </summary>
	public class ATAuthorisationSingleLookup
	{
        #region Properties

        /// <summary>
        /// Holds the constructor's debug id, or the secured object's ToString() when none is given.
        /// GetLookupDebugId combines it with the owner.
        /// </summary>
        public string DebugId { get; protected set; }

        #endregion // Properties

        #region Static Fields

		private static IATUserManager _userManager = null;
		private static readonly object UserManagerLock = new object();

        /// <summary>
        /// One refresh thread, queue and wake-up event are shared by every lookup instance, so
        /// refresh work for all lookups runs in sequence.
        /// </summary>
        private static Thread m_threadRefresh = null;
        private static readonly object RefreshThreadLock = new object();
        private static readonly ManualResetEvent m_eventRefresh = new ManualResetEvent(false);
		private static readonly Queue m_queueRefresh = Queue.Synchronized(new Queue());
        /// <summary>
        /// Process-wide map from a joined right-list string to a unique key, so equal right lists
        /// get equal keys across all lookups.
        /// </summary>
        private static readonly ConcurrentDictionary<string, int> m_rightCollectionToUniqueKey = new ConcurrentDictionary<string, int>();
        /// <summary>
        /// Starts at int.MinValue, so the first key handed out is int.MinValue + 1.
        /// </summary>
        private static int m_rightCollectionNextKey = int.MinValue;

        #endregion // Static fields

        #region Fields

		private ISecurityManagerEventClient m_securityEventClient = null;
		private ATGuid m_publicContainer = ATGuid.EmptyGuid();
		private ATGuid m_privateContainer = ATGuid.EmptyGuid();

        private readonly UserInfoData m_userData = new UserInfoData();
		/// <summary>
		/// Maps a snapshot key (int) to an ATAuthorisationSnapshot. Several users may point at the
		/// same entry.
		/// </summary>
		private readonly Hashtable m_snapshotData = new Hashtable();
		/// <summary>
		/// The rights this lookup evaluates. Only rights in this list can be checked or granted.
		/// </summary>
		private readonly StringCollection m_checkForRights = null;
		private readonly IATSecuredObject m_securedObject = null;

		public readonly object SyncRoot = new object();

		#endregion // Fields

		#region Static properties

		private static IATUserManager UserManager
		{
			// Double-checked lazy load under UserManagerLock. If the loader does not return an
			// IATUserManager, the field stays null and the load is tried again on the next access.
			get
			{
				if (_userManager == null)
				{
					lock (UserManagerLock)
					{
						if (_userManager == null)
						{
							_userManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager) as IATUserManager;
						}
					}
				}

				return _userManager;
			}
		}

		#endregion // Static properties

		#region Constructors / Init

        public ATAuthorisationSingleLookup(IATSecuredObject a_securedObject)
            : this(a_securedObject, a_securedObject.ToString())
        {
        }

		/// <summary>
		/// Rights are taken from the secured object's type through InitRights, because no explicit
		/// list is given.
		/// </summary>
		public ATAuthorisationSingleLookup(IATSecuredObject a_securedObject, string a_debugId)
		{
			this.m_securedObject = a_securedObject;

            // less check is needed, if rights are not pre stated
			m_checkForRights = null;
			InitRights(this.m_securedObject, ref this.m_checkForRights);

			VerifyRights(this.m_securedObject, this.m_checkForRights);

            DebugId = a_debugId;

			Priv_Init();
		}

        /// <summary>
        /// With this overload only the given rights are evaluated, and InitRights is not called.
        /// </summary>
        public ATAuthorisationSingleLookup(IATSecuredObject a_securedObject, StringCollection a_rights)
            : this(a_securedObject, a_rights, a_securedObject.ToString())
        { }

		public ATAuthorisationSingleLookup(IATSecuredObject a_securedObject, StringCollection a_rights, string a_debugId)
		{
			this.m_securedObject = a_securedObject;
			this.m_checkForRights = a_rights;
			
            VerifyRights(this.m_securedObject, this.m_checkForRights);

            DebugId = a_debugId;

			Priv_Init();
		}

		private void Priv_Init()
		{
			// Fetches the owner's public and private resource containers once. CheckUserRights
			// later passes one of them to HasAccess.
			UserManager.UserGetResourceContainer(this.m_securedObject.Owner, out this.m_publicContainer, out this.m_privateContainer);

			// The shared refresh thread is created by whichever instance is constructed first. The
			// lock keeps two concurrent constructors from starting two threads. It is a background
			// thread, so it does not keep the process alive.
			lock (RefreshThreadLock)
			{
				if (m_threadRefresh == null)
				{
					m_threadRefresh = new Thread(RefreshThreadProc);
					m_threadRefresh.IsBackground = true;
					m_threadRefresh.SetApartmentState(ApartmentState.MTA);
					m_threadRefresh.Start();
				}
			}
		}

		private void InitEvents()
		{
			// Subscribes to security-changed and group-privilege-changed events for the owner. It
			// also registers this lookup in the debug collection, which the two Create*Snapshot
			// methods enumerate.
			m_securityEventClient = ATSecurityManagerEventDistributor.Instance.CreateEventClient(
				this.m_securedObject.Owner,
				Instance_EventOnSecurityChanged,
				Instance_EventOnGroupPrivilegeChanged);

			ATAuthorisationSingleLookupCollection.Instance.Register(this);
		}
		
		/// <summary>
		/// Undoes InitEvents. Because the client is reset to null, a later AddUser subscribes
		/// again.
		/// </summary>
		private void DeinitEvents()
		{
			if (m_securityEventClient != null)
			{
				m_securityEventClient.CleanUp();
				m_securityEventClient = null;
			}

			ATAuthorisationSingleLookupCollection.Instance.Unregister(this);
		}

        #endregion // Constructors / Init

        #region Static Methods

		/// <summary>
		/// Collects the Name of every ATRightAttribute that the security manager reports for the
		/// secured object's runtime type.
		/// </summary>
		private static StringCollection GetDefinedRights(IATSecuredObject a_securedObject)
		{
			StringCollection rights = new StringCollection();

			Hashtable attributCol = ATSecurityManager.Instance.Acc_GetRightAttributes(a_securedObject.GetType());
			foreach (ATRightAttribute r in attributCol.Values)
			{
				rights.Add(r.Name);
			}

			return rights;
		}

		private static void VerifyRights(IATSecuredObject a_securedObject, StringCollection a_rights)
		{
		}

		#endregion // Static methods

		#region Overridable Methods

		/// <summary>
		/// Only fills the list when none is set. Derived classes may override it to choose a
		/// different default right list.
		/// </summary>
		protected virtual void InitRights(IATSecuredObject a_securedObject, ref StringCollection a_rights)
		{
			if (a_rights == null)
			{
				a_rights = new StringCollection();
				a_rights = GetDefinedRights(a_securedObject);
			}
		}


		/// <summary>
		/// Factory hook called whenever a new distinct right list is cached, so derived classes can
		/// supply their own snapshot type.
		/// </summary>
		protected virtual ATAuthorisationSnapshot CreateAuthorisationSnapshot(StringCollection a_rights)
		{
			return new ATAuthorisationSnapshot(a_rights);
		}

		/// <summary>
		/// Called from the refresh thread outside SyncRoot. Any exception it throws is swallowed by
		/// Refresh.
		/// </summary>
		protected virtual void OnAuthorisationChanged(ATGuidCollection a_changedUser, ArrayList a_changedSnapShot)
		{
			// For derived classes.
		}

		#endregion // Virtual and abstract methods

		#region Public Interface

		/// <summary>
		/// Returns a new list of the current snapshots, so callers can enumerate it without holding
		/// SyncRoot. The snapshot objects themselves are shared, not copied.
		/// </summary>
		public ArrayList GetAuthorisationSnapshots()
		{
			lock (this.SyncRoot)
			{
				return new ArrayList(this.m_snapshotData.Values);
			}
		}

		public ATGuid[] GetUserList()
		{ 
			lock (this.SyncRoot)
			{
				return this.m_userData.GetUserList();
			}
		}

        /// <summary>
        /// Returns the subset of m_checkForRights that HasAccess grants while running as a_user, in
        /// the order of m_checkForRights. If impersonation fails, the result is an empty list,
        /// which grants nothing.
        /// </summary>
        private StringCollection CheckUserRights( IATUserManager a_userManager, ATGuid a_user )
        {
			StringCollection snapShotColl = new StringCollection();
            
            // Nothing to check, exit here...
            if ( this.m_checkForRights == null || this.m_checkForRights.Count == 0 )
            {
                return snapShotColl;
            }
            
            // Start with user context.
            if (!ATAuthenticationServices.ImpersonateUser(a_user))
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationSingleLookup.CheckUserRights()", "Cannot push authentication token for user {0}", a_user);

                return snapShotColl;
            }
			
            try
            {
                bool isPrivateContainer = false;
                ATGuid containerGuid = isPrivateContainer ? this.m_privateContainer : this.m_publicContainer;

                foreach (string right in this.m_checkForRights)
                {
                    if (this.m_securedObject.HasAccess(right, containerGuid, isPrivateContainer))
                    {
                        snapShotColl.Add(right);
                    }
                }
            }
			finally
			{
                // Revert runs in finally, so the calling thread leaves the user's context even
                // when HasAccess throws.
                ATAuthenticationServices.RevertUser();
			}

            return snapShotColl;
        }

        /// <summary>
        /// Joins the rights with a '|' after each one, so {Read, Write} becomes "Read|Write|". The
        /// order counts: {Write, Read} gives a different string and so a different key.
        /// </summary>
        private static int CreateRightCollectionUniqueKey( StringCollection a_rights )
        {
            StringBuilder key = new StringBuilder();
            foreach (string right in a_rights)
            {
                key.Append(right);
                key.Append('|');
            }

            // The factory takes the next counter value. Interlocked.Increment wraps from
            // int.MaxValue to int.MinValue, and when it lands on 0 it increments once more to 1.
            // As a result, 0 is never handed out as a key, and CreateDebugRightSnapshot can use
            // key 0 for the checked-rights list.
            return m_rightCollectionToUniqueKey.GetOrAdd(key.ToString(), x =>
            {
                int result = Interlocked.Increment(ref m_rightCollectionNextKey);
                if (result == 0)
                {
					// Don't use 0 as unique key.
                    result = Interlocked.Increment(ref m_rightCollectionNextKey);
                }

                return result;
            });
        }

		/// <summary>
		/// A user who is already present keeps the existing snapshot and is not re-evaluated. Only
		/// refreshes recompute rights for known users.
		/// </summary>
		private void Priv_AddUser(ATGuid a_user)
		{
			IATUserManager userManager = UserManager;

			lock (this.SyncRoot)
			{
				if (!this.m_userData.Contains(a_user))
				{
					StringCollection snapshotRightList = CheckUserRights(userManager, a_user);

					int rightsHashCode = CreateRightCollectionUniqueKey(snapshotRightList);

					// A snapshot is created only for the first user with a given right list. Later
					// users with the same list just store the key.
					if (!this.m_snapshotData.ContainsKey(rightsHashCode))
					{
						this.m_snapshotData.Add(rightsHashCode, CreateAuthorisationSnapshot(snapshotRightList));
					}

					this.m_userData.Add(a_user, rightsHashCode);
				}
			}
		}

		/// <summary>
		/// hasSnapshot guards the cleanup, so the -1 placeholder returned for an unknown user is
		/// never used to remove an entry.
		/// </summary>
		private void Priv_RemoveUser(ATGuid a_user)
		{
			lock (this.SyncRoot)
			{
				int snapshotHashCode = -1;
				bool hasSnapshot = false;

				if (this.m_userData.Contains(a_user))
				{
					hasSnapshot = this.m_userData.GetUserSnapshotHashCode(a_user, out snapshotHashCode);
				}

				this.m_userData.Remove(a_user);

				// Drop the snapshot if no other user refers to it any more.
				if (hasSnapshot && !this.m_userData.ContainsHashCode(snapshotHashCode))
				{
					this.m_snapshotData.Remove(snapshotHashCode);
				}
			}
		}

		/// <summary>
		/// Events are subscribed lazily on the first AddUser. Everything runs under SyncRoot, and
		/// Priv_AddUser takes the same lock again, which Monitor allows because it is re-entrant.
		/// Any failure is logged and rethrown.
		/// </summary>
		public void AddUser(ATGuid a_user)
		{
			try
			{
				lock (this.SyncRoot)
				{
					if (m_securityEventClient == null)
					{
						InitEvents();
					}

					if (m_securityEventClient != null)
					{
						m_securityEventClient.AddAccessUser(a_user);
					}

					Priv_AddUser(a_user);
				}
			}
			catch (Exception e)
			{
				SecurityLogServices.LOG_ERROR("ATAuthorisationSingleLookup.AddUser", "ids_EmptyResource", e);

				throw;
			}
		}

		public void RemoveUser(ATGuid a_user)
		{
			try
			{
				lock (this.SyncRoot)
				{
					if (m_securityEventClient != null)
					{
						m_securityEventClient.RemoveAccessUser(a_user);
					}

					Priv_RemoveUser(a_user);

					// Once the last user is gone, event subscription and debug registration are
					// released until the next AddUser.
					if (this.m_userData.Count == 0)
						DeinitEvents();
				}
			}
			catch (Exception e)
			{
				SecurityLogServices.LOG_WARNING("ATAuthorisationSingleLookup.RemoveUser", "ids_EmptyResource", e);

				throw;
			}
		}

		/// <summary>
		/// Get the snapshot of a_user.
		/// </summary>
		/// <param name="a_user">User to retrieve the snapshot for.</param>
		/// <returns></returns>
		public ATAuthorisationSnapshot GetSnapshot(ATGuid a_user)
		{
			lock (this.SyncRoot)
			{
				int snapshotHashCode;
				// A user that was never added yields null, and GetUserSnapshotHashCode logs
				// through Fail when debug logging is on.
				if (this.m_userData.GetUserSnapshotHashCode(a_user, out snapshotHashCode))
				{
					return (ATAuthorisationSnapshot)this.m_snapshotData[snapshotHashCode];
				}

				return null;
			}
		}

		public bool CheckAuthorisation(ATGuid a_user, string a_right)
		{
			// Asking for a right outside m_checkForRights throws instead of returning false, so
			// misuse is distinguished from a denied right.
			if (!this.m_checkForRights.Contains(a_right))
			{
				throw new ArgumentException(ResX.Ids_ExceptionRightWillNotChecked(a_right));
			}

			ATAuthorisationSnapshot snapShot = GetSnapshot(a_user);
			if (snapShot == null)
			{
				// An unknown user is treated as having no rights.
				return false;
			}

			return snapShot.CheckAuthorisation(a_right);
		}

		#endregion Public Interface

		#region Event Handlers

		/// <summary>
		/// Any group privilege change queues a refresh of all users of this lookup and wakes the
		/// refresh thread.
		/// </summary>
		private void Instance_EventOnGroupPrivilegeChanged(DateTime a_dt)
		{
			m_queueRefresh.Enqueue(new RefreshTask(this));
			m_eventRefresh.Set();
			
		}

        private void Instance_EventOnSecurityChanged(DateTime a_dt,ATOnEmptyUserCacheParams a_params)
        {
			// Without parameters, the scope of the change is unknown, so a full refresh is queued.
			if ( a_params == null )
			{
				m_queueRefresh.Enqueue(new RefreshTask(this));
				m_eventRefresh.Set();
				return;
			}

			// Several flags can be set at once. In that case both a full task and a selective task
			// are queued. The thread then skips the selective one, because a full refresh of the
			// same instance takes precedence.
			if ( a_params.RelationshipChanges.HasFlag(ATOnEmptyUserCacheParams.UserRelationshipChanges.RoleLinkedToContactChanges))
			{
				m_queueRefresh.Enqueue(new RefreshTask(this));
				m_eventRefresh.Set();
			}

			if (a_params.RelationshipChanges.HasFlag(ATOnEmptyUserCacheParams.UserRelationshipChanges.RoleResetChanges)
				|| a_params.RelationshipChanges.HasFlag(ATOnEmptyUserCacheParams.UserRelationshipChanges.UserRoleChanges))
			{
				// Refreshes only the listed contacts. If ContactGuids is null or empty,
				// RefreshTask.IsForAllAccessUser makes this a full refresh.
				m_queueRefresh.Enqueue(new RefreshTask(this, a_params.ContactGuids));
				m_eventRefresh.Set();
			}
        }

		#endregion Event Handlers

		#region Threading

		private static void RefreshThreadProc()
		{
			// Removes any authentication call context from the new thread before it starts
			// impersonating users in CheckUserRights.
			AuthenticationCallContext.DeleteContext();

			try
			{
				HashSet<ATAuthorisationSingleLookup> fullRefreshNeeded = new HashSet<ATAuthorisationSingleLookup>();
				List<RefreshTask> selectiveRefreshNeeded = new List<RefreshTask>();

				while ( true )
				{
					fullRefreshNeeded.Clear();
					selectiveRefreshNeeded.Clear();

					// Requests are debounced. After the first signal, the thread sleeps 20 seconds
					// and then resets the event. Tasks queued during the sleep are drained in this
					// round. Tasks queued after the drain set the event again and trigger the next
					// round.
					m_eventRefresh.WaitOne(); // Wait for events that state that we need to call Refresh()
					Thread.Sleep(20000); // Wait 20 seconds to give the event handlers the chance to cache values...
					m_eventRefresh.Reset(); // Without Reset(), code would be executed the next time WaitOne() is called. New requests will set the event back to true and trigger the function again.

					// Splits the drained tasks. Full refreshes are deduplicated per instance by
					// the HashSet. Selective tasks are kept individually, even when several target
					// the same instance.
					while (m_queueRefresh.Count > 0)
					{
						var task = (RefreshTask)m_queueRefresh.Dequeue();
						if (task.IsForAllAccessUser)
						{
							fullRefreshNeeded.Add(task.Instance);
						}
						else
						{
							selectiveRefreshNeeded.Add(task);
						}
					}

					IATUserManager userManager = UserManager;

					foreach (ATAuthorisationSingleLookup instance in fullRefreshNeeded)
					{
						try
						{
							// Each refresh is wrapped separately, so a failure in one lookup does
							// not stop the others or end the thread.
							instance.Refresh(userManager);
						}
						catch
						{
						}
					}

					foreach (RefreshTask task in selectiveRefreshNeeded)
					{
						try
						{
							if (fullRefreshNeeded.Contains(task.Instance))
							{
								continue;
							}

							task.Instance.Refresh(userManager, task.AccessUsers);
						}
						catch
						{
						}
					}
				}
			}
			catch (ThreadAbortException)
			{
				// ResetAbort cancels the automatic rethrow of ThreadAbortException, so the thread
				// procedure ends without it.
				Thread.ResetAbort(); // Must clear abort exception...
			}
		}


		#endregion // Threading

		/// <summary>
		/// Recomputes rights under SyncRoot, notifies derived classes outside the lock, and then
		/// drops snapshots whose old key no user refers to any more. With a_relevantAccessorGuids
		/// null or empty, every user is recomputed.
		/// </summary>
		private void Refresh(IATUserManager a_userManager, HashSet<ATGuid> a_relevantAccessorGuids = null)
		{
			ATGuidCollection changedUser = new ATGuidCollection();
			ArrayList changedSnapShot = new ArrayList();

            ArrayList changedHashCode = new ArrayList();

			lock (this.SyncRoot)
			{
				// RefreshUserRights enumerates this clone while it writes new keys into
				// m_userData, so the enumeration is not disturbed by those updates.
				UserInfoData userDataSnapshot = this.m_userData.Clone();
				RefreshUserRights(a_userManager, userDataSnapshot, changedUser, changedSnapShot, changedHashCode, a_relevantAccessorGuids);
			}

			try
			{
				if (changedUser.Count > 0 || changedSnapShot.Count > 0)
				{
					this.OnAuthorisationChanged(changedUser, changedSnapShot);
				}
			}
			catch
			{
			}

            // remove all unobserved snapshots
            try
            {
                lock (this.SyncRoot)
                {
                    // changedHashCode holds the keys users moved away from. Such a key is removed
                    // only when no remaining user still points to it.
                    foreach (int changedHash in changedHashCode)
                    {
                        if (!this.m_userData.ContainsHashCode(changedHash) && this.m_snapshotData.Contains(changedHash))
                        {
                            this.m_snapshotData.Remove(changedHash);
                        }
                    }
                }
            }
            catch
            {
            }
		}

		/// <summary>
		/// Example: a user mapped to key 5 for {Read} now gets {Read, Write}. If that list has no
		/// snapshot yet, a snapshot is created under its key, say 7, and the user counts as
		/// changed. If the snapshot already exists, the user is changed because 5 != 7. The user is
		/// then moved to 7, and 5 is queued for cleanup.
		/// </summary>
		private void RefreshUserRights(IATUserManager a_userManager, UserInfoData a_userData, ATGuidCollection a_changedUser, ArrayList a_changedSnapShot, ArrayList a_changedHashCode, HashSet<ATGuid> a_relevantAccessorGuids)
		{
			IDictionaryEnumerator userListEnumerator = a_userData.GetUserListEnumerator();

			//For each user
			while (userListEnumerator.MoveNext())
			{
				try
				{
					ATGuid userKey = (ATGuid)userListEnumerator.Key;

					// Only update relevant accessors, if some are given!
					if (a_relevantAccessorGuids != null
						&& a_relevantAccessorGuids.Any()
						&& ! a_relevantAccessorGuids.Contains(userKey))
					{
						continue;
					}

					bool bUserChanged = false;

					StringCollection snapshotRightList;
					try
					{
						snapshotRightList = CheckUserRights(a_userManager, userKey);
					}
					catch (Exception e)
					{
						// Rights could not be determined: grant nothing until the next successful refresh.
						SecurityLogServices.LOG_ERROR("ATAuthorisationSingleLookup.RefreshUserRights", "ids_EmptyResource", e);
						snapshotRightList = new StringCollection();
					}

                    int rightsHashCode = CreateRightCollectionUniqueKey(snapshotRightList);

                    if (!this.m_snapshotData.ContainsKey(rightsHashCode))
                    {
                        this.m_snapshotData.Add(rightsHashCode, CreateAuthorisationSnapshot(snapshotRightList));
                        bUserChanged = true; // a new snapshot always counts as a change
                    }
					
					if (!bUserChanged )
					{
						// If a snapshot already exists, check to see if the changes to the rights caused a change to the user set - content within this single lookup (e.g: the user set gets bigger by some rights).
						// The value (provided with userListEnumerator.Value) of the m_snapShotData hash table is the hashcode for the snapshot.
						bUserChanged = ((int)userListEnumerator.Value != rightsHashCode);
					}

					// A user removed since the clone was taken is not added back, and no change is
					// reported for that user.
					if ( this.m_userData.Contains(userKey) )
					{
						this.m_userData.Add(userKey, rightsHashCode);
					}
					else
					{
						bUserChanged = false; // we should not get feedback of here not saved user (only for the managed ones)
					}

					if (bUserChanged)
					{
						if ( ! a_changedUser.Contains(userKey))
						{
							a_changedUser.Add(userKey);
						}

						// Records the old key the user pointed at, so that Refresh can remove its
						// snapshot once it is orphaned.
						if (! a_changedHashCode.Contains(userListEnumerator.Value))
						{
							a_changedHashCode.Add(userListEnumerator.Value);
						}

						// m_userData already holds the new key at this point, so this returns the
						// snapshot the user now uses.
						var snapshot = GetSnapshot(userKey);
						if ((snapshot != null) && (a_changedSnapShot.Contains(snapshot) == false))
						{
							a_changedSnapShot.Add(snapshot);
						}
					}
				}
				catch (Exception e)
				{
					SecurityLogServices.LOG_ERROR("ATAuthorisationSingleLookup.RefreshUserRights", "ids_EmptyResource", e);
				}
			}
		}

		public string GetLookupDebugId( )
		{
            // Builds "name (owner) - DebugId". The name is "?" when the user manager gives no
            // name.
            var owner = this.m_securedObject.Owner;
            var ownerName = UserManager.UserGetName(owner, true, false);
            if (string.IsNullOrEmpty(ownerName))
            {
                ownerName = "?";
            }

			return string.Format("{0} ({1}) - {2}", ownerName, owner, DebugId);
		}

		/// <summary>
		/// Groups users by snapshot key, for debug output.
		/// </summary>
		internal Dictionary<int, List<ATGuid>> CreateDebugSnapshot( )
		{
			lock (SyncRoot)
			{
				return m_userData.GetDebugSnapshot();
			}
		}

        internal Dictionary<int, List<string>> CreateDebugRightSnapshot( )
        {
            var result = new Dictionary<int, List<string>>();
			// Key 0 carries the full checked-rights list. It cannot clash with a snapshot key,
			// because the key generator never hands out 0. The list is read before SyncRoot is
			// taken.
			result.Add(0, m_checkForRights.Cast<string>().ToList());

            lock (SyncRoot)
            {
                foreach (DictionaryEntry entry in this.m_snapshotData)
                {
                    var hashCode = (int) entry.Key;
                    var snapshot = (ATAuthorisationSnapshot) entry.Value;

					var rightList = snapshot.GetRightList();
                    result.Add(hashCode, rightList);
                }
            }
            return result;
        }


		/// <summary>
		/// Releases event subscription and debug registration and forgets all users. Exceptions are
		/// swallowed.
		/// </summary>
		public void CleanUp()
		{
			try
			{
				lock (SyncRoot)
				{
					this.DeinitEvents();

					this.m_userData.Clear();
				}
			}
			catch
			{
				
			}
		}

		#region Private Classes

		/// <summary>
		/// Map from user GUID to snapshot key, guarded by the owning lookup's SyncRoot.
		/// </summary>
		private class UserInfoData
		{
			public bool Contains(ATGuid a_user)
			{
				return this.m_userList.Contains(a_user);
			}

			private ATMapGuidToObject m_userList = new ATMapGuidToObject();

			public void Clear()
			{
				this.m_userList.Clear();
			}

			public UserInfoData Clone()
			{
				UserInfoData clone = new UserInfoData();
				clone.m_userList = this.m_userList.Clone();
				return clone;
			}

			public IDictionaryEnumerator GetUserListEnumerator()
			{
				return this.m_userList.GetMapEnumerator();
			}

			public ATGuid[] GetUserList()
			{
				return this.m_userList.KeysDeepCopy;
			}

			public void Remove(ATGuid a_userGuid)
			{
				this.m_userList.Remove(a_userGuid);
			}

			/// <summary>
			/// Assignment through the indexer inserts or overwrites, so the same call both adds a
			/// user and moves a user to a new key.
			/// </summary>
			public void Add(ATGuid a_userGuid, int a_snapShotHashCode)
			{
                this.m_userList[a_userGuid] = a_snapShotHashCode;
			}

			public int Count
			{
				get
				{
					return this.m_userList.Count;
				}
			}

			/// <summary>
			/// A user without an entry returns false with -1 in a_hashCode. When debug logging is
			/// on, it also reports the known users through Fail.
			/// </summary>
			public bool GetUserSnapshotHashCode(ATGuid a_userGuid, out int a_hashCode)
			{
				object result = this.m_userList[a_userGuid];

				if (result != null)
				{
					a_hashCode = (int)result;
					return true;
				}

				// Should no happen because user list and snap shot data are in sync...
				a_hashCode = -1;

                if (SecurityLogServices.IsDebugEnabled)
                {
                    string debugInfo = Environment.NewLine;
                    debugInfo += string.Format("user-0={0}", a_userGuid);
                    debugInfo += Environment.NewLine + this.TraceData();

                    SecurityLogServices.Fail(
                        "CALBEREL.Atlas.Security.ATAuthorisationSingleLookup.UserInfoData.GetUserSnapshotHashCode",
                        "User with Guid '{0}' is not observed! Known users: {1}", a_userGuid, debugInfo);
                }

				return false;
			}

			public Dictionary<int, List<ATGuid>> GetDebugSnapshot( )
			{
				var result = new Dictionary<int, List<ATGuid>>();

				try
				{
					IDictionaryEnumerator enumerator = this.m_userList.GetMapEnumerator();
					while (enumerator.MoveNext())
					{
						ATGuid key = (ATGuid) enumerator.Key;
						int val = (int) enumerator.Value;

                        List<ATGuid> users;
                        if (result.TryGetValue(val, out users))
                        {
                            users.Add(key);
                        }
                        else
                        {
                            result.Add(val, new List<ATGuid> {key});
                        }
					}
				}
                catch (System.Exception)
                {
                    throw;
                }

				return result;
			}


			/// <summary>
			/// Scans the values, so the cost grows with the number of users. Refresh and removal
			/// use it to decide whether a snapshot is orphaned.
			/// </summary>
			public bool ContainsHashCode(int a_hashCode)
			{
				return this.m_userList.ContainsValue(a_hashCode);
			}


            /// <summary>
            /// Lists each known user as "valid" or "null", without the key values. Errors while
            /// listing are ignored, and whatever was built so far is returned.
            /// </summary>
            private string TraceData()
            {
                var sb = new StringBuilder(500);
                try
                {
                    sb.Append("0:");
                    foreach (ATGuid key in this.m_userList.KeysDeepCopy)
                    {
                        sb.Append(Environment.NewLine);

                        object val = this.m_userList[key];
                        if (val == null)
                        {
                            sb.AppendFormat("{0}: null", key);
                        }
                        else
                        {
                            sb.AppendFormat("{0}: valid", key);
                        }
                    }
                }
                catch
                {
                }

                return sb.ToString();
            }
		}


		/// <summary>
		/// One queued refresh request. A null or empty AccessUsers means all users of Instance are
		/// refreshed.
		/// </summary>
		private class RefreshTask
		{
			public ATAuthorisationSingleLookup Instance { get; set; }
			public HashSet<ATGuid> AccessUsers { get; set; }

			public bool IsForAllAccessUser 
			{ get { return (AccessUsers == null || AccessUsers.Count == 0); } }

			public RefreshTask(ATAuthorisationSingleLookup a_instance) : this(a_instance, null)
			{
			}

			public RefreshTask(ATAuthorisationSingleLookup a_instance, HashSet<ATGuid> a_accessUsers)
			{
				Instance = a_instance;
				AccessUsers = a_accessUsers;
			}
		}

		#endregion
	}

	/// <summary>
	/// Process-wide registry of lookups that currently have event subscriptions, used only to build
	/// debug dumps.
	/// </summary>
	public class ATAuthorisationSingleLookupCollection
	{
		#region Constructor/Destructor/Init

		private ATAuthorisationSingleLookupCollection()
		{
			this.m_collection = new List<ATAuthorisationSingleLookup>();
		}

		#endregion // Constructor/Destructor/Init

		#region Fields

		public static readonly ATAuthorisationSingleLookupCollection Instance = new ATAuthorisationSingleLookupCollection();

		private readonly List<ATAuthorisationSingleLookup> m_collection;

		private readonly object m_sync = new object();

		#endregion // Fields

		#region Public Interface

        public void Register(ATAuthorisationSingleLookup a_lookup)
        {
            lock (m_sync)
            {
                m_collection.Add(a_lookup);
            }
        }

        public void Unregister(ATAuthorisationSingleLookup a_lookup)
        {
            lock (m_sync)
            {
                m_collection.Remove(a_lookup);
            }
        }

		/// <summary>
		/// Copies the registry under m_sync and then queries each lookup outside it. That way
		/// m_sync is never held while a lookup's SyncRoot is being taken.
		/// </summary>
		public List<Tuple<string, Dictionary<int, List<ATGuid>>>> CreateSnapshot( )
		{
			var result = new List<Tuple<string, Dictionary<int, List<ATGuid>>>>();
			List<ATAuthorisationSingleLookup> instance;
			lock (m_sync)
			{
				instance = m_collection.ToList();
			}

			foreach (ATAuthorisationSingleLookup handler in instance)
			{
                var lookupDebugId = handler.GetLookupDebugId();
				Dictionary<int, List<ATGuid>> singleLookupSnapshot = handler.CreateDebugSnapshot();
				
				result.Add(new Tuple<string, Dictionary<int, List<ATGuid>>>(lookupDebugId, singleLookupSnapshot));
			}

			return result;
		}

        public List<Tuple<string, Dictionary<int, List<string>>>> CreateRightSnapshot()
        {
            var result = new List<Tuple<string, Dictionary<int, List<string>>>>();
            List<ATAuthorisationSingleLookup> instance;
            lock (m_sync)
            {
                instance = m_collection.ToList();
            }

            foreach (ATAuthorisationSingleLookup handler in instance)
            {
                var lookupDebugId = handler.GetLookupDebugId();
                Dictionary<int, List<string>> singleLookupSnapshot = handler.CreateDebugRightSnapshot();
                
                result.Add(new Tuple<string, Dictionary<int, List<string>>>(lookupDebugId, singleLookupSnapshot));
            }

            return result;
        }

		#endregion // Public Interface
	}


	/// <summary>
	/// Immutable view of one granted-right list that several users of a lookup can share.
	/// </summary>
	public class ATAuthorisationSnapshot : ReadOnlyCollectionBase
	{
		#region Fields

		private readonly StringCollection m_rights;

		#endregion

		#region Public interface

		public bool CheckAuthorisation(string a_right)
		{
			return this.m_rights.Contains(a_right);
		}

		#endregion // Public interface

		#region Constructor/Destructor/Init

		/// <summary>
		/// Keeps the given collection by reference, and a null list becomes an empty one.
		/// CheckAuthorisation then returns false for every right.
		/// </summary>
		public ATAuthorisationSnapshot(StringCollection a_rights)
		{
			this.m_rights = a_rights;

			if (this.m_rights == null)
			{
				this.m_rights = new StringCollection();
			}
		}

		/// <summary>
		/// With a_cloneRights true and a non-null list, the rights are copied so later changes to
		/// a_rights do not affect the snapshot. Otherwise this constructor behaves like the
		/// single-argument one.
		/// </summary>
		public ATAuthorisationSnapshot(StringCollection a_rights, bool a_cloneRights)
		{
			if (a_rights != null && a_cloneRights)
			{
				this.m_rights = new StringCollection();
				foreach (string right in a_rights)
				{
					this.m_rights.Add(right);
				}
			}
			else
			{
				this.m_rights = a_rights;
				if (this.m_rights == null)
				{
					this.m_rights = new StringCollection();
				}
			}
			
		}

		#endregion // Constructor/Destructor/Init

        /// <summary>
        /// Returns a new List, so callers cannot change the snapshot's own collection through it.
        /// </summary>
        internal List<string> GetRightList()
        {
            return this.m_rights.Cast<string>().ToList();
        }
	}
}
