/*
 * Queues AD users by their Atlas GUID and, when executed, processes them one at a time until the
 * queue is empty or the signal asks to stop. AddUser, DeleteUser and Merge change a dictionary
 * keyed by the GUID string under m_lock, so producers can add users while Execute drains the
 * queue. getNextUser removes each entry as it takes it. For every user, handleUsers builds a
 * message parameter and calls findADUser, passing this object as the
 * IMISSearchResultCollectionHandler. Search results can then come back through HandleSearchResults
 * into the base class update logic.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Threading;

namespace CALBEREL.Atlas.User.MIS {
   public class MISMessageUser : MISMessageBase, IMISMessage, IMISSearchResultCollectionHandler {

      public MISMessageUser() {
      }

      #region property
      /// <summary>
      /// Guards the changes to m_userGuids made by the add, delete, merge, detach and dequeue
      /// methods.
      /// </summary>
      readonly Object m_lock = new Object();
      private MISMessagePriority m_priority;
      private MISSignalMessage m_signal;
      #endregion

      #region user list update
      /// <summary>
      /// Keyed by ATGuid.ToString(), so only one pending entry exists per user. It is created by
      /// the first add, may be replaced whole by Merge, and is set to null by detachUsers.
      /// </summary>
      private Dictionary<string, MISMessageParam> m_userGuids;
      #endregion

      
      #region IMISMessage Members

      public MISMessageType MessageType {
         get { return MISMessageType.User; }
      }

      public MISMessagePriority Priority {
         get {
            return m_priority;
         }
         set {
            m_priority = value;
         }
      }

      public int Count {
         get {
            if (m_userGuids == null) {
               return 0;
            }
            return m_userGuids.Count;
         }
      }
      /// <summary>
      /// Returns ErrorInvalidArg when there is no signal and 0 in every other case, however
      /// processing ends. The signal is kept in m_signal for handleUsers to poll.
      /// </summary>
      public int Execute(MISSignalMessage a_signal) {
         m_signal = a_signal;
         if (m_signal == null) {
            return ErrorInvalidArg;
         }
         int ret = 0;
         
         if (m_userGuids == null) {
            return 0;
         }
        
         ret = handleUsers();
         return 0;
      }

      public void Cleanup() {

      }
      #endregion

      #region IMISSearchResultCollectionHandler Member
      public int HandleSearchResults(ADNamingContext a_nc, SearchResultCollection a_searchResults, 
         object a_attr) {
         return handleSearchResultsImplEx(a_nc, a_searchResults, a_attr);
      }
      #endregion

      #region user update

      /// <summary>
      /// Returns false for an empty GUID or for a GUID already queued. The entry holds only the
      /// GUID, and handleUsers later derives a full parameter from it through getNextMessageParam.
      /// </summary>
      public bool AddUser(ATGuid guid) {
         bool bRet = false;
         if (guid.IsEmptyGuid == true) {
            return false;
         }
         string key = guid.ToString();
         if (string.IsNullOrEmpty(key)) {
            return false;
         }

         lock (m_lock) {            
            MISMessageParam imp;
            if (m_userGuids == null) {
               m_userGuids = new Dictionary<string, MISMessageParam>();
               imp = new MISMessageParam();
               imp.Guid = guid;
               m_userGuids.Add(key, imp);
               return true;
            }
            if (m_userGuids.ContainsKey(key)) {
               return false;
            }

            imp = new MISMessageParam();
            imp.Guid = guid;
            m_userGuids.Add(key, imp);

            bRet = true;
         }

         return bRet;
      }

      /// <summary>
      /// Removing a GUID that is not queued, or removing from an empty queue, still counts as
      /// success. Only an empty GUID or one with an empty string form returns false.
      /// </summary>
      public bool DeleteUser(ATGuid guid) {
         bool bRet = false;
         if (guid.IsEmptyGuid == true) {
            return false;
         }
         string key = guid.ToString();
         if (string.IsNullOrEmpty(key)) {
            return false;
         }

         lock (m_lock) {
            if (m_userGuids == null) {
               return true;
            }
            if (m_userGuids.ContainsKey(key)) {
               m_userGuids.Remove(key);
            }
            bRet = true;
         }

         return bRet;
      }

      /// <summary>
      /// Follows the same rules as the GUID overload, but the entry also carries the user's Windows
      /// SID and email.
      /// </summary>
      public bool AddUser(ATUserSerial a_userSerial) {
            bool bRet = false;
         if (a_userSerial == null) {
            return false;
         }
         ATGuid guid = a_userSerial.ObjectGuid;
         if (guid.IsEmptyGuid == true) {
            return false;
         }
         string key = guid.ToString();
         if (string.IsNullOrEmpty(key)) {
            return false;
         }

         lock (m_lock) {
            MISMessageParam imp;
            if (m_userGuids == null) {
               m_userGuids = new Dictionary<string, MISMessageParam>();
               imp = new MISMessageParam();
               imp.Guid = guid;
               imp.Sid = a_userSerial.WindowsSid;
               imp.Email = a_userSerial.Email;
               m_userGuids.Add(key, imp);
               return true;
            }
            if (m_userGuids.ContainsKey(key)) {
               return false;
            }

            imp = new MISMessageParam();
            imp.Guid = guid;
            imp.Sid = a_userSerial.WindowsSid;
            imp.Email = a_userSerial.Email;
            m_userGuids.Add(key, imp);

            bRet = true;
         }
               
         return bRet;
      }

      /// <summary>
      /// Takes all pending users from a_addUsers and leaves that message empty. If this queue is
      /// null or empty, the taken dictionary is adopted as it is; otherwise the base add helper
      /// combines the two. An empty source returns true and changes nothing.
      /// </summary>
      public bool Merge(MISMessageUser a_addUsers) {
         bool bRet = false;
         if (a_addUsers == null) {
            return false;
         }
         Dictionary<string, MISMessageParam> devs = null;
         devs = a_addUsers.detachUsers();

         if (devs == null) {
            return true;
         }
         if (devs.Count < 1) {
            return true;
         }

         lock (m_lock) {
            if (m_userGuids == null) {
               m_userGuids = devs;
               return true;
            }
            if (m_userGuids.Count < 1) {
               m_userGuids = devs;
               return true;
            }
            m_userGuids = add(m_userGuids, devs);
            bRet = true;
         }
         return bRet;
      }

      /// <summary>
      /// Swaps the dictionary out under the lock, so the caller gets sole ownership and later adds
      /// on this instance start a new dictionary.
      /// </summary>
      private Dictionary<string, MISMessageParam> detachUsers() {
         Dictionary<string, MISMessageParam> ret = null;

         lock (m_lock) {
            ret = m_userGuids;
            m_userGuids = null;
         }
         return ret;
      }

      #endregion

      /// <summary>
      /// Removes and returns the first entry, skipping any null values. Returns null when the queue
      /// is empty or holds only nulls, which ends handleUsers.
      /// </summary>
      private MISMessageParam getNextUser() {
         string os = null;
         MISMessageParam o = null;
         lock (m_lock) {
            if (m_userGuids == null) {
               return null;
            }
            
            if (m_userGuids.Count < 1) {
               return null;
            }
            
            do {
               if (m_userGuids.Count < 1) { break; }
               KeyValuePair<string, MISMessageParam> os_o = m_userGuids.ElementAt(0);
               o = os_o.Value;
               os = os_o.Key;
               try { m_userGuids.Remove(os); }
               catch { }
               if (o != null) {
                  break;
               }
               if (m_userGuids.Count <= 0) { break; }
            } while (true);
         }
         return o;
      }

      /// <summary>
      /// Checks the cancel signal both before and after the pause between users, so a stop request
      /// during the TimeoutGetNextUser wait is seen before the next lookup. If building the
      /// parameter fails, or the parameter is invalid, that user is skipped. The findADUser result
      /// is not used.
      /// </summary>
      private int handleUsers() {
         int ret = 0;

         MISMessageParam item = getNextUser();
         bool r = false;
         while (item != null) {
            if (m_signal.DoCancel() == true) {
               break;
            }
            Thread.Sleep(TimeoutGetNextUser);
            if (m_signal.DoCancel() == true) {
               break;
            }

            MISMessageParam next;
            try {
               ATGuid guid = item.Guid;
               next = getNextMessageParam(guid);
            }
            catch {
               next = null;
            }
            if (next != null && next.IsValid()) {
               r = findADUser(this, next);
            }

            item = getNextUser();
         }
         return ret;
      }
   }
}
