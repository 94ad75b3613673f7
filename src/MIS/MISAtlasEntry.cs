/*
 * Holds an Atlas user or group entry behind the IMISEntry interface. The constructors record a
 * key, a name that also serves as the display name, and whether the entry is a user or a group.
 * Setters let callers fill in AD-style fields such as DN and last name. Mail and ProxyAddresses
 * are read-only and nothing in this class assigns them. Print writes a readable summary into a
 * StringBuilder and shows "null" for missing values.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.DirectoryServices.AccountManagement;


namespace CALBEREL.Atlas.User.MIS {
   [Serializable]
   public class MISAtlasEntry : IMISEntry {
      public MISAtlasEntry() { }
      /// <summary>
      /// The name is used for both Name and DisplayName, and a_isUser picks AtlasUser or
      /// AtlasGroup.
      /// </summary>
      public MISAtlasEntry(string a_atlasGuid, string a_name, bool a_isUser) {
         m_guid = a_atlasGuid;
         m_name = a_name;
         m_displayName = a_name;
         if (a_isUser == true) {
            m_aceType = MISACEType.AtlasUser;
         }
         else {
            m_aceType = MISACEType.AtlasGroup;
         }
      }
      /// <summary>
      /// Defaults to a user entry.
      /// </summary>
      public MISAtlasEntry(string a_atlasGuid, string a_name) : this(a_atlasGuid, a_name, true) { 
      }
      #region properties
      private MISACEType m_aceType;
      private string m_displayName;
      private string m_name;
      private string m_dn;
      /// <summary>
      /// Backs both Key and Guid, so setting Key also changes what Guid returns.
      /// </summary>
      private string m_guid;
      private string m_mail;
      private ArrayList m_proxyAddresses;
      private MISEntrySearch m_search;
      private string m_lastName;
      #endregion

      #region IMISEntry member
      public MISEntryType EntryType {
         get { return MISEntryType.Atlas; }
      }
      public string DisplayName {
         get {
            return m_displayName;
         }
         set { m_displayName = value; }
      }
      public string Name {
         get { return m_name; }
         set { m_name = value; }
      }
      public string Key {
         get { return m_guid; }
         set { m_guid = value; }
      }
      public MISACEType ACEType {
         get {
            return m_aceType;
         }
         set {
            // Only the two Atlas ACE types are accepted. Any other value is ignored without notice
            // and the previous type stays.
            if (MISACEType.AtlasGroup == value || MISACEType.AtlasUser == value) {
               m_aceType = value;
            }
         }
      }

      /// <summary>
      /// Returns true without consulting m_aceType.
      /// </summary>
      public bool IsUser() {
         return true;
      }
      public MISEntrySearch Search {
         get { return m_search; }
         set { m_search = value; }
      }
      #endregion

      #region support AD - user
      public string DN {
         get { return m_dn; }
         set { m_dn = value; }
      }

      public string LastName {
         get { return m_lastName; }
         set { m_lastName = value; }
      }
      public string Guid { get { return m_guid; } }
      public string Mail {
         get {
            return m_mail;
         }
      }
      public ArrayList ProxyAddresses {
         get {
            return m_proxyAddresses;
         }
      }
      #endregion

      /// <summary>
      /// A null builder makes this a no-op. Proxy addresses are printed one per line and non-string
      /// items are skipped. A null or empty list prints "null".
      /// </summary>
      public void Print(System.Text.StringBuilder sb) {
         if (sb == null) {
            return;
         }

         sb.AppendLine();
         sb.Append("Name: ");
         sb.AppendLine(print(m_name));
         sb.Append("Email: ");
         sb.AppendLine(print(m_mail));

         sb.Append("ProxyAddresses: ");

         if (m_proxyAddresses == null || m_proxyAddresses.Count < 1) {
            sb.AppendLine("null");
         }
         else {
            string val;
            foreach (object ob in m_proxyAddresses) {
               val = ob as string;
               if (val == null) { continue; }
               sb.AppendLine(print(val));
            }
         }
         sb.AppendLine();
      }

      /// <summary>
      /// Maps null to the literal text "null" so a missing field still shows a value in the
      /// summary.
      /// </summary>
      string print(string a_member) {
         if (a_member == null) {
            return "null";
         }
         return a_member;
      }
   }
}
