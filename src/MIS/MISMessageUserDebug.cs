/*
 * Runs the user-update flow over every user enumerated from AD while only recording the changes it
 * would make. Execute fetches the list through getAllUsersDebug, and handleUsersDebug looks up
 * each user with findADUser. HandleSearchResults routes the results to the dry-run handler in the
 * base class. When a TextWriter is assigned, the recorded output for each handled search result is
 * written to it and flushed. With no writer the output is discarded.
 */
using System.Collections;
using System.Text;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Threading;

namespace CALBEREL.Atlas.User.MIS {
   /// <summary>
   /// This message is used for testing
   /// </summary>
   public class MISMessageUserDebug : MISMessageDebugBase, IMISMessage, IMISSearchResultCollectionHandler {
      public MISMessageUserDebug() {
      }

      #region property
      private MISMessagePriority m_priority;
      /// <summary>
      /// Unlike MISMessageUser, this holds the IMISEntry objects returned by the enumeration rather
      /// than a GUID dictionary. It is replaced on each Execute.
      /// </summary>
      private ArrayList m_userGuids;
      private MISSignalMessage m_signal;
      private TextWriter m_writer;
      public TextWriter Writer {
         get { return m_writer; }
         set { m_writer = value; }
      }
      #endregion

      #region IMISMessage Members

      public MISMessageType MessageType {
         get { return MISMessageType.Debug; }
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
      /// Returns ErrorInvalidArg when there is no signal and 0 when no users were found. Otherwise
      /// it returns the result of handleUsersDebug, which is always 0.
      /// </summary>
      public int Execute(MISSignalMessage a_signal) {
         m_signal = a_signal;
         if (m_signal == null) {
            return ErrorInvalidArg;
         }
         int ret = 0;

         m_userGuids = getAllUsersDebug();
         if (m_userGuids == null) {
            return 0;
         }

         ret = handleUsersDebug();

         return ret;
      }

      public void Cleanup() {

      }
      #endregion

      #region IMISSearchResultCollectionHandler Member
      /// <summary>
      /// The marker line is flushed before any directory work starts. The status from the debug
      /// handler is returned unchanged.
      /// </summary>
      public int HandleSearchResults(ADNamingContext a_nc, SearchResultCollection a_searchResults,
         object a_attr) {
         int ret = 0;
         StringBuilder sbOut = new StringBuilder();
         
         if (m_writer != null) {
            string dbg = "In MISMessageUserDebug.HandleSearchResults()";
            m_writer.WriteLine(dbg);
            m_writer.Flush();
         }

         ret = handleSearchResultsDebugImplEx(a_nc, a_searchResults, a_attr, sbOut);

         if (m_writer != null) {
            m_writer.WriteLine(sbOut.ToString());
            m_writer.Flush();
         }
      
         return ret;
      }
      #endregion

      /// <summary>
      /// Uses the same pacing and cancellation checks as the non-debug loop. An item that is not an
      /// IMISEntry makes the cast throw, and that item is skipped.
      /// </summary>
      private int handleUsersDebug() {
         int ret = 0;
         
         foreach (object ob_entry in m_userGuids) {

            if (m_signal.DoCancel() == true) {
               break;
            }
            Thread.Sleep(TimeoutGetNextUser);
            if (m_signal.DoCancel() == true) {
               break;
            }

            IMISEntry entry;
            MISMessageParam next;
            try {
               entry = (IMISEntry)ob_entry;
               next = getNextMessageParam(entry);
            }
            catch {
               next = null;
            }
            if (next != null && next.IsValid()) {
               bool r = findADUser(this, next);
            }
         }
         return ret;
      }
   }
}
