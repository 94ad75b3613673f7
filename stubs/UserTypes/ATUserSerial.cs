// Stand-in for the host server's user serial: the plain, serialisable copy of a user that travels
// between the server and its clients, and the interface through which a server-side user object
// fills it (the component's user class implements the iif_* members).
using System;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas
{
  // Read-only view of a user for ATUserSerial.CreateInstance. The iif_* members return copies or
  // immutable values; ObjectGuid, ParentObjectGuid, ObjectName, Description and ModifyTimeStamp come
  // from the directory base class, IsAdmin/AdminRole/RelationshipRole/IsWebUser/IsCallCenterUser
  // from the user class itself.
  public interface IUserSerialInit
  {
    ATGuid ObjectGuid { get; }
    ATGuid ParentObjectGuid { get; }
    string ObjectName { get; }
    string Description { get; }
    DateTime ModifyTimeStamp { get; }
    bool IsAdmin { get; }
    int AdminRole { get; }
    int RelationshipRole { get; }
    bool IsWebUser { get; }
    bool IsCallCenterUser { get; }

    string iif_AccountName { get; }
    string iif_XmppAddress { get; }
    string iif_XmppAccount { get; }
    string iif_ReadableDN { get; }
    string iif_DN { get; }
    string iif_FirstName { get; }
    string iif_LastName { get; }
    string iif_LastLoginDate { get; }
    string iif_Language { get; }
    ATGuid iif_PrivateContainer { get; }
    ATGuid iif_PublicContainer { get; }
    ATGuid iif_OwnSettings { get; }
    bool iif_HasPhoto { get; }
    ATPrivilegeBits iif_PrivilegeBits { get; }
    void iif_GetInterlock(out bool ar_bLock, out string ar_descr);
    ATSearchListString iif_ListOtherSystemIds { get; }
    string iif_TelephoneNumber { get; }
    string iif_MobileTelephoneNumber { get; }
    string iif_HomeOfficeNumber { get; }
    string iif_HomePhoneNumber { get; }
    string iif_FaxNumber { get; }
    bool iif_InternalUser { get; }
    bool iif_AllowDelete { get; }
    string iif_Email { get; }
    string iif_Title { get; }
    string iif_Salutation { get; }
    string iif_Position { get; }
    string iif_Department { get; }
    string iif_Company { get; }
    string iif_Street { get; }
    string iif_PostalCode { get; }
    string iif_City { get; }
    string iif_Country { get; }
    string iif_UserDefined1 { get; }
    string iif_UserDefined2 { get; }
    string iif_UserDefined3 { get; }
    string iif_UserDefined4 { get; }
    string iif_DesktopClientDisplayVersion { get; }
    string iif_MobileClientDisplayVersion { get; }
    string iif_WindowsSid { get; }
    ATUserSecurityMode iif_SecurityMode { get; }
    int iif_LoginMode { get; }
    string iif_RoomNumber { get; }
    string iif_SortPrefix { get; }
    string iif_ProviderInfo { get; }
  }

  // Text properties never hold null: the component trims and compares them without checks.
  [Serializable]
  public class ATUserSerial
  {
    private string m_objectName = string.Empty;
    private string m_readableDN = string.Empty;
    private string m_description = string.Empty;
    private string m_accountName = string.Empty;
    private string m_xmppAddress = string.Empty;
    private string m_xmppAccount = string.Empty;
    private string m_password = string.Empty;
    private string m_firstName = string.Empty;
    private string m_lastName = string.Empty;
    private string m_language = string.Empty;
    private string m_lastLoginDate = string.Empty;
    private string m_interlockDescr = string.Empty;
    private string m_telephoneNumber = string.Empty;
    private string m_mobileTelephoneNumber = string.Empty;
    private string m_homeOfficeNumber = string.Empty;
    private string m_homePhoneNumber = string.Empty;
    private string m_faxNumber = string.Empty;
    private string m_email = string.Empty;
    private string m_title = string.Empty;
    private string m_salutation = string.Empty;
    private string m_position = string.Empty;
    private string m_department = string.Empty;
    private string m_company = string.Empty;
    private string m_street = string.Empty;
    private string m_postalCode = string.Empty;
    private string m_city = string.Empty;
    private string m_country = string.Empty;
    private string m_userDefined1 = string.Empty;
    private string m_userDefined2 = string.Empty;
    private string m_userDefined3 = string.Empty;
    private string m_userDefined4 = string.Empty;
    private string m_desktopClientDisplayVersion = string.Empty;
    private string m_mobileClientDisplayVersion = string.Empty;
    private string m_windowsSid = string.Empty;
    private string m_roomNumber = string.Empty;
    private string m_sortPrefix = string.Empty;
    private string m_providerInfo = string.Empty;

    private ATUserSerial()
    {
    }

    // A new user that does not exist in the directory yet.
    public ATUserSerial(ATGuid parentObjectGuid, ATGuid objectGuid)
    {
      ParentObjectGuid = parentObjectGuid;
      ObjectGuid = objectGuid;
    }

    public ATGuid ObjectGuid { get; set; }
    public ATGuid ParentObjectGuid { get; set; }
    public string ObjectName { get => m_objectName; set => m_objectName = value ?? string.Empty; }
    public string ReadableDN { get => m_readableDN; set => m_readableDN = value ?? string.Empty; }
    public DateTime ModifyTimeStamp { get; set; }
    public string Description { get => m_description; set => m_description = value ?? string.Empty; }

    public bool IsAdmin { get; set; }
    public ATAdminRoleEnum AdminRole { get; set; }
    public bool InternalUser { get; set; }
    public bool IsWebUser { get; set; }
    public bool IsCallCenterUser { get; set; }
    public bool AllowDelete { get; set; } = true;
    public ATUserRelationshipRoleEnum RelationshipRole { get; set; }

    public string AccountName { get => m_accountName; set => m_accountName = value ?? string.Empty; }
    public string XmppAddress { get => m_xmppAddress; set => m_xmppAddress = value ?? string.Empty; }
    public string XmppAccount { get => m_xmppAccount; set => m_xmppAccount = value ?? string.Empty; }
    // Only set by a client that creates a user; a serial read from the server carries none.
    public string Password { get => m_password; set => m_password = value ?? string.Empty; }
    public int LoginMode { get; set; }
    public ATUserSecurityMode SecurityMode { get; set; }
    public string WindowsSid { get => m_windowsSid; set => m_windowsSid = value ?? string.Empty; }
    public ATSearchListString ListOtherSystemIds { get; set; } = new ATSearchListString();
    public ATPrivilegeBits PrivilegeBits { get; set; }

    public bool Interlock { get; set; }
    public string InterlockDescr { get => m_interlockDescr; set => m_interlockDescr = value ?? string.Empty; }
    public bool AuthUserLocked { get; set; }
    public DateTime AuthUserUnlockDateTime { get; set; }
    public string LastLoginDate { get => m_lastLoginDate; set => m_lastLoginDate = value ?? string.Empty; }

    public string FirstName { get => m_firstName; set => m_firstName = value ?? string.Empty; }
    public string LastName { get => m_lastName; set => m_lastName = value ?? string.Empty; }
    public string Language { get => m_language; set => m_language = value ?? string.Empty; }
    public bool HasPhoto { get; set; }
    public string TelephoneNumber { get => m_telephoneNumber; set => m_telephoneNumber = value ?? string.Empty; }
    public string MobileTelephoneNumber { get => m_mobileTelephoneNumber; set => m_mobileTelephoneNumber = value ?? string.Empty; }
    public string HomeOfficeNumber { get => m_homeOfficeNumber; set => m_homeOfficeNumber = value ?? string.Empty; }
    public string HomePhoneNumber { get => m_homePhoneNumber; set => m_homePhoneNumber = value ?? string.Empty; }
    public string FaxNumber { get => m_faxNumber; set => m_faxNumber = value ?? string.Empty; }
    public string Email { get => m_email; set => m_email = value ?? string.Empty; }
    public string Title { get => m_title; set => m_title = value ?? string.Empty; }
    public string Salutation { get => m_salutation; set => m_salutation = value ?? string.Empty; }
    public string Position { get => m_position; set => m_position = value ?? string.Empty; }
    public string Department { get => m_department; set => m_department = value ?? string.Empty; }
    public string Company { get => m_company; set => m_company = value ?? string.Empty; }
    public string Street { get => m_street; set => m_street = value ?? string.Empty; }
    public string PostalCode { get => m_postalCode; set => m_postalCode = value ?? string.Empty; }
    public string City { get => m_city; set => m_city = value ?? string.Empty; }
    public string Country { get => m_country; set => m_country = value ?? string.Empty; }
    public string RoomNumber { get => m_roomNumber; set => m_roomNumber = value ?? string.Empty; }
    public string SortPrefix { get => m_sortPrefix; set => m_sortPrefix = value ?? string.Empty; }
    public string ProviderInfo { get => m_providerInfo; set => m_providerInfo = value ?? string.Empty; }
    public string UserDefined1 { get => m_userDefined1; set => m_userDefined1 = value ?? string.Empty; }
    public string UserDefined2 { get => m_userDefined2; set => m_userDefined2 = value ?? string.Empty; }
    public string UserDefined3 { get => m_userDefined3; set => m_userDefined3 = value ?? string.Empty; }
    public string UserDefined4 { get => m_userDefined4; set => m_userDefined4 = value ?? string.Empty; }
    public string DesktopClientDisplayVersion { get => m_desktopClientDisplayVersion; set => m_desktopClientDisplayVersion = value ?? string.Empty; }
    public string MobileClientDisplayVersion { get => m_mobileClientDisplayVersion; set => m_mobileClientDisplayVersion = value ?? string.Empty; }

    public ATGuid PublicContainer { get; set; }
    public ATGuid PrivateContainer { get; set; }
    public ATGuid OwnSettings { get; set; }

    // Full copy of a user, including values that need a lookup (photo).
    public static ATUserSerial CreateInstance(IUserSerialInit a_user)
    {
      return Create(a_user, true);
    }

    // Copy for enumerations: the stored values only, nothing that needs a further lookup.
    public static ATUserSerial CreateInstanceEnumerate(IUserSerialInit a_user)
    {
      return Create(a_user, false);
    }

    private static ATUserSerial Create(IUserSerialInit a_user, bool a_withLookups)
    {
      if (a_user == null)
      {
        throw new ArgumentNullException(nameof(a_user));
      }
      var s = new ATUserSerial();
      s.ObjectGuid = a_user.ObjectGuid;
      s.ParentObjectGuid = a_user.ParentObjectGuid;
      s.Description = a_user.Description;
      s.ModifyTimeStamp = a_user.ModifyTimeStamp;
      s.IsAdmin = a_user.IsAdmin;
      s.AdminRole = (ATAdminRoleEnum)a_user.AdminRole;
      s.RelationshipRole = (ATUserRelationshipRoleEnum)a_user.RelationshipRole;
      s.IsWebUser = a_user.IsWebUser;
      s.IsCallCenterUser = a_user.IsCallCenterUser;

      s.AccountName = a_user.iif_AccountName;
      s.XmppAddress = a_user.iif_XmppAddress;
      s.XmppAccount = a_user.iif_XmppAccount;
      s.ReadableDN = a_user.iif_ReadableDN;
      s.FirstName = a_user.iif_FirstName;
      s.LastName = a_user.iif_LastName;
      // The display name of a user is built from its names; users without names (administrators
      // created by name only) keep their directory name.
      string name = ATUserCltServices.BuildUserName(s.FirstName, s.LastName);
      s.ObjectName = name.Length > 0 ? name : a_user.ObjectName;
      s.LastLoginDate = a_user.iif_LastLoginDate;
      s.Language = a_user.iif_Language;
      s.PrivateContainer = a_user.iif_PrivateContainer;
      s.PublicContainer = a_user.iif_PublicContainer;
      s.OwnSettings = a_user.iif_OwnSettings;
      s.HasPhoto = a_withLookups && a_user.iif_HasPhoto;
      s.PrivilegeBits = a_user.iif_PrivilegeBits;
      a_user.iif_GetInterlock(out bool locked, out string descr);
      s.Interlock = locked;
      s.InterlockDescr = descr;
      s.ListOtherSystemIds = a_user.iif_ListOtherSystemIds;
      s.TelephoneNumber = a_user.iif_TelephoneNumber;
      s.MobileTelephoneNumber = a_user.iif_MobileTelephoneNumber;
      s.HomeOfficeNumber = a_user.iif_HomeOfficeNumber;
      s.HomePhoneNumber = a_user.iif_HomePhoneNumber;
      s.FaxNumber = a_user.iif_FaxNumber;
      s.InternalUser = a_user.iif_InternalUser;
      s.AllowDelete = a_user.iif_AllowDelete;
      s.Email = a_user.iif_Email;
      s.Title = a_user.iif_Title;
      s.Salutation = a_user.iif_Salutation;
      s.Position = a_user.iif_Position;
      s.Department = a_user.iif_Department;
      s.Company = a_user.iif_Company;
      s.Street = a_user.iif_Street;
      s.PostalCode = a_user.iif_PostalCode;
      s.City = a_user.iif_City;
      s.Country = a_user.iif_Country;
      s.UserDefined1 = a_user.iif_UserDefined1;
      s.UserDefined2 = a_user.iif_UserDefined2;
      s.UserDefined3 = a_user.iif_UserDefined3;
      s.UserDefined4 = a_user.iif_UserDefined4;
      s.DesktopClientDisplayVersion = a_user.iif_DesktopClientDisplayVersion;
      s.MobileClientDisplayVersion = a_user.iif_MobileClientDisplayVersion;
      s.WindowsSid = a_user.iif_WindowsSid;
      s.SecurityMode = a_user.iif_SecurityMode;
      s.LoginMode = a_user.iif_LoginMode;
      s.RoomNumber = a_user.iif_RoomNumber;
      s.SortPrefix = a_user.iif_SortPrefix;
      s.ProviderInfo = a_user.iif_ProviderInfo;
      return s;
    }
  }
}
