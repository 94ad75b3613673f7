/*
 * Maps user-related configuration and group data onto directory entries. Field attributes bind
 * each field to a directory attribute name, and the inherited Read, Insert and Modify calls load
 * and store those fields. USRGeneralSettings binds itself to the single settings entry under the
 * configuration root while it is being constructed, and inserts that entry when none exists.
 * USRGroup is filled by InitForCreate or one of the InitForUpdate overloads and is then stored
 * through DBInsertGroup or DBWriteGroup, with its GUID member set guarded by a dedicated lock.
 * USROwnSettings holds per-user photo and client data, and the resource container classes differ
 * only in their description and their two inheritance-on-insert flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Server;
using CALBEREL.Atlas.Server.ServiceContracts;
using CALBEREL.Atlas.Log;



namespace CALBEREL.Atlas.User
{
	/// <summary>
	/// Global user settings stored as one directory entry of this class under the configuration
	/// root; constructing an instance already reads or creates that entry.
	/// </summary>
	[ATDirectoryClass("calberelAtlasUsrSettings")]
	public class USRGeneralSettings : ATDirectoryClass
	{
        [ATDirectoryClassMember("calberelAtlasUsrSettings_CreateUserByFirstLogin")]
        bool m_createUserByFirstLogin;
        [ATDirectoryClassMember("calberelAtlasUsrSettings_DefaultValueLineAssignmentMode")]
        int m_defaultValueLineAssignmentMode = 1;
        [ATDirectoryClassMember("calberelAtlasUsrSettings_UserSecurityMode")]
        int m_userSecurityMode;
        [ATDirectoryClassMember("calberelAtlasUsrSettings_AskForXServerLoginInformation")]
        bool m_askUserForXServerLoginInformations;
        [ATDirectoryClassMember("calberelAtlasUsrSettings_AskForWinLoginInformation")]
        bool m_askUserForWinLoginInformations;
        [ATDirectoryClassMember("calberelAtlasUsrSettings_AnonymousAccess")]
        bool m_anonymousAccess;
        [ATDirectoryClassMember("calberelAtlasUsrSettings_SyncADProxyAddresses")]
        bool m_syncADProxyAddresses;
        [ATDirectoryClassMember("calberelAtlasUsrSettings_SyncADProxyAddressesSID")]
        string m_syncADProxyAddressesSID = String.Empty;
        [ATDirectoryClassMember("calberelAtlasUsrSettings_SyncADProxyAddressesDomainList")]
        StringCollection m_domains = new StringCollection();

        /// <summary>
        /// Constructing an instance performs directory I/O through Init, so there is no unbound
        /// instance to configure first.
        /// </summary>
        public USRGeneralSettings()
        {
            Init();
        }

        public bool CreateUserByFirstLogin
        {
            get { return m_createUserByFirstLogin; }
            set { m_createUserByFirstLogin = value; }
        }
        public int UserSecurityMode
        {
            get { return m_userSecurityMode; }
            set { m_userSecurityMode = value; }
        }

        public bool AskUserForXServerLoginInformations
        {
            get { return m_askUserForXServerLoginInformations; }
            set { m_askUserForXServerLoginInformations = value; }
        }
        public bool AskUserForWinLoginInformations
        {
            get { return m_askUserForWinLoginInformations; }
            set { m_askUserForWinLoginInformations = value; }
        }
        public int DefaultValueLineAssignmentMode
        {
            get { return m_defaultValueLineAssignmentMode; }
            set { m_defaultValueLineAssignmentMode = value; }
        }
        public bool AnonymousAccess
        {
            get { return m_anonymousAccess; }
            set { m_anonymousAccess = value; }
        }
        public bool SyncADProxyAddresses
        {
            get { return m_syncADProxyAddresses; }
            set { m_syncADProxyAddresses = value; }
        }
        public string SyncADProxyAddressesSID
        {
            get { return m_syncADProxyAddressesSID; }
            set { m_syncADProxyAddressesSID = value; }
        }
        public StringCollection SyncADProxyAddressesDomainList
        {
            get { return m_domains; }
            set { m_domains = value; }
        }

        /// <summary>
        /// Reloads the fields from the entry named by ObjectGuid, meant for use once the
        /// constructor has bound the instance to an entry.
        /// </summary>
        public void Read()
        {
            Read(ObjectGuid);
        }
        /// <summary>
        /// Searches the children of the configuration root for entries of the settings class,
        /// requesting only their objectGUID. When there are none, a new entry is inserted under the
        /// root; otherwise the first GUID in the result is read and any further matches are
        /// ignored.
        /// </summary>
        void Init()
        {
			ATGuid objectGuidToRead = ATDirectoryServices.ConfigurationRootGuid;

			string[] relevantObjectClasses = new string[]{ "calberelAtlasUsrSettings" };
			string[] attributesToRead = new string[]{ "objectGUID" };
			ATDirectoryObjectDictionary directoryList = ATDirectoryServices.GetChildObjects(objectGuidToRead, attributesToRead, relevantObjectClasses, true);

			if (directoryList.Count == 0)
			{
				ATGuid objectGuid = ATGuid.NewGuid();
				// The fresh GUID only builds the relative name, for example "cn=" followed by the
				// GUID text; it is not passed to Insert as the object's GUID.
				string rdnValue = "cn" + "=" + objectGuid.ToString(); 

				Insert(rdnValue, objectGuidToRead);
			}
			else
			{ 
				ATGuid objectGuid = directoryList.ObjectGuids[0];
				Read(objectGuid);
				return;
			}
		}
    }

    /// <summary>
    /// Directory group entry carrying name, type, flags and privilege bits, plus two member lists:
    /// DN strings in m_member and GUIDs in m_memberGuids.
    /// </summary>
    [ATDirectoryClass("group")]
    class USRGroup : ATDirectoryClassConfigWithRoleHolder, IGroupSerialInit
    {
        #region private members
        /// <summary>
        /// Has no directory attribute, so it is never stored; it supplies the relative name value
        /// that GetRDNValue returns when the group is inserted.
        /// </summary>
        string m_tempName;

        [ATDirectoryClassMember("description")]
        protected new string m_description = "";
        [ATDirectoryClassMember("calberelAtlas_group_name", 256)]
        string m_Name = String.Empty;
        [ATDirectoryClassMember("calberelAtlas_group_internalGroup")]
        bool m_bInternalGroup = false;
        [ATDirectoryClassMember("calberelAtlas_group_virtualGroup")]
        bool m_bVirtualGroup = false;
        [ATDirectoryClassMember("calberelAtlas_group_groupType", 256)]
        string m_groupType = ""; // XSGroupTypeTeam or somethings else
        [ATDirectoryClassMember("calberelAtlas_group_calberelAtlasAllowDelete")]
        bool m_bAllowDelete = true;
        [ATDirectoryClassMember("calberelAtlas_group_calberelAtlasPrivilege", 256)]
        ATPrivilegeBits m_privilegeBits = new ATPrivilegeBits();
        [ATDirectoryClassMember("member", PropertyType = "dn")]
        ATSearchListString m_member = new ATSearchListString();
        [ATDirectoryClassMember("calberelAtlas_group_memberGuids")]
        internal
            ATDbFieldHashSetGuid m_memberGuids = new ATDbFieldHashSetGuid();
        /// <summary>
        /// Separate lock for m_memberGuids, taken by the member methods and by the optimized write
        /// and insert paths while they swap the set out.
        /// </summary>
        private readonly object m_memberGuidsLock = new object();
        #endregion

        public override string Description
        {
            get { return m_description; }
            // A null description is stored as an empty string.
            set { m_description = value == null ? String.Empty : value; }
        }

        #region constructor & creation
        /// <summary>
        /// Used by DBReadGroup before Read fills the fields; both inheritance flags start off.
        /// </summary>
        internal USRGroup()
        {
            //m_Name is set from model object
            //m_tempName is also set from model object
            m_userInheritanceAllowedOnInsert = false;
            m_ownerRoleholderInheritanceAllowedOnInsert = false;
        }
        internal USRGroup(ATGuid aObjectGuid)
            : base(aObjectGuid)
        {
            m_userInheritanceAllowedOnInsert = false;
            m_ownerRoleholderInheritanceAllowedOnInsert = false;
        }
        /// <summary>
        /// Unlike the private constructor, this also sets Name, so a new well-known group has Name
        /// and TempName both equal to aObjectName.
        /// </summary>
        internal static USRGroup CreateInstanceWellknown(ATGuid a_objectGuid, string a_groupType, string aObjectName, string a_description, bool a_bVirtual, bool a_bAllowDelete)
        {
            // no other implicit default initialization where necessary else this ctor isn't in operation !

            USRGroup result = new USRGroup(a_objectGuid, a_groupType, aObjectName, a_description, a_bVirtual, a_bAllowDelete);
            result.Name = aObjectName;
            return result;
        }
        private USRGroup(ATGuid a_objectGuid, string a_groupType, string aObjectName, string a_description, bool a_bVirtual, bool a_bAllowDelete)
            : base(a_objectGuid)
        {
            // the only constructor that injects members w/o default initialization:
            // m_TempName must be initialized
            lock (this)
            {
                m_description = a_description;
                m_tempName = aObjectName; // not used, but actually meaningfull                
                m_bVirtualGroup = a_bVirtual;
                m_bAllowDelete = a_bAllowDelete;
                m_groupType = a_groupType;
                m_userInheritanceAllowedOnInsert = false;
                m_ownerRoleholderInheritanceAllowedOnInsert = false;
                // Only the team type enables user inheritance on insert; every other type leaves
                // both flags false. InitForUpdate and InitForCreate repeat the same rule.
                if (GroupType == "XSGroupTypeTeam")
                {
                    m_userInheritanceAllowedOnInsert = true;
                }
            }
        }
        #endregion

        #region MappingCache
        /// <summary>
        /// Copies ObjectName into TempName after the read so that GetRDNValue can work on the
        /// loaded group. When OptimizeGroupUsers is on and this is the well-known users group, the
        /// GUID member set is filled from the user map through Swap rather than kept as read.
        /// </summary>
        internal static USRGroup DBReadGroup(ATGuid a_guid, UMInternal a_cfg)
        {
            USRGroup grpCfg = new USRGroup();
            grpCfg.Read(a_guid);
            grpCfg.TempName = grpCfg.ObjectName;
            if (a_cfg.OptimizeGroupUsers && a_guid == ATServices.GroupXSUserGuid)
            {
                grpCfg.m_memberGuids.Swap(a_cfg.CollectUser.GetAllNormalUserGuidsFromMap());
            }
            return grpCfg;
        }

        /// <summary>
        /// When OptimizeGroupUsers is on and this is the well-known users group, both member lists
        /// are replaced by empty ones for the Modify call, so the entry is written without members.
        /// Restoring the lists in finally keeps the in-memory lists even if Modify throws. Holding
        /// m_memberGuidsLock stops AddMember or RemoveMember from changing the temporary empty set,
        /// whose changes would then be lost.
        /// </summary>
        internal void DBWriteGroup(UMInternal a_cfg)
        {
            if (a_cfg.OptimizeGroupUsers && this.ObjectGuid == ATServices.GroupXSUserGuid)
            {
                lock (m_memberGuidsLock)
                {
                    ATSearchListString memberKeep = m_member;
                    ATDbFieldHashSetGuid memberGuidsKeep = m_memberGuids;
                    m_member = new ATSearchListString();
                    m_memberGuids = new ATDbFieldHashSetGuid();
                    try
                    {
                        this.Modify(false);
                    }
                    finally
                    {
                        m_member = memberKeep;
                        m_memberGuids = memberGuidsKeep;
                    }
                }
            }
            else
            {
                this.Modify(false);
            }
        }

        /// <summary>
        /// Same empty-members pattern as DBWriteGroup, applied around Insert for the well-known
        /// users group when OptimizeGroupUsers is on.
        /// </summary>
        internal void DBInsertGroup(string a_rdnAttribute, string a_rdnValue, ATGuid a_parentGuid, UMInternal a_cfg)
        {
            if (a_cfg.OptimizeGroupUsers && this.ObjectGuid == ATServices.GroupXSUserGuid)
            {
                lock (m_memberGuidsLock)
                {
                    ATSearchListString memberKeep = m_member;
                    ATDbFieldHashSetGuid memberGuidsKeep = m_memberGuids;
                    m_member = new ATSearchListString();
                    m_memberGuids = new ATDbFieldHashSetGuid();
                    try
                    {
                        this.Insert(a_rdnAttribute, a_rdnValue, a_parentGuid);
                    }
                    finally
                    {
                        m_member = memberKeep;
                        m_memberGuids = memberGuidsKeep;
                    }
                }
            }
            else
            {
                this.Insert(a_rdnAttribute, a_rdnValue, a_parentGuid);
            }
        }
        #endregion

        #region init
        /// <summary>
        /// Copies description, type and name from the serial form; TempName, the flags and the
        /// member lists keep their values. The out flag reports whether the privilege bits differed
        /// and were replaced.
        /// </summary>
        internal void InitForUpdate(ATGroupSerial a_grpSerial, out bool a_bUpdateAuthMaps)
        {
            a_bUpdateAuthMaps = false;
            this.Description = a_grpSerial.Description;
            this.GroupType = a_grpSerial.Type;
            Name = a_grpSerial.Name;
            // Object.Equals treats two nulls as equal and one null as different; otherwise it uses
            // ATPrivilegeBits equality. Bits that are still equal are not reassigned.
            a_bUpdateAuthMaps = !Object.Equals(PrivilegeBits, a_grpSerial.PrivilegeBits);
            if (a_bUpdateAuthMaps)
            {
                PrivilegeBits = a_grpSerial.PrivilegeBits;
            }
            m_userInheritanceAllowedOnInsert = false;
            m_ownerRoleholderInheritanceAllowedOnInsert = false;
            if (GroupType == "XSGroupTypeTeam")
            {
                m_userInheritanceAllowedOnInsert = true;
            }
        }

        /// <summary>
        /// Copies all group data from another instance while holding that instance's lock. The
        /// PrivilegeBits getter on a_fromGroup takes the same lock again, which Monitor allows on
        /// the same thread.
        /// </summary>
        internal void InitForUpdate(USRGroup a_fromGroup, out bool a_bUpdateAuthMaps)
        {
            a_bUpdateAuthMaps = false;
            lock (a_fromGroup)
            {
                this.Description = a_fromGroup.Description;
                this.TempName = a_fromGroup.TempName;
                this.InternalGroup = a_fromGroup.InternalGroup;
                this.VirtualGroup = a_fromGroup.VirtualGroup;
                this.AllowDelete = a_fromGroup.AllowDelete;
                GroupType = a_fromGroup.GroupType;
                Name = a_fromGroup.Name;
                a_bUpdateAuthMaps = !Object.Equals(PrivilegeBits, a_fromGroup.PrivilegeBits);
                if (a_bUpdateAuthMaps)
                {
                    PrivilegeBits = a_fromGroup.PrivilegeBits;
                }
                // The DN list is cloned only when it differs, so an equal list keeps its current
                // object.
                if (!m_member.Equals(a_fromGroup.m_member))
                {
                    m_member = a_fromGroup.m_member.Clone();
                }

                m_memberGuids.Swap(a_fromGroup.m_memberGuids.Hashset);
                m_userInheritanceAllowedOnInsert = false;
                m_ownerRoleholderInheritanceAllowedOnInsert = false;
                if (GroupType == "XSGroupTypeTeam")
                {
                    m_userInheritanceAllowedOnInsert = true;
                }
            }
        }

        /// <summary>
        /// USRGroup.InitForCreate used for groups generated by MapServices
        /// </summary>
        /// <param name="a_grpSerial"></param>
        internal void InitForCreate(ATGroupSerial a_grpSerial)
		{
			this.Description = a_grpSerial.Description;
			this.TempName = a_grpSerial.ObjectName;
			this.GroupType = a_grpSerial.Type;
			this.Name = a_grpSerial.Name;
			// Groups created this way are never virtual and can always be deleted.
			this.VirtualGroup = false;
			this.AllowDelete = true;
			// With no incoming bits, Remove is called on the existing bits object instead of the
			// field being set to null.
			if (a_grpSerial.PrivilegeBits == null)
			{
				PrivilegeBits.Remove();
			}
			else
			{
				this.PrivilegeBits = a_grpSerial.PrivilegeBits;
			}
            m_userInheritanceAllowedOnInsert = false;
            m_ownerRoleholderInheritanceAllowedOnInsert = false;
            if (GroupType == "XSGroupTypeTeam")
            {
                m_userInheritanceAllowedOnInsert = true;
            }
        }
        #endregion

        #region properties
        internal bool VirtualGroup
        {
            get { return m_bVirtualGroup; }
            set { m_bVirtualGroup = value; }
        }
        internal bool InternalGroup
        {
            get { return m_bInternalGroup; }
            set { m_bInternalGroup = value; }
        }
        internal string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        internal string GroupType
        {
            get { return m_groupType; }
            set { m_groupType = value; }
        }
        internal bool AllowDelete
        {
            get { return m_bAllowDelete; }
            set { m_bAllowDelete = value; }
        }
        /// <summary>
        /// Takes the same instance lock that the private constructor uses, and returns the stored
        /// object itself; iif_PrivilegeBits returns a copy instead.
        /// </summary>
        internal ATPrivilegeBits PrivilegeBits
        {
            get
            {
                lock (this)
                {
                    return m_privilegeBits;
                }
            }
            set
            {
                lock (this)
                {
                    m_privilegeBits = value;
                }
            }
        }
        #endregion

        #region RDN and temp name handling
        // these methods and property are used to get the rdn of one of the group objects created during boot process
        internal static string GetRDNAttribute(USRGroup a_group)
        {
            // The argument is ignored; the relative name attribute is always cn.
            return "cn";
        }

        /// <summary>
        /// A null group or a null TempName throws ArgumentNullException, an empty TempName throws
        /// ArgumentException, and any other value is returned unchanged, for example "Team A".
        /// </summary>
        internal static string GetRDNValue(USRGroup a_group)
        {
            if (a_group == null || a_group.TempName == null)
            {
                throw new ArgumentNullException();
            }

            if (a_group.TempName.Length == 0)
            {
                throw new ArgumentException();
            }

            return a_group.TempName;
        }
        #endregion

        #region Interface IGroupSerialInit (iif_ prefix)
        /// <summary>
        /// Returns a clone, or a new empty object when the field is null, so interface callers
        /// cannot change this group's bits.
        /// </summary>
        public ATPrivilegeBits iif_PrivilegeBits
        {
            get
            {
                lock (this)
                {
                    if (m_privilegeBits == null)
                    {
                        return new ATPrivilegeBits();
                    }
                    return m_privilegeBits.Clone();
                }
            }
        }
        public bool iif_AllowDelete
        {
            get { return m_bAllowDelete; }
        }
        public string iif_GroupType
        {
            get { return m_groupType; }
        }
        public string iif_Name
        {
            get { return m_Name; }
        }
        public bool iif_InternalGroup
        {
            get { return m_bInternalGroup; }
        }
        /// <summary>
        /// Returns an empty string both when no DN is set and when reading DN throws. iif_DN below
        /// passes such exceptions on to the caller.
        /// </summary>
        public string iif_ReadableDN
        {
            get
            {
                if (IsNullOrEmptyDN())
                {
                    return String.Empty;
                }
                try
                {
                    return DN;
                }
                catch
                {
                    return String.Empty;
                }
            }
        }
        // clone not needed because of immutable type
        public string iif_DN
        {
            get
            {
                if (IsNullOrEmptyDN())
                {
                    return String.Empty;
                }
                return DN;
            }
        }
        #endregion

        #region temp and db member handling
        /// <summary>
        /// The setter rejects null but accepts an empty string, which GetRDNValue later rejects.
        /// </summary>
        internal string TempName
        {
            get
            {
                return m_tempName; // no Clone necessary: Immutable type.
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                m_tempName = value;
            }
        }
        #endregion

        #region IATDirectoryConfigObject Members
        /// <summary>
        /// A group is its own role parent.
        /// </summary>
        public override ATGuid GetRoleParentGuid()
        {
            return this.ObjectGuid;
        }
        #endregion

        /// <summary>
        /// Returns false when the GUID is already present, true when it was added.
        /// </summary>
        internal bool AddMember(ATGuid a_guid)
        {
            lock (m_memberGuidsLock)
            {
                if (m_memberGuids.Hashset.Contains(a_guid))
                {
                    return false;
                }
                m_memberGuids.Hashset.Add(a_guid);
                return true;
            }
        }
        internal void RemoveMember(ATGuid a_guid)
        {
            lock (m_memberGuidsLock)
            {
                m_memberGuids.Hashset.Remove(a_guid);
            }
        }
        /// <summary>
        /// Returns a copy made under the lock, so callers can iterate it while other threads change
        /// the members.
        /// </summary>
        internal HashSet<ATGuid> GetMembers()
        {
            lock (m_memberGuidsLock)
            {
				return new HashSet<ATGuid>(m_memberGuids.Hashset);
            }
        }
        internal bool ContainsMember(ATGuid a_guid)
        {
            lock (m_memberGuidsLock)
            {
                return m_memberGuids.Hashset.Contains(a_guid);
            }
        }
        internal void RemoveAllDnMembers()
        {
            lock (m_member)
            {
                m_member = new ATSearchListString();
            }
        }
        /// <summary>
        /// Hands out KeysDeepCopy rather than the list itself.
        /// </summary>
        internal string[] GetDnMembers()
        {
            lock (m_member)
            {
                return m_member.KeysDeepCopy;
            }
        }
    }

    /// <summary>
    /// Per-user settings mapped to the t_userOwnSettings table.
    /// </summary>
    [ATDirectoryClass("calberelAtlasUsrOwnSettings", TableName = "t_userOwnSettings")]
    public class USROwnSettings : ATDirectoryClass
    {
        #region private members

        [ATDirectoryClassMember("calberelAtlasUsrOwnSettings_Photo")]
        ATDbFieldByteArray /*byte[]*/ m_Photo = new ATDbFieldByteArray();
        [ATDirectoryClassMember("calberelAtlasUsrOwnSettings_ClientData")]
        ATDbFieldStringDictionary m_ClientData = new ATDbFieldStringDictionary();

        #endregion
        #region constructor & creation
        internal USROwnSettings()
        {
        }

        internal USROwnSettings(ATGuid aObjectGuid)
            : base(aObjectGuid)
        {
        }
        #endregion

        /// <summary>
        /// Exposes the protected ParentObjectGuid setter inside the assembly.
        /// </summary>
        internal void SetParentObjectGuid(ATGuid aParentObjectGuid)
        {
            this.ParentObjectGuid = aParentObjectGuid;  //Is proteced, can't be reached form outside - that's right
        }

        #region properties
        /// <summary>
        /// Reads and writes the byte array held inside the m_Photo wrapper field.
        /// </summary>
        internal byte[] Photo
        {
            get { return m_Photo.Field; }
            set { m_Photo.Field = value; }
        }
        internal ATDbFieldStringDictionary ClientData
        {
            get { return m_ClientData; }
            set { m_ClientData = value; }
        }
        #endregion

        #region directory methods
        /// <summary>
        /// Creates an empty instance and fills it from the entry with the given GUID.
        /// </summary>
        internal static USROwnSettings CreateInstanceFromDirectory(ATGuid aGuid)
        {
            USROwnSettings userOwnSettingsObject = new USROwnSettings();
            userOwnSettingsObject.Read(aGuid);
            return userOwnSettingsObject;
        }
        #endregion
    }

    /// <summary>
    /// Private containers pass owner role holders on insert but not users.
    /// </summary>
    public class USRPrivateResourceContainer : USRResourceContainer
    {
        public USRPrivateResourceContainer()
        {
            Description = ResX.Ids_DescrPrivResContainer;
            m_userInheritanceAllowedOnInsert = false;
            m_ownerRoleholderInheritanceAllowedOnInsert = true;
        }
    }
    /// <summary>
    /// Public containers pass both users and owner role holders on insert.
    /// </summary>
    public class USRPublicResourceContainer : USRResourceContainer
    {
        public USRPublicResourceContainer()
        {
            Description = ResX.Ids_DescrPublicResContainer;
            m_userInheritanceAllowedOnInsert = true;
            m_ownerRoleholderInheritanceAllowedOnInsert = true;
        }
    }
    /// <summary>
    /// Same inheritance flags as the public container, but with an empty description.
    /// </summary>
    public class CfgGroupResourceContainer : USRResourceContainer
    {
        public CfgGroupResourceContainer()
        {
            Description = String.Empty;
            m_userInheritanceAllowedOnInsert = true;
            m_ownerRoleholderInheritanceAllowedOnInsert = true;
        }
    }
    /// <summary>
    /// Common directory mapping, stored in t_container, for every container type in this file.
    /// </summary>
    [ATDirectoryClassAttribute("calberelAtlas_UsrResourceContainer", TableName = "t_container")]
    public abstract class USRResourceContainer : ATDirectoryClassConfigWithRoleHolder
    {
        #region IATDirectoryConfigObject Members
        /// <summary>
        /// A container is its own role parent.
        /// </summary>
        public override ATGuid GetRoleParentGuid()
        {
            return this.ObjectGuid;
        }
        #endregion
    }
}
