/*
 * Keeps an in-memory registry of groups in two maps that must stay in step, one keyed by object
 * GUID and one by DN, plus a separate map of virtual groups keyed by TempName. Every read and
 * write of the two main maps happens under a lock on the shared m_muxGroupMaps object, so each
 * lookup, add or removal sees both maps changed together. The virtual map is locked on itself
 * instead. Groups enter through AddGroupToMap, which rejects duplicates, or through
 * UpdateGroupInMap, which overwrites. They leave through RemoveGroupFromMap or ClearAll. Lookup
 * helpers return null for a missing group, except GetGroupFromMapWithException, which throws.
 */
using System;
using System.Collections;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.User
{
    //-------------------------------------------------------------------------
    //-------------------------------------------------------------------------
    internal class UMCollectGroup
    {
        /// <summary>
        /// These properties expose the maps and their lock object directly, so outside code can
        /// reach the maps without going through the locking in the methods below.
        /// </summary>
        internal ATMapGuidToObject MapId2Group { get { return m_mapId2Group; } }
        internal ATMapStringToObject MapDN2Group { get { return m_mapDN2Group; } }
        internal Object MuxGroupMaps { get { return m_muxGroupMaps; } }
        internal ATMapStringToObject MapVirtualGroup { get { return m_mapVirtualGroup; } }

        private ATMapGuidToObject m_mapId2Group = new ATMapGuidToObject();
        private ATMapStringToObject m_mapDN2Group = new ATMapStringToObject();
        /// <summary>
        /// This plain object serves only as the lock for m_mapId2Group and m_mapDN2Group, and only
        /// its identity matters.
        /// </summary>
        private Object m_muxGroupMaps = new Object();
        private ATMapStringToObject m_mapVirtualGroup = new ATMapStringToObject();

        internal UMCollectGroup ()
        {
        }

        //---------------------------------------------
        internal void ClearAll()
        {
            // Both main maps are cleared inside one lock, so no reader sees one map emptied while
            // the other still holds groups.
            lock (m_muxGroupMaps)
            {
                m_mapId2Group.Clear();
                m_mapDN2Group.Clear();
            }

            // Virtual groups use their own map as the lock, matching AddVirtualGroupToMap, so this
            // is a second, separate critical section.
            lock (MapVirtualGroup)
            {
                MapVirtualGroup.Clear();
            }
        }

        //---------------------------------------------
        internal int Count
        {
            get
            {
                int iCount = 0;

                lock (m_muxGroupMaps)
                {
                    // Only the GUID map is counted; while the two maps stay in step, this equals
                    // the number of DN entries.
                    iCount = m_mapId2Group.Count;
                }

                return iCount;
            }
        }

        //---------------------------------------------
        internal USRGroup GetGroupFromMap(ATGuid a_id)
        {
            Object objGroup = null;

            lock (m_muxGroupMaps)
            {
                // A null from the indexer is treated as not found, so the check below returns null
                // instead of attempting the cast.
                objGroup = m_mapId2Group[a_id];
            }

            if (objGroup == null)
                return null;

            return (USRGroup)objGroup;
        }

        //---------------------------------------------
        internal USRGroup GetGroupFromMapWithException(ATGuid a_guid, string a_sLogDebugSource)
        {
            // Delegates the lookup to GetGroupFromMap; on a miss it logs the GUID under the
            // caller-supplied source name and throws ATUserExceptionGroupNotFound carrying the
            // same resource text.
            USRGroup grp = GetGroupFromMap(a_guid);

            if (grp == null)
            {
                ATResourceString sRes = ResX.Ids_ExceptionGroupNotFoundGuidObj(a_guid.ToString());
                UserLogServices.LOG_DEBUG(a_sLogDebugSource, "Exception: Gruppe {0} nicht in den Hash-Tabellen. Werfe ATUserExceptionGroupNotFound '{1}'.",
                    a_guid, sRes.Value);
                throw new ATUserExceptionGroupNotFound(sRes);
            }

            return grp;
        }

        //---------------------------------------------
        internal bool ExistsGrupe(ATGuid a_guid)
        {
            lock (m_muxGroupMaps)
            {
                // Existence is judged by the indexer returning non-null, the same test
                // GetGroupFromMap applies.
                return null != m_mapId2Group[a_guid];
            }
        }

        //---------------------------------------------
        internal bool ContainsGroupWithDN(string a_dn)
        {
            bool fContains = false;

            lock (m_muxGroupMaps)
            {
                fContains = m_mapDN2Group.Contains(a_dn);
            }

            return fContains;
        }

        //---------------------------------------------
        internal USRGroup GetGroupFromMapDn(string a_dn)
        {
            Object objGroup = null;

            lock (m_muxGroupMaps)
            {
                objGroup = m_mapDN2Group[a_dn];
            }

            if (objGroup == null)
                return null;

            return (USRGroup)objGroup;
        }

        //---------------------------------------------
        internal string GetGroupDNFromMap_(ATGuid a_grpId)
        {
            // Returns null for an unknown GUID; otherwise it returns the DN property stored on the
            // group object.
            USRGroup grp = GetGroupFromMap(a_grpId);

            if (grp == null)
                return null;

            string dn = grp.DN;

            return dn;
        }

        //---------------------------------------------
        internal ATGuid[] GetAllGroupGuidsFromMap()
        {
            ATGuid[] guids = null;

            lock (m_muxGroupMaps)
            {
                // The keys are read while the lock is held, so no add or remove runs at the same
                // time.
                guids = m_mapId2Group.KeysDeepCopy;
            }

            return guids;
        }

        //---------------------------------------------
        internal System.Collections.Generic.HashSet<ATGuid> GetGroupWithMemberFromMap(ATGuid a_guid)
        {
            System.Collections.Generic.HashSet<ATGuid> listGroupsWithMember = new System.Collections.Generic.HashSet<ATGuid>();

            lock (m_muxGroupMaps)
            {
                // Scans every group in the GUID map under the lock, so the cost grows with the
                // number of groups. A group is included when its ContainsMember reports the GUID,
                // and results go into a set, so each group GUID appears once.
                IEnumerator enumerator = m_mapId2Group.GetEnumerator();
                enumerator.Reset();
                while (enumerator.MoveNext())
                {
                    USRGroup group = (USRGroup)enumerator.Current;
                    if (group.ContainsMember(a_guid))
                    {
                        listGroupsWithMember.Add(group.ObjectGuid);
                    }
                }
            }

            return listGroupsWithMember;
        }

        //---------------------------------------------
        internal void AddGroupToMap(USRGroup a_group)
        {
            // A null group or null TempName throws ArgumentNullException, and an empty TempName
            // throws ArgumentException.
            if (a_group == null || a_group.TempName == null)
                throw new ArgumentNullException();

            if(a_group.TempName.Length <= 0)
                throw new ArgumentException();

            // Both duplicate checks run before either Add and inside the same lock. A group that
            // clashes on GUID or DN is rejected with ATUserExceptionGroupExists before anything is
            // added.
            lock (m_muxGroupMaps)
            {
                // check if group already exist in hash tables            
                if (m_mapId2Group.Contains(a_group.ObjectGuid))
                {
                    ATResourceString sRes = ResX.Ids_ExceptionGroupExistsGuidObj(a_group.ObjectGuid.ToString());
                    throw new ATUserExceptionGroupExists(sRes);
                }

                if (m_mapDN2Group.Contains(a_group.DN))
                {
                    ATResourceString sRes = ResX.Ids_ExceptionGroupExistsDNObj(a_group.DN);
                    throw new ATUserExceptionGroupExists(sRes);
                }

                // add to global hash map
                try
                {
                    m_mapId2Group.Add(a_group.ObjectGuid, a_group);
                    m_mapDN2Group.Add(a_group.DN, a_group);
                }
                catch (Exception e)
                {
                    // Any failure from the two Add calls is logged with its message and then
                    // rethrown to the caller.
                    UserLogServices.LOG_DEBUG("UserManager.AddGroupToMap", "Exception: Synchronisation der GroupMaps funktioniert nicht. '{0}'", e.Message);
                    throw e;
                }
            }
        }

        //---------------------------------------------
        internal void AddVirtualGroupToMap(USRGroup a_wellGroup)
        {
            lock (m_mapVirtualGroup)
            {
                // Indexer assignment inserts or replaces, so a later virtual group with the same
                // TempName overwrites the earlier one.
                m_mapVirtualGroup[a_wellGroup.TempName] = a_wellGroup;
            }
        }

        //---------------------------------------------
        internal void UpdateGroupInMap(USRGroup a_obj)
        {
            lock (m_muxGroupMaps)
            {
                // Unlike AddGroupToMap, there is no duplicate check here: the entries under the
                // group's GUID and DN are inserted or replaced.
                m_mapId2Group[a_obj.ObjectGuid] = a_obj;
                m_mapDN2Group[a_obj.DN] = a_obj;
            }
        }


        //---------------------------------------------
        internal void RemoveGroupFromMap(ATGuid a_groupGuid, string a_groupDN)
        {
            lock (m_muxGroupMaps)
            {
                if (m_mapId2Group != null)
                {
                    // Removes by the given GUID and DN independently, so the caller must pass the
                    // pair belonging to one group to keep the two maps in step.
                    m_mapId2Group.Remove(a_groupGuid);
                }

                if (m_mapDN2Group != null)
                {
                    m_mapDN2Group.Remove(a_groupDN);
                }
            }
        }


        //---------------------------------------------
        internal void FillParentGroupsFromMap(ATGuid a_subGroup, System.Collections.Generic.HashSet<ATGuid> a_parentGroups)
        {
            IEnumerator enumerator = null;
            lock (m_muxGroupMaps)
            {
                // Adds to the caller's set each group that directly contains a_subGroup and is not
                // already in the set. The set is never cleared, so repeated calls can accumulate
                // ancestors: if B contains A and C contains B, a call for A adds B, and a second
                // call for B adds C.
                enumerator = m_mapId2Group.GetEnumerator();
                enumerator.Reset();

                while (enumerator.MoveNext())
                {
                    USRGroup group = (USRGroup)enumerator.Current;
                    if (!a_parentGroups.Contains(group.ObjectGuid) && group.ContainsMember(a_subGroup))
                    {
                        a_parentGroups.Add(group.ObjectGuid);
                    }
                }
            }
        }

        //---------------------------------------------
        internal void CheckGroupMapCount()
        {
            lock (m_muxGroupMaps)
            {
            }
        }
    }

}
