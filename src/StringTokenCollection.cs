/*
 * Keeps string tokens per user and per session, each with a UTC expiry, in a two-level concurrent
 * dictionary keyed first by user and then by session. Tokens are added or replaced with a
 * lifetime, read back with a reason string when missing or expired, or dropped for a whole user. A
 * timer sweeps the map every four hours, removing expired tokens and then any user left with no
 * sessions. Every operation and the sweep take the same lock on the outer dictionary, so they do
 * not interleave.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
namespace CALBEREL.Atlas.User
{
    internal class StringTokenCollection
    {
        internal StringTokenCollection()
        {
            // The first sweep runs four hours after construction and then repeats every four
            // hours.
            m_timer = new Timer(OnCheckExpired, this, TimeSpan.FromHours(4.0), TimeSpan.FromHours(4.0));
        }

        private void OnCheckExpired(object a_state)
        {
            lock (m_collection)
            {
                // Empty users are gathered first and removed after the loop, so the outer
                // dictionary is not changed while it is being enumerated.
                List<CALBEREL.Atlas.ATGuid> users = new List<CALBEREL.Atlas.ATGuid>();
                foreach (KeyValuePair<CALBEREL.Atlas.ATGuid, ConcurrentDictionary<Guid, StringTokenDescription>> pair in m_collection)
                {
                    // Expired keys are copied to a list before removal. A token whose expiry
                    // equals now counts as expired, as in GetToken.
                    foreach (Guid key in (from e in pair.Value
                                          where e.Value.ExpirationTimeUtc <= DateTime.UtcNow
                                          select e.Key).ToList<Guid>())
                    {
                        StringTokenDescription tokenDescription;
                        pair.Value.TryRemove(key, out tokenDescription);
                    }
                    if (pair.Value.Count == 0)
                    {
                        users.Add(pair.Key);
                    }
                }
                foreach (ATGuid guid in users)
                {
                    ConcurrentDictionary<Guid, StringTokenDescription> dictionary;
                    m_collection.TryRemove(guid, out dictionary);
                }
            }
        }

        internal void AddOrUpdateToken(ATGuid a_userGuid, Guid a_sessionGuid, string a_token, TimeSpan a_lifetime)
        {
            lock (m_collection)
            {
                // Expiry is fixed at call time. For example, a 30-minute lifetime set at 10:00 UTC
                // expires at 10:30 UTC.
                StringTokenDescription newTokenDescription = new StringTokenDescription
                {
                    Token = a_token,
                    ExpirationTimeUtc = DateTime.UtcNow + a_lifetime
                };
                // A new user gets a fresh inner dictionary holding this session. An existing
                // user's dictionary gets the session added, or its token replaced.
                m_collection.AddOrUpdate(a_userGuid, delegate (ATGuid kUser)
                {
                    ConcurrentDictionary<Guid, StringTokenDescription> newDict = new ConcurrentDictionary<Guid, StringTokenDescription>();
                    newDict.AddOrUpdate(a_sessionGuid, newTokenDescription, (Guid kSession, StringTokenDescription vTokenDescr) => vTokenDescr = newTokenDescription);
                    return newDict;
                }, delegate (ATGuid kUser, ConcurrentDictionary<Guid, StringTokenDescription> vDict)
                {
                    vDict.AddOrUpdate(a_sessionGuid, newTokenDescription, (Guid kSession, StringTokenDescription vTokenDescr) => vTokenDescr = newTokenDescription);
                    return vDict;
                });
            }
        }

        internal bool GetToken(ATGuid a_userGuid, Guid a_sessionGuid, out string a_token, out string a_reason)
        {
            lock (m_collection)
            {
                a_token = string.Empty;
                a_reason = string.Empty;
                ConcurrentDictionary<Guid, StringTokenDescription> dictionary;
                if (!m_collection.TryGetValue(a_userGuid, out dictionary))
                {
                    a_reason = string.Format("Token {0} not found for the user {1} (maybe expired)", a_sessionGuid, a_userGuid);
                    return false;
                }
                StringTokenDescription tokenDescription;
                if (!dictionary.TryGetValue(a_sessionGuid, out tokenDescription))
                {
                    a_reason = string.Format("Token {0} not found for the user {1} (maybe expired)", a_sessionGuid, a_userGuid);
                    return false;
                }
                // An expired token found here is removed at once rather than left for the sweep.
                // The user's inner dictionary stays even if it becomes empty.
                if (tokenDescription.ExpirationTimeUtc <= DateTime.UtcNow)
                {
                    a_reason = string.Format("Token {0} of the user {1} expired at {2} UTC", a_sessionGuid, a_userGuid, tokenDescription.ExpirationTimeUtc.ToString("yyyy.MM.dd-HH:mm:ss"));
                    StringTokenDescription tokenDescription2;
                    dictionary.TryRemove(a_sessionGuid, out tokenDescription2);
                    return false;
                }
                a_token = tokenDescription.Token;
                return true;
            }
        }

        /// <summary>
        /// Drops every session token of the user. An unknown user is ignored.
        /// </summary>
        internal void RemoveToken(ATGuid a_userGuid)
        {
            lock (m_collection)
            {
                ConcurrentDictionary<Guid, StringTokenDescription> dictionary;
                m_collection.TryRemove(a_userGuid, out dictionary);
            }
        }

        /// <summary>
        /// Kept in a field so the timer stays referenced while this object lives.
        /// </summary>
        private Timer m_timer;
        private readonly ConcurrentDictionary<ATGuid, ConcurrentDictionary<Guid, StringTokenDescription>> m_collection = new ConcurrentDictionary<ATGuid, ConcurrentDictionary<Guid, StringTokenDescription>>();
    }
}
