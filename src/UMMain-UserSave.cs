/*
 * Handles unlocking users, building new user and admin records, saving edited users,
 * password-complexity queries and JWT refresh tokens for the user manager. Every change to a
 * stored user happens under the MuxDBWrite lock. Template and masterdata events, cache clearing
 * and delayed notifications run after the lock is released, on background tasks. UserSave first
 * checks the caller's ModifyTimeStamp against the cached copy and refuses stale data. It then
 * applies the caller's values to a fresh directory copy, updates the directory and maps, renames
 * the user if the RDN changed, and refreshes the auth maps. The password-complexity searches walk
 * all normal users in the map and return full records through UserGet.
 */
using System;
using CALBEREL.Atlas.Container;
using System.Threading.Tasks;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.ComponentModel;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.Cryptography;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.HealthManagement;
using System.Diagnostics;
using SearchList = CALBEREL.Atlas.ATSearchListString;
using System.Collections.Generic;
using CALBEREL.Atlas.ATSearch;
using System.Net.Mail;
using System.ComponentModel;
using CALBEREL.Atlas.EfDataModel;


namespace CALBEREL.Atlas.User
{
    /// <summary>
    /// Die UserManagement class wird als Singleton implementiert
    /// </summary>
    public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager, IATBranchRelationshipManager, 
                                 IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager, IATCallCenterUserManager, 
                                 IATNetAuthentication, IATSecUserManager, IATGeneralSettings, IATHealthClient
    {
        #region public UserMethoden

        /// <summary>
        /// Entsperrt den Benutzer 'a_Id'.
        /// </summary>
        /// <param name="a_guid">Id des Benutzers.</param>
        /// <exception cref="ATUserExceptionNotExist"/>
        /// <exception cref="ATUserExceptionDirObjectModified"/>
        /// <exception cref="ATUserExceptionWrite"/>
        public void UserResetInterlock(ATGuid a_guid)
        {
            UserLogServices.LOG_DEBUG("UserManager.UserResetInterlock", "Begin: Benutzersperre aufheben {0}.", a_guid);
            // Stays null for admin and internal users, so no template event is raised for them. It
            // is filled inside the lock and fired only after the lock is released.
            ATOnUserTemplateChangedEventArgs e = null;

            lock (MuxDBWrite)
            {
                // The cached user is looked up first. The object returned by CheckBeforeModify,
                // not tmpUser, is the one that gets reset and written back.
                USRUser tmpUser = Cfg.CollectUser.GetUserFromMapWithException(a_guid, "UserManager.UserResetInterlock");
                //Alle Schreiboperationen werden auf Schreibfähigkeit überprüft.
                USRUser usrUser = Cfg.CheckBeforeModify(tmpUser);
                CALBEREL.Atlas.Container.ATConfigGroup cfg = null;
                // The config group is needed only by the license call below, which runs for the
                // same non-admin, non-internal users. If the group lookup fails, it is logged and
                // rethrown, so the unlock stops before anything is written.
                if (usrUser.IsAdmin == false && usrUser.InternalUser == false)
                {
                    try
                    {
                        cfg = this.GetConfigGroupFromCacheNoLock(usrUser.ParentObjectGuid, true);
                    }
                    catch (Exception ex)
                    {
                        UserLogServices.LOG_DEBUG("UserManager.UserResetInterlock", "Konfigurationsgrupe {0} nicht gefunden. Exception: {1}", usrUser.ParentObjectGuid, ex.Message);
                        throw;
                    }
                }
                //Felder Passwort, Invalide Zeitpunkte werden neu belegt (siehe Konzept).
                usrUser.ResetInterlock();
                Cfg.UpdateUser(usrUser);
                // RemoveJwtRefreshToken swallows its own errors, so dropping the tokens cannot
                // undo or abort the unlock that was just stored.
                RemoveJwtRefreshToken(a_guid);

                if (usrUser.IsAdmin == false && usrUser.InternalUser == false)
                {
                    #region License
                    // A license failure is only logged as a warning; the stored unlock stays in
                    // effect.
                    try
                    {
                        this.License.OnUserUnlocked(this, cfg, usrUser);
                    }
                    catch (Exception ex)
                    {
                        UserLogServices.LOG_WARNING("UserManager.UserResetInterlock", "ids_EmptyResource", "Licence error. User: " + usrUser.ObjectGuid.ToString() + ", " + usrUser.ObjectName + ". Exception: " + ex.Message);
                    }
                    #endregion
                    //  Vorlage geändert Event
                    e = new ATOnUserTemplateChangedEventArgs(usrUser.ParentObjectGuid, usrUser.ObjectGuid, ATOnUserTemplateChangedEventArgs.EnAction.ModifiedUser);
                }
            }

            // The event is raised on a thread-pool task outside the lock so handlers cannot hold
            // up other writers. The catch covers only a failure to schedule the task, not errors
            // inside the handlers.
            if (e != null)
            {
                try
                {
                    Task.Run(() => ATCSServices.SaveInvoke(OnUserTemplateChanged, this, () => e, true));
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserResetInterlock", "OnUserTemplateChanged.SaveInvoke Exception: {0}", ex.Message);
                }
            }

            UserLogServices.LOG_DEBUG("UserManager.UserResetInterlock", "End: Benutzersperre aufheben {0}.", a_guid);
        }

        /// <summary>
        /// Liefert einen neuen Benutzer.
        /// </summary>
        /// <param name="aParentGuid"></param>
        /// <param name="aUserGuid">Falls angegeben, dieser wird für den Benutzer verwendet. Ansonsten wird ein eigener ermittelt.</param>
        /// <returns>Neuer Benutzer.</returns>
        public ATUserSerial UserGetNew(ATGuid aParentGuid, ATGuid aUserGuid)
        {
            UserLogServices.LOG_DEBUG("UserManager.UserGetNew", "Begin: Neuer Benutzer '{0}'", aUserGuid);
            ATGuid tmpObjectGuid = aUserGuid;
            // An empty aUserGuid makes a fresh guid; any other value is used as the new user's id
            // as given.
            if (tmpObjectGuid.IsEmptyGuid)
            {
                tmpObjectGuid = ATGuid.NewGuid();
            }

            USRUser tmpUsrUser = new USRUser(tmpObjectGuid);
            tmpUsrUser.TemporaryObjectName = string.Empty;
            tmpUsrUser.Description = string.Empty;
            // The new user's security mode is taken from the general settings.
            tmpUsrUser.SecurityMode = (ATUserSecurityMode)m_generalSettings.UserSecurityMode;

            ATUserSerial tmpUser = ATUserSerial.CreateInstance(tmpUsrUser);
            tmpUser.ParentObjectGuid = aParentGuid;
            // The account name holds only "@" plus the cached XMPP domain, with an empty local
            // part. XmppAddress is derived from this value with a null user key, and XmppAccount
            // is derived from the record.
            tmpUser.AccountName = "@" + GetXmppDomainFromCache();
            tmpUser.XmppAddress = USRUser.FormatXmppAddress(tmpUser, null);
            tmpUser.XmppAccount = USRUser.FormatXmppAccount(tmpUser);

            UserLogServices.LOG_DEBUG("UserManager.UserGetNew", "End: Neuer Benutzer '{0}'.", aUserGuid);
            return tmpUser;
        }
        /// <summary>
        /// Builds an unsaved admin record with the parameterless USRUser constructor. It sets
        /// IsAdmin, stores aObjectName as TemporaryObjectName and leaves the account and XMPP
        /// fields unset, unlike UserGetNew.
        /// </summary>
        private ATUserSerial UserGetNewAdmin(ATGuid aNewParentGuid, string aObjectName)
        {
            USRUser tmpUsrUser = new USRUser();
            tmpUsrUser.TemporaryObjectName = aObjectName;
            tmpUsrUser.Description = String.Empty;
            tmpUsrUser.IsAdmin = true;
            tmpUsrUser.SecurityMode = (ATUserSecurityMode)m_generalSettings.UserSecurityMode;

            ATUserSerial result = ATUserSerial.CreateInstance(tmpUsrUser);
            result.ParentObjectGuid = aNewParentGuid;
            return result;
        }

        /// <summary>
        /// Compares five contact fields of the stored user with the incoming one. Each difference
        /// ORs its flag into the bitmask and records an (old, new) pair under the same key.
        /// Example: if only Email changed from x to y, the result is the Email flag and a one-entry
        /// map. If nothing differs, the method returns null, which lets UserSave skip the
        /// masterdata event.
        /// </summary>
        internal ATOnUserMasterdataChangedEventArgs CreateOnUserMasterdataChangedEventArgs(USRUser a_usrOld, ATUserSerial a_usrNew)
        {
            // Starts at 0, which the check below compares with EnChanged.None.
            ATOnUserMasterdataChangedEventArgs.EnChanged eTmpChangedParam = 0;
            var dictMap = new Dictionary<ATOnUserMasterdataChangedEventArgs.EnChanged, Tuple<object, object>>();

            if (a_usrOld.TelephoneNumber != a_usrNew.TelephoneNumber)
            { eTmpChangedParam |= ATOnUserMasterdataChangedEventArgs.EnChanged.TelephoneNumber; dictMap.Add(ATOnUserMasterdataChangedEventArgs.EnChanged.TelephoneNumber, new Tuple<object, object>(a_usrOld.TelephoneNumber, a_usrNew.TelephoneNumber)); }

            if (a_usrOld.MobileTelephoneNumber != a_usrNew.MobileTelephoneNumber)
            { eTmpChangedParam |= ATOnUserMasterdataChangedEventArgs.EnChanged.MobileTelephoneNumber; dictMap.Add(ATOnUserMasterdataChangedEventArgs.EnChanged.MobileTelephoneNumber, new Tuple<object, object>(a_usrOld.MobileTelephoneNumber, a_usrNew.MobileTelephoneNumber)); }

            if (a_usrOld.HomeOfficeNumber != a_usrNew.HomeOfficeNumber)
            { eTmpChangedParam |= ATOnUserMasterdataChangedEventArgs.EnChanged.HomeOfficeNumber; dictMap.Add(ATOnUserMasterdataChangedEventArgs.EnChanged.HomeOfficeNumber, new Tuple<object, object>(a_usrOld.HomeOfficeNumber, a_usrNew.HomeOfficeNumber)); }

            if (a_usrOld.HomePhoneNumber != a_usrNew.HomePhoneNumber)
            { eTmpChangedParam |= ATOnUserMasterdataChangedEventArgs.EnChanged.HomePhoneNumber; dictMap.Add(ATOnUserMasterdataChangedEventArgs.EnChanged.HomePhoneNumber, new Tuple<object, object>(a_usrOld.HomePhoneNumber, a_usrNew.HomePhoneNumber)); }

            if (a_usrOld.Email != a_usrNew.Email)
            { eTmpChangedParam |= ATOnUserMasterdataChangedEventArgs.EnChanged.Email; dictMap.Add(ATOnUserMasterdataChangedEventArgs.EnChanged.Email, new Tuple<object, object>(a_usrOld.Email, a_usrNew.Email)); }

            if (eTmpChangedParam == ATOnUserMasterdataChangedEventArgs.EnChanged.None)
            {
                return null;
            }

            return new ATOnUserMasterdataChangedEventArgs(a_usrOld.ParentObjectGuid, a_usrOld.ObjectGuid, eTmpChangedParam, dictMap);
        }

        /// <summary>
        /// Speichert den neuen Benutzer. Ist der Benutzer ein Administrator, so muss er als Temporären Namen eingetragen haben.
        /// </summary>
        /// <param name="aUser">Der abzuspeichernde Benutzer.</param>
        /// <param name="aFlags">Flags.</param>
        /// <returns>Der von der Benutzerverwaltung mit generierte Benutzer.</returns>
        public void UserSave(ATUserSerial aUser, ATUserSaveFlag aFlags)
        {
            bool bEmailChanged = false;
            bool bRDNChanged = false;

            CheckNullArgumentWithException(aUser, "UserManager.UserSave");
            UserLogServices.LOG_DEBUG("UserManager.UserSave", "Begin: Benutzer speichern {0}, '{1}' Flags = {2}", aUser.ObjectGuid, aUser.ObjectName, aFlags);

            // The previous state is read before the lock. It supplies the old language, e-mail and
            // receptionist role, and the old entry for the search-cache update at the end.
            ATUserSerial oldTmpUser = this.UserGet(aUser.ObjectGuid);

            bool isLanuageChanged = false;
            // The language is validated first. isLanuageChanged later decides whether the user's
            // language cache entry is cleared.
            USRUser.CheckUserLanguage(aUser.Language);
            isLanuageChanged = aUser.Language != oldTmpUser.Language;
            // An empty XmppAccount is derived from the user before the account name and XMPP
            // account are checked together.
            if (string.IsNullOrEmpty(aUser.XmppAccount))
            {
                aUser.XmppAccount = USRUser.FormatXmppAccount(aUser);
            }
            USRUser.CheckUserAccountNameAndXmppAccount(aUser.ObjectGuid, aUser.AccountName, aUser.XmppAccount, aUser.IsAdmin, aUser.InternalUser);
            USRUser existingUser = Cfg.CollectUser.GetUserFromMapWithException(aUser.ObjectGuid, "UserManager.UserSave");
            // The address is built with the existing user's UserKey. The address name returned by
            // the check is handed to InitForUpdate inside the lock.
            aUser.XmppAddress = USRUser.FormatXmppAddress(aUser, existingUser.UserKey);
            var sAddressName = USRUser.CheckUserAccountNameAndXmppAddress(aUser.ObjectGuid, aUser.AccountName, aUser.XmppAddress, existingUser.UserKey, aUser.IsAdmin, aUser.InternalUser);

            #region Pruefen, ob die Benutzereckdaten geändert werden sollen.

            bool bForceModifyUserRelationship = false;
            // Applies only when the ForceModifyUserRelationship flag is set. The result is true
            // when the Receptionist bit differs between the old and new role, whether it was added
            // or removed. Example: old role without Receptionist and new role with it gives true;
            // both with it gives false.
            if ((aFlags & ATUserSaveFlag.ForceModifyUserRelationship) == ATUserSaveFlag.ForceModifyUserRelationship)
            {
                bForceModifyUserRelationship = (aUser.RelationshipRole.HasFlag(ATUserRelationshipRoleEnum.Receptionist) &&
                                                !oldTmpUser.RelationshipRole.HasFlag(ATUserRelationshipRoleEnum.Receptionist)) ||
                                               (!aUser.RelationshipRole.HasFlag(ATUserRelationshipRoleEnum.Receptionist) &&
                                                oldTmpUser.RelationshipRole.HasFlag(ATUserRelationshipRoleEnum.Receptionist));
            }

            #endregion

            #region Check E-mail
            // The e-mail counts as changed only when the new value is non-null and string.Compare
            // finds it different from the old one. A null new e-mail never counts, while a null
            // old e-mail with a non-null new one does.
            try
            {
                string curN = oldTmpUser.Email;
                string newN = aUser.Email;
                if (newN != null && string.Compare(curN, newN) != 0)
                {
                    bEmailChanged = true;
                }
            }
            catch
            {
                bEmailChanged = false;
            }
            #endregion

            ATOnUserTemplateChangedEventArgs onUserTemplateChangedEventArgs = null;
            ATOnUserMasterdataChangedEventArgs onUserMasterdataChangedEventArgs = null;

            // Everything from re-reading the cached user to refreshing the auth maps runs under
            // MuxDBWrite, so two saves cannot interleave their directory and map updates.
            lock (MuxDBWrite)
            {
                UserLogServices.LOG_DEBUG("UserManager.UserSave", "Benutzer speichern {0}, '{1}'. Hole USRUser aus der Verwaltung.", aUser.ObjectGuid, aUser.ObjectName);
                // The cached user is read again inside the lock, because the copy read above could
                // have changed in the meantime.
                existingUser = Cfg.CollectUser.GetUserFromMapWithException(aUser.ObjectGuid, "UserManager.UserSave");

                #region check user

                string sCurrentInterlockPassword = "";
                bool bCurrentInterlockBlocked = false;

                bool bInterlockChanged = false;
                bool bCheckPasswordChanged = false;
                CALBEREL.Atlas.Container.ATConfigGroup cfg = null;
                existingUser.GetInterlock(out bCurrentInterlockBlocked, out sCurrentInterlockPassword);
                // A change of lock state is detected against the cached user. Only for normal
                // users is the config group loaded here, because the license calls below need it
                // under the same conditions; a lookup failure is logged and rethrown.
                if (aUser.Interlock != bCurrentInterlockBlocked)
                {
                    bInterlockChanged = true;
                    if (existingUser.IsAdmin == false && existingUser.InternalUser == false)
                    {
                        try
                        {
                            cfg = this.GetConfigGroupFromCacheNoLock(existingUser.ParentObjectGuid, true);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_DEBUG("UserManager.UserSave", "Konfigurationsgrupe {0} nicht gefunden. Exception: {1}", existingUser.ParentObjectGuid, ex.Message);
                            throw;
                        }
                    }
                }

                // Changing the account name fails with access denied unless
                // IsUserAccountChangeAllowed is true.
                if (aUser.AccountName != existingUser.AccountName && this.IsUserAccountChangeAllowed == false)
                {
                    throw new ATUserException(ResX.Ids_ExceptionAccessDenied_InternalObj);
                }

                // A password re-check is requested when the account name or last login date
                // differs, or when the Standard bit of LoginMode is toggled. The XOR keeps the
                // bits that differ and the mask keeps only Standard. Example: old mode with
                // Standard and new mode without it gives a nonzero result.
                if (aUser.AccountName != existingUser.AccountName ||
                    aUser.LastLoginDate != existingUser.LastLoginDate ||
                    ((aUser.LoginMode ^ existingUser.LoginMode) & (int)ATUserAuthenticationMode.Standard) != 0)
                {
                    bCheckPasswordChanged = true;
                }

                #endregion

                #region get user from directory

                UserLogServices.LOG_DEBUG("UserManager.UserSave", "Benutzer speichern {0}, '{1}'. Hole USRUser aus Directory.", aUser.ObjectGuid, aUser.ObjectName);
                // A fresh copy is loaded from the directory. It becomes the object that receives
                // the caller's values and is written back.
                USRUser usrUser = USRUser.CreateInstanceFromDirectory(aUser.ObjectGuid, null);
                var orgDN = usrUser.DN;
                UserLogServices.LOG_DEBUG("UserManager.UserSave", "Benutzer speichern {0}, '{1}'. Timestamps: {2}, {3}, {4}.", aUser.ObjectGuid, aUser.ObjectName, usrUser.ModifyTimeStamp, aUser.ModifyTimeStamp, existingUser.ModifyTimeStamp);

                bool bTmpForceUpdateUserMasterdata = false;
                bool bTmpForceModifyServerAssignment = false;
                bool bTmpChangeSystem = false;
                SearchList tmpChangeSystemList = null;

                // Optimistic concurrency check: the caller's ModifyTimeStamp must equal the cached
                // one, or the save is refused with ATUserExceptionDirObjectModified. If the
                // directory copy also differs from the cache, the map and auth maps are first
                // refreshed from the directory, so a reload shows current data.
                if (existingUser.ModifyTimeStamp != aUser.ModifyTimeStamp)
                {
                    if (existingUser.ModifyTimeStamp != usrUser.ModifyTimeStamp)
                    {
                        UserLogServices.LOG_DEBUG("UserManager.UserSave", "Benutzer speichern {0}, '{1}'. Verwaltung aktualisieren mit dem Benutzer aus Directory {2}, '{3}'.", aUser.ObjectGuid, aUser.ObjectName, usrUser.ObjectGuid, usrUser.ObjectName);
                        this.Cfg.CollectUser.UpdateUserInMap(usrUser, existingUser.AccountName, ATUserIncludeFlag.NormalUser);
                        bTmpForceUpdateUserMasterdata = false;
                        bTmpForceModifyServerAssignment = false;
                        bTmpChangeSystem = false;
                        // Changed privilege bits force a server-assignment update. Differing
                        // system ids pass the cached user's old system id list to FillMapsForUser.
                        if (existingUser.PrivilegeBits != usrUser.PrivilegeBits)
                        { bTmpForceModifyServerAssignment = true; }
                        if (existingUser.IsSystemIdEqual(usrUser) == false)
                        {
                            bTmpChangeSystem = true;
                            tmpChangeSystemList = existingUser.GetListSystemIds(true);
                        }
                        Cfg.CollectAuth.FillMapsForUser(usrUser, bTmpForceUpdateUserMasterdata, bTmpForceModifyServerAssignment, bTmpChangeSystem, tmpChangeSystemList, Cfg.CollectUser, Cfg.CollectGroup);
                    }
                    ATResourceString tmpTxt = ResX.Ids_ExceptionUserModifiedObj(existingUser.TemporaryObjectName);
                    UserLogServices.LOG_DEBUG("UserManager.UserSave", "Exception: Benutzer speichern {0}, '{1}'. Werfe ATUserExceptionDirObjectModified '{2}'.", aUser.ObjectGuid, aUser.ObjectName, tmpTxt.Value);
                    throw new ATUserExceptionDirObjectModified(tmpTxt);
                }

                #endregion

                // The masterdata event args are built from the directory copy before InitForUpdate
                // applies aUser to it, while the old contact values are still present. They are
                // built only for non-admin, non-internal users.
                if(usrUser.IsAdmin == false && usrUser.InternalUser == false)
                    onUserMasterdataChangedEventArgs = CreateOnUserMasterdataChangedEventArgs(usrUser, aUser);

                UserLogServices.LOG_DEBUG("UserManager.UserSave", "Benutzer speichern {0}, '{1}'. Übernehme Daten.", aUser.ObjectGuid, aUser.ObjectName);

                #region Init for Update

                // Any values set in the stale branch never reach this point, because that branch
                // always throws. InitForUpdate sets the server-assignment and system-change
                // outputs, while the masterdata flag stays false.
                bTmpForceUpdateUserMasterdata = false;
                bTmpForceModifyServerAssignment = false;
                bTmpChangeSystem = false;
                tmpChangeSystemList = null;
                usrUser.InitForUpdate(aUser, sAddressName, aFlags, out bTmpForceModifyServerAssignment, out bTmpChangeSystem, out tmpChangeSystemList);

                #endregion

                #region RDN ändern? - Hier wird der Name mögliche Veränderungen in anderen Einstellungswerten geführt.

                // The RDN is rebuilt from the updated user's RDN attribute and value. A changed
                // RDN that fails IsValidRDN is thrown and caught here only to log it with the
                // stack trace, then rethrown before anything is written.
                string tmpRDN = ATDirectoryServices.BuildRDN(USRUser.GetRDNAttribute(usrUser),
                                                             USRUser.GetRDNValue(usrUser),
                                                             true);
                if (tmpRDN != usrUser.RDN && ATDirectoryServices.IsValidRDN(tmpRDN) == false)
                {
                    try
                    {
                        throw new ATDirectoryRenameChangedRDNAttributeException(usrUser.ObjectGuid.ToString(), usrUser.RDN, tmpRDN);
                    }
                    catch (Exception e)
                    {
                        string strMessage = ATDataServices.GetExceptionMessage(e);
                        UserLogServices.LOG_ERROR("UserManager.UserSave", "ids_logDirectoryErrorObject", usrUser.ObjectGuid, strMessage + " Stack: " + Environment.StackTrace);
                        throw;
                    }
                }

                #endregion

                #region Directory und Verwaltung aktualisieren

                UserLogServices.LOG_DEBUG("UserManager.UserSave", "Benutzer speichern {0}, '{1}'. Aktualisiere Directory und Verwaltung.", aUser.ObjectGuid, aUser.ObjectName);
                // The third argument is true only when the lock state changed without a system
                // change. The fourth requests the password check when the account or login data
                // changed, or when the lock state changed.
                Cfg.UpdateUser(usrUser, existingUser.AccountName, bInterlockChanged == true && bTmpChangeSystem == false, bCheckPasswordChanged || bInterlockChanged);
                // Wenn das Objekt gesperrt wird, dann auch Session Token loeschen.
                if(bInterlockChanged == true)
                {
                    // Refresh tokens are dropped only when the change leaves the user locked;
                    // unlocking keeps them.
                    if (usrUser.GetInterlock())
                    {
                        RemoveJwtRefreshToken(usrUser.ObjectGuid);
                    }
                }
                // The stored address is copied back into aUser, which is later handed to
                // UpdateUserInSearchCache.
                aUser.XmppAddress = usrUser.XmppAddress;
                TryRemoveUserLogInfo(usrUser.ObjectGuid);
                // A failure while clearing the language cache is swallowed, so it cannot abort a
                // save that is already written.
                try
                {
					if (isLanuageChanged)
                    {
						ATUserLanguageManager.Instance.ClearUserLanguageCacheSingle(usrUser.ObjectGuid);
                    }
				}
				catch { }
                #region License
                // The license lock or unlock call runs only for normal users whose lock state
                // changed, the same case in which cfg was loaded. License errors are only logged.
                // The template event action is BlockUser when the user is now locked, otherwise
                // ModifiedUser.
                if (usrUser.IsAdmin == false && usrUser.InternalUser == false && bInterlockChanged)
                {
                    try
                    {
                        if (usrUser.GetInterlock())
                        {
                            this.License.OnUserLocked(this, cfg, usrUser);
                        }
                        else
                        {
                            this.License.OnUserUnlocked(this, cfg, usrUser);
                        }
                    }
                    catch (Exception ex)
                    {
                        UserLogServices.LOG_WARNING("UserManager.UserSave", "ids_EmptyResource", "Licence error. User: " + usrUser.ObjectGuid.ToString() + ", " + usrUser.ObjectName + "(Locked=" + usrUser.GetInterlock().ToString() + ") . Exception: " + ex.Message);
                    }

                    onUserTemplateChangedEventArgs = new ATOnUserTemplateChangedEventArgs(usrUser.ParentObjectGuid, usrUser.ObjectGuid, (usrUser.GetInterlock() ? ATOnUserTemplateChangedEventArgs.EnAction.BlockUser : ATOnUserTemplateChangedEventArgs.EnAction.ModifiedUser));
                }
                #endregion
                //Rename wurde verändert.
                if (tmpRDN != usrUser.RDN)
                {
                    // The rename uses the RDN computed before UpdateUser and runs only if it still
                    // differs from the user's RDN.
                    Cfg.UserRename(usrUser, tmpRDN);
                    bRDNChanged = true;
                }

                // The auth maps are refreshed last, with the flags produced by InitForUpdate.
                Cfg.CollectAuth.FillMapsForUser(usrUser, bTmpForceUpdateUserMasterdata, bTmpForceModifyServerAssignment, bTmpChangeSystem, tmpChangeSystemList, Cfg.CollectUser, Cfg.CollectGroup);
                #endregion
            }

            // From here on the code runs outside the lock. The search cache receives both the old
            // record and the saved one.
            UpdateUserInSearchCache(oldTmpUser, aUser);

            // A user change is signalled only if the e-mail changed and proxy-address sync is
            // enabled in the general settings.
            if (bEmailChanged && m_generalSettings.SyncADProxyAddresses)
            {
                SignalUserEvent(UserChangeType.ModifyUser, aUser.ObjectGuid);
            }
            // The workstation cache for this user is cleared on every save that gets this far.
            ATWorkstationManager.Instance.ClearCache(aUser.ObjectGuid);
            //  Vorlage geändert Event
            if (onUserTemplateChangedEventArgs != null)
            {
                try
                {
                    Task.Run(() => ATCSServices.SaveInvoke(OnUserTemplateChanged, this, () => onUserTemplateChangedEventArgs, true));
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserSave", "OnUserTemplateChanged.SaveInvoke Exception: {0}", ex.Message);
                }
            }

            #region clientconfig
            try
            {
                // The client-config notification fires about 1 s later through a Task.Delay
                // continuation that is not awaited. The catch sees only errors from getting the
                // manager or scheduling, not from the continuation.
                IATCCSrvManager ccManager = GetClientConfigSrvManager();
                if (ccManager != null)
                {
                    Task.Delay(1000)
                        .ContinueWith(delegate (Task f)
                        {
                            ccManager.FireOnSectionChangedUser(aUser.ObjectGuid, CCServerSectionType.All);
                        });
                }
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.UserSave", "FireOnSectionChangedUser Exception: {0}", ex.Message);
            }
            #endregion

            #region write-back to AD
            try
            {
                // Master data write-back is requested only when SyncUserMasterData is set and the
                // user is neither admin nor internal. It runs about 200 ms later and is not
                // awaited, and the empty catch keeps scheduling errors from failing the save.
                if ((aFlags & ATUserSaveFlag.SyncUserMasterData) == ATUserSaveFlag.SyncUserMasterData &&
                    aUser.IsAdmin == false && aUser.InternalUser == false)
                {
                    IATCLSrvManager clManager = GetContactListSrvManager();
                    Task.Delay(200)
                        .ContinueWith(delegate (Task f)
                        {
                            clManager.OnMasterDataChanged(aUser.ObjectGuid);
                        });
                }
            }
            catch { }



            // The args are non-null only for normal users with at least one changed contact field.
            if (onUserMasterdataChangedEventArgs != null)
            {
                #region  Ereignis
                try
                {
                    Task.Run(() => ATCSServices.SaveInvoke(OnUserMasterdataChanged, this, () => onUserMasterdataChangedEventArgs, true));
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserSave", "OnUserMasterdataChanged.SaveInvoke Exception: {0}", ex.Message);
                }
                #endregion
            }
            #endregion

            // Set only when the Receptionist bit was toggled under ForceModifyUserRelationship.
            // The role manager is then told on a background task to empty its user cache for this
            // user.
            if (bForceModifyUserRelationship)
            {
                #region Vorgesetzteneigenschaft verändert
                try
                {
                    IATRoleManager roleManager = GetRoleManager();
                    if (roleManager != null)
                    {
                        Task.Factory.StartNew(() => roleManager.FireOnEmptyUserCache(new ATOnEmptyUserCacheParams(ATOnEmptyUserCacheParams.UserRelationshipChanges.IsReceptionistChanged, aUser.ObjectGuid, aUser.PublicContainer, ATGuid.Empty, String.Empty)));
                    }
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserSave", "OnEmptyCache for VIP-Flag Exception: {0}", ex.Message);
                }
                #endregion
            }

            UserLogServices.LOG_DEBUG("UserManager.UserSave", "End: Benutzer speichern {0}, '{1}'. Return OK.", aUser.ObjectGuid, aUser.ObjectName);
        }

        public bool IsUserContactChanged(ATGuid a_guid, bool a_bIncludingPhoto, ref EfUserContact a_efUserContact)
        {
            // Passes a_efUserContact to Cfg by reference.
            return Cfg.IsUserContactChanged(a_guid, a_bIncludingPhoto, ref a_efUserContact);
        }

        /// <summary>
        /// Returns a string of a_size copies of 'a'. A size of 0 gives an empty string, and a
        /// negative size throws ArgumentOutOfRangeException from the string constructor.
        /// </summary>
        public string TestGetString(int a_size)
        {
            USRGroup cfg = new USRGroup(ATGuid.NewGuid());
            return new string('a', a_size);
        }

		public ATUserPasswordComplexity GetPasswordComplexity(ATGuid a_guid)
		{
            if (Cfg.CollectUser.GetNormalUserFromMap(a_guid) is USRUser user)
                return user.PasswordComplexity;
			
            return ATUserPasswordComplexity.NoSecurity;
		}

        public bool GetPasswordComplexityCryptedPassword(ATGuid a_guid, string a_cryptedPassword, out ATUserPasswordComplexity a_complexity)
        {
            var user = this.Cfg.CollectUser.GetNormalUserFromMap(a_guid);
            a_complexity = ATUserPasswordComplexity.NoSecurity;
            string tmpPass;
            if (user != null && ATCryptographyServices.DecryptNewPassword(a_cryptedPassword, user.Password, out tmpPass))
            {
                a_complexity = ATUserPasswordComplexityHelper.GetPasswordComplexity(tmpPass);
                return true;
            }
            return false;
        }

		public ATUserPasswordComplexity GetRequiredPasswordComplexity(ATGuid a_guid)
		{
            return ATUserPasswordComplexityManager.GetRequiredComplexityForUser(a_guid);
		}

        /// <summary>
        /// Walks every normal-user guid in the map and skips guids that no longer resolve to a
        /// user. Matches are reloaded through UserGet with NormalUser. a_WirdEingehalten is passed
        /// to the Search overload as is.
        /// </summary>
        public List<ATUserSerial> SearchWithPasswordComplexity2(ATGuid a_templateGuid, bool a_WirdEingehalten)
		{
			List<ATUserSerial> tmpList = new List<ATUserSerial>();
			var users = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
			foreach (var userguid in users)
			{
				USRUser user = Cfg.CollectUser.GetNormalUserFromMap(userguid);
				if (user != null)
				{
				    if (ATUserPasswordComplexityManager.Search(user, a_templateGuid, a_WirdEingehalten))
				    {
				        tmpList.Add(UserGet(userguid, ATUserIncludeFlag.NormalUser));
				    }
				}
			}

			return tmpList;
		}

        /// <summary>
        /// Same walk as above, using the Search overload without the extra flag.
        /// </summary>
        public List<ATUserSerial> SearchWithPasswordComplexity(ATGuid a_templateGuid)
        {
            List<ATUserSerial> tmpList = new List<ATUserSerial>();
            var users = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
            foreach (var userguid in users)
            {
                USRUser user = Cfg.CollectUser.GetNormalUserFromMap(userguid);
                if (user != null)
                {
                    if (ATUserPasswordComplexityManager.Search(user, a_templateGuid))
                    {
                        tmpList.Add(UserGet(userguid, ATUserIncludeFlag.NormalUser));
                    }
                }
            }

            return tmpList;
        }

		/// <summary>
		/// Same walk, filtered with SearchKeineZugewiesen. a_komplexitaet may be null and is passed
		/// on as is.
		/// </summary>
		public List<ATUserSerial> SearchWithPasswordComplexityKeineZugewiesen(ATUserPasswordComplexity? a_komplexitaet)
        {
            List<ATUserSerial> tmpList = new List<ATUserSerial>();
            var users = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
            foreach (var userguid in users)
            {
                USRUser user = Cfg.CollectUser.GetNormalUserFromMap(userguid);
                if (user != null)
                {
                    if (ATUserPasswordComplexityManager.SearchKeineZugewiesen(user, a_komplexitaet))
                    {
                        tmpList.Add(UserGet(userguid, ATUserIncludeFlag.NormalUser));
                    }
                }
            }

            return tmpList;
        }


		/// <summary>
		/// Same walk, keeping only users whose stored PasswordComplexity equals a_komplexitaet
		/// exactly. No ordering of levels applies here.
		/// </summary>
		public List<ATUserSerial> SearchWithPasswordComplexityAll(ATUserPasswordComplexity a_komplexitaet)
		{
			List<ATUserSerial> tmpList = new List<ATUserSerial>();
			var users = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
			foreach (var userguid in users)
			{
				USRUser user = Cfg.CollectUser.GetNormalUserFromMap(userguid);
				if (user != null)
				{
				    if (a_komplexitaet == user.PasswordComplexity)
				    {
				        tmpList.Add(UserGet(userguid, ATUserIncludeFlag.NormalUser));
				    }
				}
			}

			return tmpList;
		}

		/// <summary>
		/// This method and the three template methods below only delegate to
		/// ATUserPasswordComplexityManager.
		/// </summary>
		public System.Collections.Hashtable GetAllPasswordComplexityTemplates()
		{
			return ATUserPasswordComplexityManager.GetAllPasswordComplexityTemplates();
		}

		public ATGuid CreatePasswordComplexityTemplate(ATUserPasswordComplexityTemplate a_template)
		{
			return ATUserPasswordComplexityManager.CreateTemplate(a_template);
		}

		public ATUserPasswordComplexityTemplate GetPasswordComplexityTemplate(ATGuid a_objectId)
		{
			return ATUserPasswordComplexityManager.GetTemplate(a_objectId);
		}

        public bool SavePasswordComplexityTemplate(ATGuid a_objectId, ATUserPasswordComplexityTemplate a_template)
        {
            return ATUserPasswordComplexityManager.SaveTemplate(a_objectId, a_template);
        }

        public bool IsComplexityEnough(ATGuid a_userGuid)
        {
            // Takes the user's stored complexity and lets the manager compare it with the
            // requirement for this user guid.
            USRUser user = Cfg.CollectUser.GetUserFromMapWithException(a_userGuid, "UserManager.IsPasswordComplexityEnough");
            return ATUserPasswordComplexityManager.IsComplexityEnough(user.PasswordComplexity, a_userGuid);
        }

		public bool IsComplexityEnough(string a_Password, ATUserPasswordComplexity a_RequiredComplexity, ref string a_ErrorMessage)
		{
			if (ATUserPasswordComplexity.NoSecurity != a_RequiredComplexity)
			{
				var comp = ATUserPasswordComplexityHelper.GetPasswordComplexity(a_Password);
				if (a_RequiredComplexity > comp)
				{
					switch (a_RequiredComplexity)
					{
						case ATUserPasswordComplexity.HighSecure:
							a_ErrorMessage = new ATUserExceptionPasswordComplexity(ATUserPasswordComplexity.HighSecure).Message;
							break;
						case ATUserPasswordComplexity.MidSecure:
							a_ErrorMessage = new ATUserExceptionPasswordComplexity(ATUserPasswordComplexity.MidSecure).Message;
							break;
						case ATUserPasswordComplexity.LowSecure:
							a_ErrorMessage = new ATUserExceptionPasswordComplexity(ATUserPasswordComplexity.LowSecure).Message;
							break;
						// For a required level not listed in the switch, false is returned and
						// a_ErrorMessage keeps the value passed in.
						default:
							break;
					}
					return false;
				}
				a_ErrorMessage = String.Empty;
				return true;
			}
			a_ErrorMessage = String.Empty;
			return true;
		}

		public void AddOrUpdateJwtRefreshToken(ATGuid a_userGuid, Guid a_sessionGuid, string a_token, TimeSpan a_lifetime)
        {
            // The user is looked up with all include flags before the token is stored per user and
            // session with the given lifetime.
            var user = Cfg.CollectUser.GetUserFromMapWithException(a_userGuid, "UserManager.AddOrUpdateJwtRefreshToken", ATUserIncludeFlag.All);
            this.m_stringTokenCollection.AddOrUpdateToken(a_userGuid, a_sessionGuid, a_token, a_lifetime);
        }

        public bool GetJwtRefreshToken(ATGuid a_userGuid, Guid a_sessionGuid, out string a_token, out string a_reason)
        {
            // Delegates to the token collection, keyed by user guid and session guid.
            return m_stringTokenCollection.GetToken(a_userGuid, a_sessionGuid, out a_token, out a_reason);
        }

        internal void RemoveJwtRefreshToken(ATGuid a_userGuid)
        {
            // Removes the user's refresh tokens. Any exception is swallowed, so UserSave and
            // UserResetInterlock continue after a failed removal.
            try
            {
                m_stringTokenCollection.RemoveToken(a_userGuid);
            }
            catch
            {

            }
        }
        #endregion
    }
}
