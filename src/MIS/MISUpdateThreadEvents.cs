using System.Threading;

namespace CALBEREL.Atlas.User.MIS
{
	/// <summary>MIS event handler</summary>
	/// <remarks>Currently used:
	/// - close
	/// - a new message in queue
	/// </remarks>
	public class MISUpdateThreadEvents
	{
		/// <summary>Wait failed</summary>
		public const int WaitFailed = -10;
		/// <summary>Wait timeout</summary>
		public const int WaitTimeout = 258;
		/// <summary>Wait close signal received</summary>
		public const int WaitClose = 0;
		/// <summary>Wait message signal received</summary>
		public const int WaitMessage = 1;
		/// <summary>Lock</summary>
		private readonly object m_lock = new object();
		/// <summary>Disposed</summary>
		private bool m_disposed;
		/// <summary>close event</summary>
		private ManualResetEvent m_evClose;
		/// <summary>search event</summary>
		private AutoResetEvent m_evSearch;
		/// <summary>event handles</summary>
		private WaitHandle[] m_events;

		/// <summary>Constructor</summary>
		public MISUpdateThreadEvents()
		{
			init();
		}

		/// <summary>Dispose</summary>
		public void Dispose()
		{
			dispose(true);
		}
		/// <summary>Close of queue</summary>
		public void Close()
		{
			Dispose();
		}
		/// <summary>Init</summary>
		/// <returns>Execution status</returns>
		private int init()
		{
			m_evClose = new ManualResetEvent(false);
			m_evSearch = new AutoResetEvent(false);

			m_events = new WaitHandle[2];
			m_events[0] = m_evClose;
			m_events[1] = m_evSearch;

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
			if (disposing)
			{
				lock (m_lock)
				{
					if (m_disposed)
					{
						return;
					}

					m_disposed = true;

					if (m_evClose != null)
					{
						m_evClose.Close();
					}
					if (m_evSearch != null)
					{
						m_evSearch.Close();
					}
				}
			}
		}
		/// <summary>Wait for events</summary>
		/// <param name="a_timeout">timeout in milliseconds to wait</param>
		/// <returns>Execution status</returns>
		public int Wait(int a_timeout)
		{
			if (m_disposed) { return WaitFailed; }
			if (m_events == null) { return WaitFailed; }

			int lastThreadEvent = 0;

			try
			{
				lastThreadEvent = WaitHandle.WaitAny(m_events, a_timeout);
			}
			catch
			{
				lastThreadEvent = WaitFailed;
			}

			return lastThreadEvent;
		}
		/// <summary>Wait for events</summary>
		/// <returns>Execution status</returns>
		public int Wait()
		{
			return Wait(Timeout.Infinite);
		}
		/// <summary>Signal close</summary>
		/// <returns>Execution status</returns>
		public bool SignalClose()
		{
			if (m_disposed) { return false; }
			if (m_evClose == null) { return false; }

			bool bLocalOk = false;

			try
			{
				bLocalOk = m_evClose.Set();
			}
			catch
			{
				bLocalOk = false;
			}

			return bLocalOk;
		}
		/// <summary>Signal search</summary>
		/// <returns>Execution status</returns>
		public bool SignalSearch()
		{
			if (m_disposed) { return false; }
			if (m_evSearch == null) { return false; }

			bool bLocalOk = false;

			try
			{
				bLocalOk = m_evSearch.Set();
			}
			catch
			{
				bLocalOk = false;
			}

			return bLocalOk;
		}
	}
}// end of namespace
