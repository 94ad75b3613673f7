/*
 * Keeps a timed cache of values by key in a Hashtable, loading a missing value on demand through
 * the abstract ReceiveData and letting a timer evict entries that have not been read within the
 * cleanup interval. The concrete subclass caches per-user authorisation data keyed by ATGuid. It
 * loads that data from UMMain, either for one user or in bulk, and adds the user's virtual lines
 * from the telephony configuration before the data enters the table. All table access locks on the
 * Hashtable's SyncRoot, which subclasses reach through GetLockObject so they can group several
 * Adds under one lock. Exceptions are logged at debug level and swallowed, so callers get default
 * values instead of errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Timers;
using CALBEREL.Atlas;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Data.Util.EntityFramework;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.User.Service.Model;

namespace CALBEREL.Atlas.User.AuthorisationLookup
{
    abstract class ATAuthorisationMultiLookupCacheBase<K, V>
    {
        /// <summary>
        /// Raises cleanupTimer_Elapsed on a thread-pool thread; its period is set only through
        /// CleanupInterval.
        /// </summary>
        private readonly Timer m_cleanupTimer;

        /// <summary>
        /// Maps each K to a CacheObject&lt;V&gt; holding the value and its last-access time; being
        /// non-generic, reads use an as-cast, and a missing key yields null.
        /// </summary>
        private readonly Hashtable m_table = new Hashtable();

        /// <summary>
        /// Defaults to a three-minute cleanup interval.
        /// </summary>
        public ATAuthorisationMultiLookupCacheBase() : this(3)
        {
        }

        public ATAuthorisationMultiLookupCacheBase(int a_cleanupInterval)
        {
            m_cleanupTimer = new Timer();
            // With an interval of 0 the timer stays disabled and keeps its default Interval of 100
            // ms, so the CleanupInterval getter reports 100 / 60000 = 0.
            CleanupInterval = a_cleanupInterval;

            // Removing before adding keeps the handler attached exactly once.
            m_cleanupTimer.Elapsed -= cleanupTimer_Elapsed;
            m_cleanupTimer.Elapsed += cleanupTimer_Elapsed;
        }

        public void Add(K a_key, V a_value)
        {
            lock (m_table.SyncRoot)
            {
                prot_Add(a_key, a_value);
            }
        }

        /// <summary>
        /// Callers must already hold the SyncRoot lock. Replacing the value of an existing entry
        /// does not reset its timestamp, so the entry still expires based on its last Get.
        /// </summary>
        protected void prot_Add(K a_key, V a_value)
        {
            try
            {
                // A null key makes the Hashtable throw; the exception is caught and logged, and
                // nothing is stored.
                CacheObject<V> entry = m_table[a_key] as CacheObject<V>;
                if (entry != null)
                {
                    entry.Content = a_value;
                }
                else
                {
                    m_table.Add(a_key, new CacheObject<V>(a_value));
                }
            }
            catch (Exception ex)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookupCacheBase.prot_Add",
                                              "{0}", new object[] { ex });
            }
        }

        public void Remove(K a_key)
        {
            try
            {
                lock (m_table.SyncRoot)
                {
                    m_table.Remove(a_key);
                }
            }
            catch (Exception ex)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookupCacheBase.Remove",
                                              "{0}", new object[] { ex });
            }
        }

        public void Clear()
        {
            try
            {
                lock (m_table.SyncRoot)
                {
                    m_table.Clear();
                }
            }
            catch (Exception ex)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookupCacheBase.Clear",
                                              "{0}", new object[] { ex });
            }
        }

        /// <summary>
        /// On a hit the entry's timestamp is refreshed; on a miss ReceiveData runs outside the
        /// lock, so a slow load does not block other readers.
        /// </summary>
        public V Get(K a_key)
        {
            try
            {
                lock (m_table.SyncRoot)
                {
                    CacheObject<V> cacheObject = m_table[a_key] as CacheObject<V>;
                    if (cacheObject != null)
                    {
                        cacheObject.ResetTime();
                        return cacheObject.Content;
                    }
                }

                // Two threads missing the same key can both load it; the later prot_Add simply
                // overwrites the earlier content.
                V data = ReceiveData(a_key);

                // ReferenceEquals works for an unconstrained V. A null result is not cached, so
                // the next Get tries the load again; a value-type V is always cached.
                if (!ReferenceEquals(data, null))
                {
                    lock (m_table.SyncRoot)
                    {
                        prot_Add(a_key, data);
                        return data;
                    }
                }
            }
            catch (Exception ex)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookupCacheBase.Get",
                                              "{0}", new object[] { ex });
            }
            return default(V);
        }

        /// <summary>
        /// Returns a copy of the keys so callers can iterate without holding the lock.
        /// </summary>
        public HashSet<K> CreateKeySet()
        {
            HashSet<K> result = new HashSet<K>();
            try
            {
                lock (m_table.SyncRoot)
                {
                    foreach (K key in m_table.Keys)
                    {
                        result.Add(key);
                    }
                }
            }
            catch (Exception ex)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookupCacheBase.CreateKeySet",
                                              "{0}", new object[] { ex });
            }
            return result;
        }

        /// <summary>
        /// Get or Set the Interval (in Minutes) to check Data.
        ///
        /// If a Interval of 0 is set the automatic cleanup is disabled.
        /// </summary>
        public int CleanupInterval
        {
            get
            {
                // Converts milliseconds back to whole minutes, e.g. 180000 / 60000 = 3.
                int result = (int)m_cleanupTimer.Interval / 60000;

                return result;
            }
            set
            {
                if (!(value == 0))
                {
                    m_cleanupTimer.AutoReset = true;
                    // The double literal makes the multiplication floating-point, so large minute
                    // counts cannot overflow int.
                    m_cleanupTimer.Interval = value * 60000d;
                    m_cleanupTimer.Enabled = true;
                }
                else
                {
                    m_cleanupTimer.Enabled = false;
                }
            }
        }

        protected abstract V ReceiveData(K a_key);


        protected object GetLockObject()
        {
            return m_table.SyncRoot;
        }

        protected Hashtable GetTable()
        {
            return m_table;
        }

        /// <summary>
        /// Delete Cache Entries to old objects out of our table.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cleanupTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            AuthenticationCallContext.DeleteContext();
            try
            {
                lock (m_table.SyncRoot)
                {
                    // Copies the keys first, because removing entries while enumerating the
                    // Hashtable's live key collection would invalidate the enumerator.
                    Array keyArray = Array.CreateInstance(typeof (K), m_table.Count);
                    m_table.Keys.CopyTo(keyArray, 0);

                    // The age limit equals the timer period. With 3 minutes, each tick removes
                    // entries last touched more than 3 minutes earlier, so an unused entry lives
                    // between one and two intervals.
                    long ticksCleanupInterval = new TimeSpan(0, CleanupInterval, 0).Ticks;

                    long timeToDelete = DateTime.Now.Ticks - ticksCleanupInterval;

                    foreach (K currentKey in keyArray)
                    {
                        CacheObject<V> cacheObject = m_table[currentKey] as CacheObject<V>;

                        if (cacheObject.TimeTicks < timeToDelete)
                        {
                            m_table.Remove(currentKey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookup.cleanupTimer_Elapsed()", "{0}", new object[] { ex });
            }
        }

        /// <summary>
        /// Wraps a cached value with the local-clock tick count of its creation or last Get hit.
        /// </summary>
        private class CacheObject<CV>
        {
            public CacheObject(CV a_content)
            {
                Content = a_content;
                ResetTime();
            }

            public CV Content { get; set; }

            public long TimeTicks { get; private set; }

            public void ResetTime()
            {
                TimeTicks = DateTime.Now.Ticks;
            }
        }
    }

    /// <summary>
    /// Cache for fetching security relevant user data in bulk fashion.
    /// </summary>
    internal class ATAuthorisationMultiLookupCache : ATAuthorisationMultiLookupCacheBase<ATGuid, ATAuthorisationMultiLookupCache.CacheUserChildData>
    {
        #region Data

        /// <summary>
        /// Created on first use and shared by every instance of the cache.
        /// </summary>
        private static ATTConfigManager m_telConfigManager;

        #endregion

        #region Constructor

        public ATAuthorisationMultiLookupCache()
        {
        }

        public ATAuthorisationMultiLookupCache(int a_cleanupIntervall) : base(a_cleanupIntervall)
        {
        }

        #endregion

        #region Reload()
        /// <summary>
        /// Reload the Cache with specific data.
        /// Data to be loaded depend on the observed userSet.
        /// </summary>
        /// <param name="a_observedUserSet"></param>
        public void Reload(HashSet<ATGuid> a_observedUserSet)
        {
            try
            {
                // One bulk call fetches the base data for all requested users.
                Dictionary<ATGuid, CacheUserChildData> authorisationLookupData =
                    UMMain.Instance.GetAuthorisationLookupData(a_observedUserSet);

                IATTConfigManager telephonyConfigManager = GetTelephonyConfigManager();

                foreach (KeyValuePair<ATGuid, CacheUserChildData> kvp in authorisationLookupData)
                {
                    CacheUserChildData cacheUserChildData = kvp.Value;

                    // Virtual lines are appended to each user's SecuredObjectsList before any
                    // entry is published, so the lock is not held during these lookups.
                    List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>> vlines =
                        telephonyConfigManager.VirtualLineManager.GetAuthorisationLookupData(cacheUserChildData.UserGuid);

                    foreach (Tuple<ATGuid, ATGuid, ATSecuredObjectImpl> vline in vlines)
                    {
                        CacheUserSecuredObjectEntry securedObjectEntry =
                            new CacheUserSecuredObjectEntry(vline.Item1, vline.Item2, "calberelAtlasVirtualLine",
                                                            vline.Item3);
                        cacheUserChildData.SecuredObjectsList.Add(securedObjectEntry);
                    }
                }

                // Holding the lock across the whole batch lets readers see either none or all of
                // the reloaded users. Add takes the same lock again, which is allowed because
                // Monitor locks are reentrant.
                lock (GetLockObject())
                {
                    foreach (KeyValuePair<ATGuid, CacheUserChildData> kvp in authorisationLookupData)
                    {
                        // Existing entries get the new data but keep their old timestamp, so a
                        // reload does not extend their lifetime; new users start with a fresh one.
                        Add(kvp.Value.UserGuid, kvp.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookupCache.Reload",
                                              "{0}", new object[] { ex });
            }
        }

        /// <summary>
        /// Reloads all cached users, fills up the cache to prevent the need for an 
        /// on the fly lookup.
        /// </summary>
        public void ReloadAll()
        {
            // Refreshes only the users already cached; with an empty cache an empty set is passed
            // on.
            Reload(CreateKeySet());
        }

        #endregion


        #region Maintanence methods

        /// <summary>
        /// Fetches the data of a user that is not in the cache.
        /// </summary>
        /// <param name="a_userGuid"></param>
        /// <returns></returns>
        protected override CacheUserChildData ReceiveData(ATGuid a_userGuid)
        {
            try
            {
                // A null here means no data was found for the user; returning null keeps Get from
                // caching anything.
                CacheUserChildData result = UMMain.Instance.GetAuthorisationLookupData(a_userGuid);

                if (result == null)
                {
                    return null;
                }

                IATTConfigManager telephonyConfigManager = GetTelephonyConfigManager();

                List<Tuple<ATGuid, ATGuid, ATSecuredObjectImpl>> vlines =
                    telephonyConfigManager.VirtualLineManager.GetAuthorisationLookupData(a_userGuid);

                foreach (Tuple<ATGuid, ATGuid, ATSecuredObjectImpl> vline in vlines)
                {
                    result.SecuredObjectsList.Add(new CacheUserSecuredObjectEntry(vline.Item1, vline.Item2,
                                                                                  "calberelAtlasVirtualLine",
                                                                                  vline.Item3));
                }

                return result;
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace; the null returned below makes Get treat the
                // user as not found.
                SecurityLogServices.LOG_DEBUG("ATAuthorisationMultiLookupCache.ReceiveData():2", ex.Message + ex.StackTrace);
            }
            return null;
        }

        private static IATTConfigManager GetTelephonyConfigManager()
        {
            if (m_telConfigManager == null)
            {
                m_telConfigManager = new ATTConfigManager(true);
            }

            // Returns the inner ConfigManager of the shared ATTConfigManager, whose
            // VirtualLineManager supplies virtual-line data.
            return m_telConfigManager.ConfigManager;
        }

        #endregion

        /// <summary>
        /// Describes one secured object attached to a user: its own guid, its parent guid, a class
        /// name marking its kind, and its security object. Virtual lines use a fixed class name.
        /// </summary>
        public class CacheUserSecuredObjectEntry
        {
            public CacheUserSecuredObjectEntry(ATGuid a_objectGuid, ATGuid a_parentObjectGuid, string a_classname,
                                               ATSecuredObjectImpl a_securedObject)
            {
                ObjectGuid = a_objectGuid;
                ParentObjectGuid = a_parentObjectGuid;
                Classname = a_classname;
                SecuredObject = a_securedObject;
            }

            public ATGuid ObjectGuid { get; private set; }

            public ATGuid ParentObjectGuid { get; private set; }

            public ATSecuredObjectImpl SecuredObject { get; private set; }

            public string Classname { get; private set; }
        }

        /// <summary>
        /// Holds the cached authorisation data for one user. SecuredObjectsList starts as an empty
        /// ArrayList, and Reload and ReceiveData append CacheUserSecuredObjectEntry items to it.
        /// </summary>
        public class CacheUserChildData
        {
            public CacheUserChildData()
            {
                SecuredObjectsList = new ArrayList();
            }

            public ATGuid UserGuid { get; set; }

            public ATGuid PrivateContainerOfUser { get; set; }

            public ATGuid ParentGuid { get; set; }

            public ATSecuredObjectImpl SecuredObject { get; set; }

            public ArrayList SecuredObjectsList { get; set; }
        }
    }
}
