/*
 * Manages the lifecycle of web meeting users held in the user map: creating them in the fixed web
 * meeting branch, editing them, changing their language, reading back their conference and
 * organizer, and deleting them either at once or after a delay. Writes to the user map run under
 * UMMain.MuxDBWrite, and each path logs on entry, exit and failure. Deletion has two stages: users
 * are removed from the map with the soft-delete flag set or given a DtToDelete thirty minutes
 * ahead, and a sweep driven by EventQueue later removes marked or expired active users and then
 * expired soft-deleted entries. Creating or marking a user enqueues an event, and each sweep
 * enqueues again while any web users or soft-deleted entries remain, so sweeps keep recurring
 * until both sets are empty. CreateBranch creates the branch once and restricts the password,
 * client, telephony and contact list settings of its default config group.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CALBEREL.Atlas;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Events;
using CALBEREL.Atlas.Session.Data;
using CALBEREL.Atlas.Settings;
using CALBEREL.Atlas.Setup.Res;
using CALBEREL.Atlas.Storage.ClientConfig;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Telephony.Data;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.User.Settings;
using CALBEREL.Atlas.User.Texts;
using CALBEREL.Atlas.User.UserCache;
using CALBEREL.Atlas.UserManagement.IMS;

namespace CALBEREL.Atlas.User
{
    /// <summary>
    /// Holds no user data itself; each method works on the maps reached through the UMMain it is
    /// given, and the sweep handler uses UMMain.Instance instead.
    /// </summary>
    class WebUserManager
    {
        /// <summary>
        /// UserCreate rejects a new user once GetWebUserCount reaches this value, so with 9,999 web
        /// users one more can be created and the next request after that is refused.
        /// </summary>
        const int ConstMaxWebUserCount = 10000;
        /// <summary>
        /// Added to the current UTC time in SetUserToDelete and UserDeleteByConference; new
        /// TimeSpan(0, 0, 30, 0) is 0 days, 0 hours and 30 minutes, so a user marked at 10:00
        /// becomes due at 10:30.
        /// </summary>
        const int ConstUserAliveSessionClosed = 30;  // minutes
        const int ConstQueueCollectionTime = 900000; // start delete 15 minutes after the queque is call. We need to wait until every session is closed.

        /// <summary>
        /// Wires the queue so that each dequeue runs EventQueue_OnDequeueEvents; failures here are
        /// only logged, so construction itself never throws.
        /// </summary>
        internal WebUserManager()
        {
            try
            {
                EventQueue = new ATEventQueue<bool>();
                // The collection time is set before the handler is subscribed and before any
                // Enqueue call can happen.
                EventQueue.EventCollectionTime = ConstQueueCollectionTime;
                EventQueue.OnDequeueEvents += new ATEventQueue<bool>.DequeueEventsDelegate(EventQueue_OnDequeueEvents);
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager", "Exception: {0}", ex.Message);
            }
        }

        #region ATEventQueue
        /// <summary>
        /// Shared by UserCreate, SetUserToDelete, UserDeleteByConference and both sweep methods;
        /// every Enqueue passes true with forceFire set, and the handler does not read the queued
        /// values, so each firing simply runs one full sweep.
        /// </summary>
        private ATEventQueue<bool> EventQueue { get; set; }
        
        /// <summary>
        /// Runs one sweep: active web users first, then soft-deleted entries, both with the same
        /// expiry window in hours.
        /// </summary>
        private void EventQueue_OnDequeueEvents(List<bool> eventDatas)
        {
            try
            {
                int userExpiredHours = ATConfigFile.WebMeetingUserExpiredHours;
                // A configured value of zero or below falls back to 12 hours; with zero the cutoff
                // would be the current time and every existing user would count as expired.
                if(userExpiredHours <= 0)
                {
                    userExpiredHours = 12;
                }

                // UMMain.Instance is used because the queue callback has no caller-supplied UMMain
                // to work with.
                RemoveExpiredUsers(UMMain.Instance, userExpiredHours);
                RemoveExpiredSoftDeletedUsers(UMMain.Instance, userExpiredHours);
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.EventQueue_OnDequeueEvents", "Exception: {0}", ex.Message);
            }
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Creates a new web user.
        /// </summary>
        /// <param name="a_main"></param>
        /// <param name="a_branchGuid"></param>
        /// <param name="a_user"></param>
        /// <param name="a_photo"></param>
        /// <returns></returns>
        internal ATUserSerial UserCreate(UMMain a_main, ATGuid a_branchGuid, ATUserSerial a_user, byte[] a_photo, ATGuid a_conferenceGuid, ATGuid a_organisatorGuid)
        {
            // Read once before the lock for the limit check and again after it only for the
            // closing log message.
            int webUsersCount;

            // The null check sits outside the try, so a null user throws ArgumentNullException
            // without being logged.
            if (a_user == null)
            {
                throw new ArgumentNullException("a_user");
            }
            try
            {
                // limitation because of ldap attribute 'name'
                webUsersCount = a_main.Cfg.CollectUser.GetWebUserCount();
                // The count is compared before any property of the new user is touched, so a full
                // system rejects the request before the caller's object is changed.
                if (webUsersCount >= ConstMaxWebUserCount)
                {
                    throw new ATUserException(ResX.Ids_Empty("Maximum number of web users reached."));
                }

                ////////////////////////////////////////
                // set missing property values
                a_user.ObjectName = ATUserCltServices.BuildUserName(a_user.FirstName, a_user.LastName);
                // These assignments change the caller's a_user before any check below runs, so a
                // caller whose request is rejected still sees the rebuilt ObjectName, cleared
                // admin flags and standard login mode on its object.
                a_user.InternalUser = false;
                a_user.IsAdmin = false;
                a_user.IsWebUser = true;
                // web users can only use password authentication
                a_user.LoginMode = (int)ATUserAuthenticationMode.Standard;

                ////////////////////////////////////////
                // check arguments
                UserLogServices.LOG_DEBUG("WebUserManager.UserCreate", "Begin: {0}, '{1}' in branch {2}.", a_user.ObjectGuid, a_user.ObjectName, a_branchGuid);
                
                // Web users may only be created in the fixed web meeting branch that CreateBranch
                // sets up; any other branch guid is rejected.
                if (a_branchGuid != ATServices.WebMeetingBranchGuid)
                {
                    throw new ATUserException(ResX.Ids_Empty("Invalid branch guid."));
                }
                if (a_user.ObjectGuid.IsEmptyGuid)
                {
                    throw new ATUserException(ResX.Ids_Empty("Empty user guid."));
                }
                // A null or empty language skips the check; otherwise the lookup uses the
                // lowercased value, so 'DE' is accepted when the supported languages contain 'de'.
                if (!string.IsNullOrEmpty(a_user.Language) &&
                    !ATUserLanguageManager.Instance.GetSupportedLanguages().ContainsKey(a_user.Language.ToLower()))
                {
                    throw new ATUserException(ResX.Ids_NotSupportedLanguageObj(a_user.Language));
                }

                ////////////////////////////////////////
                // set format for account name and xmpp account before directory classes converts all values to lowercase
                if (!a_user.AccountName.Contains("@"))
                {
                    // Only a bare account name is formatted; a value already containing '@' is
                    // kept as given and only passes through the checks below.
                    a_user.AccountName = USRUser.FormatFullAccount(a_user.ObjectGuid, a_user.AccountName, 
                        false, false, null, true);
                }
                // The XMPP account and address are derived after AccountName is final, and the
                // result of the address check becomes the xmppAccount handed to InitForCreate.
                a_user.XmppAccount = USRUser.FormatXmppAccount(a_user);
                USRUser.CheckUserAccountNameAndXmppAccount(a_user.ObjectGuid, a_user.AccountName, a_user.XmppAccount, 
                    false, false);
                string userKey = null;
                // userKey stays null here, so the address is formatted and checked without a user
                // key.
                a_user.XmppAddress = USRUser.FormatXmppAddress(a_user, userKey);
                string xmppAccount = USRUser.CheckUserAccountNameAndXmppAddress(a_user.ObjectGuid, a_user.AccountName, 
                    a_user.XmppAddress, userKey, false, false);

                // From here the server-side USRUser is built from the serial; the flags below are
                // set on it after InitForCreate, so they hold whatever InitForCreate copied over.
                USRUser userNew = new USRUser(a_user.ObjectGuid);

                userNew.InitForCreate(a_user, xmppAccount);
        
                ////////////////////////////////////////
                // set missing property values
                userNew.UserType = CALBEREL.Atlas.Security.ATSecurityAccessToken.UserTypeEnum.WebUser;
                userNew.IsWebUser = true;
                userNew.IsAdmin = false;
                userNew.InternalUser = false;
                userNew.AllowDelete = true;

                ////////////////////////////////////////
                userNew.OwnSettings = ATGuid.NewGuid();

                // The value from GetRDNValue serves both as the object name and as the RDN value,
                // so the two stay identical.
                string cn_value = USRUser.GetRDNValue(userNew);
                userNew.SetObjectName(cn_value);

                string rdn = ATDirectoryServices.BuildRDN(
                    USRUser.GetRDNAttribute(userNew),
                    cn_value, 
                    true);
                userNew.SetRdn(rdn);

                userNew.SetObjectClass(new string[] {"top",
														"calberelAtlasDirectoryClassSecured",
                                                        "user",
                                                        "organisationalPerson",
                                                        "person"});
                
                // UserGetConference and UserGetConferenceOrganizer read these fields back, and
                // UserDeleteByConference matches users on ConferenceGuid.
                userNew.ConferenceGuid = a_conferenceGuid;
                userNew.OrganisatorGuid = a_organisatorGuid;
                userNew.UserDefined1 = string.Empty;
                // UserDefined1 stays empty when there is no organizer or GetOrganisatorDisplayName
                // finds none or fails.
                if (!a_organisatorGuid.IsEmptyGuid)
                {
                    // store the display name of the organizer, because he will be removed in casefrom user map
                    // when conference information will be changed or when the conference will be deleted
                    userNew.UserDefined1 = GetOrganisatorDisplayName(a_main, a_organisatorGuid);
                }

                // Queried before the lock; its default config group decides the parent, the DN and
                // the password rules of the new user.
                ATBranch branch = a_main.BranchQuery(a_branchGuid, false, true, false);
                // The account-name check, the map insert, own settings and auth maps below run
                // under MuxDBWrite, which UserSave, SetLanguage and DeleteUserByGuid also take, so
                // none of them can add or change a user between the uniqueness check and
                // AddWebUserToMap.
                ATUserSerial userSerial = null;

                ////////////////////////////////////////
                lock (UMMain.MuxDBWrite)
                {
                    // check unique account name
                    a_main.Cfg.IsAccountNameInUseWithException(
                        userNew.AccountName,
                        ATGuid.EmptyGuid(),
                        ATUserIncludeFlag.All);

                    // get config group
                    ATConfigGroup configGroup = a_main.GetConfigGroupFromCacheNoLock(branch.GuidConfigGroupDefault, false);

                    // check password complexity
                    ATGuid configGroupGuid = configGroup.ObjectGuid;
                    ATUserPasswordComplexityManager.CheckWithException(a_user.Password, configGroupGuid);

                    userNew.SetParentObjectGuid(configGroupGuid);

                    // The config group becomes the parent, and its DN is appended after the RDN
                    // with a comma and space, so 'cn=a' and 'ou=b' give 'cn=a, ou=b'.
                    string dnValue = rdn + ", " + configGroup.DN;
                    userNew.SetDn(dnValue);

                    DateTime dtNow = DateTime.UtcNow;
                    // All timestamps are taken in UTC, matching the UTC cutoffs and deadlines the
                    // sweep methods compare against.
                    userNew.SetTimeStamps(dtNow);

                    // set license guid
                    userNew.LicenseTimestamp = a_main.GetLicenseTimestamp();

                    // insert user into map
                    a_main.Cfg.CollectUser.AddWebUserToMap(userNew);

                    // create and fill own settings
                    USROwnSettings ownSettings = new USROwnSettings(userNew.OwnSettings);
                    // The photo goes into the own-settings object, not onto the user, and the
                    // settings point back at the user through their parent guid.
                    ownSettings.Photo = ATPhotoHelper.DeepCopy(a_photo);
                    ownSettings.SetParentObjectGuid(userNew.ObjectGuid);

                    // update user own settings
                    a_main.Cfg.CollectUser.UpdateUserOwnSettingsInCache(ownSettings);

                    ////////////////////////////////////////
                    a_main.Cfg.CollectAuth.FillMapsForUser(userNew, false, false, true, null, null, null );

                    // create return value
                    userSerial = ATUserSerial.CreateInstance(userNew);

                }  // lock

                webUsersCount = a_main.Cfg.CollectUser.GetWebUserCount();
                UserLogServices.LOG_DEBUG("WebUserManager.UserCreate", "End: {0}, '{1}' in branch {2}, {3} web users on system", a_user.ObjectGuid, a_user.ObjectName, a_branchGuid, webUsersCount);
                // Starts or continues the cleanup cycle; once any web user exists each sweep
                // re-enqueues itself, so this user is removed when its expiry window passes even
                // if it is never deleted explicitly.
                EventQueue.Enqueue(true, forceFire: true);

                ////////////////////////////////////////
                return userSerial;
            }
            catch (Exception ex)
            {
                // Every failure, including the validation errors above, is logged with its message
                // and rethrown unchanged.
                UserLogServices.LOG_DEBUG("WebUserManager.UserCreate", "Exception: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Save web user.
        /// </summary>
        /// <param name="a_main"></param>
        /// <param name="a_user"></param>
        /// <param name="a_photo"></param>
        /// <param name="a_previousEmailAddress"></param>
        /// <returns></returns>
        internal ATUserSerial UserSave(UMMain a_main, ATUserSerial a_user, byte[] a_photo, out string a_previousEmailAddress)
        {
            // Assigned inside the try below and captured by the delayed continuation.
            IATCCSrvManager ccManager;

            // As in UserCreate, a null user throws before the try and is not logged.
            if (a_user == null)
            {
                throw new ArgumentNullException("a_user");
            }
            try
            {
                UserLogServices.LOG_DEBUG("WebUserManager.UserSave", "Begin: {0}, '{1}'", a_user.ObjectGuid, a_user.ObjectName);
                // Unlike UserCreate, no branch, account or password checks run; the user must
                // already exist as a web user, or GetUserFromMapWithException throws inside the
                // lock.
                if (a_user.ObjectGuid.IsEmptyGuid)
                {
                    throw new ATUserException(ResX.Ids_Empty("Empty user guid."));
                }
                if (!string.IsNullOrEmpty(a_user.Language) &&
                    !ATUserLanguageManager.Instance.GetSupportedLanguages().ContainsKey(a_user.Language.ToLower()))
                {
                    throw new ATUserException(ResX.Ids_NotSupportedLanguageObj(a_user.Language));
                }

                ATUserSerial userSerial = null;

                ////////////////////////////////////////
                lock (UMMain.MuxDBWrite)
                {
                    // get existing user
                    USRUser userCurrent = a_main.Cfg.CollectUser.GetUserFromMapWithException(a_user.ObjectGuid, "WebUserManager.UserSave", ATUserIncludeFlag.WebUser);
                    // A user with an empty own-settings guid gets a fresh one, so a USROwnSettings
                    // created below never has an empty guid.
                    if (userCurrent.OwnSettings.IsEmptyGuid)
                    {
                        userCurrent.OwnSettings = ATGuid.NewGuid();
                    }

                    // The e-mail address from before the change is handed back to the caller;
                    // every path that does not reach this line throws instead.
                    a_previousEmailAddress = userCurrent.Email;

                    //
                    userCurrent.FirstName = a_user.FirstName;
                    userCurrent.LastName = a_user.LastName;
                    userCurrent.Email = a_user.Email;
                    // Only first name, last name, e-mail and language come from a_user; every
                    // other stored field, including ObjectName and AccountName, stays as it was.
                    userCurrent.IsWebUser = true;

                    bool languageChanged = false;
                    // String inequality is ordinal and case-sensitive, so changing 'de' to 'DE'
                    // counts as a change and clears the language cache.
                    if(userCurrent.Language != a_user.Language)
                    {
                        userCurrent.Language = a_user.Language;
                        languageChanged = true;
                    }

                    DateTime dtNow = DateTime.UtcNow;
                    // The timestamps are refreshed under the same lock as the map update that
                    // follows.
                    userCurrent.SetTimeStamps(dtNow);

                    ////////////////////////////////////////
                    a_main.Cfg.CollectUser.UpdateUserInMap(userCurrent, string.Empty, ATUserIncludeFlag.WebUser);

                    // update user own settings
                    USROwnSettings ownSettings = a_main.Cfg.CollectUser.GetUserOwnSettingsFromCache(userCurrent.ObjectGuid);
                    if (ownSettings == null)
                    {
                        ownSettings = new USROwnSettings(userCurrent.OwnSettings);
                    }
                    ownSettings.SetParentObjectGuid(userCurrent.ObjectGuid);
                    ownSettings.Photo = ATPhotoHelper.DeepCopy(a_photo);
                    // The photo is replaced on every save with what a_photo holds, so callers must
                    // pass the current photo to keep it; cached settings are reused, otherwise a
                    // new object is made under the user's own-settings guid.
                    a_main.Cfg.CollectUser.UpdateUserOwnSettingsInCache(ownSettings);

                    // if language changed
                    ////////////////////////////////////////
                    if (languageChanged)
                    {
                        try
                        {
                            // A failure to clear the cached language is ignored so the save still
                            // completes and returns its result.
                            ATUserLanguageManager.Instance.ClearUserLanguageCacheSingle(a_user.ObjectGuid);
                        }
                        catch
                        {
                            // ignore
                        }
                    }

                    ////////////////////////////////////////
                    a_main.Cfg.CollectAuth.FillMapsForUser(userCurrent, false, false, true, null, null, null);

                    // create return value
                    userSerial = ATUserSerial.CreateInstance(userCurrent);

                }  // lock

                ////////////////////////////////////////
                try
                {
                    // Runs after the lock is released; the notification is scheduled one second
                    // later and UserSave returns without waiting for it.
                    ccManager = a_main.GetClientConfigSrvManager();
                    if (ccManager != null)
                    {
                        // The catch below covers only getting the manager and scheduling the task;
                        // anything thrown later inside the continuation stays in that task and
                        // never reaches this method.
                        Task.Delay(1000).ContinueWith(
                        (f) =>
                        {
                            // update other client config
                            ccManager.FireOnSectionChangedUser(a_user.ObjectGuid, CCServerSectionType.Settings);
                        });
                    }
                }
                catch(Exception ex)
                {
                    UserLogServices.LOG_DEBUG("WebUserManager.UserSave", "FireOnSectionChangedUser Exception: {0}", ex.Message);
                }

                UserLogServices.LOG_DEBUG("WebUserManager.UserSave", "End: {0}, '{1}'", a_user.ObjectGuid, a_user.ObjectName);
                return userSerial;
            }
            catch (Exception ex)
            {
                // Validation and lookup failures are logged with their message and rethrown to the
                // caller.
                UserLogServices.LOG_DEBUG("WebUserManager.UserSave", "Exception: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Set language.
        /// </summary>
        /// <param name="a_main"></param>
        /// <param name="a_guid"></param>
        /// <param name="a_language"></param>
        internal void SetLanguage(UMMain a_main, ATGuid a_guid, string a_language)
        {
            try
            {
                UserLogServices.LOG_DEBUG("WebUserManager.SetLanguage", $"Begin: {a_guid}, {a_language}");
                // Unlike UserSave, the language is mandatory: a null a_language throws at ToLower
                // and is logged and rethrown like any other failure.
                if (a_guid.IsEmptyGuid)
                {
                    throw new ATUserException(ResX.Ids_Empty("Empty user guid."));
                }
                if (!ATUserLanguageManager.Instance.GetSupportedLanguages().ContainsKey(a_language.ToLower()))
                {
                    throw new ATUserException(ResX.Ids_NotSupportedLanguageObj(a_language));
                }

                lock (UMMain.MuxDBWrite)
                {
                    // get existing user
                    USRUser userCurrent = a_main.Cfg.CollectUser.GetUserFromMapWithException(a_guid, "WebUserManager.SetLanguage", ATUserIncludeFlag.WebUser);
                    // As in UserSave, a missing own-settings guid is filled in, although this
                    // method does not touch own settings itself.
                    if (userCurrent.OwnSettings.IsEmptyGuid)
                    {
                        userCurrent.OwnSettings = ATGuid.NewGuid();
                    }

                    // language changed
                    userCurrent.Language = a_language;

                    DateTime dtNow = DateTime.UtcNow;
                    // Timestamps are refreshed under the lock together with the language, before
                    // the map is updated.
                    userCurrent.SetTimeStamps(dtNow);

                    ////////////////////////////////////////
                    a_main.Cfg.CollectUser.UpdateUserInMap(userCurrent, string.Empty, ATUserIncludeFlag.WebUser);

                    ////////////////////////////////////////
                    // also clear user language cache
                    try
                    {
                        // Cleared inside the lock on every call, even when the language did not
                        // change; a failure to clear is ignored.
                        ATUserLanguageManager.Instance.ClearUserLanguageCacheSingle(a_guid);
                    }
                    catch
                    {
                        // ignore
                    }

                }  // lock

                UserLogServices.LOG_DEBUG("WebUserManager.SetLanguage", $"End: {a_guid}, {a_language}");
            }
            catch (Exception ex)
            {
                // Logs the whole exception text, including its stack trace, not just the message
                // as the other methods do.
                UserLogServices.LOG_DEBUG("WebUserManager.SetLanguage", $"Exception: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Delete web user.
        /// </summary>
        /// <param name="a_main"></param>
        /// <param name="a_guid"></param>
        /// <param name="a_bImmediately"></param>
        internal void UserDelete(UMMain a_main, ATGuid a_guid, bool a_bImmediately)
        {
            // Immediate deletion goes through DeleteUserByGuid with the soft-delete flag set, as
            // UserDeleteAll does; otherwise the user is only marked, and a later sweep removes it
            // about thirty minutes on with the flag cleared.
            if (a_bImmediately)
            {
                string xmppAddress;
                bool deleted = DeleteUserByGuid(a_main, a_guid, true, out xmppAddress);
                // The deleted event fires only when DeleteUserByGuid succeeded; a user that was
                // not found produces no event.
                if(deleted == true)
                {
                    // fire event OnWebUserDeleted
                    a_main.FireOnWebUserDeleted(new ATOnWebUserDeletedEventArgs(a_guid, xmppAddress));
                }
            }
            else
            {
                SetUserToDelete(a_main, a_guid);
            }

            // Refresh token and log info are dropped on both paths, whether or not the user
            // existed; this method has no catch, so an exception from either call reaches the
            // caller.
            a_main.RemoveJwtRefreshToken(a_guid);
            a_main.TryRemoveUserLogInfo(a_guid);
        }

        /// <summary>
        /// Wraps one conference guid in a list for the list overload; an empty guid returns at
        /// once, and failures are logged, never thrown.
        /// </summary>
        internal void UserDeleteByConference(UMMain a_main, ATGuid a_conferenceGuid)
        {
            try
            {
                if (a_conferenceGuid.IsEmptyGuid)
                    return;

                UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteByConference", "Begin: Conference '{0}'", a_conferenceGuid);

                List<ATGuid> conferenceGuids = new List<ATGuid>();
                conferenceGuids.Add(a_conferenceGuid);
                UserDeleteByConference(a_main, conferenceGuids);

                UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteByConference", "End: Conference '{0}'", a_conferenceGuid);
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteByConference(ATGuid)", "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Returns true with the stored ConferenceGuid when the web user is found, with
        /// a_bSoftDeletedWebUser passed on to GetUserFromMap; returns false when the user is
        /// missing or the lookup throws.
        /// </summary>
        internal bool UserGetConference(UMMain a_main, ATGuid a_userGuid, out ATGuid a_conferenceGuid, bool a_bSoftDeletedWebUser = false)
        {
            // Set first so the out value is the empty guid on every false return.
            a_conferenceGuid = ATGuid.EmptyGuid();

            try
            {
                UserLogServices.LOG_DEBUG("WebUserManager.UserGetConference", "Begin: User:'{0}'", a_userGuid);

                USRUser user = a_main.Cfg.CollectUser.GetUserFromMap(a_userGuid, ATUserIncludeFlag.WebUser, a_bSoftDeletedWebUser);
                if (user == null)
                    return false;

                a_conferenceGuid = user.ConferenceGuid;

                UserLogServices.LOG_DEBUG("WebUserManager.UserGetConference", "End: User:'{0}', Conference:{1}", a_userGuid, a_conferenceGuid);
                return true;
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.UserGetConference", "Exception: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Same lookup as UserGetConference, but returns the organizer guid directly and
        /// ATGuid.Empty when the user is missing or the lookup fails, so an empty result does not
        /// tell those cases apart from a user created without an organizer.
        /// </summary>
        internal ATGuid UserGetConferenceOrganizer(UMMain a_main, ATGuid a_userGuid, bool a_bSoftDeletedWebUser = false)
        {
            try
            {
                UserLogServices.LOG_DEBUG("WebUserManager.UserGetConferenceOrganizer", "Begin: User:'{0}'", a_userGuid);

                USRUser user = a_main.Cfg.CollectUser.GetUserFromMap(a_userGuid, ATUserIncludeFlag.WebUser, a_bSoftDeletedWebUser);
                if (user == null)
                    return ATGuid.Empty;
        
                UserLogServices.LOG_DEBUG("WebUserManager.UserGetConferenceOrganizer", "End: User:'{0}', Organizer:{1}", a_userGuid, user.OrganisatorGuid);
                return user.OrganisatorGuid;
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.UserGetConferenceOrganizer", "Exception: {0}", ex.Message);
                return ATGuid.Empty;
            }
        }

        /// <summary>
        /// Marks every matching web user for deletion after a grace period instead of removing it
        /// now; failures are logged, never thrown.
        /// </summary>
        internal void UserDeleteByConference(UMMain a_main, List<ATGuid> a_conferenceGuids)
        {
            try
            {
                // A null or empty list returns at once without touching any user or the queue.
                if (a_conferenceGuids == null || a_conferenceGuids.Count == 0)
                    return;

                UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteByConference", "Begin. Count:{0}", a_conferenceGuids.Count);

                // Takes a snapshot of the active web user guids and looks each up again, so a user
                // removed in the meantime comes back null and is skipped.
                ATGuid[] userGuids = a_main.Cfg.CollectUser.GetAllUserGuidsFromMap(ATUserIncludeFlag.WebUser);
                if (userGuids == null || userGuids.Length == 0)
                {
                    UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteByConference", "End. User not found");
                    return ;
                }

                // give client time to close their session
                int i = 0;
                // One deadline serves the whole batch: called at 10:00 UTC, every matched user
                // gets 10:30, and the first sweep after that removes them.
                DateTime dtDelete = DateTime.UtcNow + new TimeSpan(0, 0, ConstUserAliveSessionClosed, 0);

                foreach (ATGuid userGuid in userGuids)
                {
                    USRUser user = a_main.Cfg.CollectUser.GetUserFromMap(userGuid, ATUserIncludeFlag.WebUser);

                    if (user != null)
                    {
                        // Users already scheduled keep their earlier deadline; List.Contains scans
                        // the conference list once per user.
                        if (user.DtToDelete == DateTime.MinValue && a_conferenceGuids.Contains(user.ConferenceGuid))
                        {
                            user.DtToDelete = dtDelete;
                            i++;

                            // Tokens and log info go at once, while the map entry stays until the
                            // deadline passes.
                            a_main.RemoveJwtRefreshToken(userGuid);
                            a_main.TryRemoveUserLogInfo(userGuid);
                        }
                    }
                }

                // Enqueued even when no user matched, which only causes an extra sweep.
                EventQueue.Enqueue(true, forceFire: true);

                UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteByConference", "End. Set {0} users to delete", i);
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteByConference(List<ATGuid>)", "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Removes every active web user at once with the soft-delete flag set, then fires one
        /// deleted event for the whole batch.
        /// </summary>
        internal void UserDeleteAll(UMMain a_main)
        {
            // Declared outside the try so that users deleted before a failure are still reported
            // by the event at the end.
            Dictionary<ATGuid, string> deletedUsers = new Dictionary<ATGuid, string>(); 

            try
            {
                UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteAll", "Begin");

                ATGuid[] userGuids = a_main.Cfg.CollectUser.GetAllUserGuidsFromMap(ATUserIncludeFlag.WebUser);
                if (userGuids == null || userGuids.Length == 0)
                {
                    UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteAll", "End: user not found");
                    return;
                }

                int i = 0;
                foreach (ATGuid userGuid in userGuids)
                {
                    string xmppAddress;

					// call DeleteUserByGuid with bSoftDeletd = true
					// this allows a web meeting organizer to reenter the meeting in the same day without getting the message:
					// "Invalid conference or password."
					if(DeleteUserByGuid(a_main, userGuid, true, out xmppAddress))
                    {
                        // Keyed by guid, so each user appears in the event once.
                        deletedUsers[userGuid] = xmppAddress;
                        i++;

                        a_main.RemoveJwtRefreshToken(userGuid);
                        a_main.TryRemoveUserLogInfo(userGuid);
                    }
                }
                UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteAll", "End: deleted {0}", i);
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.UserDeleteAll", "Exception: {0}", ex.Message);
            }

            // Runs after the catch, so a failure midway still reports the users deleted before it.
            if (deletedUsers.Count > 0)
            {
                a_main.FireOnWebUserDeleted(new ATOnWebUserDeletedEventArgs(deletedUsers));
            }
        }

        /// <summary>
        /// True only when the guid is found among active web users; a failed lookup is logged and
        /// reported as false.
        /// </summary>
        internal bool IsUserCreated(UMMain a_main, ATGuid a_guid)
        {
            try
            {
                USRUser user = a_main.Cfg.CollectUser.GetUserFromMap(a_guid, ATUserIncludeFlag.WebUser);
                if(user != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.IsUserCreated", "Exception: {0}", ex.Message);
            }

            return false;
        }

        internal void CreateBranch(UMMain a_main)
        {
            try
            {
                // The existence check and BranchCreateNew share MuxBranch, so two concurrent
                // callers cannot both create the branch.
                ATBranch branchBasic;
                lock (UMMain.MuxBranch)
                {
                    IATContainerManager cManager = a_main.GetContainerManager();
                    if(cManager.ContainerExists(ATServices.WebMeetingBranchGuid, "ATContainerServices.Branch"))
                    {
                        // Returning here leaves the whole method, so the settings changes below
                        // are made only in the call that created the branch and are never
                        // reapplied.
                        return;
                    }

                    branchBasic = a_main.BranchGetNew(ResX.Ids_BranchWebMeetingName, ResX.Ids_BranchWebMeetingDescription);
                    // The branch gets the fixed web meeting guid that UserCreate later requires.
                    branchBasic.ObjectGuid = ATServices.WebMeetingBranchGuid;
                    // The function list is reset to exactly these three entries.
                    branchBasic.Functions.Clear();
                    branchBasic.Functions.AddRange(new string[] {
                            "Collaboration",
                            "InstantMessaging",
                            "Telephony"
                        });

                    a_main.BranchCreateNew(branchBasic);
                }

                // get new branch guid
                branchBasic = a_main.BranchQuery(ATServices.WebMeetingBranchGuid, false);
                // Re-read after creation to reach the default config group the new branch
                // received; the four changes below edit the templates and settings that group
                // refers to.
                ATConfigGroup configGroup = a_main.ConfigGroupQuery(branchBasic.GuidConfigGroupDefault, false, true, false);

                // modify .GuidPasswordComplexity
                ATUserPasswordComplexityTemplate pcTemplate = ATUserPasswordComplexityManager.GetTemplate(configGroup.GuidPasswordComplexity);
                // Web users then face no password complexity rule when UserCreate checks their
                // password against this group.
                pcTemplate.Complexity = ATUserPasswordComplexity.NoSecurity;
                ATUserPasswordComplexityManager.SaveTemplate(configGroup.GuidPasswordComplexity, pcTemplate);

                // modify .GuidClient
                ClientConfigSettings settingsClient = ATUserSettingsManager.Instance.Query<ClientConfigSettings>(configGroup.GuidClient);
                // Switches off the commander, the team view panel, the dashboard and the mobile
                // client for users of this group.
                settingsClient.Commander.Available = false;
                settingsClient.Teamview.PanelActive = false;
                settingsClient.Dashboard.Available = false;
                settingsClient.Mobile.Available = false;
                ATUserSettingsManager.Instance.Save(settingsClient);

                // modify .GuidTelephony
                ATTSettingsGeneral settingsTelephony = ATUserSettingsManager.Instance.Query<ATTSettingsGeneral>(configGroup.GuidTelephony);
                // Telephony keeps only conferencing; any-device and softphone use are disabled.
                settingsTelephony.AnyDeviceEnabled = false;
                settingsTelephony.SoftphoneEnabled = false;
                settingsTelephony.ConferencingEnabled = true;
                ATUserSettingsManager.Instance.Save(settingsTelephony);

                // modify .GuidContactListTemplate
                IATCLTemplateManager templateManager = a_main.GetContactListTemplateManager();
                List<ATCLContactListTemplateSerial> templates = templateManager.TemplateQuery(ATTemplateQueryParam.ATTemplateGuid, configGroup.GuidContactList.ToString());
                // Exactly one contact list template must match the group's guid; zero or several
                // matches throw, and the catch below logs that.
                if (templates == null || templates.Count != 1)
                {
                    throw new Exception("ContactListTemplate not found.");
                }
                ATCLContactListTemplateSerial templateCl = templates[0];
                // All three default relationships, for external contacts, other branches and the
                // own branch, are set to blocked.
                templateCl.DefaultRelationshipForExternal = ATUserRelationshipType.BlockedPerson;
                templateCl.DefaultRelationshipForOtherBranches = ATUserRelationshipType.BlockedPerson;
                templateCl.DefaultRelationshipForOwnBranch = ATUserRelationshipType.BlockedPerson;
                templateManager.TemplateSave(templateCl, false, false);

                UserLogServices.LOG_DEBUG("WebUserManager.CreateBranch", 
                    "Branch  {0}, '{1}' successfully created", 
                    branchBasic.ObjectGuid, branchBasic.Name);
            }
            catch (Exception ex)
            {
                // Failures are logged as errors and never thrown; settings saved before a failure
                // stay saved, and because the branch then exists, a later call returns early and
                // does not redo them.
                string message = ATDataServices.GetExceptionMessage(ex);
                UserLogServices.LOG_ERROR("WebUserManager.CreateBranch", "ids_logDirectoryErrorObject",
                    "'Web Meeting Branch'",
                    message);
            }
        }
        #endregion internal methods

        #region private methods
        /// <summary>
        /// Used by UserCreate; looks the organizer up among normal users and returns an empty
        /// string when none is found or the lookup throws.
        /// </summary>
        string GetOrganisatorDisplayName(UMMain a_main, ATGuid a_organisatorGuid)
        {
            try
            {
                USRUser organizer = a_main.Cfg.CollectUser.GetUserFromMap(a_organisatorGuid, ATUserIncludeFlag.NormalUser);
                if (organizer != null)
                {
                    return ATUserCltServices.BuildUserName(organizer.FirstName, organizer.LastName);
                }
            }
            catch
            {
                // ignore
            }

            return string.Empty;
        }

        /// <summary>
        /// Shared removal for UserDelete, UserDeleteAll and RemoveExpiredUsers: returns true after
        /// removing the map entry, the own settings and the token cache entry, and false on any
        /// failure, including an empty guid or a user that is not found.
        /// </summary>
        bool DeleteUserByGuid(UMMain a_main, ATGuid a_guid, bool a_bSoftDelete, out string a_xmppAddress)
        {
            try
            {
                UserLogServices.LOG_DEBUG("WebUserManager.DeleteUserByGuid", "Begin: {0}", a_guid);

                ////////////////////////////////////////
                if (a_guid.IsEmptyGuid)
                {
                    throw new ATUserException(ResX.Ids_Empty("ObjectGuid is empty."));
                }

                ////////////////////////////////////////
                lock (UMMain.MuxDBWrite)
                {
                    // get user
                    USRUser userRemove = a_main.Cfg.CollectUser.GetUserFromMapWithException(a_guid, "WebUserManager.DeleteUserByGuid",
                        ATUserIncludeFlag.WebUser);

                    // Account name and XMPP address are read before RemoveWebUserFromMap, which
                    // receives them together with the user object itself.
                    string accountName = userRemove.AccountName;
                    a_xmppAddress = userRemove.XmppAddress;

					////////////////////////////////////////
					// delete user from map
					a_main.Cfg.CollectUser.RemoveWebUserFromMap(accountName, a_guid, a_bSoftDelete, userRemove);

                    ////////////////////////////////////////
                    // aktually delete own settings
                    a_main.Cfg.CollectUser.RemoveUserOwnSettingsFromCache(a_guid);

                    // All three removals run under MuxDBWrite, the same lock UserCreate and
                    // UserSave take for their writes.
                    a_main.Cfg.CollectAuth.RemoveFromTokenCache(a_guid);
                }
                UserLogServices.LOG_DEBUG("WebUserManager.DeleteUserByGuid", "End: {0}", a_guid);
                return true;
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.DeleteUserByGuid", "Exception: {0}", ex.Message);
                // The out parameter must be assigned on this path too, so callers get an empty
                // address together with the false result.
                a_xmppAddress = string.Empty;
                return false;
            }
        } 

        /// <summary>
        /// Marks the user for deletion thirty minutes from now instead of removing it; failures,
        /// including an empty guid, are logged and not thrown.
        /// </summary>
        void SetUserToDelete(UMMain a_main, ATGuid a_guid)
        {
            try
            {
                UserLogServices.LOG_DEBUG("WebUserManager.SetUserToDelete", "Begin: {0}", a_guid);

                if (a_guid.IsEmptyGuid)
                {
                    throw new ATUserException(ResX.Ids_Empty("ObjectGuid is empty."));
                }

                // An unknown guid is not an error here; nothing is marked and no event is queued.
                USRUser user = a_main.Cfg.CollectUser.GetUserFromMap(a_guid, ATUserIncludeFlag.WebUser);
                if(user != null)
                {
                    // A deadline is set only once, so repeated calls do not push it later, and the
                    // queue is fed only when a new deadline was set.
                    if (user.DtToDelete == DateTime.MinValue)
                    {
                        // give client time to close their session
                        DateTime dtDelete = DateTime.UtcNow + new TimeSpan(0, 0, ConstUserAliveSessionClosed, 0);
                        user.DtToDelete = dtDelete;
                        EventQueue.Enqueue(true, forceFire: true);
                    }
                }
                
                UserLogServices.LOG_DEBUG("WebUserManager.SetUserToDelete", "End: {0}", a_guid);
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.SetUserToDelete", "Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Removes active web users that are too old or whose deletion deadline has passed, then
        /// fires one deleted event for the batch.
        /// </summary>
        void RemoveExpiredUsers(UMMain a_main, int a_userExpiredHours)
        {
            // Declared outside the try so that users removed before a failure are still reported.
            Dictionary<ATGuid, string> deletedUsers = new Dictionary<ATGuid, string>();

            try
            {
				// time before the web meeting user is deleted if he crashes
				// including possible unknown session time in client
				DateTime dtExpired = DateTime.UtcNow - new TimeSpan(0, a_userExpiredHours, 0, 0);

                // With 12 hours and a sweep at 14:00 UTC the cutoff is 02:00, so users created at
                // or before 02:00 are removed.
                UserLogServices.LOG_DEBUG("WebUserManager.RemoveExpiredUsers", "Begin, userExpiredHours = " + a_userExpiredHours.ToString());

                ATGuid[] userGuids = a_main.Cfg.CollectUser.GetAllUserGuidsFromMap(ATUserIncludeFlag.WebUser);
                if (userGuids == null || userGuids.Length == 0)
                {
                    UserLogServices.LOG_DEBUG("WebUserManager.RemoveExpiredUsers", "End: User not found");
                    return;
                }

                int i = 0;
                foreach (ATGuid userGuid in userGuids)
                {
                    USRUser user = a_main.Cfg.CollectUser.GetUserFromMap(userGuid, ATUserIncludeFlag.WebUser);

                    if (user != null)
                    {
                        // A user goes when its creation is at or before the cutoff or a deadline
                        // set by SetUserToDelete or UserDeleteByConference has passed; an unset
                        // deadline is DateTime.MinValue and never counts.
                        if (user.CreateTimeStamp <= dtExpired || (user.DtToDelete != DateTime.MinValue && user.DtToDelete <= DateTime.UtcNow))
                        {
                            string xmppAddress;
                            // The soft-delete flag is false here, unlike UserDelete and
                            // UserDeleteAll; a failed removal is skipped and the loop goes on.
                            if (DeleteUserByGuid(a_main, userGuid, false, out xmppAddress))
                            {
                                deletedUsers[userGuid] = xmppAddress;
                                i++;
                            }
                        }
                    }
                }
                UserLogServices.LOG_DEBUG("WebUserManager.RemoveExpiredUsers", "End: removed {0}", i);
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.RemoveExpiredUsers", "Exception: {0}", ex.Message);
            }

            // Runs after the catch, so users removed before a failure are still reported in a
            // single event.
            if (deletedUsers.Count > 0)
            {
                a_main.FireOnWebUserDeleted(new ATOnWebUserDeletedEventArgs(deletedUsers));
            }

            // count users
            int webUserCountSecond = a_main.Cfg.CollectUser.GetWebUserCount();

           // Re-enqueues while any web user remains, which keeps the sweep cycle alive; it stops
           // once GetWebUserCount is zero and starts again on the next create or deletion mark.
           if (webUserCountSecond > 0)
                EventQueue.Enqueue(true, forceFire: true);
        }

        /// <summary>
        /// Applies the same cutoff and deadline test as RemoveExpiredUsers to soft-deleted entries,
        /// removing each with the soft flag false and no user object; no deleted event is fired for
        /// them.
        /// </summary>
        void RemoveExpiredSoftDeletedUsers(UMMain a_main, int a_userExpiredHours)
        {
            try
            {
                // time before the web meeting user is deleted if he crashes
                // including possible unknown session time in client
                DateTime dtExpired = DateTime.UtcNow - new TimeSpan(0, a_userExpiredHours, 0, 0);

                UserLogServices.LOG_DEBUG("WebUserManager.RemoveExpiredSoftDeletedUsers", "Begin, userExpiredHours = " + a_userExpiredHours.ToString());

                ATGuid[] userGuids = a_main.Cfg.CollectUser.GetSoftDeletedWebUsersFromMap();
                if (userGuids == null || userGuids.Length == 0)
                {
                    UserLogServices.LOG_DEBUG("WebUserManager.RemoveExpiredSoftDeletedUsers", "End: User not found");
                    return;
                }

                int i = 0;
                foreach (ATGuid userGuid in userGuids)
                {
                    USRUser user = a_main.Cfg.CollectUser.GetSoftDeletedWebUserFromMap(userGuid);
                    if (user != null)
                    {
                        if (user.CreateTimeStamp <= dtExpired || 
                            (user.DtToDelete != DateTime.MinValue && user.DtToDelete <= DateTime.UtcNow))
                        {
                            a_main.Cfg.CollectUser.RemoveWebUserFromMap(user.AccountName, userGuid, false, null);
                            i++;
                        }
                    }
                }
                UserLogServices.LOG_DEBUG("WebUserManager.RemoveExpiredSoftDeletedUsers", "End: removed {0}", i);
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("WebUserManager.RemoveExpiredSoftDeletedUsers", "Exception: {0}", ex.Message);
            }

            // count users
            int webUserCountSecond = a_main.Cfg.CollectUser.GetSoftDeletedWebUserCount();

            // Keeps the cycle going while soft-deleted entries remain, independent of the active
            // user count checked in RemoveExpiredUsers.
            if (webUserCountSecond > 0)
                EventQueue.Enqueue(true, forceFire: true);
        }
        #endregion private methods
    }  // WebUserManager
}
