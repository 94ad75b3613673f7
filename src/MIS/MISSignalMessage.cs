/*
 * Holds a shared stop signal that message loops poll. Any value other than None means cancel.
 * Reset clears the signal unless it is Close, which stays set.
 */
namespace CALBEREL.Atlas.User.MIS {
   public class MISSignalMessage {

      #region properties
      private MISSignal m_signal;
      public MISSignal Signal {
         get { return m_signal; }
         set { m_signal = value; }
      }
      #endregion
      public bool DoCancel() {
         if (m_signal != MISSignal.None) {
            return true;
         }
         return false;

      }
      public MISSignal Reset() {
         if (MISSignal.Close == m_signal) {
            return m_signal;
         }
         m_signal = MISSignal.None;
         return m_signal;
      }
   }
}
