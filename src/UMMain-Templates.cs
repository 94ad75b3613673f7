/*
 * Helpers of the user manager that read administrators and branch memberships from the cached
 * group and user maps, and that create, copy and remove the templates held by configuration groups
 * and branches. The admin helpers resolve group members through Cfg.CollectGroup and
 * Cfg.CollectUser and throw when the well-known admin group is missing. Every template helper asks
 * a specialised manager to store each template in the target's template container, then writes the
 * returned guid into the matching guid property of the group or branch. A configuration group
 * needs its ObjectGuid and GuidTemplateContainer set before templates are created.
 * UpdateContactListTemplateAfterCreate needs GuidContactList, so it can only run after one of the
 * AddTemplatesToConfigGroup overloads has filled that property.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using Microsoft.Practices.Unity;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.Security.Application.Config;
using CALBEREL.Atlas.User.Unity;
using System.Linq;


#region Usings Prozessunspezifisch
using System.Collections.Specialized;
using CALBEREL.Atlas.ATMessageStore.MessageStore.Client;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Format.ATF;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.MessageStore.AgentSimulation;
using CALBEREL.Atlas.MessageStore.Interface;
using CALBEREL.Atlas.MessageStore.MSReportManager;
using CALBEREL.Atlas.Presence;
using CALBEREL.Atlas.ProxyConfig;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.UMS.Config.User;
using CALBEREL.Atlas.UserPresence;
using CALBEREL.Atlas.MessageStore.Mailbox;
using CALBEREL.Atlas.MessageStore.Client;
using CALBEREL.Atlas.MessageStore.XMp;
using CALBEREL.Atlas.Telephony;
using CALBEREL.Atlas.IM.Config;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.User.Faxcover;
using CALBEREL.Atlas.ContactList.Config;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Settings;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.HealthManagement;
#endregion
using System.Linq.Expressions;



namespace CALBEREL.Atlas.User
{
    /// <summary>
    /// Benutzer- und Administratormanagement
    /// </summary>
    public sealed partial class UMMain : IUMInternal,
                                 IATUserManager,
                                 IATAdministratorManager,
                                 IATBranchManager,
                                 IATUserRelationshipManager,
                                 IATBranchRelationshipManager,
                                 IATUserPhotoManager,
                                 IATUserClientDataManager,
                                 IATWebUserManager,
                                 IATFederationExtUserManager,
                                 IATCallCenterUserManager,
                                 IATNetAuthentication,
                                 IATSecUserManager,
                                 IATGeneralSettings,
                                 IATHealthClient
    {
        /// <summary>
        /// Builds the administrator list from the members of the well-known admin group, looked up
        /// only in the in-memory maps and not in the directory. A missing group throws. A group
        /// without members gives an empty list. Each member resolved as a normal user becomes an
        /// ATAdministrator with that user's data copied in.
        /// </summary>
        private List<ATAdministrator> GetAllAdminsFromCacheByAdminGroupMembers()
        {
            // Entries are added in the order the member set enumerates them, and a HashSet does
            // not guarantee any particular order.
            List<ATAdministrator> adminList = new List<ATAdministrator>();

            // The group is looked up by its well-known guid in the cache map only. A missing group
            // is treated as a broken data store and raises an exception, not an empty result.
            USRGroup adminGroup = Cfg.CollectGroup.GetGroupFromMap(ATServices.GroupXSAdminGuid);

            if (adminGroup == null)
            {
                // Kann weder erzeugt noch ermittelt werden; liegt ein schwerer Fehler in der Datenhaltung vor
                UserLogServices.LOG_DEBUG("UserManager.GetAllAdminsFromCacheByAdminGroupMembers", "End: Keine Admins. Admin-Group existiert nicht.");

                // The display name of the well-known group is put into the exception message so
                // that the missing group can be identified.
                string wellKnownGroupDisplName = ResX.Ids_WellknownGroupXSAdminDisplName;
                ATResourceString exString = ResX.Ids_ExceptionGroupNotFoundObj(wellKnownGroupDisplName);
                throw new ATUserExceptionGroupNotFound(exString);
            }

            HashSet<ATGuid> adminMembers = adminGroup.GetMembers();

            // A null member set returns the empty list at once. An empty set also gives an empty
            // list, because the loop below never runs.
            if (adminMembers == null)
            {
                // Gruppe besitzt keine Mitglieder .. wir liefern eine leere Liste
                UserLogServices.LOG_DEBUG("UserManager.GetAllAdminsFromCacheByAdminGroupMembers", "End: Keine Admins. Admin-Group hat keine Members.");

                return adminList;
            }

            List<ATGuid> adminRelavantUsers = new List<ATGuid>();

            // prüfen: ist das Mitglied ein Administrator
            foreach (ATGuid adminMemberGuid in adminMembers)
            {
                // Each member is handled in its own try block, so a member that fails only drops
                // that member and the other administrators are still returned.
                try
                {
                    // Only guids that the normal-user map resolves can become administrators. Any
                    // other member guid gets null here and is skipped.
                    USRUser adminMember = Cfg.CollectUser.GetNormalUserFromMap(adminMemberGuid);

                    if (null == adminMember)
                    {
                        continue;
                    }

                    if (adminRelavantUsers.Contains(adminMember.ObjectGuid))
                    {
                        continue;
                    }

                    // If the cast to IUserSerialInit or the serial creation throws, the catch
                    // below swallows it and this member is left out of the result.
                    ATUserSerial adminMemberUserSerial = ATUserSerial.CreateInstance((IUserSerialInit)adminMember);

                    // The administrator gets the same guid as the user serial, and CopyMembersFrom
                    // then copies the remaining user data onto it.
                    ATAdministrator admin = new ATAdministrator(adminMemberUserSerial.ObjectGuid);
                    admin.CopyMembersFrom(adminMemberUserSerial);

                    adminList.Add(admin);
                }
                catch
                {
                    // kann eigentlich nicht passieren
                }
            }


            return adminList;
        }


        /// <summary>
        /// Prüft auf gegebenenfalls zugewiesene Rollen.
        /// WebAdmin:
        /// Läßt sich zeitlich nicht mehr ändern, deswegen Lazy - Es gibt nur eine Auswahl.
        /// </summary>
        private void CheckSubAdminRole(ATAdministrator aObject)
        {
            // wenn die zu prüfende Rolle gesetzt ist, dann
            if (aObject.AdminRole != ATAdminRoleEnum.None)
            {
                // An explicitly assigned admin role is enough, whatever branches the administrator
                // has.
                return;
            }


            // wir prüfen auf relevante Rechtezuweisungen
            if (aObject.ListBranches.Count > 0)
            {
                // Without a role, having at least one branch assignment still counts as a valid
                // sub-administrator. Only the case with no role and no branches reaches the
                // exception below.
                return;
            }

            // keine Rolle, keine Branches
            throw new ATException(ResX.Ids_ExceptionAdminRoleObj);
        }










        /// <summary>
        /// Ermittelt aus dem Cache alle Branches, denen der Administrator zugehört.
        /// </summary>
        private List<ATGuid> GetBranchesOfAdminFromCache(ATGuid a_adminGuid, bool aIncludeWellKnown)
        {
            // Membership is found by scanning every branch and checking its admin security group,
            // so the cost grows with the number of branches.
            List<ATGuid> listAdminBranches = new List<ATGuid>();

            IATContainerManager containerManager = GetContainerManager();

            // Well-known branches are part of the scan only when aIncludeWellKnown is true.
            List<ATBranch> allBranches = containerManager.BranchGetAll(aIncludeWellKnown);

            foreach (ATBranch branch in allBranches)
            {
                // A branch counts as the admin's branch when the admin is a member of the security
                // group stored in GuidSecGroupAdmins.
                ATGuid guidSecurityGroupWithAdmin = branch.GuidSecGroupAdmins;

                // Only the cached group map is consulted. A branch whose admin group is not in the
                // map is skipped, not reported as an error.
                USRGroup securityGroupWithAdmin = Cfg.CollectGroup.GetGroupFromMap(guidSecurityGroupWithAdmin);

                // Example: with three branches where only the second branch's admin group contains
                // a_adminGuid, the result holds just the second branch's ObjectGuid.
                if (securityGroupWithAdmin != null && securityGroupWithAdmin.ContainsMember(a_adminGuid))
                {
                    // Branch gefunden
                    listAdminBranches.Add(branch.ObjectGuid);
                }
            }


            return listAdminBranches;
        }







        /// <summary>
        /// Ziel-Konfigurationsgruppe mit Vorlagen aus einer anderen Konfigurationsgruppe befüllen.
        /// Dabei werden die Vorlagen an dem in aTo hinterlegten Ort angelegt.
        /// </summary>
        /// <param name="aFrom">Quell-Konfigurationsgruppe (mit Vorlagen)</param>
        /// <param name="aTo">Ziel-Konfigurationsgruppe</param>
        /// <param name="aSource">Name der aufrufenden Funktion</param>
        private void AddTemplatesToConfigGroup(ATConfigGroup aFrom, ATConfigGroup aTo, string aSource)
        {
            // Both groups are checked before anything is logged or duplicated, so a null argument
            // leaves aTo untouched.
            if (aFrom == null)
            {
                throw new ArgumentNullException("aFrom");
            }
            if (aTo == null)
            {
                throw new ArgumentNullException("aTo");
            }

            UserLogServices.LOG_DEBUG(aSource, "AddTemplatesToConfigGroup: Es werden alle Vorlagen für die Konfigurationsgruppe {0} angelegt und aus {1} kopiert.", aTo.ObjectGuid, aFrom.ObjectGuid);

            // TemplateManager holen
            IATTemplateManager templateManager = GetTemplateManager();
            // Presence and UMS templates are owned by their own managers, so their duplicates go
            // through those managers instead of the generic template manager.
            IAUPConfigManager upTemplateManager = GetPresenceTemplateManager();
            IUMSTemplateManager umsTemplateManager = GetUmsTemplateManager();

            // Vorlagen duplizieren
            aTo.GuidLanguage = templateManager.TemplateDuplicate(aFrom.GuidLanguage, aTo.GuidTemplateContainer);
            // Each duplicate is placed in aTo's template container and its new guid replaces the
            // matching property of aTo. aFrom is only read.
            aTo.GuidSms = templateManager.TemplateDuplicate(aFrom.GuidSms, aTo.GuidTemplateContainer);
            // The fax duplicate also receives aTo.ObjectGuid, which none of the other duplicate
            // calls receive.
            aTo.GuidFax = umsTemplateManager.FaxTemplateDuplicate(aFrom.GuidFax, aTo.GuidTemplateContainer, aTo.ObjectGuid);
            aTo.GuidVoicemail = templateManager.TemplateDuplicate(aFrom.GuidVoicemail, aTo.GuidTemplateContainer);
            aTo.GuidAnnouncement = templateManager.TemplateDuplicate(aFrom.GuidAnnouncement, aTo.GuidTemplateContainer);
            aTo.GuidCollaboration = templateManager.TemplateDuplicate(aFrom.GuidCollaboration, aTo.GuidTemplateContainer);
            aTo.GuidPasswordComplexity = templateManager.TemplateDuplicate(aFrom.GuidPasswordComplexity, aTo.GuidTemplateContainer);
            aTo.GuidClient = templateManager.TemplateDuplicate(aFrom.GuidClient, aTo.GuidTemplateContainer);
            aTo.GuidMobileControl = templateManager.TemplateDuplicate(aFrom.GuidMobileControl, aTo.GuidTemplateContainer);
            aTo.GuidTelephony = templateManager.TemplateDuplicate(aFrom.GuidTelephony, aTo.GuidTemplateContainer);
            // The presence duplicate is made by the presence configuration manager, not the
            // generic template manager.
            aTo.GuidPresence = upTemplateManager.TemplateDuplicate(aFrom.GuidPresence, aTo.GuidTemplateContainer);
            aTo.GuidContactList = templateManager.TemplateDuplicate(aFrom.GuidContactList, aTo.GuidTemplateContainer);
            aTo.GuidInstantMessaging = templateManager.TemplateDuplicate(aFrom.GuidInstantMessaging, aTo.GuidTemplateContainer);
            aTo.GuidWorkstation = templateManager.TemplateDuplicate(aFrom.GuidWorkstation, aTo.GuidTemplateContainer);

            // When federation is not activated, aTo.GuidFederation keeps whatever value it held
            // before this call.
            if (ATConfigFile.IsFederationActivated)
            {
                aTo.GuidFederation = templateManager.TemplateDuplicate(aFrom.GuidFederation, aTo.GuidTemplateContainer);
            }
        }


        /// <summary>
        /// unsere Konfigurationsgruppe mit Verlagen befüllen
        /// </summary>
        /// <param name="aSource">Name der aufrufenden Funktion</param>
        private void AddTemplatesToConfigGroup(ATConfigGroup aCfgGroup, string aUserLang, ATUserPasswordComplexity aPwdComplexity, string aAnnouncementLang, bool aAddAnnouncementRules, string aSource)
        {
            // Every check runs before any template is created, so a failed precondition leaves no
            // partly filled group behind.
            if (aCfgGroup == null)
            {
                throw new ArgumentNullException("aCfgGroup");
            }

            if (aSource == null)
            {
                throw new ArgumentNullException("aSource");
            }

            // An empty group guid is rejected because the created templates belong to an
            // identified configuration group.
            if (aCfgGroup.ObjectGuid == ATGuid.EmptyGuid())
            {
                throw new ArgumentOutOfRangeException("aCfgGroup.ObjectGuid");
            }
            // The container guid must be set because every template below is stored in it through
            // GuidTemplateContainer.
            if (aCfgGroup.GuidTemplateContainer == ATGuid.EmptyGuid())
            {
                throw new ArgumentOutOfRangeException("aCfgGroup.GuidTemplateContainer");
            }

            UserLogServices.LOG_DEBUG(aSource, "AddTemplatesToConfigGroup: Es werden alle Vorlagen für die Konfigurationsgruppe {0} angelegt.", aCfgGroup.ObjectGuid);

            // managers holen
            IUMSTemplateManager umsTemplateManager = GetUmsTemplateManager();
            IATTemplateManager templateManager = GetTemplateManager();
            IATUserLanguageManager languageManager = GetLanguageManager();
            IAUPConfigManager upTemplateManager = GetPresenceTemplateManager();
            IATCLTemplateManager clTemplateManager = GetContactListTemplateManager();
            IATWorkstationManager workstationManager = GetWorkstationManager();
            IFederationTemplateManager federationTemplateManager = GetFederationTemplateManager();

            // Each block below follows one pattern: build a default with a name starting with an
            // underscore and an empty description, put it in the group's container, save it, and
            // store the returned guid on the group.
            ATLanguageTemplate languageTemplate = new ATLanguageTemplate("_Lang", "", aUserLang);
            languageTemplate.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            // The language template is saved by the language manager, and the guid it returns
            // becomes the group's language reference.
            aCfgGroup.GuidLanguage = languageManager.CreateLanguageTemplate(languageTemplate);

            // SMS Template: ein Default wird erstellt
            UMSSmsTemplateSerial smsTemplateSerial = umsTemplateManager.SmsTemplateNew();
            smsTemplateSerial.Name = "_Sms";
            smsTemplateSerial.Description = "";
            smsTemplateSerial.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            // TemplateSave returns the guid of the stored template, and that guid is what the
            // group keeps as its SMS reference.
            aCfgGroup.GuidSms = umsTemplateManager.TemplateSave(smsTemplateSerial, false);

            // FAX Template: ein Default wird erstellt
            UMSFaxTemplateSerial faxTemplateSerial = umsTemplateManager.FaxTemplateNew();
            faxTemplateSerial.Name = "_Fax";
            faxTemplateSerial.Description = "";
            faxTemplateSerial.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            // The fax headline comes from the localised resource text, not from a fixed string.
            faxTemplateSerial.FaxHeadline.Headline = ResX.Ids_TemplateFaxHeadline;
            faxTemplateSerial.DefaultCoverPage.DefaultCoverPage = new ATGuid("00000000-0000-0000-0000-000000000001");
            aCfgGroup.GuidFax = umsTemplateManager.TemplateSave(faxTemplateSerial, false);

            // Voicemail Template : ein Default wird erstellt
            UMSVoiceMailTemplateSerial vmTemplateSerial = umsTemplateManager.VoiceMailTemplateNew();
            vmTemplateSerial.Name = "_Voicemail";
            vmTemplateSerial.Description = "";
            vmTemplateSerial.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            aCfgGroup.GuidVoicemail = umsTemplateManager.TemplateSave(vmTemplateSerial, false);

            // AnnouncementTemplate: ein Default wird erstellt
            UMSAnnouncementRuleTemplateSerial announcementTemplateSerial = umsTemplateManager.AnnouncementTemplateDefaultNew(aAnnouncementLang, aAddAnnouncementRules);
            announcementTemplateSerial.Name = "_Announcement";
            announcementTemplateSerial.Description = "";
            announcementTemplateSerial.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            aCfgGroup.GuidAnnouncement = umsTemplateManager.TemplateSave(announcementTemplateSerial, false);

            // Collaboration Template: ein Default wird erstelllt
            UMSCollaborationTemplateSerial collaborationTemplateSerial = umsTemplateManager.CollaborationTemplateNew();
            collaborationTemplateSerial.Name = "_Collaboration";
            collaborationTemplateSerial.Description = "";
            collaborationTemplateSerial.FastViewerIntranetServerAddress = "";
            collaborationTemplateSerial.FastViewerWebCollaborationLicenseKey = "";
            collaborationTemplateSerial.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            aCfgGroup.GuidCollaboration = umsTemplateManager.TemplateSave(collaborationTemplateSerial, false);

            // PasswordComplextyTemplate: ein Default wird erstellt
            ATUserPasswordComplexityTemplate pwdTemplate = new ATUserPasswordComplexityTemplate();
            pwdTemplate.Name = "_Pwd";
            pwdTemplate.Description = "";
            pwdTemplate.Complexity = aPwdComplexity;
            pwdTemplate.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            // The password template is stored by this class's own CreatePasswordComplexityTemplate
            // and carries the complexity the caller passed in.
            aCfgGroup.GuidPasswordComplexity = CreatePasswordComplexityTemplate(pwdTemplate);

            // Client Default wird erstellt
            ClientConfigSettings clientConfigSerial = new ClientConfigSettings(ATGuid.EmptyGuid());
            clientConfigSerial.Name = "_Client";
            clientConfigSerial.Description = "";
            clientConfigSerial.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            // Settings-type templates (client, mobile control, telephony, instant messaging) are
            // saved through the ATUserSettingsManager singleton. Each is constructed with the
            // empty guid, and the guid stored on the group is the one Save returns.
            aCfgGroup.GuidClient = ATUserSettingsManager.Instance.Save(clientConfigSerial);

            // MobileControl Default wird erstellt
            ATTSettingsMXP telephonyMCSerial = new ATTSettingsMXP(ATGuid.EmptyGuid());
            telephonyMCSerial.Name = "_MobileControl";
            telephonyMCSerial.Description = "";
            telephonyMCSerial.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            aCfgGroup.GuidMobileControl = ATUserSettingsManager.Instance.Save(telephonyMCSerial);

            // Telephony (VWT) Default wird erstellt
            ATTSettingsGeneral telephonyVWTSerial = new ATTSettingsGeneral(ATGuid.EmptyGuid());
            telephonyVWTSerial.Name = "_Telephony";
            telephonyVWTSerial.Description = "";
            telephonyVWTSerial.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            aCfgGroup.GuidTelephony = ATUserSettingsManager.Instance.Save(telephonyVWTSerial);

            // UserPresenceTemplate: ein Default wird erstellt
            AUPUserPresenceTemplateSerial up = upTemplateManager.CreateTemplate();
            up.Name = "_Presence";
            up.Description = "";
            up.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            aCfgGroup.GuidPresence = upTemplateManager.SaveTemplate(up);

            // ContactListTemplate: ein Default wird erstellt
            ATCLContactListTemplateSerial clTemplate = clTemplateManager.TemplateNew();
            clTemplate.Name = "_ContactList";
            clTemplate.Description = "";
            clTemplate.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            // The contact list guid stored here is the one UpdateContactListTemplateAfterCreate
            // later looks up and saves again.
            aCfgGroup.GuidContactList = clTemplateManager.TemplateSave(clTemplate, false, false);

            // IM-Templat: Default wird erstellt
            IMSettings instantMessagingSettings = new IMSettings(ATGuid.EmptyGuid());
            instantMessagingSettings.Name = "_InstantMessaging";
            instantMessagingSettings.Description = "";
            instantMessagingSettings.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            aCfgGroup.GuidInstantMessaging = ATUserSettingsManager.Instance.Save(instantMessagingSettings);

            // Workstation-Template: Default wird erstellt
            ATWorkstationTemplate workstationTemplate = new ATWorkstationTemplate("_Workstation",
                                                                                  "",
                                                                                  new StringCollection(),
                                                                                  new StringCollection());
            workstationTemplate.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
            // This group-level workstation template is created with two empty function
            // collections. Branch workstation templates get their function list in
            // AddTemplatesToBranch.
            aCfgGroup.GuidWorkstation = workstationManager.CreateTemplate(workstationTemplate);

            // Federation templates exist only while federation is activated. Otherwise
            // GuidFederation is left as it was.
            if (ATConfigFile.IsFederationActivated)
            {
                // Federation-Template: Default wird erstellt
                ATFederationTemplate federationTemplate = new ATFederationTemplate("_Federation", string.Empty);
                federationTemplate.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;
                aCfgGroup.GuidFederation = federationTemplateManager.SaveTemplate(federationTemplate);
            }
        }

        /// <summary>
        /// unsere Konfigurationsgruppe mit Vorlagen LÖSCHEN
        /// </summary>
        /// <param name="aSource">Name der aufrufenden Funktion</param>
        private void DeleteTemplatesFromConfigGroup(ATConfigGroup aCfgGroup, string aSource)
        {
            // No container check is made here, because removal works only from the template guids
            // already stored on the group.
            if (aCfgGroup == null)
            {
                throw new ArgumentNullException("aCfgGroup");
            }

            if (aSource == null)
            {
                throw new ArgumentNullException("aSource");
            }

            if (aCfgGroup.ObjectGuid == ATGuid.EmptyGuid())
            {
                throw new ArgumentOutOfRangeException("aCfgGroup.ObjectGuid");
            }

            UserLogServices.LOG_DEBUG(aSource, "DeleteTemplatesFromConfigGroup: Es werden alle Vorlagen der Konfigurationsgruppe {0} gelöscht.", aCfgGroup.ObjectGuid);

            #region Managers holen

            IUMSTemplateManager umsTemplateManager = GetUmsTemplateManager();
            IATTemplateManager templateManager = GetTemplateManager();
            IAUPConfigManager upTemplateManager = GetPresenceTemplateManager();
            IATCLTemplateManager clTemplateManager = GetContactListTemplateManager();

            #endregion

            #region Vorlagen Entfernen

            // Each non-empty guid is removed by the manager that owns that kind of template and
            // then reset to empty, so a repeated call skips what is already gone. If a removal
            // throws, the fields handled before it are already empty and the later ones are
            // unchanged.
            if (aCfgGroup.GuidSms != ATGuid.EmptyGuid())
            {
                umsTemplateManager.TemplateRemove(aCfgGroup.GuidSms);
                aCfgGroup.GuidSms = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidFax != ATGuid.EmptyGuid())
            {
                umsTemplateManager.TemplateRemove(aCfgGroup.GuidFax);
                aCfgGroup.GuidFax = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidVoicemail != ATGuid.EmptyGuid())
            {
                umsTemplateManager.TemplateRemove(aCfgGroup.GuidVoicemail);
                aCfgGroup.GuidVoicemail = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidAnnouncement != ATGuid.EmptyGuid())
            {
                umsTemplateManager.TemplateRemove(aCfgGroup.GuidAnnouncement);
                aCfgGroup.GuidAnnouncement = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidCollaboration != ATGuid.EmptyGuid())
            {
                umsTemplateManager.TemplateRemove(aCfgGroup.GuidCollaboration);
                aCfgGroup.GuidCollaboration = ATGuid.EmptyGuid();
            }

            // From here on, several templates created through other managers (language, settings,
            // workstation) are removed through the generic TemplateDelete.
            if (aCfgGroup.GuidPasswordComplexity != ATGuid.EmptyGuid())
            {
                templateManager.TemplateDelete(aCfgGroup.GuidPasswordComplexity);
                aCfgGroup.GuidPasswordComplexity = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidLanguage != ATGuid.EmptyGuid())
            {
                templateManager.TemplateDelete(aCfgGroup.GuidLanguage);
                aCfgGroup.GuidLanguage = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidClient != ATGuid.EmptyGuid())
            {
                templateManager.TemplateDelete(aCfgGroup.GuidClient);
                aCfgGroup.GuidClient = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidMobileControl != ATGuid.EmptyGuid())
            {
                templateManager.TemplateDelete(aCfgGroup.GuidMobileControl);
                aCfgGroup.GuidMobileControl = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidTelephony != ATGuid.EmptyGuid())
            {
                templateManager.TemplateDelete(aCfgGroup.GuidTelephony);
                aCfgGroup.GuidTelephony = ATGuid.EmptyGuid();
            }

            // Presence templates are deleted through the presence configuration manager, matching
            // how they were created.
            if (aCfgGroup.GuidPresence != ATGuid.EmptyGuid())
            {
                upTemplateManager.DeleteTemplate(aCfgGroup.GuidPresence);
                aCfgGroup.GuidPresence = ATGuid.EmptyGuid();
            }

            // Contact list templates are removed through the contact list template manager.
            if (aCfgGroup.GuidContactList != ATGuid.EmptyGuid())
            {
                clTemplateManager.TemplateRemove(aCfgGroup.GuidContactList);
                aCfgGroup.GuidContactList = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidInstantMessaging != ATGuid.EmptyGuid())
            {
                templateManager.TemplateDelete(aCfgGroup.GuidInstantMessaging);
                aCfgGroup.GuidInstantMessaging = ATGuid.EmptyGuid();
            }

            if (aCfgGroup.GuidWorkstation != ATGuid.EmptyGuid())
            {
                templateManager.TemplateDelete(aCfgGroup.GuidWorkstation);
                aCfgGroup.GuidWorkstation = ATGuid.EmptyGuid();
            }

            // Unlike creation, this removal does not check whether federation is activated. Any
            // non-empty federation guid is deleted.
            if (aCfgGroup.GuidFederation != ATGuid.EmptyGuid())
            {
                templateManager.TemplateDelete(aCfgGroup.GuidFederation);
                aCfgGroup.GuidFederation = ATGuid.EmptyGuid();
            }

            #endregion
        }


        /// <summary>
        /// unsere Konfigurationsgruppen-Kontaktlistenvorlage updaten
        /// </summary>
        /// <param name="aSource">Name der aufrufenden Funktion</param>
        private void UpdateContactListTemplateAfterCreate(ATConfigGroup aCfgGroup, ATGuid a_guidDefaultContactListTemplate, string aSource)
        {
            if (aCfgGroup == null)
            {
                throw new ArgumentNullException("aCfgGroup");
            }

            if (aSource == null)
            {
                throw new ArgumentNullException("aSource");
            }

            // GuidContactList must already be set, so this runs only after the group's templates
            // have been created or copied.
            if (aCfgGroup.GuidContactList == ATGuid.EmptyGuid())
            {
                throw new ArgumentOutOfRangeException("aCfgGroup.GuidContactList");
            }

            IATCLTemplateManager clTemplateManager = GetContactListTemplateManager();

            // update template of contact list
            List<ATCLContactListTemplateSerial> clTemplateSerialList = clTemplateManager.TemplateQuery(ATTemplateQueryParam.ATTemplateGuid, aCfgGroup.GuidContactList.ToString());

            // A missing template raises the same out-of-range exception as an empty guid, so
            // callers cannot tell the two cases apart.
            if (clTemplateSerialList == null || clTemplateSerialList.Count == 0)
            {
                throw new ArgumentOutOfRangeException("aCfgGroup.GuidContactList");
            }

            ATCLContactListTemplateSerial clTemplateDefaultSerial = clTemplateSerialList[0];
            // The template is placed in the group's container again before it is saved.
            clTemplateDefaultSerial.GuidTemplateContainer = aCfgGroup.GuidTemplateContainer;

            // An empty default guid means the freshly created default values stay unchanged.
            if (!a_guidDefaultContactListTemplate.IsEmptyGuid)
            {
                clTemplateSerialList = clTemplateManager.TemplateQuery(ATTemplateQueryParam.ATTemplateGuid, a_guidDefaultContactListTemplate.ToString());
                // If the requested default template is not found, nothing is copied and the
                // template is saved with only its container set.
                if (clTemplateSerialList != null && clTemplateSerialList.Count > 0)
                {
                    ATCLContactListTemplateSerial newClTemplateSerial = clTemplateSerialList[0];
                    // The values of the chosen default template are copied onto the group's own
                    // template object, which is then saved by the call below.
                    clTemplateDefaultSerial.CopyValuesFrom(newClTemplateSerial);
                }
            }

            // The save runs in every path that reaches this line, including when no default was
            // copied.
            clTemplateManager.TemplateSave(clTemplateDefaultSerial, false, false);
        }

        /// <summary>
        /// Erstellen der benötigten Templates für einen Branch
        /// </summary>
        /// <param name="aBranch">
        /// Der Branch, für den Templates erstellt werden sollen.
        /// Der verwendete Template-Container wird aus aBranch.GuidTemplateContainer entnommen.
        /// Wichtig: Das in aBranch übergebene Workstation-Template wird durch das neu erstellte ersetzt.
        /// </param>
        /// <param name="aSource">Name der aufrufenden Funktion</param>
        private void AddTemplatesToBranch(ATBranch aBranch, List<string> aFunctions, string aSource)
        {
            if (aBranch == null)
            {
                throw new ArgumentNullException("aBranch");
            }
            if (aFunctions == null)
            {
                throw new ArgumentNullException("aFunctions");
            }
            if (aSource == null)
            {
                throw new ArgumentNullException("aSource");
            }

            // The branch must already have an identity and a template container, because the new
            // workstation template is stored in that container.
            if (aBranch.ObjectGuid == ATGuid.EmptyGuid())
            {
                throw new ArgumentOutOfRangeException("aBranch.ObjectGuid");
            }

            if (aBranch.GuidTemplateContainer == ATGuid.EmptyGuid())
            {
                throw new ArgumentOutOfRangeException("aBranch.GuidTemplateContainer");
            }

            // Duplicate function names are dropped before use. For example, ["A", "B", "A"]
            // becomes ["A", "B"], and both the log and the template see only these two.
            aFunctions = aFunctions.Distinct().ToList();

            UserLogServices.LOG_DEBUG(aSource, "AddTemplatesToBranch: Es wird Workstation-Template für den Branch {0} angelegt: {1}",
                aBranch.ObjectGuid, string.Join(", ", aFunctions));

            // WSM holen
            IATWorkstationManager workstationManager = GetWorkstationManager();

            // Workstation-Template: Default wird erstellt
            StringCollection functionsToBeIncluded = new StringCollection();
            // The distinct function names become the first collection of the workstation template.
            // The second collection is passed empty.
            functionsToBeIncluded.AddRange(aFunctions.ToArray());
            ATWorkstationTemplate workstationTemplate = new ATWorkstationTemplate("_Workstation",
                                                                                  "",
                                                                                  functionsToBeIncluded,
                                                                                  new StringCollection());
            workstationTemplate.GuidTemplateContainer = aBranch.GuidTemplateContainer;
            // The branch's previous GuidWorkstation value is overwritten by the guid of the new
            // template.
            aBranch.GuidWorkstation = workstationManager.CreateTemplate(workstationTemplate);

            UserLogServices.LOG_DEBUG(aSource, "AddTemplatesToBranch: Workstation-Template für den Branch {0} wurde angelegt", aBranch.ObjectGuid);
        }



        /// <summary>
        /// Löschen der benötigten Templates für einen Branch
        /// </summary>
        /// <param name="aSource">Name der aufrufenden Funktion</param>
        private void DeleteTemplatesFromBranch(ATBranch aBranch, string aSource)
        {
            if (aBranch == null)
            {
                throw new ArgumentNullException("aBranch");
            }

            if (aSource == null)
            {
                throw new ArgumentNullException("aSource");
            }

            // Only the branch's identity is required. The container is not checked, since removal
            // uses the stored workstation guid.
            if (aBranch.ObjectGuid == ATGuid.EmptyGuid())
            {
                throw new ArgumentOutOfRangeException("aBranch.ObjectGuid");
            }

            UserLogServices.LOG_DEBUG(aSource, "DeleteTemplatesFromBranch: Es werden alle Vorlagen des Branches {0} gelöscht.", aBranch.ObjectGuid);

            #region Managers holen

            // Only the generic template manager is needed, because the workstation template is the
            // only template a branch holds here.
            IATTemplateManager templateManager = GetTemplateManager();

            #endregion

            #region Vorlagen Entfernen
            // An empty guid means there is nothing to delete, and then the second log line is not
            // written.
            if (aBranch.GuidWorkstation != ATGuid.EmptyGuid())
            {
                templateManager.TemplateDelete(aBranch.GuidWorkstation);
                // Resetting the guid makes a second call do nothing.
                aBranch.GuidWorkstation = ATGuid.EmptyGuid();
                UserLogServices.LOG_DEBUG(aSource, "DeleteTemplatesFromBranch: Vorlagen des Branches {0} wurden gelöscht.", aBranch.ObjectGuid);
            }
            #endregion
        }




        /// <summary>
        /// setzt den Vererbungswert des jeweiligen Vorlagensammlers
        /// </summary>
        /// <param name="aGuid">TemplateCollectorGuid</param>
        /// <param name="aValue">InheritanceAllowed</param>
        /// <param name="aSource">Name der aufrufenden Funktion</param>
        private void SetTemplateCollectorInheritance(ATGuid aGuid, bool aValue, string aSource)
        {
            // Only aSource is checked. aGuid is passed on to the template manager without
            // validation.
            if (aSource == null)
            {
                throw new ArgumentNullException("aSource");
            }

            UserLogServices.LOG_DEBUG(aSource, "SetTemplateCollectorInheritance: Es wird TemplateInheritance-Flag für {0} auf {1} gesetzt.", aGuid, aValue.ToString());

            #region Managers holen

            IATTemplateManager templateManager = GetTemplateManager();

            #endregion

            // The flag is set by reading the whole collector, changing InheritanceAllowed and
            // writing the collector back under the same guid, so its other settings are kept as
            // they were read.
            ATTemplateCollector templateCollector = templateManager.GetTemplateCollector(aGuid);
            templateCollector.InheritanceAllowed = aValue;
            templateManager.SetTemplateCollector(aGuid, templateCollector);

            UserLogServices.LOG_DEBUG(aSource, "SetTemplateCollectorInheritance: TemplateInheritance-Flag für {0} wurde gesetzt.", aGuid);
        }


    }
}
