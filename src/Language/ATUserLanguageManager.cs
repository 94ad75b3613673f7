using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.ClientConfig.CachedObjects;
using CALBEREL.Atlas.Connection;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Registry;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.Mapper;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace CALBEREL.Atlas.User.Language
{
    /// <summary>
    /// The Language manager.
    /// </summary>
    public class ATUserLanguageManager : IATUserLanguageManager
    {
        /// <summary>
        /// The language variable inside the language template.
        /// {RootPath}/language
        /// </summary>
        public const string RootPath = "XPhone/CFG";

        /// <summary>
        /// The language variable inside the language template.
        /// {RootPath}/language
        /// </summary>
        public const string LanguageUnitName = "language";

        /// <summary>
        /// The language template category.
        /// </summary>
        public const string LanguageTemplateCategory = "Language";

        /// <summary>
        /// Map UserGuid to language.
        /// </summary>
        private readonly ConcurrentDictionary<ATGuid, string> m_mapGuid2LanguageTemplate = new ConcurrentDictionary<ATGuid, string>();

        /// <summary>
        /// Clears the cached language of a single user.
        /// </summary>
        public void ClearUserLanguageCacheSingle(ATGuid aUserGuid)
        {
            m_mapGuid2LanguageTemplate.TryRemove(aUserGuid, out _);
            IATCCSrvManager mgr = UMMain.Instance.GetClientConfigSrvManager();
            mgr?.FireOnSectionChangedUser(aUserGuid, CCServerSectionType.LanguageId);
        }

        /// <summary>
        /// Sets the default language.
        /// If new language is invalid an error will be logged.
        /// </summary>
        public void SetDefaultLanguage(string a_language)
        {
            try
            {
                Dictionary<string, string> languages = GetSupportedLanguages();
                if (languages.ContainsKey(a_language))
                {
                    ATServerInfo srvInfo = new ATServerInfo(1);
                    srvInfo.UserDefaultLanguage = a_language;
                    ATDataServices.SetServerInfo(srvInfo); // could cause an exception
                    m_userDefaultLanguage = "";
                    // Create a standard template.
                    CreateStandardLanguageTemplate();
                }
                else
                {
                    UserLogServices.LOG_ERROR("ATUserLanguageManager.SetDefaultLanguage", "ids_notSupportedLanguage", a_language);
                }
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_ERROR("ATUserLanguageManager.SetDefaultLanguage", "ids_errorSetLanguage", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Creates a default language template at first installation.
        /// </summary>
        public void CreateStandardLanguageTemplate()
        {
            // This is the standard language template which is on root level.
            // The other languages are on organisation level (if not set, inherit)
            CultureInfo serverCulture = null;
            try
            {
                serverCulture = new CultureInfo(GetDefaultLanguage());
            }
            catch
            {
                serverCulture = new CultureInfo(GetServerLanguage());
            }
            string name = ATResourceServices.GetString("AtlasSrv", "ids_DefaultLanguageTemplateName", serverCulture);
            string description = ATResourceServices.GetString("AtlasSrv", "ids_DefaultLanguageTemplateDescription", serverCulture);
            ATGuid templateGuid = CreateLanguageTemplate(new ATLanguageTemplate(name, description, GetDefaultLanguage()));
            IATTemplateManager tplMgr = GetTemplateManager();
            if (tplMgr != null)
            {
                ATTemplateCollector templateCollector = tplMgr.GetTemplateCollector(ATDirectoryServices.OrganisationRootGuid);
                templateCollector.Templates.Add(templateGuid);
                tplMgr.SetTemplateCollector(ATDirectoryServices.OrganisationRootGuid, templateCollector);
            }
        }

        /// <summary>
        /// Saves the language template.
        /// </summary>
        public void SaveLanguageTemplate(ATGuid a_objectId, ATLanguageTemplate a_template)
        {
            // Upadate an language template.
            ATTemplate template = GetTemplateManager().TemplateGet(a_objectId);
            template.Name = a_template.Name;
            template.Description = a_template.Description;
            template.Category = LanguageTemplateCategory;
            template.Units[RootPath + "/" + LanguageUnitName].Values.Clear();
            template.Units[RootPath + "/" + LanguageUnitName].Values.Add(a_template.Language);
            GetTemplateManager().TemplateSave(template);
        }

        /// <summary>
        /// Returns language informations with a specific id.
        /// </summary>
        /// <param name="a_objectId">Specifies the language id of the returning object.</param>
        public ATLanguageTemplate GetLanguageTemplate(ATGuid a_objectId)
        {
            ATTemplate template = GetTemplateManager().TemplateGet(a_objectId);
            if (template != null)
            {
                ATTemplateUnit unit = template.Units[RootPath + "/" + LanguageUnitName];
                string lang = GetDefaultLanguage(); 
                if (unit != null && unit.Values.Count > 0) lang = unit.Values[0];
                return new ATLanguageTemplate(template.Name, template.Description, lang);
            }
            return null;
        }

        /// <summary>
        /// Returns System.Guid of the created language template.
        /// </summary>
        /// <returns>The System.Guid of the created language template.</returns>
        public ATGuid CreateLanguageTemplate(ATLanguageTemplate a_template)
        {
            try
            {
                ATTemplateUnitCollection collection = new ATTemplateUnitCollection();
                collection.Add(new ATTemplateUnit(RootPath + "/" + LanguageUnitName, a_template.Language, false, 1));
                ATTemplate template = new ATTemplate(collection);
                template.Name = a_template.Name;
                template.Description = a_template.Description;

                template.Category = LanguageTemplateCategory;

                IATTemplateManager tplMgr = GetTemplateManager();
                if (tplMgr != null)
                {
                    ATGuid guid = a_template.GuidTemplateContainer == ATGuid.EmptyGuid() ? tplMgr.TemplateCreate(template) : tplMgr.TemplateCreate(template, a_template.GuidTemplateContainer);
                    return guid;
                }
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_ERROR("ATUserLanguageManager.CreateLanguageTemplate", ex.Message);
            }
            return ATGuid.EmptyGuid();
        }

        /// <summary>
        /// Returns the connection to the template manager.
        /// </summary>
        private IATTemplateManager GetTemplateManager()
        {
            return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameTemplateManager) as IATTemplateManager;
        }

        internal string GetServerLanguage()
        {
            try
            {
                ATServerInfo info = ATDataServices.GetServerInfo(1);
                return info.ServerInternalLanguage;
            }
            catch
            {
            }
            return "en"; // Should not happen.
        }

        static private string m_userDefaultLanguage = "";

        /// <summary>
        /// Returns the default language.
        /// </summary>
        public string GetDefaultLanguage()
        {
            if (m_userDefaultLanguage.Length == 0)
            {
                try
                {
                    ATServerInfo info = ATDataServices.GetServerInfo(1);
                    m_userDefaultLanguage = info.UserDefaultLanguage;
                    return info.UserDefaultLanguage;
                }
                catch
                {
                }
                return "";
            }
            return m_userDefaultLanguage;

        }

        /// <summary>
        /// Changes the language for a user.
        /// </summary>
        /// <param name="a_userGuid">The user guid.</param>
        /// <param name="a_language">
        /// Valid language is: en, de, fr are country style codes like
        /// en-us and en-uk
        /// </param>
        public void ChangeUserLanguage(ATGuid a_userGuid, string a_language)
        {
            bool bChanged = false;
            string lang = a_language.ToLower().Trim();
            lock (MuxGetUserLanguage)
            {
                Dictionary<string, string> supportedLanguages = GetSupportedLanguages();
                if (supportedLanguages.ContainsKey(lang))
                {
                    RegistryLanguage r = ReadLanguageTemplate(a_userGuid);
                    r.Language = lang;
                    r.Write(a_userGuid);
                    m_mapGuid2LanguageTemplate.AddOrUpdate(a_userGuid, lang, (a_guid, a_lang) => { return lang; });
                    bChanged = true;
                }
            }
            if (bChanged)
            {
                try
                {
                        UMMain.Instance.OnUserLanguageChanged(a_userGuid);
                    ReportUserLanguageChangeToConnection(a_userGuid, lang);
                }
                catch { }
            }
        }

        /// <summary>
        /// One client has changed the language of the user, so notify all other
        /// connections, otherwise a client can show the password page in wrong language).
        /// </summary>
        /// <param name="a_userGuid"></param>
        /// <param name="a_language"></param>
        private void ReportUserLanguageChangeToConnection(ATGuid a_userGuid, string a_language)
        {
            Task.Run(() => DoReportUserLanguageChangeToConnection(a_userGuid, a_language));
        }

        private void DoReportUserLanguageChangeToConnection(ATGuid a_userGuid, string a_language)
        {
            try
            {
                IConnectedClientsService cs = GetConnectedClientsService();
                cs?.ReportNewUserLanguage(a_userGuid, a_language);
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_ERROR("ATUserLanguageManager.DoReportUserLanguageChangeToConnection", "ids_errorSetLanguage", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the IConnectedClientsService without
        /// creating a service manager.
        /// </summary>
        /// <returns></returns>
        private IConnectedClientsService GetConnectedClientsService()
        {
            IConnectedClientsService ret = ATObjectFactory.Instance.ServerObjects.Resolve<IConnectedClientsService>();
            return ret;
        }

        /// <summary>
        /// Supported languages!
        /// </summary>
        /// <returns>
        /// The supported languages using the following indexer array:
        ///
        /// strLanguages.Add( "en", "English" );
        ///	strLanguages.Add( "de", "German" );
        /// </returns>
        public Dictionary<string, string> GetSupportedLanguages()
        {
            Dictionary<string, string> languages = new Dictionary<string, string>();
            ATGuid guidUser = ATAuthenticationServices.ClientIdentity.UserGuid;
            string language = GetUserLanguage(guidUser);
            languages.Add("de", ResX.Ids_LanguageGerman);
            languages.Add("en", ResX.Ids_LanguageEnglish);
            languages.Add("fr", ResX.Ids_LanguageFrench);
            languages.Add("it", ResX.Ids_LanguageItalian);
            return languages;
        }

        static internal object MuxGetUserLanguage { get { return m_muxGetUserLanguage; } }

        /// <summary>
        /// Returns the language of user.
        /// The data for language reading is saved local and only at first time will be read
        /// from user from user template. The local saved data will be updated if the template has to be changed.
        /// </summary>
        public string GetUserLanguage(ATGuid a_userGuid)
        {
            // For best performance we use a local hash table - if user is there, use this
            // locale setting, otherwise read the locale and save it for consistency!

            string s;
            if (m_mapGuid2LanguageTemplate.TryGetValue(a_userGuid, out s))
            {
                return s;
            }
            // Local value not found, read and write local cache
            lock (MuxGetUserLanguage)
            {
                if (m_mapGuid2LanguageTemplate.TryGetValue(a_userGuid, out s))
                {
                    return s;
                }

                s = ReadLanguage(a_userGuid);
                if (s.Length > 0)
                {
                    m_mapGuid2LanguageTemplate.TryAdd(a_userGuid, s);
                    return s;
                }
            }

            // A language is not set
            string strReturn = GetDefaultLanguage();
            if (strReturn.Length > 0)
            {
                return strReturn;
            }

            // If none is found, use the server language specification
            return GetServerLanguage();
        }


        /// <summary>
        /// Returns the language for current user. 
        /// </summary>
        /// <returns>The language for current user.</returns>
        public string GetCurrentUserLanguage()
        {
            return ATAuthenticationServices.ClientIdentity.Locale;
        }

        /// <summary>
        /// Transform the client identity locale to a CALBEREL culture.<br/>
        /// This will work after agent login.
        /// </summary>
        /// <returns>The converted language.</returns>
        /// <remarks>Otherwise en-us is used.</remarks>
        public CultureInfo GetCurrentUserCultureInfo()
        {
            switch (ATAuthenticationServices.ClientIdentity.Locale)
            {
                case "en":
                    return new CultureInfo("en-us");
                case "de":
                    return new CultureInfo("de-DE");
                case "fr":
                    return new CultureInfo("fr-FR");
                case "it":
                    return new CultureInfo("it-IT");
            }
            return new CultureInfo("en-us");
        }

        /// <summary>
        /// Set the language.
        /// </summary>
        public void SetCurrentUserLanguage(string a_language)
        {
            ChangeUserLanguage(ATAuthenticationServices.ClientIdentity.UserGuid, a_language);
        }

        /// <summary>
        /// Gets all available languages set.
        /// </summary>
        public string[] GetAvailableLanguages()
        {
            return new string[] { "de", "en", "fr", "it" };
        }

        /// <summary>
        /// Reads the language template and returns the language of the user.
        /// </summary>
        /// <returns>E.g. en, de, fr</returns>
        private string ReadLanguage(ATGuid a_userGuid)
        {
            RegistryLanguage ret = ReadLanguageTemplate(a_userGuid);
            if (ret.Language.Length > 0)
            {
                return ret.Language;
            }

            return GetDefaultLanguage();
        }

        /// <summary>
        /// Reads the language template of a given user.
        /// </summary>
        private RegistryLanguage ReadLanguageTemplate(ATGuid a_userGuid)
        {
            RegistryRootLanguage rootLanguage = new RegistryRootLanguage();
            RegistryLanguage ret = new RegistryLanguage();
            ret.Read(rootLanguage, "", a_userGuid, LanguageTemplateCategory);
            return ret;
        }


        /// <summary>
        /// Returns the instance of this class (ATUserLanguageManager).
        /// </summary>
        public static ATUserLanguageManager Instance
        {
            get
            {
                lock (m_muxThis)
                {
                    try
                    {
                        if (m_this == null)
                        {
                            m_this = new ATUserLanguageManager();
                        }
                    }
                    catch (Exception ex)
                    {
                        UserLogServices.LOG_ALERT("ATUserLanguageManager.Instance.get", "ids_logAlertUserManager", ex.Message);
                    }
                    return m_this;
                }
            }
        }

        /// <summary>
        /// Lock object for reading the user language.
        /// </summary>
        static private object m_muxGetUserLanguage = 1;

        /// <summary>
        /// For the singleton pattern.
        /// </summary>
        static private ATUserLanguageManager m_this = null;
        /// <summary>
        /// For the singleton pattern.
        /// </summary>
        static private object m_muxThis = 1;

        /// <summary>
        /// Constructor.
        /// </summary>
        private ATUserLanguageManager()
        {
            try
            {
                UMMain.Instance.OnTemplateChanged += HandleOnTemplateChanged;
                UMMain.Instance.OnUserTemplateChanged += HandleOnUserTemplateChanged;

                // Cache the language of all users.
                IEnumerable<ATGuid> allUsers = UMMain.Instance.UserOrAdminGetAll();
                ParallelOptions options = new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount };
                Parallel.ForEach(allUsers, options, a_user =>
                {
                    string language = ReadLanguage(a_user);
                    if (language.Length > 0)
                    {
                        lock (MuxGetUserLanguage)
                        {
                            m_mapGuid2LanguageTemplate[a_user] = language;
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_ERROR("ATUserLanguageManager.OnTemplateChanged", "ids_emptyResourceSrv", "Cannot register 'OnTemplateChanged' event. " + ex.Message);
            }
        }

        /// <summary>
        /// Handle if the template for a user has changed
        /// </summary>
        private void HandleOnUserTemplateChanged(object a_sender, ATOnUserTemplateChangedEventArgs a_args)
        {
            // NOTE: Can't throw exceptions, because of the event.
            try
            {
                if (a_args == null)
                {
                    return;
                }

                if (a_args.User == ATGuid.Empty)
                {
                    return;
                } 

                if (a_args.Action == ATOnUserTemplateChangedEventArgs.EnAction.SetTemplate)
                {
                    ClearUserLanguageCacheSingle(a_args.User);
                }
            }
            catch
            { }
        }

        private void HandleOnTemplateChanged(object a_sender, ATOnTemplateChangedEventArgs a_args)
        {
            // NOTE: Can't throw exceptions, because of the event.
            try
            {
                IATUserManager umg = a_sender as IATUserManager;
                if (umg == null)
                {
                    throw new ArgumentNullException(nameof(a_sender));
                }

                if (a_args == null)
                {
                    throw new ArgumentNullException(nameof(a_args));
                }

                // Look at the config group, if we are affected,
                // then clear the table, which automatically forces a re-read
                // for the next GetUserLanguage() call!
                switch (a_args.Function)
                {
                    case LanguageTemplateCategory:
                        // Fetching both users and administrators
                        List<ATGuid> lUsers = umg.UserGetByConfigGroup(a_args.ConfigGroups);
                        foreach (ATGuid user in lUsers)
                        {
                            ClearUserLanguageCacheSingle(user);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_WARNING("ATUserLanguageManager.HandleOnTemplateChanged", "ids_emptyResourceSrv", "Cannot handle 'OnTemplateChanged' event. " + ex.Message);
            }
        }
    }
}
