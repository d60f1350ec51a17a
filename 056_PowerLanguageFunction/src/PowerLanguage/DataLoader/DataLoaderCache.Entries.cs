using System.Collections.Generic;

namespace PowerLanguage.DataLoader
{
	public sealed partial class DataLoaderCache
	{
		private sealed partial class CallerResult
		{
			private void set_state(object state)
			{
				m_state = state;
			}

			private void set_event(DataLoadedEvent e)
			{
				m_event = e;
			}

			/// <summary>Hands an event of the shared load to this caller's callback.</summary>
			public void notify(DataLoadedEvent e)
			{
				set_event(e);
				m_sink(this);
			}
		}

		/// <summary>One shared load: its loader result and the callers' results that follow it.</summary>
		private sealed partial class Entry
		{
			public IDataLoaderResult get_result()
			{
				return m_result;
			}

			public void add_caller(CallerResult o)
			{
				lock ( m_callers )
				{
					m_callers.Add(o);
				}
			}

			/// <summary>Callback of the loader: every caller's result gets the event.</summary>
			private void on_loaded(IDataLoaderResult r)
			{
				CallerResult[] _targets;
				lock ( m_callers )
				{
					_targets = m_callers.ToArray();
				}
				foreach ( CallerResult _t in _targets )
				{
					_t.notify(r.Event);
				}
			}

			/// <summary>Drops a caller; the load ends with its last caller.</summary>
			public void remove_caller(CallerResult o)
			{
				bool _last;
				lock ( m_callers )
				{
					m_callers.Remove(o);
					_last = m_callers.Count == 0;
				}
				if ( _last )
				{
					Dispose();
				}
			}
		}
	}
}
