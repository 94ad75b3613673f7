using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.DirectoryServices;
using System.Linq;
using System.Threading.Tasks;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Membership;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Telephony;
using CALBEREL.Atlas.UserPresence;

namespace CALBEREL.Atlas.User
{
	public sealed partial class UMMain : IUMInternal, 
		IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager, IATBranchRelationshipManager, IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager, IATCallCenterUserManager,
		IATNetAuthentication, IATSecUserManager, IATGeneralSettings, HealthManagement.IATHealthClient
	{
		#region IATUserRelationshipManager

		/// <summary>
		/// Fügt dem Benutzer die angegebenen Kontakte mit der angegebenen Beziehung hinzu.
		/// </summary>
		public void RelationshipUserAddContacts(ATGuid aUserGuid, ATUserRelationshipType aRelationship, HashSet<ATUri> aContacts)
		{
			Relationship.UserAddContacts(this, aUserGuid, aRelationship, aContacts);
		}

		/// <summary>
		/// Removes a contact entry from the list of guids that is generally allowed to see the presence
		/// of a user.
		/// </summary>
		public void RelationshipUserRemoveContact(ATGuid aUserGuid, ATUri aContact)
		{
			Relationship.UserRemoveContact(this, aUserGuid, aContact);
		}

		/// <summary>
		/// Removes a contact entry from the list of guids that is generally allowed to see the presence
		/// of a user.
		/// </summary>
		public void RelationshipUserRemoveContacts(ATGuid aUserGuid, HashSet<ATUri> aContacts)
		{
			Relationship.UserRemoveContacts(this, aUserGuid, aContacts);
		}

		/// <summary>
		/// Returns the roleParent that defines the object a user has the right to
		/// do something with.
		/// </summary>
		public ATUserRelationshipType RelationshipUserGetContactV5(ATGuid aUserGuid, ATGuid aContactGuid)
		{
			return Relationship.UserGetContactV5(this, aUserGuid, aContactGuid);
		}

		/// <summary>
		/// Returns the roleParent that defines the object a user has the right to
		/// do something with.
		/// </summary>
		/// <param name="aUserGuid">Own user (personalized user not external).</param>
		/// <param name="aContact">Xmpp address of the contact-user or groupcontact.</param>
		/// <returns>Tupel with the Relationship, Groups an user is member in and if the user is blocked.</returns>
		public Tuple<ATUserRelationshipType, List<ATUserRelationshipType>, bool> RelationshipUserGetContactV6(ATGuid aUserGuid, ATUri aContact)
		{
			return Relationship.UserGetContactV6(this, aUserGuid, aContact);
		}

		/// <summary>
		/// Returns if contact is blockes on user.
		/// </summary>
		/// <param name="aUserGuid">user that blocks contact</param>
		/// <param name="aContact">blocked contact</param>
		public bool RelationshipIsContactBlocked(ATGuid aUserGuid, ATUri aContact)
		{
			return Relationship.IsContactBlocked(this, aUserGuid, aContact);
		}

		/// <summary>
		/// Returns true, when the user aUserGuid and the contact aContactGuid are in an identical RoleHolder,
		/// otherwise false.
		/// </summary>
		/// <returns>True, when the user aUserGuid and the contact aContactGuid are in an identical RoleHolder,
		/// otherwise false.</returns>
		public bool RelationshipUserGetContactInRoleHolder(ATGuid aUserGuid, ATGuid aContactGuid)
		{
			return Relationship.UserGetContactInRoleHolder(this, aUserGuid, aContactGuid);
		}

		/// <summary>
		/// Returns the default roleparent defined in this configgroup by the guid.
		/// </summary>
		/// <param name="aUserGuid">Own user (personalized user not external).</param>
		/// <param name="aDefaultRelationshipRoleParent">Out relationship role parent, could be empty on no default or error.</param>
		/// <param name="aVip">Out boolean vip.</param>
		/// <returns>True, when success.</returns>
		public bool RelationshipUserGetDefaultRoleParentGuid(ATGuid aUserGuid, out ATGuid aDefaultRelationshipRoleParent, out Boolean aVip)
		{
			return Relationship.UserGetDefaultRoleParentGuid(this, aUserGuid, out aDefaultRelationshipRoleParent, out aVip);
		}

		/// <summary>
		/// Returns the default roleparent defined in the configgroup of the contact if contact is external,
		/// if contact is not external the default roleparent is returned.
		/// </summary>
		/// <param name="aDefaultRelationshipRoleParent">Out ATGuid, could be empty (default).</param>
		/// <param name="aVip">Out boolean true when vip, otherwise false.</param>
		/// <returns>True, when success.</returns>
		public bool RelationshipUserGetDefaultRoleParentGuid(ATGuid aUserGuid, ATGuid aContactGuid, out ATGuid aDefaultRelationshipRoleParent, out Boolean aVip)
		{
			return Relationship.UserGetDefaultRoleParentGuid(this, aUserGuid, aContactGuid, out aDefaultRelationshipRoleParent, out aVip);
		}

		/// <summary>
		/// Returns the default roleparent defined in the configgroup of the contact if contact is external,
		/// if contact is not external the default roleparent is returned.
		/// Also returns if contact is in role holder of identity, the dedicated relationship mode and if the contact is blocked by the identity.
		/// </summary>
		/// <param name="aDefaultRelationshipRoleParent">Out ATGuid, could be empty (default).</param>
		/// <param name="aVip">Out boolean true when vip, otherwise false.</param>
		/// <param name="aIsContactInRoleHolder">Out booelan true when contact is in role holder of identity, otherwise false.</param>
		/// <param name="aRelationshipMode">Out relationship mode defined by right denials of identity.</param>
		/// <param name="aIsContactBlocked">Out booelan true when contact is blocked by identity, otherwise false.</param>
		/// <returns>True, when success.</returns>
		public Boolean RelationshipUserGetDefaultRoleParentGuidV6(ATGuid aUserGuid, ATGuid aContactGuid, String aContactXmppAddress, out ATGuid aDefaultRelationshipRoleParent, out Boolean aVip, out Boolean aIsContactInRoleHolder, out ATUserRelationshipMode aRelationshipMode, out Boolean aIsContactBlocked)
		{
			return Relationship.UserGetDefaultRoleParentGuidV6(this, aUserGuid, aContactGuid, aContactXmppAddress, out aDefaultRelationshipRoleParent, out aVip, out aIsContactInRoleHolder, out aRelationshipMode, out aIsContactBlocked);
		}

		/// <summary>
		/// Setzt die für das übergebene Objekt zu verweigenden RechtAttribut-Werte.<br/>
		/// Die entsprechenden Rechte aktualisieren den Security-Cache des übergebenen Objektes und die Liste mit den Kontakten, die Rechte bekommen haben.<br/>
		/// (Nur Appointment.ShowUserPicture und Appointment.ShowUserLocation werden behandelt.)
		/// Es werden ggf. aktuell angemeldete Benutzer über das Ändern der Rechte informiert.
		/// </summary>
		/// <param name="aUserGuid">Die Guid des zu aktualisierenden Benutzers.</param>
		/// <param name="aDenyShowPicture">Ein Bool ob auf das Foto geschaut werden kann oder nicht.</param>
		/// <param name="aDenyShowLocation">Ein Bool ob auf die Location geschaut werden kann oder nicht.</param>
		public void RelationshipUserChangeRights(ATGuid aUserGuid, Boolean aDenyShowPicture, Boolean aDenyShowLocation)
        {
			var deniedRights = new List<String>();
			var setToDefault = new List<String>();

			if (aDenyShowPicture)
			{
				deniedRights.Add("Appointment.ShowUserPicture");
			}
			else
			{
				setToDefault.Add("Appointment.ShowUserPicture");
			}
			if (aDenyShowLocation)
			{
				deniedRights.Add("Appointment.ShowUserLocation");
			}
			else
			{
				setToDefault.Add("Appointment.ShowUserLocation");
			}

			Relationship.UserChangeRights(this, aUserGuid, deniedRights, setToDefault);
		}

		/// <summary>
		/// Setzt die für das übergebene Objekt zu verweigenden RechtAttribut-Werte.<br/>
		/// Die entsprechenden Rechte aktualisieren den Security-Cache des übergebenen Objektes und die Liste mit den Kontakten, die Rechte bekommen haben.<br/>
		/// Es werden ggf. aktuell angemeldete Benutzer über das Ändern der Rechte informiert.
		/// </summary>
		/// <param name="aUserGuid">Die Guid des zu aktualisierenden Benutzers.</param>
		/// <param name="aDeniedRights">Die Liste der RechtAttribut-Namen, die an den Argumenten <paramref name="aUserGuid"/> abhängen.</param>
		/// <param name="aSetToDefault">List of rights to set to default</param>
		public void RelationshipUserChangeRights(ATGuid aUserGuid, List<String> aDeniedRights, List<String> aSetToDefault)
		{
			Relationship.UserChangeRights(this, aUserGuid, aDeniedRights, aSetToDefault);
		}

		/// <summary>
		/// Aktualisiert die Beziehungen der angegebenen Benutzer zu den angegebenen Kontakten.<br/>
		/// Es werden ggf. aktuell angemeldete Benutzer über das Ändern der Beziehungen informiert.
		/// </summary>
		/// <param name="aUserGuids">Guids of users for whom relationships have to be updated.</param>
		public void RelationshipUserUpdateContacts(List<ATGuid> aUserGuids)
		{
			Relationship.UserUpdateContacts(this, aUserGuids);
		}

		/// <summary>
		/// Aktualisiert die Beziehungen der angegebenen Benutzer zu den angegebenen Kontakten.<br/>
		/// Es werden ggf. aktuell angemeldete Benutzer über das Ändern der Beziehungen informiert.
		/// </summary>
		/// <param name="aUserGuid">Der Benutzer,<br/>
		/// bei dem die Kontakte geprüft werden sollen.</param>
		public void RelationshipUserUpdateContacts(ATGuid aUserGuid)
		{
			Relationship.UserUpdateContacts(this, new List<ATGuid> { aUserGuid });
		}

		/// <summary>
		/// Erlaubt dem Benutzer die Rechte auf den Standardzustand einer Standardrolle zurückzusetzen.
		/// </summary>
		/// <param name="aUserGuids">Die Liste der Benutzer, bei denen die Updates durchgeführt werden sollen.</param>
		/// <param name="aUserGuidsDone">The method to call then all entries are calculated and updated.</param>
		public void RelationshipUserResetToDefault(List<ATGuid> aUserGuids, Action<IEnumerable<ATGuid>> aUserGuidsDone)
		{
			Relationship.UserResetToDefault(this, aUserGuids, aUserGuidsDone);
		}

		/// <summary>
		/// Erlaubt dem Benuzter die Rechte auf den Standardzustand einer userdefinierten Rolle zurücksetzen.
		/// </summary>
		/// <param name="aConfiGroupGuid">Guid der Konfigurationsgruppe, für die die Standardrolle geändert werden soll.</param>
		/// <param name="aRelationship">Neue Rolle.</param>
		public void RelationshipSetDefaultForExternal(ATGuid aConfiGroupGuid, ATUserRelationshipType aRelationship)
		{
			Relationship.SetDefaultForExternal(this, aConfiGroupGuid, aRelationship);
		}

		/// <summary>
		/// Erlaubt dem Benuzter die Rechte auf den Standardzustand einer userdefinierten Rolle zurücksetzen.
		/// </summary>
		/// <param name="aConfiGroupGuid">Guid der Konfigurationsgruppe, für die die Standardrolle geändert werden soll.</param>
		/// <param name="aRelationship">Die Standardrolle des jeweiligen externen Benutzers, der in der jeweiligen Konfigurationsgruppe liegt.</param>
		public void RelationshipSetDefaultForOtherBranches(ATGuid aConfiGroupGuid, ATUserRelationshipType aRelationship)
		{
			Relationship.SetDefaultForOtherBranches(this, aConfiGroupGuid, aRelationship);
		}

		/// <summary>
		/// Erlaubt dem Benuzter die Rechte auf den Standardzustand einer userdefinierten Rolle zurücksetzen.
		/// </summary>
		/// <param name="aConfiGroupGuid">Guid der Konfigurationsgruppe, für die die Standardrolle geändert werden soll.</param>
		/// <param name="aRelationship">Die Neue Rolle für den Bestehenden basis Rule.</param>
		public void RelationshipSetDefaultForOwnBranch(ATGuid aConfiGroupGuid, ATUserRelationshipType aRelationship)
		{
			Relationship.SetDefaultForOwnBranch(this, aConfiGroupGuid, aRelationship);
		}

		#endregion IATUserRelationshipManager

		private static ATSecuredObjectImpl GetSecurityObjectImpl(ATDirectoryProperty a_securedObjectProperty)
		{
			ATSecuredObjectImpl ret = null;

			try
			{
				String str = ((StringCollection)a_securedObjectProperty.Values)[0];
				ret = ATSecuredObjectImpl.Parse(str);
			}
			catch (Exception)
			{ }

			return ret;
		}

		/// <summary>
		/// Liefert die Rechte, die a_user auf a_userObj hat (modulo a_user.Container).
		/// </summary>
		/// <param name="a_user">Der Benutzer, der die Rechte hat.</param>
		/// <param name="a_userObj">Der Benutzer, an dem die Rechte hängen.</param>
		/// <param name="a_allowed">Die Liste der Rechtsnamen, die a_user auf a_userObj hat.</param>
		/// <param name="a_denied">Die Liste der Rechtsnamen, die a_user auf a_userObj nicht hat.</param>
		public void HasAccessToUser(ATGuid a_user, ATGuid a_userObj, List<string> a_allowed, List<string> a_denied)
		{
			if (a_allowed == null) throw new ArgumentNullException("a_allowed");
			if (a_denied == null) throw new ArgumentNullException("a_denied");

			if (false == ATAuthenticationServices.ImpersonateUser(a_user))
				throw new Exception("Cannot impersonate user " + Cfg.CollectUser.Trace(a_user));

			try
			{
				USRUser normalUser = Cfg.CollectUser.GetNormalUserFromMap(a_userObj);

				if (normalUser == null) throw new Exception("User " + Cfg.CollectUser.Trace(a_userObj) + " not found");

				foreach (string right in m_allUserRightsWithAttribute)
				{
					if ((normalUser).HasAccess(right, normalUser.PublicContainer))
						a_allowed.Add(right);
					else
						a_denied.Add(right);
				}

				var propsToRead = new StringCollection();
				propsToRead.AddRange(m_propertyNamesSecuredObj);

				ATDirectoryObject dirObject = ATDirectoryServices.ReadObject(a_userObj, propsToRead);

				if (false == dirObject.ObjectClass.Contains("user"))
					throw new Exception("Invalid class name of object " + Cfg.CollectUser.Trace(a_userObj) + ", expected user");

				ATSecuredObjectImpl securityObjImpl = GetSecurityObjectImpl(dirObject.Properties["calberelAtlasDirectoryClassSecured_securedObject"]);

				if (securityObjImpl == null) throw new Exception("Cannot get secured object " + Cfg.CollectUser.Trace(a_userObj) + " from database");

				Hashtable allRightsOfUserObj = ATSecurityManager.Instance.GetRightAttributes(typeof(USRUser));
				foreach (DictionaryEntry entry in ATSecurityManager.Instance.GetRightAttributes(typeof(IntVirtualLineObject)))
				{
					allRightsOfUserObj[entry.Key] = entry.Value;
				}
				foreach (DictionaryEntry entry in this.GetPresenceTemplateManager().GetRightAttributes("calberelAtlasUserPresence"))
				{
					allRightsOfUserObj[entry.Key] = entry.Value;
				}

				foreach (string right in m_allUserRights)
				{
					if (securityObjImpl.HasAccess(right, allRightsOfUserObj, normalUser.PublicContainer))
						a_allowed.Add(right);
					else
						a_denied.Add(right);
				}
			}
			catch { throw; }
			finally { ATAuthenticationServices.RevertUser(); }
		}

		/// <summary>
		/// Liefert die Rechte, die a_user auf a_lineObj hat.
		/// </summary>
		/// <param name="a_user">Der Benutzer, der die Rechte hat.</param>
		/// <param name="a_lineObj">Die Virtuelle Leitung, an der die Rechte hängen.</param>
		/// <param name="a_allowed">Die Liste der Rechtsnamen, die a_user auf a_lineObj hat.</param>
		/// <param name="a_denied">Die Liste der Rechtsnamen, die a_user auf a_lineObj nicht hat.</param>
		public void HasAccessToLine(ATGuid a_user, ATGuid a_lineObj, List<string> a_allowed, List<string> a_denied)
		{
			if (a_allowed == null) throw new ArgumentNullException("a_allowed");
			if (a_denied == null) throw new ArgumentNullException("a_denied");

			if (false == ATAuthenticationServices.ImpersonateUser(a_user))
				throw new Exception("Cannot impersonate user " + Cfg.CollectUser.Trace(a_user));

			try
			{
				StringCollection propsToRead = new StringCollection();
				propsToRead.AddRange(m_propertyNamesSecuredObj);

				// die property PublicLine vom a_lineObj muss auch gelesen werden.
				propsToRead.Add("calberelAtlasVirtualLine_PublicLine");

				ATDirectoryObject dirObject = ATDirectoryServices.ReadObject(a_lineObj, propsToRead);

				if (false == dirObject.ObjectClass.Contains("calberelAtlasVirtualLine"))
					throw new Exception("Invalid class name of object " + a_lineObj.ToString() + ", expected calberelAtlasVirtualLine");

				ATSecuredObjectImpl securityObjImpl = GetSecurityObjectImpl(dirObject.Properties["calberelAtlasDirectoryClassSecured_securedObject"]);

				if (securityObjImpl == null) throw new Exception("Cannot get secured object " + a_lineObj.ToString() + " from database");

				bool isPrivateLine = false;
				try
				{
					String str = ((StringCollection)(dirObject.Properties["calberelAtlasVirtualLine_PublicLine"].Values))[0];
					isPrivateLine = !Boolean.Parse(str);
				}
				catch (Exception ex)
				{
					throw new Exception("Cannot get 'PropertyNamePublicLine' of line object " + a_lineObj.ToString() + " from database. Exception: " + ex.Message);
				}

				Hashtable allRightsOfLineObj = ATSecurityManager.Instance.GetRightAttributes(typeof(IntVirtualLineObject));

				// im Enumerator ist der Schlüssel der Rechtname sowie der Wert der entsprechende RightAttribute.
				foreach (string right in allRightsOfLineObj.Keys)
				{
					if (securityObjImpl.HasAccess(right, allRightsOfLineObj, dirObject.ParentObjectGuid, isPrivateLine))
						a_allowed.Add(right);
					else
						a_denied.Add(right);
				}
			}
			catch { throw; }
			finally { ATAuthenticationServices.RevertUser(); }
		}

		public bool HasAccess(ATGuid a_user, ATGuid? a_accessor = null, params string[] a_rights)
		{
			if (a_rights.Length == 0) throw new ArgumentOutOfRangeException("a_rights");

			USRUser user = Cfg.CollectUser.GetUserFromMapWithException(a_user, "UserManager.HasAccess", ATUserIncludeFlag.NormalUser, true);
			

			if (a_accessor != null)
			{
				if (a_accessor == a_user)
					return true;

				if (false == ATAuthenticationServices.ImpersonateUser(a_accessor.Value))
					throw new InvalidOperationException("Cannot impersonate user " + Cfg.CollectUser.Trace(a_accessor.Value));
			}

			try
			{
				foreach (string right in a_rights)
				{
					if (false == user.HasAccess(right, user.PublicContainer))
					{
						return false;
					}
				}
			}
			finally
			{
				if (a_accessor != null) ATAuthenticationServices.RevertUser();
			}

			return true;
		}

		public Hashtable GetRightAttributes(string a_objectType)
		{
			switch (a_objectType)
			{
				case "calberelAtlasUserPresence":
					return this.GetPresenceTemplateManager().GetRightAttributes(a_objectType);

				case "user":
					return ATSecurityManager.Instance.GetRightAttributes(typeof(USRUser));

				case "calberelAtlasVirtualLine":
					return ATSecurityManager.Instance.GetRightAttributes(typeof(IntVirtualLineObject));

				default:
					throw new ArgumentOutOfRangeException("a_objectType", "GetRightAttributes oft type " + a_objectType);
			}
		}

		void RoleAndRightsDiagnostic()
		{
			try
			{
				var rightNames = new HashSet<string> { };

				foreach (var item in m_allUserRights) rightNames.Add(item);
				foreach (var item in m_allUserRightsWithAttribute) rightNames.Add(item);
				foreach (var item in m_allLineRights) rightNames.Add(item);
				foreach (var item in m_allAppointmentPatternRights) rightNames.Add(item);

                foreach (var item in UMRelationship.m_roleGuid2Relationship)
				{
					var role = RoleManager.Instance.RoleGet(item.Key);

					foreach (var right in role.Rights)
					{
						if (rightNames.Contains(right) == false)
						{
							UserLogServices.LOG_WARNING("UserManager.RoleAndRightsDiagnostic", "ids_EmptyResource", String.Format("Invalid right name '{0}' in role '{1:F}' {2}", right, item.Value, item.Key)); 
						}
					}
				}

				var roleOwner = RoleManager.Instance.RoleGet(ATGuid.Parse("00000000-0000-0000-0000-000000000303"));

				foreach (var right in roleOwner.Rights)
				{
					if (rightNames.Contains(right) == false)
					{
						UserLogServices.LOG_WARNING("UserManager.RoleAndRightsDiagnostic", "ids_EmptyResource", String.Format("Invalid right name '{0}' in role 'Owner' {1}", right, "00000000-0000-0000-0000-000000000303")); 
					}
				}
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_WARNING("UserManager.RoleAndRightsDiagnostic", "ids_EmptyResource", String.Format("Failed: {0}", ex)); 
			}
		}

		/// <summary>
		/// Liefert zum angegebenen Benutzer das Foto als PNG-Bilddaten.
		/// </summary>
		public Byte[] PhotoGet(ATGuid aUserGuid)
		{
			USRUser user = Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UserManager.PhotoGet", ATUserIncludeFlag.All);

			// Liefert ein Foto. Wirft eine ATDirectoryException wenn nicht gefunden werden kann.
			return Priv_GetPhoto(aUserGuid);
		}

		/// <summary>
		/// Speichert beim angegebenen Benutzer das Foto als PNG-Bilddaten.
		/// </summary>
		public void PhotoSave(ATGuid aUserGuid, Byte[] aPhoto, ATUserSaveFlag aFlags)
		{
			lock (MuxDBWrite)
			{
				USRUser user = Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UserManager.PhotoSave", ATUserIncludeFlag.NormalUser);

				// Speichert ein Foto. Wirft eine ATDirectoryException, wenn nicht gespeichert werden kann.
				Priv_SavePhoto(user.ObjectGuid, user.OwnSettings, aPhoto, aFlags);
			}
		}

		/// <summary>
		/// Liefert ein Benutzerfoto. Throws an ATDirectoryException if cannot found otherwise returns the binary picture data.
		/// </summary>
		/// <param name="aUserGuid">Benutzer.</param>
		/// <returns>Binärdaten.</returns>
		private Byte[] Priv_GetPhoto(ATGuid aUserGuid)
		{
			return Cfg.GetPhoto(aUserGuid);
		}

		internal Boolean Priv_HasPhoto(ATGuid aUserGuid)
		{
			return Cfg.HasPhoto(aUserGuid);
		}

		/// <summary>
		/// Speichert ein Benutzerfoto. Throws an ATDirectoryException if save failed.
		/// </summary>
		/// <param name="aUserGuid">Benutzer der das Foto haben soll.</param>
		/// <param name="aOwnSettingsGuid">OwnSettingsGuid des Benutzers, wo das Foto gespeichert werden soll.</param>
		/// <param name="aPhoto">Binärdaten oder null zum löschen.</param>
		/// <param name="aFlags">Flag mit der Bedeutung.</param>
		private void Priv_SavePhoto(ATGuid aUserGuid, ATGuid aOwnSettingsGuid, Byte[] aPhoto, ATUserSaveFlag aFlags)
		{
			if (aUserGuid.IsEmptyGuid) throw new ArgumentOutOfRangeException("aUserGuid");
			if (aOwnSettingsGuid.IsEmptyGuid) throw new ArgumentOutOfRangeException("aOwnSettingsGuid");

			USROwnSettings ownSettings = null;

			try
			{
				ownSettings = USROwnSettings.CreateInstanceFromDirectory(aOwnSettingsGuid);
			}
			catch (ATDirectoryUnknownObjectException)
			{
				// kommt vor
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_WARNING("UserManager.Priv_SavePhoto", "ids_EmptyResource", "Cannot get USROwnSettings " + aOwnSettingsGuid.ToString() + ". Exception: " + ex.Message); 
				throw;
			}

			try
			{
				if (ownSettings == null)
				{
					// hat noch kein Foto und auch kein OwnSettings-Objekt.
					ownSettings = new USROwnSettings(aOwnSettingsGuid);
					ownSettings.Photo = ATPhotoHelper.DeepCopy(aPhoto);
					ownSettings.Insert("cn=OwnSettings", aUserGuid);
				}
				else
				{
					// hat OwnSettings.

					if (ownSettings.Photo == null && aPhoto == null)
					{
						// Ist bereits auf null gesetzt. Einfach zurückkehren
						return;
					}

					if (ownSettings.Photo != null && aPhoto != null && ownSettings.Photo.SequenceEqual(aPhoto))
					{
						// Ist bereits das gleiche Foto. Einfach zurückkehren.
						return;
					}

					ownSettings.Photo = ATPhotoHelper.DeepCopy(aPhoto);
					ownSettings.Modify(false);
				}
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_WARNING("UserManager.Priv_SavePhoto", "ids_EmptyResource", "Cannot update USROwnSettings " + aOwnSettingsGuid.ToString() + ". Exception: " + ex.Message); 
				throw;
			}

			Cfg.CollectUser.UpdateUserOwnSettingsInCache(ownSettings);

			// Wird asynchron verzögert, da das Foto noch nicht von allen Clients im Klientencache geladen wurde.
			try
			{
				IATCCSrvManager ccManager = GetClientConfigSrvManager();

				if (ccManager != null)
				{
					Task.Delay(TimeSpan.FromSeconds(1)).ContinueWith(f => ccManager.FireOnSectionChangedUser(aUserGuid, CALBEREL.Atlas.ClientConfig.CCServerSectionType.OwnSettings));
				}
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("UserManager.Priv_SavePhoto", "FireOnSectionChangedUser Exception: {0}", ex.Message);
			}

			// In Contacs vermerken, dass sich das Foto geändert hat.
			try
			{
				if ((aFlags & ATUserSaveFlag.InformContactListSrv) == ATUserSaveFlag.InformContactListSrv)
				{
					ContactList.IATCLSrvManager clManager = GetContactListSrvManager();
					Task.Delay(200).ContinueWith(f => clManager.OnMasterDataChanged(aUserGuid));
				}
			}
			catch { }
		}

        #region IATUserManager

        public ATUserXmppFormat UserXmppFormat => m_xmppFormat;

		public Boolean IsUserAccountChangeAllowed => m_isUserAccountChangeAllowed;


		public Boolean IsXmppDomainChangeAllowed
		{
			get
			{
				if (m_isXmppDomainChangeAllowed) return true;

				try
				{
					var userGuids = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();

					if (userGuids == null) return true;
					if (userGuids.Length == 0) return true;

					// If one user is not an internal administrator, return false.
					foreach (var gid in userGuids)
					{
						try
						{
							var user = UserGet(gid, ATUserIncludeFlag.NormalUser);

							if (user.IsAdmin == false) 
								return false;

							if (user.InternalUser == false)
								return false;
						}
						catch { }
					}

					return true;
				}
				catch { }

				// On exception return false.
				return false;
			}
		}

		#region LocalXmppDomains

		public String[] LocalXmppDomains
		{
			get
			{
				var val = m_cacheLocalXmppDomains;
				if (val == null)
				{
					var result = new List<String>
					{
						GetXmppDomainFromGeneralSettings()
					};

					if (this.UserXmppFormat == ATUserXmppFormat.Ucmanager)
					{
						result.Add("ucserver.local");
					}

					val = result.ToArray();
					m_cacheLocalXmppDomains = val;
				}

				return val;
			}
		}

		public Boolean IsUriLocalXmppDomain(Object a_uri, params ATUri.UriKind[] a_kind)
		{
			if (a_uri == null) return false;

			if ((a_kind == null) || (a_kind.Length == 0)) a_kind = m_localXmppDomainKinds;
			else if (a_kind.Any(x => m_localXmppDomainKinds.Contains(x) == false)) throw new ArgumentOutOfRangeException("a_kind");

			if (a_uri is String)
			{
				var parseRes = ATUri.TryParse((String)a_uri, false, a_kind);
				if (parseRes.Item1 == false) return false;
				return LocalXmppDomains.Any(x => String.Equals(parseRes.Item2.Host, x, StringComparison.InvariantCultureIgnoreCase));
			}
			else if (a_uri is ATUri)
			{
				var uri = (ATUri)a_uri;

				if (ATUri.IsUriValidAndNotEmpty(uri, true, a_kind) == false) return false;

				return LocalXmppDomains.Any(x => String.Equals(uri.Host, x, StringComparison.InvariantCultureIgnoreCase));
			}
			else
			{
				return false;
			}
		}

		private void AttachXmppDomainChanged()
		{
			ATGeneralSettingsManager.Instance.XmppDomainChanged += Instance_XmppDomainChanged;
		}

		private void DetachXmppDomainChanged()
		{
			ATGeneralSettingsManager.Instance.XmppDomainChanged -= Instance_XmppDomainChanged;
		}

		private void Instance_XmppDomainChanged(Object sender, EventArgs e)
		{
			var newDomain = GetXmppDomainFromGeneralSettings();
			var oldDomain = m_cacheXmppDomain;

			m_cacheXmppDomain = newDomain;
			m_cacheLocalXmppDomains = null;

			List<ValueTuple<ATGuid, String, String>> xmppLoginChanged;

			lock (MuxDBWrite)
			{
				Cfg.CollectUser.XmppDomainChanged(newDomain, out xmppLoginChanged);
			}

			Cfg.FireOnXmppDomainChanged(newDomain, oldDomain);

			foreach(var item in xmppLoginChanged)
			{
				Cfg.FireOnUserAtlasLoginChanged(item.Item1, (item.Item2, item.Item3), true);
			}
		}

		internal static String GetXmppDomainFromCache()
		{
			var val = m_cacheXmppDomain;
			if (String.IsNullOrEmpty(val) == false) return val;

			val = GetXmppDomainFromGeneralSettings();
			m_cacheXmppDomain = val;
			return val;
		}

		/// <summary>
		/// Returns the xmpp domain from the general settings manager. Returns a default domain on failure.
		/// </summary>
		private static String GetXmppDomainFromGeneralSettings()
		{
			try
			{
				return ATGeneralSettingsManager.Instance.XmppDomain;
			}
			catch { }

			// On exception return default.
			return "ucserver.local";
		} 

		#endregion LocalXmppDomains

		#endregion IATUserManager

		#region IATUserClientDataManager

		/// <summary>
		/// Liefert die custom Clientdaten des angegebenen Benutzers. Wirft UMUnknownUserException wenn der Benutzer nicht bekannt ist.
		/// </summary>
		/// <returns>Die Clientdaten des Benutzers.</returns>
		public Dictionary<String, String> ClientDataGet(ATGuid aUserGuid)
		{
			// Gast-Benutzer haben keine Custom Clientdaten.
			if (this.IsWebUserCreated(aUserGuid)) return new Dictionary<string, string>();

			USRUser user = Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UserManager.ClientDataGet", ATUserIncludeFlag.NormalUser);

			return Priv_GetClientData(aUserGuid);
		}

		/// <summary>
		/// Speichert die Dictionary aClientData beim Benutzer aUserGuid. Das Dictionary selbst wird zum Benutzer kopiert und kann vom aufrufenden Client verändert werden.
		/// </summary>
		/// <param name="aUserGuid">Der zu ändernde/speichernde Benutzer.</param>
		/// <param name="aData">Die Daten der Clientdaten.</param>
		/// <param name="aMergeData">If stored data should replaced or merged (default).</param>
		public void ClientDataSave(ATGuid aUserGuid, Dictionary<string, string> aData, Boolean aMergeData = true)
		{
			// Für Gastbenutzer gibt es kein Änderung der Clientdaten.
			if (this.IsWebUserCreated(aUserGuid)) throw new NotImplementedException("Cannot save client data for external user.");

			lock (MuxDBWrite)
			{
				USRUser user = Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UserManager.ClientDataSave", ATUserIncludeFlag.NormalUser);

				Priv_SaveClientData(user.ObjectGuid, user.OwnSettings, aData, aMergeData);
			}
		}

		/// <summary>
		/// Updates the client data for a user save it to Atlas storage if updateData return true.
		/// </summary>
		/// <param name="aUserGuid">Der zu ändernde/speichernde Benutzer.</param>
		/// <param name="aUpdateData">Method to modify client data, if return true the modified client data saved to Atlas storage.</param>
		/// <param name="aMergeData">If stored data should replaced or merged (default).</param>
		public void ClientDataUpdate(ATGuid aUserGuid, Func<Dictionary<string, string>, Boolean> aUpdateData, Boolean aMergeData = true)
		{
			if (aUpdateData == null) throw new ArgumentNullException(nameof(aUpdateData));

			if (this.IsWebUserCreated(aUserGuid)) throw new NotImplementedException("Cannot save client data for external user.");

			lock (MuxDBWrite)
			{
				USRUser user = Cfg.CollectUser.GetUserFromMapWithException(aUserGuid, "UserManager.ClientDataSave", ATUserIncludeFlag.NormalUser);

				var clientData = new Dictionary<string, string>(Priv_GetClientData(aUserGuid) ?? new Dictionary<string, string>());

				if (aUpdateData(clientData))
				{
					Priv_SaveClientData(user.ObjectGuid, user.OwnSettings, clientData, aMergeData);
				}
			}
		}

		private Dictionary<string, string> Priv_GetClientData(ATGuid aUserGuid)
		{
			var ownSettings = Cfg.CollectUser.GetUserOwnSettingsFromCache(aUserGuid);

			if (ownSettings == null) return null;

			return ownSettings.ClientData.Dictionary;
		}

		private void Priv_SaveClientData(ATGuid aUserGuid, ATGuid aOwnSettingsGuid, Dictionary<string, string> aClientData, Boolean aMergeData = true)
		{
			if (aUserGuid.IsEmptyGuid) throw new ArgumentOutOfRangeException("aUserGuid");
			if (aOwnSettingsGuid.IsEmptyGuid) throw new ArgumentOutOfRangeException("aOwnSettingsGuid");
			if (aClientData == null) throw new ArgumentNullException("aClientData");

			USROwnSettings ownSettings = null;

			try
			{
				ownSettings = USROwnSettings.CreateInstanceFromDirectory(aOwnSettingsGuid);
			}
			catch (ATDirectoryUnknownObjectException)
			{
				// kommt vor
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_WARNING("UserManager.Priv_SaveClientData", "ids_EmptyResource", "Cannot get USROwnSettings " + aOwnSettingsGuid.ToString() + ". Exception: " + ex.Message); 
				throw;
			}

			try
			{
				if (ownSettings == null)
				{
					// Hat noch kein OwnSettings-Objekt.
					ownSettings = new USROwnSettings(aOwnSettingsGuid);
					ownSettings.ClientData.Dictionary = aClientData;
					ownSettings.Insert("cn=OwnSettings", aUserGuid);
				}
				else
				{
					// Hat OwnSettings.

					if (ownSettings.ClientData.Dictionary == null)
					{
						// Es gibt noch keine Clientdaten.
						ownSettings.ClientData.Dictionary = aClientData;
					}
					else if (aMergeData)
					{
						// Alle Clientdaten des Parameters werdne hinzugefügt oder die vorhandenen ersetzt.
						foreach (var item in aClientData)
						{
							ownSettings.ClientData.Dictionary[item.Key] = item.Value;
						}
					}
					else
					{
						// Replace Client data with new data
						ownSettings.ClientData.Dictionary = aClientData;
					}

					ownSettings.Modify(false);
				}
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_WARNING("UserManager.Priv_SaveClientData", "ids_EmptyResource", "Cannot update USROwnSettings " + aOwnSettingsGuid.ToString() + ". Exception: " + ex.Message); 
				throw;
			}

			Cfg.CollectUser.UpdateUserOwnSettingsInCache(ownSettings);

			try
			{
				IATCCSrvManager ccManager = GetClientConfigSrvManager();

				if (ccManager != null)
				{
					Task.Delay(TimeSpan.FromSeconds(1)).ContinueWith(f => ccManager.FireOnSectionChangedUser(aUserGuid, CALBEREL.Atlas.ClientConfig.CCServerSectionType.ClientData));
				}
			}
			catch (Exception ex)
			{
				UserLogServices.LOG_DEBUG("UserManager.Priv_SaveClientData", "FireOnSectionChangedUser Exception: {0}", ex.Message);
			}
		}

		#endregion IATUserClientDataManager

		public event EventHandler<ATOnWebUserDeletedEventArgs> OnWebUserDeleted;
	}
}
