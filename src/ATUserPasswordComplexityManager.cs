/*
 * Stores and checks a password-complexity requirement, kept as a template of category
 * "PasswordComplexity" in the shared template store. Each such template carries one unit at
 * "PasswordComplexity/CFG/PasswordComplexityLevel" whose first value is the level written as its
 * integer value. CreateTemplate and SaveTemplate write that value and ConvertTemplate reads it
 * back. The check and search calls find the template assigned to a user's object through
 * GetTemplateOfCategory, convert it, and compare levels by their integer values. The template
 * manager is resolved lazily from the loader and held in a static field that all callers share
 * under a lock.
 */
using System;
using System.Collections;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Config.Xml;
using CALBEREL.Atlas.Serialize;

namespace CALBEREL.Atlas.User
{
  /// <summary>
  /// Summary description for ATUserPasswordComplexityManager.
  /// </summary>
  internal static class ATUserPasswordComplexityManager
  {
    private const string ROOT_PATH = "PasswordComplexity/CFG";
    private const string PASSWORD_COMPLEXITY_UNIT_NAME = "PasswordComplexityLevel";
    /// <summary>
    /// Category under which these templates are stored and queried; GetATTemplateForUser and
    /// GetAllPasswordComplexityTemplates both filter by it.
    /// </summary>
    public const string TEMPLATE_CATEGORY = "PasswordComplexity";
    #region Private Members
    /// <summary>
    /// Guards the lazy lookup of m_TemplateManager so that concurrent callers resolve it only once.
    /// </summary>
    private static object m_TemplateLock = new object();
    private static IATTemplateManager m_TemplateManager;
    #endregion

    #region Public / Internal Functions
    /// <summary>
    /// Prüft die Komplexität des angegebenen Passwordes gegen den für den angegebenen Owner verlangten Komplexitätslevel.
    /// </summary>
    /// <param name="a_password">Das zu prüfende Password.</param>
    /// <param name="a_ownerGuid">Der Owner, der die Regeln verfügt.</param>
    /// <exception cref="ATUserExceptionPasswordComplexity">Wird ausgelöst, wenn die Anforderungen an die Passwortkomplexitäten für den Besitzer nicht erfüllt werden.</exception>
    /// <returns>Ermittelte Komplexität des Passwortes.</returns>
    public static ATUserPasswordComplexity CheckWithException(string a_password, ATGuid a_ownerGuid)
    {
      // The requirement is read before the password is measured. If the owner has no usable
      // template, the requirement is NoSecurity and the password is compared against that level.
      ATUserPasswordComplexity required = GetRequiredComplexityForUser(a_ownerGuid);
      //Komplexität des als Parameter angegebenen Passwortes ermitteln.
      ATUserPasswordComplexity result = ATUserPasswordComplexityHelper.GetPasswordComplexity(a_password);

      if (!IsComplexityEnough(result, required))
      {
        // The exception carries the required level, not the measured one, so callers can report
        // what the owner demands.
        throw new ATUserExceptionPasswordComplexity(required);
      }  
      // On success the measured level is returned, so the caller can keep it on the user object.
      return result;
    }

    /// <summary>
    /// Prüft, ob der angegebene Komplexitätslevel für den Besitzer ausreichend ist.
    /// </summary>
    /// <param name="a_userComplexity">Der Komplexitätslevel, der überprüft wird.</param>
    /// <param name="a_ownerGuid">Der Owner.</param>
    /// <returns>
    /// true, wenn der angegebene Level ausreicht.
    /// </returns>
    internal static bool IsComplexityEnough(ATUserPasswordComplexity a_userComplexity, ATGuid a_ownerGuid)
    {
      // Looks up the owner's template on every call; nothing is cached in this class.
      ATUserPasswordComplexity required = GetRequiredComplexityForUser(a_ownerGuid);
      return IsComplexityEnough(a_userComplexity, required);
    }


    private static bool IsComplexityEnough(ATUserPasswordComplexity a_available, ATUserPasswordComplexity a_required)
    {
      // Levels are ordered by their underlying integers, and an equal level passes. For example,
      // available 3 against required 2 or 3 gives true, and available 1 against required 2 gives
      // false.
      return (int)a_available >= (int)a_required;
    }

    /// <summary>
    /// Prüft, ob das angegebene Password die geforderte Komplexität erreicht.
    /// </summary>
    /// <param name="a_password">Das Password.</param>
    /// <param name="a_required">Der Komplexitätslevel.</param>
    private static bool IsComplexityEnough(string a_password, ATUserPasswordComplexity a_required)
    {
      // Measures the password first, then compares the result like the enum overload.
      return IsComplexityEnough(ATUserPasswordComplexityHelper.GetPasswordComplexity(a_password), a_required);
    }

    /// <summary>
    /// Liefert die Anforderungen an die Passwortkomplexität für den Benutzer (aus der Benutzerkategorie).
    /// </summary>
    public static ATUserPasswordComplexity GetRequiredComplexityForUser(ATGuid a_ownerGuid)
    {
      // Stays the result when the owner has no template of this category, or when its level unit
      // is missing or empty.
      ATUserPasswordComplexity required = ATUserPasswordComplexity.NoSecurity;

      ATUserPasswordComplexityTemplate template = GetTemplateForUser(a_ownerGuid);
      if (template != null)
      {
        required = template.Complexity;
      }

      return required;
    }

    /// <summary>
    /// Returns true only when the user's assigned template is exactly a_templateGuid and has a
    /// readable level. a_wirdEingehalten then selects users whose stored PasswordComplexity meets
    /// that level (true) or falls short of it (false). Every other user yields false in both modes,
    /// so the two modes together cover only users of this template.
    /// </summary>
    internal static bool Search(USRUser a_user, ATGuid a_templateGuid, bool a_wirdEingehalten)
    {
      ATTemplate template = GetATTemplateForUser(a_user.ObjectGuid);

      if (template != null)
      {
        if (template.Guid == a_templateGuid)
        {
          ATUserPasswordComplexityTemplate complTemplate = ConvertTemplate(template);

          if (complTemplate != null)
          {
            ATUserPasswordComplexity required  = complTemplate.Complexity;
            // Uses the complexity stored on the user object, not a fresh measurement of a
            // password.
            ATUserPasswordComplexity available = a_user.PasswordComplexity;
            bool complexityEnough = IsComplexityEnough(available, required);

            if (a_wirdEingehalten)
            {
              return complexityEnough;
            }
            else
            {
              return !complexityEnough;
            }
          }
        }
      }
      return false;
    }


    /// <summary>
    /// Ist dieser User einer bestimmten Vorlage zugewiesen?
    /// </summary>
    internal static bool Search(USRUser a_user, ATGuid a_templateGuid)
    {
      // Only the assignment matters here; unlike the three-argument overload, a template without a
      // readable level still matches.
      ATTemplate template = GetATTemplateForUser(a_user.ObjectGuid);

      if (template!= null)
      {
        if (template.Guid == a_templateGuid)
        {
          return true;
        }
      }
      return false;
    }

   
    /// <param name="a_komplexitaet">Wird a_komplexitaet nicht angegeben ist die kategorie beliebig.</param>
    internal static bool SearchKeineZugewiesen(USRUser a_user, ATUserPasswordComplexity? a_komplexitaet)
    {
      //User, die keine Vorlage zugewiesen haben:
      ATUserPasswordComplexityTemplate template = GetTemplateForUser(a_user.ObjectGuid);
          
      //Bin ich einer Komplexität gar nicht zugewiesen?
      if (template == null)
      {
        //Soll die Abfrage deren Komplexität zurückgeben
        if (!a_komplexitaet.HasValue || a_komplexitaet == a_user.PasswordComplexity)
        {
          // A user also counts as unassigned when a template exists but ConvertTemplate returns
          // null for it. With a_komplexitaet null, every unassigned user matches; otherwise only
          // those whose stored complexity equals it exactly.
          return true;
        }
      }
      return false;
    }


    /// <summary>
    /// Erzeugt ein neues Vorlagenobjekt in der Datenbank.
    /// </summary>
    public static ATGuid CreateTemplate(ATUserPasswordComplexityTemplate aTemplateSerial)
    {
      UserLogServices.LOG_DEBUG("PasswordComplexityManager.CreateTemplate", 
                                "Begin: Template erstellen: {0}",
                                aTemplateSerial.Name);
      // The collection holds a single unit whose value is the level as an integer string, for
      // example "2", at the path ConvertTemplate reads.
      ATTemplateUnitCollection units = new ATTemplateUnitCollection();

      units.Add(new ATTemplateUnit(ROOT_PATH + "/" + PASSWORD_COMPLEXITY_UNIT_NAME, 
        ComplexityToString(aTemplateSerial.Complexity), false, 1));
      
      ATTemplate atTemplate = new ATTemplate(units);
      atTemplate.Name = aTemplateSerial.Name;
      atTemplate.Description = aTemplateSerial.Description;
      atTemplate.Category = TEMPLATE_CATEGORY;
      IATTemplateManager templateManager = GetTemplateManager();
      if (templateManager != null)
      {
        // An empty container guid creates the template without a container; otherwise it is
        // created inside the given container.
        ATGuid guid = aTemplateSerial.GuidTemplateContainer == ATGuid.EmptyGuid() ?
                    templateManager.TemplateCreate(atTemplate)
                    :
                    templateManager.TemplateCreate(atTemplate, aTemplateSerial.GuidTemplateContainer);
        UserLogServices.LOG_DEBUG("PasswordComplexityManager.CreateTemplate", 
                                  "Ende: Template erfolgreich erstellt: {0}, {1}",
                                  aTemplateSerial.Name, guid.ToString());

        return guid;
      }
      UserLogServices.LOG_DEBUG("PasswordComplexityManager.CreateTemplate", 
                                "Ende: Template konnte nicht erstellt werden: {0}",
                                aTemplateSerial.Name);

      // The empty guid signals that no template manager could be resolved and nothing was created.
      return ATGuid.EmptyGuid();
    }

    /// <summary>
    /// Lifert die Vorlage zum angegebenen Objekt zurück.
    /// </summary>
    public static ATUserPasswordComplexityTemplate GetTemplate(ATGuid a_objectId)
    {
      // Returns null when the object has no template, or when the template's level unit is missing
      // or empty.
      ATTemplate atTemplate = GetTemplateManager().TemplateGet(a_objectId);
      if (atTemplate != null)
      {
        return ConvertTemplate(atTemplate);
      }        
      return null;
    }

    /// <summary>
    /// Überträgt die Werte, der Vorlage in die Datenbank
    /// </summary>
    public static bool SaveTemplate(ATGuid a_objectId, ATUserPasswordComplexityTemplate a_template)
    {
      UserLogServices.LOG_DEBUG("PasswordComplexityManager.SaveTemplate", 
                                "Begin: in Templates speichern: {0}, {1}",
                                a_objectId.ToString(), a_template.Name);

      ATTemplate template;
      // The stored template is reloaded and edited in place, so its guid, category and any other
      // units are kept.
      template = GetTemplateManager().TemplateGet(a_objectId);
      if (template != null)
      {
        template.Name = a_template.Name;
        template.Description = a_template.Description;
        
        //Passwortkomplexität in Template übertragen
        // Units
        template.Units[ROOT_PATH + "/" + PASSWORD_COMPLEXITY_UNIT_NAME].Values.Clear();
        // Clearing first leaves exactly one value, which is the one ConvertTemplate reads at index
        // 0.
        template.Units[ROOT_PATH + "/" + PASSWORD_COMPLEXITY_UNIT_NAME].Values.Add(ComplexityToString(
          a_template.Complexity));
        
        GetTemplateManager().TemplateSave(template);
        UserLogServices.LOG_DEBUG("PasswordComplexityManager.SaveTemplate", 
                                  "Ende: in Templates speichern: {0} Erfolg!",
                                  a_objectId.ToString());
        return true;
      }
      UserLogServices.LOG_DEBUG("PasswordComplexityManager.SaveTemplate", 
                                "Ende: in Templates speichern: {0} Kein Erfolg!",
                                a_objectId.ToString());
      // False means no template exists for a_objectId, and nothing is written.
      return false;
    }

    #endregion
    #region Private Functions

    /// <summary>
    /// Gibt die Vorlage zu einem bestimmten User zurück.
    /// </summary>
    public static ATUserPasswordComplexityTemplate GetTemplateForUser(ATGuid a_ownerGuid)
    {
      // A null result from here covers both a missing assignment and a template manager that could
      // not be resolved.
      ATTemplate atTemplate = GetATTemplateForUser(a_ownerGuid);

      if (atTemplate != null)
      {
        return ConvertTemplate(atTemplate);
      }
      UserLogServices.LOG_DEBUGHIGH("PasswordComplexityManager.GetTemplateForUser",
                                    "Kein Template für User: {0}", a_ownerGuid.ToString());
      return null;
    }

    private static ATTemplate GetATTemplateForUser(ATGuid a_ownerGuid)
    {
      IATTemplateManager templateManager = GetTemplateManager();
            
      if (templateManager == null)
      {
        return null;
      }

      // The store decides which template of this category applies to the owner; this class only
      // passes the category.
      ATTemplate atTemplate = templateManager.GetTemplateOfCategory(a_ownerGuid, TEMPLATE_CATEGORY);

      return atTemplate;
    }

    private static ATUserPasswordComplexityTemplate ConvertTemplate(ATTemplate a_template)
    {
      // Returns null unless the unit exists and has at least one value. Only the first value is
      // used, and any further values are ignored.
      ATTemplateUnit unit = a_template.Units[ROOT_PATH + "/" + PASSWORD_COMPLEXITY_UNIT_NAME];
      if (unit != null)
      {
        if (unit.Values.Count > 0)
        {
          ATUserPasswordComplexityTemplate template = new ATUserPasswordComplexityTemplate(a_template.Guid);
          template.Name = a_template.Name;
          template.Description = a_template.Description;
          // A value that is not an integer string becomes NoSecurity through StringToComplexity.
          template.Complexity = StringToComplexity(unit.Values[0]);
          
          return  template;
        }
      }
      return null;
    }

    /// <summary>
    /// Liefert eine Liste mit allen relevanten Templates.
    /// Key: Template-Guid, Value, Name des Templates.
    /// </summary>
    public static Hashtable GetAllPasswordComplexityTemplates()
    {
      // Keys are guid strings and values are template names. On any failure, including a null
      // manager or a duplicate guid key, the entries gathered so far are returned and the
      // exception is only logged.
      Hashtable hash = new Hashtable();
      try
      {        
        IATTemplateManager manager  = GetTemplateManager();
        ArrayList list =  manager.Query(ATTemplateQueryParam.Category, TEMPLATE_CATEGORY);
        foreach (object obj in list)
        {
          ATTemplate tmplt = obj as ATTemplate;
          if (tmplt != null)
          {
            hash.Add(tmplt.Guid.ToString(), tmplt.Name);
          }
        }
      }
      catch (Exception exc)
      {
        UserLogServices.LOG_DEBUG("PasswordComplexityManager.GetAllPasswordComplexityTemplates", 
                                  "Exception: " + exc.Message);
      }
      return hash;
    }
   
    private static IATTemplateManager GetTemplateManager()
    {
      lock (m_TemplateLock)
      {
        if (m_TemplateManager == null)
        {
          // If the loader returns nothing, or an object of another type, the field stays null and
          // the lookup is tried again on the next call.
          m_TemplateManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameTemplateManager) as IATTemplateManager;
        }
        return m_TemplateManager; 
      }
    }

    #endregion 

    private static string ComplexityToString(ATUserPasswordComplexity a_complexity)
    {
      // Writes the raw integer, so a level with value 2 becomes "2".
      return ((int)a_complexity).ToString();
    }
    private static ATUserPasswordComplexity StringToComplexity(string a_complexity)
    {
      try
      {
        // Surrounding spaces are trimmed, so " 2 " parses as 2. The cast accepts any integer,
        // including values that match no named level.
        int value = Int32.Parse(a_complexity.Trim());
        return ((ATUserPasswordComplexity)value);
      }
      catch (Exception exc)
      {
        UserLogServices.LOG_DEBUG("ATUserCheckPasswordComplexity.StringToComplexity", 
          "String konnte nicht in Complexity konvertiert werden.",
          a_complexity.ToString(), exc.Message);
      }
      // Reached only when parsing failed, for example on "abc", an empty string or a number out of
      // Int32 range.
      return ATUserPasswordComplexity.NoSecurity;
    }
  }
}
