using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.HealthManagement;
using System.Threading.Tasks;

namespace CALBEREL.Atlas.User
{
    /// <summary>
    /// User Management Main class
    /// </summary>
    public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager, 
                                 IATBranchRelationshipManager, IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager,
                                 IATFederationExtUserManager, IATCallCenterUserManager, IATNetAuthentication, IATSecUserManager, 
                                 IATGeneralSettings, IATHealthClient
    {
        #region CALBEREL.Atlas.UM.IUserManager Members
        /// <summary>
        /// Prüft, ob ein Benutzer bekannt ist im System ist.
        /// </summary>
        /// <param name="aUserGuid">Guid des Benutzers</param>
        /// <param name="aBranchGuid">Benutzer-Niederlassung (out), nur gültig wenn Rückgabewert true</param>
        /// <param name="aLicenseTimestamp">Letzter Lizenz-Timestamp des Benutzers (out), nur gültig wenn Rückgabewert true</param>
        /// <param name="a_userIncludeFlag">flags</param>
        /// <returns>Gibt true zurück wenn der Benutzer im System existiert, false sonst</returns>
        public bool UserExists(ATGuid aUserGuid, out ATGuid aBranchGuid, out string aLicenseTimestamp, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser)
        {
            aBranchGuid = ATGuid.EmptyGuid();
            aLicenseTimestamp = string.Empty;

            try
            {
                USRUser user = Cfg.CollectUser.GetUserFromMap(aUserGuid, a_userIncludeFlag); //only the current state is interesting
                if (user == null) //wird auch returniert, wenn aUserGuid == Empy oder Invalid
                    return false;

                if (user.IsAdmin || user.InternalUser)
                    return false;

                aLicenseTimestamp = user.LicenseTimestamp;

                IATContainerManager iCM = GetContainerManager();
                aBranchGuid = iCM.ConfigGroupGetBranchGuid(user.ParentObjectGuid);

                if (aBranchGuid.IsEmptyGuid)
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gibt den Guid des Containers mit den öffentlichen Ressourcen des Benutzers zurück.
        /// </summary>
        /// <param name="aGuid">Guid des Benutzers</param>
        /// <returns>Guid des Containers. Leer bei Fehler.</returns>
        public ATGuid UserGetPublicContainer(ATGuid aGuid)
        {
            USRUser user = Cfg.CollectUser.GetUserFromMapWithException(aGuid, "UserManager.UserGetPublicContainer", ATUserIncludeFlag.NormalUser);
            return user.PublicContainer;
        }

        /// <summary>
        /// Gibt den Guid des Containers mit den öffentlichen und privaten Ressourcen des Benutzers zurück.
        /// Der Rückgabewert ist true wenn der Benutzer gefunden wurde und die Guids gültig sind.
        /// </summary>
        /// <param name="aGuid">Guid des Benutzers</param>
        public bool UserGetResourceContainer(ATGuid aGuid, out ATGuid aPublicContainer, out ATGuid aPrivateContainer)
        {
            aPublicContainer = ATGuid.EmptyGuid();
            aPrivateContainer = ATGuid.EmptyGuid();

            try
            {
                if (aGuid.IsEmptyGuid)
                    return false;

                USRUser user = Cfg.CollectUser.GetNormalUserFromMap(aGuid);
                if (user == null)
                {
                    //bei einem gelöschten WebUser die Container auf aGuid zurückgeben -> keiner löschen
                    if (IsWebUserCreated(aGuid))
                    {
                        aPrivateContainer = aGuid;
                        aPublicContainer = aGuid;
                        return true;
                    }
                    else
                        return false;
                }

                aPublicContainer = user.PublicContainer;
                aPrivateContainer = user.PrivateContainer;
                return true;
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.UserGetResourceContainer", "Exception: {0}", ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Gibt die Mobiltelefonnummer eines bestimmten Benutzers zurück.
        /// </summary>
        /// <param name="aGuid">Guid des Benutzers</param>
        /// <returns>Die Mobiltelefonnummer des Benutzers.</returns>
        public string UserGetMobileNumber(ATGuid aGuid)
        {
            USRUser user = Cfg.CollectUser.GetUserFromMapWithException(aGuid, "UserManager.UserGetMobileTelephoneNumber");
            return user.MobileTelephoneNumber;
        }

        /// <summary>
        /// Gibt die Telefonnummer eines bestimmten Benutzers zurück.
        /// </summary>
        /// <param name="aGuid">Guid des Benutzers</param>
        /// <returns>Die Festnetznummer des Benutzers.</returns>
        public string UserGetOfficeNumber(ATGuid aGuid)
        {
            USRUser user = Cfg.CollectUser.GetUserFromMapWithException(aGuid, "UserManager.UserGetOfficeNumber");
            return user.TelephoneNumber;
        }

        /// <summary>
        /// Gibt die Telefonnummern eines bestimmten Benutzers zurück.
        /// </summary>
        /// <param name="a_userGuid">Guid des Benutzers.</param>
        /// <param name="a_officeNumber">Das Büro-Telefon des Benutzers.</param>
        /// <param name="a_mobileNumber">Die Mobilnummer des Benutzers.</param>
        /// <param name="a_homeOfficeNumber">Das Home Office Telefon des Benutzers.</param>
        /// <param name="a_privateNumber">Die private Festnetznummer des Benutzers.</param>
        public void UserGetPhoneNumbers(ATGuid a_userGuid, out string a_officeNumber, out string a_mobileNumber, out string a_homeOfficeNumber, out string a_privateNumber)
        {
            a_officeNumber = string.Empty;
            a_mobileNumber = string.Empty;
            a_homeOfficeNumber = string.Empty;
            a_privateNumber = string.Empty;

            USRUser user = Cfg.CollectUser.GetUserFromMapWithException(a_userGuid, "UserManager.UserGetMobileTelephoneNumber");
            a_officeNumber = user.TelephoneNumber;
            a_mobileNumber = user.MobileTelephoneNumber;
            a_homeOfficeNumber = user.HomeOfficeNumber;
            a_privateNumber = user.HomePhoneNumber;
        }

        /// <summary>
        /// Gibt den Account Namen eines bestimmten Benutzers zurück.
        /// </summary>
        /// <param name="aGuid">Guid des Benutzers</param>
        /// <returns>Der Account Name.</returns>
        public string UserGetAccountName(ATGuid aGuid)
        {
            USRUser user = Cfg.CollectUser.GetUserFromMapWithException(aGuid, "UserManager.UserGetAccountName");
            return user.AccountName;
        }

        /// <summary>
        /// Gibt den Xmpp Benutzernamen eines bestimmten Benutzers zurück.
        /// Bei Benutzerguid als Xmpp Benutzername wird das Empty XmppAccount zurückgegeben.
        /// XmppAccount (5b0b50c0-85ce-8fd6-b788-e854a49af008) != XmppAddress (5b0b50c0-85ce-8fd6-b788-e854a49af008@default).
        /// </summary>
        /// <param name="a_guid">Guid des Benutzers</param>
        /// <param name="a_userIncludeFlag">flags</param>
        /// <param name="a_bSoftDeletedWebUser">soft-deleted WebUser suchen</param>
        /// <returns>Der Xmpp Benutzername.</returns>
        public string UserGetXmppAddress(ATGuid a_guid, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.All, bool a_bSoftDeletedWebUser = true)
        {
            USRUser user = Cfg.CollectUser.GetUserFromMapWithException(a_guid, "UserManager.UserGetXmppAddress", a_userIncludeFlag, a_bSoftDeletedWebUser);
            return user.XmppAddress;
        }

        /// <summary>
        /// Gibt die Email eines bestimmten Benutzers zurück.
        /// </summary>
        /// <param name="aGuid">Guid des Benutzers</param>
        /// <param name="a_throwException">throw Exception oder return String.Empty</param>
        /// <returns>Der Benutzername.</returns>
        public string UserGetEmailAddress(ATGuid aGuid, bool a_throwException = true)
        {
            USRUser user;
            if(a_throwException)
            {
                user = Cfg.CollectUser.GetUserFromMapWithException(aGuid, "UserManager.UserGetEmailAddress");
                return user.Email;
            }
            else
            {
                user = Cfg.CollectUser.GetUserFromMap(aGuid, ATUserIncludeFlag.NormalUser);
                if(user == null)
                    return string.Empty;

                return user.Email;
            }
        }

        /// <summary>
        /// Gibt den Namen der Firma eines bestimmten Benutzers zurück.
        /// </summary>
        /// <param name="aGuid">Guid des Benutzers</param>
        /// <param name="a_throwException">throw Exception oder return String.Empty</param>
        /// <returns>Der Firmenname.</returns>
        public string UserGetCompanyName(ATGuid aGuid, bool a_throwException = true)
        {
            USRUser user;
            if (a_throwException)
            {
                user = Cfg.CollectUser.GetUserFromMapWithException(aGuid, "UserManager.UserGetCompanyName");
                return user.Company;
            }
            else
            {
                user = Cfg.CollectUser.GetUserFromMap(aGuid, ATUserIncludeFlag.NormalUser);
                if (user == null)
                    return string.Empty;

                return user.Company;
            }
        }

        /// <summary>
        /// Geht den Guid eines Benutzers zurück
        /// </summary>
        /// <param name="a_xmppAddress">Xmpp Benutzername des Benutzers</param>
        /// <param name="a_userIncludeFlag">flags</param>
        /// <param name="a_bSoftDeletedWebUser">soft-deleted WebUser suchen</param>
        /// <returns>Guid des Benutzers. Empty Guid wenn nicht gefunden.</returns>
        public ATGuid UserGetGuid(string a_xmppAddress, ATUserIncludeFlag a_userIncludeFlag, bool a_bSoftDeletedWebUser = true)
        { // muss in db lock aufgerufen werden
            if (!string.IsNullOrEmpty(a_xmppAddress))
            {
                USRUser user = Cfg.CollectUser.GetUserFromMapAccount(a_xmppAddress, a_userIncludeFlag, a_bSoftDeletedWebUser);
                if (user != null)
                    return user.ObjectGuid;

                if(this.UserXmppFormat == ATUserXmppFormat.AsPhoneNumber)
                { // Format 12345,u:1,p:2345@
                    var tryPhoneAsUser = ATUserCltServices.TryParseXPhoneUserConstXmpp(a_xmppAddress);
                    if (tryPhoneAsUser != null)
                    {
                        user = Cfg.CollectUser.GetUserFromMap(tryPhoneAsUser.Value.guid, a_userIncludeFlag, a_bSoftDeletedWebUser);
                        if (user != null)
                            return user.ObjectGuid;
                    }
                }

                if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.FederationExtUser)) // zum Schluß, um schnelle Suchen nicht auszubremsen
                { // neue Suche
                    user = Cfg.CollectUser.GetFederationExtUserFromMapSipXmppAddress(a_xmppAddress);
                    if (user != null)
                        return user.ObjectGuid;
                }                
            }
            return ATGuid.EmptyGuid(); // nicht gefunden
        }

        /// <summary>
        /// Geht den Xmpp Benutzername eines Benutzers zurück, falls es sich um einen Account Benutzernamen handelt
        /// oder falls es sich bei a_xmppAddress um ein Guid handelt.
        /// </summary>
        /// <param name="a_xmppAddress">Eingabe: Xmpp Benutzername oder Account Benutzername oder Guid.</param>
        /// <param name="a_xmppAddressValidated">Gültiger Xmpp Benutzername wenn der Rückgabewert true oder null ist.</param>
        /// <param name="a_userIncludeFlag">flags</param>
        /// <param name="a_bSoftDeletedWebUser">soft-deleted WebUser suchen</param>
        /// <returns>null wenn a_xmppAddress bereits ein gültiger Xmpp Benutzername ist.</returns>
        public bool? UserConvertToXmppAddress(string a_xmppAddress, out string a_xmppAddressValidated, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.All, bool a_bSoftDeletedWebUser = true)
        { // muss in db lock aufgerufen werden
            return DoUserConvertToXmppOrAccount(true, a_xmppAddress, out a_xmppAddressValidated, a_userIncludeFlag, a_bSoftDeletedWebUser, true);
        }

        /// <summary>
        /// Sucht den Benutzer über Account, Telefonformat, Federation-Adresse oder Guid und liefert
        /// dessen Xmpp Benutzernamen bzw. Account Benutzernamen.
        /// </summary>
        /// <param name="a_bConvertToXmpp">true: Xmpp Benutzername, false: Account Benutzername.</param>
        /// <param name="a_xmppAddress">Eingabe: Xmpp Benutzername oder Account Benutzername oder Guid.</param>
        /// <param name="a_xmppAddressValidated">Ergebnis wenn der Rückgabewert true oder null ist.</param>
        /// <param name="a_userIncludeFlag">flags</param>
        /// <param name="a_bSoftDeletedWebUser">soft-deleted WebUser suchen</param>
        /// <param name="a_bTryParseGuid">Eingabe auch als Guid auswerten.</param>
        /// <returns>null wenn die Eingabe bereits dem Ergebnis entspricht.</returns>
        private bool? DoUserConvertToXmppOrAccount(bool a_bConvertToXmpp, string a_xmppAddress, out string a_xmppAddressValidated, ATUserIncludeFlag a_userIncludeFlag, bool a_bSoftDeletedWebUser, bool a_bTryParseGuid)
        {
            a_xmppAddressValidated = null;
            if (string.IsNullOrWhiteSpace(a_xmppAddress))
                return false;

            USRUser user = Cfg.CollectUser.GetUserFromMapAccount(a_xmppAddress, a_userIncludeFlag, a_bSoftDeletedWebUser);

            if (user == null && this.UserXmppFormat == ATUserXmppFormat.AsPhoneNumber)
            {
                var tryPhoneAsUser = ATUserCltServices.TryParseXPhoneUserConstXmpp(a_xmppAddress);
                if (tryPhoneAsUser != null)
                    user = Cfg.CollectUser.GetUserFromMap(tryPhoneAsUser.Value.guid, a_userIncludeFlag, a_bSoftDeletedWebUser);
            }

            if (user == null && a_userIncludeFlag.HasFlag(ATUserIncludeFlag.FederationExtUser))
                user = Cfg.CollectUser.GetFederationExtUserFromMapSipXmppAddress(a_xmppAddress);

            if (user == null && a_bTryParseGuid && ATGuid.TryParse(a_xmppAddress, out ATGuid userGuid))
                user = Cfg.CollectUser.GetUserFromMap(userGuid, a_userIncludeFlag, a_bSoftDeletedWebUser);

            if (user == null)
                return false;

            if (user.IsAdmin || user.InternalUser)
                return false;

            a_xmppAddressValidated = a_bConvertToXmpp ? user.XmppAddress : user.XmppAccount;
            if (a_xmppAddressValidated == a_xmppAddress)
                return null;
            return true;
        }

        /// <summary>
        /// Geht den Xmpp Uri eines Benutzers zurück, falls es sich um einen Account Uri handelt
        /// oder falls es sich bei a_xmppAddress.First um ein Guid handelt.
        /// </summary>
        /// <param name="a_xmppAddress">Eingabe: Xmpp Benutzername oder Account Benutzername oder Guid.</param>
        /// <param name="a_xmppAddressValidated">Gültiger Xmpp Benutzername wenn der Rückgabewert true oder null ist.</param>
        /// <param name="a_userIncludeFlag">flags</param>
        /// <param name="a_bSoftDeletedWebUser">soft-deleted WebUser suchen</param>
        /// <returns>null wenn a_xmppAddress bereits ein gültiger Xmpp Benutzername ist.</returns>
        public bool? UserConvertToXmppAddress(ATUri a_xmppAddress, out ATUri a_xmppAddressValidated, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.All, bool a_bSoftDeletedWebUser = true)
        { // muss in db lock aufgerufen werden
            a_xmppAddressValidated = null;
            if (!ATUri.IsUriValidAndNotEmpty(a_xmppAddress, true, ATUri.UriKind.XmppAccount, ATUri.UriKind.User))
                return false;

            if (a_xmppAddress.Kind == ATUri.UriKind.XmppAccount)
            {
                bool? bRet = DoUserConvertToXmppOrAccount(true, a_xmppAddress.Value, out string strXmppAddressValidated, a_userIncludeFlag, a_bSoftDeletedWebUser, false);
                if (bRet == null)
                    a_xmppAddressValidated = a_xmppAddress;
                else if (bRet.Value)
                    a_xmppAddressValidated = new ATUri(strXmppAddressValidated, ATUri.UriKind.XmppAccount);
                return bRet;
            }
            else if (a_xmppAddress.Kind == ATUri.UriKind.User)
            {
                USRUser user = Cfg.CollectUser.GetUserFromMap(a_xmppAddress.ToUserGuid(), a_userIncludeFlag, a_bSoftDeletedWebUser);
                if (user != null)
                {
                    if (user.IsAdmin || user.InternalUser)
                        return false;

                    a_xmppAddressValidated = new ATUri(user.XmppAddress, ATUri.UriKind.XmppAccount);
                    if (a_xmppAddressValidated == a_xmppAddress)
                        return null;
                    return true;
                }
            }
            else if (a_xmppAddress.Kind == ATUri.UriKind.XmppAddressPC || a_xmppAddress.Kind == ATUri.UriKind.XmppAddressApp)
            {
                if (a_userIncludeFlag.HasFlag(ATUserIncludeFlag.FederationExtUser))
                {
                    bool? bRet = DoUserConvertToXmppOrAccount(true, a_xmppAddress.Value, out string strXmppAddressValidated, ATUserIncludeFlag.FederationExtUser, false, false);
                    if (bRet == null)
                        a_xmppAddressValidated = a_xmppAddress;
                    else if (bRet.Value)
                        a_xmppAddressValidated = new ATUri(strXmppAddressValidated, ATUri.UriKind.XmppAccount);
                    return bRet;
                }
            }
            return false;
        }

        /// <summary>
        /// Geht den Account Benutzernamen eines Benutzers zurück, falls es sich um einen Xmpp Benutzernamen handelt
        /// oder falls es sich bei a_xmppAccount um ein Guid handelt.
        /// </summary>
        /// <param name="a_xmppAccount">Eingabe: Xmpp Benutzername oder Account Benutzername oder Guid.</param>
        /// <param name="a_xmppAccountValidated">Gültiger Xmpp Benutzername wenn der Rückgabewert true oder null ist.</param>
        /// <param name="a_userIncludeFlag">flags</param>
        /// <param name="a_bSoftDeletedWebUser">soft-deleted WebUser suchen</param>
        /// <returns>null wenn a_xmppAccountValidated bereits ein gültiger Xmpp Benutzername ist.</returns>
        public bool? UserConvertToAccount(string a_xmppAccount, out string a_xmppAccountValidated, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.All, bool a_bSoftDeletedWebUser = true)
        { // muss in db lock aufgerufen werden
            return DoUserConvertToXmppOrAccount(false, a_xmppAccount, out a_xmppAccountValidated, a_userIncludeFlag, a_bSoftDeletedWebUser, true);
        }

        /// <summary>
        /// Gibt den Config Group Pfad (Niederlassung > Config Gruppe) zurück. 
        /// Z.B. { "NL Köln > CG1" oder "NL Köln" }
        /// </summary>
        /// <param name="guid">Guid des Benutzers.</param>
        /// <returns>Config Group Pfad (Niederlassung > Config Gruppe).</returns>
        public string UserGetConfigGroupPath(ATGuid guid)
        {
            try
            {
                USRUser usr = null;
                if ((usr = Cfg.CollectUser.GetNormalUserFromMap(guid)) != null)
                {
                    ATConfigGroup cg = ConfigGroupQuery(usr.ParentObjectGuid, false, true, false);
                    ATBranch branch = BranchQuery(cg.GuidBranch, false);
                    if (branch.GuidConfigGroupDefault.Equals(cg.ObjectGuid))
                        return branch.Name;
                    return branch.Name + " > " + cg.Name;
                }
            }
            catch
            { }
            return string.Empty;
        }

        /// <summary>
        /// Gibt den Eltern Guid des Benutzers zurück.
        /// </summary>
        /// <param name="userId">Guid des Benutzers.</param>
        /// <returns>Das Eltern Guid des Benutzers. Empty Guid wenn der Benutzer nicht existiert.</returns>
        public ATGuid UserGetConfigGroupId(ATGuid userId)
        {
            try
            {
                USRUser usr = null;
                if ((usr = Cfg.CollectUser.GetNormalUserFromMap(userId)) != null)
                    return usr.ParentObjectGuid;
            }
            catch
            { }
            return ATGuid.EmptyGuid();
        }

        /// <summary>
        /// Löscht den Benutzer aus allen Kontaktlisten.
        /// </summary>
        /// <remarks>
        /// Verwendung durch das Domänenmodell (vgl. ServerConnectorEf.EfStoreUsers).
        /// </remarks>
        /// <param name="a_userGuid">Guid des Benutzers</param>
        /// <param name="a_serverTimestamp">Server Timestamp</param>
        /// <param name="a_affectedUsers">Benutzer in deren Kontaktlisten der Benutzer entfernt wurde.</param>
        public void EfRemoveUserContactFromAllContactLists(ATGuid a_userGuid, string a_serverTimestamp, ref List<ATGuid> a_affectedUsers)
        {
            // für Domänenmodell synchronisieren (vgl. ServerConnectorEf.EfStoreUsers)
            Cfg.EfRemoveUserContactFromAllContactLists(a_userGuid, a_serverTimestamp, ref a_affectedUsers);
        }

        /// <summary>
        /// Gibt das Department des Benutzers zurück.
        /// </summary>
        /// <param name="guid">Guid des Benutzers.</param>
        /// <returns>Das Department des Benutzers.</returns>
        public string UserGetDepartment(ATGuid guid)
        {
            try
            {
                USRUser usr = null;
                if ((usr = Cfg.CollectUser.GetNormalUserFromMap(guid)) != null)
                    return usr.Department;
            }
            catch
            { }
            return string.Empty;
        }

        /// <summary>
        /// Gibt den Name des Benutzers zurück.
        /// </summary>
        /// <param name="guid">Guid des Benutzers.</param>
        /// <param name="addAccountName">hängt den Account Benutzernamen dem Rückgabewert an.</param>
        /// <param name="addConfigGroupPath">hängt den Config Groups Pfad dem Rückgabewert an.</param>
        /// <returns>Der Name des Benutzers.</returns>
        public string UserGetName(ATGuid guid, bool addAccountName = true, bool addConfigGroupPath = false)
        {
            try
            {
                USRUser usr = null;
                if ((usr = Cfg.CollectUser.GetNormalUserFromMap(guid)) != null)
                    return UserGetName(usr.ObjectGuid, usr.FirstName, usr.LastName, usr.AccountName, addAccountName, addConfigGroupPath);
            }
            catch
            { }
            return string.Empty;
        }

        /// <summary>
        /// Gibt den Name des Benutzers zurück.
        /// </summary>
        /// <param name="user">Benutzerobjekt.</param>
        /// <param name="addAccountName">hinzufügen von Account Name zum Namen des Benutzers.</param>
        /// <param name="addConfigGroupPath">Hinzufügen vom Config Groups Pfad zum Namen des Benutzers.</param>
        /// <returns>Der Name Benutzers.</returns>
        public string UserGetName(ATUserSerial user, bool addAccountName = true, bool addConfigGroupPath = false)
        {
            if (user != null)
            {
                if (user.IsCallCenterUser)
                {
                    string s = user.TelephoneNumber;
                    if (!string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(user.MobileTelephoneNumber))
                        s += ", ...";
                    return UserGetName(user.ObjectGuid, user.FirstName, user.LastName, s, !string.IsNullOrEmpty(s), addConfigGroupPath);
                }
                else
                    return UserGetName(user.ObjectGuid, user.FirstName, user.LastName, user.AccountName, addAccountName, addConfigGroupPath);
            }
            return string.Empty;
        }

        private string UserGetName(ATGuid objectGuid, string firstName, string lastName, string accountName, bool addAccountName, bool addConfigGroupPath)
        {
            string path = string.Empty;
            if (addConfigGroupPath)
                path = UserGetConfigGroupPath(objectGuid);

            
            return (string.IsNullOrWhiteSpace(lastName) ? string.Empty : lastName.Trim()) +
                        (string.IsNullOrWhiteSpace(firstName) ? string.Empty : ", " + firstName.Trim()) +
                        ((!addAccountName || string.IsNullOrWhiteSpace(accountName)) ? string.Empty : " (" + accountName.Trim() + ")") +
                        (string.IsNullOrEmpty(path) ? string.Empty : ", " + path);
        }

        /// <summary>
        /// Gibt den Anzeigenamen des Benutzers zurück.
        /// </summary>
        /// <remarks>
        /// Liefert "Vorname Nachname" wenn mindestens Nachname oder Vorname gesetzt ist. Ansonsten "".
        /// </remarks>
        /// <param name="aUserGuid">Guid des Benutzers</param>
        /// <param name="a_userIncludeFlag">flags</param>
        /// <param name="a_bSoftDeletedWebUser">soft-deleted WebUser suchen</param>
        /// <returns>Benutzername oder null bei Benutzer fehlt.</returns>
        public string UserGetDisplayName(ATGuid aUserGuid, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.All, bool a_bSoftDeletedWebUser = true)
        {
            USRUser user = Cfg.CollectUser.GetUserFromMap(aUserGuid, a_userIncludeFlag, a_bSoftDeletedWebUser);
            if (user == null)
                return null;
            return ATUserCltServices.BuildUserName(user.FirstName, user.LastName);
        }
        #endregion

        #region CALBEREL.Atlas.UM.IUserManager2 Members
        /// <summary>
        /// Get user serial object
        /// </summary>
        /// <param name="a_userGuid">user guid</param>
        /// <param name="a_userIncludeFlag">flags</param>
        /// <param name="a_bSoftDeletedWebUser">soft-deleted WebUser suchen</param>
        /// <param name="a_userExcludeFlag">Ausbruch aus der Schleife bei dieser Flag.</param>
        /// <returns>user serial object</returns>
        public ATUserSerial UserGet(ATGuid a_userGuid, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser, bool a_bSoftDeletedWebUser = false, ATUserIncludeFlag a_userExcludeFlag = ATUserIncludeFlag.None)
        {
            UserLogServices.LOG_DEBUG("UserManager.UserGet", "Begin: Benutzer holen {0}, flags={1}, soft-deleted={2}.", a_userGuid, a_userIncludeFlag, 
                                      a_bSoftDeletedWebUser);

            USRUser mapUser = Cfg.CollectUser.GetUserFromMapWithException(a_userGuid, "UserManager.UserGet", a_userIncludeFlag, a_bSoftDeletedWebUser, a_userExcludeFlag); //only the current state is interesting
            ATUserSerial user = ATUserSerial.CreateInstance(mapUser);

            user.AuthUserLocked = mapUser.AuthUserLocked;
            DateTime timestamp = mapUser.AuthUserLockedDateTime;
            if (user.AuthUserLocked && timestamp != DateTime.MinValue)
                user.AuthUserUnlockDateTime = timestamp.AddMinutes(TimeoutWrongLoginMinutes);

            UserLogServices.LOG_DEBUG("UserManager.UserGet", "End: Benutzer holen {0}, '{1}', {2}. Returniert OK.", a_userGuid, user.ObjectName, user.ObjectGuid);

            return user;
        }

        /// <summary>
        /// Gruppe holen
        /// </summary>
        /// <param name="a_guid">Gruppenguid</param>
        public ATGroupSerial GroupGet(ATGuid a_guid)
        {
            UserLogServices.LOG_DEBUG("UserManager.GroupGet", "Begin: Gruppe holen {0}.", a_guid);

            USRGroup mapGroup = Cfg.CollectGroup.GetGroupFromMapWithException(a_guid, "UserManager.GroupGet"); //only the current state is interesting
            ATGroupSerial group = ATGroupSerial.CreateInstance(mapGroup);

            UserLogServices.LOG_DEBUG("UserManager.GroupGet", "End: Gruppe holen {0}, '{1}', {2}. Returniert OK.", a_guid, group.ObjectName, group.ObjectGuid);

            return group;
        }
        #endregion

        #region CALBEREL.Atlas.UM.IUserManagerEx Members
        /// <summary>
        /// Konfiguration neu laden
        /// </summary>
        public void ReloadAll()
        {
            UserLogServices.LOG_DEBUG("UserManager.ReloadAll", "Begin: Neuladen der Konfiguration.");

            AccessContainerManager("UserManager.ReloadAll");

            lock (MuxThis)
            {
                try
                {
                    lock (MuxDBWrite)
                    {
                        UMInternal newInternal = new UMInternal();
                        newInternal.LoadCurrentConfiguration(m_this);
                        m_this.m_umInternal = newInternal;
                        m_this.m_umInternal.CurrentUMMain = m_this;
                        m_this.m_netAuthentication.Clear();
                        try
                        {
                            UserLogServices.LOG_INFO("UserManager.ReloadAll", "ids_EmptyResource", "Reload licences");
                            m_this.License.Reload(m_this);
                        }
                        catch (Exception ex)
                        {
                            UserLogServices.LOG_WARNING("UserManager.ReloadAll", "ids_EmptyResource", "Licence error. Exception: " + ex.Message);
                        }
                    }
                }
                catch (Exception exc)
                {
                    UserLogServices.LOG_ALERT("UserManager.ReloadAll", "ids_logAlertUserManager", exc.Message);

                    m_this.Cfg.ClearConfiguration();

                    ATLoaderServices.ShutDownServer();

                    throw exc;
                }
            }

            BuildSearchCache();

            UserLogServices.LOG_DEBUG("UserManager.ReloadAll", "End: Neuladen der Konfiguration.");
        }

        /// <summary>
        /// Benutzer löschen
        /// </summary>
        /// <param name="a_guid">Benutzerguid</param>
        /// <param name="a_deletedByConnector">Durch den Konnektor gelöscht. PhoneManager soll den Benutzer nicht noch einmal als gelöscht markiert in Domänenmodell schreiben</param>
        public void UserDelete(ATGuid a_guid, bool a_deletedByConnector = false)
        {
            if (!IsNormalUserCreated(a_guid))
            {
                if (TempWebUserManager.IsUserCreated(this, a_guid))
                {
                    TempWebUserManager.UserDelete(this, a_guid, true);

                    RemoveJwtRefreshToken(a_guid);

                    TryRemoveUserLogInfo(a_guid);

                    return;
                }
                else if (IsFedExtUserCreated(a_guid))
                {
                    TempFederationExtUserManager.UserDelete(this, a_guid);

                    TryRemoveUserLogInfo(a_guid);

                    return;
                }
            }
            UserLogServices.LOG_DEBUG("UserManager.UserDelete", "Begin: Benutzer löschen {0} durch Konnektor {1}.", a_guid, a_deletedByConnector);

            ATUserSerial userOld = UserGet(a_guid); //only for LOG_DEBUG output

            ATOnUserTemplateChangedEventArgs delUserArgs = null;
            USRUser usr = null;
            lock (MuxDBWrite)
            {
                usr = Cfg.CollectUser.GetUserFromMapWithException(a_guid, "UserManager.UserDelete", ATUserIncludeFlag.NormalUser);
                if (!usr.AllowDelete)
                {
                    ATResourceString text = ResX.Ids_UserDeleteDeniedObj;
                    throw new ATUserExceptionDeleteDenied(text);
                }

                ArrayList groups = new ArrayList();
                ATGuid[] userGroups = Cfg.CollectGroup.GetAllGroupGuidsFromMap();
                if (userGroups != null)
                {
                    foreach (ATGuid groupGuid in userGroups)
                    {
                        USRGroup oldGroup = Cfg.CollectGroup.GetGroupFromMap(groupGuid);
                        if (oldGroup != null)
                        {
                            if (oldGroup.ContainsMember(usr.ObjectGuid))
                                groups.Add(oldGroup);
                        }
                    }
                }

                ATConfigGroup cg = null;
                if (!usr.IsAdmin && !usr.InternalUser)
                {
                    try
                    {
                        cg = GetConfigGroupFromCacheNoLock(usr.ParentObjectGuid, true);
                    }
                    catch (Exception exc)
                    {
                        UserLogServices.LOG_DEBUG("UserManager.UserDelete", 
                                                    "Konfigurationsgrupe {0} nicht gefunden. Exception: {1}", 
                                                    usr.ParentObjectGuid, exc.Message);
                        throw;
                    }
                }

                Cfg.DeleteUser(usr);

                RemoveJwtRefreshToken(a_guid);

                TryRemoveUserLogInfo(a_guid);

                if(!usr.IsAdmin && !usr.InternalUser)
                {
                    try
                    {
                        License.OnUserDeleted(this, cg, usr);
                    }
                    catch (Exception ex)
                    {
                        UserLogServices.LOG_WARNING("UserManager.UserDelete", "ids_EmptyResource", "Licence error. User: " + usr.ObjectGuid.ToString() + ", " + usr.ObjectName + ". Exception: " + ex.Message);
                    }

                    // Template changed notification in background, Remove Template
                    delUserArgs = new ATOnUserTemplateChangedEventArgs(usr.ParentObjectGuid, usr.ObjectGuid, 
                                                                       ATOnUserTemplateChangedEventArgs.EnAction.Delete);
                }

                // Update-Error im Konnektor
                foreach (USRGroup group in groups)
                {
                    if (group != null)
                        Cfg.RemoveMemberFromGroup(usr.ObjectGuid, group);
                }

                // Remove Contact
                if (!usr.IsAdmin && !usr.InternalUser)
                {
                    try
                    {
                        _ = Task.Delay(100).ContinueWith(f =>
                        {
                            try
                            {
                                Relationship.OnContactDeleted(this, usr.ObjectGuid);
                            }
                            catch (Exception exc)
                            {
                                UserLogServices.LOG_WARNING("UserManager.UserDelete", "ids_EmptyResource", "Cannot delete relationship from role holder. User: " + usr.ObjectGuid.ToString() + ", " + usr.ObjectName + ". Exception: " + exc.Message);
                            }
                        });
                    }
                    catch (Exception exc)
                    {
                        UserLogServices.LOG_WARNING("UserManager.UserDelete", "ids_EmptyResource", "Cannot delete relationship from role holder. User: " + usr.ObjectGuid.ToString() + ", " + usr.ObjectName + ". Exception: " + exc.Message);
                    }

                    //Domänenmodell
                    try
                    {
                        _ = Task.Delay(200).ContinueWith(f =>
                        {
                            try
                            {
                                Cfg.EfOnUserDeleted(usr.ObjectGuid, a_deletedByConnector);
                            }
                            catch (Exception exc)
                            {
                                UserLogServices.LOG_WARNING("UserManager.UserDelete", "ids_EmptyResource", "Cannot update ef model. User: " + usr.ObjectGuid.ToString() + ", " + usr.ObjectName + ". Exception: " + exc.Message);
                            }
                        });
                    }
                    catch (Exception exc)
                    {
                        UserLogServices.LOG_WARNING("UserManager.UserDelete", "ids_EmptyResource", "Cannot update ef model. User: " + usr.ObjectGuid.ToString() + ", " + usr.ObjectName + ". Exception: " + exc.Message);
                    }

                }
            }

            RemoveUserFromSearchCache(userOld); 
            ATWorkstationManager.Instance.ClearCache(userOld.ObjectGuid);

            if (delUserArgs != null)
            {
                try
                {
                    _ = Task.Run(() => ATCSServices.SaveInvoke(OnUserTemplateChanged, this, () => delUserArgs, true));
                }
                catch (Exception ex)
                {
                    UserLogServices.LOG_DEBUG("UserManager.UserDelete", "OnUserTemplateChanged.SaveInvoke Exception: {0}", ex.Message);
                }
            }

            if (m_generalSettings.SyncADProxyAddresses)
                SignalUserEvent(UserChangeType.DeleteUser, a_guid);

            try
            {
                IATRoleManager manager = GetRoleManager();
                if (manager != null)
                    _ = Task.Factory.StartNew(() => manager.FireOnEmptyUserCache(new ATOnEmptyUserCacheParams(ATOnEmptyUserCacheParams.UserRelationshipChanges.AllContacts, usr.ObjectGuid, usr.PublicContainer, ATGuid.Empty, string.Empty)));
            }
            catch (Exception ex)
            {
                UserLogServices.LOG_DEBUG("UserManager.UserDelete", "OnEmptyCache Exception: {0}", ex.Message);
            }
            UserLogServices.LOG_DEBUG("UserManager.UserDelete", "End: Benutzer löschen {0}. Returniert OK.", a_guid);
        }

        /// <summary>
        /// Gruppe löschen
        /// </summary>
        /// <param name="a_guid">Guid der Gruppe</param>
        /// <param name="a_bUpdateAuthMap">Authentisierungstabelle updaten, nicht mehr verwendet</param>
        internal void Priv_GroupDelete(ATGuid a_guid, bool a_bUpdateAuthMap)
        {
            UserLogServices.LOG_DEBUG("UserManager.GroupDelete", "Begin: Gruppe löschen {0}, update auth={1} ", a_guid, a_bUpdateAuthMap);

            lock (MuxDBWrite)
            {
                USRGroup toDel = Cfg.CollectGroup.GetGroupFromMapWithException(a_guid, "UserManager.GroupDelete");
                Cfg.DeleteGroup(toDel, a_bUpdateAuthMap);
            }
            UserLogServices.LOG_DEBUG("UserManager.GroupDelete", "End: Gruppe löschen {0}. Returniert OK.", a_guid);
        }
        #endregion

        private bool HasAdminRole(ATGuid a_adminGuid, ATAdminRoleEnum a_adminRole)
        {
            try
            {
                ATAdminRoleEnum roles = AdminGetRoles(a_adminGuid);
                return ((roles & a_adminRole) == a_adminRole);
            }
            catch { }
            return false;
        }

    } // UMMain Class
} // CALBEREL.Atlas.User namespace
