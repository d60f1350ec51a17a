using System.Collections.Generic;

namespace PowerLanguage.DataLoader
{
	public sealed partial class DataLoaderCache
	{
		private sealed partial class u
		{
			private void eg(object state)
			{
				ee = state;
			}

			private void eg(DataLoadedEvent e)
			{
				ef = e;
			}

			/// <summary>Hands an event of the shared load to this caller's callback.</summary>
			public void ep(DataLoadedEvent e)
			{
				eg(e);
				ec(this);
			}
		}

		/// <summary>One shared load: its loader result and the callers' results that follow it.</summary>
		private sealed partial class v
		{
			public IDataLoaderResult en()
			{
				return ek;
			}

			public void en(u o)
			{
				lock ( em )
				{
					em.Add(o);
				}
			}

			/// <summary>Callback of the loader: every caller's result gets the event.</summary>
			private void en(IDataLoaderResult r)
			{
				u[] _targets;
				lock ( em )
				{
					_targets = em.ToArray();
				}
				foreach ( u _t in _targets )
				{
					_t.ep(r.Event);
				}
			}

			/// <summary>Drops a caller; the load ends with its last caller.</summary>
			public void eo(u o)
			{
				bool _last;
				lock ( em )
				{
					em.Remove(o);
					_last = em.Count == 0;
				}
				if ( _last )
				{
					Dispose();
				}
			}
		}
	}
}
