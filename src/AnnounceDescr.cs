using System;

namespace CALBEREL.Atlas.User
{
	/// <summary>
	/// Describes an announcement by a unique guid and the time it was created.
	/// </summary>
	internal class AnnounceDescr
	{
		private ATGuid m_announceGuid;
		private DateTime m_creationTime;

		/// <summary>
		/// Constructor
		/// </summary>
		internal AnnounceDescr()
		{
			m_announceGuid = ATGuid.NewGuid();
			m_creationTime = DateTime.Now;
		}

		/// <summary>
		/// Guid of the announcement
		/// </summary>
		internal ATGuid AnnounceGuid
		{
			get { return m_announceGuid; }
		}

		/// <summary>
		/// Time the announcement was created
		/// </summary>
		internal DateTime CreationTime
		{
			get { return m_creationTime; }
		}
	}
}
