using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CALBEREL.Atlas.Telephony;




namespace CALBEREL.Atlas.User.Cache
{
	/// <summary>Class for cache items to make a serial copy to handle more detailed search</summary>
	public abstract class SearchCacheBase<TCacheObject>
	{
		/// <summary>Constructor</summary>
		protected SearchCacheBase()
		{
		}
		/// <summary>Will be called to get the keys which need to be find</summary>
		/// <param name="a_user">user object to read key parameters</param>
		/// <returns>keys for this user data</returns>
		protected abstract StringCollection GetKeys(TCacheObject a_user);
		/// <summary>Will be called to get the value which will be return on a search with key</summary>
		/// <param name="a_user">user object to read key parameters</param>
		/// <returns>value for this user data</returns>
		protected abstract ATGuid GetValue(TCacheObject a_user);
		/// <summary>Add new elements in search cache</summary>
		/// <param name="a_newUser">added cache data</param>
		public void Add(TCacheObject a_newUser)
		{
			lock (m_table.SyncRoot)
			{
				StringCollection keys = GetNormalizedKeys(a_newUser);
				foreach (string keyPart in keys)
				{
					if (keyPart.Length == 0)
					{
						continue;
					}
					HashSet<ATGuid> col;
					if (m_table[keyPart] is HashSet<ATGuid>)
					{
						col = m_table[keyPart] as HashSet<ATGuid>;
					}
					else
					{
						col = new HashSet<ATGuid>();
					}

					col.Add(GetValue(a_newUser));
					m_table[keyPart] = col;
				}
			}
		}
		/// <summary>Update user data in search cache</summary>
		/// <param name="a_oldUser">old(current) user data</param>
		/// <param name="a_newUser">new user data</param>
		public void Update(TCacheObject a_oldUser, TCacheObject a_newUser)
		{
			lock (m_table.SyncRoot)
			{
				Remove(a_oldUser);
				Add(a_newUser);
			}
		}
		/// <summary>Delete user data from search cache</summary>
		/// <param name="a_removeUser">user data to delete</param>
		public void Remove(TCacheObject a_removeUser)
		{
			lock (m_table.SyncRoot)
			{
				StringCollection keys = GetNormalizedKeys(a_removeUser);
				foreach (string keyPart in keys)
				{
					if (!m_table.ContainsKey(keyPart))
					{
						continue;
					}
					HashSet<ATGuid> col = m_table[keyPart] as HashSet<ATGuid>;
					if (col != null && col.Count > 0)
					{
						col.Remove(GetValue(a_removeUser));
						if (col.Count == 0)
						{
							m_table.Remove(keyPart);
						}
					}
				}
			}
		}
		/// <summary>Clear all data in cache table</summary>
		public void Clear()
		{
			lock (m_table.SyncRoot)
			{
				m_table.Clear();
			}
		}

		/// <summary>Get normalized keys</summary>
		/// <param name="a_user">user data</param>
		/// <returns>List with all normalized keys</returns>
		private StringCollection GetNormalizedKeys(TCacheObject a_user)
		{
			StringCollection keys = new StringCollection();
			foreach (string key in GetKeys(a_user))
			{
				string keyPart = NormalizeString(key);
				if (!string.IsNullOrEmpty(keyPart))
				{
					keys.Add(keyPart);
				}
			}
			return keys;
		}
		/// <summary>Normalize string</summary>
		/// <param name="a_normalizeString">non normalized string</param>
		/// <returns>normalized string</returns>
		protected virtual string NormalizeString(string a_normalizeString)
		{
			return a_normalizeString;
		}
		/// <summary>Gets the colletion from search cache</summary>
		/// <param name="a_normalizedSearchKey">normalized search key</param>
		/// <returns>collection with key, empty collection if not found</returns>
		protected ATGuidCollection GetCollection(string a_normalizedSearchKey)
		{
			lock (m_table.SyncRoot)
			{
				if (a_normalizedSearchKey != null && m_table.ContainsKey(a_normalizedSearchKey))
				{
					HashSet<ATGuid> col = m_table[a_normalizedSearchKey] as HashSet<ATGuid>;
					if (col != null && col.Count > 0)
					{
						ATGuidCollection col2 = new ATGuidCollection();
						foreach (ATGuid elem in col)
						{
							col2.Add(elem);
						}
						return col2;
					}
				}
				return new ATGuidCollection();
			}
		}
		/// <summary>Gets the only entry of search cache</summary>
		/// <param name="a_normalizedSearchKey">normalized search key</param>
		/// <returns>one guid, empty guid if not found or not unique</returns>
		protected ATGuid prot_GetOne(string a_normalizedSearchKey)
		{
			lock (m_table.SyncRoot)
			{
				if (a_normalizedSearchKey != null && m_table.ContainsKey(a_normalizedSearchKey))
				{
					HashSet<ATGuid> col = m_table[a_normalizedSearchKey] as HashSet<ATGuid>;
					if (col != null && col.Count == 1)
					{
						return col.ElementAt(0);
					}
				}
				return ATGuid.EmptyGuid();
			}
		}
		/// <summary>Gets the only entry of search cache</summary>
		/// <param name="a_searchKey">search key</param>
		/// <returns>one guid, empty guid if not found or not unique</returns>
		public ATGuid GetOne(string a_searchKey)
		{
			string u = NormalizeString(a_searchKey);
			return prot_GetOne(u);
		}
		/// <summary>Index entrance for search of user data - Overridable</summary>
		/// <param name="a_searchKey">search key</param>
		/// <returns>collection with key, empty collection if not found</returns>
        public virtual ATGuidCollection this[string a_searchKey]
		{
			get { return GetCollection(NormalizeString(a_searchKey)); }
		}

		/// <summary>Hashtable to cache index</summary>
		private Hashtable m_table = new Hashtable();
	}

	/// <summary>Class for mail cache to handle serial copy</summary>
	public class SearchCacheMail : SearchCacheBase<ATUserSerial>
	{
		/// <summary>Normalize string</summary>
		/// <param name="a_normalizeString">non normalized string</param>
		/// <returns>normalized string</returns>
		protected override string NormalizeString(string a_normalizeString)
		{
			if (string.IsNullOrWhiteSpace(a_normalizeString))
			{
				return null;
			}
			return a_normalizeString.Trim().ToLowerInvariant();
		}
		/// <summary>Get keys</summary>
		/// <param name="a_user">user data</param>
		/// <returns>List with all keys</returns>
		protected override StringCollection GetKeys(ATUserSerial a_user)
		{
			StringCollection col = new StringCollection();
			col.Add(a_user.Email);
			return col;
		}
		/// <summary>Get key for collection. Should be user id</summary>
		/// <param name="a_user">user data</param>
		/// <returns>ATGuid object with this users id</returns>
		protected override ATGuid GetValue(ATUserSerial a_user)
		{
			return a_user.ObjectGuid;
		}
	}

	/// <summary>Class for phone cache to handle serial copy</summary>
	public class SearchCachePhoneNumbers : SearchCacheBase<ATUserSerial>
	{
		/// <summary>Normalize string</summary>
		/// <param name="a_phoneNumber">non normalized string</param>
		/// <returns>normalized string</returns>
		protected override string NormalizeString(string a_phoneNumber)
		{
			if (string.IsNullOrWhiteSpace(a_phoneNumber))
			{
				return null;
			}

			ATTCallNumber num = new ATTCallNumber(a_phoneNumber);
			return num.GetCnoHash(null);
		}
		/// <summary>Get keys</summary>
		/// <param name="a_user">user data</param>
		/// <returns>List with all keys</returns>
		protected override StringCollection GetKeys(ATUserSerial a_user)
		{
			StringCollection col = new StringCollection();
			col.Add(a_user.TelephoneNumber);
			col.Add(a_user.HomeOfficeNumber);
			col.Add(a_user.HomePhoneNumber);
			col.Add(a_user.MobileTelephoneNumber);
			return col;
		}
		/// <summary>Get key for collection. Should be user id</summary>
		/// <param name="a_user">user data</param>
		/// <returns>ATGuid object with this users id</returns>
		protected override ATGuid GetValue(ATUserSerial a_user)
		{
			return a_user.ObjectGuid;
		}
		/// <summary>Index entrance for search of user data</summary>
		/// <param name="a_searchKey">search key</param>
		/// <returns>collection with key, empty collection if not found</returns>
		public virtual ATGuidCollection this[ATTCallNumber a_searchKey]
		{
			get { return GetCollection(a_searchKey.GetCnoHash(null)); }
		}
		/// <summary>Gets the only entry of search cache</summary>
		/// <param name="a_searchKey">search key</param>
		/// <returns>one guid, empty guid if not found or not unique</returns>
		public ATGuid GetOne(ATTCallNumber a_searchKey)
		{
			return prot_GetOne(a_searchKey.GetCnoHash(null));
		}
	}
}// end of namespace
