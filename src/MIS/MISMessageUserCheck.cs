/*
 * Walks every user GUID known to the user manager and, for each one, runs the shared AD lookup and
 * proxyAddresses update from MISMessageBase, passing itself as the search-result handler. Execute
 * stores the cancel signal, and handleUsers checks it before and after the pause between users, so
 * a cancel stops the walk within one pause.
 */
using System;
using System.Collections;
using System.DirectoryServices;
using System.Threading;

namespace CALBEREL.Atlas.User.MIS
{
  public class MISMessageUserCheck : MISMessageBase , IMISMessage, IMISSearchResultCollectionHandler
  {

    private MISMessagePriority m_priority;
    private ArrayList m_userGuids;
    private MISSignalMessage m_signal;

    public MISMessageType MessageType
    {
      get { return MISMessageType.UserCheck; }
    }

    public MISMessagePriority Priority
    {
      get { return m_priority; }
      set { m_priority = value; }
    }

    /// <summary>
    /// Reflects the list loaded by the last Execute; it is 0 before the first run or when no users
    /// were returned.
    /// </summary>
    public int Count
    {
      get {
        if (null == m_userGuids) {
          return 0;
        }
        return (m_userGuids.Count);
      }  
    }

    public int Execute(MISSignalMessage a_signal)
    {
      m_signal = a_signal ;

      if (null == m_signal) {
        return ErrorInvalidArg;
      }

      int result = ErrorNone;

      m_userGuids = getAllUsers();

      if (null == m_userGuids) {
        return ErrorNone;
      }

      result = handleUsers();

      return (result);
    }

    public void Cleanup()
    {
    }

    public int HandleSearchResults( ADNamingContext    a_nc
                                  , SearchResultCollection  a_searchResults
                                  , Object  a_attr)
    {
      return handleSearchResultsImplEx(a_nc, a_searchResults, a_attr);
    }

    private int handleUsers() {

      int result = ErrorNone;

      // Returns ErrorNone in every case; per-user problems show up only in the base class logs.
      foreach (Object o in m_userGuids) {

        if (m_signal.DoCancel()) {
          break;
        }

        // some theads don't allow us to wait -- so we place the wait here
        Thread.Sleep(TimeoutGetNextUser);

        if (m_signal.DoCancel()) {
          break;
        }

        ATGuid guid ;
        MISMessageParam mmp ;

        try {
          guid = (ATGuid)o;
          mmp = getNextMessageParam(guid);
        } 
        catch 
        {
          mmp = null; 
        }

        if (null != mmp) {

          if (!mmp.IsValid()) {
            string msg = string.Format("Unable to update user: {0}", mmp.ToString());
            logd("MISMessageUserCheck.handleUsers", msg);
            continue;
          } 
          bool bOk = findADUser(this, mmp);
        } 
      }

      return result;
    }
  }
}
