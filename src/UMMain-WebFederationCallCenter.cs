using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.User.AuthorisationLookup;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.ClientConfig.Directory;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.HealthManagement;

namespace CALBEREL.Atlas.User
{
    // ============================================================================
    //
    /// <summary>Zugriffsmanager für den Benutzerzweig.</summary>
    public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager, IATBranchRelationshipManager
                               , IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager, IATCallCenterUserManager, IATNetAuthentication
                               , IATSecUserManager, IATGeneralSettings, IATHealthClient
    {
        // --------------------------------------------------------------------------
        #region private

        // --------------------------------------------------------------------------
        /// <summary>Legt einen User vom Typ Web an.</summary>
        public ATUserSerial WebUserCreate(ATGuid a_branchGuid, ATUserSerial a_user, byte[] a_photo, ATGuid a_conferenceGuid, ATGuid a_organisatorGuid)
        {
            return TempWebUserManager.UserCreate(this, a_branchGuid, a_user, a_photo, a_conferenceGuid, a_organisatorGuid);
        }

        /// <summary>Speichert einen User vom Typ Web.</summary>
        public ATUserSerial WebUserSave(ATUserSerial a_user, byte[] a_photo, out string a_emailAddress)
        {
            return TempWebUserManager.UserSave(this, a_user, a_photo, out a_emailAddress);
        }

        // --------------------------------------------------------------------------
        /// <summary>Ändert Sprache.</summary>
        public void WebUserSetLanguage(ATGuid a_guid, string a_language)
        {
            TempWebUserManager.SetLanguage(this, a_guid, a_language);
        }

        // --------------------------------------------------------------------------
        /// <summary>Löscht einen User vom Typ Web.</summary>
        public void WebUserDelete(ATGuid a_guid, Boolean a_bImmediately)
        {
            TempWebUserManager.UserDelete(this, a_guid, a_bImmediately);
        }

        // --------------------------------------------------------------------------
        /// <summary>Löscht Web-User die zu einer bestimmten Conference gehören</summary>
        public void WebUserDeleteByConference(ATGuid a_conferenceGuid)
        {
            TempWebUserManager.UserDeleteByConference(this, a_conferenceGuid);
        }

        // --------------------------------------------------------------------------
        /// <summary>Returns the Conference Guid for a special Web User.</summary>
        public bool WebUserGetConference(ATGuid a_userGuid, out ATGuid a_conferenceGuid, bool a_bSoftDeletedWebUser = false)
        {
            return TempWebUserManager.UserGetConference(this, a_userGuid, out a_conferenceGuid, a_bSoftDeletedWebUser);
        }

        // --------------------------------------------------------------------------
        /// <summary>Returns the Conference Organizer for this Web User</summary>
        public ATGuid WebUserGetConferenceOrganizer(ATGuid a_userGuid, bool a_bSoftDeletedWebUser = false)
        {
            return TempWebUserManager.UserGetConferenceOrganizer(this, a_userGuid, a_bSoftDeletedWebUser);
        }

        // --------------------------------------------------------------------------
        /// <summary>Löscht Web-User die zu den übergebenen Conferences gehören</summary>
        public void WebUserDeleteByConference(List<ATGuid> a_conferenceGuids)
        {
            TempWebUserManager.UserDeleteByConference(this, a_conferenceGuids);
        }

        // --------------------------------------------------------------------------
        /// <summary>Löscht alle User vom Typ Web.</summary>
        public void WebUserDeleteAll()
        {
            TempWebUserManager.UserDeleteAll(this);
        }

        // --------------------------------------------------------------------------
        /// <summary>Gibt es den entsprechenden WebUser ?</summary>
        public bool IsWebUserCreated(ATGuid a_guid)
        {
            return TempWebUserManager.IsUserCreated(this, a_guid);
        }

        // --------------------------------------------------------------------------
        internal void FireOnWebUserDeleted(ATOnWebUserDeletedEventArgs a_args)
        {
            try
            {
                // der Rückgabewert int wird automatisch vom Compiler so gewählt, dass
                // das korrekte Func-Delegate verwendet wird.
                Task.Run(() => ATCSServices.SaveInvoke(OnWebUserDeleted, this, () => a_args));
            }
            catch (Exception e)
            {
                UserLogServices.LOG_DEBUG("UserManager.FireOnWebUserDeleted", "OnWebUserDeleted.SaveInvoke Exception: {0}", e.Message);
            }
        }

        // --------------------------------------------------------------------------
        /// <summary>Die Funktion FireOnFedExtUserDeleted muss aufgerufen werden, wenn
        /// ein USRUser deleted wird, der zwischenzeitlich von Fed zu Ext gesetzt wurde.</summary>
        public event EventHandler<ATOnFedExtUserDeletedEventArgs> OnFedExtUserDeleted;

        // --------------------------------------------------------------------------
        /// <summary>Legt einen User vom Typ FederationExt an.</summary>
        public ATGuid FedExtUserCreate(String a_firstName, String a_lastName, String a_sipXmppAddress)
        {
            return TempFederationExtUserManager.UserCreate(this, a_firstName, a_lastName, a_sipXmppAddress);
        }

        /// <summary>Returns the guid of the special sip user or an empty guid if user does
        /// not exist. Only local search.</summary>
        public ATGuid FedExtUserGetGuid(string a_sipXmppAddress)
        {
            return TempFederationExtUserManager.UserGetGuid(this, a_sipXmppAddress);
        }

        /// <summary>Returns the special sip user or null if user does not exist.</summary>
        public ATUserSerial FedExtUserGet(string a_sipXmppAddress)
        {
            return TempFederationExtUserManager.UserGet(this, a_sipXmppAddress);
        }

        /// <summary>Löscht einen User vom Typ FederationExt.</summary>
        public void FedExtUserDelete(ATGuid a_guid)
        {
            TempFederationExtUserManager.UserDelete(this, a_guid);
        }

        /// <summary>Deletes the user linked with a_sipXmppAddress.</summary>
        public void FedExtUserDelete(string a_sipXmppAddress)
        {
            TempFederationExtUserManager.UserDelete(this, a_sipXmppAddress);
        }

        /// <summary>Löscht alle User vom Typ FederationExt.</summary>
        public void FedExtUserDeleteAll()
        {
            TempFederationExtUserManager.UserDeleteAll(this);
        }

        /// <summary>
        /// Updates the last active time for the special federated external user if he exists.
        /// </summary>
        /// <param name="a_guid">The external Guid.</param>
        public void FedExtUserSetActivity(ATGuid a_guid)
        {
            TempFederationExtUserManager.UserSetActivity(this, a_guid);
        }

        /// <summary>
        /// Updates the last active time for the identified federated external user if it exists.
        /// </summary>
        /// <param name="a_sipXmppAddress">The sip Uri.</param>
        public void FedExtUserSetActivity(string a_sipXmppAddress)
        {
            TempFederationExtUserManager.UserSetActivity(this, a_sipXmppAddress);
        }

        // --------------------------------------------------------------------------
        /// <summary>Gibt es den entsprechenden Fed-Ext-User ?</summary>
        public bool IsFedExtUserCreated(ATGuid a_userGuid)
        {
            try
            {
                return Cfg.CollectUser.ContainsFederationUser(a_userGuid);
            }
            catch
            {
                // Alles ok, Exception bedeutet nur, dass der User nicht vorhanden ist
            }
            return false;
        }

        // --------------------------------------------------------------------------
        /// <summary>Gibt es den entsprechenden normalen User ?</summary>
        public bool IsNormalUserCreated(ATGuid a_userGuid)
        {
            try
            {
                return Cfg.CollectUser.ContainsNormalUser(a_userGuid);
            }
            catch
            {
                // Alles ok, Exception bedeutet nur, dass der User nicht vorhanden ist
            }
            return false;
        }

        // --------------------------------------------------------------------------
        /// <summary>Gibt es den entsprechenden Fed-Ext-User und dessen Guid,
        /// falls der an an a_sipXmppAddress anhängige Account existiert ?</summary>
        public bool IsFedExtUserCreated(string a_sipXmppAddress, out ATGuid a_userGuid)
        {
            return TempFederationExtUserManager.IsUserCreated(this, a_sipXmppAddress, out a_userGuid);
        }

        // --------------------------------------------------------------------------
        internal void FireOnFedExtUserDeleted(ATOnFedExtUserDeletedEventArgs a_args)
        {
            try
            {
                // der Rückgabewert int wird automatisch vom Compiler so gewählt, dass
                // das korrekte Func-Delegate verwendet wird.
                Task.Run(() => ATCSServices.SaveInvoke(OnFedExtUserDeleted, this, () => a_args));
            }
            catch (Exception e)
            {
                UserLogServices.LOG_DEBUG("UserManager.FireOnFedExtUserDeleted", "OnFedExtUserDeleted.SaveInvoke Exception: {0}", e.Message);
            }
        }

        // --------------------------------------------------------------------------
        /// <summary>Formats the XmppAddress for a specific CC-User WITHOUT the resource.</summary>
        /// <param name="a_guid">Auth-Guid of the CC-User</param>
        /// <param name="a_account">the XMPP-Account (e.g. AccountName)</param>
        public ATUri CCUserFormatXmppAddress(ATGuid a_guid, ATUri a_account)
        {
            return CallCenterUserManager.UserFormatXmppAddress(this, a_guid, a_account);
        }

        /// <summary>Anlegen oder Aktualisieren eines CC-Users (nur intern für den FederationManager)</summary>
        /// <param name="a_account">Nur der Account (z.B. ATUri...AccountName)</param>
        public bool CCUserAddOrUpdate(ATGuid a_guid, ATUri a_account, string a_firstName, string a_lastName, string[] a_telephoneNumbers, string a_description, string a_providerInfo, ATGuid? a_parentGuid=null, string a_parentName=null)
        {
            return CallCenterUserManager.UserAddOrUpdate(this, a_guid, a_account, a_firstName, a_lastName, a_telephoneNumbers, a_description, a_providerInfo, a_parentGuid, a_parentName);
        }

        public ATUserSerial CCUserGet(ATGuid a_guid)
        {
            return CallCenterUserManager.UserGet(this, a_guid);
        }


        public bool CCUserDelete(ATGuid a_guid)
        {
            return CallCenterUserManager.UserDelete(this, a_guid);
        }

        /// <summary>Es wird nur geprüft, ob ein entsprechender User im Cache vorhanden
        /// ist (kann einen externen User des FederationServers cachen, auf die UM-Datenbank 
        /// wird nicht zugegriffen).</summary>
        /// <param name="a_guid">User-Guid</param>
        /// <returns>True wenn entsprechender User im Cache vorhanden und ein CC-User ist</returns>
        public bool IsCCUserCreated(ATGuid a_guid)
        {
            return Cfg.CollectUser.ContainsCallCenterUser(a_guid);
        }

        // --------------------------------------------------------------------------
        public string Name { get { return "UserManager"; } }

        // --------------------------------------------------------------------------
        public bool IsCleanUpPossible { get { return true; } }

        // --------------------------------------------------------------------------
        public List<ATHealthResource> GetRequiredResources()
        {
            return new List<ATHealthResource>() { m_HealthResource };
        }

        // --------------------------------------------------------------------------
        void IATHealthClient.Stop()
        {
            lock (m_syncHealthManager)
            {
                m_isHealthClientStopped = true;
            }
        }

        // --------------------------------------------------------------------------
        public Dictionary<ATHealthResource, ATHealthCleanUpResult> CleanUp(ATHealthTrigger a_trigger, List<ATHealthResource> a_resourcesToClean)
        {
            Dictionary<ATHealthResource, ATHealthCleanUpResult> returnResult = new Dictionary<ATHealthResource, ATHealthCleanUpResult>();
            try
            {
                UserLogServices.LOG_DEBUG("UserManager.CleanUp", "Begin: Trigger={0}", a_trigger);

                // we clean up at initial trigger only
                if (a_trigger != ATHealthTrigger.Initial)
                    return returnResult;

                lock (m_syncHealthManager)
                {
                    if (m_isHealthClientStopped)
                    {
                        UserLogServices.LOG_DEBUG("UserManager.CleanUp", "End: CleanUp cancelled because of stop notification");
                        return returnResult;
                    }
                }

                foreach (ATHealthResource v_resource in a_resourcesToClean)
                {
                    if (v_resource.Name == "Main")
                    {
                        UserLogServices.LOG_DEBUG("UserManager.CleanUp", "Start 'OnMasterDataChanged'");

                        var contactListManager = GetContactListSrvManager();
                        contactListManager?.OnMasterDataChanged(false, null);

                        UserLogServices.LOG_DEBUG("UserManager.CleanUp", "End: OK");

                        returnResult.Add(m_HealthResource, ATHealthCleanUpResult.Ok);
                        return returnResult;
                    }
                }

                UserLogServices.LOG_DEBUG("UserManager.CleanUp", "End: Cannot start 'OnMasterDataChanged'");
                return returnResult;
            }
            catch (Exception e)
            {
                UserLogServices.LOG_DEBUG("UserManager.CleanUp", "Exception: {0}", e.Message);
                return returnResult;
            }
        }

        // --------------------------------------------------------------------------
        internal Dictionary<ATGuid, ATAuthorisationMultiLookupCache.CacheUserChildData> GetAuthorisationLookupData(HashSet<ATGuid> a_observedUser)
        {
            Dictionary<ATGuid, ATAuthorisationMultiLookupCache.CacheUserChildData> returnData = new Dictionary<ATGuid, ATAuthorisationMultiLookupCache.CacheUserChildData>();

            if (a_observedUser == null || a_observedUser.Count == 0)
                return returnData;

            foreach (ATGuid v_userGuid in a_observedUser)
            {
                var childSerial = Cfg.CollectUser.GetUserFromMap(v_userGuid, ATUserIncludeFlag.All, false);

                if (childSerial != null)
                {
                    ATAuthorisationMultiLookupCache.CacheUserChildData cacheData = new ATAuthorisationMultiLookupCache.CacheUserChildData();
                    cacheData.UserGuid = childSerial.ObjectGuid;
                    cacheData.PrivateContainerOfUser = childSerial.PrivateContainer;
                    cacheData.SecuredObject = childSerial.GetSecuredObjectImplDeepCopy();

                    returnData.Add(childSerial.ObjectGuid, cacheData);
                }
            }

            return returnData;
        }

        // --------------------------------------------------------------------------
        internal ATAuthorisationMultiLookupCache.CacheUserChildData GetAuthorisationLookupData(ATGuid a_observedUser)
        {
            var childSerial = Cfg.CollectUser.GetUserFromMap(a_observedUser, ATUserIncludeFlag.All, false);

            if (childSerial != null)
            {
                ATAuthorisationMultiLookupCache.CacheUserChildData cacheData = new ATAuthorisationMultiLookupCache.CacheUserChildData();
                cacheData.UserGuid = childSerial.ObjectGuid;
                cacheData.PrivateContainerOfUser = childSerial.PrivateContainer;
                cacheData.SecuredObject = childSerial.GetSecuredObjectImplDeepCopy();

                return cacheData;
            }

            return null;
        }

        // --------------------------------------------------------------------------
        /// <summary>Registriert die Events des UserManagers für ein Modul.</summary>
        public string AddUserManagerEvents(string a_moduleId, string a_key = null)
        {
            return Cfg.AddEvents(a_moduleId, a_key);
        }

        /// <summary>Entfernt die Events des UserManagers für den Schlüssel.</summary>
        public void RemoveUserManagerEvents(string a_key)
        {
            Cfg.RemoveEvents(a_key);
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// Formats the log info for own or a foreign user.
        /// </summary>
        public string GetOrAddUserLogInfo(ATGuid a_userGuid)
        {
            return m_userLogInfos.GetOrAdd(a_userGuid, (a_key) => GetUserLogInfo(a_userGuid));
        }

        public void TryRemoveUserLogInfo(ATGuid a_userGuid)
        {
            m_userLogInfos.TryRemove(a_userGuid, out string _);
        }

        private string GetUserLogInfo(ATGuid a_userGuid)
        {
            try
            {
                if (a_userGuid.IsEmptyGuid)
                    return "<anonymous>";

                var v_user = Cfg.CollectUser.GetUserFromMapWithException(a_userGuid, "UserManager.GetUserLogInfo", ATUserIncludeFlag.All, false);

                var fullName = (v_user.FirstName + " " + v_user.LastName).Trim();
                return string.Format("{0} {1} {2}", fullName, v_user.AccountName, a_userGuid).Trim();
            }
            catch (ATUserExceptionUserNotFound)
            {
                return string.Format("<unknown user {0} (not found)>", a_userGuid);
            }
            catch
            {
                return string.Format("<unknown user {0}>", a_userGuid);
            }
        }
        #endregion private


        //###########################################################################################
        #region public

        /// <summary>Callback-Funktion, die der Benutzer setzen kann.</summary>
        /// <param name="a_type">Art der Änderung.</param>
        /// <param name="a_user">Guid des betroffenen Users.</param>
        public delegate Boolean SignalUser(UserChangeType a_type, ATGuid a_user);

        // --------------------------------------------------------------------------
        /// <summary>Art der MasterData-Änderung.</summary>
        public enum UserChangeType
        {
            AddUser = 0,
            ModifyUser=1,
            DeleteUser=2
        }
        #endregion
    }
}
