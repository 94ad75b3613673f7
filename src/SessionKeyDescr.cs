using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Cryptography;


namespace CALBEREL.Atlas.User
{
	/// <summary>
	/// Holds encryption keys of a user session.
	/// </summary>
	internal class SessionKeyDescr
	{
		/// <summary>
		/// Holds the time when the session descriptior was created (i.e. the time of login).
		/// </summary>
		private DateTime		m_creationTime;
		/// <summary>
		/// The guid of the user owning the session.
		/// </summary>
		private ATGuid			m_userId;
		/// <summary>
		/// The guid of the session itself.
		/// </summary>
		private ATGuid			m_sessionKeyId;
		/// <summary>
		/// The string representation of the sessions ID.
		/// </summary>
		private string			m_sessionKeyString;


		/// <summary>
		/// Accepts the guid of the user owning the session and the lifetime of the session's encryption key for AES
		/// </summary>
		/// <param name="a_userId">The guid of the user owning the session</param>
		/// <param name="a_lifetimeMilliseconds"></param>
		internal SessionKeyDescr(ATGuid a_userId, int a_lifetimeMilliseconds)
		{
			m_userId				= a_userId;	
			m_sessionKeyId			= ATGuid.NewGuid();
			m_sessionKeyString		= m_sessionKeyId.ToString();

			m_creationTime			= DateTime.Now;

			LifetimeMilliseconds	= a_lifetimeMilliseconds;
		}


		
		/// <summary>
		/// Gets the time when the session descriptior was created (i.e. the time of login).
		/// </summary>
		internal DateTime CreationTime
		{
			get { return m_creationTime; }
		}

		/// <summary>
		/// Gets the guid of the user owning the session.
		/// </summary>
		internal ATGuid UserId
		{
			get { return m_userId; }
		}

		/// <summary>
		/// Gets the guid of the session itself.
		/// </summary>
		/// <returns></returns>
		internal ATGuid SessionKeyId
		{
			get { return m_sessionKeyId; }
		}

		/// <summary>
		/// Gets the string representation of the sessions ID.
		/// </summary>
		internal string SessionKeyString
		{
			get { return m_sessionKeyString; }
		}

		/// <summary>
		/// Gets the ATKey instance holding the session key used for encrypting messages using AES / IVec for CBC
		/// </summary>
		internal ATKey MessageKey { get; set; }

		/// <summary>
		/// Gets the lifetime of the sesisons encryption key in milliseconds
		/// </summary>
		internal int LifetimeMilliseconds { get; private set; }
	}
}
