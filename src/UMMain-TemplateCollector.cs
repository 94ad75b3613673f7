/*
 * Keeps a configuration group's template collector in step with a list of function names such as
 * "Sms" or "Telephony", and reports which of those names the stored collector holds. Each writing
 * method loads the collector through the template manager by the group's ObjectGuid, edits its
 * Templates collection using the group's per-function template GUIDs, then writes the whole
 * collector back with SetTemplateCollector. The edit is only written if every check before that
 * call succeeds. Both writers put the group's workstation template GUID back into the collector. A
 * name-to-GUID lookup and readers for the function lists of a workstation template, found by
 * branch or by configuration group through the workstation manager, complete the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Calculator;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Connection;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Document;
using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.File;
using CALBEREL.Atlas.HealthManagement;
using CALBEREL.Atlas.Localization;
using CALBEREL.Atlas.Location;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.Presence;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Telephony;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.User
{
  public sealed partial class UMMain
  {
    /// <summary>
    /// Removes the templates for the named functions from the group's stored collector, keeps every
    /// other entry, and saves it. Names are matched with exact, case-sensitive string equality, and
    /// unknown names are ignored. Each function GUID is checked for emptiness before its own
    /// removal step, whether or not that function is listed; Federation is checked only while
    /// federation is activated. So one empty GUID aborts the call with ArgumentOutOfRangeException.
    /// Example: removing ["Fax","Fax","Presence"] takes out GuidFax and GuidPresence and leaves
    /// GuidSms in place.
    /// </summary>
    private void RemoveFromTemplateCollectorList(ATConfigGroup aCfgGroup, List<string> aFunctionsToRemove, string aSource)
    {
      // Erstmal prüfen wir die übergebenen Parameter.
      if (aCfgGroup == null)
        throw new ArgumentNullException("aCfgGroup");

      if (aFunctionsToRemove == null)
        throw new ArgumentNullException("aFunctionsToRemove");

      if (aSource == null)
        throw new ArgumentNullException("aSource");

      // Sind keine gültigen Guids gesetzt dann können wir keine Template-Collector laden...
      if (aCfgGroup.ObjectGuid == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.ObjectGuid");

      // Doppelte Einträge raus...
      aFunctionsToRemove = aFunctionsToRemove.Distinct().ToList();

      // The Distinct step above only shapes this log text so each name appears once; the Contains
      // checks below give the same result with or without repeats.
      String functions = String.Join(", ", aFunctionsToRemove);
      UserLogServices.LOG_DEBUG(aSource, "RemoveFromTemplateCollectorList: Es werden Vorlagen aus der Vorlagen-Liste beim Template-Collector der Konfigurationsgruppe {0} entfernt: '{1}'", aCfgGroup.ObjectGuid, functions);

      // Wir benötigen erstmal das Template-Manager-Interface.
      IATTemplateManager templateMgr = GetTemplateManager();

      // Jetzt bekommen wir den TemplateCollector der aktuell in der DB eingetragen ist...
      // Da man im Frontend mehr als nur 1 Vorlage verwalten kann, müssen wir, um die "anderen"
      // Vorlagen im TemplateCollector nicht zu löschen, die aktuellen Einträge aktualisieren...
      ATTemplateCollector templateCollector = templateMgr.GetTemplateCollector(aCfgGroup.ObjectGuid);

      // Funktion 'Sms' ...
      if (aCfgGroup.GuidSms == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidSms");

      // From here on Templates is edited in memory only; if a later GUID check throws,
      // SetTemplateCollector below is not reached.
      if (aFunctionsToRemove.Contains("Sms"))
        templateCollector.Templates.Remove(aCfgGroup.GuidSms);

      // Funktion 'Fax' ...
      if (aCfgGroup.GuidFax == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidFax");

      if (aFunctionsToRemove.Contains("Fax"))
        templateCollector.Templates.Remove(aCfgGroup.GuidFax);

      // Funktion 'Voicemail' ...
      if (aCfgGroup.GuidVoicemail == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidVoicemail");

      if (aFunctionsToRemove.Contains("Voicemail"))
        templateCollector.Templates.Remove(aCfgGroup.GuidVoicemail);

      // Funktion 'Announcement' ...
      if (aCfgGroup.GuidAnnouncement == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidAnnouncement");

      if (aFunctionsToRemove.Contains("Announcement"))
        templateCollector.Templates.Remove(aCfgGroup.GuidAnnouncement);

      // Funktion 'Collaboration' ...
      if (aCfgGroup.GuidCollaboration == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidCollaboration");

      if (aFunctionsToRemove.Contains("Collaboration"))
        templateCollector.Templates.Remove(aCfgGroup.GuidCollaboration);

      // Funktion 'PasswordComplexity' ...
      if (aCfgGroup.GuidPasswordComplexity == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidPasswordComplexity");

      if (aFunctionsToRemove.Contains("PasswordComplexity"))
        templateCollector.Templates.Remove(aCfgGroup.GuidPasswordComplexity);

      // Funktion 'Language' ...

      if (aCfgGroup.GuidLanguage == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidLanguage");

      if (aFunctionsToRemove.Contains("Language"))
        templateCollector.Templates.Remove(aCfgGroup.GuidLanguage);

      // Funktion 'Client' ...
      if (aCfgGroup.GuidClient == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidClient");

      if (aFunctionsToRemove.Contains("Client"))
        templateCollector.Templates.Remove(aCfgGroup.GuidClient);

      // Funktion 'MobileControl' ...
      if (aCfgGroup.GuidMobileControl == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidMobileControl");

      if (aFunctionsToRemove.Contains("MobileControl"))
        templateCollector.Templates.Remove(aCfgGroup.GuidMobileControl);

      // Funktion 'Telephony' ...

      if (aCfgGroup.GuidTelephony == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidTelephony");

      if (aFunctionsToRemove.Contains("Telephony"))
        templateCollector.Templates.Remove(aCfgGroup.GuidTelephony);

      // Funktion 'Presence' ...
      if (aCfgGroup.GuidPresence == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidPresence");

      if (aFunctionsToRemove.Contains("Presence"))
        templateCollector.Templates.Remove(aCfgGroup.GuidPresence);

      // Funktion 'ContactList' ...
      if (aCfgGroup.GuidContactList == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidContactList");

      if (aFunctionsToRemove.Contains("ContactList"))
        templateCollector.Templates.Remove(aCfgGroup.GuidContactList);

      // Funktion 'InstantMessaging' ...
      if (aCfgGroup.GuidInstantMessaging == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidInstantMessaging");

      if (aFunctionsToRemove.Contains("InstantMessaging"))
        templateCollector.Templates.Remove(aCfgGroup.GuidInstantMessaging);

      // Funktion 'Federation' ...
      if (aCfgGroup.GuidFederation == ATGuid.EmptyGuid() && ATConfigFile.IsFederationActivated)
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidFederation");

      // Federation is handled only while ATConfigFile.IsFederationActivated is true. With it off,
      // an empty GuidFederation is accepted, and a 'Federation' entry in the list is ignored, so
      // its template stays in the collector.
      if (aFunctionsToRemove.Contains("Federation") && ATConfigFile.IsFederationActivated)
        templateCollector.Templates.Remove(aCfgGroup.GuidFederation);

      // Funktion 'Workstation' ...
      // Der Workstation kann nicht entfernt werden, da dieser benötigt wird, um Funktionen einzutragen
      if (aCfgGroup.GuidWorkstation == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidWorkstation");

      // Workstation is not one of the removable names; instead its GUID is added when missing, so
      // the saved collector holds the workstation template even if the loaded one lacked it.
      if (!templateCollector.Templates.Contains(aCfgGroup.GuidWorkstation))
        templateCollector.Templates.Add(aCfgGroup.GuidWorkstation);

      // Und jetzt wird die Aktualisierung vorgenommen...
      templateMgr.SetTemplateCollector(aCfgGroup.ObjectGuid, templateCollector);

      // Logged only after SetTemplateCollector returns, so a missing second log line marks a call
      // that failed before saving.
      UserLogServices.LOG_DEBUG(aSource, "RemoveFromTemplateCollectorList: Vorlagen wurden aus der Template-Collector-Liste der Konfigurationsgruppe {0} entfernt", aCfgGroup.ObjectGuid);
    }

    /// <summary>
    /// Returns the names of the functions whose template GUIDs are present in the group's stored
    /// collector. The order is fixed: Sms, Fax, Voicemail, Announcement, Collaboration,
    /// PasswordComplexity, Language, Client, MobileControl, Telephony, Presence, ContactList,
    /// InstantMessaging, Federation. It only reads and never saves. Workstation is never reported,
    /// even though both writers keep it in the collector. Example: a collector holding GuidFax,
    /// GuidWorkstation and GuidSms yields ["Sms","Fax"].
    /// </summary>
    private List<string> GetTemplateCollectorList(ATConfigGroup aCfgGroup, string aSource)
    {
      // Erstmal prüfen wir die übergebenen Parameter.
      if (aCfgGroup == null)
        throw new ArgumentNullException("aCfgGroup");

      if (aSource == null)
        throw new ArgumentNullException("aSource");

      // Sind aber keine gültigen Guids gesetzt dann können wir keine Template-Collector laden...
      if (aCfgGroup.ObjectGuid == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.ObjectGuid");

      UserLogServices.LOG_DEBUG(aSource, "GetTemplateCollectorList: Es werden Vorlagen aus der Vorlagen-Liste beim Template-Collector der Konfigurationsgruppe {0} returniert", aCfgGroup.ObjectGuid);

      // Filled in the order of the checks below, so the result's order does not depend on the
      // order of entries in Templates.
      List<string> resultFunctions = new List<String>();

      // Wir benötigen erstmal das Template-Manager-Interface.
      IATTemplateManager templateMgr = GetTemplateManager();

      // Jetzt bekommen wir den TemplateCollector der aktuell in der DB eingetragen ist...
      ATTemplateCollector templateCollector = templateMgr.GetTemplateCollector(aCfgGroup.ObjectGuid);

      // Funktion 'Sms' ...
      if (aCfgGroup.GuidSms == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidSms");

      // As in the writers, an empty GUID for any of these functions throws before the list is
      // returned, even when that function's template is absent.
      if (templateCollector.Templates.Contains(aCfgGroup.GuidSms))
        resultFunctions.Add("Sms");

      // Funktion 'Fax' ...
      if (aCfgGroup.GuidFax == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidFax");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidFax))
        resultFunctions.Add("Fax");

      // Funktion 'Voicemail' ...
      if (aCfgGroup.GuidVoicemail == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidVoicemail");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidVoicemail))
        resultFunctions.Add("Voicemail");

      // Funktion 'Announcement' ...
      if (aCfgGroup.GuidAnnouncement == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidAnnouncement");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidAnnouncement))
        resultFunctions.Add("Announcement");

      // Funktion 'Collaboration' ...
      if (aCfgGroup.GuidCollaboration == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidCollaboration");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidCollaboration))
        resultFunctions.Add("Collaboration");

      // Funktion 'PasswordComplexity' ...
      if (aCfgGroup.GuidPasswordComplexity == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidPasswordComplexity");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidPasswordComplexity))
        resultFunctions.Add("PasswordComplexity");

      // Funktion 'Language' ...
      if (aCfgGroup.GuidLanguage == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidLanguage");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidLanguage))
        resultFunctions.Add("Language");

      // Funktion 'Client' ...
      if (aCfgGroup.GuidClient == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidClient");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidClient))
        resultFunctions.Add("Client");

      // Funktion 'MobileControl' ...
      if (aCfgGroup.GuidMobileControl == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidMobileControl");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidMobileControl))
        resultFunctions.Add("MobileControl");

      // Funktion 'Telephony' ...
      if (aCfgGroup.GuidTelephony == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidTelephony");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidTelephony))
        resultFunctions.Add("Telephony");

      // Funktion 'Presence' ...
      if (aCfgGroup.GuidPresence == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidPresence");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidPresence))
        resultFunctions.Add("Presence");

      // Funktion 'ContactList' ...
      if (aCfgGroup.GuidContactList == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidContactList");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidContactList))
        resultFunctions.Add("ContactList");

      // Funktion 'InstantMessaging' ...
      if (aCfgGroup.GuidInstantMessaging == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidInstantMessaging");

      if (templateCollector.Templates.Contains(aCfgGroup.GuidInstantMessaging))
        resultFunctions.Add("InstantMessaging");

      // Funktion 'Federation' ...
      if (aCfgGroup.GuidFederation != ATGuid.EmptyGuid() && templateCollector.Templates.Contains(aCfgGroup.GuidFederation))
        resultFunctions.Add("Federation");

      // Before this join, Federation was tested only when GuidFederation is set, and without
      // looking at IsFederationActivated, unlike the writers. An empty GuidFederation is therefore
      // skipped instead of raising an exception.
      String functions = String.Join(", ", resultFunctions);
      UserLogServices.LOG_DEBUG(aSource, "GetTemplateCollectorList: Es wurden folgende Vorlagen in die Template-Collector-Liste der Konfigurationsgruppe {0} gefunden: {1}", aCfgGroup.ObjectGuid, functions);

      // The caller gets a freshly built list. Changing it does not touch the collector; a change
      // must go through UpdateTemplateCollectorList or RemoveFromTemplateCollectorList to be
      // stored.
      return resultFunctions;
    }

    /// <summary>
    /// Replaces the group's collector contents with the templates for the named functions plus the
    /// workstation template, and saves the result. Unlike RemoveFromTemplateCollectorList, entries
    /// not named in aFunctions are dropped, because Templates is cleared first. Example:
    /// ["Sms","Presence","Bogus"] stores GuidSms, GuidPresence and GuidWorkstation, while "Bogus"
    /// matches no check and only shows up in the logs. An empty list stores just the workstation
    /// template.
    /// </summary>
    private void UpdateTemplateCollectorList(ATConfigGroup aCfgGroup, List<string> aFunctions, string aSource)
    {
      // Erstmal prüfen wir die übergebenen Parameter.
      if (aCfgGroup == null)
        throw new ArgumentNullException("aCfgGroup");

      if (aFunctions == null)
        throw new ArgumentNullException("aFunctions");

      if (aSource == null)
        throw new ArgumentNullException("aSource");

      // Sind keine gültigen Guids gesetzt dann können wir keine Template-Collector laden...
      if (aCfgGroup.ObjectGuid == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.ObjectGuid");

      // Doppelte Einträge raus...
      aFunctions = aFunctions.Distinct().ToList();

      // Lists every distinct name passed in, including names that match no function, and is reused
      // in the final log line.
      String functions = String.Join(", ", aFunctions);
      UserLogServices.LOG_DEBUG(aSource, "UpdateTemplateCollectorList: Es werden Vorlagen in die Template-Collector-Liste der Konfigurationsgruppe {0} aktualisieret: {1}", aCfgGroup.ObjectGuid, functions);

      // Wir benötigen erstmal das Template-Manager-Interface.
      IATTemplateManager templateMgr = GetTemplateManager();

      // Jetzt bekommen wir den TemplateCollector der aktuell in der DB eingetragen ist...
      ATTemplateCollector templateCollector = templateMgr.GetTemplateCollector(aCfgGroup.ObjectGuid);

      // Erstmal alle Vorlagen entfernen um die Templates-Collection zu synchronisieren...
      templateCollector.Templates.Clear();

      // Funktion 'Sms' ...
      if (aCfgGroup.GuidSms == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidSms");

      // Templates was cleared above. If a GUID check below throws, SetTemplateCollector is not
      // reached and this partly rebuilt collection is not written.
      if (aFunctions.Contains("Sms"))
        templateCollector.Templates.Add(aCfgGroup.GuidSms);

      // Funktion 'Fax' ...
      if (aCfgGroup.GuidFax == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidFax");

      if (aFunctions.Contains("Fax"))
        templateCollector.Templates.Add(aCfgGroup.GuidFax);

      // Funktion 'Voicemail' ...
      if (aCfgGroup.GuidVoicemail == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidVoicemail");

      if (aFunctions.Contains("Voicemail"))
        templateCollector.Templates.Add(aCfgGroup.GuidVoicemail);

      // Funktion 'Announcement' ...
      if (aCfgGroup.GuidAnnouncement == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidAnnouncement");

      if (aFunctions.Contains("Announcement"))
        templateCollector.Templates.Add(aCfgGroup.GuidAnnouncement);

      // Funktion 'Collaboration' ...
      if (aCfgGroup.GuidCollaboration == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidCollaboration");

      if (aFunctions.Contains("Collaboration"))
        templateCollector.Templates.Add(aCfgGroup.GuidCollaboration);

      // Funktion 'PasswordComplexity' ...
      if (aCfgGroup.GuidPasswordComplexity == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidPasswordComplexity");

      if (aFunctions.Contains("PasswordComplexity"))
        templateCollector.Templates.Add(aCfgGroup.GuidPasswordComplexity);

      // Funktion 'Language' ...

      if (aCfgGroup.GuidLanguage == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidLanguage");

      if (aFunctions.Contains("Language"))
        templateCollector.Templates.Add(aCfgGroup.GuidLanguage);

      // Funktion 'Client' ...
      if (aCfgGroup.GuidClient == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidClient");

      if (aFunctions.Contains("Client"))
        templateCollector.Templates.Add(aCfgGroup.GuidClient);

      // Funktion 'MobileControl' ...
      if (aCfgGroup.GuidMobileControl == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidMobileControl");

      if (aFunctions.Contains("MobileControl"))
        templateCollector.Templates.Add(aCfgGroup.GuidMobileControl);

      // Funktion 'Telephony' ...

      if (aCfgGroup.GuidTelephony == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidTelephony");

      if (aFunctions.Contains("Telephony"))
        templateCollector.Templates.Add(aCfgGroup.GuidTelephony);

      // Funktion 'Presence' ...
      if (aCfgGroup.GuidPresence == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidPresence");

      if (aFunctions.Contains("Presence"))
        templateCollector.Templates.Add(aCfgGroup.GuidPresence);

      // Funktion 'ContactList' ...
      if (aCfgGroup.GuidContactList == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidContactList");

      if (aFunctions.Contains("ContactList"))
        templateCollector.Templates.Add(aCfgGroup.GuidContactList);

      // Funktion 'InstantMessaging' ...
      if (aCfgGroup.GuidInstantMessaging == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidInstantMessaging");

      if (aFunctions.Contains("InstantMessaging"))
        templateCollector.Templates.Add(aCfgGroup.GuidInstantMessaging);

      // Funktion 'Federation' ...
      if (aCfgGroup.GuidFederation == ATGuid.EmptyGuid() && ATConfigFile.IsFederationActivated)
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidFederation");

      // Same Federation rule as in the removal method: with federation switched off, 'Federation'
      // in the list adds nothing and an empty GuidFederation passes the check.
      if (aFunctions.Contains("Federation") && ATConfigFile.IsFederationActivated)
        templateCollector.Templates.Add(aCfgGroup.GuidFederation);

      // Funktion 'Workstation' ...
      if (aCfgGroup.GuidWorkstation == ATGuid.EmptyGuid())
        throw new ArgumentOutOfRangeException("aCfgGroup.GuidWorkstation");

      // Added unconditionally, whatever aFunctions holds, so callers never pass 'Workstation' as a
      // name; no Contains check is made because Templates started empty.
      templateCollector.Templates.Add(aCfgGroup.GuidWorkstation);

      // Und jetzt wird die Aktualisierung vorgenommen...
      templateMgr.SetTemplateCollector(aCfgGroup.ObjectGuid, templateCollector);

      // The message always puts Workstation first, and {1} can hold names that were ignored above.
      UserLogServices.LOG_DEBUG(aSource, "UpdateTemplateCollectorList: Vorlagen wurden in die Template-Collector-Liste der Konfigurationsgruppe {0} eingetragen: Workstation, {1}", aCfgGroup.ObjectGuid, functions);
    }
    /// <summary>
    /// Maps one function name to the group's template GUID for it, using the same exact,
    /// case-sensitive names as the collector methods. A known name whose GUID is empty throws
    /// ArgumentOutOfRangeException. An unknown name, including "Workstation", returns ATGuid.Empty
    /// without throwing, so callers must test the result. Example: "Fax" returns aCfgGroup.GuidFax,
    /// while "fax" returns ATGuid.Empty.
    /// </summary>
    private ATGuid GetTemplateGuidByFunction(ATConfigGroup aCfgGroup, string aFunction)
    {
      // Erstmal prüfen wir die übergebenen Parameter.
      if (aCfgGroup == null)
        throw new ArgumentNullException("aCfgGroup");

      if (aFunction == null)
        throw new ArgumentNullException("aFunction");

      // Every switch branch either assigns this and breaks or throws, so it is definitely set at
      // the return.
      ATGuid templateGuid;

      // Je nach Funktion wird die passende GUID gesetzt...
      switch (aFunction)
      {
        case "Sms":
        {
          if (aCfgGroup.GuidSms == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidSms");

          templateGuid = aCfgGroup.GuidSms;
          break;
        }
        case "Fax":
        {
          if (aCfgGroup.GuidFax == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidFax");

          templateGuid = aCfgGroup.GuidFax;
          break;
        }
        case "Voicemail":
        {
          if (aCfgGroup.GuidVoicemail == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidVoicemail");

          templateGuid = aCfgGroup.GuidVoicemail;
          break;
        }
        case "Announcement":
        {
          if (aCfgGroup.GuidAnnouncement == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidAnnouncement");

          templateGuid = aCfgGroup.GuidAnnouncement;
          break;
        }
        case "Collaboration":
        {
          if (aCfgGroup.GuidCollaboration == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidCollaboration");

          templateGuid = aCfgGroup.GuidCollaboration;
          break;
        }
        case "PasswordComplexity":
        {
          if (aCfgGroup.GuidPasswordComplexity == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidPasswordComplexity");

          templateGuid = aCfgGroup.GuidPasswordComplexity;
          break;
        }
        case "Language":
        {
          if (aCfgGroup.GuidLanguage == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidLanguage");

          templateGuid = aCfgGroup.GuidLanguage;
          break;
        }
        case "Client":
        {
          if (aCfgGroup.GuidClient == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidClient");

          templateGuid = aCfgGroup.GuidClient;
          break;
        }
        case "MobileControl":
        {
          if (aCfgGroup.GuidMobileControl == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidMobileControl");

          templateGuid = aCfgGroup.GuidMobileControl;
          break;
        }
        case "Telephony":
        {
          if (aCfgGroup.GuidTelephony == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidTelephony");

          templateGuid = aCfgGroup.GuidTelephony;
          break;
        }
        case "Presence":
        {
          if (aCfgGroup.GuidPresence == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidPresence");

          templateGuid = aCfgGroup.GuidPresence;
          break;
        }
        case "ContactList":
        {
          if (aCfgGroup.GuidContactList == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidContactList");

          templateGuid = aCfgGroup.GuidContactList;
          break;
        }
        case "InstantMessaging":
        {
          if (aCfgGroup.GuidInstantMessaging == ATGuid.EmptyGuid())
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidInstantMessaging");

          templateGuid = aCfgGroup.GuidInstantMessaging;
          break;
        }
        // With federation switched off, an empty GuidFederation is not rejected and is returned as
        // it is, so this case can also hand back an empty GUID.
        case "Federation":
        {
          if (aCfgGroup.GuidFederation == ATGuid.EmptyGuid() && ATConfigFile.IsFederationActivated)
            throw new ArgumentOutOfRangeException("aCfgGroup.GuidFederation");

          templateGuid = aCfgGroup.GuidFederation;
          break;
        }
        // A caller that needs to tell "unknown function" apart should compare against
        // ATGuid.Empty, the value set here.
        default:
          // Wird die Funktion nicht gefunden setzen wir die Empty-Guid...
          templateGuid = ATGuid.Empty;
          break;
      }
      return templateGuid;
    }
    /// <summary>
    /// Returns the function names stored in the workstation template that a branch points to
    /// through GuidWorkstation, read via the workstation manager. A null branch raises
    /// ArgumentOutOfRangeException, not ArgumentNullException. A missing template is logged as a
    /// warning and raises ArgumentOutOfRangeException naming aBranch.GuidWorkstation. The result is
    /// a new list, so callers can edit it without changing the template.
    /// </summary>
    private List<string> GetWorkstationTemplateFunctions(ATBranch aBranch, string aSource)
    {
      // Erstmal prüfen wir die übergebenen Parameter.
      if (aBranch == null)
        throw new ArgumentOutOfRangeException("aBranch");

      if (aSource == null)
        throw new ArgumentNullException("aSource");

      UserLogServices.LOG_DEBUG(aSource, "GetWorkstationTemplateFunctions: Es werden Funktionen aus der Workstation-Vorlage {0} des Branches {1} returniert", aBranch.GuidWorkstation, aBranch.ObjectGuid);

      // Wir benötigen erstmal das Workstation-Manager-Interface...
      IATWorkstationManager workstationManager = GetWorkstationManager();

      // A null result is treated below as a template that does not exist.
      ATWorkstationTemplate workstationTemplate = workstationManager.GetTemplate(aBranch.GuidWorkstation);

      if (workstationTemplate == null)
      {
        // Logged before throwing, so the missing template GUID and the branch are recorded even if
        // the caller swallows the exception.
        UserLogServices.LOG_WARNING(aSource, "ids_EmptyResource", "Workstation template " + aBranch.GuidWorkstation + " for branch " + aBranch.ObjectGuid + " does not exist.");
        throw new ArgumentOutOfRangeException("aBranch.GuidWorkstation");
      }

      List<String> functions = new List<string>();

      // Cast<String> converts each stored entry while AddRange enumerates, and throws
      // InvalidCastException on an entry that is not a string. With zero entries the result stays
      // an empty list.
      if (workstationTemplate.Functions.Count > 0)
        functions.AddRange(workstationTemplate.Functions.Cast<String>());

      UserLogServices.LOG_DEBUG(aSource, "GetWorkstationTemplateFunctions: Folgende Funktionen aus der Workstation-Vorlage {0} des Branches {1} wurden returniert: {2}", aBranch.GuidWorkstation, aBranch.ObjectGuid, String.Join(", ", functions));

      return functions;
    }
    /// <summary>
    /// Same lookup as the branch overload, but through the configuration group's GuidWorkstation. A
    /// missing template here raises a plain ArgumentException with no parameter name. A catch for
    /// ArgumentException covers both overloads, while a catch for ArgumentOutOfRangeException
    /// covers only the branch one.
    /// </summary>
    private List<string> GetWorkstationTemplateFunctions(ATConfigGroup aConfigGroup, string aSource)
    {
      // Erstmal prüfen wir die übergebenen Parameter.
      if (aConfigGroup == null)
        throw new ArgumentOutOfRangeException("aConfigGroup");

      if (aSource == null)
        throw new ArgumentNullException("aSource");

      UserLogServices.LOG_DEBUG(aSource, "GetWorkstationTemplateFunctions: Es werden Funktionen aus der Workstation-Vorlage {0} der Konfigurationsgruppe {1} returniert", aConfigGroup.GuidWorkstation, aConfigGroup.ObjectGuid);

      // Wir benötigen erstmal das Workstation-Manager-Interface...
      IATWorkstationManager workstationManager = GetWorkstationManager();

      ATWorkstationTemplate workstationTemplate = workstationManager.GetTemplate(aConfigGroup.GuidWorkstation);

      if (workstationTemplate == null)
      {
        UserLogServices.LOG_WARNING(aSource, "ids_EmptyResource", "Workstation template " + aConfigGroup.GuidWorkstation + " for configuration group " + aConfigGroup.ObjectGuid + " does not exist.");
        // Raised right after the warning above, so the log is the only place that names the
        // missing GUID.
        throw new ArgumentException();
      }

      List<String> functions = new List<string>();

      if (workstationTemplate.Functions.Count > 0)
        functions.AddRange(workstationTemplate.Functions.Cast<String>());

      UserLogServices.LOG_DEBUG(aSource, "GetWorkstationTemplateFunctions: Folgende Funktionen aus der Workstation-Vorlage {0} der Konfigurationsgruppe {1} wurden returniert: {2}", aConfigGroup.GuidWorkstation, aConfigGroup.ObjectGuid, String.Join(", ", functions));

      return functions;
    }
    /// <summary>
    /// Reads the FunctionsInherited list of the group's workstation template instead of Functions.
    /// It uses the same argument checks as the configuration-group overload above, and the same
    /// warning and plain ArgumentException for a missing template. Each call fetches the template
    /// again, so reading both lists for one group makes two GetTemplate calls.
    /// </summary>
    private List<string> GetWorkstationTemplateFunctionsInherited(ATConfigGroup aConfigGroup, string aSource)
    {
      // Erstmal prüfen wir die übergebenen Parameter.
      if (aConfigGroup == null)
        throw new ArgumentOutOfRangeException("aConfigGroup");

      if (aSource == null)
        throw new ArgumentNullException("aSource");

      UserLogServices.LOG_DEBUG(aSource, "GetWorkstationTemplateFunctionsInherited: Es werden FunktionenInherited aus der Workstation-Vorlage {0} der Konfigurationsgruppe {1} returniert", aConfigGroup.GuidWorkstation, aConfigGroup.ObjectGuid);

      // Wir benötigen erstmal das Workstation-Manager-Interface...
      IATWorkstationManager workstationManager = GetWorkstationManager();

      ATWorkstationTemplate workstationTemplate = workstationManager.GetTemplate(aConfigGroup.GuidWorkstation);

      if (workstationTemplate == null)
      {
        UserLogServices.LOG_WARNING(aSource, "ids_EmptyResource", "Workstation template " + aConfigGroup.GuidWorkstation + " for configuration group " + aConfigGroup.ObjectGuid + " does not exist.");
        throw new ArgumentException();
      }

      List<String> functionsInherited = new List<string>();

      // Same string cast as for Functions: a non-string entry throws InvalidCastException, and an
      // empty FunctionsInherited yields an empty list.
      if (workstationTemplate.FunctionsInherited.Count > 0)
        functionsInherited.AddRange(workstationTemplate.FunctionsInherited.Cast<String>());

      UserLogServices.LOG_DEBUG(aSource, "GetWorkstationTemplateFunctionsInherited: FunktionenInherited aus der Workstation-Vorlage {0} der Konfigurationsgruppe {1} wurden returniert: {2}", aConfigGroup.GuidWorkstation, aConfigGroup.ObjectGuid, String.Join(", ", functionsInherited));

      // Returned as a new list, so changing it leaves the template's FunctionsInherited as it is.
      return functionsInherited;
    }
  }
}
