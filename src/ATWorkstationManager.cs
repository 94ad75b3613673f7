/*
 * Manages workstation templates of category "Workstation", which list the client functions a user
 * may use. It maps them to and from generic templates that have two units under
 * "WorkstationTemplate/CFG": Functions and FunctionsInherited. A single instance serves all
 * callers, resolves the template manager lazily, and keeps a per-user cache of function sets
 * behind a reader-writer lock. GetFunctionsForUser fills that cache from the user's assigned
 * template, and ClearCache empties it. CreateDefaultTemplate creates a standard template once,
 * guarded by version markers in the data store, names it from resources in the chosen culture, and
 * attaches it to the organisation root.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Timers;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Xml;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Serialize;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.ExtensionMethods;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.User
{
  /// <summary>
  /// The class manages the workstation templates in AtlasDb.
  /// It provides functions to create and save the templates.
  /// </summary>
  public class ATWorkstationManager : IATWorkstationManager
  {
    /// <summary>
    /// Version of the standard template; CreateDefaultWorkstationTemplate creates the template only
    /// while the stored marker is below this value.
    /// </summary>
    private const int Version = 3;
    private const string RootPath = "WorkstationTemplate/CFG";

    private const string TemplateCategory = "Workstation";
    
    private const string FunctionsUnitName = "Functions";
    private const string FunctionsInheritedUnitName = "FunctionsInherited";

    private IATTemplateManager m_TemplateManager; 
    private object m_TemplateLock = new object();

    /// <summary>
    /// Appended to TemplateCategory to form the key of a version marker, for example
    /// "Workstation.StandardTemplate"; NewInstallation is used the same way.
    /// </summary>
    private const string StandardTemplate = ".StandardTemplate";

    private const string NewInstallation = ".NewInstallation";
    
    private System.Timers.Timer m_retryCreateDefaultTimer = new System.Timers.Timer();

    /// <summary>
    /// All access goes through this one instance, which is created when the class is initialized;
    /// the constructor is private.
    /// </summary>
    public static ATWorkstationManager Instance
    {
      get
      {
        return m_instance;
      }
    }

    public static ATWorkstationManager m_instance = new ATWorkstationManager();
    
    private ATWorkstationManager()
    {
      // Maps a user guid to that user's functions; each set is shared by every caller that asks
      // for the same user.
      m_cache = new Dictionary<ATGuid, HashSet<string>>();
      m_cacheLock = new ReaderWriterLockSlim();
    }

    private IATTemplateManager GetTemplateManager()
    {
      // Lazy lookup per instance; a null result from the loader is tried again on the next call.
      lock (m_TemplateLock)
      {
        if (m_TemplateManager == null)
        {
          m_TemplateManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameTemplateManager) as IATTemplateManager;
        }
        return m_TemplateManager; 
      }
    }


    public static List<string> GetBranchFunctions()
    {
      // Each call builds a new list, so callers may change it without affecting later calls.
      var functions = new List<string>();
      functions.AddRange(new[]
      {
        "Sms"
        , "Fax"
        , "Voicemail"
        , "Collaboration"
        , "Presence"
        , "InstantMessaging"
        , "Telephony"
        , "MobileControl"
        , "Federation"
      });
      return functions;
    }
    
    public static List<string> GetConfigGroupTeamplateFunctions()
    {
      // Like GetBranchFunctions, this builds a fresh list on every call, with a different set of
      // names.
      var functions = new List<string>();
      functions.AddRange(new[]
      {
        "Sms"
        , "Fax"
        , "Voicemail"
        , "Announcement"
        , "Collaboration"
        , "PasswordComplexity"
        , "Language"
        , "MobileControl"
        , "Presence"
        , "ContactList"
        , "Telephony"
        , "Client"
        , "Federation"
        , "InstantMessaging"
      });
      return functions;
    }
    
    public static List<string> GetConfigGroupLicencedFunctions()
    {
      // Also builds a fresh list on every call, so callers may change it freely.
      var functions = new List<string>();
      functions.AddRange(new[]
      {
        "Sms"
        , "Fax"
        , "Voicemail"
        , "MobileControl"
        , "Collaboration"
        , "Presence"
        , "Telephony"
        , "Client"
        , "InstantMessaging"
        , "Federation"
      });
      return functions;
    }

    private ATTemplate GetATTemplateForUser(ATGuid a_userGuid)
    {
      IATTemplateManager templateManager = GetTemplateManager();
            
      if (templateManager == null)
      {
        return null;
      }
      ATTemplate atTemplate;
      // The store picks which Workstation template applies to the user; null means no template is
      // assigned or the manager could not be resolved.
      atTemplate = templateManager.GetTemplateOfCategory(a_userGuid, TemplateCategory);
      return atTemplate;
    }


    private readonly Dictionary<ATGuid, HashSet<string>> m_cache;
    private readonly ReaderWriterLockSlim m_cacheLock;

    public HashSet<string> GetFunctionsForUser(ATGuid a_userGuid)
    {
      try
      {
        HashSet<string> functions = null;
        bool bFound = false;
        // The lookup runs under the read lock, so several readers can check the cache at once; the
        // delegate sets both bFound and functions.
        m_cacheLock.ProcessInReadLock(delegate {
          return bFound = m_cache.TryGetValue(a_userGuid, out functions);
        });

        // A cache hit returns the cached set itself, not a copy, so a change made by one caller is
        // seen by all later callers for that user.
        if (bFound) return functions;

				ATTemplate template = GetATTemplateForUser(a_userGuid);
		    if (template == null)
		    {
		      UserLogServices.LOG_DEBUG("ATWorkstationManager.GetFunctionsForUser", "Kein WorkstationTemplate für Benutzer {0} gefunden.", a_userGuid);
		      // A missing template gives an empty set that is not cached, so the lookup is
		      // repeated on the next call.
		      return new HashSet<string>();
		    }
		      
		    ATWorkstationTemplate workstationTemplate = ConvertTemplate(template);
        StringCollection sc = workstationTemplate.Functions;
        if (sc != null)
        {
          // Function names are copied into a set, so duplicates in the unit collapse and
          // membership tests are cheap.
          functions = new HashSet<string>(sc.Cast<string>());
        }
        else
        {
          functions = new HashSet<string>();
        }

        // Two threads that miss at the same time both load the template; the later write replaces
        // the earlier one with an equal set.
        m_cacheLock.ProcessInWriteLock( () => m_cache[a_userGuid] = functions); 

        return functions;
      }
      catch (Exception ex)
      {
        UserLogServices.LOG_DEBUG("ATWorkstationManager.GetFunctionsForUser", "Kein WorkstationTemplate für Benutzer {0}. Exception: {1}. Stack: {2}", a_userGuid, ex.Message, ex.StackTrace);
        // Any failure, such as a template that lacks its Functions unit, gives an empty set that
        // is not cached.
        return new HashSet<string>();
      }
    }

    /// <summary>
    /// Neither CreateTemplate nor SaveTemplate touches the cache, so clearing it is how changed
    /// templates reach GetFunctionsForUser.
    /// </summary>
    public void ClearCache()
    {
      m_cacheLock.ProcessInWriteLock(() => m_cache.Clear());
    }

    public void ClearCache(ATGuid a_userGuid)
    {
      // Removing a user that is not cached does nothing.
      m_cacheLock.ProcessInWriteLock(() => m_cache.Remove(a_userGuid));
    }
    
    /// <summary>
    /// Converts a workstation template in an atlas template.
    /// </summary>
    /// <param name="a_workstationTemplate">The workstation template that shall be converted.</param>
    /// <param name="a_template">The <code>ATTemplate</code> object that is created.</param>
    private void ConvertTemplate(ATWorkstationTemplate a_workstationTemplate, ref ATTemplate a_template)
	  {
      // A new unit collection replaces the target's units, so any other units on a reloaded
      // template are dropped when it is saved.
      ATTemplateUnitCollection units = new ATTemplateUnitCollection();
      units.Add(new ATTemplateUnit(RootPath + "/" + FunctionsUnitName, a_workstationTemplate.Functions, false, 1));
      units.Add(new ATTemplateUnit(RootPath + "/" + FunctionsInheritedUnitName, a_workstationTemplate.FunctionsInherited, false, 1));
      a_template.Units = units;
      a_template.Name = a_workstationTemplate.Name;
      a_template.Description = a_workstationTemplate.Description;
      a_template.Category = TemplateCategory;
    }

    /// <summary>
    /// Converts an ATConfig template into a workstation template.
    /// </summary>
    /// <param name="a_template">The template.</param>
    /// <returns>The workstation template.</returns>
    public ATWorkstationTemplate ConvertTemplate(ATTemplate a_template)
    {
      Hashtable workstationTemplateFields = new Hashtable();
      ATTemplateUnitCollection units = a_template.Units;

      // The Functions unit is read without a null check, so a template lacking it fails here.
      // GetFunctionsForUser catches that failure.
      StringCollection functions = a_template.Units[RootPath + "/" + FunctionsUnitName].Values;

      StringCollection functionsInherited = new StringCollection();
      
      // FunctionsInherited is optional; without it the result gets an empty collection.
      ATTemplateUnit functionsInheritedUnit = a_template.Units[RootPath + "/" + FunctionsInheritedUnitName];
      if (functionsInheritedUnit != null)
      {
		    functionsInherited = functionsInheritedUnit.Values;
      }

      return new ATWorkstationTemplate(a_template.Name, a_template.Description,
                                       functions, functionsInherited);
    }

    public ATGuid CreateTemplate(ATWorkstationTemplate aWorkstationTemplate)
    {
			try
      {
        UserLogServices.LOG_DEBUG("ATWorkstationManager.CreateTemplate",
                                  "Begin: Template erstellen: {0}",
                                  aWorkstationTemplate.Name);
        
        // The template starts empty and is filled by the ref overload before it is handed to the
        // store.
        ATTemplate atlasTemplate = new ATTemplate();
        ConvertTemplate(aWorkstationTemplate, ref atlasTemplate);
        IATTemplateManager templateManager = GetTemplateManager();
        if (templateManager != null)
        {
          // An empty container guid creates a top-level template; otherwise the template goes into
          // the given container.
          ATGuid guid = aWorkstationTemplate.GuidTemplateContainer == ATGuid.EmptyGuid() ?
                        templateManager.TemplateCreate(atlasTemplate)
                        :
                        templateManager.TemplateCreate(atlasTemplate, aWorkstationTemplate.GuidTemplateContainer);
          UserLogServices.LOG_DEBUG("ATWorkstationManager.CreateTemplate",
                                    "Ende: Template erfolgreich erstellt: {0}, {1}",
                                    aWorkstationTemplate.Name, guid.ToString());
          return guid;
        }
        UserLogServices.LOG_DEBUG("ATWorkstationManager.CreateTemplate",
                                  "Ende: Template mit dem Namen {0} konnte nicht erstellt werden.",
                                  aWorkstationTemplate.Name);
      }
      catch (Exception exc)
      {
        UserLogServices.LOG_DEBUG("ATWorkstationManager.CreateTemplate",
                                  "Ende: Template konnte nicht erstellt werden: {0}", exc.Message);
      }
      // The empty guid is returned when the manager is missing or creation threw; the exception is
      // only logged.
      return ATGuid.EmptyGuid();
    }

    /// <summary>
    /// Überträgt die Werte, der Vorlage in die Datenbank
    /// </summary>
    /// <param name="aObjectId"></param>
    /// <param name="aWorkstationTemplate"></param>
    /// <returns></returns>
    public bool SaveTemplate(ATGuid aObjectId, ATWorkstationTemplate aWorkstationTemplate)
    {
      try
      {
        UserLogServices.LOG_DEBUG("ATWorkstationManager.SaveTemplate",
                                  "Begin: in Templates speichern: {0}, {1}",
                                  aObjectId.ToString(), aWorkstationTemplate.Name);
        ATTemplate atTemplate;
        // The existing template is loaded so that its identity is kept. Its name, description,
        // category and units are then overwritten from the argument.
        atTemplate = GetTemplateManager().TemplateGet(aObjectId);
        if (atTemplate != null)
        {
          ConvertTemplate(aWorkstationTemplate, ref atTemplate);
          // The container guid selects which TemplateSave overload stores the template, the same
          // way CreateTemplate chooses.
          if (aWorkstationTemplate.GuidTemplateContainer == ATGuid.EmptyGuid())
          {
            GetTemplateManager().TemplateSave(atTemplate);
          }
          else
          {
            GetTemplateManager().TemplateSave(atTemplate, aWorkstationTemplate.GuidTemplateContainer);
          }
          UserLogServices.LOG_DEBUG("ATWorkstationManager.SaveTemplate",
                                    "Ende: in Templates speichern: {0} Erfolg!",
                                    aObjectId.ToString());
          return true;
        }
      }
      catch (Exception)
      {
        UserLogServices.LOG_DEBUG("ATWorkstationManager.SaveTemplate",
                                  "Ende: in Templates speichern: {0} Kein Erfolg!",
                                  aObjectId.ToString());
      }
      // False when no template exists for aObjectId or when saving threw.
      return false;
    }

    /// <summary>
    /// Lifert die Vorlage zum angegebenen Objekt zurück.
    /// </summary>
    /// <param name="a_objectId"></param>
    /// <returns></returns>
    public ATWorkstationTemplate GetTemplate(ATGuid a_objectId)
    {
      // Returns null when the object has no template.
      ATTemplate atTemplate = GetTemplateManager().TemplateGet(a_objectId);
      if (atTemplate != null)
      {
        return ConvertTemplate(atTemplate);
      }        
      return null;
    }

    /// <summary>
    /// Service to prove if the default language is initialized or not.
    /// </summary>
    /// <returns>true if the default language is initialized; otherwise, false.</returns>
    private bool IsDefaultLanguageDefined()
    {
      // The language manager is fetched from the loader on every call.
      IATUserLanguageManager languageManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserLanguageManager) as IATUserLanguageManager;
      if (languageManager != null)
			{
		    string userDefaultLanguage = languageManager.GetDefaultLanguage();
		    ATServerInfo si = ATDataServices.GetServerInfo(1);
		    // Any non-empty default language counts as defined.
		    if (userDefaultLanguage.Length > 0)
		    {
		      return true;
		    }
      }
      return false;
    }

    private bool CreateDefaultWorkstationTemplate(StringCollection a_functions, CultureInfo a_cultureInfo, bool a_throwException)
    {
      try
      {
		    // Both markers come from the data store. A NewInstallation marker other than 0
		    // prevents creation, whatever the StandardTemplate version is.
		    int versionNewInstallation = ATDataServices.GetVersion(TemplateCategory + NewInstallation);
		    int version = ATDataServices.GetVersion(TemplateCategory + StandardTemplate);

		    // Example: on a fresh store both markers read 0, so 0 < 3 and the template is created.
		    // Afterwards the markers read 3 and 1, so later calls skip creation.
		    if ((version < Version) && (versionNewInstallation == 0))
		    {
		      string name        = ATResourceServices.GetString("AtlasSrv", "ids_TemplateWorkstationDefaultName", a_cultureInfo);
		      string description = ATResourceServices.GetString("AtlasSrv", "ids_TemplateWorkstationDefaultDescription", a_cultureInfo);

		      // The default template gets the given functions and no inherited functions.
		      var workstationTemplate = new ATWorkstationTemplate(name, description, a_functions, new StringCollection());
          var guid = CreateTemplate(workstationTemplate);
          if (guid == ATGuid.EmptyGuid())
          {
            throw new ATException(ResX.Ids_TemplateWorkstationErrorCoulNotCreateDefaultObj(workstationTemplate.Name));
          }

		      // The markers are written only after CreateTemplate returns a guid, so a successful
		      // creation happens only once, even across restarts.
		      ATDataServices.SetVersion(TemplateCategory + StandardTemplate, Version);
		      ATDataServices.SetVersion(TemplateCategory + NewInstallation, 1);
          
          UserLogServices.LOG_DEBUG("ATWorkstationManager.CreateStandardWorkstationTemplate", "Default-Template mit der Guid {0} wurde erstellt.", guid);

          IATTemplateManager templateManager = GetTemplateManager();
		      if (templateManager != null)
		      {
		        // Adds the new guid to the organisation root's template collector and writes the
		        // collector back.
		        ATTemplateCollector templateCollector = templateManager.GetTemplateCollector(ATDirectoryServices.OrganisationRootGuid);
		        templateCollector.Templates.Add(guid);
		        templateManager.SetTemplateCollector(ATDirectoryServices.OrganisationRootGuid, templateCollector);
		      }
          UserLogServices.LOG_DEBUG("ATWorkstationManager.CreateStandardWorkstationTemplate", "Default-Template mit der Guid {0} wurde erstellt.", guid);
		    }
		  }
		  catch (Exception exc)
		  {
        UserLogServices.LOG_WARNING("ATWorkstationManagerCreateStandardWorkstationTemplate()", ResX.Ids_TemplateWorkstationErrorCoulNotCreateDefault(exc.Message + exc.StackTrace));
        // Errors are always logged. Only when a_throwException is set are they rethrown, wrapped
        // in an ATException.
        if (a_throwException)
				{
          throw new ATException(ResX.Ids_TemplateWorkstationErrorCoulNotCreateDefaultObj(exc.Message), exc);
				}
		  }
      // Returns true whether or not a template was created.
      return true;
    }
    
    private CultureInfo GetCultureInfo()
    {
      ATServerInfo si = ATDataServices.GetServerInfo(1);
      CultureInfo ci = null;

		  try
		  {
		    // If UserDefaultLanguage is not a usable culture name, the constructor throws and the
		    // server internal language is used instead. If that also fails, the exception reaches
		    // the caller.
		    ci = new CultureInfo(si.UserDefaultLanguage);
				}
		  catch (Exception)
		  {
		    ci = new CultureInfo(si.ServerInternalLanguage);
      }
      return ci;
    }
    
    public string[] GetAssistedDialFunctions()
    {
      // Returns a new empty array on each call.
      return new string[] {};
    }

    public string[] GetCTIFunctions()
    {
      return new string[] {};
    }

    public string[] GetVoiceFunctions()
    {
      // These three methods each return a new array of two function names on every call.
      return new string[] {"Notes_Voice", "Outlook_Voice"};
    }

    public string[] GetFaxFunctions()
    {
      return new string[] {"Notes_Fax", "Outlook_Fax"};
    }

    public string[] GetSmsFunctions()
    {
      return new string[] {"Notes_SMS", "Outlook_SMS"};
    }

    public void CreateDefaultTemplate(StringCollection a_functions)
    {
			// This entry point requires a default language; without one, nothing is created and an
			// ATException is thrown.
			if (!IsDefaultLanguageDefined())
			{
        throw new ATException(ResX.Ids_TemplateWorkstationErrorCoulNotCreateDefaultObj("Default Language not defined!"));
			}
      // The culture comes from the server's default user language, with the internal language as
      // fallback.
      CreateDefaultTemplate(a_functions, GetCultureInfo());
    }

    public void CreateDefaultTemplate(StringCollection a_functions, CultureInfo a_cultureInfo)
    {
      // This overload skips the language check and always passes true, so creation errors reach
      // the caller as an ATException.
      CreateDefaultWorkstationTemplate(a_functions, a_cultureInfo, true);
    }
  }
}
