/*
 * Creates and holds the server's single user-manager instance. The Instance getter builds it under
 * MuxThis and MuxDBWrite, runs base initialization (security registration, session and keep-alive
 * timers, health registration), loads configuration, reloads licenses, builds the search cache and
 * starts the MIS updater. The setter stops the updater and timers and drops the instance. The
 * Get...Manager methods look up their services through ATLoaderServices on first use and keep them
 * in fields. Static locks, XMPP settings and login limits are shared by the whole class, and
 * InitXmppSettings must run before the first Instance access because it throws once an instance
 * exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Telephony;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.UserPresence;
using CALBEREL.Atlas.User.Cache;
using CALBEREL.Atlas.Utilities.Xmpp;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.HealthManagement;
using System.Collections.Concurrent;

namespace CALBEREL.Atlas.User
{
  public sealed partial class UMMain : IUMInternal,
    IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager, IATBranchRelationshipManager,
    IATUserPhotoManager, IATUserClientDataManager,
    IATWebUserManager, IATFederationExtUserManager, IATCallCenterUserManager, IATNetAuthentication, IATSecUserManager,
    IATGeneralSettings, IATHealthClient
  {

    // types for static services
    #region Type definition
    private static UMMain m_this;
    /// <summary>
    /// Configuration and authentication state reached through Cfg. Instance sets Cfg.CurrentUMMain
    /// back to this object right after InitializeBase and then loads the configuration through Cfg.
    /// </summary>
    UMInternal m_umInternal = new UMInternal();
    private readonly WebUserManager m_tempWebUserManager = new WebUserManager();
    private readonly FederationExtUserManager m_tempFederationExtUserManager = new FederationExtUserManager();
    private readonly CallCenterUserManager m_callCenterUserManager = new CallCenterUserManager();
    UMRelationship m_umRelationship = new UMRelationship();
    UMLicense m_umLicense = new UMLicense();
    /// <summary>
    /// The XMPP statics are written only by InitXmppSettings, which refuses once m_this exists, so
    /// they stay fixed for the life of an instance.
    /// </summary>
    private static ATUserXmppFormat m_xmppFormat;
    private static bool m_isXmppDomainChangeAllowed;
    private static bool m_isUserAccountChangeAllowed;
    /// <summary>
    /// MuxThis guards m_this, the XMPP statics and the objects swapped in InitializeBase. Instance
    /// takes it first and MuxDBWrite inside it, so any code that takes both locks should use the
    /// same order to avoid waiting on each other.
    /// </summary>
    private static readonly object m_muxThis = new object();
    private static object MuxThis
    {
      get
      {
        return m_muxThis;
      }
    }
    /// <summary>
    /// Held by the Instance getter for the whole construction and configuration load. It is exposed
    /// as internal so other code in the assembly can lock on the same object.
    /// </summary>
    private static object m_muxDBWrite = new object();
    internal static object MuxDBWrite
    {
      get
      {
        return m_muxDBWrite;
      }
    }
    private static object m_muxBranch = new object();
    internal static object MuxBranch
    {
      get
      {
        return m_muxBranch;
      }
    }
    /// <summary>
    /// Counter behind GetLicenseTimestamp. It is changed only under m_lockLicense and stays between
    /// 1 and 999 after the first call.
    /// </summary>
    private int m_licenseTimestampCounter = 0;
    private object m_lockLicense = new object();
    private SearchCacheMail m_cacheMail = new SearchCacheMail();
    private SearchCachePhoneNumbers m_cachePhone = new SearchCachePhoneNumbers();
    private StringTokenCollection m_stringTokenCollection = new StringTokenCollection();
    /// <summary>
    /// Fixed lists of right names held as ATSearchListString. A name can appear in more than one
    /// list: VirtualLine.MonitorNumbersAfterTeamPickup is in this list and also in m_allLineRights.
    /// </summary>
    private ATSearchListString m_allUserRightsWithAttribute = new ATSearchListString(new string[] {
      "Appointment.RoleFriend",
      "Appointment.RoleAssistant",
      "Appointment.RoleTeamMember",
      "Appointment.RoleCoworker",
      "Appointment.RoleExternalPerson",
      "Appointment.RoleUnknownPerson",
      "Appointment.RoleBlockedPerson",
      "Appointment.RoleAssistantPlus",
      "Appointment.RoleObserver",
      "Appointment.RoleObservedUser",
      "VirtualLine.MonitorNumbersAfterTeamPickup",
      "Appointment.ShowUserPicture",
      "Appointment.ShowUserLocation",
      "Federation.Allow.Chat",
      "Federation.Allow.ScreenSharing"
    });
    private ATSearchListString m_allUserRights = new ATSearchListString(new string[] {
      "Appointment.RightCreate",
      "Appointment.RightModify",
      "Appointment.RightDelete",
      "Appointment.RightRead",
      "Appointment.ShowUserName",
      "Appointment.ShowUserEmail",
      "Appointment.ShowUserCompany",
      "Appointment.ShowInfoPublicCommonStatus",
      "Appointment.ShowInfoPublicTeamStatus",
      "Appointment.ShowInfoPublicAllStatus",
      "Appointment.ShowInfoPublicCompanyText",
      "Appointment.ShowInfoPublicTeamText",
      "Appointment.ShowInfoPublicProfileName",
      "Appointment.ShowInfoPublicPeriod",
      "Appointment.ShowInfoPublicCreator",
      "Appointment.ShowInfoPrivateCommonStatus",
      "Appointment.ShowInfoPrivateTeamStatus",
      "Appointment.ShowInfoPrivateAllStatus",
      "Appointment.ShowInfoPrivateCompanyText",
      "Appointment.ShowInfoPrivateTeamText",
      "Appointment.ShowInfoPrivateProfileName",
      "Appointment.ShowInfoPrivatePeriod",
      "Appointment.ShowInfoPrivateCreator"
    });
    private ATSearchListString m_allLineRights = new ATSearchListString(new string[] {
      "TelephonyConfig.Enumerate",
      "TelephonyConfig.Read",
      "VirtualLine.Owner",
      "VirtualLine.Monitor",
      "VirtualLine.DialExternal",
      "VirtualLine.DialInternal",
      "VirtualLine.Pickup",
      "VirtualLine.Drop",
      "VirtualLine.RedirectExternal",
      "VirtualLine.RedirectInternal",
      "VirtualLine.Transfer",
      "VirtualLine.TeamPickup",
      "VirtualLine.MonitorLineState",
      "VirtualLine.MonitorCallState",
      "VirtualLine.MonitorNumbers",
      "VirtualLine.MonitorNumbersWhileSignalling",
      "VirtualLine.MonitorNumbersAfterTeamPickup",
      "VirtualLine.MonitorPartnerCalls",
      "VirtualLine.MonitorForwardingState",
      "VirtualLine.MonitorForwardingNumbers",
      "VirtualLine.SetForwardingExternal",
      "VirtualLine.SetForwardingInternal"
    });

    private ATSearchListString m_allAppointmentPatternRights = new ATSearchListString(new string[] {
      "AppointmentPattern.RightCreate",
      "AppointmentPattern.RightModify",
      "AppointmentPattern.RightDelete",
      "AppointmentPattern.RightRead",
      "AppointmentPattern.RightEnumerate"
    });

    private object m_muxEventGroupPrivilegeChanged = 1;

    private ATLogging m_logUser = new ATLogging("Atlas", "Atlas.LogCategory.User");
    private USRGeneralSettings m_generalSettings = new USRGeneralSettings();
    private UMNetAuthentication m_netAuthentication = new UMNetAuthentication();
    /// <summary>
    /// Both timers are created in InitializeBase and disposed by the Instance setter. The
    /// keep-alive timer stays null unless server-to-server communication is enabled, which is why
    /// the setter checks it before Dispose.
    /// </summary>
    private Timer m_sessionTimer;
    private Timer m_keepAliveTimer;
    /// <summary>
    /// Default periods in milliseconds: 10000 gives a session tick every 10 s and 30000 a
    /// keep-alive tick every 30 s.
    /// </summary>
    private const int m_constSessionTimerPeriodDefault = 10000;
    private const int m_constKeepAliveTimerPeriodDefault = 30000;
    private const int m_constAnnounceTimeoutDefault = 120000;
    private const int m_constSessionKeyTimeoutDefault = 600000;
    // min. Ueberlebenszeit fuer eine Announce-Nachricht (in Millisekunden) (default = 2 Minuten)
    private int m_announceTimeout = m_constAnnounceTimeoutDefault;
    // min. Ueberlebenszeit für einen SessionKey (in Millisekunden) (default = 10 Minuten)
    private int m_sessionKeyTimeout = m_constSessionKeyTimeoutDefault;

    readonly ConcurrentDictionary<ATGuid, string> m_userLogInfos = new ConcurrentDictionary<ATGuid, string>();

    /// <summary>
    /// InitializeBase reads this once, as both the due time and the period of m_sessionTimer.
    /// Changing it later through SessionTimerPeriod does not alter a timer that is already running.
    /// </summary>
    private int m_sessionTimerPeriod = m_constSessionTimerPeriodDefault;

    // Anzahl der erlaubten Fehlversuche beim einloggen
    private static int m_loginAttempts = m_constLoginAttempts;
    private const int m_constLoginAttempts = 5;
    /// <summary>
    /// These values are static, so whatever is set through these properties applies to every
    /// instance and survives an Instance reset. The field starts at 5 even though the constant is
    /// declared below it, because C# constants are compile-time values.
    /// </summary>
    internal static int LoginAttempts
    {
      get
      {
        return m_loginAttempts;
      }
      set
      {
        m_loginAttempts = value;
      }
    }
    // Zeit die sich ein Benutzer nach einem Fehlversuch nicht einloggen kann
    private static int m_TimeoutWrongLoginMinutes = m_constTimeoutWrongLoginMinutes;
    private const int m_constTimeoutWrongLoginMinutes = 5;
    /// <summary>
    /// Minutes, default 5. Like LoginAttempts it is static, and its setter stores any value as
    /// given, including zero or negatives.
    /// </summary>
    internal static int TimeoutWrongLoginMinutes
    {
      get
      {
        return m_TimeoutWrongLoginMinutes;
      }
      set
      {
        m_TimeoutWrongLoginMinutes = value;
      }
    }

    internal int SessionTimerPeriod
    {
      get
      {
        return m_sessionTimerPeriod;
      }
      set
      {
        m_sessionTimerPeriod = value;
      }
    }
    // min. Überlebenszeit für eine Announce-Nachricht (in Millisekunden)
    internal int AnnounceTimeout
    {
      get
      {
        return m_announceTimeout;
      }
      // A new value takes effect on the next session tick, because OnSessionTimer reads
      // AnnounceTimeout under MuxThis on every tick.
      set
      {
        m_announceTimeout = value;
      }
    }
    // min. Überlebenszeit für einen SessionKey (in Millisekunden)
    internal int SessionKeyTimeout
    {
      get
      {
        return m_sessionKeyTimeout;
      }
      set
      {
        m_sessionKeyTimeout = value;
      }
    }

    internal UMInternal Cfg
    {
      get
      {
        return m_umInternal;
      }
    }
    internal WebUserManager TempWebUserManager
    {
      get
      {
        return m_tempWebUserManager;
      }
    }
    internal FederationExtUserManager TempFederationExtUserManager
    {
      get
      {
        return m_tempFederationExtUserManager;
      }
    }
    internal CallCenterUserManager CallCenterUserManager
    {
      get
      {
        return m_callCenterUserManager;
      }
    }
    internal UMRelationship Relationship
    {
      get
      {
        return m_umRelationship;
      }
    }
    /// <summary>
    /// Private. The Instance getter calls License.Reload on it once during construction, and a
    /// failure there is only logged.
    /// </summary>
    private UMLicense License
    {
      get
      {
        return m_umLicense;
      }
    }

    /// <summary>
    /// Service references filled on first use by the Get...Manager methods. Nothing here resets
    /// them, so a service found once stays in use until the instance is dropped.
    /// </summary>
    private IATContainerManager m_ContainerManager;
    private CALBEREL.Atlas.UMS.Config.User.IUMSTemplateManager m_UmsTemplateManager;
    private IATTemplateManager m_TemplateManager;
    private User.Language.IATUserLanguageManager m_LanguageManager;
    private IAUPConfigManager m_PresenceTemplateManager;
    private ContactList.IATCLTemplateManager m_ContactListTemplateManager;
    private ContactList.IATCLUserManager m_ContactListUserManager;
    private IATWorkstationManager m_WorkstationManager;
    private Federation.IFederationTemplateManager m_FederationTemplateManager;
    private Federation.IFederationSettingsManager m_FederationSettingsManager;
    private IATRoleManager m_RoleManager;
    private IATRoleHolderManager m_RoleHolderManager;
    private ClientConfig.IATCCSrvManager m_ClientConfigSrvManager;
    private ContactList.IATCLSrvManager m_ContactListSrvManager;
    private MessageStore.IMessageStoreMailSender m_messageStoreMailSender;
    private object m_messageStoreMailSenderLock = new object();
    //
    // service registration
    #region service registration
    private ATTAuxSrvEventsServer m_EventServer;
    private IATTConnection m_EventConnection;
    #endregion service registration

    #region health management
    private bool m_isHealthClientStopped;
    private static readonly ATHealthResource m_HealthResource = new ATHealthResource("Main");
    private readonly object m_syncHealthManager = new object();
    #endregion health management
    #endregion Type definition

    /// <summary>
    /// Private, so an instance can only come from the Instance getter, which runs InitializeBase
    /// right after construction.
    /// </summary>
    private UMMain()
    {
      lock (MuxThis)
      {
      }
    }

    #region services

    public event ATDelegateOnGroupPrivilegeChanged EventOnGroupPrivilegeChanged;
    #region private

    #region container managers

    /// <summary>
    /// Returns the stored container manager, or fetches it from the loader. If the loader returns
    /// nothing or an object of the wrong type, the method throws ATException. That exception, like
    /// any loader exception, is logged as a warning and rethrown, and the field stays null so the
    /// next call tries again.
    /// </summary>
    internal IATContainerManager GetContainerManager()
    {
      if (m_ContainerManager != null)
      {
        return m_ContainerManager;
      }
      else
      {
        try
        {
          m_ContainerManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameContainerManager) as IATContainerManager;
          if (m_ContainerManager == null)
          {
            throw new ATException("Null reference.");
          }
          else
          {
            return m_ContainerManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetContainerManager", "ids_ExceptionCantGetContainerManagerRef", ex.Message);
          throw;
        }
      }
    }

    /// <summary>
    /// Takes two steps: it fetches the UMS manager configuration object, then reads its
    /// ManagerUMSTemplate. Either step yielding null throws, and the error is logged and rethrown.
    /// Only the final template manager is stored, so after a failure the next call repeats both
    /// steps.
    /// </summary>
    private CALBEREL.Atlas.UMS.Config.User.IUMSTemplateManager GetUmsTemplateManager()
    {
      if (m_UmsTemplateManager != null)
      {
        return m_UmsTemplateManager;
      }
      else
      {
        try
        {
          UMS.IUMSManagerConfig x = ATLoaderServices.GetObject("UMSModule", "UMS.UMSManagerServer") as CALBEREL.Atlas.UMS.IUMSManagerConfig;
          if (x == null) throw new ATException("Null reference IUMSManagerConfig.");


          m_UmsTemplateManager = x.ManagerUMSTemplate;
          if (m_UmsTemplateManager == null)
          {
            throw new ATException("Null reference IUMSTemplateManager.");
          }
          else
          {
            return m_UmsTemplateManager;
          }
        }
        catch (Exception e1)
        {
          UserLogServices.LOG_WARNING("UMMain.GetUmsTemplateManager", "ids_ExceptionCantGetTemplateManagerRef", "UMS.UMSManagerServer", e1.Message);
          throw;
        }
      }
    }

    /// <summary>
    /// Same lookup-and-store pattern as GetContainerManager. During Instance construction a failure
    /// here is caught and only logged.
    /// </summary>
    internal IATTemplateManager GetTemplateManager()
    {
      if (m_TemplateManager != null)
      {
        return m_TemplateManager;
      }
      else
      {
        try
        {
          m_TemplateManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameTemplateManager) as IATTemplateManager;
          if (m_TemplateManager == null)
          {
            throw new ATException("Null reference IATTemplateManager.");
          }
          else
          {
            return m_TemplateManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetTemplateManager", "ids_ExceptionCantGetTemplateManagerRef", ATLoaderServices.ObjectNameTemplateManager, ex.Message);
          throw;
        }
      }
    }

    /// <summary>
    /// Same pattern, written with an early return instead of an else branch; failures are logged as
    /// warnings and rethrown.
    /// </summary>
    private Language.IATUserLanguageManager GetLanguageManager()
    {
      if (m_LanguageManager != null)
      {
        return m_LanguageManager;
      }

      try
      {
        m_LanguageManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserLanguageManager) as User.Language.IATUserLanguageManager;
        if (m_LanguageManager == null)
        {
          throw new ATException("Null reference IATUserLanguageManager.");
        }
        else
        {
          return m_LanguageManager;
        }
      }
      catch (Exception ex)
      {
        UserLogServices.LOG_WARNING("UMMain.GetLanguageManager", "ids_ExceptionCantGetTemplateManagerRef", ATLoaderServices.ObjectNameUserLanguageManager, ex.Message);
        throw;
      }
    }

    /// <summary>
    /// Looks up the AUPConfigManager object of the UserPresence module, with the same null check,
    /// logging and rethrow as the other getters.
    /// </summary>
    private IAUPConfigManager GetPresenceTemplateManager()
    {
      if (m_PresenceTemplateManager != null)
      {
        return m_PresenceTemplateManager;
      }
      else
      {
        try
        {
          m_PresenceTemplateManager = ATLoaderServices.GetObject("UserPresence", "AUPConfigManager") as IAUPConfigManager;
          if (m_PresenceTemplateManager == null)
          {
            throw new ATException("Null reference IAUPConfigManager.");
          }
          else
          {
            return m_PresenceTemplateManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetPresenceTemplateManager", "ids_ExceptionCantGetTemplateManagerRef", "AUPConfigManager", ex.Message);
          throw;
        }
      }
    }

    /// <summary>
    /// The three contact-list getters all request the same ContactList.Manager object but cast it
    /// to different interfaces. Each getter casts and stores it on its own, so one can succeed
    /// while another fails.
    /// </summary>
    internal ContactList.IATCLTemplateManager GetContactListTemplateManager()
    {
      if (m_ContactListTemplateManager != null)
      {
        return m_ContactListTemplateManager;
      }
      else
      {
        try
        {
          m_ContactListTemplateManager = ATLoaderServices.GetObject("ContactList", "ContactList.Manager") as ContactList.IATCLTemplateManager;
          if (m_ContactListTemplateManager == null)
          {
            throw new ATException("Null reference IATCLTemplateManager.");
          }
          else
          {
            return m_ContactListTemplateManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetContactListTemplateManager", "ids_ExceptionCantGetTemplateManagerRef", "ContactList.Manager", ex.Message);
          throw;
        }
      }
    }

    /// <summary>
    /// Casts the ContactList.Manager object to IATCLUserManager. A failure is logged and rethrown;
    /// compare GetContactListSrvManager, which returns null instead.
    /// </summary>
    internal ContactList.IATCLUserManager GetContactListUserManager()
    {
      if (m_ContactListUserManager != null)
      {
        return m_ContactListUserManager;
      }
      else
      {
        try
        {
          m_ContactListUserManager = ATLoaderServices.GetObject("ContactList", "ContactList.Manager") as ContactList.IATCLUserManager;
          if (m_ContactListUserManager == null)
          {
            throw new ATException("Null reference IATCLUserManager.");
          }
          else
          {
            return m_ContactListUserManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetContactListUserManager", "ids_ExceptionCantGetTemplateManagerRef", "ContactList.Manager", ex.Message);
          throw;
        }
      }
    }

    /// <summary>
    /// Workstation manager from the Atlas module. A failure is logged as a warning and rethrown,
    /// leaving the field null for a retry.
    /// </summary>
    private IATWorkstationManager GetWorkstationManager()
    {
      if (m_WorkstationManager != null)
      {
        return m_WorkstationManager;
      }
      else
      {
        try
        {
          m_WorkstationManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameWorkstationManager) as IATWorkstationManager;
          if (m_WorkstationManager == null)
          {
            throw new ATException("Null reference IATWorkstationManager.");
          }
          else
          {
            return m_WorkstationManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetWorkstationManager", "ids_ExceptionCantGetTemplateManagerRef", ATLoaderServices.ObjectNameWorkstationManager, ex.Message);
          throw;
        }
      }

    }

    /// <summary>
    /// Both federation getters request the object named by ObjectFederationSettingsManager. A null
    /// result is an error only when ATConfigFile.IsFederationActivated is set. Otherwise the method
    /// returns null, and because null is not stored, the lookup runs again on every call.
    /// </summary>
    private Federation.IFederationTemplateManager GetFederationTemplateManager()
    {
      if (m_FederationTemplateManager != null)
      {
        return m_FederationTemplateManager;
      }
      else
      {
        try
        {
          string ObjectName = ATLoaderServices.ObjectFederationSettingsManager;

          m_FederationTemplateManager = ATLoaderServices.GetObject("Federation", ObjectName) as Federation.IFederationTemplateManager;
          if (m_FederationTemplateManager == null)
          {
            if (ATConfigFile.IsFederationActivated)
            {
              throw new ATException("Null reference IFederationTemplateManager.");
            }
          }
          return m_FederationTemplateManager;
        }
        catch (Exception ex)
        {
          string ObjectName = ATLoaderServices.ObjectFederationSettingsManager;
          UserLogServices.LOG_WARNING("UMMain.GetFederationTemplateManager", "ids_ExceptionCantGetTemplateManagerRef", ObjectName, ex.Message);
          throw;
        }
      }
    }

    /// <summary>
    /// Same rules as GetFederationTemplateManager, but the result is cast to
    /// IFederationSettingsManager.
    /// </summary>
    private Federation.IFederationSettingsManager GetFederationSettingsManager()
    {
      if (m_FederationSettingsManager != null)
      {
        return m_FederationSettingsManager;
      }
      else
      {
        try
        {
          string ObjectName = ATLoaderServices.ObjectFederationSettingsManager;

          m_FederationSettingsManager = ATLoaderServices.GetObject("Federation", ObjectName) as Federation.IFederationSettingsManager;
          if (m_FederationSettingsManager == null)
          {
            if (ATConfigFile.IsFederationActivated)
            {
              throw new ATException("Null reference IFederationSettingsManager.");
            }
          }
          return m_FederationSettingsManager;
        }
        catch (Exception ex)
        {
          string ObjectName = ATLoaderServices.ObjectFederationSettingsManager;
          UserLogServices.LOG_WARNING("UMMain.GetFederationSettingsManager", "ids_ExceptionCantGetSettingsManagerRef", ObjectName, ex.Message);
          throw;
        }
      }
    }

    /// <summary>
    /// The role manager and the role holder manager are both fetched under ObjectNameRoleManager
    /// and cast to different interfaces, each stored separately.
    /// </summary>
    internal IATRoleManager GetRoleManager()
    {
      if (m_RoleManager != null)
      {
        return m_RoleManager;
      }
      else
      {
        try
        {
          m_RoleManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameRoleManager) as IATRoleManager;
          if (m_RoleManager == null)
          {
            throw new ATException("Null reference IATRoleManager.");
          }
          else
          {
            return m_RoleManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetRoleManager", "ids_ExceptionCantGetTemplateManagerRef", ATLoaderServices.ObjectNameRoleManager, ex.Message);
          throw;
        }
      }
    }

    internal IATRoleHolderManager GetRoleHolderManager()
    {
      if (m_RoleHolderManager != null)
      {
        return m_RoleHolderManager;
      }
      else
      {
        try
        {
          m_RoleHolderManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameRoleManager) as IATRoleHolderManager;
          if (m_RoleHolderManager == null)
          {
            throw new ATException("Null reference IATRoleHolderManager.");
          }
          else
          {
            return m_RoleHolderManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetRoleHolderManager", "ids_ExceptionCantGetTemplateManagerRef", ATLoaderServices.ObjectNameRoleManager, ex.Message);
          throw;
        }
      }
    }

    /// <summary>
    /// Unlike most getters here, this one logs the failure and returns null instead of rethrowing,
    /// so callers must check for null, as OnUserLanguageChanged does.
    /// </summary>
    internal ClientConfig.IATCCSrvManager GetClientConfigSrvManager()
    {
      if (m_ClientConfigSrvManager != null)
      {
        return m_ClientConfigSrvManager;
      }
      else
      {
        try
        {
          m_ClientConfigSrvManager = ATLoaderServices.GetObject("ClientConfig", "ClientConfig.Manager") as ClientConfig.IATCCSrvManager;
          if (m_ClientConfigSrvManager == null)
          {
            throw new ATException("Null reference IATCCSrvManager.");
          }
          else
          {
            return m_ClientConfigSrvManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetClientConfigSrvManager", "ids_ExceptionCantGetTemplateManagerRef", "ClientConfig.Manager", ex.Message);
          return null;
        }
      }
    }

    /// <summary>
    /// Also returns null on failure instead of rethrowing, so every caller has to handle a missing
    /// contact-list server manager.
    /// </summary>
    internal ContactList.IATCLSrvManager GetContactListSrvManager()
    {
      if (m_ContactListSrvManager != null)
      {
        return m_ContactListSrvManager;
      }
      else
      {
        try
        {
          m_ContactListSrvManager = ATLoaderServices.GetObject("ContactList", "ContactList.Manager") as ContactList.IATCLSrvManager;
          if (m_ContactListSrvManager == null)
          {
            throw new ATException("Null reference IATCLSrvManager.");
          }
          else
          {
            return m_ContactListSrvManager;
          }
        }
        catch (Exception ex)
        {
          UserLogServices.LOG_WARNING("UMMain.GetContactListSrvManager", "ids_ExceptionCantGetTemplateManagerRef", "ContactList.Manager", ex.Message);
          return null;
        }
      }
    }
    #endregion container managers

    /// <summary>
    /// Removes the user's entry from the token cache first, then schedules the client-config
    /// language-section notice to run one second later in a task continuation, so the caller does
    /// not wait for it. The try block covers only fetching the manager and scheduling, not the
    /// delayed call itself.
    /// </summary>
    internal void OnUserLanguageChanged(ATGuid aUserGuid)
    {
      Cfg.CollectAuth.RemoveFromTokenCache(aUserGuid);
      try
      {
        var ccManager = GetClientConfigSrvManager();
        if (ccManager != null)
        {
          Task.Delay(1000).ContinueWith((f) => { ccManager.FireOnSectionChangedUser(aUserGuid, ClientConfig.CCServerSectionType.LanguageId); });
        }
      }
      catch (Exception e1)
      {
        UserLogServices.LOG_DEBUG("UserManager.OnUserLanguageChanged", "FireOnSectionChangedUser Exception: {0}", e1.Message);
      }
    }

    #region misc implementation

    /// <summary>
    ///   just creates an unique timestamp
    /// </summary>
    internal string GetLicenseTimestamp()
    {
      // Increments and reads the counter under m_lockLicense, then appends it to the UTC time in
      // "u" format plus three-digit milliseconds. For example, millisecond 42 and counter 7 give
      // the "u" string followed by 042007. Up to 999 calls within one millisecond produce distinct
      // strings.
      int counter = 0;
      lock (m_lockLicense)
      {
        m_licenseTimestampCounter++;
        // Wraps at 1000 back to 1, so 0 and 1000 never appear and the value always fits the
        // three-digit {0:000} format: the sequence runs 998, 999, 1, 2.
        if (m_licenseTimestampCounter >= 1000)
        {
          m_licenseTimestampCounter = 1;
        }
        counter = m_licenseTimestampCounter;
      }
      DateTime now = DateTime.UtcNow;
      return now.ToString("u") + String.Format("{0:000}", now.Millisecond) + String.Format("{0:000}", counter);
    }

    /// <summary>
    /// Any exception is logged as an error and swallowed, so Instance construction continues. The
    /// steps after the failing one are then skipped, which can leave the timers unset or the health
    /// registration undone.
    /// </summary>
    private void InitializeBase()
    {
      UserLogServices.LOG_DEBUG("UserManager.InitializeBase", "Begin: Basis-Initialisierung von UserManager.");
      try
      {
        lock (MuxThis)
        {
          m_netAuthentication = new UMNetAuthentication();
        }

        ATSecurityManager securityManager = ATSecurityManager.Instance;
        lock (MuxThis)
        {
          securityManager.RegisterAssembly();
        }
        securityManager.RegisterSecuredClass(typeof(CALBEREL.Atlas.User.USRUser));
        securityManager.RegisterSecuredClass(typeof(CALBEREL.Atlas.User.USRGeneralSettings));

        // Trigger Timer
        TimerCallback sessionCallback = new TimerCallback(OnSessionTimer);
        TimerCallback keepAliveCallback = new TimerCallback(OnKeepAliveTimer);
        lock (MuxThis)
        {
          // The first tick comes one full period after creation. The state argument is this, but
          // OnSessionTimer ignores it and reads m_this under MuxThis.
          m_sessionTimer = new Timer(sessionCallback, this, SessionTimerPeriod, SessionTimerPeriod);
          // Keep-alive ticks run only with server-to-server communication enabled. Otherwise the
          // field stays null, and the Instance setter checks for that before Dispose.
          if (SrvSrvAuthenticationHelper.Instance.IsSrvSrvCommunicationEnabled)
          {
            m_keepAliveTimer = new Timer(keepAliveCallback, this, m_constKeepAliveTimerPeriodDefault, m_constKeepAliveTimerPeriodDefault);
          }
          m_generalSettings = new USRGeneralSettings();

          // Register at health manager
          IATHealthManager HealthMgr = ATHealthManagementServices.GetHealthManager();
          // The health manager can be absent; registration is then skipped without error.
          if (HealthMgr != null)
            HealthMgr.Register(this);
        }

      }
      catch (Exception e)
      {
        UserLogServices.LOG_ERROR("UserManager.InitializeBase", "ids_EmptyResource", "Exception: " + e.Message);
      }

      UserLogServices.LOG_DEBUG("UserManager.InitializeBase", "End: Basis-Initialisierung von UserManager.");
    }

    /// <summary>
    /// Runs on the timer thread every SessionTimerPeriod milliseconds. It clears the
    /// AuthenticationCallContext, copies the net-authentication object and timeouts under MuxThis,
    /// and calls UMNetAuthentication.OnSessionTimer outside the lock, so MuxThis is not held while
    /// that work runs.
    /// </summary>
    private static void OnSessionTimer(Object obj)
    {
      AuthenticationCallContext.DeleteContext();
      try
      {
        UMNetAuthentication umNetAuthentication = null;

        int announceTimeout = 0;
        int sessionKeyTimeout = 0;
        lock (MuxThis)
        {
          // After the Instance setter sets m_this to null, ticks that were already queued can
          // still arrive; this check makes them return without work.
          if (m_this == null)
          {
            return;
          }
          umNetAuthentication = m_this.m_netAuthentication;
          announceTimeout = m_this.AnnounceTimeout;
          sessionKeyTimeout = m_this.SessionKeyTimeout;
        }
        if (umNetAuthentication != null)
        {
          umNetAuthentication.OnSessionTimer(announceTimeout);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Delegates straight to the authentication collection held in Cfg.
    /// </summary>
    public HashSet<ATGuid> UserGetGroupMembership(ATGuid a_guid)
    {
      return Cfg.CollectAuth.GetGroupMembership(a_guid);
    }

    #endregion misc implementation

    #region UserManager implementation

    public static UMMain Instance
    {
      get
      {
        lock (MuxThis)
        {
          // Monitor locks are reentrant, and m_this is assigned before InitializeBase. So code on
          // the same thread that reads Instance during construction gets the half-built instance
          // instead of creating a second one.
          if (m_this == null)
          {
            // only for checking that the container manager is registered in loader services => when not an Exception will be logged
            AccessContainerManager("UserManager.Instance.get");

            // MuxDBWrite is nested inside MuxThis and held through the configuration load, the
            // license reload, the search-cache build and the updater start.
            lock (MuxDBWrite)
            {
              m_this = new UMMain();
              m_this.InitializeBase();
              m_this.Cfg.CurrentUMMain = m_this;

              // Upgrade Template
              try
              {
                // Runs before the configuration load, and only when federation is activated. A
                // failure is logged and construction continues.
                if (ATConfigFile.IsFederationActivated)
                  m_this.ConfigGroupUpgradeFederationTemplate();
              }
              catch
              {
                UserLogServices.LOG_ERROR("UserManager.Instance", "ids_EmptyResource", "Federation upgrade ended in error");
              }

              // load the data;
              try
              {
                // The order matters: configuration first, then a cleared authentication cache,
                // then template and license checks, rights diagnostic, search cache and updater
                // start, then the XMPP domain hook. An exception in any step skips the steps after
                // it.
                m_this.Cfg.LoadCurrentConfiguration(m_this);

                // clear NetAuthentication cache
                m_this.m_netAuthentication.Clear();
                try
                {
                  m_this.GetTemplateManager();
                }
                catch (Exception e)
                {
                  UserLogServices.LOG_WARNING("UserManager.Instance", "ids_EmptyResource", "Template error. Exception: " + e.Message);
                  // do nothing because tempalte error is not critical
                }
                try
                {
                  UserLogServices.LOG_INFO("UserManager.Instance", "ids_EmptyResource", "Reload licences");

                  m_this.License.Reload(m_this);
                }
                catch (Exception e)
                {
                  UserLogServices.LOG_WARNING("UserManager.Instance", "ids_EmptyResource", "Licence error. Exception: " + e.Message);
                  // do nothing because license error is not critical
                }

                m_this.RoleAndRightsDiagnostic();

                // build the search list
                m_this.BuildSearchCache();

                // start the update thread
                MIS.MISUpdater.Startup(m_this);
                // synhro: custom routing proxyaddresses need to be attached to a user config
                // --> request an update of user structures
                if (m_this.m_generalSettings != null)
                {
                  // A user check is posted only when the general settings ask for proxy-address
                  // sync, and only after the updater has been started.
                  if (m_this.m_generalSettings.SyncADProxyAddresses)
                  {
                    MIS.MISUpdater.PostUserCheckMessage();
                  }
                }
                // The setter undoes this with DetachXmppDomainChanged before it disposes the
                // timers.
                m_this.AttachXmppDomainChanged();
              }
              catch (Exception e)
              {
                // A failed load raises an alert, clears the configuration and asks the loader to
                // shut down the server. m_this stays assigned and is still returned, so later
                // calls do not try construction again.
                UserLogServices.LOG_ALERT("UserManager.Instance.get", "ids_logAlertUserManager", e.Message);
                m_this.Cfg.ClearConfiguration();
                ATLoaderServices.ShutDownServer();
              }
            }
          }
          return m_this;
        }
      }
      // The assigned value is ignored; any set drops the current instance. The next get then
      // builds a fresh one and runs the full initialization and load again.
      set
      {
        // dispose the service first: its thread reads Instance, which waits for MuxThis
        MIS.MISUpdater.Shutdown(2000);
        lock (MuxThis)
        {
          if (m_this != null)
          {
            UserLogServices.LOG_DEBUG("UserManager.Instance.set", "UserManager auf null gesetzt.");
            m_this.DetachXmppDomainChanged();
            if (m_this.m_sessionTimer != null)
              m_this.m_sessionTimer.Dispose();
            if (m_this.m_keepAliveTimer != null)
              m_this.m_keepAliveTimer.Dispose();
          }
          m_this = null;
        }
      }
    }

    /// <summary>
    /// Only probes the loader for the container manager and logs a failure at debug level. Nothing
    /// is kept and nothing is thrown, unlike GetContainerManager, so construction goes on either
    /// way.
    /// </summary>
    private static void AccessContainerManager(string a_source)
    {
      try
      {
        IATContainerManager containerManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameContainerManager) as IATContainerManager;
        containerManager = null;
      }
      catch (Exception ex)
      {
        UserLogServices.LOG_DEBUG(a_source, "Exception: ContainerManager kann nicht referenziert werden. '{0}'", ex.Message);
      }
    }
    #endregion UserManager implementation

    #endregion private
    #endregion services

    #region XMPP

    private string[] m_cacheLocalXmppDomains;
    private static string m_cacheXmppDomain;
    private static readonly ATUri.UriKind[] m_localXmppDomainKinds = new ATUri.UriKind[]
    {
      ATUri.UriKind.File,
      ATUri.UriKind.Ftp,
      ATUri.UriKind.Http,
      ATUri.UriKind.Https,
      ATUri.UriKind.Nfs,
      ATUri.UriKind.Smtp,
    };

    /// <summary>
    /// Throws InvalidOperationException once an instance exists, so startup code must call this
    /// before the first Instance access. The three values are set together under MuxThis.
    /// </summary>
    public static void InitXmppSettings(ATUserXmppFormat a_format, bool a_allowUserAccountChange, bool a_allowXmppDomainChange)
    {
      lock (MuxThis)
      {
        if (m_this != null)
        {
          throw new InvalidOperationException("Init should be called before 'UMMain' is constructed");
        }
        m_xmppFormat = a_format;
        m_isUserAccountChangeAllowed = a_allowUserAccountChange;
        m_isXmppDomainChangeAllowed = a_allowXmppDomainChange;
      }
    }
    #endregion XMPP
    #region user attributes

    private string[] m_adminClassNamesLoad = new string[]
    {
      "user"
    };
    private string[] m_adminPropertyNamesLoad = new string[]
    {
      "objectGUID",
      "description",
      "givenName",
      "sn",
      "calberelAtlas_user_accountName",
      "calberelAtlas_user_interlock",
      "calberelAtlas_user_isAdmin",
    };
    #endregion user attributes

    #region UserManager

    private static string[] m_propertyNamesSecuredObj = new string[]
    {
      "objectClass",
      "calberelAtlasDirectoryClassSecured_securedObject",
    };

    /// <summary>
    /// Maps function names to license features. Telephony is in both maps: its base feature is
    /// Telephony, and its optional features are Conferencing, AnyDevice and Softphone. Client has
    /// optional features only.
    /// </summary>
    private static Dictionary<string, CALBEREL.Atlas.License.ATFeature[]> m_functionsToDefinedBaseFeatures = new Dictionary<string, ATFeature[]>
    {
      { "Fax", new[] { ATFeature.Fax } },
      { "Sms", new[] { ATFeature.Sms } },
      { "Voicemail", new[] { ATFeature.Voicemail } },
      { "Telephony", new[] { ATFeature.Telephony } },
      { "Collaboration", new[] { ATFeature.Collaboration } },
      { "Presence", new[] { ATFeature.Presence } },
      { "InstantMessaging", new[] { ATFeature.InstantMessaging } },
      { "Federation", new[] { ATFeature.Federation } },
    };
    private static Dictionary<string, CALBEREL.Atlas.License.ATFeature[]> m_functionsToDefinedOptionalFeatures = new Dictionary<string, ATFeature[]>
    {
      { "Telephony", new[] { ATFeature.Conferencing, ATFeature.AnyDevice, ATFeature.Softphone } },
      { "Client", new[] { ATFeature.DesktopClient, ATFeature.MobileClient, ATFeature.Dashboard, ATFeature.TeamPanel } },
    };
    #endregion UserManager

    #region USRGeneralSettings

    /// <summary>
    /// Tries to store the general settings with Modify(false). If that fails, it calls Read() on
    /// the same object instead, and the exception is not passed on to the caller.
    /// </summary>
    private void InternalUpdateGeneralSettings()
    {
      try
      {
        m_generalSettings.Modify(false);
      }
      catch
      {
        m_generalSettings.Read();
      }
    }
    #endregion USRGeneralSettings

    #region GUI Helper
    public event SignalUser SignalUserEvent;
    #endregion GUI Helper
    #region get Task

    /// <summary>
    /// Takes the group returned by GroupGet, gives it a new ObjectGuid and the new parent, and
    /// returns it. Nothing here writes the result, so the caller decides whether the duplicate is
    /// stored.
    /// </summary>
    public ATGroupSerial GroupGetDuplicate(ATGuid a_newParentGuid, ATGuid a_id)
    {
      UserLogServices.LOG_DEBUG("UserManager.GroupGetDuplicate", "Begin: Gruppe duplizieren {0} in {1}.", a_id, a_newParentGuid);
      ATGroupSerial retGroup = this.GroupGet(a_id);
      retGroup.ObjectGuid = ATGuid.NewGuid();
      retGroup.ParentObjectGuid = a_newParentGuid;
      UserLogServices.LOG_DEBUG("UserManager.GroupGetDuplicate", "End: Gruppe duplizieren {0} in {1}.", a_id, a_newParentGuid);
      return retGroup;
    }
    #endregion gett Task
  }
}
