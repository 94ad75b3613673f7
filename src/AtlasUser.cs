/*
 * Manages users and groups in a shared directory-backed cache (Cfg): it resets passwords and mails
 * new ones, reads passwords, hashes and languages, duplicates user records, saves and lists
 * groups, moves users between parent groups, and locks users. Every write runs under the
 * MuxDBWrite lock, works on a draft or a fresh directory read, then stores through Cfg and
 * refreshes the user, group and authentication maps. Bulk methods call the single-item methods and
 * skip items reported as not found, while other exceptions end the loop. After a move or lock,
 * changelog events, client notifications and role-cache clearing are started on background tasks
 * outside the lock, and their failures are only logged.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.DirectoryServices;
using CALBEREL.Atlas.DirServExceptions;
using CALBEREL.Atlas.HealthManagement;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.LogServices;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.MessageStore.MailTemplates;
using CALBEREL.Atlas.Notification;
using CALBEREL.Atlas.Protocol;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.TeamDesk;
using CALBEREL.Atlas.TransferSerialization;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.BackgroundImage;
using CALBEREL.Atlas.User.ClientData;
using CALBEREL.Atlas.User.Interfaces;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.User.Policy;
using CALBEREL.Atlas.UserException;
using CALBEREL.Atlas.UserServicesExceptions;
using CALBEREL.TeamDesk.Messages;
using Microsoft.Practices.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace CALBEREL.Atlas.User
{
    #region UMMain

    /// <summary>
    /// Hardcoded main class UMMain (singleton pattern)
    /// </summary>
    public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager,
        IATUserRelationshipManager, IATBranchRelationshipManager, IATUserPhotoManager, IATUserClientDataManager,
        IATWebUserManager, IATFederationExtUserManager, IATCallCenterUserManager, IATNetAuthentication,
        IATSecUserManager, IATGeneralSettings, IATHealthClient
    {
        #region Interface: IATUserManagerInternal

        #region 5.1 Neue Überladung für UserResetPassword
        /// <summary>
        /// Setze das Passwort zurück und informiere die Benutzer.
        /// </summary>
        /// <param name="a_userGuids">Guids der Benutzer</param>
        /// <param name="a_userGuidsDone">Callback für Fortschrittsinformanmtion, Guids der fertigen Objekte </param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public void UserResetPassword(List<ATGuid> a_userGuids, Action<IEnumerable<ATGuid>> a_userGuidsDone)
        {
            // A null or empty list returns at once, and the progress callback is never invoked.
            if (a_userGuids == null || !a_userGuids.Any()) return;

            // The caller's name, admin flag and culture are computed once, before the loop, and
            // reused for every changelog entry of this batch.
            string clientIdentityFullname = ATAuthenticationServices.ClientIdentity.Fullname;
            // This flag records whether the calling identity holds the SrvUser admin role; it is
            // only passed into the changelog entries and does not gate the reset.
            bool isAdmin = HasAdminRole(ATAuthenticationServices.ClientIdentity.UserGuid, ATAdminRoleEnum.SrvUser);
            string serverLanguage = ATUserLanguageManager.Instance.GetServerLanguage();
            // The culture comes from the server language, not from each user's language.
            // CreateSpecificCulture throws for an unknown culture name, and that happens before
            // any user is touched.
            CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(serverLanguage);

            foreach (var userGuid in a_userGuids)
            {
                // A GUID that does not resolve to a normal user is reported as done and skipped,
                // with no changelog entry and no mail.
                USRUser user = Cfg.CollectUser.GetNormalUserFromMap(userGuid);
                if (user == null)
                {
                    // Progress is reported one GUID at a time, so the callback sees each user as
                    // soon as that user is finished.
                    a_userGuidsDone?.Invoke(new List<ATGuid> { userGuid });
                    continue;
                }

                // The outer try covers generating and storing the password; the inner try covers
                // only the mail. If the mail fails, the reset still counts as successful, and the
                // failure is logged as a separate send entry.
                try
                {
                    // A new 8-character password with HighSecure complexity is generated for each
                    // user, so every user in the batch gets a different password.
                    string password = ATPasswordGenerator.CreatePassword(ATUserPasswordComplexity.HighSecure, 8);
                    // The single-user overload takes MuxDBWrite, rejects internal users and checks
                    // complexity. Any exception it throws lands in the outer catch, and the user's
                    // password stays unchanged.
                    UserResetPassword(userGuid, password);
                    // The success entry passes null as the exception and is written only after the
                    // new password has been stored.
                    user.AddToChangeLog_UserResetPassword(clientIdentityFullname, isAdmin, cultureInfo, null);

                    try
                    {
                        SendMailUserPasswordReset(user, password);
                    }
                    catch (Exception exMail)
                    {
                        user.AddToChangeLog_UserSendPassword(clientIdentityFullname, isAdmin, cultureInfo, exMail);
                    }
                }
                catch (Exception exUser)
                {
                    // A failed reset is logged with the exception and then swallowed, so one bad
                    // user does not stop the rest of the batch.
                    user.AddToChangeLog_UserResetPassword(clientIdentityFullname, isAdmin, cultureInfo, exUser);
                }
                finally
                {
                    // The finally block reports the user as done whether the reset and mail
                    // succeeded or failed. Together with the early report above, every GUID in the
                    // input is reported exactly once.
                    a_userGuidsDone?.Invoke(new List<ATGuid> { userGuid });
                }
            }
        }

        /// <summary>
        /// Lazily creates the mail sender with double-checked locking. The loader is called again
        /// on later accesses as long as it keeps yielding null.
        /// </summary>
        public IMessageStoreMailSender MessageStoreMailSender
        {
            get
            {
                if (m_messageStoreMailSender == null)
                {
                    lock (m_messageStoreMailSenderLock)
                    {
                        if (m_messageStoreMailSender == null)
                        {
                            // The "as" cast yields null when the loaded object does not implement
                            // IMessageStoreMailSender. SendMailUserPasswordReset turns that null
                            // into an exception.
                            m_messageStoreMailSender = ATLoaderServices.GetObject("MessageStore", "MessageStoreMailSender") as IMessageStoreMailSender;
                        }
                    }
                }
                return m_messageStoreMailSender;
            }
        }

        /// <summary>
        /// Builds the reset mail and hands it to the sender. Every failed precondition throws a
        /// plain Exception, which the batch caller records as a UserSendPassword changelog entry.
        /// </summary>
        private void SendMailUserPasswordReset(USRUser a_user, string a_password)
        {
            // A user with a null or empty Email gets no mail; the exception message comes from the
            // resource Ids_EmptyEmailAddress.
            if (string.IsNullOrEmpty(a_user.Email)) throw new Exception(ResX.Ids_EmptyEmailAddress);

            var userLangManager = GetLanguageManager();

            if (userLangManager == null) throw new Exception("Internal error: Cannot get IATUserLanguageManager.");

            var messageStoreMailSender = MessageStoreMailSender;

            if (messageStoreMailSender == null) throw new Exception("Internal error: Cannot get IMessageStoreMailSender.");

            // A new loader is created for the UserPasswordResetMailConfig configuration on every
            // call, and Reload runs before the template lookup.
            var mailTemplateLoader = new MailTemplateLoader("UserPasswordResetMailConfig");

            if (mailTemplateLoader == null) throw new Exception("Internal error: Cannot get mail template loader.");

            mailTemplateLoader.Reload();

            // The template is chosen by the recipient's own language, looked up by the user's
            // ObjectGuid, not by the server culture used for the changelog.
            var mailTemplate = mailTemplateLoader.GetTemplate(userLangManager.GetUserLanguage(a_user.ObjectGuid));

            if (mailTemplate == null) throw new Exception("Internal error: Cannot get mail template 'UserPasswordReset'.");

            // These placeholder keys, including their square brackets, are replaced in the
            // template with the account name and the plain new password.
            var mailReplacements = new Dictionary<string, string>
            {
                { "[USER_LOGIN_NAME]", a_user.AccountName },
                { "[USER_PASSWORD]", a_password },
            };

            var mailItem = mailTemplate.CreateMailItem(mailReplacements);
            // The recipient is set on the created item to the user's Email, which was checked as
            // non-empty above.
            mailItem.To = a_user.Email;

            // The return value of SendEmailAsync is discarded. Only exceptions thrown before this
            // call returns reach the caller's catch and its changelog entry.
            messageStoreMailSender.SendEmailAsync(mailItem);
        }

        /// <summary>
        /// Setze ein neues Passwort eines Benutzers.
        /// </summary>
        /// <param name="a_guid">Guid des Benutzers</param>
        /// <param name="a_newPassword">Neues Passwort</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public void UserResetPassword(ATGuid a_guid, string a_newPassword)
        {
            // A null password is rejected before any logging or locking.
            CheckNullArgumentWithException(a_newPassword, "UserManager.UserResetPassword");

            UserLogServices.LOG_DEBUG("UserManager.UserResetPassword", "Begin: Password ändern {0}.", a_guid);
            // MuxDBWrite serializes directory writes in this class. The lookup, complexity check,
            // draft copy and UpdateUser all run under it, so another writer cannot interleave with
            // them. Cfg.CheckBeforeModify returns the draft that is changed and saved; the cached
            // object is not edited directly.
            lock (MuxDBWrite)
            {
                // Check ob das Objekt in der Verwaltung ist?
                USRUser oUserExist = Cfg.CollectUser.GetUserFromMap(a_guid, ATUserIncludeFlag.NormalUser);
                // Internal users are refused, with a message built from first and last name. If
                // this lookup returns null, the check passes, and the following lookup handles the
                // missing user.
                if (oUserExist != null && oUserExist.InternalUser)
                {
                    throw new ATUserException(ResX.Ids_UserResetPasswordExceptionObj(ATUserCltServices.BuildUserName(oUserExist.FirstName, oUserExist.LastName)));
                }

                // Benutzer im Directory holen
                USRUser oUser = Cfg.CollectUser.GetUserFromMapWithException(a_guid, "UserManager.UserResetPassword");

                // Passwort prüfen auf Komplexitätsanforderungen
                ATUserPasswordComplexityManager.CheckWithException(a_newPassword, a_guid);

                // Objekt kopieren
                USRUser oUserCopy = Cfg.CheckBeforeModify(oUser);

                // This flag is true only when the new password differs from the stored one;
                // string.Equals compares ordinally and case-sensitively. Resetting to the
                // identical value keeps existing JWT refresh tokens. A changed value passes true
                // to UpdateUser and then removes the user's refresh token.
                bool reloadJwtTokens = !string.Equals(oUserCopy.Password, a_newPassword);

                // Passwort im Entwurfsobjekt speichern
                oUserCopy.Password = a_newPassword;

                // Objekt speichern
                Cfg.UpdateUser(oUserCopy, "", true, reloadJwtTokens);

                // Remove refresh token
                if (reloadJwtTokens) RemoveJwtRefreshToken(a_guid);
            }
            // The End entry is written only when no exception occurred; failures leave the method
            // with just the Begin entry in the log.
            UserLogServices.LOG_DEBUG("UserManager.UserResetPassword", "End: Password ändern {0}.", a_guid);
        }
        #endregion 5.1 Neue Überladung für UserResetPassword


        #region 7.2 Neue Methoden UserGetPasswordHash und UserGetLanguage
        /// <summary>
        /// Hole Passwort eines Benutzers im Klartext.
        /// </summary>
        /// <param name="a_guid">Guid des Benutzers</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public string UserGetPassword(ATGuid a_guid)
        {
            // Benutzer im Verzeichnis holen
            USRUser oUser = Cfg.CollectUser.GetUserFromMapWithException(a_guid, "UserManager.UserGetPassword", ATUserIncludeFlag.NormalUser);

            // The lookup uses the NormalUser filter, and the Password property is returned as the
            // cached user holds it.
            return oUser.Password;
        }

        /// <summary>
        /// Hole Sprache eines Benutzers im Klartext.
        /// </summary>
        /// <param name="a_guid">Guid des Benutzers</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public string UserGetLanguage(ATGuid a_guid, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser)
        {
            // Benutzer im Verzeichnis holen
            USRUser oUser = Cfg.CollectUser.GetUserFromMap(a_guid, a_userIncludeFlag);
            // Unlike UserGetPassword, an unknown user yields an empty string instead of an
            // exception.
            if (oUser == null)
                return string.Empty;

            return oUser.Language;
        }

        /// <summary>
        /// Hole das Passwort des Benutzers als Hash im angegebenen Format.
        /// </summary>
        /// <param name="a_guid">Guid des Benutzers</param>
        /// <param name="a_format">Format des Hashes</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public byte[] UserGetPasswordHash(ATGuid a_guid, int a_format)
        {
            // Benutzer im Verzeichnis holen
            USRUser oUser = Cfg.CollectUser.GetUserFromMapWithException(a_guid, "UserManager.UserGetPasswordHash", ATUserIncludeFlag.NormalUser);

            // The integer format is passed through unchanged to USRUser.GetPasswordHash, which
            // chooses the hash encoding.
            return oUser.GetPasswordHash(a_format);
        }
        #endregion 7.2 Neue Methoden UserGetPasswordHash und UserGetLanguage


        #region 6.2 Neue Methoden UserGetDuplicate mit Password in Serial
        /// <summary>
        /// Hole Kopie eines gespeicherten Objektes, das Objekt liegt in der Verwaltung (Cache).
        /// </summary>
        /// <param name="a_newParentGuid">Guid der neuen Eltern</param>
        /// <param name="a_id">Guid des zu kopierenden Objektes</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public ATUserSerial UserGetDuplicate(ATGuid a_newParentGuid, ATGuid a_id)
        {
            // Builds an unsaved copy from UserGet. It sets a new ObjectGuid and the given parent,
            // and blanks the password, WindowsSid and other system IDs so they do not carry over
            // to the copy. Nothing is written and no lock is taken; the caller must store the
            // result.
            UserLogServices.LOG_DEBUG("UserManager.UserGetDuplicate", "Begin: Benutzer duplizieren {0} in {1}.", a_id, a_newParentGuid);
            // Objekte-Kopie des gefundenen Objektes holen
            ATUserSerial oUser = UserGet(a_id);
            // Neue Guid erzeugen
            oUser.ObjectGuid = ATGuid.NewGuid();
            // Gruppen-Guid auf neue Parent-Guid korrigieren
            oUser.ParentObjectGuid = a_newParentGuid;
            // Das Passwort loeschen
            oUser.Password = "";
            // Die Sid loeschen, muss neu berechnet werden
            oUser.WindowsSid = "";

            // Alle anderen IDs loeschen
            oUser.ListOtherSystemIds = new ATSearchListString();

            UserLogServices.LOG_DEBUG("UserManager.UserGetDuplicate", "End: Benutzer duplizieren {0} in {1}.", a_id, a_newParentGuid);
            // Und das Ergebnis liefern
            return oUser;
        }
        #endregion 6.2 Neue Methoden UserGetDuplicate mit Password in Serial

        #region 10.1 Return Serial USRGroup

        /// <summary>
        /// Gruppenobjekt
        /// </summary>
        /// <param name="a_group">Gruppen-Serial-Objekt</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public void GroupSave(ATGroupSerial a_group)
        {
            // A null group is rejected before the lock. The group is then read twice: from the
            // cache map, and fresh from the directory.
            CheckNullArgumentWithException(a_group, "UserManager.GroupSave");
            UserLogServices.LOG_DEBUG("UserManager.GroupSave", "Begin: Gruppe speichern {0}, '{1}'.", a_group.ObjectGuid, a_group.ObjectName);
            // The timestamp comparison and the update run under the write lock, so no other save
            // in this class can slip between the check and the write.
            lock (MuxDBWrite)
            {
                UserLogServices.LOG_DEBUG("UserManager.GroupSave", "Gruppe speichern {0}, '{1}'. Hole USRGroup aus der Verwaltung.", a_group.ObjectGuid, a_group.ObjectName);
                // The cached copy serves only for its ModifyTimeStamp and the name used in the
                // conflict message; the data that gets saved comes from the directory read below.
                USRGroup oGrpInternal = Cfg.CollectGroup.GetGroupFromMapWithException(a_group.ObjectGuid, "UserManager.GroupSave");

                UserLogServices.LOG_DEBUG("UserManager.GroupSave", "Gruppe speichern {0}, '{1}'. Hole USRGroup aus Directory.", a_group.ObjectGuid, a_group.ObjectName);
                // This is a fresh directory read, not the cached group. Its timestamp is the
                // reference for the conflict check, and this object receives the caller's changes.
                USRGroup oGroup = USRGroup.DBReadGroup(a_group.ObjectGuid, Cfg);
                string dn = oGroup.DN;
                UserLogServices.LOG_DEBUG("UserManager.GroupSave", "Gruppe speichern {0}, '{1}'. Timestamps: {2}, {3}, {4}.", a_group.ObjectGuid, a_group.ObjectName, oGroup.ModifyTimeStamp, a_group.ModifyTimeStamp, oGrpInternal.ModifyTimeStamp);

                // Optimistic concurrency: if the directory timestamp differs from the one in the
                // caller's serial object, someone else saved the group after the caller read it.
                // Nothing is written, and ATUserExceptionDirObjectModified is thrown.
                if (oGroup.ModifyTimeStamp != a_group.ModifyTimeStamp)
                {
                    // If the cache is also behind the directory, it is refreshed first and the
                    // group-dependent authentication maps are rebuilt, so the caller's next read
                    // returns the current version.
                    if (oGrpInternal.ModifyTimeStamp != oGroup.ModifyTimeStamp)
                    {
                        UserLogServices.LOG_DEBUG("UserManager.GroupSave", "Gruppe speichern {0}, '{1}'. Verwaltung aktualisieren mit der Gruppe aus Directory {2}, '{3}'.", 
                            a_group.ObjectGuid, a_group.ObjectName, oGroup.ObjectGuid, oGroup.ObjectName);
                        Cfg.CollectGroup.UpdateGroupInMap(oGroup);

                        // Gruppenmap in Authenticate updaten, da die von der Daten des Gruppenverzeichnis abhängt
                        Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
                    }

                    ATResourceString sMsg = ResX.Ids_ExceptionGroupModifiedObj(oGrpInternal.TempName);
                    UserLogServices.LOG_DEBUG("UserManager.GroupSave", "Exception: Gruppe speichern {0}, '{1}'. Werfe ATUserExceptionDirObjectModified '{2}'.", a_group.ObjectGuid, a_group.ObjectName, sMsg.Value);
                    // The exception is thrown after the cache refresh, still inside the lock; the
                    // caller has to reload the group and save again.
                    throw new ATUserExceptionDirObjectModified(sMsg);
                }

                UserLogServices.LOG_DEBUG("UserManager.GroupSave", "Gruppe speichern {0}, '{1}'. Übernehme Daten.", a_group.ObjectGuid, a_group.ObjectName);
                bool bMembersChanged = false;
                // InitForUpdate copies the caller's data into the freshly read group and reports
                // through bMembersChanged whether membership changed.
                oGroup.InitForUpdate(a_group, out bMembersChanged);
                UserLogServices.LOG_DEBUG("UserManager.GroupSave", "Gruppe speichern {0}, '{1}'. Aktualisiere Directory und Verwaltung.", a_group.ObjectGuid, a_group.ObjectName);
                // Writes the directory and the cache. After that, still inside the lock, the
                // group-privilege-changed event is raised with the current local time.
                Cfg.UpdateGroup(oGroup, bMembersChanged);

                // 1.6 Gruppenrechte geaendert
                FireOnGroupPrivilegeChanged(System.DateTime.Now);
            }
            UserLogServices.LOG_DEBUG("UserManager.GroupSave", "End: Gruppe speichern {0}, '{1}'. Return OK.", a_group.ObjectGuid, a_group.ObjectName);
        }

        /// <summary>
        /// Alle Gruppenobjekte holen
        /// </summary>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public ArrayList GroupGetAll()
        {
            UserLogServices.LOG_DEBUG("UserManager.GroupGetAll", "Begin: Gruppen holen (alle).");

            // Returns an untyped ArrayList of ATGroupSerial; an empty map gives an empty list and
            // skips the End log entry.
            ArrayList oGrps = new ArrayList();

            // Alle Guids holen
            ATGuid[] grpGuids = Cfg.CollectGroup.GetAllGroupGuidsFromMap();
            if (grpGuids == null || grpGuids.Length == 0)
            {
                return oGrps;
            }
            // Alle Gruppen aus Guids holen
            foreach (ATGuid guid in grpGuids)
            {
                try
                {
                    // Each group is fetched through GroupGet. Groups that vanished after the GUID
                    // list was taken (GroupNotFound) are skipped; any other exception aborts the
                    // whole call.
                    ATGroupSerial oGrp = GroupGet(guid);
                    if (oGrp != null) oGrps.Add(oGrp);
                }
                catch (ATUserExceptionGroupNotFound)
                {
                    continue;
                }
            }
            UserLogServices.LOG_DEBUG("UserManager.GroupGetAll", "End: Gruppen holen (alle). Returniert {0} Gruppen.", oGrps.Count);
            return oGrps;
        }

        /// <summary>
        /// Mehrere Gruppenobjekte anhand Liste mit Guids holen
        /// </summary>
        /// <param name="a_ids">Liste mit Guids der gewünschten Objekte (vom Typ ATGuid)</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public ArrayList GroupGetAll2(ArrayList a_ids)
        {
            // A null list is rejected. Note that the log tag here is the same as GroupGetAll's,
            // not "GroupGetAll2".
            CheckNullArgumentWithException(a_ids, "UserManager.GroupGetAll");
            UserLogServices.LOG_DEBUG("UserManager.GroupGetAll", "Begin: Gruppen holen (Guid-Liste).");

            ArrayList oGrps = new ArrayList();

            // Each element is cast to ATGuid, so an element of another type throws
            // InvalidCastException. Input order is kept, and duplicate GUIDs give duplicate
            // results.
            foreach (ATGuid guid in a_ids)
            {
                try
                {
                    ATGroupSerial oGrp = GroupGet(guid);
                    if (oGrp != null) oGrps.Add(oGrp);
                }
                catch (ATUserExceptionGroupNotFound)
                {
                    continue;
                }
            }

            UserLogServices.LOG_DEBUG("UserManager.GroupGetAll", "End: Gruppen holen (Guid-Liste). Returniert {0} Gruppen.", oGrps.Count);
            return oGrps;
        }

        /// <summary>
        /// Alle Gruppenobjekte holen, die zum Suchkriterium passen
        /// </summary>
        /// <param name="a_organisationUnit">Organisationseinheit, in der gesucht wird</param>
        /// <param name="a_filter">Filter, entspricht ATUserServices.Group.Filter</param>
        /// <param name="a_filterValue">Auswahlkriterium, Suche nach Substring darin</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst, keine Exception, wenn ein Objekt nicht lesbar ist</exception>
        public ArrayList GroupGetAll3(string a_organisationUnit, ATUserServices.Group.Filter a_filter, string a_filterValue)
        {
            // Filters the cached groups first by the filter mode, then optionally by an
            // organisation-unit substring of the group's readable DN.
            UserLogServices.LOG_DEBUG("UserManager.GroupGetAll", "Begin: Gruppe holen (mit Filter).");
            ArrayList oGrps = new ArrayList();
            // alle Guids holen
            ATGuid[] grpGuids = Cfg.CollectGroup.GetAllGroupGuidsFromMap();
            if (grpGuids == null || grpGuids.Length == 0)
            {
                UserLogServices.LOG_DEBUG("UserManager.GroupGetAll", "End: Gruppe holen (mit Filter). Keine Gruppen.");
                return oGrps;
            }
            // a_filterValue must not be null. Both sides are lowercased with the current culture,
            // which makes the name match case-insensitive.
            a_filterValue = a_filterValue.ToLower();
            // Alle Gruppen aus Guids holen, wenn sie zum Suchkriterium passen
            foreach (ATGuid guid in grpGuids)
            {
                try
                {
                    ATGroupSerial oGrp = GroupGet(guid);
                    bool bSelect = false;
                    // Filter.all selects every group, Filter.name selects groups whose name
                    // contains the filter value, and any other filter value selects none.
                    switch (a_filter)
                    {
                        case ATUserServices.Group.Filter.all:
                            bSelect = true;
                            break;

                        case ATUserServices.Group.Filter.name:
                            // Example: filter "Sales" becomes "sales", and a group named
                            // "EU-Sales-Team" becomes "eu-sales-team"; IndexOf returns 3, so the
                            // group is selected.
                            if (oGrp.ObjectName.ToLower().IndexOf(a_filterValue) >= 0)
                            {
                                bSelect = true;
                            }
                            break;

                        default:
                            bSelect = false;
                            break;
                    }

                    if (oGrp != null && bSelect)
                    {
                        // Wird auf die Organisationseinheit eingeschraenkt, ist gewünscht alles bis hinter den letzten Slash
                        if (a_organisationUnit.Length > 0)
                        {
                            // Everything from the last '/' on, the group's own segment, is cut
                            // away, so only the parent path is matched. Example: "org/dept/admins"
                            // becomes "org/dept", which matches the unit "Dept". An empty
                            // a_organisationUnit skips this restriction.
                            string orgSearch = oGrp.ReadableDN.ToLower();
                            // A ReadableDN without '/' makes LastIndexOf return -1 and Substring
                            // throw ArgumentOutOfRangeException, which the GroupNotFound catch
                            // does not handle.
                            orgSearch = orgSearch.Substring(0, orgSearch.LastIndexOf(@"/"));
                            if (orgSearch.IndexOf(a_organisationUnit.ToLower()) >= 0)
                            {
                                oGrps.Add(oGrp);
                            }
                        }
                        else
                        {
                            oGrps.Add(oGrp);
                        }
                    }
                }
                catch (ATUserExceptionGroupNotFound)
                {
                    continue;
                }
            }
            UserLogServices.LOG_DEBUG("UserManager.GroupGetAll", "End: Gruppe holen (mit Filter). Returniert {0} Gruppen.", oGrps.Count);
            return oGrps;
        }

        /// <summary>
        /// Mehrere Benutzerobjekte anhand Liste mit Guids verschieben.
        /// </summary>
        /// <param name="a_newParentGuid">Guid der neuen Eltern bzw. Gruppe</param>
        /// <param name="a_ids">Liste mit Guids der gewünschten Objekte (vom Typ ATGuid)</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public int UserMoveAll(ATGuid a_newParentGuid, ArrayList a_ids)
        {
            // A null list is rejected. The lock is then held across all moves; UserMove takes the
            // same lock again, which works because C# locks are reentrant for the owning thread.
            CheckNullArgumentWithException(a_ids, "UserManager.UserMoveAll");
            UserLogServices.LOG_DEBUG("UserManager.UserMoveAll", "Begin: Benutzer verschieben (Guid-Liste in {0}).", a_newParentGuid);
            int rc = 0;
            lock (MuxDBWrite)
            {
                // Mehrere Benutzer verschieben
                foreach (ATGuid guid in a_ids)
                {
                    try
                    {
                        // Only successful moves are counted, and users not found are skipped. Any
                        // other exception ends the loop: the earlier moves stay in place, and no
                        // count is returned.
                        UserMove(a_newParentGuid, guid);
                        rc++;
                    }
                    catch (ATUserExceptionUserNotFound)
                    {
                        continue;
                    }
                }
            }
            UserLogServices.LOG_DEBUG("UserManager.UserMoveAll", "End: Benutzer verschieben (Guid-Liste in {0}). Es wurden {1} Benutzer verschoben.", a_newParentGuid, rc);
            // The count is the number of users actually moved; for example, three GUIDs with one
            // unknown user give 2.
            return rc;
        }
        #endregion 10.1 Return Serial USRGroup

        #region 18. Benutzer verschieben
        /// <summary>
        /// Benutzer verschieben. Beziehungen prüfen und entsprechend aktualisieren.
        /// </summary>
        /// <param name="aNewParentGuid">New parent of user to be moved</param>
        /// <param name="aUserGuid">Guid of user to be moved</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public void UserMove(ATGuid aNewParentGuid, ATGuid aUserGuid)
        {
            UserLogServices.LOG_DEBUG("UserManager.UserMove", "Begin: Benutzer verschieben {0} in {1}.", aUserGuid, aNewParentGuid);

            // Changelog: event args for the new changelog entry task
            ATOnUserTemplateChangedEventArgs changelogArgs = null;
            // Declared outside the lock because the role-cache notification after the lock needs
            // the user's GUID and PublicContainer.
            USRUser user = null;

            // All directory, relationship, license, security-group and map changes happen under
            // the write lock; the notifications run after it is released.
            lock (MuxDBWrite)
            {
                // USRUser im Directory holen. Use USRUser instead of ATUserSerial,
                // because some internal attributes are needed later by the role manager.
                user = Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UserManager.UserMove");
                string sUserDNOld = user.DN;
                // The old parent GUID is captured before Move, because it selects the old
                // configuration group and the security group to leave.
                ATGuid oUserGuidParentOld = user.ParentObjectGuid;

                // Schon mal die neuen und alten Konfigurationsobjekte holen
                ATConfigGroup newConfigGroup = null;
                ATConfigGroup oldConfigGroup = null;
                try
                {
                    // Both configuration groups are resolved before anything changes, so a missing
                    // one aborts the move with nothing modified.
                    newConfigGroup = GetConfigGroupFromCacheNoLock(aNewParentGuid, true);
                    oldConfigGroup = GetConfigGroupFromCacheNoLock(oUserGuidParentOld, true);
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserMove", "Konfigurationsgrupe {0} oder {1} nicht gefunden. Exception: {2}",
                        aNewParentGuid, oUserGuidParentOld, ex.Message);
                    throw;
                }

                // DirectoryObjekt verschieben
                UserLogServices.LOG_DEBUG("UserManager.UserMove", "Benutzer verschieben {0} in {1}, '{2}'. Informiere RoleManager.",
                    aUserGuid, aNewParentGuid, user.ObjectName);
                // The directory object moves first; the relationship, license, security-group and
                // map updates below all follow from this.
                user.Move(aNewParentGuid);

                // Beziehungstabelle aktualisieren
                try
                {
                    // Configgrouo: Eltern, um in die Lizenzbeziehungstabelle einzutragen
                    Relationship.UpdateAfterUserMoved(this, user, newConfigGroup);
                }
                catch (Exception ex)
                {
                    // A failed relationship update is only logged as a warning, and the move
                    // continues.
                    UserLogServices.LOG_WARNING("UserManager.UserMove", "ids_EmptyResource", "Relationship update error. User: " + user.ObjectGuid + ", " + user.ObjectName + ". Exception: " + ex.Message);
                }

                // Lizenzzeitstempel aktualisieren
                string timestampOld = string.Empty;
                // License data and changelog events apply only to ordinary users; admins, internal
                // users and call-center users skip this block and produce no changelog entry.
                if (!user.IsAdmin && !user.InternalUser && !user.IsCallCenterUser)
                {
                    try
                    {
                        // The previous license timestamp is kept so that License.OnUserMoved
                        // receives both the old and the new value.
                        timestampOld = user.LicenseTimestamp;
                        user.LicenseTimestamp = GetLicenseTimestamp();
                        user.Modify(false);
                    }
                    catch (Exception ex)
                    {
                        UserLogServices.LOG_WARNING("UserManager.UserMove", "ids_EmptyResource", "Licence timestamp error. User: " + user.ObjectGuid + ", " + user.ObjectName + ". Exception: " + ex.Message);
                    }

                    // Lizenzdaten in Verzeichnis eintragen
                    try
                    {
                        // The old configuration group passes only its branch GUID, while the new
                        // one is passed whole. A license failure is logged and does not undo the
                        // move.
                        License.OnUserMoved(this, oldConfigGroup.GuidBranch, newConfigGroup, user, timestampOld);
                    }
                    catch (Exception ex)
                    {
                        UserLogServices.LOG_WARNING("UserManager.UserMove", "ids_EmptyResource", "Licence error. User: " + user.ObjectGuid + ", " + user.ObjectName + ". Exception: " + ex.Message);
                    }

                    // The changelog arguments are built inside the lock, but the event is raised
                    // only after the lock is released.
                    changelogArgs = new ATOnUserTemplateChangedEventArgs(user.ParentObjectGuid, user.ObjectGuid, ATOnUserTemplateChangedEventArgs.EnAction.OnMoved);
                }

                // Sicherheitsgruppe wechseln, damit benutzerspezifische Rechte erhalten bleiben
                bool bGrpReloadedFromDb = false;
                try
                {
                    // Security-group membership changes only when the two configuration groups use
                    // different user security groups.
                    if (newConfigGroup.GuidSecGroupUsers != oldConfigGroup.GuidSecGroupUsers)
                    {
                        // Both lookups share the bGrpReloadedFromDb flag through ref; it is read
                        // later to decide whether the group authentication maps are rebuilt.
                        USRGroup oGrpNewSec = FindGroupAndRefreshFromDB(newConfigGroup.GuidSecGroupUsers, newConfigGroup.ObjectName, ref bGrpReloadedFromDb);
                        USRGroup oGrpOldSec = FindGroupAndRefreshFromDB(oldConfigGroup.GuidSecGroupUsers, oldConfigGroup.ObjectName, ref bGrpReloadedFromDb);
                        // Erst alte Gruppe entfernen, sonst gibt es bei Gruppenmemberobjekten zwischendurch doppelte Einträge
                        if (oGrpOldSec != null) Cfg.RemoveMemberFromGroup(user.ObjectGuid, oGrpOldSec);
                        // Adding happens after removing so that the group-member objects never
                        // hold the user twice.
                        if (oGrpNewSec != null) Cfg.AddMemberToGroup(user.ObjectGuid, oGrpNewSec, true);
                    }
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserMove", "Sicherheitsgruppen der Konfigurationsgrupe {0} oder {1} nicht gefunden. Exception: {2}",
                        aNewParentGuid, oUserGuidParentOld, ex.Message);
                    // A failure here propagates after Move, the relationship update and the
                    // license steps have already run, so MoveUserInMap and the authentication
                    // refresh below are skipped.
                    throw;
                }

                // Userobjekt im Verzeichnis geändert, reinladen, Mapping updaten
                UserLogServices.LOG_DEBUG("UserManager.UserMove", "Benutzer verschieben {0} in {1}, '{2}'. Aktualisiere Benutzerverwaltung.",
                    aUserGuid, aNewParentGuid, user.ObjectName);
                // The cache map is updated only after all directory changes, so readers of the map
                // see the user under the new parent.
                Cfg.CollectUser.MoveUserInMap(user);

                if (bGrpReloadedFromDb)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserMove", "Benutzer verschieben {0} in {1}, '{2}'. Aktualisiere Authentifizierung wegen bGrpReloadedFromDb.",
                        aUserGuid, aNewParentGuid, user.ObjectName);
                    // If a security group was reloaded from the directory, all group
                    // authentication maps are rebuilt before the user's own maps are refreshed.
                    Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
                }

                // Authentifizierung updaten
                Cfg.CollectAuth.FillMapsForUser(user, true, false, false, null, Cfg.CollectUser, Cfg.CollectGroup);
            }

            // The workstation cache for this user is cleared after the lock is released.
            ATWorkstationManager.Instance.ClearCache(aUserGuid);

            // Changelog
            if (!(changelogArgs is null))
            {
                try
                {
                    // The changelog runs fire-and-forget on the thread pool; this catch handles
                    // only a failure to start the task, not exceptions raised inside it.
                    _ = Task.Run(() => ATCSServices.SaveInvoke(OnUserTemplateChanged, this, () => changelogArgs));
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserMove", "OnUserTemplateChanged.SaveInvoke Exception: {0}", ex.Message);
                }
            }

            // Client informieren, dass das Userobjekt geändert wurde, dabei wird auch die Personalisierung aktualisiert
            try
            {
                IATCCSrvManager ccManager = GetClientConfigSrvManager();
                if (ccManager != null)
                {
                    // Clients are notified of the user change after a 1000 ms delay, in a
                    // continuation whose exceptions are not observed here.
                    Task.Delay(1000).ContinueWith(f =>
                    {
                        ccManager.FireOnSectionChangedUser(aUserGuid, CCServerSectionType.All);
                    });
                }
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.UserMove", "FireOnSectionChangedUser Exception: {0}", ex.Message);
            }

            // Leere die Zugriffsrechte-Usercaches im Rolemanagement
            try
            {
                IATRoleManager roleManager = GetRoleManager();
                if (roleManager != null)
                {
                    // user is non-null here, because the lookup inside the lock dereferenced it;
                    // the role manager's user caches are cleared in a background task, tagged as a
                    // move.
                    Task.Factory.StartNew(() => roleManager.FireOnEmptyUserCache(new ATOnEmptyUserCacheParams(ATOnEmptyUserCacheParams.UserRelationshipChanges.Moved, user.ObjectGuid, user.PublicContainer)));
                }
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.UserMove", "OnEmptyCache Exception: {0}", ex.Message);
            }

            UserLogServices.LOG_DEBUG("UserManager.UserMove", "End: Benutzer verschieben {0} in {1}.", aUserGuid, aNewParentGuid);
        }
        #endregion 18. Benutzer verschieben


        #region 23.1 Neue Methoden UserGetEx, UsersGetEx mit Bildern
        /// <summary>
        /// Hole Daten eines Benutzers, der diensteabhängigen Teil enthält keine Guids als Eltern 
        /// bzw. Collections als Kinder. Die Daten sind nur serialisierbar, 
        /// sie eignen sich also, um zwischen den Komponenten transportiert zu werden.
        /// Es wird nur der in der Guid (a_guid) angegebene Benutzer als Ergebnis geliefert.
        /// Besonderheit: Die Daten des Objektes stammen aus einem Zwischenspeicher.
        /// </summary>
        /// <param name="a_guid">Guid des Benutzers</param>
        public ATUserSerial UserGetEnumerate(ATGuid a_guid)
        {
            // Reads from the cached map without taking the write lock, and returns only the
            // default data that CreateInstanceEnumerate copies.
            UserLogServices.LOG_DEBUG("UserManager.UserGetEnumerate", "Begin: Benutzer holen {0}.", a_guid);
            // Benutzer im Verzeichnis holen
            USRUser oUser = Cfg.CollectUser.GetUserFromMapWithException(a_guid, "UserManager.UserGetEnumerate");

            // Nur einige Default-Daten holen, nichts während GET nachziehen, für diesen Zweck ist GetEx geeigneter
            ATUserSerial oResult = ATUserSerial.CreateInstanceEnumerate(oUser);

            UserLogServices.LOG_DEBUG("UserManager.UserGetEnumerate", "End: Benutzer holen {0}, '{1}', {2}. Returniert OK.", a_guid, oResult.ObjectName, oResult.ObjectGuid);
            return oResult;
        }
        #endregion 23.1 Neue Methoden UserGetEx, UsersGetEx mit Bildern

        #region 24.1 Neue Methoden UserSetInterlock, UserClearInterlock
        /// <summary>
        /// Benutzer sperren.
        /// </summary>
        /// <param name="a_guid">Guid des Benutzers</param>
        /// <param name="a_descr">Grund der Sperrung</param>
        /// <exception cref="ATUserException">allgemeiner Fehler im UserManagement-Dienst</exception>
        public void UserSetInterlock(ATGuid a_guid, string a_descr)
        {
            // Locks the user: it sets the interlock flag with the reason, saves with a JWT reload,
            // always removes the refresh token, and releases the license for ordinary users.
            UserLogServices.LOG_DEBUG("UserManager.UserSetInterlock", "Begin: Benutzer sperren {0}, '{1}'", a_guid, a_descr);

            // Changelog: event args for the new changelog entry task
            ATOnUserTemplateChangedEventArgs changelogArgs = null;

            // The draft copy, the interlock flag, UpdateUser and the refresh-token removal all run
            // under the write lock, in that order; the token is removed only after the save
            // succeeded.
            lock (MuxDBWrite)
            {
                // User holen
                USRUser oUser = Cfg.CollectUser.GetUserFromMapWithException(a_guid, "UserManager.UserSetInterlock");

                // Objekt kopieren
                USRUser oUserCopy = Cfg.CheckBeforeModify(oUser);

                // Keine Policies für admin und internal
                ATConfigGroup oConfigGroup = null;
                // Unlike UserMove, call-center users are not excluded here; only admins and
                // internal users skip the configuration lookup, the license release and the
                // changelog.
                if (!oUserCopy.IsAdmin && !oUserCopy.InternalUser)
                {
                    // Hole Konfigurationsobjekt
                    try
                    {
                        // The configuration group is resolved before the user is modified, so a
                        // missing group aborts the lock with nothing saved.
                        oConfigGroup = GetConfigGroupFromCacheNoLock(oUserCopy.ParentObjectGuid, true);
                    }
                    catch (Exception ex)
                    {
                        UserLogServices.LOG_DEBUG("UserManager.UserSetInterlock", "Konfigurationsgrupe {0} nicht gefunden. Exception: {1}",
                            oUserCopy.ParentObjectGuid, ex.Message);
                        throw;
                    }
                }

                // Sperre im Entwurfsobjekt setzen
                oUserCopy.SetInterlock(true, a_descr);

                // Objekt speichern
                Cfg.UpdateUser(oUserCopy, "", true, true);

                // JWT-Token entfernen
                RemoveJwtRefreshToken(a_guid);

                // Lizenz freigeben
                if (!oUserCopy.IsAdmin && !oUserCopy.InternalUser)
                {
                    try
                    {
                        // Releasing the license uses the configuration group fetched above; a
                        // failure is logged as a warning, and the user stays locked.
                        License.OnUserLocked(this, oConfigGroup, oUserCopy);
                    }
                    catch (Exception ex)
                    {
                        UserLogServices.LOG_WARNING("UserManager.UserSetInterlock", "ids_EmptyResource", "Licence error. User: " + oUserCopy.ObjectGuid + ", " + oUserCopy.ObjectName + ". Exception: " + ex.Message);
                    }

                    // The changelog arguments are created only for users who went through the
                    // license block, and the event is raised after the lock is released.
                    changelogArgs = new ATOnUserTemplateChangedEventArgs(oUserCopy.ParentObjectGuid, oUserCopy.ObjectGuid, ATOnUserTemplateChangedEventArgs.EnAction.OnSetInterlock);
                }
            }

            // Changelog
            if (!(changelogArgs is null))
            {
                try
                {
                    // The changelog runs fire-and-forget, as in UserMove; exceptions inside the
                    // task are not caught here.
                    _ = Task.Run(() => ATCSServices.SaveInvoke(OnUserTemplateChanged, this, () => changelogArgs));
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserSetInterlock", "OnUserTemplateChanged.SaveInvoke Exception: {0}", ex.Message);
                }
            }

            UserLogServices.LOG_DEBUG("UserManager.UserSetInterlock", "End: Benutzer sperren {0}.", a_guid);
        }
        #endregion 24.1 Neue Methoden UserSetInterlock, UserClearInterlock
        #endregion // Interface

    }
    #endregion // UMMain

}
