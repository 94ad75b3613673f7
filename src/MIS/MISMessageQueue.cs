using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;

namespace CALBEREL.Atlas.User.MIS
{
	/// <summary>MIS message queue</summary>
	public class MISMessageQueue
	{
		/// <summary>Error: Queue is disposed</summary>
		public const int ErrorDisposed = -10001;
		/// <summary>Error: Exception while processing</summary>
		public const int ErrorException = -10002;
		/// <summary>Error: Queue is inactive</summary>
		public const int ErrorInactive = -10006;
		/// <summary>Wait timeout for grouping user in minutes</summary>
		public const int UserCollectorWaitTimeout = 5;
		/// <summary>Max entries to collect users</summary>
		public const int UserCollectorMaxEntries = 100;
		/// <summary>Lock for status changes</summary>
		private readonly object m_lock = new object();
		/// <summary>Flag to indicate queue is active</summary>
		private bool m_active = true;
		/// <summary>Disposed</summary>
		private bool m_disposed;
		/// <summary>List with messages to process</summary>
		private List<IMISMessage> m_messageQueue;
		/// <summary>Reference to queue event handler</summary>
		private MISUpdateThreadEvents m_refMessageEvents;
		/// <summary>Collector for user ids</summary>
		private MISMessageUser m_userCollector;
		/// <summary>Creation date of the users collector</summary>
		private DateTime m_userCollectorCreation;
		/// <summary>Property Active</summary>
		public bool Active
		{
			get { lock (m_lock) { return m_active; } }
			set
			{
				lock (m_lock)
				{
					m_active = value;
					if (!m_active)
					{
						cancelMessages(ref m_messageQueue);
					}
				}
			}
		}
		/// <summary>Constructor</summary>
		/// <param name="a_messageEvents">reference to queue event handler</param>
		public MISMessageQueue(MISUpdateThreadEvents a_messageEvents)
		{
			init(a_messageEvents);
		}
		/// <summary>Destructor</summary>
		public void Dispose()
		{
			lock (m_lock)
			{
				if (m_disposed)
				{
					return;
				}
				dispose(true);
			}
		}
		/// <summary>Close message queue</summary>
		public void Close()
		{
			Dispose();
		}
		/// <summary>Init</summary>
		/// <param name="a_messageEvents">reference to queue event handler</param>
		/// <returns>Execution status</returns>
		private int init(MISUpdateThreadEvents a_messageEvents)
		{
			m_messageQueue = new List<IMISMessage>();
			m_refMessageEvents = a_messageEvents;
			return 0;
		}
		/// <summary>Dispose</summary>
		/// <param name="disposing">disposing</param>
		private void dispose(bool disposing)
		{
			if (m_disposed)
			{
				return;
			}

			if (!disposing)
			{
				return;
			}

			m_disposed = true;

			cancelMessages(ref m_messageQueue);
			m_messageQueue = null;
		}
		/// <summary>IsClosed</summary>
		/// <returns>true = closed</returns>
		public bool IsClosed()
		{
			lock (m_lock)
			{
				if (m_disposed)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>Add message to queue</summary>
		/// <param name="a_message">message</param>
		/// <param name="a_priority">priority</param>
		/// <returns>Execution status</returns>
		public int AddMessage(IMISMessage a_message, MISMessagePriority a_priority)
		{
			if (a_message == null)
			{
				return 0;
			}
			lock (m_lock)
			{
				if (m_disposed)
				{
					return ErrorDisposed;
				}
				if (!m_active)
				{
					return ErrorInactive;
				}
				if (m_messageQueue == null)
				{
					m_messageQueue = new List<IMISMessage>();
				}
				if (a_priority == MISMessagePriority.Normal)
				{
					m_messageQueue.Add(a_message);
				}
				else
				{
					m_messageQueue.Insert(0, a_message);
				}

				//Signal that a message arrived
				signalMessage();
			}
			return 0;
		}
		/// <summary>Add UserId if one user will be send</summary>
		/// <param name="a_guid">user id</param>
		/// <param name="bSignal">signal event</param>
		public int AddUser(ATGuid a_guid, bool bSignal)
		{
			if (a_guid.IsEmptyGuid)
			{
				return 0;
			}

			lock (m_lock)
			{
				if (m_disposed)
				{
					return ErrorDisposed;
				}
				if (!m_active)
				{
					return ErrorInactive;
				}

				if (m_userCollector == null)
				{
					m_userCollector = new MISMessageUser();
					m_userCollectorCreation = DateTime.Now;
				}
				bool bOk = m_userCollector.AddUser(a_guid);
				if (!bOk)
				{
					return (int)AtStdErrorCode.ELError;
				}
				if (!bSignal)
				{
					return 0;
				}

				if (m_messageQueue == null)
				{
					m_messageQueue = new List<IMISMessage>();
				}
				m_messageQueue.Add(m_userCollector);
				m_userCollector = null;

				//Signal that a message arrived
				signalMessage();
			}
			return 0;
		}
		/// <summary>Delete UserId if one user will be send</summary>
		/// <param name="a_guid">user id</param>
		public int DeleteUser(ATGuid a_guid)
		{
			if (a_guid.IsEmptyGuid)
			{
				return 0;
			}

			lock (m_lock)
			{
				if (m_disposed)
				{
					return ErrorDisposed;
				}
				if (!m_active)
				{
					return ErrorInactive;
				}

				if (m_userCollector == null)
				{
					return 0;
				}
				bool bOk = m_userCollector.DeleteUser(a_guid);
				if (!bOk)
				{
					return (int)AtStdErrorCode.ELError;
				}
			}
			return 0;
		}
		/// <summary>Get next message to process</summary>
		/// <returns>Message</returns>
		public IMISMessage NextMessage()
		{
			IMISMessage cmdObject = null;

			if (m_disposed)
			{
				return null;
			}
			lock (m_lock)
			{
				if (m_disposed)
				{
					return null;
				}

				//check of user collector need to be sent
				checkAddUserCollector();

				if (m_messageQueue == null)
				{
					return null;
				}
				if (m_messageQueue.Count < 1)
				{
					return null;
				}

				//Get the first element
				cmdObject = m_messageQueue.ElementAt(0);
				m_messageQueue.RemoveAt(0);
				if (m_messageQueue.Count < 1)
				{
					return cmdObject;
				}

				//Signal that a message arrived
				signalMessage();
			}
			return cmdObject;
		}
		/// <summary>Cancel all queries</summary>
		public void CancelQueries()
		{
			lock (m_lock)
			{
				cancelMessages(ref m_messageQueue);
			}
		}
		/// <summary>Get current count of command objects in list</summary>
		/// <returns>Object list count</returns>
		public int GetMessageCount()
		{
			List<IMISMessage> cmdObjList = null;
			System.Threading.Interlocked.Exchange<List<IMISMessage>>(ref cmdObjList, m_messageQueue);
			if (cmdObjList != null)
			{
				return cmdObjList.Count;
			}

			return 0;
		}
		/// <summary>Get if users need to be send</summary>
		/// <returns>false if not</returns>
		private bool checkAddUserCollector()
		{
			if (m_userCollector == null)
			{
				return false;
			}

			if (m_userCollector.Count > UserCollectorMaxEntries)
			{
				if (m_messageQueue == null)
				{
					m_messageQueue = new List<IMISMessage>();
				}
				m_messageQueue.Add(m_userCollector);
				m_userCollector = null;
				m_userCollectorCreation = DateTime.Now;
				return true;
			}

			DateTime now = DateTime.Now;
			if ((now - m_userCollectorCreation).TotalMinutes > UserCollectorWaitTimeout)
			{
				if (m_messageQueue == null)
				{
					m_messageQueue = new List<IMISMessage>();
				}
				m_messageQueue.Add(m_userCollector);
				m_userCollector = null;
				m_userCollectorCreation = DateTime.Now;
				return true;
			}

			return false;
		}
		/// <summary>Signal message</summary>
		/// <returns>Execution status</returns>
		private bool signalMessage()
		{
			if (m_refMessageEvents == null)
			{
				return false;
			}
			bool bLocalOk = m_refMessageEvents.SignalSearch();
			return bLocalOk;
		}
		/// <summary>Cancel messages of queue</summary>
		/// <param name="a_queue">messages</param>
		private void cancelMessages(ref List<IMISMessage> a_queue)
		{
			List<IMISMessage> tmpQueue = a_queue;
			a_queue = new List<IMISMessage>();

			if (tmpQueue == null)
			{
				return;
			}
			foreach (IMISMessage cmdObject in tmpQueue)
			{
				if (cmdObject != null)
				{
					cmdObject.Cleanup();
				}
			}
		}
	}
}
