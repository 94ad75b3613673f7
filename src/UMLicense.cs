/*
 * Keeps the license configuration in step with changes to users, config groups and branches. The
 * user and group handlers queue Release, ReleaseAll or Request calls on an
 * ATLicenseConfigurationClient, persist them with CommitRequestAndRelease, and then notify
 * TeamDeskLicenseManager.Instance. Which codes a group needs comes from FunctionsToProductCodes,
 * which maps functions to features through UMMain and features to product codes through the
 * license server. GetContingentConfigured builds each branch's contingent table from the same
 * mapping. Reload resets the client and rebuilds branch contingents and then the requests of every
 * eligible user, while a user whose GetInterlock is true never gets new codes requested.
 */
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.TeamDesk.License;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.User
{
    /// <summary>
    /// The class has no fields: aMain is passed into every call rather than stored, and each
    /// handler builds its own ATLicenseConfigurationClient.
    /// </summary>
    class UMLicense
    {
        /// <summary>
        /// Informiert die Klasse darüber, dass ein Benutzer angelegt wurde.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aConfigGroup">ATConfigGroup des Benutzer</param>
        /// <param name="aUser">Benutzer</param>
        internal void OnUserCreated(UMMain aMain, ATConfigGroup aConfigGroup, USRUser aUser)
        {
            // aMain is not checked here; if it is null, FunctionsToProductCodes throws
            // ArgumentNullException for a_main, unless one of the early returns below is taken
            // first.
            if (aConfigGroup == null)
            {
                throw new ArgumentNullException("aConfigGroup");
            }
            if (aUser == null)
            {
                throw new ArgumentNullException("aUser");
            }
            // A user for whom GetInterlock is true gets no licenses here; the same check guards
            // OnUserUnlocked, OnUserMoved and the user passes of Reload and the function-change
            // handlers.
            if (aUser.GetInterlock())
            {
                return;
            }

            // The web meeting, federation-ext and call center branches never get license requests
            // from this class. The same three-way test is repeated in OnUserUnlocked, OnUserMoved,
            // OnBranchFunctionsChanged and OnConfigGroupFunctionsChanged, so another exempt branch
            // must be added in each place.
            if (aConfigGroup.GuidBranch == ATServices.WebMeetingBranchGuid
                || aConfigGroup.GuidBranch == ATServices.FederationExtBranchGuid
                || aConfigGroup.GuidBranch == ATServices.CallCenterBranchGuid)
            {
                return;
            }

            // Lizenz anfordern
            List<ATFeature> features;
            // Codes come from the group's own Functions list; features is filled only so that the
            // debug log can show the intermediate mapping.
            List<int> codes = FunctionsToProductCodes(aMain, aConfigGroup.Functions, aConfigGroup, out features);
            // The IsLogEnabled guard keeps the three string.Join calls from running when debug
            // logging is off.
            if (UserLogServices.IsLogEnabled(ATLogLevel.DEBUG))
            {
                UserLogServices.LOG_DEBUG(
                    "UMLicense.OnUserCreated",
                    "Config group '{0} / {1}', functions '{2} / {3}' to product codes '{4}'",
                    aConfigGroup.Name, aConfigGroup.ObjectGuid, string.Join(", ", aConfigGroup.Functions), string.Join(", ", features), string.Join(", ", codes));
            }

            // An empty code list means there is nothing to request, so neither the client nor the
            // TeamDesk manager is called.
            if (codes.Count > 0)
            {
                UserLogServices.LOG_DEBUG("UMLicense.OnUserCreated", "Request licences for user {0}, timestamp {1}",
                    aUser.ObjectGuid, aUser.LicenseTimestamp);
                ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
                // Request queues the codes under the branch, the user and the user's current
                // LicenseTimestamp; nothing is persisted until CommitRequestAndRelease runs.
                client.Request(codes, aConfigGroup.GuidBranch, aUser.ObjectGuid, aUser.LicenseTimestamp);
                client.CommitRequestAndRelease();

                // The notification comes after the commit, so the manager works from the updated
                // licenses.
                TeamDeskLicenseManager.Instance.OnBranchLicenseChanged(aUser.ObjectGuid);
            }
        }

        /// <summary>
        /// Informiert die Klasse darüber, dass ein Benutzer gelöscht wurde.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aConfigGroup">ATConfigGroup des Benutzer</param>
        /// <param name="aUser">Benutzer</param>
        internal void OnUserDeleted(UMMain aMain, ATConfigGroup aConfigGroup, USRUser aUser)
        {
            if (aConfigGroup == null)
            {
                throw new ArgumentNullException("aConfigGroup");
            }
            if (aUser == null)
            {
                throw new ArgumentNullException("aUser");
            }

            // Lizenz freigeben
            UserLogServices.LOG_DEBUG("UMLicense.OnUserDeleted", "Release all licences for user {0}", aUser.ObjectGuid);
            // Unlike creation, deletion skips the interlock and exempt-branch checks, so
            // ReleaseAll is queued for any user.
            ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
            client.ReleaseAll(aConfigGroup.GuidBranch, aUser.ObjectGuid, aUser.LicenseTimestamp);
            client.CommitRequestAndRelease();

            // This is the only handler that calls OnBranchLicenseDeleted; all the others call
            // OnBranchLicenseChanged or OnReload.
            TeamDeskLicenseManager.Instance.OnBranchLicenseDeleted(aUser.ObjectGuid);
        }

        /// <summary>
        /// Informiert die Klasse darüber, dass ein Benutzer gesperrt wurde.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aConfigGroup">ATConfigGroup des Benutzer</param>
        /// <param name="aUser">Benutzer</param>
        internal void OnUserLocked(UMMain aMain, ATConfigGroup aConfigGroup, USRUser aUser)
        {
            if (aConfigGroup == null)
            {
                throw new ArgumentNullException("aConfigGroup");
            }
            if (aUser == null)
            {
                throw new ArgumentNullException("aUser");
            }

            // Lizenz freigeben
            UserLogServices.LOG_DEBUG("UMLicense.OnUserLocked", "Release all licences for user {0}", aUser.ObjectGuid);
            // Locking frees every license of the user under the current branch and timestamp;
            // OnUserUnlocked requests them again from the group's functions.
            ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
            client.ReleaseAll(aConfigGroup.GuidBranch, aUser.ObjectGuid, aUser.LicenseTimestamp);
            client.CommitRequestAndRelease();

            TeamDeskLicenseManager.Instance.OnBranchLicenseChanged(aUser.ObjectGuid);
        }
        /// <summary>
        /// Informiert die Klasse darüber, dass ein Benutzer entsperrt wurde.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aConfigGroup">ATConfigGroup des Benutzer</param>
        /// <param name="aUser">Benutzer</param>
        internal void OnUserUnlocked(UMMain aMain, ATConfigGroup aConfigGroup, USRUser aUser)
        {
            if (aConfigGroup == null)
            {
                throw new ArgumentNullException("aConfigGroup");
            }
            if (aUser == null)
            {
                throw new ArgumentNullException("aUser");
            }
            // If the user still reports GetInterlock after unlocking, the method returns without
            // requesting anything.
            if (aUser.GetInterlock())
            {
                return;
            }

            if (aConfigGroup.GuidBranch == ATServices.WebMeetingBranchGuid
                || aConfigGroup.GuidBranch == ATServices.FederationExtBranchGuid
                || aConfigGroup.GuidBranch == ATServices.CallCenterBranchGuid)
            {
                return;
            }

            // Lizenz anfordern
            List<ATFeature> features;
            // Codes are recomputed from the group's current functions rather than restored from
            // what the user held before locking.
            List<int> codes = FunctionsToProductCodes(aMain, aConfigGroup.Functions, aConfigGroup, out features);
            if (UserLogServices.IsLogEnabled(ATLogLevel.DEBUG))
            {
                UserLogServices.LOG_DEBUG(
                    "UMLicense.OnUserUnlocked",
                    "Config group '{0} / {1}', functions '{2} / {3}' to product codes '{4}' ",
                    aConfigGroup.Name, aConfigGroup.ObjectGuid, string.Join(", ", aConfigGroup.Functions), string.Join(", ", features), string.Join(", ", codes));
            }

            if (codes.Count > 0)
            {
                UserLogServices.LOG_DEBUG("UMLicense.OnUserUnlocked", "Request licences for user {0}, timestamp {1}",
                    aUser.ObjectGuid, aUser.LicenseTimestamp);
                ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
                client.Request(codes, aConfigGroup.GuidBranch, aUser.ObjectGuid, aUser.LicenseTimestamp);
                client.CommitRequestAndRelease();

                TeamDeskLicenseManager.Instance.OnBranchLicenseChanged(aUser.ObjectGuid);
            }
        }

        /// <summary>
        /// Informiert die Klasse darüber, dass ein Benutzer verschoben wurde.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aBranchOld">ObjectGuid des Mandanten, aus dem der Benutzer verschoben wurde</param>
        /// <param name="aConfigGroupNew">ATConfigGroup des Benutzers, in den der Benutzer verschoben wurde</param>
        /// <param name="aUser">Benutzer</param>
        /// <param name="aOldLicenseTimestamp">Lizenztimestamp vor dem Verschieben.</param>
        internal void OnUserMoved(UMMain aMain, ATGuid aBranchOld, ATConfigGroup aConfigGroupNew, USRUser aUser, string aOldLicenseTimestamp)
        {
            if (aConfigGroupNew == null)
            {
                throw new ArgumentNullException("aConfigGroupNew");
            }
            if (aUser == null)
            {
                throw new ArgumentNullException("aUser");
            }
            // The release below is keyed by aBranchOld and this old timestamp, while the new
            // request uses aConfigGroupNew.GuidBranch and aUser.LicenseTimestamp, so the caller
            // must pass the values from before the move.
            if (aOldLicenseTimestamp == null)
            {
                throw new ArgumentNullException("aOldLicenseTimestamp");
            }

            // One client carries both the release from the old branch and the request in the new
            // one, so a single CommitRequestAndRelease persists them together.
            ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();

            // Lizenz freigeben.
            UserLogServices.LOG_DEBUG("UMLicense.OnUserMoved",
                "Release licences for user {0}, old timestamp {1}, branch {2}",
                aUser.ObjectGuid, aOldLicenseTimestamp, aBranchOld);
            // GetUserCodesToRelease supplies a fixed set of user codes, not the old group's codes,
            // which is why only the old branch guid is needed here and no old config group.
            client.Release(ATProductCode.GetUserCodesToRelease(), aBranchOld,
                aUser.ObjectGuid, aOldLicenseTimestamp);

            // Wenn der Benutzer gesperrt ist, dann ist alles nach dem Verschieben erledigt.
            if (aUser.GetInterlock())
            {
                client.CommitRequestAndRelease();
                TeamDeskLicenseManager.Instance.OnBranchLicenseChanged(aUser.ObjectGuid);
                return;
            }

            // The release from the old branch has already been queued, so a move into an exempt
            // branch only frees licenses.
            if (aConfigGroupNew.GuidBranch == ATServices.WebMeetingBranchGuid
                || aConfigGroupNew.GuidBranch == ATServices.FederationExtBranchGuid
                || aConfigGroupNew.GuidBranch == ATServices.CallCenterBranchGuid)
            {
                client.CommitRequestAndRelease();
                TeamDeskLicenseManager.Instance.OnBranchLicenseChanged(aUser.ObjectGuid);
                return;
            }

            // Lizenz neu anfordern
            List<ATFeature> features;
            List<int> codes = FunctionsToProductCodes(aMain, aConfigGroupNew.Functions, aConfigGroupNew, out features);
            if (UserLogServices.IsLogEnabled(ATLogLevel.DEBUG))
            {
                UserLogServices.LOG_DEBUG(
                    "UMLicense.OnUserMoved",
                    "Config group '{0} / {1}', functions '{2} / {3}' to product codes '{4}'",
                    aConfigGroupNew.Name, aConfigGroupNew.ObjectGuid,
                    string.Join(", ", aConfigGroupNew.Functions), string.Join(", ", features), string.Join(", ", codes));
            }
            // With no codes for the new group, the method falls through to commit the release
            // alone.
            if (codes.Count > 0)
            {
                UserLogServices.LOG_DEBUG("UMLicense.OnUserMoved",
                    "Request licences for user {0}, new timestamp {1}, branch {2}",
                    aUser.ObjectGuid, aUser.LicenseTimestamp, aConfigGroupNew.GuidBranch);
                client.Request(codes, aConfigGroupNew.GuidBranch,
                    aUser.ObjectGuid, aUser.LicenseTimestamp);
            }

            client.CommitRequestAndRelease();
            TeamDeskLicenseManager.Instance.OnBranchLicenseChanged(aUser.ObjectGuid);
        }
        /// <summary>
        /// Alle Lizenzen löschen und neu aus der Datenbank lesen.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        internal void Reload(UMMain aMain)
        {
            // Aktuelle Lizenzen löschen
            UserLogServices.LOG_DEBUG("UMLicense.Reload", "Reset licences");
            ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
            // Reset clears the current licenses before anything is re-requested; all later Enable
            // and Request calls rebuild the state from scratch.
            client.Reset();

            // Collects the config groups of every branch so that the user pass can look up each
            // user's group by guid.
            List<ATConfigGroup> allGroups = new List<ATConfigGroup>();

            // Lizenz-Kontingente erzeugen
            ATLicenseContingent contingent = new ATLicenseContingent();

            // Für alle Mandanten und ihre Benutzergrupppen die Lizenzen anfordern
            // ohne die Benutzer zu prüfen
            List<ATBranch> aBranchList = aMain.BranchQueryAll(false, true, false);
            // SortedList orders the branches by LicenseTimestamp, so contingents are added in that
            // order. SortedList.Add throws ArgumentException on a duplicate key, so two branches
            // with the same LicenseTimestamp end Reload with an exception after Reset has already
            // run.
            SortedList<string, ATBranch> branches = new SortedList<string, ATBranch>();
            foreach (ATBranch branch in aBranchList)
            {
                branches.Add(branch.LicenseTimestamp, branch);
            }

            foreach (ATBranch branch in branches.Values)
            {
                // Kontingente von Mandanten
                Dictionary<int, int> dicLicenceContingents = GetContingentConfigured(aMain, branch);
                // AddOrReplace is keyed by branch guid, with the branch timestamp passed alongside
                // the contingent table.
                contingent.AddOrReplace(branch.ObjectGuid, branch.LicenseTimestamp, dicLicenceContingents);

                // Getter für Properties vom Typ Liste liefert im Fehlerfall null -> bildet eine Null-Referenz-
                // Exception in einem Try-Catch-Block
                List<ATConfigGroup> func = new List<ATConfigGroup>();
                // If the query throws, func stays the empty list: the branch keeps its contingent
                // but contributes no groups, and its users get no requests in the pass below.
                try
                {
                    func = aMain.ConfigGroupQueryAll(branch.ObjectGuid, false, true, true);
                }
                catch
                {

                }
                allGroups.AddRange(func);
            }

            // Kontingente aktivieren oder deaktivieren
            if (ATGeneralSettingsManager.Instance.LicenseContingentsEnabled)
            {
                UserLogServices.LOG_DEBUG("UMLicense.Reload", "Enable contingent");
                client.Enable(contingent);
            }
            else
            {
                UserLogServices.LOG_DEBUG("UMLicense.Reload", "Disable contingent");
                client.Disable();
            }


            // A null or empty user list returns here, so neither CommitRequestAndRelease nor
            // TeamDeskLicenseManager.Instance.OnReload is reached in that case.
            ATGuid[] acUserGuids = aMain.Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
            if (acUserGuids == null || acUserGuids.Length == 0) { return; }

            // Dictionary.Add throws on a duplicate key, so one config group guid appearing under
            // two branches stops Reload here.
            Dictionary<ATGuid, ATConfigGroup> groups = new Dictionary<ATGuid, ATConfigGroup>();
            foreach (ATConfigGroup g in allGroups)
            {
                List<ATFeature> features;
                // The codes are stored on the group instance itself, so the user loop reuses them
                // instead of mapping functions again for each user.
                g.LicenceProductCodes = FunctionsToProductCodes(aMain, g.Functions, g, out features);
                groups.Add(g.ObjectGuid, g);
                if (UserLogServices.IsLogEnabled(ATLogLevel.DEBUG))
                {
                    UserLogServices.LOG_DEBUG(
                        "UMLicense.Reload",
                        "Config group '{0} / {1}', functions '{2} / {3}' to product codes '{4}'",
                        g.Name, g.ObjectGuid, string.Join(", ", g.Functions), string.Join(", ", features), string.Join(", ", g.LicenceProductCodes));
                }
            }

            int iCntFree = 0;
            // Counts the users for whom a request was queued; the count is only written to the
            // commit log line.
            int iCntRequest = 0;
            foreach (ATGuid user in acUserGuids)
            {
                USRUser u = aMain.Cfg.CollectUser.GetUserFromMap(user, ATUserIncludeFlag.NormalUser,
                    false, ATUserIncludeFlag.SystemUser);
                // Reload has no exempt-branch test; instead admins, internal users, call center
                // users and interlocked users are skipped per user.
                if (u == null || u.IsAdmin || u.InternalUser || u.IsCallCenterUser || u.GetInterlock())
                {
                    continue;
                }

                ATConfigGroup group = null;
                // A user's ParentObjectGuid is the key of its config group. For example, a user in
                // a group whose LicenceProductCodes are [A, B] gets one Request for A and B and
                // raises iCntRequest by one, while a user whose group failed to load or has no
                // codes is skipped.
                if (groups.TryGetValue(u.ParentObjectGuid, out group) && group != null && group.LicenceProductCodes.Count > 0)
                {
                    // Nur die Funktions-Codes für den Benutzer reservieren, die im Mandanten enthalten sind,
                    // dessen, dessen Kontingent auf 0 gesetzt ist, darf der Benutzer keine Lizenz
                    // für diese Funktion reservieren.
                    client.Request(group.LicenceProductCodes, group.GuidBranch, u.ObjectGuid, u.LicenseTimestamp);
                    ++iCntRequest;
                }
            }

            UserLogServices.LOG_DEBUG("UMLicense.Reload", "Commit: {0} free / {1} request", iCntFree, iCntRequest);
            // The comment notes that this commit writes all queued requests to the database in one
            // step.
            client.CommitRequestAndRelease(); //Speichert Änderung in Datenbank!

            // OnReload follows the commit so that the manager recalculates against the rebuilt
            // licenses.
            TeamDeskLicenseManager.Instance.OnReload(); // recalc

        }

        /// <summary>
        /// Neuen Mandanten hinzufügen.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aBranch">ATBranch</param>
        internal void OnBranchCreated(UMMain aMain, ATBranch aBranch)
        {
            if (aBranch == null)
            {
                throw new ArgumentNullException("aBranch");
            }

            // The contingent table lists the codes for "Client" plus the branch's functions, and
            // every branch code that is not among them is set to 0.
            Dictionary<int, int> dicLicenceContingents = GetContingentConfigured(aMain, aBranch);
            UserLogServices.LOG_DEBUG("UMLicense.OnBranchCreated", "Branch {0}", aBranch.ObjectGuid);
            ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
            // Add registers the branch with its contingents and timestamp; no
            // CommitRequestAndRelease or TeamDesk notification follows in this handler.
            client.Add(aBranch.ObjectGuid, dicLicenceContingents, aBranch.LicenseTimestamp);
        }

        /// <summary>
        /// Die Kontingente der Funktionen eines Branch sind geändert worden.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aBranch">ATBranch</param>
        internal void OnBranchContingentChanged(UMMain aMain, ATBranch aBranch)
        {
            if (aBranch == null)
            {
                throw new ArgumentNullException("aBranch");
            }

            Dictionary<int, int> dicLicenceContingents = GetContingentConfigured(aMain, aBranch);
            UserLogServices.LOG_DEBUG("UMLicense.OnBranchContingentChanged", "Branch {0}", aBranch.ObjectGuid);
            ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
            // Update replaces the branch's contingents only; requests already held by its users
            // are neither released nor re-requested here.
            client.Update(aBranch.ObjectGuid, dicLicenceContingents, aBranch.LicenseTimestamp);
        }

        /// <summary>
        /// Die Funktionen des Branch sind geändert worden, d. h. es sind Funktionen hinzugekommen
        /// oder sind entfernt worden.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aBranch">ATBranch</param>
        internal void OnBranchFunctionsChanged(UMMain aMain, ATBranch aBranch)
        {
            if (aBranch == null)
            {
                throw new ArgumentNullException("aBranch");
            }

            // Here the branch's own ObjectGuid is tested against the exempt guids, not a config
            // group's GuidBranch.
            if (aBranch.ObjectGuid == ATServices.WebMeetingBranchGuid
                || aBranch.ObjectGuid == ATServices.FederationExtBranchGuid
                || aBranch.ObjectGuid == ATServices.CallCenterBranchGuid)
            {
                return;
            }

            ATGuid[] acUserGuids = aMain.Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
            if (acUserGuids == null || acUserGuids.Length == 0) { return; }

            UserLogServices.LOG_DEBUG("UMLicense.OnBranchFunctionsChanged", "Branch '{0} / {1}'", aBranch.Name, aBranch.ObjectGuid);
            // Only this branch's groups are loaded, so the lookup below drops users of every other
            // branch.
            List<ATConfigGroup> aConfigGroups = aMain.ConfigGroupQueryAll(aBranch.ObjectGuid, true, true, true);
            Dictionary<ATGuid, ATConfigGroup> groups = new Dictionary<ATGuid, ATConfigGroup>();
            foreach (ATConfigGroup g in aConfigGroups)
            {
                List<ATFeature> features;
                g.LicenceProductCodes = FunctionsToProductCodes(aMain, g.Functions, g, out features);
                // Dictionary.Add throws if the query returns the same group guid twice.
                groups.Add(g.ObjectGuid, g);
                if (UserLogServices.IsLogEnabled(ATLogLevel.DEBUG))
                {
                    UserLogServices.LOG_DEBUG(
                        "UMLicense.OnBranchFunctionsChanged",
                        "Config group '{0} / {1}', functions '{2} / {3}' to product codes '{4}'",
                        g.Name, g.ObjectGuid, string.Join(", ", g.Functions), string.Join(", ", features), string.Join(", ", g.LicenceProductCodes));
                }
            }

            ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
            // Collects every user whose licenses were released, including interlocked ones, so
            // that all of them are passed to the TeamDesk manager.
            HashSet<ATGuid> users = new HashSet<ATGuid>();

            int iCntFree = 0;
            int iCntRequest = 0;
            foreach (ATGuid user in acUserGuids)
            {
                USRUser u = aMain.Cfg.CollectUser.GetUserFromMap(user, ATUserIncludeFlag.NormalUser,
                    false, ATUserIncludeFlag.SystemUser);
                if (u == null || u.IsAdmin || u.InternalUser || u.IsCallCenterUser)
                {
                    continue;
                }

                ATConfigGroup lpConfigGroup = null;
                // A user whose parent group is not in this branch is skipped without any release.
                if (!groups.TryGetValue(u.ParentObjectGuid, out lpConfigGroup))
                {
                    continue;
                }

                // Alle Lizenzen des Benutzers wieder freigeben.
                client.Release(ATProductCode.GetUserCodesToRelease(), aBranch.ObjectGuid, u.ObjectGuid, u.LicenseTimestamp);
                ++iCntFree;
                users.Add(u.ObjectGuid);

                // Nur die Funktions-Codes für den Benutzer reservieren, die im Mandanten enthalten sind,
                // defür das Kontingent nicht auf 0 gesetzt worden ist.
                if (u.GetInterlock())
                {
                    continue;
                }
                if (lpConfigGroup.LicenceProductCodes.Count == 0)
                {
                    continue;
                }
                client.Request(lpConfigGroup.LicenceProductCodes, aBranch.ObjectGuid, u.ObjectGuid, u.LicenseTimestamp);
                ++iCntRequest;
            }
            UserLogServices.LOG_DEBUG("UMLicense.OnBranchFunctionsChanged", "Branch {0}, commit: {1} free / {2} request", aBranch.ObjectGuid, iCntFree, iCntRequest);

            // The commit is skipped when nothing was queued, but the notification below still
            // runs, possibly with an empty set.
            if (iCntFree > 0 || iCntRequest > 0)
            {
                client.CommitRequestAndRelease();
            }

            TeamDeskLicenseManager.Instance.OnBranchLicenseChanged(users);
        }

        /// <summary>
        /// Die Funktionen einer Benutzergrpppe haben sich geändert, d. h. es wurden Funktionen
        /// hinzugefügt oder verändert.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aConfigGroup">ATConfigGroup</param>
        /// <param name="aNewFunctions">Liste neuer Funktionen</param>
        internal void OnConfigGroupFunctionsChanged(UMMain aMain, ATConfigGroup aConfigGroup, List<string> aNewFunctions)
        {
            if (aConfigGroup == null)
            {
                throw new ArgumentNullException("aConfigGroup");
            }
            if (aNewFunctions == null)
            {
                throw new ArgumentNullException("aNewFunctions");
            }
            if (aConfigGroup.GuidBranch == ATServices.WebMeetingBranchGuid
                || aConfigGroup.GuidBranch == ATServices.FederationExtBranchGuid
                || aConfigGroup.GuidBranch == ATServices.CallCenterBranchGuid)
            {
                return;
            }

            ATGuid[] acUserGuids = aMain.Cfg.CollectUser.GetAllNormalUserGuidsFromMap();
            if (acUserGuids == null || acUserGuids.Length == 0) { return; }

            List<ATFeature> features;
            // The codes are computed from aNewFunctions and overwrite
            // aConfigGroup.LicenceProductCodes, which the user loop then reads.
            aConfigGroup.LicenceProductCodes = FunctionsToProductCodes(aMain, aNewFunctions, aConfigGroup, out features);
            if (UserLogServices.IsLogEnabled(ATLogLevel.DEBUG))
            {
                UserLogServices.LOG_DEBUG(
                    "UMLicense.OnConfigGroupFunctionsChanged",
                    "Config group '{0} / {1}', functions '{2} / {3}' to product codes '{4}'",
                    aConfigGroup.Name, aConfigGroup.ObjectGuid, string.Join(", ", aNewFunctions), string.Join(", ", features), string.Join(", ", aConfigGroup.LicenceProductCodes));
            }

            ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
            HashSet<ATGuid> users = new HashSet<ATGuid>();

            int iCntFree = 0;
            int iCntRequest = 0;
            foreach (ATGuid user in acUserGuids)
            {
                USRUser u = aMain.Cfg.CollectUser.GetUserFromMap(user, ATUserIncludeFlag.NormalUser,
                    false, ATUserIncludeFlag.SystemUser);
                // Only users whose ParentObjectGuid matches this group are handled; every other
                // user is left untouched.
                if (u == null || u.IsAdmin || u.InternalUser || u.IsCallCenterUser ||
                    aConfigGroup.ObjectGuid != u.ParentObjectGuid)
                {
                    continue;
                }

                // Alle Lizenzen des Benutzers wieder freigeben.
                client.Release(ATProductCode.GetUserCodesToRelease(), aConfigGroup.GuidBranch, u.ObjectGuid, u.LicenseTimestamp);
                ++iCntFree;
                users.Add(u.ObjectGuid);

                // Nur die Funktions-Codes für den Benutzer reservieren, die im Mandanten enthalten sind,
                // defür das Kontingent nicht auf 0 gesetzt worden ist.
                if (u.GetInterlock())
                {
                    continue;
                }
                if (aConfigGroup.LicenceProductCodes.Count == 0)
                {
                    continue;
                }
                client.Request(aConfigGroup.LicenceProductCodes, aConfigGroup.GuidBranch, u.ObjectGuid, u.LicenseTimestamp);
                ++iCntRequest;
            }
            UserLogServices.LOG_DEBUG("UMLicense.OnConfigGroupFunctionsChanged", "Config group {0}, commit: {1} free / {2} request", aConfigGroup.ObjectGuid, iCntFree, iCntRequest);

            // As in OnBranchFunctionsChanged, CommitRequestAndRelease runs only when at least one
            // release or request was queued.
            if (iCntFree > 0 || iCntRequest > 0)
            {
                client.CommitRequestAndRelease();
            }

            TeamDeskLicenseManager.Instance.OnBranchLicenseChanged(users);
        }

        /// <summary>
        /// Der Branch ist gelöscht worden.
        /// </summary>
        /// <param name="aMain">ATUserMain</param>
        /// <param name="aBranch">ATBranch</param>
        internal void OnBranchRemoved(UMMain aMain, ATBranch aBranch)
        {
            if (aBranch == null)
            {
                throw new ArgumentNullException("aBranch");
            }

            UserLogServices.LOG_DEBUG("UMLicense.OnBranchRemoved", "Branch {0}", aBranch.ObjectGuid);
            ATLicenseConfigurationClient client = new ATLicenseConfigurationClient();
            // Only the branch entry is removed: no per-user release, commit or TeamDesk
            // notification is issued here.
            client.Remove(aBranch.ObjectGuid);
        }

        /// <summary>
        /// Ermittelt die Lizenzcodes anhand der Funktionen und der TAPI.
        /// Kein IM-Lizenzcode.
        /// </summary>
        /// <param name="a_main">ATUserMain</param>
        /// <param name="a_functions">Liste von Funktionen</param>
        /// <param name="a_configGroup">Benuztergruppe, zu der die Funktionna gehören. Kann null sein</param>
        /// <returns></returns>
        private List<int> FunctionsToProductCodes(UMMain a_main, IEnumerable<string> a_functions, ATConfigGroup a_configGroup, out List<ATFeature> a_features)
        {
            // The other parameters are not checked; a_configGroup is passed as null from
            // GetContingentConfigured.
            if (a_main == null)
            {
                throw new ArgumentNullException("a_main");
            }

            // The features are returned through a_features so that callers can log them next to
            // the resulting codes.
            a_features = a_main.FunctionsToFeatures(a_functions, a_configGroup);
            // Each entry from GetRequiredProductsForFeatures carries a collection of products in
            // Value. The entries are flattened to their Code values and Distinct removes repeats:
            // if one feature needs A and B and another needs B, the result holds A and B once
            // each.
            return (from e in ATLicenseServices.GetLicenseServer2().GetRequiredProductsForFeatures(a_features)
                    from p in e.Value
                    select p.Code).Distinct().ToList();
        }

        /// <summary>
        /// Kontingente aus Branch-Daten zusammenstellen.
        /// Es wird nur die Funktion "Client" berücksichtigt sowie die im Mandanten
        /// auf aktiv gestellten Funktionen.
        /// </summary>
        /// <param name="a_main">ATUserMain</param>
        /// <param name="a_branch"></param>
        /// <returns></returns>
        private Dictionary<int, int> GetContingentConfigured(UMMain a_main, ATBranch a_branch)
        {
            if (a_main == null)
            {
                throw new ArgumentNullException("a_main");
            }
            if (a_branch == null)
            {
                throw new ArgumentNullException("a_branch");
            }

            Dictionary<int, int> dicLicenceContingents = new Dictionary<int, int>();

            List<string> sFunctions = new List<string>();
            // "Client" is always added, so its codes get a contingent even when the branch's
            // Functions list does not name it.
            sFunctions.Add("Client");
            sFunctions.AddRange(a_branch.Functions);

            List<ATFeature> features;
            // No config group is passed, so the mapping depends only on the function names.
            List<int> codes = FunctionsToProductCodes(a_main, sFunctions, null, out features);
            if (UserLogServices.IsLogEnabled(ATLogLevel.DEBUG))
            {
                UserLogServices.LOG_DEBUG(
                    "UMLicense.GetContingentConfigured",
                    "Branch '{0} / {1}', functions '{2} / {3}' to product codes '{4}'",
                    a_branch.Name, a_branch.ObjectGuid, string.Join(", ", a_branch.Functions), string.Join(", ", features), string.Join(", ", codes));
            }

            // FunctionsToProductCodes returns distinct codes, so Add never meets a duplicate key
            // in this loop.
            foreach (int code in codes)
            {
                int con = a_branch.GetLicenseContingentConfigured(code);
                dicLicenceContingents.Add(code, con);
            }

            // Every branch code not yet in the table is added with contingent 0. For example,
            // mapped codes [A] and branch codes [A, C] give A with its configured contingent and C
            // with 0.
            List<int> codesBranch = ATProductCode.GetBranchCodes();
            foreach (int code in codesBranch)
            {
                if (!dicLicenceContingents.ContainsKey(code))
                {
                    dicLicenceContingents.Add(code, 0);
                }
            }

            return dicLicenceContingents;
        }
    }
}
