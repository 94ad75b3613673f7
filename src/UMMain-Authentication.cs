/*
 * Implements the user manager's identity lookups, the forwarding of authentication calls, AD
 * proxy-address settings, remote event delivery, the mail/phone search caches and several branch
 * and config-group helpers. Every token and authentication call is passed to m_netAuthentication
 * together with Cfg, which also supplies the cached user and group maps that most lookups here
 * read. Setting changes are persisted through InternalUpdateGeneralSettings only when the value
 * actually changes. A keep-alive timer rebuilds the remote event connection whenever it is missing
 * or disconnected, and group-privilege changes are delivered to local handlers before being
 * forwarded remotely. Branch function lists are normalized against installed features and compared
 * to decide which server sections must be notified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Remoting.Channels;
using CALBEREL.Atlas.Base;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Cluster;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Connection;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Container.Resources;
using CALBEREL.Atlas.Crypto.Config;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Directory.BaseClasses;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.HealthManagement;
using CALBEREL.Atlas.Membership;
using CALBEREL.Atlas.Org;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.TeamDesk;
using CALBEREL.Atlas.Telephony;
using CALBEREL.Atlas.User.BaseClasses;
using CALBEREL.Atlas.User.Cache;
using CALBEREL.Atlas.User.Resources;
using CALBEREL.Atlas.User.Media;
using CALBEREL.Atlas.User.MIS;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.User.Multitenancy;
using CALBEREL.Atlas.User.XSCPermission;
using CALBEREL.Atlas.UserPhoto;
using CALBEREL.Atlas.UserPhoto.Resources;
using CALBEREL.Atlas.User.CTCP;
using CALBEREL.Atlas.User.AgentCluster;
using CALBEREL.Atlas.User.History;
using CALBEREL.Atlas.WCallback;
using System.ServiceModel;
using CALBEREL.Atlas.Faultservices.Helpers;
using CALBEREL.Atlas.Licenses;
using CALBEREL.Atlas.CloudConfig;
using CALBEREL.Atlas.Caching;

namespace CALBEREL.Atlas.User
{
  /// <summary>
  /// Umschließt Benutzerdaten in 1.0 XML Speicherung einer ATWCFUserManager-Instanz
  /// </summary>
  public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager,
    IATBranchRelationshipManager, IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager,
    IATCallCenterUserManager, IATNetAuthentication, IATSecUserManager, IATGeneralSettings, IATHealthClient
  {
    #region IATUserManager Members

    public bool GetUserInformation(ATGuid a_userId, ATUserIncludeFlag a_userIncludeFlag, out ATUserSecurityMode a_integrityMode,
      out ATUserLoginMode a_authentificationPackage, out string a_locale, out string a_fullname)
    {
      // The well-known system and anonymous IDs short-circuit with fixed placeholder values and
      // return true without a cache lookup.
      if (a_userId == ATServices.UserXSSystemGuid || a_userId == ATServices.UserXSAnonymGuid)
      {
        a_integrityMode = ATUserSecurityMode.None;
        a_authentificationPackage = ATUserLoginMode.None;
        a_locale = "";
        a_fullname = String.Empty;

        if (a_userId == ATServices.UserXSSystemGuid)
          a_fullname = "<system>";
        else if (a_userId == ATServices.UserXSAnonymGuid)
          a_fullname = "<anonymous>";

        return true;
      }

      // Default-Werte für Rückgabeparameter
      a_integrityMode = ATUserSecurityMode.None;
      // Lookups of other users default to Inactive, unlike the None returned for the well-known
      // IDs. On a false result the caller sees Inactive.
      a_authentificationPackage = ATUserLoginMode.Inactive;
      a_locale = "";
      a_fullname = "";

      // The include flag is passed to the cache, so a user outside the requested category counts
      // as not found.
      USRUser serial = Cfg.CollectUser.GetUserFromMap(a_userId, a_userIncludeFlag, false);

      if (serial == null)
        return false;

      a_authentificationPackage = (ATUserLoginMode)serial.LoginMode;
      a_integrityMode = serial.SecurityMode;

      // Group entries get a fixed "en" locale. Users get their language from the language manager.
      if (serial.UserType != ATSecurityAccessToken.UserTypeEnum.Group)
      {
        a_locale = ATUserLanguageManager.Instance.GetUserLanguage(a_userId);
      }
      else
        a_locale = "en";
        
      // The name is formatted as "Last, First". For example, LastName "Doe" and FirstName "Jane"
      // give "Doe, Jane".
      a_fullname = String.Format("{0}, {1}", serial.LastName, serial.FirstName);
      return true;
    }

    public ATGuid GetUserID(string a_account, ATUserIncludeFlag a_userIncludeFlag)
    {
      // A null or empty account, or an account that is not found, returns the empty GUID.
      if (!String.IsNullOrEmpty(a_account))
      {
        USRUser user = Cfg.Auth_UserGetAt(a_account, a_userIncludeFlag);

        if (user != null)
          return user.ObjectGuid;
      }

      return ATGuid.EmptyGuid();
    }

    #endregion

    #region IATNetAuthentication Members

    public CALBEREL.Atlas.Security.ATSecurityAccessToken GetSecurityAccessToken(string a_systemId)
    {
      // Every IATNetAuthentication member below forwards to m_netAuthentication and passes Cfg as
      // the source of users and credentials.
      return m_netAuthentication.GetSecurityAccessToken((IUMAuthentication)Cfg, a_systemId);
    }

    public string CreateAuthorizationToken(ATGuid a_userId)
    {
      return CreateAuthorizationToken(a_userId, 0);
    }

    public string CreateAuthorizationToken(ATGuid a_userId, int a_lifetimeMilliseconds)
    {
      // A lifetime of 0 selects SessionKeyTimeout. Any other value is passed through as is; for
      // example, 60000 stays 60000.
      return m_netAuthentication.CreateAuthorizationToken(a_userId, a_lifetimeMilliseconds == 0 ? m_this.SessionKeyTimeout : a_lifetimeMilliseconds);
    }

    public ATSecurityAccessToken GetSecurityAccessTokenFromAuthorizationToken(string a_sessionKey)
    {
      return m_netAuthentication.GetSecurityAccessTokenFromAuthorizationToken(Cfg, a_sessionKey);
    }

    public ATSecurityAccessToken GetSecurityAccessTokenSimple(string a_account, string a_pwd, ATUserIncludeFlag a_userIncludeFlag)
    {
      return m_netAuthentication.GetSecurityAccessTokenSimple(Cfg, a_account, a_pwd, a_userIncludeFlag);
    }

    public void WCFAuthenticateByAccountAndPassword(string aAccount, string aPwd, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
    {
      m_netAuthentication.WCFAuthenticateByAccountAndPassword(Cfg, aAccount, aPwd, out aToken, out aIdentity);
    }

    public int GrpcAuthenticateByAccountAndPassword(string aAccount, string aPwd, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
    {
      // Unlike the WCF variants, this one returns the delegate's int result to the caller.
      return m_netAuthentication.GrpcAuthenticateByAccountAndPassword(Cfg, aAccount, aPwd, out aToken, out aIdentity);
    }

    public void WCFGetAccessTokenByAccount(string aAccount, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
    {
      m_netAuthentication.WCFGetAccessTokenByAccount(Cfg, aAccount, out aToken, out aIdentity);
    }

    public void WCFGetAccessTokenByUserGuid(ATGuid aUserGuid, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
    {
      m_netAuthentication.WCFGetAccessTokenByUserGuid(Cfg, aUserGuid, out aToken, out aIdentity);
    }

    public void WCFGetAccessTokenBySid(string aSid, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
    {
      m_netAuthentication.WCFGetAccessTokenBySid(Cfg, aSid, out aToken, out aIdentity);
    }

    #endregion

    #region IATGeneralSettings Members

    public int GetVersion()
    {
      // Fixed settings version number.
      return 1;
    }

    public bool GetSyncADProxyAddressesFlag()
    {
      return m_generalSettings.SyncADProxyAddresses;
    }

    public void SetSyncADProxyAddressesFlag(bool val)
    {
      bool oldValue = m_generalSettings.SyncADProxyAddresses;

      // An unchanged value returns early, so nothing is persisted and no message is posted.
      if (oldValue == val)
        return;

      m_generalSettings.SyncADProxyAddresses = val;
      InternalUpdateGeneralSettings();
      // Only switching the flag on posts a user check message. Switching it off only persists the
      // setting.
      if (m_generalSettings.SyncADProxyAddresses)
        MISUpdater.PostUserCheckMessage();
    }

    public string GetSyncADProxyAddressesSID()
    {
      return m_generalSettings.SyncADProxyAddressesSID;
    }

    public void SetSyncADProxyAddressesSID(string sid)
    {
      string currentSID = m_generalSettings.SyncADProxyAddressesSID;

      // hasValueChanged treats null explicitly, so changing between null and a value is persisted,
      // while null to null is not.
      if (!hasValueChanged(currentSID, sid))
        return;

      m_generalSettings.SyncADProxyAddressesSID = sid;
      InternalUpdateGeneralSettings();
    }

    public StringCollection GetSyncADProxyAddressesDomainList()
    {
      return m_generalSettings.SyncADProxyAddressesDomainList;
    }

    public void SetSyncADProxyAddressesDomainList(StringCollection domains)
    {
      StringCollection currentDomains = m_generalSettings.SyncADProxyAddressesDomainList;

      // CollectionEquals ignores order. For example, {"a","b"} and {"b","a"} count as equal and
      // cause no write.
      if (CollectionEquals(currentDomains, domains))
        return;

      m_generalSettings.SyncADProxyAddressesDomainList = domains;
      InternalUpdateGeneralSettings();
    }

    /// <summary>
    /// The counts must match, and each string of the first collection must be contained in the
    /// second. StringCollection.Contains compares case-sensitively.
    /// </summary>
    bool CollectionEquals(StringCollection a_col1, StringCollection a_col2)
    {
      if (a_col1.Count != a_col2.Count)
      {
        return false;
      }

      foreach (string s in a_col1)
      {
        if (!a_col2.Contains(s))
          return false;
      }

      return true;
    }

    /// <summary>
    /// Returns false only when both values are null or String.Compare reports them equal.
    /// String.Compare is culture-aware and case-sensitive, so "A" versus "a" counts as a change.
    /// </summary>
    private static bool hasValueChanged(string s1, string s2)
    {
      if (s1 == null)
      {
        if (s2 == null)
          return false;
        else
          return true; // old == null, new != null
      }

      if (s2 == null)
        return true; // new == null, old != null;

      if (String.Compare(s1, s2) == 0)
        return false; // both are equal

      return true;
    }

    #endregion
    #region IATWebUserManager Members

    public ATUserXmppFormat GetUserXmppFormat()
    {
      return UserXmppFormat;
    }

    #endregion

    #region remote events

    /// <summary>
    /// Timer callback. When there is no connection or it is disconnected, the whole setup is torn
    /// down and rebuilt. If the rebuild throws, everything is torn down again so the next tick
    /// starts clean.
    /// </summary>
    private void OnKeepAliveTimer(object a_obj)
    {
      try
      {
        if ((null == m_EventConnection) || !m_EventConnection.IsConnected)
        {
          DeinitRemoteEvents();
          InitRemoteEvents();
        }
      }
      catch (System.Exception)
      {
        DeinitRemoteEvents();
      }
    }

    private void InitRemoteEvents()
    {
      try
      {
        ATClientConnector umcc = null;
        // Any exception while creating the connection, connecting or creating the event server
        // leaves both fields null. The keep-alive check then sees no connection and retries on its
        // next run.
        m_EventConnection = CALBEREL.Atlas.Telephony.ATTCltRoot.NewConnection(umcc.Unity, (IATLog)null);
        m_EventConnection.Connect(null);
        m_EventServer = ATTAuxSrvEventsServer.Create(m_EventConnection, ATTAuxSrvEventId.IATSecUserManager);
        // Removing the handler before adding it keeps it attached exactly once.
        m_EventServer.OnRegister -= m_EventServer_OnRegister;
        m_EventServer.OnRegister += m_EventServer_OnRegister;
        // The server is activated only after the register handler is attached.
        m_EventServer.Active = true;
      }
      catch (System.Exception)
      {
        m_EventConnection = null;
        m_EventServer = null;
        return;
      }
    }

    private void m_EventServer_OnRegister(ATTAuxSrvEventsServer a_aux, System.Collections.ArrayList a_keys, bool a_bRegister)
    {
      return;
    }

    /// <summary>
    /// The event server is deactivated before the connection is disconnected. The finally blocks
    /// clear each field even when deactivation or disconnection throws.
    /// </summary>
    private void DeinitRemoteEvents()
    {
      try
      {
        if (null != m_EventServer)
          m_EventServer.Active = false;
      }
      catch (System.Exception)
      {
      }
      finally
      {
        m_EventServer = null;
      }

      try
      {
        if (null != m_EventConnection)
          m_EventConnection.Disconnect(null);
      }
      catch (System.Exception)
      {
      }
      finally
      {
        m_EventConnection = null;
      }

      return;
    }

    /// <summary>
    /// Nothing is sent while no event server exists. Send errors are swallowed so local event
    /// delivery is not affected.
    /// </summary>
    private void FireRemoteEvent(string a_key, object a_args)
    {
      try
      {
        if (null != m_EventServer)
          m_EventServer.FireChange(a_key, enumAuxSrvFlags.FIRED_ON_OTHERS, a_args);
      }
      catch
      {
        return;
      }
    }

    /// <summary>
    /// The invocation list is copied under the lock and the handlers are called outside it, so
    /// handlers can subscribe or unsubscribe without deadlocking. A handler that throws is removed
    /// from the event. When there are no local listeners the method returns early, and the remote
    /// event is not fired either.
    /// </summary>
    public void FireOnGroupPrivilegeChanged(DateTime a_timeNow)
    {
      const string CLSNAME = "UserManager.FireOnGroupPrivilegeChanged";
      UserLogServices.LOG_DEBUGHIGH(CLSNAME, "Begin: Versende EmptyCache-Events {0}.", a_timeNow);
      try
      {
        Delegate[] arr = null;
        lock (m_muxEventGroupPrivilegeChanged)
        {
          if (EventOnGroupPrivilegeChanged == null)
          {
            UserLogServices.LOG_DEBUGHIGH(CLSNAME, "End: Versende EmptyCache-Events {0}. Keine Listeners.",
              a_timeNow);
            return;
          }
          arr = EventOnGroupPrivilegeChanged.GetInvocationList();
        }

        // Loop through all event handler methods.
        ATDelegateOnGroupPrivilegeChanged evH = null;
        foreach (Delegate handler in arr)
        {
          try
          {
            // evH is set before the call so the catch block can unsubscribe the delegate that just
            // failed.
            evH = (ATDelegateOnGroupPrivilegeChanged)handler;
            UserLogServices.LOG_DEBUGHIGH(CLSNAME, "Versende EmptyCache-Events {0}. Rufe Handler '{1}' auf.", 
              a_timeNow, handler.Method.Name);

            evH(a_timeNow);
          }
          catch (System.Exception ex)
          {
            UserLogServices.LOG_DEBUG(CLSNAME, "Exception: Versende EmptyCache-Events {0}. Event-Händler wird entfernt. '{1}'",
              a_timeNow, ex.Message);
            lock (m_muxEventGroupPrivilegeChanged)
            {
              if (EventOnGroupPrivilegeChanged != null)
              {
                try
                {
                  // Unsubscribing is done under the same lock used to copy the invocation list, so
                  // it cannot race with that snapshot.
                  EventOnGroupPrivilegeChanged -= evH;
                }
                catch (System.Exception exHandlerRemove)
                {
                  UserLogServices.LOG_DEBUG(CLSNAME, "Exception: Versende EmptyCache-Events {0}. Event-Händler konnte nicht entfernt werden. '{1}'.",
                    a_timeNow, exHandlerRemove.Message);
                }
              }
            }
          }
        }

        // The remote event is fired only after every local handler has run.
        FireRemoteEvent("IATSecUserManager.EventOnGroupPrivilegeChanged", a_timeNow);

      }
      catch (System.Exception ex)
      {
        UserLogServices.LOG_DEBUG(CLSNAME, "Exception: Versende EmptyCache-Events {0}. '{1}'",
              a_timeNow, ex.Message);
      }
      UserLogServices.LOG_DEBUGHIGH(CLSNAME, "End: Versende EmptyCache-Events {0}.", a_timeNow);
    }


    #endregion

    #region checkNull

    /// <summary>
    /// Logs under the caller-supplied source name and throws an ArgumentNullException without a
    /// parameter name.
    /// </summary>
    static internal void CheckNullArgumentWithException(object a_obj, string a_sLogDebugSource)
    {
      if (a_obj == null)
      {
        UserLogServices.LOG_DEBUG(a_sLogDebugSource, "Werfe ArgumentNullException.");
        throw new System.ArgumentNullException();
      }
    }

    #endregion




    #region private

    /// <summary>
    /// Both caches are cleared and rebuilt from all users, using the same filter as the incremental
    /// add path.
    /// </summary>
    internal void BuildSearchCache()
    {
      m_cacheMail.Clear();
      m_cachePhone.Clear();

      // Reload all users
      ATUserSerial[] users = (ATUserSerial[])UserGetAll(ATUserIncludeFlag.None).ToArray(typeof(ATUserSerial));
      foreach (ATUserSerial user in users)
      {
          if (ShouldInsertUserInSearchCache(user))
          {
              m_cacheMail.Add(user);
              m_cachePhone.Add(user);
          }
      }
    }

    private void RemoveUserFromSearchCache(ATUserSerial a_user)
    {
      m_cacheMail.Remove(a_user);
      m_cachePhone.Remove(a_user);
    }

    private void AddUserToSearchCache(ATUserSerial a_user)
    {
      if (ShouldInsertUserInSearchCache(a_user))
      {
          m_cacheMail.Add(a_user);
          m_cachePhone.Add(a_user);
      }
    }

    /// <summary>
    /// If the new version no longer qualifies, the old entry is removed rather than updated, so a
    /// user who becomes an admin drops out of both caches.
    /// </summary>
    private void UpdateUserInSearchCache(ATUserSerial a_olduser, ATUserSerial a_newUser)
    {
      if (ShouldInsertUserInSearchCache(a_newUser))
      {
          m_cacheMail.Update(a_olduser, a_newUser);
          m_cachePhone.Update(a_olduser, a_newUser);
      }
      else
        RemoveUserFromSearchCache(a_olduser);
    }

    public ATGuidCollection GetUserPerMail(string a_mail, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser)
    {
      // Mail lookups require the NormalUser flag. Other flag combinations get an empty collection.
      if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.NormalUser))
        return m_cacheMail[a_mail];
      else
        return new ATGuidCollection();
    }

    public ATGuidCollection GetUserPerTelephone(ATTCallNumber a_phoneNumber, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser)
    {
      // Phone lookups accept either NormalUser or SystemUser.
      if (ATUserServices.HasAnyFlag(a_userIncludeFlag, ATUserIncludeFlag.NormalUser | ATUserIncludeFlag.SystemUser))
        return m_cachePhone[a_phoneNumber];
      else
        return new ATGuidCollection();
    }

    public ATGuid GetOneUserPerMail(string a_mail, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser)
    {
        if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.NormalUser))
        return m_cacheMail.GetOne(a_mail);
      else
        return ATGuid.EmptyGuid();
    }

    public ATGuid GetOneUserPerTelephone(ATTCallNumber a_phoneNumber, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser)
    {

      if (ATUserServices.HasAnyFlag(a_userIncludeFlag, ATUserIncludeFlag.NormalUser | ATUserIncludeFlag.SystemUser))
        return m_cachePhone.GetOne(a_phoneNumber);
      else
        return ATGuid.EmptyGuid();
    }

    /// <summary>
    /// Admins are always excluded. Internal users are kept only if they are call-center users. For
    /// example, an internal call-center user is cached, while an internal non-call-center user is
    /// not.
    /// </summary>
    private bool ShouldInsertUserInSearchCache(ATUserSerial a_userSerial)
    {
      if (a_userSerial == null)
      {
          return false;
      }
      return !a_userSerial.IsAdmin &&
          (!a_userSerial.InternalUser || a_userSerial.IsCallCenterUser);
    }

    /// <summary>
    /// Returns the first value of the property, or "" if the property is missing or its first value
    /// is null.
    /// </summary>
    private string GetProperty(ATDirectoryObject aObj, string aPropertyName)
    {
      string retVal = "";
      ATDirectoryValue value = null;

      if (aObj.Properties.Names.Contains(aPropertyName))
      {
        value = aObj.Properties[aPropertyName].Values;

        if ((null != value) && (null != value.ValueArray) && (null != value.ValueArray[0]))
          retVal = value.ValueArray[0];
      }

      return retVal;
    }

    /// <summary>
    /// The first value is parsed with Convert.ToBoolean, for example "True" or "false". Text that
    /// cannot be parsed throws a FormatException. A missing property returns aDefault.
    /// </summary>
    private bool GetPropertyBool(ATDirectoryObject aObj, string aPropertyName, bool aDefault)
    {
      bool retVal = aDefault;
      ATDirectoryValue value = null;

      if (aObj.Properties.Names.Contains(aPropertyName))
      {
        value = aObj.Properties[aPropertyName].Values;

        if ((null != value) && (null != value.ValueArray) && (null != value.ValueArray[0]))
          retVal = Convert.ToBoolean(value.ValueArray[0]);
      }

      return retVal;
    }

    /// <summary>
    /// Reads the children of the admin container using the configured property and class name
    /// lists, and builds lightweight admin objects from the directory attributes.
    /// </summary>
    private List<ATAdministratorBase> LoadAdminObjectsFromDB()
    {
      const string CLSNAME = "UserManager.LoadAdminObjectsFromDB";
      ATDirectoryObjectDictionary collObjects = null;
      collObjects = ATDirectoryServices.GetChildObjects(ATServices.ContainerXSAdminGuid, m_adminPropertyNamesLoad, m_adminClassNamesLoad, false);

      List<ATAdministratorBase> adminCol = new List<ATAdministratorBase>();

      // A null or empty result returns an empty list, never null.
      if ((null == collObjects) || (0 == collObjects.Count))
        return adminCol;

      IEnumerator enumerator = collObjects.GetEnumerator();
      enumerator.Reset();

      while (enumerator.MoveNext())
      {
        ATDirectoryObject obj = enumerator.Current as ATDirectoryObject;
        if (null != obj)
        {
          ATGuid guid = obj.ObjectGuid;

          // Sicherheitsabfrage, falls versehentlich ein normaler User in der Administratoren-Kollektion austaucht.
          bool isAdmin = GetPropertyBool(obj, "calberelAtlas_user_isAdmin", true);

          // Because the flag defaults to true, only an explicit false marks the entry as a regular
          // user. Such an entry is logged and skipped.
          if (false == isAdmin)
          {
            UserLogServices.LOG_WARNING(CLSNAME, "ids_EmptyResource", "User object is stored as an administrator: " + guid.ToString());
            continue;
          }

          string firstName = GetProperty(obj, "givenName");
          string lastName = GetProperty(obj, "sn");
          string description = GetProperty(obj, "description");
          string accName = GetProperty(obj, "calberelAtlas_user_accountName");
          bool isLocked = GetPropertyBool(obj, "calberelAtlas_user_interlock", false);

          ATAdministratorBase obja = new ATAdministratorBase(guid);

          obja.AccountName = accName;
          obja.Description = description;
          obja.FirstName = firstName;
          obja.LastName = lastName;
          obja.Locked = isLocked;

          adminCol.Add(obja);
        }
      }

      return adminCol;
    }

    /// <summary>
    /// Loads every normal user listed in the map and keeps those with the admin flag. A user
    /// removed between listing and loading raises not-found and is skipped.
    /// </summary>
    private List<ATAdministratorBase> GetAllAdminsFromCacheByEnumerateUsers()
    {
      const string CLSNAME = "UserManager.GetAllAdminsFromCacheByEnumerateUsers";
      List<ATAdministratorBase> col = new List<ATAdministratorBase>();
      ATGuid[] guids = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
      if (null == guids || 0 == guids.Length)
      {
        UserLogServices.LOG_DEBUG(CLSNAME, "End: Keine Admins im Cache.");
        return col;
      }

      foreach (ATGuid guid in guids)
      {
        try
        {
          ATUserSerial userSerial = UserGet(guid, ATUserIncludeFlag.NormalUser, false);
          if ((null != userSerial) && userSerial.IsAdmin)
          {
            ATAdministrator admin = new ATAdministrator(userSerial.ObjectGuid);
            admin.CopyMembersFrom(userSerial);
            col.Add(admin);
          }
        }
        catch (ATUserExceptionUserNotFound)
        {
        }
      }
      return col;
    }

    private void AdaptBranchFunctions(ATBranch aBranch)
    {
      if (null == aBranch)
        throw new ArgumentNullException("aBranch");


      // Announcement is removed first and added back only if Voicemail is present, so it always
      // follows Voicemail.
      aBranch.Functions.Remove("Announcement");
      if (aBranch.Functions.Contains("Voicemail"))
        aBranch.Functions.Add("Announcement");

      // These four functions are added to every branch. Any duplicates are removed by the Distinct
      // call at the end.
      aBranch.Functions.Add("Language");
      aBranch.Functions.Add("Client");
      aBranch.Functions.Add("PasswordComplexity");
      aBranch.Functions.Add("ContactList");

      // Functions whose feature is not installed are dropped. Removing Voicemail also removes
      // Announcement. For example, ["Voicemail","Fax"] with only Voicemail installed ends as
      // Voicemail, Announcement, Language, Client, PasswordComplexity, ContactList.
      if (aBranch.Functions.Contains("Voicemail")) {
        if (!ATInstallation.HasFeature(ATInstallationFeatures.Voicemail))
        {
          aBranch.Functions.Remove("Voicemail");
          aBranch.Functions.Remove("Announcement");
        }
      }
      if (aBranch.Functions.Contains("Fax"))
      {
        if(!ATInstallation.HasFeature(ATInstallationFeatures.Fax))
          aBranch.Functions.Remove("Fax");
      }
      if (aBranch.Functions.Contains("Sms"))
      {
        if(!ATInstallation.HasFeature(ATInstallationFeatures.Sms))
          aBranch.Functions.Remove("Sms");
      }

      // Remove doubles
      aBranch.Functions = aBranch.Functions.Distinct().ToList();
    }

    /// <summary>
    /// prüft ob sich die Funktionen des Branches geändert haben. Dies wird benötigt um die Clients 
    /// bzw den Configserver per Event auf Updates zu triggern.
    /// </summary>
    private bool BranchFunctionsChanged(List<string> aOldFunctions, List<string> aNewFunctions, out CCServerSectionType a_sectionsChanged)
    {
      // Only functions known to ATWorkstationManager's branch list are compared; every other entry
      // is ignored.
      a_sectionsChanged = CCServerSectionType.None;

      // get alle FktNames außer die UM eigenen.
      HashSet<string> oldFunctions = new HashSet<string>(aOldFunctions.Intersect(ATWorkstationManager.GetBranchFunctions()));

      HashSet<string> newFunctions = new HashSet<string>(aNewFunctions.Intersect(ATWorkstationManager.GetBranchFunctions()));
      IEnumerable<string> oldAndNew = newFunctions.Intersect(oldFunctions);

      // Symmetric difference. For example, old {Fax, Telephony} and new {Telephony, Sms} give
      // {Fax, Sms}, which maps to SERVICES, SERVICES_FAX, SERVICES_SMS and CONFIG.
      List<string> differend = newFunctions.Union(oldFunctions).Except(oldAndNew).ToList();

      if (false == differend.Any())
        return false;

      foreach (string s in differend)
        a_sectionsChanged |= FunctionToServerSections(s);

      // Any real change also flags Client and CONFIG, even for functions that map to None.
      a_sectionsChanged |= CCServerSectionType.Client | CCServerSectionType.CONFIG;
      return true;
    }

    /// <summary>
    /// prüft ob sich die Funktionen des Branches geändert haben. Dies wird benötigt um die Clients 
    /// bzw den Configserver per Event auf Updates zu triggern.
    /// </summary>
    private bool ConfigGroupLicencedFunctionsChanged(List<string> aOldFunctions, List<string> aNewFunctions)
    {
      // get alle FktNames außer die UM eigenen.
      HashSet<string> oldFunctions = new HashSet<string>(aOldFunctions.Intersect(ATWorkstationManager.GetConfigGroupLicencedFunctions()));

      HashSet<string> newFunctions = new HashSet<string>(aNewFunctions.Intersect(ATWorkstationManager.GetConfigGroupLicencedFunctions()));
      IEnumerable<string> oldAndNew = newFunctions.Intersect(oldFunctions);

      // The same symmetric difference as in BranchFunctionsChanged, restricted to the config-group
      // licensed functions.
      List<string> differend = newFunctions.Union(oldFunctions).Except(oldAndNew).ToList();

      if (differend.Any())
        return true;

      // Besides real changes, a new set containing Client, Telephony or Federation always reports
      // a change, even when it is identical to the old set.
      if (newFunctions.Contains("Client"))
        return true; // Nur zum Schutz falls irgendwann die Funktion mal nicht mehr über die System-Group gesetzt wird
      if (newFunctions.Contains("Telephony"))
        return true;
      if (newFunctions.Contains("Federation"))
        return true;

      return false;
    }

    private CCServerSectionType FunctionToServerSections(string a_function)
    {
      if (String.IsNullOrWhiteSpace(a_function))
        return CCServerSectionType.None;

      // The match is case-sensitive. Unknown names, like the listed PasswordComplexity and
      // ContactList, produce None.
      switch (a_function)
      {
        case "Client":
          return CCServerSectionType.CLIENT_UPDATE | CCServerSectionType.CONFIG;
        case "Collaboration":
          return CCServerSectionType.CONFIG;
        case "Fax":
          return CCServerSectionType.SERVICES | CCServerSectionType.SERVICES_FAX | CCServerSectionType.CONFIG;
        case "InstantMessaging":
          return CCServerSectionType.CONFIG;
        case "Presence":
          return CCServerSectionType.CONFIG;
        case "Sms":
          return CCServerSectionType.SERVICES | CCServerSectionType.SERVICES_SMS | CCServerSectionType.CONFIG;
        case "Telephony":
          return CCServerSectionType.EVENT_TELEPHONY | CCServerSectionType.CONFIG;
        case "Voicemail":
        case "Announcement":
          return CCServerSectionType.SERVICES | CCServerSectionType.SERVICES_VOICEMAIL | CCServerSectionType.CONFIG;
        case "Federation":
          return CCServerSectionType.FEDERATION;
        case "PasswordComplexity":
        case "ContactList":
        default:
          return CCServerSectionType.None; // Es werden keine Events ausgelöst
      }
    }

    // Für jede ConfigGroup wie viele aktive Benutzer in dieser ConfigGroup sind => zB für Restricted License
    private void UpdateConfigGroupUserCount(List<ATConfigGroup> aConfigGroups)
    {
      // Adds to the existing UserCount of the passed config groups without resetting it first.
      // Admins and internal users are not counted.
      const string CLSNAME = "UserManager.UpdateConfigGroupUserCount";
      if (null == aConfigGroups)
        throw new ArgumentNullException("aConfigGroups");

        // Hole alle normalen Benutzer Map
        ATGuid[] guids = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
        if (null == guids || 0 == guids.Length)
        {
            UserLogServices.LOG_DEBUG(CLSNAME, "End: Keine Benutzer im Cache.");
            return;
        }

        foreach (ATGuid guid in guids)
        {
            try
            {
                USRUser user = Cfg.CollectUser.GetNormalUserFromMap(guid);
                if (user == null || user.IsAdmin || user.InternalUser)
                    continue;
                ATGuid parentGuid = user.ParentObjectGuid; // ConfigGroupGuid des Benutzer

                foreach (ATConfigGroup con in aConfigGroups)
                {
                    if (con.ObjectGuid == parentGuid)
                    {
                        // The break ensures each user is counted in at most one group. Users whose
                        // parent matches no passed group are not counted.
                        con.UserCount++;
                        break;
                    }
                }
        
            }
            //Falls der Benutzer aus irgendwelchen Gründen nicht da ist, keine Aktion in der Zählung: Er hat den Benutzer auch vor der Aktion nicht gehabt.
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Maps the branch's default config group and every config group returned for it to this
    /// branch, overwriting earlier mappings. If the lookup fails, only the default group entry
    /// remains.
    /// </summary>
    private void AddGroupToBranch(ATBranch a_branch, ref ConcurrentDictionary<ATGuid, ATBranch> a_groupToBranch)
    {
      if (null == a_branch)
        return;

      // updated ggf. die Branchzugehörigkeit der Config-Groups
      try
      {
        IATContainerManager containerManager = GetContainerManager();
        a_groupToBranch[a_branch.GuidConfigGroupDefault] = a_branch;
        List<ATGuid> l = containerManager.ConfigGroupGetGuidsAll(a_branch.GuidConfigGroupDefault);
        foreach (ATGuid subconfigGroup in l)
          a_groupToBranch[subconfigGroup] = a_branch;
      }
      catch(Exception)
      {
      }

    }

    /// <summary>
    /// Counts non-admin, non-internal users per parent config group. Groups without counted users
    /// are absent from the result rather than present with 0.
    /// </summary>
    private ConcurrentDictionary<ATGuid, int> GetConfigGroupUserCount()
    {
      const string CLSNAME = "UserManager.GetConfigGroupUserCount";
      ConcurrentDictionary<CALBEREL.Atlas.ATGuid, int> dic = new ConcurrentDictionary<ATGuid, int>();
      ATGuid[] guids = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
      if (null == guids || 0 == guids.Length)
      {
        UserLogServices.LOG_DEBUG(CLSNAME, "End: Keine Benutzer im Cache.");
          return dic;
      }

      foreach (ATGuid guid in guids)
      {
        try
        {
          USRUser user = Cfg.CollectUser.GetNormalUserFromMap(guid);
          if (user == null || user.IsAdmin || user.InternalUser)
            continue;
          ATGuid parentGuid = user.ParentObjectGuid; // ConfigGroupGuid des Benutzer
          // The first user of a group inserts 1, and each further user adds 1. For example, three
          // users under G give G: 3.
          dic.AddOrUpdate(parentGuid, 1, (key, oldValue) => { oldValue++; return oldValue; });
        }

        //Falls Benutzer aus irgendwelchen Gründen nicht da ist, keine Aktion. Bei Zählung war er auch nicht da
        catch (Exception)
        {
        }
      }

      return dic;
    }

    /// <summary>
    /// Requires both the user's IsAdmin flag and membership in the well-known admin group. A
    /// missing admin group throws, while a null member set returns false.
    /// </summary>
    private bool IsAdminsFromCacheByAdminGroupMembers(ATGuid aGuid)
    {
      const string CLSNAME = "UserManager.IsAdminsFromCacheByAdminGroupMembers";
      USRUser user = Cfg.CollectUser.GetNormalUserFromMap(aGuid);
      if (null == user)
      {
        UserLogServices.LOG_DEBUG(CLSNAME, "End: Kein Admin. User nicht gefunden.");
        return false;
      }

      if (!user.IsAdmin)
      {
        UserLogServices.LOG_DEBUG(CLSNAME, "End: Kein Admin. User gefunden aber Flag IsAdmin = false.");
        return false;
      }

      USRGroup group = Cfg.CollectGroup.GetGroupFromMap(ATServices.GroupXSAdminGuid);

      if (null == group)
      {
        UserLogServices.LOG_DEBUG(CLSNAME, "End: Keine Admin. Admin-Group existiert nicht.");
        string msgGroup = ResX.Ids_WellknownGroupXSAdminDisplName;
        ATResourceString msg = ResX.Ids_ExceptionGroupNotFoundObj(msgGroup);
        throw new ATUserExceptionGroupNotFound(msg);
      }

      HashSet<ATGuid> members = group.GetMembers();

      if (null == members)
      {
        UserLogServices.LOG_DEBUG(CLSNAME, "End: Keine Admin. Admin-Group hat keine Members.");
        return false;
      }

      return members.Contains(aGuid);
    }

    #endregion
  }
}
