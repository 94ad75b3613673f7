/*
 * Holds one directory user whose attribute-tagged fields map onto directory attributes, with the
 * class bound to the t_person table and declaring a set of rights. An instance is either read from
 * the directory through CreateInstanceFromDirectory or built empty through CreateInstanceNew, and
 * InitForCreate or one of the InitForUpdate overloads then fills it from a serialized user or from
 * another USRUser. The full account name, XMPP address and XMPP account are derived from the
 * stored account name, computed on first read and cached under one lock, and each AccountNameDb
 * assignment clears that cache. Interlock state and failed-login counters share a second lock
 * object, while privilege bits and system ids are guarded by locking the instance itself. The
 * public iif_ getters give read views, returning clones for the list and privilege types, and
 * further members validate account names, compare the user with a stored contact record and write
 * change-log entries.
 */
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.Visualization;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.Globalization;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using ATServices = CALBEREL.Atlas.ATServices;
using ATSearchListString = CALBEREL.Atlas.ATSearchListString;
using ATGuidUtils = CALBEREL.Atlas.ATGuidUtils;
using ATUri = CALBEREL.Atlas.ATUri;
using ATPrivilegeBits = CALBEREL.Atlas.Security.ATPrivilegeBits;
using DateTimeUtils = CALBEREL.Atlas.DateTimeUtils;
using ATCryptographyServices = CALBEREL.Atlas.Cryptography.ATCryptographyServices;
using ATUserPasswordComplexityHelper = CALBEREL.Atlas.User.ATUserPasswordComplexityHelper;

namespace CALBEREL.Atlas.User
{
	// Each ATRight attribute declares a right by name with a display-name resource id, and all of
	// them leave the description empty.
	[ATRight("Appointment.RoleAssistant", DisplNameIds = "AtlasSrv:ids_rightRoleAssistant", DescriptionStr = "")]
	[ATRight("Appointment.RoleBlockedPerson", DisplNameIds = "AtlasSrv:ids_rightRoleBlockedPerson", DescriptionStr = "")]
	[ATRight("Appointment.RoleCoworker", DisplNameIds = "AtlasSrv:ids_rightRoleCoworker", DescriptionStr = "")]
	[ATRight("Appointment.RoleExternalPerson", DisplNameIds = "AtlasSrv:ids_rightRoleExternalPerson", DescriptionStr = "")]
	[ATRight("Appointment.RoleFriend", DisplNameIds = "AtlasSrv:ids_rightRoleFriend", DescriptionStr = "")]
	[ATRight("Appointment.RoleTeamMember", DisplNameIds = "AtlasSrv:ids_rightRoleTeamMember", DescriptionStr = "")]
	[ATRight("Appointment.RoleUnknownPerson", DisplNameIds = "AtlasSrv:ids_rightRoleUnknownPerson", DescriptionStr = "")]
	[ATRight("Appointment.ShowUserPicture", DisplNameIds = "AtlasSrv:ids_rightRoleShowUserPicture", DescriptionStr = "")]
	[ATRight("Appointment.ShowUserLocation", DisplNameIds = "AtlasSrv:ids_rightShowUserLocation", DescriptionStr = "")]
	[ATRight("VirtualLine.MonitorNumbersAfterTeamPickup", DisplNameIds = "AtlasSrv:ids_rightMonitorNumbersAfterTeamPickup", DescriptionStr = "")]
	[ATRight("VirtualLine.Monitor", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorName", DescriptionStr = "")]
	[ATRight("Appointment.RoleAssistantPlus", DisplNameIds = "AtlasSrv:ids_rightRoleAssistantPlus", DescriptionStr = "")]
	[ATRight("Appointment.RoleObserver", DisplNameIds = "AtlasSrv:ids_rightRoleObserver", DescriptionStr = "")]
	[ATRight("Appointment.RoleObservedUser", DisplNameIds = "AtlasSrv:ids_rightRoleObservedUser", DescriptionStr = "")]
	[ATRight("Federation.Allow.Chat", DisplNameIds = "AtlasSrv:ids_rightFederationAllowChat", DescriptionStr = "")]
	[ATRight("Federation.Allow.ScreenSharing", DisplNameIds = "AtlasSrv:ids_rightFederationAllowScreenSharing", DescriptionStr = "")]
	[ATDirectoryClass(new string[] { "person", "organisationalPerson", "user" }, TableName = "t_person")]
	class USRUser : ATDirectoryClassConfigWithRoleHolder, IUserSerialInit
	{
		#region ***** clear db fields *****
#pragma warning disable 169
        // Bit field of relationship roles; InitForUpdate only sets or clears the PublicUser bit in
        // it and leaves every other bit as it was.
        [ATDirectoryClassMember("calberelAtlas_user_relationshipRole")]
        private int m_relationshipRole;
		// Admin and internal users are handled apart throughout: FormatFullAccount gives them the
		// bare account name with no domain, FormatXmpp gives them an empty XMPP address and
		// account, and InitKey gives them no user key.
		[ATDirectoryClassMember("calberelAtlas_user_isAdmin")]
		private bool m_isAdmin;
		[ATDirectoryClassMember("calberelAtlas_user_adminRole")]
		private int m_adminRole;
		[ATDirectoryClassMember("calberelAtlas_user_internalUser")]
		private bool m_internalUser;
		// Stored as an int and cast to ATUserSecurityMode by SecurityMode and iif_SecurityMode.
		[ATDirectoryClassMember("calberelAtlas_user_securityMode")]
		private int m_securityMode;
		// Null until the Password getter decrypts m_passwordEncrypted or the Password setter
		// stores the plain value it was given.
		private string m_password; // Memory for decrypted value
		// Recomputed from the plain text each time Password is assigned, so it tracks the current
		// password.
		[ATDirectoryClassMember("calberelAtlas_user_passwordComplexity")]
		private int m_passwordComplexity;
		// Read and written together with m_interlockDescr under m_muxInterlock; while it is true,
		// Auth_CheckUserLockedPermanent throws.
		[ATDirectoryClassMember("calberelAtlas_user_interlock")]
		private bool m_interlock;
		// Unlike the fields around it, this carries no ATDirectoryClassMember attribute; it is set
		// from the serialized user in InitForCreate or InitForUpdate, or through IsWebUser.
		private bool m_isWebUser;
		// Set while loading when the parent is the call-center default group or ProviderInfo
		// starts with "cc", or copied from the serialized user.
		private bool m_isCallCenterUser;
		// Cached result of FormatFullAccount; null means not yet built, and the AccountName getter
		// fills it on the next read under m_accountNameDbLock.
		string m_accountNameFull;
		// A null value marks the cache as stale, and the XmppAddress getter rebuilds it on the
		// next read.
		string m_xmppAddress; // not db - is calculated when the object is loaded, depends on autodetection of UMMain.Instance.UserXmppFormat
		// Cleared together with the other two caches by the AccountNameDb setter, and rebuilt
		// eagerly by XmppDomainChanged.
		string m_xmppAccount; // not db - is calculated when the object is loaded, depends on autodetection of UMMain.Instance.UserXmppFormat
		// Counts failed logins since the last Auth_Reset; when UMMain.LoginAttempts is positive
		// and the count reaches it, the user is locked temporarily.
		int m_authLoginAttemptCount;
		// Temporary lock flag, paired with m_authUserLockedDateTime; cleared by Auth_Reset, which
		// Auth_CheckUserLockedTemporary calls once the timeout has passed.
		bool m_authUserLocked;
		public bool IsWebUser { get => m_isWebUser; set => m_isWebUser = value; }
		// Read-only from outside; only the loader and the Init methods write the backing field.
		public bool IsCallCenterUser { get => m_isCallCenterUser; }
        // Backed by m_dtToDelete, which starts at DateTime.MinValue.
        public DateTime DtToDelete { get => m_dtToDelete; set => m_dtToDelete = value; }

        #endregion

        #region ***** Blocking user deletion from a conference *****
        // Plain get and set with no lock; the backing field starts as the empty guid.
        public ATGuid ConferenceGuid { get => m_conferenceGuid; set => m_conferenceGuid = value; }
        #endregion

        #region ***** Block login for user for specific organisator *****
        // Plain get and set with no lock; the backing field starts as the empty guid.
        public ATGuid OrganisatorGuid { get => m_organisatorGuid; set => m_organisatorGuid = value; }
        #endregion

        // Feeds GetRDNValue; the TemporaryObjectName setter rejects null, so this field never
        // becomes null after construction.
        string m_temporaryObjectName = "";                     // not db - will be given from ATUser, set after create/read/serial

		// keep db sequence!
		// setter: SetRelationshipRoleHolder
		[ATDirectoryClassMember("calberelAtlas_user_roleHolderBlockedPerson")]
		private ATGuid m_rhBlockedPerson = ATGuid.EmptyGuid();

		// Like the other role-holder guids here, this starts empty and is read and written only
		// through the switches in GetRelationshipRoleHolder and SetRelationshipRoleHolder.
		[ATDirectoryClassMember("calberelAtlas_user_roleHolderUnknownPerson")]
		private ATGuid m_rhUnknownPerson = ATGuid.EmptyGuid();

		[ATDirectoryClassMember("calberelAtlas_user_roleHolderExternalPerson")]
		private ATGuid m_rhExternalPerson = ATGuid.EmptyGuid();

		[ATDirectoryClassMember("calberelAtlas_user_roleHolderCoworker")]
		private ATGuid m_rhCoworker = ATGuid.EmptyGuid();

		[ATDirectoryClassMember("calberelAtlas_user_roleHolderTeamMember")]
		private ATGuid m_rhTeamMember = ATGuid.EmptyGuid();

		[ATDirectoryClassMember("calberelAtlas_user_roleHolderAssistant")]
		private ATGuid m_rhAssistant = ATGuid.EmptyGuid();

		[ATDirectoryClassMember("calberelAtlas_user_roleHolderFriend")]
		private ATGuid m_rhFriend = ATGuid.EmptyGuid();

		// Exposed only through the LicenseTimestamp property, which does no checking.
		[ATDirectoryClassMember("calberelAtlas_user_licenseTimestamp", 256)]
		private string m_licenseTimestamp = string.Empty;

		// Defaults to true; InitForCreate overwrites it from the serialized user.
		[ATDirectoryClassMember("calberelAtlas_user_allowDelete")]
		private bool m_allowDelete = true;

		// The default has both the Standard and System flags set, so GetListSystemIds(false)
		// includes the Windows SID but leaves out the other system ids until SystemAccessTokens is
		// also set.
		[ATDirectoryClassMember("calberelAtlas_user_loginMode")]
		private int m_loginMode = (int)(ATUserAuthenticationMode.Standard | ATUserAuthenticationMode.System);
		// Stored account name; write it only through AccountNameDb, so that the derived caches are
		// cleared under the same lock.
		[ATDirectoryClassMember("calberelAtlas_user_accountName", 256)]
		private string m_accountNameDb = "";

		// Guards m_accountNameDb and the three derived caches, so a reader never gets a cached
		// value built from an older account name.
		readonly object m_accountNameDbLock = new object();
		// Holds the output of ATCryptographyServices.Encrypt2String; the Password getter decrypts
		// it on demand.
		[ATDirectoryClassMember("calberelAtlas_user_password", 256)]
		private string m_passwordEncrypted = "";
		
		// Changed only together with m_interlock through SetInterlock.
		[ATDirectoryClassMember("calberelAtlas_user_interlockDescription", -1)]
		private string m_interlockDescr = "";

		// Kept as a string; the LastLoginDate setter rejects null.
		[ATDirectoryClassMember("calberelAtlas_user_lastLoginDate", 256)]
		private string m_lastLoginDate = "";
		
		// Accessed under lock(this); the PrivilegeBits getter returns this same object, while
		// iif_PrivilegeBits hands out a clone.
		[ATDirectoryClassMember("calberelAtlas_user_privilege", 256)]
		private ATPrivilegeBits m_privilegeBits = new ATPrivilegeBits();
		
		// First entry of GetListSystemIds when it is non-empty and selected.
		[ATDirectoryClassMember("objectSid", 256)]
		private string m_windowsSid = "";

		// The ListOtherSystemIds setter turns null into a new empty list, so a value assigned
		// through it is never null.
		[ATDirectoryClassMember("calberelAtlas_user_systemIds")]
		private ATSearchListString m_listSystemIds = new ATSearchListString();

		[ATDirectoryClassMember("physicalDeliveryOfficeName", 256)]
		private string m_roomNumber = "";

		// The FirstName setter maps null to empty, and the create and update paths trim the value
		// from the serialized user.
		[ATDirectoryClassMember("givenName", 256, Index = true)]
		private string m_firstName = "";

		[ATDirectoryClassMember("sn", 256, Index = true)]
		private string m_lastName = "";

		// The Language setter turns null or whitespace into an empty string.
		[ATDirectoryClassMember("calberelAtlas_user_language", 256)]
		private string m_language = string.Empty;

		// Delete reads and removes the container with this guid before deleting the user.
		[ATDirectoryClassMember("calberelAtlas_user_privateContainerGuid")]
		private ATGuid m_privateContainer = ATGuid.EmptyGuid();

		[ATDirectoryClassMember("calberelAtlas_user_publicContainerGuid")]
		private ATGuid m_publicContainer = ATGuid.EmptyGuid();

		[ATDirectoryClassMember("calberelAtlas_user_ownSettingsGuid")]
		private ATGuid m_ownSettings = ATGuid.EmptyGuid();

		[ATDirectoryClassMember("telephoneNumber", 256)]
		private string m_telephoneNumber = "";

		[ATDirectoryClassMember("mobile", 256)]
		private string m_mobileTelephoneNumber = "";

		[ATDirectoryClassMember("homeOffice", 256)]
		private string m_homeOfficeNumber = "";

		[ATDirectoryClassMember("homePhone", 256)]
		private string m_homePhoneNumber = "";

		[ATDirectoryClassMember("facsimileTelephoneNumber", 256)]
		private string m_faxNumber = "";

		[ATDirectoryClassMember("title", 256)]
		private string m_title = "";                    // function

		[ATDirectoryClassMember("calberelAtlas_user_salutation", 256)]
		private string m_salutation = "";               // Anrede

		[ATDirectoryClassMember("calberelAtlas_user_position", 256)]
		private string m_position = "";                 // Berufsbezeichnung

		// Written through Email, which validates the address.
		[ATDirectoryClassMember("mail", 256)]
		private string m_eMail = "";

		[ATDirectoryClassMember("department", 256)]
		private string m_department = "";

		[ATDirectoryClassMember("company", 256)]
		private string m_company = "";

		[ATDirectoryClassMember("streetAddress", 256)]
		private string m_street = "";

		[ATDirectoryClassMember("postalCode", 256)]
		private string m_postalCode = "";

		[ATDirectoryClassMember("l", 256)]
		private string m_city = "";

		[ATDirectoryClassMember("co", 256)]
		private string m_country = "";

		[ATDirectoryClassMember("calberelAtlas_user_userDefined1", -1)]
		private string m_userDefined1 = "";

		[ATDirectoryClassMember("calberelAtlas_user_userDefined2", -1)]
		private string m_userDefined2 = "";

		[ATDirectoryClassMember("calberelAtlas_user_userDefined3", -1)]
		private string m_userDefined3 = "";

		[ATDirectoryClassMember("calberelAtlas_user_userDefined4", -1)]
		private string m_userDefined4 = "";

		[ATDirectoryClassMember("calberelAtlas_user_desktopClientDisplayVersion", -1)]
		private string m_desktopClientDisplayVersion = "";

		[ATDirectoryClassMember("calberelAtlas_user_mobileClientDisplayVersion", -1)]
		private string m_mobileClientDisplayVersion = "";

		// Copied into the stored contact by EfIsUserContactChanged.
		[ATDirectoryClassMember("calberelAtlas_user_sortPrefix", 256)]
		private string m_sortPrefix = string.Empty;

		[ATDirectoryClassMember("calberelAtlas_user_providerInfo", 256)]
		private string m_providerInfo = string.Empty;

		// Set once by InitKey and left empty for admin and internal users; under the UserKeyConst
		// format, FormatXmpp uses it to build the XMPP address.
		[ATDirectoryClassMember("calberelAtlas_user_userKey", 256)]
		private string m_userKey = string.Empty;

		// The boxed int serves only as a lock target for the interlock and failed-login state, and
		// each instance gets its own box.
		object m_muxInterlock = 1;



		DateTime m_dtToDelete = DateTime.MinValue;

        
        ATGuid m_conferenceGuid = ATGuid.EmptyGuid();

        
        ATGuid m_organisatorGuid = ATGuid.EmptyGuid();

		// Taken from DateTime.UtcNow when the lock is set, and compared with UtcNow in
		// Auth_CheckUserLockedTemporary.
		DateTime m_authUserLockedDateTime = DateTime.MinValue;
#pragma warning restore 169

        #region ***** c'tors *****
        /// <summary>
        /// internal default ctor.
        /// Just to be able to create an instance - Read() makes object usable
        /// </summary>
        internal USRUser()
		{
			// Each constructor sets UserType and both insert flags the same way; keep them in step
			// when adding a constructor.
			UserType = ATSecurityAccessToken.UserTypeEnum.User;
			m_userInheritanceAllowedOnInsert = true;
			m_ownerRoleholderInheritanceAllowedOnInsert = true;
		}

		/// <summary>
		/// internal ctor for w/ given key value - UserCache.Insert(aUser)
		/// Will be filled with setters and Create() before it is usable
		/// </summary>
		/// <param name="aObjectGuid"></param>
		internal USRUser(ATGuid aObjectGuid)
			: base(aObjectGuid)
		{
			// The key-only constructor sets the same defaults as the default one, because both
			// rely on later setters or Read to fill the data.
			UserType = ATSecurityAccessToken.UserTypeEnum.User;
			m_userInheritanceAllowedOnInsert = true;
			m_ownerRoleholderInheritanceAllowedOnInsert = true;
		}

		// Private constructor behind CreateInstanceNew.
		USRUser(ATGuid aObjectGuid, string aAccountNameDb, string aPwd, string aName)
			: base(aObjectGuid)
		{
			UserType = ATSecurityAccessToken.UserTypeEnum.User;
			m_accountNameDb = aAccountNameDb;
			// Goes through the Password setter, so a null aPwd throws ArgumentNullException, and
			// the encrypted copy and the complexity are filled here.
			Password = aPwd;
			m_temporaryObjectName = aName;
			m_userInheritanceAllowedOnInsert = true;
			m_ownerRoleholderInheritanceAllowedOnInsert = true;
		}
		#endregion

		#region ***** Setters for init/transfer ATUserSerial / CreateInstance *****
		// These setters let the serial and cache code write base-class state directly; the string
		// and array setters reject null.
		internal void SetParentObjectGuid(ATGuid a_guid) {
			ParentObjectGuid = a_guid;
		}
		internal void SetXmppAddress(string a_xmppAddress) {
			m_xmppAddress = a_xmppAddress;
		}
		internal void SetXmppAccount(string a_xmppAccount) {
			m_xmppAccount = a_xmppAccount;
		}
		internal void SetRdn(string a_val) {
			if (a_val == null) { throw new ArgumentNullException(nameof(a_val)); }
			RDN = a_val;
		}
		internal void SetDn(string a_val) {
			if (a_val == null) { throw new ArgumentNullException(nameof(a_val)); }
			DN = a_val;
		}
		internal void SetObjectName(string a_val) {
			if (a_val == null) { throw new ArgumentNullException(nameof(a_val)); }
			ObjectName = a_val;
		}
		internal void SetObjectClass(string[] a_val) {
			if (a_val == null) { throw new ArgumentNullException(nameof(a_val)); }
			ObjectClass = a_val;
		}
		// Stamps creation and modification with the same value, passing UTC as the kind of the
		// modification stamp.
		internal void SetTimeStamps(DateTime a_val) {
			CreateTimeStamp = a_val;
			SetModifyTimeStamp(a_val, DateTimeKind.Utc);
			var x = ModifyTimeStamp;
		}
		#endregion

		#region ***** internal static Create... / Init... *****
		/// <summary>
		/// Create new ATUser or ATRoleHolder instance and initialize it from the Atlas directory.
		/// </summary>
		/// <param name="aGuid">ATGuid object of the object to be created and initialized</param>
		/// <param name="aXmppDomain">Can be null - not administrator domain - used to check virtual empty guids</param>
		/// <returns></returns>
		internal static USRUser CreateInstanceFromDirectory(ATGuid aGuid, string aXmppDomain)
		{
			// Read fills the directory-mapped fields from the guid before the flags below are
			// derived from them.
			var u = new USRUser();
			u.Read(aGuid);
			// GetRDNValue builds the relative name from TemporaryObjectName, so a loaded user
			// takes its current object name here.
			u.TemporaryObjectName = u.ObjectName;

			// ProviderInfo "cc7" marks a call-center user, while "xcc" does not; the ?. and ==
			// true make a null ProviderInfo count as false.
			if (u.ParentObjectGuid == ATServices.CallCenterDefaultGroupGuid || u.ProviderInfo?.StartsWith("cc") == true) {
				u.m_isCallCenterUser = true;
			}
			// With a domain given, the three caches are built now with that domain; without one,
			// they are built lazily from the cached XMPP domain on first read.
			if (!string.IsNullOrEmpty(aXmppDomain)) {
				u.XmppDomainChanged(aXmppDomain);
			}

			// Reading these properties fills their caches while the new object is still reachable
			// only from this method.
			var xmppOld1 = u.AccountName;
			var xmppOld2 = u.XmppAddress;
			var xmppOld3 = u.XmppAccount;

			return u;
		}
		/// <summary>
		/// Create new (empty) instance from registry
		/// </summary>
		/// <param name="aObjectGuid">ATGuid object</param>
		/// <param name="aAccountNameDb">Db account name</param>
		/// <param name="aPwd">?? Only for NONE-VIRTUAL</param>
		/// <param name="aName">Empty for NONE-VIRTUAL</param>
		/// <returns></returns>
		internal static USRUser CreateInstanceNew(ATGuid aObjectGuid, string aAccountNameDb, string aPwd, string aName)
		{
			// No directory read happens here; the object stays unusable until setters and Create
			// have run.
			var u = new USRUser(aObjectGuid, aAccountNameDb, aPwd, aName);
			return u;
		}
		#endregion

		#region ***** internal Init... *****
#pragma warning disable 688
		// Copies editable data from a serialized user, reporting through the out values whether
		// privileges or system ids changed and, if the ids did, the id list from before the
		// update.
		internal void InitForUpdate(ATUserSerial aUsrSerial, string aAccountNameDb, ATUserSaveFlag aFlags, out bool aPriviledgeChanged, out bool aSystemIdChanged, out ATSearchListString aOldSystemIds)
		{
			// aOldSystemIds stays null unless one of the system-id checks below finds a change.
			aPriviledgeChanged = false; aSystemIdChanged = false; aOldSystemIds = null;

			m_isWebUser = aUsrSerial.IsWebUser;
			m_isCallCenterUser = aUsrSerial.IsCallCenterUser;
			m_isAdmin = aUsrSerial.IsAdmin;
			m_adminRole = (int)aUsrSerial.AdminRole;
			Description = aUsrSerial.Description;

			// The serial's names must not be null, because Trim is called on them.
			FirstName = aUsrSerial.FirstName.Trim();
			LastName = aUsrSerial.LastName.Trim();
			// The setter throws on null and drops the cached account name and XMPP values.
			AccountNameDb = aAccountNameDb; // incl. Lock. Could be empty as long as this object was deserialized from xml (no xphoneserver)
			Language = aUsrSerial.Language;

			// Built from the names trimmed above, so it must come after those two assignments.
			TemporaryObjectName = ATUserCltServices.BuildUserName(FirstName, LastName); // no db access - for iif_... functions

			RoomNumber = aUsrSerial.RoomNumber;
			SortPrefix = aUsrSerial.SortPrefix;
			ProviderInfo = aUsrSerial.ProviderInfo;
			TelephoneNumber = aUsrSerial.TelephoneNumber;
			MobileTelephoneNumber = aUsrSerial.MobileTelephoneNumber;
			HomeOfficeNumber = aUsrSerial.HomeOfficeNumber;
			HomePhoneNumber = aUsrSerial.HomePhoneNumber;
			FaxNumber = aUsrSerial.FaxNumber;
			// An invalid address throws ArgumentOutOfRangeException here; the fields assigned
			// above keep their new values and the ones below are not touched.
			Email = aUsrSerial.Email;
			Department = aUsrSerial.Department;
			Company = aUsrSerial.Company;
			Street = aUsrSerial.Street;
			PostalCode = aUsrSerial.PostalCode;
			Country = aUsrSerial.Country;
			City = aUsrSerial.City;
			Title = aUsrSerial.Title;
			Salutation = aUsrSerial.Salutation;
			Position = aUsrSerial.Position;
			UserDefined1 = aUsrSerial.UserDefined1;
			UserDefined2 = aUsrSerial.UserDefined2;
			UserDefined3 = aUsrSerial.UserDefined3;
			UserDefined4 = aUsrSerial.UserDefined4;
			DesktopClientDisplayVersion = aUsrSerial.DesktopClientDisplayVersion;
			MobileClientDisplayVersion = aUsrSerial.MobileClientDisplayVersion;
			LastLoginDate = aUsrSerial.LastLoginDate;
			SecurityMode = aUsrSerial.SecurityMode;
			PublicContainer = aUsrSerial.PublicContainer;
			PrivateContainer = aUsrSerial.PrivateContainer;
			OwnSettings = aUsrSerial.OwnSettings;
			// Sets the flag and its description as one pair under m_muxInterlock.
			SetInterlock(aUsrSerial.Interlock, aUsrSerial.InterlockDescr);

			// Only this bit is touched: if RelationshipRole is 0 and the serial has PublicUser,
			// the result is just the PublicUser bit; without it, the bit is cleared and the other
			// bits stay.
			if (aFlags.HasFlag(ATUserSaveFlag.RelationshipRole)) {
				// only Superadmin can set this bit - UMMain has checked this!
				if (aUsrSerial.RelationshipRole.HasFlag(ATUserRelationshipRoleEnum.PublicUser)) {
					RelationshipRole |= (int)ATUserRelationshipRoleEnum.PublicUser;
				} else {
					RelationshipRole &= ~(int)ATUserRelationshipRoleEnum.PublicUser;
				}
			}

			// Object.Equals returns true when both are null and otherwise uses the privilege-bits
			// type's own Equals.
			aPriviledgeChanged = !Object.Equals(PrivilegeBits, aUsrSerial.PrivilegeBits);
			if (aPriviledgeChanged) { // Effective bit change. If db not changed the virtual line service does not notify the members which would results in hanging server object
				PrivilegeBits = aUsrSerial.PrivilegeBits; // already cloned by serializer
			}
			// Both the incoming and the current flags must be read before LoginMode is overwritten
			// below, since the comparisons need the old value.
			var bGUL = (aUsrSerial.LoginMode & ((int)ATUserAuthenticationMode.System)) != 0;
			var ibGUL = (LoginMode & ((int)ATUserAuthenticationMode.System)) != 0;
			var bSys = (aUsrSerial.LoginMode & (int)ATUserAuthenticationMode.SystemAccessTokens) != 0;
			var ibSys = (LoginMode & (int)ATUserAuthenticationMode.SystemAccessTokens) != 0;

			// Taken before WindowsSid or ListOtherSystemIds are replaced, so that aOldSystemIds
			// holds the ids as they were.
			var olds = GetListSystemIds(true); // single server - all ids; Mux server access to ListOtherSystemIds only

			LoginMode = aUsrSerial.LoginMode;

			// If the System flag goes from set to clear while the SID stays the same, this still
			// reports a change; WindowsSid must not be null here, because Equals is called on it.
			if (ibGUL != bGUL || !WindowsSid.Equals(aUsrSerial.WindowsSid)) { // => check only, if list was changed
				aSystemIdChanged = true; aOldSystemIds = olds;
				WindowsSid = aUsrSerial.WindowsSid;
			}
			// The cast makes the call use the list's Equals(object) override when comparing its
			// contents.
			if (ibSys != bSys || !((object)ListOtherSystemIds).Equals(aUsrSerial.ListOtherSystemIds)) {
				aSystemIdChanged = true; aOldSystemIds = olds; // if aOldSystemIds==null, nothing has changed
				ListOtherSystemIds = aUsrSerial.ListOtherSystemIds; // set after this!
			}
		}
#pragma warning restore 688

		// Copies a subset of data from another loaded user (no contact or address fields), with
		// the same change reporting as the serial overload.
		internal void InitForUpdate(USRUser a_fromUser, out bool aPriviledgeChanged, out bool aSystemIdChanged, out ATSearchListString aOldSystemIds)
		{
			aPriviledgeChanged = false; aSystemIdChanged = false; aOldSystemIds=null;

			// Locks the source object, which is the same monitor its PrivilegeBits and
			// ListOtherSystemIds getters take; because the monitor is reentrant, those reads do
			// not block.
			lock (a_fromUser)
			{
				m_isAdmin = a_fromUser.IsAdmin;
				m_adminRole = a_fromUser.AdminRole;
				Description = a_fromUser.Description;

				FirstName = a_fromUser.FirstName;
				LastName = a_fromUser.LastName;
				AccountNameDb = a_fromUser.AccountNameDb; // incl. Lock. Could be empty as long as this object was deserialized from xml (no xphoneserver)
				Language = a_fromUser.Language;

				RoomNumber = a_fromUser.RoomNumber;
				SecurityMode = a_fromUser.SecurityMode;
				PublicContainer = a_fromUser.PublicContainer;
				PrivateContainer = a_fromUser.PrivateContainer;
				OwnSettings = a_fromUser.OwnSettings;

				// Reads the flag and its description as one pair under the source's
				// m_muxInterlock.
				bool bInterlock; string interlockDescr; a_fromUser.GetInterlock(out bInterlock, out interlockDescr);
				SetInterlock(bInterlock, interlockDescr);

				aPriviledgeChanged = !Object.Equals(PrivilegeBits, a_fromUser.PrivilegeBits);
				if (aPriviledgeChanged) { // Effective bit change. If db not changed the virtual line service does not notify the members which would results in hanging server object
					PrivilegeBits = a_fromUser.PrivilegeBits;
				}
				// The Old-suffixed flags come from the source and the others from this object, and
				// all of them are read before LoginMode is replaced.
				var bGULOld = (a_fromUser.LoginMode & ((int)ATUserAuthenticationMode.System)) != 0;
				var bGUL = (LoginMode & ((int)ATUserAuthenticationMode.System)) != 0;
				var bSysOld = (a_fromUser.LoginMode & (int)ATUserAuthenticationMode.SystemAccessTokens) != 0;
				var bSys = (LoginMode & (int)ATUserAuthenticationMode.SystemAccessTokens) != 0;

				// Captured before the SID or the id list is overwritten, so that the caller
				// receives the previous ids.
				var olds = GetListSystemIds(true); // single server - all ids; Mux server - must lock access to ListOtherSystemIds! (n.a. here)

				LoginMode = a_fromUser.LoginMode;

				if (bGUL != bGULOld || !WindowsSid.Equals(a_fromUser.WindowsSid)) { // => check only, if list was changed
					aSystemIdChanged = true; aOldSystemIds = olds;
					WindowsSid = a_fromUser.WindowsSid;
				}
				if (bSys != bSysOld || !((object)ListOtherSystemIds).Equals(a_fromUser.ListOtherSystemIds)) {
					aSystemIdChanged = true; aOldSystemIds = olds;
					ListOtherSystemIds = a_fromUser.ListOtherSystemIds; // set after this!
				}
			}
		}

		// Fills a new user from a serialized user, including password, InternalUser and
		// AllowDelete, and reports no changes.
		internal void InitForCreate(ATUserSerial a_usrSerial, string aAccountNameDb)
		{
			m_isWebUser = a_usrSerial.IsWebUser;
			m_isCallCenterUser = a_usrSerial.IsCallCenterUser;

			m_isAdmin = a_usrSerial.IsAdmin;
			m_adminRole = (int)a_usrSerial.AdminRole;
			Description = a_usrSerial.Description;

			FirstName = a_usrSerial.FirstName.Trim();
			LastName = a_usrSerial.LastName.Trim();
			// Encrypts and caches the password and sets PasswordComplexity; a null password
			// throws.
			Password = a_usrSerial.Password;
			AccountNameDb = aAccountNameDb; // incl. Lock. Could be empty as long as this object was deserialized from xml (no xphoneserver)

			Language = a_usrSerial.Language;

			TemporaryObjectName = ATUserCltServices.BuildUserName(FirstName, LastName); // no db access - for iif_... functions

			RoomNumber = a_usrSerial.RoomNumber;
			SortPrefix = a_usrSerial.SortPrefix;
			ProviderInfo = a_usrSerial.ProviderInfo;
			TelephoneNumber = a_usrSerial.TelephoneNumber;
			MobileTelephoneNumber = a_usrSerial.MobileTelephoneNumber;
			HomeOfficeNumber = a_usrSerial.HomeOfficeNumber;
			HomePhoneNumber = a_usrSerial.HomePhoneNumber;
			InternalUser = a_usrSerial.InternalUser;
			AllowDelete = a_usrSerial.AllowDelete;
			FaxNumber = a_usrSerial.FaxNumber;
			Email = a_usrSerial.Email;
			Department = a_usrSerial.Department;
			Company = a_usrSerial.Company;
			Street = a_usrSerial.Street;
			PostalCode = a_usrSerial.PostalCode;
			Country = a_usrSerial.Country;
			City = a_usrSerial.City;
			Title = a_usrSerial.Title;
			Salutation = a_usrSerial.Salutation;
			Position = a_usrSerial.Position;

			UserDefined1 = a_usrSerial.UserDefined1;
			UserDefined2 = a_usrSerial.UserDefined2;
			UserDefined3 = a_usrSerial.UserDefined3;
			UserDefined4 = a_usrSerial.UserDefined4;
			DesktopClientDisplayVersion = a_usrSerial.DesktopClientDisplayVersion;
			MobileClientDisplayVersion = a_usrSerial.MobileClientDisplayVersion;
			UserDefined4 = a_usrSerial.UserDefined4;

			LoginMode = a_usrSerial.LoginMode;
			SecurityMode = a_usrSerial.SecurityMode;
			WindowsSid = a_usrSerial.WindowsSid;

			PublicContainer = a_usrSerial.PublicContainer;
			PrivateContainer = a_usrSerial.PrivateContainer;
			OwnSettings = a_usrSerial.OwnSettings;

			// A null input clears the existing bits in place instead of storing null, so
			// m_privilegeBits stays non-null.
			if (a_usrSerial.PrivilegeBits == null) { PrivilegeBits.Remove(); }
			else { PrivilegeBits = a_usrSerial.PrivilegeBits; } // already cloned by serializer - set before create

			// A null input empties the current list instead of replacing it.
			if (a_usrSerial.ListOtherSystemIds == null) { ListOtherSystemIds.Clear(); }
			else { ListOtherSystemIds = a_usrSerial.ListOtherSystemIds; } // already cloned(reduced) by serializer - set before create

            // The owner of a user is himself/herself
            // Opt server checks the custom right ("Update.ChangeOwner", "User object")
            // Usage: super administrator (permission granted via right in "Super administrator" role ("Permission" tab).
            ATAuthenticationServices.PushSystemToken();
            // The token is pushed before try and popped in finally, so the token stack stays
            // balanced even if the Owner assignment throws.
            try
            {
                // Makes the user its own owner while the system token is active.
                Owner = ObjectGuid;
            }
            finally
            {
                ATAuthenticationServices.PopAuthenticationToken();
            }
        }

		// Must run after ObjectGuid, the account name and both names are set, because the key is
		// computed from them; calling it again after a key exists throws.
		internal void InitKey()
		{
			// Calc user key - not for superadmin and internalUser
			if (IsAdmin || InternalUser)
				return;
			if (!String.IsNullOrEmpty(m_userKey))
				throw new InvalidOperationException("UserKey already initialized");
			// The key is built by ATUserCltServices from the guid and the tuple of account name,
			// first name and last name.
			m_userKey = ATUserCltServices.ToXPhoneUserKey(ObjectGuid, (m_accountNameDb, m_firstName, m_lastName));
		}

		#endregion

		#region ***** C'tor dependant internal/public properties *****
		internal int LoginMode { get { return m_loginMode; } set { m_loginMode = value; } }
		internal bool InternalUser { get => m_internalUser; set => m_internalUser = value; }
		internal bool AllowDelete { get => m_allowDelete; set => m_allowDelete = value; }
		// Every constructor sets this to User.
		internal ATSecurityAccessToken.UserTypeEnum UserType { get; set; }
		#endregion

		#region ***** public properties *****
		// Changing this does not rebuild the cached account and XMPP values; only the
		// AccountNameDb setter and XmppDomainChanged reset or rebuild them.
		public bool IsAdmin { get => m_isAdmin; set => m_isAdmin = value; } // NONE-VIRTUAL
		public int AdminRole { get => m_adminRole; set => m_adminRole = value; } // NONE-VIRTUAL
		public string LicenseTimestamp { get => m_licenseTimestamp; set => m_licenseTimestamp = value; } // NONE-VIRTUAL

        // Plain int; InitForUpdate changes only its PublicUser bit.
        public int RelationshipRole { get => m_relationshipRole; set => m_relationshipRole = value; }
        #endregion

        #region password encrypted on client
		// Casts between the stored int and the enum with no range check.
		internal ATUserSecurityMode SecurityMode
		{
			get { return (ATUserSecurityMode)m_securityMode; }
			set { m_securityMode = (int)value; }
		}

		// Used for token
		internal string UserKey { get { return m_userKey; } }

		// Null throws ArgumentNullException, while empty is accepted, in which case the
		// AccountName getter yields an empty string.
		internal string AccountNameDb
		{
			get { return m_accountNameDb; }
			set {
				if (value == null) { throw new ArgumentNullException(); }
				lock (m_accountNameDbLock) {
					m_accountNameDb = value;
					// Clearing the three caches inside the lock forces the getters to rebuild them
					// from the new account name.
					m_accountNameFull = null;
					m_xmppAddress = null;
					m_xmppAccount = null;
				}
			}
		}
		// For account "user1", a non-admin user gets "user1@" plus the domain, an admin or
		// internal user gets "user1", and an empty account gives "".
		internal string AccountName
		{
			get {
				lock (m_accountNameDbLock) {
					if (m_accountNameFull != null) { return m_accountNameFull; }
					m_accountNameFull = FormatFullAccount(ObjectGuid, m_accountNameDb, m_isAdmin, m_internalUser);
					return m_accountNameFull;
				}
			}
		}
		// Uses m_userKey, and InitKey does not clear this cache, so an address built before
		// InitKey keeps the value it had.
		internal string XmppAddress
		{
			get {
				lock (m_accountNameDbLock) {
					if (m_xmppAddress != null) { return m_xmppAddress; }
					m_xmppAddress = FormatXmppAddress(ObjectGuid, m_accountNameDb, m_userKey, m_isAdmin, m_internalUser);
					return m_xmppAddress;
				}
			}
		}
		// Built without the user key, so under UserKeyConst it can differ from XmppAddress.
		internal string XmppAccount
		{
			get {
				lock (m_accountNameDbLock) {
					if (m_xmppAccount != null) { return m_xmppAccount; }
					m_xmppAccount = FormatXmppAccount(ObjectGuid, m_accountNameDb, m_isAdmin, m_internalUser);
					return m_xmppAccount;
				}
			}
		}

		// Like most string properties below, null is stored as an empty string, and no trimming
		// happens in the setter.
		internal string FirstName
		{
			get { return m_firstName; }
			set {
				if (value == null) { m_firstName = string.Empty; }
				else { m_firstName = value; }
			}
		}

		internal string LastName
		{
			get { return m_lastName; }
			set {
				if (value == null) { m_lastName = string.Empty; }
				else { m_lastName = value; }
			}
		}

		// Whitespace counts as empty here too, unlike the plain null check in the other setters.
		internal string Language {
			get { return m_language; }
			set {
				if (string.IsNullOrWhiteSpace(value)) { m_language = string.Empty; } else { m_language = value; }
			}
		}
		internal string Department
		{
			get { return m_department; }
			set {
				if (value == null) { m_department = string.Empty; }
				else { m_department = value; }
			}
		}
		internal string Salutation
		{
			get { return m_salutation; }
			set {
				if (value == null) { m_salutation = string.Empty; }
				else { m_salutation = value; }
			}
		}
		internal string Position
		{
			get { return m_position; }
			set {
				if (value == null) { m_position = string.Empty; }
				else { m_position = value; }
			}
		}
		internal string Title
		{
			get { return m_title; }
			set {
				if (value == null) { m_title = string.Empty; }
				else { m_title = value; }
			}
		}
		internal string Company
		{
			get { return m_company; }
			set {
				if (value == null) { m_company = string.Empty; }
				else { m_company = value; }
			}
		}
		internal string Street
		{
			get { return m_street; }
			set {
				if (value == null) { m_street = string.Empty; }
				else { m_street = value; }
			}
		}
		internal string PostalCode
		{
			get { return m_postalCode; }
			set {
				if (value == null) { m_postalCode = string.Empty; }
				else { m_postalCode = value; }
			}
		}
		internal string City
		{
			get { return m_city; }
			set {
				if (value == null) { m_city = string.Empty; }
				else { m_city = value; }
			}
		}
		internal string Country
		{
			get { return m_country; }
			set {
				if (value == null) { m_country = string.Empty; }
				else { m_country = value; }
			}
		}
		internal string UserDefined1
		{
			get { return m_userDefined1; }
			set {
				if (value == null) { m_userDefined1 = string.Empty; }
				else { m_userDefined1 = value; }
			}
		}
		internal string UserDefined2
		{
			get { return m_userDefined2; }
			set {
				if (value == null) { m_userDefined2 = string.Empty; }
				else { m_userDefined2 = value; }
			}
		}
		internal string UserDefined3
		{
			get { return m_userDefined3; }
			set {
				if (value == null) { m_userDefined3 = string.Empty; }
				else { m_userDefined3 = value; }
			}
		}
		internal string UserDefined4
		{
			get { return m_userDefined4; }
			set {
				if (value == null) { m_userDefined4 = string.Empty; }
				else { m_userDefined4 = value; }
			}
		}
		internal string DesktopClientDisplayVersion
		{
			get { return m_desktopClientDisplayVersion; }
			set {
				if (value == null) { m_desktopClientDisplayVersion = string.Empty; }
				else { m_desktopClientDisplayVersion = value; }
			}
		}
		internal string MobileClientDisplayVersion
		{
			get { return m_mobileClientDisplayVersion; }
			set {
				if (value == null) { m_mobileClientDisplayVersion = string.Empty; }
				else { m_mobileClientDisplayVersion = value; }
			}
		}
		internal string TelephoneNumber
		{
			get { return m_telephoneNumber; }
			set {
				if (value == null) { m_telephoneNumber = string.Empty; }
				else { m_telephoneNumber = value; }
			}
		}
		internal string MobileTelephoneNumber
		{
			get { return m_mobileTelephoneNumber; }
			set {
				if (value == null) { m_mobileTelephoneNumber = string.Empty; }
				else { m_mobileTelephoneNumber = value; }
			}
		}
		internal string HomeOfficeNumber
		{
			get { return m_homeOfficeNumber; }
			set {
				if (value == null) { m_homeOfficeNumber = string.Empty; }
				else { m_homeOfficeNumber = value; }
			}
		}
		internal string HomePhoneNumber
		{
			get { return m_homePhoneNumber; }
			set {
				if (value == null) { m_homePhoneNumber = string.Empty; }
				else { m_homePhoneNumber = value; }
			}
		}
		internal string FaxNumber
		{
			get { return m_faxNumber; }
			set {
				if (value == null) { m_faxNumber = string.Empty; }
				else { m_faxNumber = value; }
			}
		}
		// Null or whitespace clears the address; any other value must pass
		// ATValidation.IsValidEmail, or ArgumentOutOfRangeException for "EMail" is thrown and the
		// old value stays.
		internal string Email
		{
			get { return m_eMail; }
			set {
				if (string.IsNullOrWhiteSpace(value)) { m_eMail = string.Empty; }
				else if (!ATValidation.IsValidEmail(value)) { throw new ArgumentOutOfRangeException("EMail"); }
				else { m_eMail = value; }
			}
		}
		// Rejects null but accepts empty, which GetRDNValue treats as having no name.
		internal string TemporaryObjectName
		{
			get { return m_temporaryObjectName; }
			set {
				if (value == null) { throw new ArgumentNullException(); }
				m_temporaryObjectName = value;
			}
		}

		// Encrypted
		internal string Password
		{
			// Decrypts once and keeps the result in m_password; if both fields are null, it
			// returns null.
			get {
				if (m_password == null) {
					if (m_passwordEncrypted == null) { return null; }
					m_password = ATCryptographyServices.Decrypt2String(m_passwordEncrypted);
				}
				return m_password;
			}

			// Stores the encrypted and the plain form together, so the getter never needs to
			// decrypt a value set here.
			set {
				if (value == null) { throw new ArgumentNullException(); }
				m_passwordEncrypted = ATCryptographyServices.Encrypt2String(value);
				m_password = value;
				PasswordComplexity = ATUserPasswordComplexityHelper.GetPasswordComplexity(value);
			}
		}

		internal string LastLoginDate
		{
			get { return m_lastLoginDate; }
			set { m_lastLoginDate = value ?? throw new ArgumentNullException(); }
		}

		// Format 0 hashes the UTF-16 little-endian bytes, 1 the ASCII bytes (non-ASCII characters
		// become '?'), and 2 the UTF-8 bytes; any other format returns null.
		internal byte[] GetPasswordHash(int a_format)
		{
			var md5 = MD5.Create();
			switch (a_format) {
				case 0: return md5.ComputeHash(Encoding.Unicode.GetBytes(Password));
				case 1: return md5.ComputeHash(Encoding.ASCII.GetBytes(Password));
				case 2: return md5.ComputeHash(Encoding.UTF8.GetBytes(Password));
				default: return null;
			}
		}
		// An MD5 digest is 16 bytes, so the Base64 text is always 24 characters; an unknown format
		// passes through as null.
		internal string GetPasswordHashString(int a_format)
		{
			var pwd = GetPasswordHash(a_format);
			if (pwd == null) { return null; }
			return Convert.ToBase64String(pwd);
		}

		internal ATUserPasswordComplexity PasswordComplexity
		{
			get { return (ATUserPasswordComplexity)m_passwordComplexity; }
			set { m_passwordComplexity = (int)value; }
		}
		#endregion

		#region Privilege and Login (SystemId) Properties

		// Shares lock(this) with ListOtherSystemIds and the iif_ copies; the getter returns the
		// live object, not a copy.
		internal ATPrivilegeBits PrivilegeBits
		{
			get { lock (this) { return m_privilegeBits; } }
			set { lock (this) { m_privilegeBits = value; } }
		}
		// No lock and no null check; the update paths call Equals on this value, so a null SID
		// would make them throw.
		internal string WindowsSid
		{
			get { return m_windowsSid; }
			set { m_windowsSid = value; }
		}
		internal ATGuid PrivateContainer
		{
			get { return m_privateContainer; }
			set { m_privateContainer = value; }
		}
		internal ATGuid PublicContainer
		{
			get { return m_publicContainer; }
			set { m_publicContainer = value; }
		}
		internal ATGuid OwnSettings
		{
			get { return m_ownSettings; }
			set { m_ownSettings = value; }
		}

		// With a_bAll the SID and the other ids are listed whatever LoginMode says; without it,
		// each part needs its LoginMode flag, so with only System set the result is just the SID.
		internal ATSearchListString GetListSystemIds(bool a_bAll)
		{
			var listResult = new ATSearchListString();

			if (a_bAll) {
				if (WindowsSid != null && WindowsSid.Length > 0) {
					listResult.Add(WindowsSid);
				}
				if (ListOtherSystemIds != null && ListOtherSystemIds.Count > 0) {
					listResult.Add(ListOtherSystemIds);
				}
			} else {
				bool bx;

				// windows sid
				bx = (LoginMode & ((int)ATUserAuthenticationMode.System)) != 0;
				if (bx) {
					if (WindowsSid != null && WindowsSid.Length > 0) {
						listResult.Add(WindowsSid);
					}
				}
				// other system login
				bx = (LoginMode & (int)ATUserAuthenticationMode.SystemAccessTokens) != 0;
				if (bx) {
					if (ListOtherSystemIds != null && ListOtherSystemIds.Count > 0) {
						listResult.Add(ListOtherSystemIds);
					}
				}
			}

			return listResult;
		}

		// Both accessors lock the instance; the getter returns the live list.
		internal ATSearchListString ListOtherSystemIds
		{
			get {
				lock (this) { return m_listSystemIds; }
			}
			set {
				lock (this) {
					if (value == null) { m_listSystemIds = new ATSearchListString(); }
					else { m_listSystemIds = value; }
				}
			}
		}

		/// <summary>
		/// For namespace inheritance - no lock needed
		/// </summary>
		/// <param name="a_other"></param>
		/// <returns></returns>
		internal bool IsSystemIdEqual(USRUser a_other)
		{
			// Compares the unfiltered id lists of both users, so the result depends on the
			// equality of the list type.
			if (!Object.Equals(GetListSystemIds(true), a_other.GetListSystemIds(true))) {
				return false;
			}
			return true;
		}
		#endregion

		#region Interlock
		// Takes the same lock as the failed-login counters and Auth_CheckUserLockedTemporary.
		internal void SetInterlock(bool a_bLock, string a_descr)
		{
			lock (m_muxInterlock) {
				m_interlock = a_bLock; m_interlockDescr = a_descr;
			}
		}

		// Returns the flag and the description as one consistent pair.
		internal void GetInterlock(out bool ar_bLock, out string ar_descr)
		{
			lock (m_muxInterlock) {
				ar_bLock = m_interlock; ar_descr = m_interlockDescr;
			}
		}

		/// <summary>
		/// To preload server object (ATMasterSessionService internal)
		/// </summary>
		/// <returns></returns>
		internal bool GetInterlock()
		{
			// Returns only the flag, read under the same lock.
			lock (m_muxInterlock) {
				return m_interlock;
			}
		}

		// Clears the flag and sets the description to an empty string, not null.
		internal void ResetInterlock()
		{
			SetInterlock(false, "");
		}
		#endregion

		#region other user data

		// Null is stored as an empty string.
		internal string RoomNumber
		{
			get { return m_roomNumber; }
			set {
				if (value == null) { m_roomNumber = string.Empty; }
				else { m_roomNumber = value; }
			}
		}
		internal string SortPrefix
		{
			get { return m_sortPrefix; }
			set {
				if (value == null) { m_sortPrefix = string.Empty; }
				else { m_sortPrefix = value; }	
			}
		}
		// A value starting with "cc" marks a call-center user when the object is loaded from the
		// directory.
		internal string ProviderInfo
		{
			get { return m_providerInfo; }
			set {
				if (value == null) { m_providerInfo = string.Empty; }
				else { m_providerInfo = value; }
			}
		}
		#endregion

		#region ***** static ATGuid functions *****

		#region ***** External C'tors - IUserSerialInit *****

		// Interface implemtation for ATUserCacheController
		// The returned object is immutable and has no locks (objects are immutable)

		public string iif_AccountName
		{
			// The account-derived views go through the locked lazy getters, while most plain field
			// views below read the fields directly without a lock.
			get { return AccountName; }
		}
		public string iif_XmppAddress
		{
			get { return XmppAddress; }
		}
		public string iif_XmppAccount
		{
			get { return XmppAccount; }
		}
		public string iif_ReadableDN
		{
			get {
				// An empty DN gives ""; any exception from the DN getter is also turned into "",
				// unlike iif_DN, which lets it through.
				if (IsNullOrEmptyDN()) { return string.Empty; }
				try {
					return DN;
				} catch {
					return string.Empty;
				}
			}
		}
		public string iif_DN
		{
			get {
				// Exceptions from the DN getter reach the caller here.
				if (IsNullOrEmptyDN()) { return string.Empty; }
				return DN;
			}
		}
		public string iif_FirstName
		{
			get { return m_firstName; }
		}
		public string iif_LastName
		{
			get { return m_lastName; }
		}
		public string iif_LastLoginDate
		{
			get { return m_lastLoginDate; }
		}
		public string iif_Language
		{
			get { return m_language; }
		}
		// ATGuid objects are immutable
		public ATGuid iif_PrivateContainer
		{
			get { return m_privateContainer; }
		}
		public ATGuid iif_PublicContainer
		{
			get { return m_publicContainer; }
		}
		public ATGuid iif_OwnSettings
		{
			get { return m_ownSettings; }
		}
		public bool iif_HasPhoto
		{
			// Asks UMMain on every read; nothing is cached on the user.
			get { return UMMain.Instance.Priv_HasPhoto(ObjectGuid); }
		}
		// ATPrivilegeBits has internal lock - use a copy
		public ATPrivilegeBits iif_PrivilegeBits
		{
			get {
				lock (this) {
					// A null field yields a new empty object; otherwise a clone is returned, so
					// callers cannot change the user's bits.
					if (m_privilegeBits == null) { return new ATPrivilegeBits(); }
					return m_privilegeBits.Clone();
				}
			}
		}
		public void iif_GetInterlock(out bool ar_bLock, out string ar_descr)
		{
			GetInterlock(out ar_bLock, out ar_descr);
		}
		// ATSearchListString is standard type List<string> with inernal lock - use a copy
		public ATSearchListString iif_ListOtherSystemIds
		{
			get {
				lock (this) {
					// The cast checks for a null reference without relying on any equality
					// operator of the list type.
					if ((object)m_listSystemIds == null) { return new ATSearchListString(); }
					return m_listSystemIds.Clone();
				}
			}
		}
		public string iif_TelephoneNumber
		{
			get { return m_telephoneNumber; }
		}
		public string iif_MobileTelephoneNumber
		{
			get { return m_mobileTelephoneNumber; }
		}
		public string iif_HomeOfficeNumber
		{
			get { return m_homeOfficeNumber; }
		}
		public string iif_HomePhoneNumber
		{
			get { return m_homePhoneNumber; }
		}
		public string iif_FaxNumber
		{
			get { return m_faxNumber; }
		}
		public bool iif_InternalUser
		{
			get { return m_internalUser; }
		}
		public bool iif_AllowDelete
		{
			get { return m_allowDelete; }
		}
		public string iif_Email
		{
			get { return m_eMail; }
		}
		public string iif_Title
		{
			get { return m_title; }
		}
		public string iif_Salutation
		{
			get { return m_salutation; }
		}
		public string iif_Position
		{
			get { return m_position; }
		}
		public string iif_Department
		{
			get { return m_department; }
		}
		public string iif_Company
		{
			get { return m_company; }
		}
		public string iif_Street
		{
			get { return m_street; }
		}
		public string iif_PostalCode
		{
			get { return m_postalCode; }
		}
		public string iif_City
		{
			get { return m_city; }
		}
		public string iif_Country
		{
			get { return m_country; }
		}
		public string iif_UserDefined1
		{
			get { return m_userDefined1; }
		}
		public string iif_UserDefined2
		{
			get { return m_userDefined2; }
		}
		public string iif_UserDefined3
		{
			get { return m_userDefined3; }
		}
		public string iif_UserDefined4
		{
			get { return m_userDefined4; }
		}
		public string iif_DesktopClientDisplayVersion
		{
			get { return m_desktopClientDisplayVersion; }
		}
		public string iif_MobileClientDisplayVersion
		{
			get { return m_mobileClientDisplayVersion; }
		}
		public string iif_WindowsSid
		{
			get { return m_windowsSid; }
		}
		// ATUserSecurityMode is not an object
		public ATUserSecurityMode iif_SecurityMode
		{
			// Same cast as SecurityMode, but reading the field directly.
			get { return (ATUserSecurityMode)m_securityMode; }
		}
		public int iif_LoginMode
		{
			get { return m_loginMode; }
		}
		public string iif_RoomNumber
		{
			get { return m_roomNumber; }
		}
		public string iif_SortPrefix
		{
			get { return m_sortPrefix; }
		}
		public string iif_ProviderInfo
		{
			get { return m_providerInfo; }
		}
		#endregion

		#region ***** internal - ERP *****
		internal static string GetRDNAttribute(USRUser a_user)
		{
			// Always "cn"; the argument is not used.
			return "cn";
		}

		internal static string GetRDNValue(USRUser a_user) {
			// A null user or one with an empty guid throws ArgumentNullException.
			if (a_user == null || a_user.ObjectGuid.IsEmptyGuid) { throw new ArgumentNullException(); }
			if (string.IsNullOrWhiteSpace(a_user.TemporaryObjectName)) {
				// Added to Enterprise object following the serialisation (CopyDataToEnterprise)
				return a_user.ObjectGuid.ToString();
			}
			// With TemporaryObjectName "First Last" and guid G, the result is "First Last G"; a
			// blank name gives just G.
			return a_user.TemporaryObjectName + " " + a_user.ObjectGuid.ToString();
		}

		#endregion

		#region ***** operational functions *****
		// Removes the public container, the private container and the own-settings object, each in
		// its own try so that one failure does not stop the rest; the base deletion runs last.
		public override void Delete()
		{
			try {
				var pubContainer = new USRPublicResourceContainer();
				pubContainer.Read(PublicContainer);
				pubContainer.Delete();
			} catch { }
			try {
				var privContainer = new USRPrivateResourceContainer();
				privContainer.Read(PrivateContainer);
				privContainer.Delete();
			} catch { }
			try {
				var userSettings = new USROwnSettings();
				userSettings.Read(OwnSettings);
				userSettings.Delete();
			} catch { }

			// Runs whether or not the dependent deletions succeeded.
			base.Delete();
		}
		#endregion
		#endregion

		#region public DirectoryServices Read... functions from Roleplayer
		public override ATGuid GetRoleParentGuid()
		{
			// A user is its own role parent.
			return ObjectGuid;
		}
		#endregion

		#region ***** User locked *****
		// Read without taking m_muxInterlock.
		internal bool AuthUserLocked
		{
			get { return m_authUserLocked; }
		}
		internal DateTime AuthUserLockedDateTime
		{
			get { return m_authUserLockedDateTime; }
		}

		/// <summary>
		/// Login attempts - functions only called from USRExaminer.CheckUser - synced!
		/// </summary>
		internal void Auth_Reset()
		{
			// Clears the count, the flag and the timestamp together under the interlock lock.
			lock (m_muxInterlock) {
				m_authLoginAttemptCount = 0;
				m_authUserLocked = false;
				m_authUserLockedDateTime = DateTime.MinValue;
			}
		}

		// With UMMain.LoginAttempts at 3, the third counted failure locks the user; at 0 or below
		// the count still grows but never locks.
		internal void Auth_IncrementLoginAttemptCount(string a_wrongPwd)
		{
			bool bLockedNow = false;
			lock (m_muxInterlock) {
				// An already locked user is not counted further, so the lock time stays the time
				// of the first lock.
				if (m_authUserLocked) { return; }
				if (ObjectGuid == ATServices.UserXSAtlasAdminGuid) {
					// For the admin guid, a blank wrong password or the literal "admin" is not
					// counted.
					if (string.IsNullOrWhiteSpace(a_wrongPwd) || a_wrongPwd == "admin") { return; }
				} else if (ObjectGuid == ATServices.UserXSExternalSystemAccessGuid || ObjectGuid == ATServices.UserXSTSPSystemAccessGuid || ObjectGuid == ATServices.UserXSTSPPrivateSystemAccessGuid) {
					// These system-access accounts are never counted or locked.
					return;
				}
				m_authLoginAttemptCount++;
				if (UMMain.LoginAttempts > 0 && m_authLoginAttemptCount >= UMMain.LoginAttempts) {
					bLockedNow = true;
					m_authUserLocked = true;
					m_authUserLockedDateTime = DateTime.UtcNow;
				}
			}
			// The change-log entry is written outside the lock, so logging does not hold up other
			// threads waiting on it.
			if (bLockedNow) {
				try {
					// The lambda reads FirstName, LastName, IsAdmin and ParentObjectGuid when the
					// task runs, not when it is queued; failures inside it are caught in
					// AddToChangeLog_UserLocked.
					Task.Run(() => AddToChangeLog_UserLocked(FirstName, LastName, IsAdmin, ParentObjectGuid, a_wrongPwd));
				} catch (Exception ex) {
					UserLogServices.LOG_WARNING("USRUser.Auth_IncrementLoginAttemptCount", "ids_EmptyResource", new object[] { "Cannot start task. Exception: " + ex.Message });
				}
			}
		}

        // Formats the lock message in the server language with the user name and the timeout in
        // minutes, builds the location path from the admin flag, and adds the wrong-password text
        // only when a_wrongPwd is not null.
        private static void AddToChangeLog_UserLocked(string a_FirstName, string a_LastName, bool a_IsAdmin, ATGuid a_ParentObjectGuid, string a_wrongPwd)
        {
            try
            {
                var ci = CultureInfo.CreateSpecificCulture(ATUserLanguageManager.Instance.GetServerLanguage());
                string msg = string.Format(ATResourceServices.GetString("AtlasSrv", "ids_UserTemporaryLocked", ci), ATUserCltServices.BuildUserName(a_FirstName, a_LastName), UMMain.TimeoutWrongLoginMinutes);
                ATVisualActionLogging.Log(
                    "UserLocked",
                    "System",
                    msg,
                    (a_IsAdmin) ?
                        ATResourceServices.GetString("AtlasSrv", "ids_NameSystemSettingsContainer", ci) + " > " + ATResourceServices.GetString("AtlasSrv", "ids_nameAdminContainer", ci) :
                        ATResourceServices.GetString("AtlasSrv", "ids_FolderOrganisation", ci) + " > " + UMMain.Instance.ConfigGroupGetPath(a_ParentObjectGuid),
                    a_wrongPwd == null ? null : ATResourceServices.GetString("AtlasSrv", "ids_WrongPassword", ci),
                    true);
            }
            catch(Exception ex)
            {
                // Any failure while logging is reduced to a debug log line and not rethrown.
                UserLogServices.LOG_DEBUG("USRUser.AddToChangeLog_UserLocked", "Cannot add change log entry. Exception: " + ex.Message);
            }
        }

        // Success and failure entries differ only in the resource used and in the exception
        // message passed to AddToChangeLog.
        internal void AddToChangeLog_UserRelationshipReset(string a_admin, bool a_bRoleSuperadmin, CultureInfo a_ci, Exception a_ex)
		{
			AddToChangeLog(a_admin, a_bRoleSuperadmin, a_ci, "UserRelationshipReset", "ids_UserRelationshipResetToDefault", "ids_UserRelationshipResetToDefaultException", a_ex);
		}
		internal void AddToChangeLog_UserResetPassword(string a_admin, bool a_bRoleSuperadmin, CultureInfo a_ci, Exception a_ex)
		{
			AddToChangeLog(a_admin, a_bRoleSuperadmin, a_ci, "UserResetPassword", "ids_UserResetPassword", "ids_UserResetPasswordException", a_ex);
		}
		internal void AddToChangeLog_UserSendPassword(string a_admin, bool a_bRoleSuperadmin, CultureInfo a_ci, Exception a_ex)
		{
			AddToChangeLog(a_admin, a_bRoleSuperadmin, a_ci, "UserResetPassword", "ids_UserSendPassword", "ids_UserSendPasswordException", a_ex);
		}


		// With no exception, the success resource gets the user name and the detail is empty; with
		// one, the failure resource also gets the exception message, which is repeated as the
		// detail.
		private void AddToChangeLog(string a_admin, bool a_bRoleSuperadmin, CultureInfo a_ci, string a_actionID, string a_resourceOK, string a_resourceEx, Exception a_ex)
		{
			try {
				if (a_ex == null) {
					ATVisualActionLogging.Log(
					a_actionID,
					a_admin,
						string.Format(ATResourceServices.GetString("AtlasSrv", a_resourceOK, a_ci), ATUserCltServices.BuildUserName(FirstName, LastName)),
					(IsAdmin) ?
						ATResourceServices.GetString("AtlasSrv", "ids_NameSystemSettingsContainer", a_ci) + " > " + ATResourceServices.GetString("AtlasSrv", "ids_nameAdminContainer", a_ci) :
						ATResourceServices.GetString("AtlasSrv", "ids_FolderOrganisation", a_ci) + " > " + UMMain.Instance.ConfigGroupGetPath(ParentObjectGuid),
					string.Empty, a_bRoleSuperadmin);
				} else {
					ATVisualActionLogging.Log(
					a_actionID,
					a_admin,
						string.Format(ATResourceServices.GetString("AtlasSrv", a_resourceEx, a_ci), ATUserCltServices.BuildUserName(FirstName, LastName), a_ex.Message),
					(IsAdmin) ?
						ATResourceServices.GetString("AtlasSrv", "ids_NameSystemSettingsContainer", a_ci) + " > " + ATResourceServices.GetString("AtlasSrv", "ids_nameAdminContainer", a_ci) :
						ATResourceServices.GetString("AtlasSrv", "ids_FolderOrganisation", a_ci) + " > " + UMMain.Instance.ConfigGroupGetPath(ParentObjectGuid),
					a_ex.Message, a_bRoleSuperadmin);

				}
			}
			catch (Exception ex)
			{
                // Logging failures never reach the caller.
                UserLogServices.LOG_DEBUG("USRUser.AddToChangeLog", "Cannot add change log entry. Exception: " + ex.Message);
            }
		}

		// Throws ATUserExceptionInterlock while the permanent flag is set; the description is read
		// but not used here.
		internal void Auth_CheckUserLockedPermanent()
		{
			bool bLock; string descr;
			GetInterlock(out bLock, out descr);
			if (bLock) {
				throw new ATUserExceptionInterlock(ResX.Ids_ExceptionUserLockedPermanentObj);
			}
		}
		// With a 15-minute timeout, a user locked 10 minutes ago gets an exception, while one
		// locked 16 minutes ago is reset and let through.
		internal void Auth_CheckUserLockedTemporary()
		{
			lock (m_muxInterlock) {
				if (!m_authUserLocked) { return; }
				double minutesLocked = (DateTime.UtcNow - m_authUserLockedDateTime).TotalMinutes;
				if (minutesLocked < UMMain.TimeoutWrongLoginMinutes) {
					throw new ATUserException(ResX.Ids_ExceptionLoginObj) { HResult = new ATHResult(1538) };
				}
				// Auth_Reset takes m_muxInterlock again on the same thread, which the reentrant
				// monitor allows.
				this.Auth_Reset();
			}
		}

		// Any relationship type not listed gives the empty guid.
		internal ATGuid GetRelationshipRoleHolder(ATUserRelationshipType aRelationship)
		{
			switch (aRelationship) {
				case ATUserRelationshipType.Assistant: return m_rhAssistant;			
				case ATUserRelationshipType.BlockedPerson: return m_rhBlockedPerson;
				case ATUserRelationshipType.Coworker: return m_rhCoworker;
				case ATUserRelationshipType.ExternalPerson: return m_rhExternalPerson;
				case ATUserRelationshipType.Friend: return m_rhFriend;
				case ATUserRelationshipType.TeamMember: return m_rhTeamMember;
				case ATUserRelationshipType.UnknownPerson: return m_rhUnknownPerson;
				default: return ATGuid.EmptyGuid();
			}
		}
		// Any relationship type not listed is ignored; no lock is taken.
		internal void SetRelationshipRoleHolder(ATUserRelationshipType aRelationship, ATGuid aRoleHolderGuid)
		{
			switch (aRelationship) {
				case ATUserRelationshipType.Assistant: m_rhAssistant = aRoleHolderGuid; return;
				case ATUserRelationshipType.BlockedPerson: m_rhBlockedPerson = aRoleHolderGuid; return;
				case ATUserRelationshipType.Coworker: m_rhCoworker = aRoleHolderGuid; return;
				case ATUserRelationshipType.ExternalPerson: m_rhExternalPerson = aRoleHolderGuid; return;
				case ATUserRelationshipType.Friend: m_rhFriend = aRoleHolderGuid; return;
				case ATUserRelationshipType.TeamMember: m_rhTeamMember = aRoleHolderGuid; return;
				case ATUserRelationshipType.UnknownPerson: m_rhUnknownPerson = aRoleHolderGuid; return;
			}
		}

		// Null or empty passes; other values must match a supported language key once lower-cased
		// with the current culture, or ATUserException is thrown.
		internal static void CheckUserLanguage(string aLanguage)
		{
			if(string.IsNullOrEmpty(aLanguage))
			{
				return;
			}

			if (ATUserLanguageManager.Instance.GetSupportedLanguages().ContainsKey(aLanguage.ToLower()))
			{
				return;
			}

			throw new ATUserException(ResX.Ids_NotSupportedLanguageObj(aLanguage));
		}
	#endregion

		#region ***** AccountName / XmppAddress / UserKey (cached AccNmFull db GUID)
		// The address form also checks the user-key format, while the account form below passes no
		// key and skips that check.
		internal static string CheckUserAccountNameAndXmppAddress(ATGuid aUserGuid, string aAccountName, string aXmppAddress, string aUserKey, bool aIsAdmin, bool aInternalUser)
		{
			return CheckUserAccountNameAndXmppAddress(false, aUserGuid, aAccountName, aXmppAddress, aUserKey, aIsAdmin, aInternalUser);
		}
		internal static string CheckUserAccountNameAndXmppAccount(ATGuid aUserGuid, string aAccountName, string aXmppAccount, bool aIsAdmin, bool aInternalUser)
		{
			return CheckUserAccountNameAndXmppAddress(true, aUserGuid, aAccountName, aXmppAccount, null, aIsAdmin, aInternalUser);
		}


		// Normal users need a valid XMPP value, an account name that parses as user@host with the
		// host equal to the cached domain, and a match between the two; the bare user part is
		// returned. Admin and internal users need a non-empty account without '@' and an empty
		// XMPP value.
		static string CheckUserAccountNameAndXmppAddress(bool a_account, ATGuid aUserGuid, string aAccountName, string /* AccountName or XmppAccount */ aXmppAddressOrAccount, string aUserKey, bool aIsAdmin, bool aInternalUser)
		{
			if (!aIsAdmin && !aInternalUser) {
				try {
					if (!ATValidation.IsValidUri(aXmppAddressOrAccount, true)) {
						// Thrown inside the try so that the catch below turns this and any
						// validation exception into Ids_InvalidXmppAddress.
						throw new ArgumentException(); // outer handler
					}
				}
				catch {
					throw new ATUserException(ResX.Ids_InvalidXmppAddress);
				}

				string xmppUser = string.Empty, xmppDomain = string.Empty;
				try {
					if (!ATValidation.IsValidUri(aAccountName, true)) {
						throw new ArgumentException(); // inner handler
					}
					// MailAddress splits the text into user and host and throws on malformed
					// input, which the catch maps to Ids_InvalidAccountName.
					var addr = new MailAddress(aAccountName);
					xmppUser = addr.User;
					xmppDomain = addr.Host;
					if (string.IsNullOrWhiteSpace(xmppUser)) {
						throw new ArgumentException();  // inner handler
					}
				}
				catch {
					throw new ATUserException(ResX.Ids_InvalidAccountName);
				}
				// For account "user1@D", with the cached domain "d", this passes because the
				// comparison ignores case.
				if (!string.Equals(xmppDomain, UMMain.GetXmppDomainFromCache(), StringComparison.CurrentCultureIgnoreCase)) {
					throw new ATUserException(ResX.Ids_InvalidAccountDomain);
				}
				// Under UserKeyConst the address must equal the one built from guid, user part and
				// key; otherwise the XMPP value must equal the full account name.
				if (!a_account && UMMain.Instance.UserXmppFormat == ATUserXmppFormat.UserKeyConst) {
					if (!string.Equals(aXmppAddressOrAccount, FormatXmppAddress(aUserGuid, xmppUser, aUserKey, aIsAdmin, aInternalUser), StringComparison.CurrentCultureIgnoreCase)) {
						throw new ATUserException(ResX.Ids_InvalidXmppAddress);
					}
				} else {
					if (!string.Equals(aAccountName, aXmppAddressOrAccount, StringComparison.CurrentCultureIgnoreCase)) {
						throw new ATUserException(ResX.Ids_NotEqualAccountNameAndXmppAddress);
					}
				}
				return xmppUser;
			} else {
				if (string.IsNullOrEmpty(aAccountName)) {
					throw new ATUserException(ResX.Ids_InvalidAccountName);
				}
				if (aAccountName.Contains("@")) {
					throw new ATUserException(ResX.Ids_InvalidAccountNameAdmin);
				}
				// aXmppAddressOrAccount must not be null here, because its Length is read.
				if (aXmppAddressOrAccount.Length > 0) {
					throw new ATUserException(ResX.Ids_XmppAddressMustBeEmpty);
				}
				return aAccountName;
			}
		}

		// Rebuilds all three values at once with the given domain; a later AccountNameDb
		// assignment clears them, and the lazy rebuild then uses the cached domain instead.
		internal void XmppDomainChanged(string aNewDomain)
		{
			lock (m_accountNameDbLock) {
				m_accountNameFull = FormatFullAccount(ObjectGuid, m_accountNameDb, m_isAdmin, m_internalUser, aNewDomain);
				m_xmppAddress = FormatXmppAddress(ObjectGuid, m_accountNameDb, m_userKey, m_isAdmin, m_internalUser, aNewDomain);
				m_xmppAccount = FormatXmppAccount(ObjectGuid, m_accountNameDb, m_isAdmin, m_internalUser, aNewDomain);
            }
        }
        #endregion

        #region ***** Convert USRUser to/from ATEntityContact *****

        // Overwrites every listed field; fields the user has no data for are set to empty strings
        // and the birthday to null.
        internal void CopyDataTo(EfCommonContactData a_contactData)
        {
            if (a_contactData == null)
            {
                throw new ArgumentNullException(nameof(a_contactData));
            }
            a_contactData.DisplayName = ATUserCltServices.BuildUserName(FirstName, LastName);
            a_contactData.FirstName = FirstName;
            a_contactData.Name = LastName;
            a_contactData.Position = Position;
            a_contactData.Salutation = Salutation;
            a_contactData.Title = Title;
            a_contactData.Birthday = null;
            a_contactData.Company = Company;
            a_contactData.Department = Department;

            a_contactData.Street = Street;
            a_contactData.PostalCode = PostalCode;
            a_contactData.City = City;
            a_contactData.Country = Country;

            // The office number goes to CnoCompany, the home phone to CnoPrivate and the
            // home-office number to CnoOther.
            a_contactData.CnoCompany = TelephoneNumber;
            a_contactData.CnoMobile = MobileTelephoneNumber;
            a_contactData.CnoPrivate = HomePhoneNumber;
            a_contactData.CnoOther = HomeOfficeNumber;
            a_contactData.CnoOther2 = String.Empty;
            a_contactData.CnoFax = FaxNumber;
            a_contactData.CnoFax2 = String.Empty;
            a_contactData.EMail1 = Email;
            a_contactData.EMail2 = String.Empty;
            a_contactData.EMail3 = String.Empty;
            a_contactData.Web = String.Empty;

            a_contactData.XmppAddress = XmppAddress;
            a_contactData.Note = String.Empty;
        }

        // Returns the user's value when it differs from the stored one and sets bChanged; the flag
        // is never reset, so it gathers changes over a series of calls.
        private string CheckContactDataField(string from, ref bool bChanged, string value)
        {
            if (from != value)
            {
                bChanged = true;
                return from;
            }
            else
            {
                return value;
            }
        }

        // The parameters hide the properties of the same names; with the title format and Title
        // "Dr", the display name becomes "Dr " followed by the built name.
        private string CheckContactDataDisplayName(string FirstName, string LastName, string Title, ref bool bChanged, string value, ATConfigFile.EnFormatUserDisplayName formatUserDisplayName)
        {
            string displayName = ATUserCltServices.BuildUserName(FirstName, LastName);
            if (formatUserDisplayName == ATConfigFile.EnFormatUserDisplayName.First_last_name_with_title && !string.IsNullOrWhiteSpace(Title))
            {
              displayName = Title + " " + displayName;
            }

            return CheckContactDataField(displayName, ref bChanged, value);
        }

        // A hidden number is always stored as empty, and bChanged is set only if something was
        // stored before, so hiding an already empty number reports no change.
        private string CheckContactDataPhoneNumber(string from, ref bool bChanged, string value, bool hideNumber)
        {
            if (hideNumber)
            {
                if (!String.IsNullOrEmpty(value))
                {
                    bChanged = true;
                }

                return String.Empty;
            }
            else
            {
                if (from != value)
                {
                    bChanged = true;
                    return from;
                }
                else
                {
                    return value;
                }
            }
        }

        // Brings each stored contact field up to the user's current value and returns true if any
        // field differed; only the properties of efUserContact change, and the reference is left
        // as it is.
        internal bool EfIsUserContactChanged(ref EfUserContact efUserContact, ATConfigFile.EnHideUserPhoneNumber hideUserPhoneNumber, ATConfigFile.EnFormatUserDisplayName formatUserDisplayName)
        {
            if (efUserContact == null)
            {
                throw new ArgumentNullException(nameof(efUserContact));
            }

            bool bComChanged = false;

            // The title prefix depends on formatUserDisplayName, so a change of that setting alone
            // reports a change.
            efUserContact.DisplayName = CheckContactDataDisplayName(FirstName, LastName, Title, 
                                                                    ref bComChanged, efUserContact.DisplayName, formatUserDisplayName);
            efUserContact.FirstName = CheckContactDataField(FirstName, ref bComChanged, efUserContact.FirstName);
            efUserContact.Name = CheckContactDataField(LastName, ref bComChanged, efUserContact.Name);
            efUserContact.Title = CheckContactDataField(Title, ref bComChanged, efUserContact.Title);
            efUserContact.Position = CheckContactDataField(Position, ref bComChanged, efUserContact.Position);
            efUserContact.Salutation = CheckContactDataField(Salutation, ref bComChanged, efUserContact.Salutation);
            efUserContact.Company = CheckContactDataField(Company, ref bComChanged, efUserContact.Company);
            efUserContact.Department = CheckContactDataField(Department, ref bComChanged, efUserContact.Department);
            efUserContact.Street = CheckContactDataField(Street, ref bComChanged, efUserContact.Street);
            efUserContact.PostalCode = CheckContactDataField(PostalCode, ref bComChanged, efUserContact.PostalCode);
            efUserContact.City = CheckContactDataField(City, ref bComChanged, efUserContact.City);
            efUserContact.Country = CheckContactDataField(Country, ref bComChanged, efUserContact.Country);
            efUserContact.CnoCompany = CheckContactDataField(TelephoneNumber, ref bComChanged, efUserContact.CnoCompany);
            // The mobile, private and other numbers can be hidden by the flags, while the company
            // number and fax are always copied.
            efUserContact.CnoMobile = CheckContactDataPhoneNumber(MobileTelephoneNumber, ref bComChanged, efUserContact.CnoMobile,
                                                                     hideUserPhoneNumber.HasFlag(ATConfigFile.EnHideUserPhoneNumber.Mobile));
            efUserContact.CnoPrivate = CheckContactDataPhoneNumber(HomePhoneNumber, ref bComChanged, efUserContact.CnoPrivate,
                                                                     hideUserPhoneNumber.HasFlag(ATConfigFile.EnHideUserPhoneNumber.Private));
            efUserContact.CnoOther = CheckContactDataPhoneNumber(HomeOfficeNumber, ref bComChanged, efUserContact.CnoOther,
                                                                     hideUserPhoneNumber.HasFlag(ATConfigFile.EnHideUserPhoneNumber.Other));

            efUserContact.CnoFax = CheckContactDataField(FaxNumber, ref bComChanged, efUserContact.CnoFax);
            efUserContact.EMail1 = CheckContactDataField(Email, ref bComChanged, efUserContact.EMail1);
            // Reading XmppAddress and XmppAccount may build and cache them at this point.
            efUserContact.XmppAddress = CheckContactDataField(XmppAddress, ref bComChanged, efUserContact.XmppAddress);
            efUserContact.XmppAccount = CheckContactDataField(XmppAccount, ref bComChanged, efUserContact.XmppAccount);
            efUserContact.SortPrefix = CheckContactDataField(SortPrefix, ref bComChanged, efUserContact.SortPrefix);
            efUserContact.ProviderInfo = CheckContactDataField(ProviderInfo, ref bComChanged, efUserContact.ProviderInfo);

            return bComChanged;
        }
        #endregion

        #region ***** change ctor's and other non interface functions *****

        #region Static

        // A blank account gives "" unless a_initWithGuid is true, in which case the guid text is
        // used and an empty guid throws; non-admin users then get "@" and the domain appended.
        internal static string FormatFullAccount(ATGuid a_userGuid, string a_dbAccount, bool a_isAdmin, bool a_internalUser, string a_domain = null, bool a_initWithGuid = false)
        {
            if (string.IsNullOrWhiteSpace(a_dbAccount)) {
                if (!a_initWithGuid) { return string.Empty; }
                if (a_userGuid.IsEmptyGuid) { throw new ArgumentOutOfRangeException(nameof(a_userGuid)); }
                a_dbAccount = a_userGuid.ToString();
            }
            // The bitwise | on booleans gives the same result as || here.
            if (a_isAdmin | a_internalUser) { return a_dbAccount; } else { return a_dbAccount + "@" + (a_domain ?? UMMain.GetXmppDomainFromCache()); }
        }

        // Auto-detection is on, so an account name that already carries "@domain" is accepted.
        internal static string FormatXmppAddress(ATUserSerial a_user, string a_userKey)
        {
            if (a_user == null) { return string.Empty; }
            return FormatXmppAddress(a_user.ObjectGuid, a_user.AccountName, a_userKey, a_user.IsAdmin, a_user.InternalUser, null, true);
        }
        /// <summary>
        /// 
        /// For inner use only for fast user read or from inside ATUser+DB (not a public interface)
        /// 
        /// </summary>
        internal static string FormatXmppAddress(ATGuid a_userGuid, string a_dbAccount, string a_userKey, bool a_isAdmin, bool a_internalUser, string a_domain = null, bool a_autoDetectAccountFormat=false)
        {
            return FormatXmpp(false, a_userGuid, a_dbAccount, a_userKey, a_isAdmin, a_internalUser, a_domain, a_autoDetectAccountFormat);
        }

        // Auto-detection is on here as well, so the serial's account name may include a domain.
        internal static string FormatXmppAccount(ATUserSerial a_user)
        {
            if (a_user == null) { return string.Empty; }
            return FormatXmppAccount(a_user.ObjectGuid, a_user.AccountName, a_user.IsAdmin, a_user.InternalUser, null, true);
        }
        /// <summary>
        /// 
        /// For inner use only for fast user read or from inside ATUser+DB (not a public interface)
        /// 
        /// </summary>
        internal static string FormatXmppAccount(ATGuid a_userGuid, string a_dbAccount, bool a_isAdmin, bool a_internalUser, string a_domain = null, bool a_autoDetectAccountFormat = false)
        {
            return FormatXmpp(true, a_userGuid, a_dbAccount, null, a_isAdmin, a_internalUser, a_domain, a_autoDetectAccountFormat);
        }

        // Admin and internal users get "". With auto-detection, "@x" becomes an empty account and
        // "user1@d" becomes "user1"; any '@' still left after that throws.
        static string FormatXmpp(bool a_account, ATGuid a_userGuid, string a_dbAccount, string a_userKey, bool a_isAdmin, bool a_internalUser, string a_domain, bool a_autoDetectAccountFormat)
        {
            if (a_isAdmin | a_internalUser) {
                return string.Empty;
            }
            // Without auto-detection, an account containing '@' fails the check below; a null
            // account throws as soon as Contains is called.
            if (a_autoDetectAccountFormat && a_dbAccount.Contains("@")) {
                // two things: AccountName vs XmppAddress, UserName+Domain vs User+Authority
                if (a_dbAccount.StartsWith("@")) {
                    a_dbAccount = string.Empty;
                } else {
                    if (!ATUri.TryParse(a_dbAccount, ATUri.UriKind.UserInfo, out var uri)) {
                        throw new ArgumentOutOfRangeException("a_dbAccount");
                    }
                    a_dbAccount = uri.UserInfo;
                }
            }
            if (a_dbAccount.Contains("@")) { throw new ArgumentOutOfRangeException(nameof(a_dbAccount)); }

            // The key-based format applies only to the address; an account always takes the
            // user@domain form.
            if (!a_account && UMMain.Instance.UserXmppFormat == ATUserXmppFormat.UserKeyConst) {
                if (a_userGuid.IsEmptyGuid) { throw new ArgumentOutOfRangeException(nameof(a_userGuid)); }
                // When the account text is the user's own guid, the const address is built without
                // the key.
                if (ATGuid.TryParse(a_dbAccount, out var dbAccGUId) && a_userGuid == dbAccGUId) {
                    return ATUserCltServices.ToXPhoneUserConstXmpp(a_userGuid, true, null); // ignores key
                } else {
                    return ATUserCltServices.ToXPhoneUserConstXmpp(a_userGuid, false, a_userKey);
                }
            } else {
                // For account "user1", this gives "user1@" plus a_domain, or the cached XMPP
                // domain when a_domain is null.
                return a_dbAccount + "@" + (a_domain ?? UMMain.GetXmppDomainFromCache());
            }
        }
		#endregion

        #region Statistics / Trace functions
        // Reading XmppAddress and XmppAccount here may build and cache them; for admin and
        // internal users both appear empty.
        public string Trace(bool a_withGuid = true)
        {
            if (a_withGuid) {
                return $"User({ObjectGuid}, {XmppAddress}, {XmppAccount}, {UserType})";
            } else {
                return $"User({XmppAddress}, {XmppAccount}, {UserType})";
            }
        }
		#endregion
		#endregion
	}
}
