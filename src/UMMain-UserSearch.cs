using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.HealthManagement;
using CALBEREL.Atlas.LDAPUtilities;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.PKI.Certificate;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Services.Node;
using CALBEREL.Atlas.User.Authentication;
using CALBEREL.Atlas.User.WindowsNTAuthentication;
using Microsoft.Practices.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;

namespace CALBEREL.Atlas.User
{
	/// <summary>
	/// Anbindung des Benutzerdienstes an die interne Konfiguration.
	/// </summary>
	public sealed partial class UMMain : IUMInternal, IATUserManager, IATAdministratorManager, IATBranchManager, IATUserRelationshipManager, IATBranchRelationshipManager, IATUserPhotoManager, IATUserClientDataManager, IATWebUserManager, IATFederationExtUserManager, IATCallCenterUserManager, IATNetAuthentication, IATSecUserManager, IATGeneralSettings, IATHealthClient
	{
		#region With filter

		/// <summary>
		/// Returniert alle angelegten Benutzer (Konferenzteilnehmer, Applikationsbenutzer, normale Benutzer).
		/// Admin-Benutzer werden nicht ausgewertet.
		/// ...z.Z. Verzicht auf angezeigte Konferenzteilnehmer wegen Probleme in COM (änderung der Konferenzteilnehmer während des Auslesens).
		/// </summary>
		/// <returns>Alle Benutzer.</returns>
		public ArrayList UserGetAll(ATUserIncludeFlag a_userExcludeFlag = ATUserIncludeFlag.None)
		{
			UserLogServices.LOG_DEBUG("UserManager.UserGetAll", "Begin: Benutzer holen (alle).", null);
			ArrayList ret = new ArrayList();
			ATGuid[] arr = Cfg.CollectUser.GetAllUserGuidsFromMap(ATUserIncludeFlag.NormalUser, a_userExcludeFlag);
			if (arr == null || arr.Length == 0)
			{
				UserLogServices.LOG_DEBUG("UserManager.UserGetAll", "End: Benutzer holen (alle). Keine Benutzer.", null);
				return ret;
			}

			foreach (ATGuid g in arr)
			{
				try
				{
					ATUserSerial user = UserGet(g, ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);
					if (user == null || user.IsAdmin || user.InternalUser)
					{
						// Admin-Benutzer und interne Benutzer sind hier nicht gewünscht
						continue;
					}
					ret.Add(user);
				}
				catch (ATUserExceptionUserNotFound)
				{
					// OK, Benutzer gelöscht
				}
				catch (Exception ex)
				{
					UserLogServices.LOG_DEBUG("UserManager.UserGetAll", "Benutzer {0}. Exception {1}", g, ex.Message);
				}
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetAll", "End: Benutzer holen (alle). Returniert {0} Benutzer.", ret.Count);
			return ret;
		}

		/// <summary>
		/// Auflisten aller Benutzer .
		/// </summary>
		/// <returns>Alle Benutzer.</returns>
		public ArrayList UserGetAllGuids()
		{
			UserLogServices.LOG_DEBUG("UserManager.UserGetAllGuids", "Begin: Benutzer holen (alle).", null);
			ArrayList ret = new ArrayList();
			ATGuid[] arr = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
			if (arr == null || arr.Length == 0)
			{
				UserLogServices.LOG_DEBUG("UserManager.UserGetAllGuids", "End: Benutzer holen (alle). Keine Benutzer.", null);
				return ret;
			}

			foreach (ATGuid g in arr)
			{
				try
				{
					ret.Add(g);
				}
				catch (ATUserExceptionUserNotFound)
				{
					// OK, Benutzer gelöscht
				}
				catch (Exception ex)
				{
					UserLogServices.LOG_DEBUG("UserManager.UserGetAllGuids", "Benutzer {0}. Exception {1}", g, ex.Message);
				}
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetAllGuids", "End: Benutzer holen (alle). Returniert {0} Benutzer.", ret.Count);
			return ret;
		}

		/// <summary>
		/// Holen von Benutzern nach Ihrer Guid-Liste.
		/// </summary>
		/// <returns>Alle Benutzer.</returns>
		public ArrayList UserGetByUserGuids(ArrayList aGuids)
		{
			CheckNullArgumentWithException(aGuids, "UserManager.UserGetByUserGuids");

			UserLogServices.LOG_DEBUG("UserManager.UserGetByUserGuids", "Begin: Benutzer holen (Guid-Liste).", null);
			ArrayList ret = new ArrayList();

			foreach (ATGuid g in aGuids)
			{
				try
				{
					ATUserSerial user = UserGet(g, ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);
					if (user == null || user.IsAdmin || user.InternalUser)
					{
						// Admin-Benutzer und interne Benutzer sind hier nicht gewünscht
						continue;
					}
					if (user != null)
					{
						ret.Add(user);
					}
				}
				catch (ATUserExceptionUserNotFound)
				{
					// OK, Benutzer gelöscht
				}
				catch (Exception ex)
				{
					UserLogServices.LOG_DEBUG("UserManager.UserGetByUserGuids", "Benutzer {0}. Exception {1}", g, ex.Message);
				}
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByUserGuids", "End: Benutzer holen (Guid-Liste). Returniert {0} Benutzer.", ret.Count);
			return ret;
		}

		/// <summary>
		/// Liefert alle Benutzer anhand der übergebenen Email-Adressen.
		/// Es zählen nur normale XP-Benutzer.
		/// </summary>
		/// <param name="a_searchValues">Liste von einem oder mehreren Email-Adressen</param>
		/// <param name="a_ret">(Ref.)Liste zur Übernahme der Ergebenisse (wird auch eine Liste übergeben, wird sie hier ggf. erweitert)</param>
		public void UserGetByEmail(ATStringCollection a_searchValues, ref HashSet<ATGuid> a_ret)
		{
			if (a_searchValues == null || a_searchValues.Count == 0)
			{
				return;
			}

			ATGuid[] arr = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
			if (arr == null || arr.Length == 0)
			{
				return;
			}

			StringCollection checkStr = new StringCollection();
			foreach (string item in a_searchValues)
			{
				string test = item.ToLower().Trim();
				if (test.Length > 0)
				{
					checkStr.Add(test);
				}
			}

			if (checkStr.Count == 0)
			{
				return;
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByEmail", "Begin: Suche Benutzer nach Email-Adresse '{0}' (Anzahl {1})", checkStr[0], checkStr.Count);

			if (a_ret == null)
			{
				a_ret = new HashSet<ATGuid>();
			}

			foreach (ATGuid g in arr)
			{
				USRUser u = Cfg.CollectUser.GetNormalUserFromMap(g);
				if (u != null && !u.IsAdmin && !u.InternalUser && !String.IsNullOrWhiteSpace(u.Email))
				{
					string test = u.Email.ToLower().Trim();
					if (checkStr.Contains(test))
					{
						a_ret.Add(u.ObjectGuid);
					}
				}
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByEmail", "End: {0} Benutzer mit der Email-Adresse '{1}'", a_ret.Count, checkStr[0]);
		}

		/// <summary>
		/// Liefert alle Benutzer anhand der übergebenen Vor- und Nachnamen.
		/// Es zählen nur normale XP-Benutzer.
		/// </summary>
		/// <param name="a_searchValues">Liste von einem oder mehreren Namen</param>
		/// <param name="a_ret">(Ref.)Liste zur Übernahme der Ergebenisse (wird auch eine Liste übergeben, wird sie hier ggf. erweitert)</param>
		public void UserGetByFirstAndLastName(ATStringCollection a_searchValues, ref HashSet<ATGuid> a_ret)
		{
			if (a_searchValues == null || a_searchValues.Count == 0)
			{
				return;
			}

			ATGuid[] arr = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
			if (arr == null || arr.Length == 0)
			{
				return;
			}

			StringCollection checkStr = new StringCollection();
			foreach (string item in a_searchValues)
			{
				string test = item.ToLower().Trim();
				if (test.Length > 0)
				{
					checkStr.Add(test);
				}
			}

			if (checkStr.Count == 0)
			{
				return;
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByFirstAndLastName", "Begin: Suche Benutzer nach Name '{0}' (Anzahl {1})", checkStr[0], checkStr.Count);

			if (a_ret == null)
			{
				a_ret = new HashSet<ATGuid>();
			}

			foreach (ATGuid g in arr)
			{
				USRUser u = Cfg.CollectUser.GetNormalUserFromMap(g);
				if (u != null && !u.IsAdmin && !u.InternalUser)
				{
					string testFN = "|" + u.FirstName.ToLower().Trim() + "|";
					testFN = testFN.Replace("||", "|");
					int oldLen = -1;
					while (oldLen != testFN.Length)
					{
						oldLen = testFN.Length;
						testFN = testFN.Replace("  ", " ");
					}
					testFN = testFN.Replace(" ", "|");
					string testLN = "|" + u.LastName.ToLower().Trim() + "|";
					testLN = testLN.Replace("||", "|");

					oldLen = -1;
					while (oldLen != testLN.Length)
					{
						oldLen = testLN.Length;
						testLN = testLN.Replace("  ", " ");
					}
					testLN = testLN.Replace(" ", "|");

					foreach (string key in checkStr)
					{
						string test = "|" + key + "|";
						oldLen = -1;
						while (oldLen != test.Length)
						{
							oldLen = test.Length;
							test = test.Replace("  ", " ");
						}
						test = test.Replace(" ", "|");

						if (test.Contains(testFN) && test.Contains(testLN))
						{
							test = test.Replace(testFN, "|");
							test = test.Replace(testLN, "|");
							test = test.Replace("|", "").Trim();
							if (test.Length == 0)
							{
								a_ret.Add(u.ObjectGuid);
							}
						}
					}
				}
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByFirstAndLastName", "End: {0} Benutzer mit dem Namen '{1}'", a_ret.Count, checkStr[0]);
		}

		/// <summary>
		/// Auflisten aller Benutzer.
		/// </summary>
		/// <param name="a_organisationUnit">Organisations-Bereich. Mit "" wird der Filter nicht auf den Bereich angewendet.</param>
		/// <param name="a_filter">Filterregel für Namen, Vornamen, Nachname, Fax, </param>
		/// <param name="a_filterValue">Filterwert. Für a_filter=ALL unbeachtet.</param>
		/// <returns>Alle Benutzer.</returns>
		public ArrayList UserGetAll3(String a_organisationUnit, ATUserServices.User.Filter a_filter, String a_filterValue)
		{
			UserLogServices.LOG_DEBUG("UserManager.UserGetAll3", "Begin: Benutzer holen (mit Filter).", null);
			ArrayList ret = new ArrayList();
			ATGuid[] arr = Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
            if (arr == null || arr.Length == 0)
            {
				UserLogServices.LOG_DEBUG("UserManager.UserGetAll3", "End: Benutzer holen (mit Filter). Keine Benutzer.", null);
				return ret;
            }

			a_filterValue = (a_filterValue ?? String.Empty).ToLower();

            foreach (ATGuid g in arr)
			{
                try
                {
					ATUserSerial user = UserGet(g, ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);
					if (user == null || user.IsAdmin || user.InternalUser)
					{
						// Admin-Benutzer und interne Benutzer sind hier nicht gewünscht
						continue;
					}

					bool isOK = false;

					switch (a_filter)
					{
                        case ATUserServices.User.Filter.ALL:
							isOK = true;
							break;
                        case ATUserServices.User.Filter.LOGIN_OR_LASTNAME:
                            if (a_filterValue.Length > 0)
                            {
								if (user.AccountName.ToLower().IndexOf(a_filterValue) >= 0 || user.LastName.ToLower().IndexOf(a_filterValue) >= 0)
								{
									isOK = true;
								}
							}
							break;
						case ATUserServices.User.Filter.FIRSTNAME:
							if(a_filterValue.Length > 0 && user.FirstName.ToLower().IndexOf(a_filterValue) >= 0)
                            {
								isOK = true;
                            }
							break;
						case ATUserServices.User.Filter.FAXNUMBER:
							if (a_filterValue.Length > 0 && user.FaxNumber.ToLower().Trim().IndexOf(a_filterValue) >= 0)
							{
								isOK = true;
							}
							break;
						case ATUserServices.User.Filter.PHONENUMBER:
							if (a_filterValue.Length > 0 && user.TelephoneNumber.ToLower().Trim().IndexOf(a_filterValue) >= 0)
							{
								isOK = true;
							}
							break;
						case ATUserServices.User.Filter.MOBILEPHONENUMBER:
							if (a_filterValue.Length > 0 && user.MobileTelephoneNumber.ToLower().Trim().IndexOf(a_filterValue) >= 0)
							{
								isOK = true;
							}
							break;
						case ATUserServices.User.Filter.EMAIL:
							if (a_filterValue.Length > 0 && user.Email.ToLower().Trim().CompareTo(a_filterValue) == 0)
							{
								isOK = true;
							}
							break;
					}
					if (user != null && isOK)
					{
						// au nur bestimmte Unterstrukturen
						if(a_organisationUnit.Length > 0)
						{
							String test = user.ReadableDN.ToLower();
							test = test.Substring(0, test.LastIndexOf("/"));
							if (test.IndexOf(a_organisationUnit.ToLower()) >= 0)
							{
								ret.Add(user);
							}
						}
						else
						{
							ret.Add(user);
						}
					}
				}
				catch (ATUserExceptionUserNotFound)
				{
					// OK, Benutzer gelöscht
				}
				catch (Exception ex)
				{
					UserLogServices.LOG_DEBUG("UserManager.UserGetAll3", "Benutzer {0}. Exception {1}", g, ex.Message);
				}
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetAll3", "End: Benutzer holen (mit Filter). Returniert {0} Benutzer.", ret.Count);
			return ret;
		}

		/// <summary>
		/// Auflisten Benutzer eines Unternehmens.
		/// </summary>
		/// <param name="aGuids">Guids der zu suchenden Organisations-Bereiche(Container Abteilungen oder Filialen), dessen Benutzer aufgelistet werden sollen. Mit EmptyGuid() wird der Filter nicht auf den Bereich angewendet.</param>
		/// <param name="aSearchText">Such-Text.</param>
		/// <param name="a_userIncludeFlag">Flags für interne, normale Deaktivierten Benutzer Anwendungen und Call-Center-Agent(en). </param>
		/// <param name="aIncludePhoneNumbers">Such-Text gegen Telefon-Nr., Fax-Nr., Handy-Nr. und Datendienste-Nummer des Benutzers und auch Telefone zuweisen vergleichen.</param>
		/// <param name="aIncludeEmailAddresses">EMail-Adressen mit zur Suche berücksichtigen.</param>
		/// <returns>Alle Benutzer des Unternehmens..z.Z. Verzicht auf angezeigte Konferenzteilnehmer wegen Probleme in COM (änderung der Konferenzteilnehmer während des Auslesens).</returns>
		public ArrayList UserGetByBranches(List<ATGuid> aGuids, string aSearchText, ATUserIncludeFlag a_userIncludeFlag, bool aIncludePhoneNumbers = false, bool aIncludeEmailAddresses = false)
		{
			UserLogServices.LOG_DEBUG("UserManager.UserGetByBranches", "Begin. Filter {0}, {1}, {2}", aSearchText, aIncludePhoneNumbers, a_userIncludeFlag);

			ArrayList ret = new ArrayList();
			ATGuid[] arr = Cfg.CollectUser.GetAllUserGuidsFromMap(a_userIncludeFlag, ATUserIncludeFlag.None);

			if (arr == null || arr.Length == 0)
			{
				return ret;
			}

			List<ATGuid> checkGuids = new List<ATGuid>();
			if (aGuids != null && aGuids.Count > 0)
			{
				foreach (ATGuid key in aGuids)
				{
					try
					{
						if (!BranchIsBranch(key))
						{
							if (!checkGuids.Contains(key))
							{
								checkGuids.Add(key);
							}
						}
						else
						{
							List<ATConfigGroup> cgs = ConfigGroupQueryAll(key, false, true, true);
							checkGuids.AddRange(cgs.Select(confiGroup => confiGroup.ObjectGuid));
						}
					}
					catch
					{
						if (!checkGuids.Contains(key))
						{
							checkGuids.Add(key);
						}
					}
				}
			}

			Guid testGuid;
			bool checkGuid = Guid.TryParse(aSearchText, out testGuid);

			bool checkSid = false;
			if (!String.IsNullOrEmpty(aSearchText))
			{
				string pattern = @"^S-\d-\d+-(\d+-){1,14}\d+$";
				checkSid = System.Text.RegularExpressions.Regex.IsMatch(aSearchText, pattern);
			}

			// Zum Filtern zulässige Positionen im Ausgabetext
			// Wildcard-Support
			ATSearchString src = new ATSearchString(aSearchText);

			foreach (ATGuid key in arr)
			{
				try
				{
					USRUser user = Cfg.CollectUser.GetUserFromMap(key, a_userIncludeFlag, false, ATUserIncludeFlag.None);
					if (user == null || user.IsAdmin || user.InternalUser || ((user.IsCallCenterUser && checkGuids.Count != 1) && ((a_userIncludeFlag & ATUserIncludeFlag.SystemUser) == 0)))
					{
						// Admin-Benutzer, internt Benutzer, werden hier nicht gewünscht
						continue;
					}
					if (checkGuids.Count > 0)
					{
						if (!checkGuids.Contains(user.ParentObjectGuid))
						{
							continue;
						}
					}
					bool ok = false;

					ATConfigGroup aParent = ConfigGroupQuery(user.ParentObjectGuid, false, true, false);  // Aufruf von außerhalb der DB!!
					ATBranch aBranch = BranchQuery(aParent.GuidBranch, false); // Aufruf von außerhalb der DB!!
					string branchParentName = string.Empty;
					if (aBranch.GuidConfigGroupDefault.Equals(aParent.ObjectGuid))
					{
						branchParentName = aBranch.Name;
					}
					else
					{
						branchParentName = aBranch.Name + " > " + aParent.Name;
					}

					// Filtertext auf jeden Fall auch in GUIDs und Account-Namen ausführen !!
					string guidStr = Guid.Empty.ToString();
					if (checkGuid)
					{
						guidStr = user.ObjectGuid.Guid.ToString();
					}
					string sidStr = "S-0-0-00-000000000-0000000000-0000000000-0000";
					if (checkSid)
					{
						sidStr = user.WindowsSid.ToString();
					}

					if (aIncludePhoneNumbers && aIncludeEmailAddresses)
					{
						ok = src.Check(new String[] { branchParentName, guidStr, sidStr, user.AccountName, user.FirstName, user.LastName, user.Department, user.Email, user.MobileTelephoneNumber, user.TelephoneNumber, user.HomePhoneNumber, user.FaxNumber, user.HomeOfficeNumber });
					}
					else if (aIncludePhoneNumbers)
					{
						ok = src.Check(new String[] { branchParentName, guidStr, sidStr, user.AccountName, user.FirstName, user.LastName, user.Department, user.MobileTelephoneNumber, user.TelephoneNumber, user.HomePhoneNumber, user.FaxNumber, user.HomeOfficeNumber });
					}
					else if (aIncludeEmailAddresses)
					{
						ok = src.Check(new String[] { branchParentName, guidStr, sidStr, user.AccountName, user.FirstName, user.LastName, user.Department, user.Email });
					}
					else
					{
						ok = src.Check(new String[] { branchParentName, guidStr, sidStr, user.AccountName, user.FirstName, user.LastName, user.Department });
					}
					if (ok)
					{
						ret.Add(ATUserSerial.CreateInstance(user));
					}
				}
				catch
				{
				}
			}

			UserLogServices.LOG_DEBUG("UserManager.UserGetByBranches", "End. Found {0} user", ret.Count);
			return ret;
		}

		# endregion /With filter

		#region IUMGroupManager implementation

		/// <summary>
		/// Fügt den einen Benutzer zu der gewählten Gruppe hinzu.
		/// </summary>
		/// <param name="a_groupToGuid">Die Gruppe, zu der ein Benutzer hinzugefügt wird.</param>
		/// <param name="a_memberGuid">Der hinzuzufügende Benutzer.</param>
		/// <param name="a_bUpdateAuthMap">True, wenn die intere Liste der effektiven Berechtigungen update werden soll.</param>
		internal void GroupMemberAddUser(ATGuid a_groupToGuid, ATGuid a_memberGuid, Boolean a_bUpdateAuthMap)
		{
			GroupMemberAddUser(a_groupToGuid, new List<ATGuid>() { a_memberGuid }, a_bUpdateAuthMap);
		}

		/// <summary>
		/// Fügt die angegebene Liste von Benutzern zu der gewählten Gruppe hinzu.
		/// </summary>
		/// <param name="a_groupToGuid">Die Gruppe, zu der Benutzer hinzugefügt werden.</param>
		/// <param name="a_memberGuids">Liste von Benutzern die hinzugefügt werden...als GUID.</param>
		/// <param name="a_bUpdateAuthMap">True, wenn die intere Liste der effektiven Berechtigungen update werden soll.</param>
		internal void GroupMemberAddUser(ATGuid a_groupToGuid, IEnumerable<ATGuid> a_memberGuids, Boolean a_bUpdateAuthMap)
		{
			UserLogServices.LOG_DEBUG("UserManager.GroupMemberAddUser", "Benutzer {0} zu der Gruppe {1} hinzufügen, update auth={2}", a_memberGuids, a_groupToGuid, a_bUpdateAuthMap);
			lock (MuxDBWrite)
			{
				USRGroup group = Cfg.CollectGroup.GetGroupFromMapWithException(a_groupToGuid, "UserManager.GroupMemberAddUser");

				foreach (var a_memberGuid in a_memberGuids)
				{
					if (a_groupToGuid == a_memberGuid)
					{
						continue;
					}

					USRUser user = Cfg.CollectUser.GetNormalUserFromMap(a_memberGuid);
					if (user == null)
					{
						UserLogServices.LOG_DEBUG("UserManager.GroupMemberAddUser", "Benutzer {0} nicht gefunden", a_memberGuid);
						continue;
					}

					Cfg.AddMemberToGroup(user.ObjectGuid, group);

					if (a_bUpdateAuthMap)
					{
						Cfg.CollectAuth.FillMapsForUser(user, true, true, false, null, Cfg.CollectUser, Cfg.CollectGroup);
					}
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.GroupMemberAddUser", "Benutzer {0} wurden zu der Gruppe {1} hinzufügt.", a_memberGuids, a_groupToGuid);
		}

		/// <summary>
		/// Fügt den angegebene Gruppe zu der gewählten Gruppe hinzu.
		/// </summary>
		/// <param name="a_groupToGuid">Die Gruppe, zu der eine Gruppe hinzugefügt wird.</param>
		/// <param name="a_memberGuid">Die Gruppe, die hinzugefügt wird - als GUID.</param>
		/// <param name="a_bUpdateAuthMap">True, wenn die intere Liste der effektiven Berechtigungen update werden soll.</param>
		internal void GroupMemberAddGroup(ATGuid a_groupToGuid, ATGuid a_memberGuid, Boolean a_bUpdateAuthMap)
		{
			GroupMemberAddGroup(a_groupToGuid, new List<ATGuid>() { a_memberGuid }, a_bUpdateAuthMap);
		}

		/// <summary>
		/// Fügt die angegebene Liste von Gruppen zu der gewählten Gruppe hinzu.
		/// </summary>
		/// <param name="a_groupToGuid">Die Gruppe, zu der Gruppen hinzugefügt werden.</param>
		/// <param name="a_memberGuids">Liste von Gruppen, die hinzugefügt werden...als GUID.</param>
		/// <param name="a_bUpdateAuthMap">True, wenn die intere Liste der effektiven Berechtigungen update werden soll.</param>
		internal void GroupMemberAddGroup(ATGuid a_groupToGuid, IEnumerable<ATGuid> a_memberGuids, Boolean a_bUpdateAuthMap)
		{
			UserLogServices.LOG_DEBUG("UserManager.GroupMemberAddGroup", "Gruppen {0} zu der Gruppe {1} hinzufügen, update auth={2}", a_memberGuids, a_groupToGuid, a_bUpdateAuthMap);
			lock (MuxDBWrite)
			{
				USRGroup groupTo = Cfg.CollectGroup.GetGroupFromMapWithException(a_groupToGuid, "UserManager.GroupMemberAddGroup");

				foreach (var a_memberGuid in a_memberGuids)
				{
					if (a_groupToGuid == a_memberGuid)
					{
						continue;
					}

					USRGroup memberGroup = Cfg.CollectGroup.GetGroupFromMap(a_memberGuid);
					if (memberGroup == null)
					{
						UserLogServices.LOG_DEBUG("UserManager.GroupMemberAddGroup", "Member-Gruppe {0} nicht gefunden", a_memberGuid);
						continue;
					}

					Cfg.AddMemberToGroup(memberGroup.ObjectGuid, groupTo);

					if (a_bUpdateAuthMap)
					{
						Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
					}
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.GroupMemberAddGroup", "Gruppen {0} wurden zu der Gruppe {1} hinzugefügt.", a_memberGuids, a_groupToGuid);
		}

		/// <summary>
		/// Entfernt den angegebene Gruppe aus der gewähltem Gruppe (Entfernt der Mitgliedschaft
		/// in der gewählten Gruppe). Die angegebene Gruppe wird dabei nicht gelöscht.
		/// </summary>
		/// <param name="a_groupFromGuid">Die Gruppe, aus der Mitglied entfernt wird.</param>
		/// <param name="a_memberGuid">Der Gruppe, die aus der gewählten Gruppe entfernt wird.</param>
		/// <param name="a_bUpdateAuthMap">True, wenn die intere Liste der effektiven Berechtigungen update werden soll.</param>
		internal void GroupMemberRemoveGroup(ATGuid a_groupFromGuid, ATGuid a_memberGuid, Boolean a_bUpdateAuthMap)
		{
			GroupMemberRemoveGroup(a_groupFromGuid, new List<ATGuid>() { a_memberGuid }, a_bUpdateAuthMap);
		}

		/// <summary>
		/// Entfernt die übergeben Gruppen aus der gewählten Gruppe. Die übergeben Gruppen 
		/// werden dabei nicht gelöscht.
		/// </summary>
		/// <param name="a_groupFromGuid">Die Gruppe, aus der Mitglied entfernt wird.</param>
		/// <param name="a_memberGuids">Liste der Gruppen, die aus der gewählten Gruppe entfernt werden.</param>
		/// <param name="a_bUpdateAuthMap">True, wenn die intere Liste der effektiven Berechtigungen update werden soll.</param>
		internal void GroupMemberRemoveGroup(ATGuid a_groupFromGuid, IEnumerable<ATGuid> a_memberGuids, Boolean a_bUpdateAuthMap)
		{
			UserLogServices.LOG_DEBUG("UserManager.GroupMemberRemoveGroup", "Begin: Gruppen {0} aus der Gruppe {1} entfernen, update auth={2}", a_memberGuids, a_groupFromGuid, a_bUpdateAuthMap);
			lock (MuxDBWrite)
			{
				USRGroup groupFrom = Cfg.CollectGroup.GetGroupFromMapWithException(a_groupFromGuid, "UserManager.GroupMemberRemoveGroup");
				foreach (ATGuid a_memberGuid in a_memberGuids)
				{
					Cfg.RemoveMemberFromGroup(a_memberGuid, groupFrom);

					if (a_bUpdateAuthMap)
					{
						Cfg.CollectAuth.FillMapsForGroup(Cfg.CollectUser, Cfg.CollectGroup);
					}
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.GroupMemberRemoveGroup", "End: Gruppen {0} aus der Gruppe {1} entfernt, update auth={2}", a_memberGuids, a_groupFromGuid, a_bUpdateAuthMap);
		}

		/// <summary>
		/// Entfernt den angegeebenen Benutzer (als Guid) aus der gewählten Gruppe 
		/// (Entfernt der Mitgliedschaft in der gewählten Gruppe).
		/// </summary>
		/// <param name="a_groupFromGuid">Die Gruppe, aus der Mitglied entfernt wird.</param>
		/// <param name="a_userGuid">Der Benutzer (als GUID), der aus der gewählten Gruppe entfernt wird.</param>
		/// <param name="a_bUpdateAuthMap">True, wenn die intere Liste der effektiven Berechtigungen update werden soll.</param>
		internal void GroupMemberRemoveUser(ATGuid a_groupFromGuid, ATGuid a_userGuid, Boolean a_bUpdateAuthMap)
		{
			GroupMemberRemoveUser(a_groupFromGuid, new List<ATGuid>() { a_userGuid }, a_bUpdateAuthMap);
		}

		/// <summary>
		/// Entfernt die angegeebenen Benutzer (als Guid) aus der gewählten Gruppe 
		/// (Entfernt der Mitgliedschaft in der gewählten Gruppe).
		/// </summary>
		/// <param name="a_groupFromGuid">Die Gruppe, aus der Mitglied entfernt wird.</param>
		/// <param name="a_memberGuids">Liste der Benutzer (als GUID), der aus der gewählten Gruppe entfernt wird.</param>
		/// <param name="a_bUpdateAuthMap">True, wenn die intere Liste der effektiven Berechtigungen update werden soll.</param>
		internal void GroupMemberRemoveUser(ATGuid a_groupFromGuid, IEnumerable<ATGuid> a_memberGuids, Boolean a_bUpdateAuthMap)
		{
			UserLogServices.LOG_DEBUG("UserManager.GroupMemberRemoveUser", "Begin: Benutzer {0} aus der Gruppe {1} entfernen, update auth={2}", a_memberGuids, a_groupFromGuid, a_bUpdateAuthMap);
			lock (MuxDBWrite)
			{
				USRGroup group = Cfg.CollectGroup.GetGroupFromMapWithException(a_groupFromGuid, "UserManager.GroupMemberRemoveUser");

				foreach (ATGuid a_memberGuid in a_memberGuids)
				{
					USRUser user = Cfg.CollectUser.GetNormalUserFromMap(a_memberGuid);
					if (user == null)
					{
						UserLogServices.LOG_DEBUG("UserManager.GroupMemberRemoveUser", "Benutzer {0} nicht gefunden.", a_memberGuid);
						continue;
					}

					Cfg.RemoveMemberFromGroup(user.ObjectGuid, group);

					if (a_bUpdateAuthMap)
					{
						Cfg.CollectAuth.FillMapsForUser(user, true, true, false, null, Cfg.CollectUser, Cfg.CollectGroup);
					}
				}
			}
			UserLogServices.LOG_DEBUG("UserManager.GroupMemberRemoveUser", "End: Benutzer {0} aus der Gruppe {1} entfernt, update auth={2}", a_memberGuids, a_groupFromGuid, a_bUpdateAuthMap);
		}

		/// <summary>
		/// Erzeugt eine neue Gruppe.
		/// </summary>
		/// <param name="a_newParentGuid">Guid des Containers (Unternehmens, Abteilung oder Organisationseinheit (OE)) für die Anlage der Gruppe.</param>
		/// <param name="a_group">Klasse mit den Initialwerten der Gruppe. Wird der Wert ATGuid.EmptyGuid() für ObjectGuid angegeben, so wird automatisch eine neue Guid erzeugt.</param>
		/// <returns>Guid der neu angelegten Gruppe. </returns>
		public ATGuid GroupCreate(ATGuid a_newParentGuid, ATGroupSerial a_group)
		{
			return Priv_GroupCreate(a_newParentGuid, a_group, true);
		}

		internal ATGuid Priv_GroupCreate(ATGuid a_newParentGuid, ATGroupSerial a_group, Boolean a_bUpdateAuthMap)
		{
			CheckNullArgumentWithException(a_group, "UserManager.GroupCreate");
			UserLogServices.LOG_DEBUG("UserManager.GroupCreate", "Begin: Gruppe anlegen {0}, '{1}' in {2}, update maps {3}", a_group.ObjectGuid, a_group.ObjectName, a_newParentGuid, a_bUpdateAuthMap);

			if(a_group.ObjectGuid == ATGuid.EmptyGuid())
            {
				a_group.ObjectGuid = ATGuid.NewGuid();
			}
			USRGroup newGroup = new USRGroup(a_group.ObjectGuid);
			newGroup.InitForCreate(a_group);
			lock (MuxDBWrite)
			{
				Cfg.SetupGroup(a_newParentGuid, newGroup, a_bUpdateAuthMap);
			}

			UserLogServices.LOG_DEBUG("UserManager.GroupCreate", "End: Gruppe anlegen {0}, '{1}' in {2}. Return {3}.", a_group.ObjectGuid, a_group.ObjectName, a_newParentGuid, newGroup.ObjectGuid);
			return newGroup.ObjectGuid;
		}

		#endregion /IUMGroupManager implementation

		#region IUMUserManager implementation

		//---------------------------------------------------------		
		/// <summary>
		/// Überprüft, ob der angegeben Benutzer existiert.	
		/// </summary>
		/// <param name="aUserGuid">Guid des Benutzers als String.</param>
		/// <param name="a_userIncludeFlag">Flags für interne, normale Deaktivierten Benutzer Anwendungen und Call-Center-Agent(en). </param>
		/// <param name="a_bSoftDeletedWebUser">Ist der zu prüfende Benutzer gelöscht.</param>
		/// <param name="a_userExcludeFlag">Flags für interne, normale Deaktivierten Anwendungen und Call-Center-Agent(en), die NICHT gewünscht sind. </param>
		/// <returns>True, wenn der Benutzer existiert.</returns>
		public bool UserExists(ATGuid aUserGuid, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser, bool a_bSoftDeletedWebUser = false, ATUserIncludeFlag a_userExcludeFlag = ATUserIncludeFlag.None)
		{
			USRUser user = Cfg.CollectUser.GetUserFromMap(aUserGuid, a_userIncludeFlag, a_bSoftDeletedWebUser, a_userExcludeFlag);
			if (user == null)
			{
				return false;
			}
			return true;
		}

		//---------------------------------------------------------		
		/// <summary>
		/// Überprüft, ob der angegeben Benutzer ODER Administrator mit der übergebenen Guid existiert.
		/// </summary>
		/// <param name="aUserGuid">Guid des Benutzers.</param>
		/// <param name="aUserParentGuid">Guid des übergebenen Benutzers-Guid</param>
		/// <param name="aUserDn">Readable-Dn des Benutzers.</param>
		/// <param name="a_userIncludeFlag">Flags für interne, normale Deaktivierten Benutzer und Anwendungen. </param>
		/// <returns>True, wenn der Benutzer oder Admin-Benutzer vorhanden ist.</returns>
		public bool UserOrAdminExists(ATGuid aUserGuid, out ATGuid aUserParentGuid, out String aUserDn, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser)
		{
			aUserParentGuid = ATGuid.EmptyGuid();
			aUserDn = String.Empty;
			USRUser user = Cfg.CollectUser.GetUserFromMap(aUserGuid, a_userIncludeFlag, false, ATUserIncludeFlag.None);
			if (user == null)
			{
				return false;
			}
			aUserParentGuid = user.ParentObjectGuid;
			aUserDn = user.DN;
			return true;
		}

		//---------------------------------------------------------		
		/// <summary>
		/// Überprüft, ob es sich um einen Call-Center-Benutzer handelt (Provider-Info).
		/// </summary>
		/// <param name="a_userGuid">Guid des Benutzers.</param>
		/// <returns>True, wenn der Benutzer ein Call-Center-Agent ist.</returns>
		public bool IsCallCenterUser(ATGuid a_userGuid)
		{
			try
			{
				USRUser user = Cfg.CollectUser.GetUserFromMap(a_userGuid, ATUserIncludeFlag.NormalUser, false, ATUserIncludeFlag.None);
				if (user == null)
				{
					return false;
				}
				if (user.ParentObjectGuid == ATServices.CallCenterDefaultGroupGuid || user.ProviderInfo?.StartsWith("cc") == true)
				{
					return true;
				}
			}
			catch { }
			return false;
		}

		//---------------------------------------------------------		
		/// <summary>
		/// Gibt eine Liste mit den Guids aller Benutzer und Admin-Benutzer zurück.
		/// </summary>
		/// <returns>ArrayList mit den Guids aller Benutzer und Admin-Benutzer.</returns>
		public ATGuid[] UserOrAdminGetAll()
		{
			return Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
		}

		//---------------------------------------------------------		

		/// <summary>
		/// Check, ob der angegeben Benutzer ein Benutzer, nicht ein Admin, ist.
		/// </summary>
		/// <param name="aUserGuid">GUID des Benutzers</param>
		/// <param name="a_userIncludeFlag">Flags für interne, normale Deaktivierten Benutzer Anwendungen und Call-Center-Agent(en). </param>
		/// <returns>True, wenn Benutzer vorhanden (existiert) und kein Admin.</returns>
		public bool UserExistsExceptAdmin(ATGuid aUserGuid, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser)
		{
			USRUser user = Cfg.CollectUser.GetUserFromMap(aUserGuid, a_userIncludeFlag, false, ATUserIncludeFlag.None);
			if (user == null)
			{
				return false;
			}
			if (user.IsAdmin || user.InternalUser)
			{
				return false;
			}
			return true;
		}


		//---------------------------------------------------------		
		/// <summary>
		/// Überprüft, ob der angegeben Benutzer existiert.
		/// /// Returniert auch die Guid des Unternehmens (Bereich).
		/// </summary>
		/// <param name="aUserGuid">Guid des Benutzers.</param>
		/// <param name="aBranchGuid">Guid des Unternehmens (Bereich).</param>
		/// <param name="aConfigGroup">Organisatinseinheit (ATContainerGroup)</param>
		/// <param name="a_userIncludeFlag">Flags für interne, normale Deaktivierten Benutzer Anwendungen und Call-Center-Agent(en). </param>
		/// <returns>True, wenn der Benutzer existiert.</returns>
		public bool UserExists(ATGuid aUserGuid, out ATGuid aBranchGuid, out ATConfigGroup aConfigGroup, ATUserIncludeFlag a_userIncludeFlag = ATUserIncludeFlag.NormalUser)
		{
			aBranchGuid = ATGuid.EmptyGuid();
			aConfigGroup = null;
			try
			{
				USRUser user = Cfg.CollectUser.GetUserFromMap(aUserGuid, a_userIncludeFlag, false, ATUserIncludeFlag.None);
				if (user == null)
				{
					return false;
				}

				if (user.IsAdmin || user.InternalUser)
				{
					// Admin-Benutzer und interne Benutzer sind hier nicht gewünscht
					return false;
				}

				IATContainerManager icm = GetContainerManager();
				aConfigGroup = icm.ContainerGet(user.ParentObjectGuid) as ATConfigGroup;
				if (aConfigGroup == null)
				{
					return false;
				}
				aBranchGuid = aConfigGroup.GuidBranch;
				return true;
			}
			catch
			{
				return false;
			}
		}

		# endregion /IUMUserManager implementation
	}
}
