/*
 * Shares data loads among callers that ask for the same data. A process-wide instance keys each
 * InstrumentDataRequest by a string of its fields. The first request for a key creates an Entry,
 * which owns its own CDataLoader and starts the load, and every request, first or later, gets a
 * CallerResult registered on that Entry. A caller whose Entry has already completed is called back
 * at once. EndLoadData disposes a CallerResult, which unregisters it, and disposing an Entry ends
 * its load, removes it from the cache and disposes its loader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PowerLanguage.PLDataLoader;
using PowerLanguage;

namespace PowerLanguage.DataLoader
{
	public sealed partial class DataLoaderCache : IDataLoader, IDisposable
	{
		/// <summary>
		/// Separate shared loader, created lazily by get_loader and used only to end results that
		/// are not IDisposable.
		/// </summary>
		private CDataLoader m_loader; 
		private static DataLoaderCache s_instance; 
		private readonly Dictionary<string, Entry> m_entries;

		private DataLoaderCache()
		{
			this.m_entries = new Dictionary<string, Entry>();
		}

		/// <summary>
		/// Creates the single instance lazily under a lock on the type, so concurrent first calls
		/// get the same object.
		/// </summary>
		public static IDataLoader Instance
		{
			get
			{
				lock ( typeof(DataLoaderCache) )
				{
					return s_instance ?? (s_instance = new DataLoaderCache());
				}
			}
		}

		private IDataLoader get_loader()
		{
			lock ( typeof(DataLoaderCache) )
			{
				return m_loader ?? (m_loader = new CDataLoader());
			}
		}

		/// <summary>
		/// The key is built outside the lock, but lookup and insertion happen inside it, so two
		/// callers with equal keys share one Entry. If the Entry constructor throws, nothing is
		/// stored and the exception reaches the caller. The CallerResult is built while the lock is
		/// held, so a sink invoked from its constructor runs under this lock.
		/// </summary>
		public IDataLoaderResult BeginLoadData(InstrumentDataRequest Request, LoadDataCallback Sink, object state)
		{
            Entry _entry;
            string _key = this.make_key(Request);
			lock ( this )
			{
				if ( !this.m_entries.ContainsKey(_key) )
				{
					_entry = new Entry(this, Request);
					this.m_entries[_key] = _entry;
				}
				else
				{
					_entry = this.m_entries[_key];
				}

                return new CallerResult(_entry, Sink, state);
            }
		}

		/// <summary>
		/// Recomputes the key from the request held by the entry's result and removes whatever is
		/// stored under that key.
		/// </summary>
		private void remove_entry(Entry o)
		{
			lock ( this )
			{
				this.m_entries.Remove(this.make_key(o.get_result().Request));
			}
		}

		/// <summary>
		/// Results from BeginLoadData are CallerResults and are disposed; any other result is
		/// passed to the shared loader.
		/// </summary>
		public void EndLoadData(IDataLoaderResult Result)
		{
			if ( Result is IDisposable )
			{
				((IDisposable)Result).Dispose();
			}
			else
			{
				this.get_loader().EndLoadData(Result);
			}
		}

		/// <summary>
		/// Only these twelve fields separate cache entries; requests that differ only in another
		/// field, such as RTSymbol, share one load.
		/// </summary>
		private string make_key(InstrumentDataRequest o)
		{
			return string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}", o.Symbol, o.DataFeed, o.Exchange, o.Category, format_resolution(o.Resolution), o.TimeZone, o.QuoteField, o.SessionName, o.FilterOutOfRangeData, o.Subscribe2RT, o.BuildVolumeOn, this.format_range(o.Range));
		}

		private string format_range(DataRequest o)
		{
			// Dates use the round-trip "o" format, so ranges that differ by a fraction of a second
			// get different keys.
			return string.Format("From; T={0}, C={1}, F={2:o}, T={3:o}, tlTM={4}", o.RequestType, o.Count, o.From, o.To, o.ToAlwaysIsNow);
		}

		private static string format_resolution(Resolution o)
		{
			return String.Format("({0}) Type={1}, Size={2}, ChartType={3}", format_attributes((Dictionary<int, object>)o.Attributes), o.Type, o.Size, o.ChartType);
		}

		private static string format_attributes(ICollection<KeyValuePair<int, object>> o)
		{
			if ( o.Count == 0 )
			{
				return string.Empty;
			}
			var _sb = new StringBuilder();
			foreach ( var _kvp in o )
			{
				_sb.AppendFormat(" k:o ={0}:{1}", _kvp.Key, _kvp.Value);
			}
			return _sb.ToString();
		}

		public void Dispose()
		{
		}

        private sealed partial class CallerResult : IDataLoaderResult, IDisposable
        {
            private readonly Entry m_entry;
            private readonly LoadDataCallback m_sink;
            private volatile bool m_disposed;
            private object m_state;
            private DataLoadedEvent m_event;

            /// <summary>
            /// Registers with the entry first. If the shared load has already completed, it then
            /// marks the event Completed and invokes the sink synchronously, before the constructor
            /// returns.
            /// </summary>
            public CallerResult(Entry o, LoadDataCallback sink, object state)
            {
                m_entry = o;
                m_sink = sink;
                this.set_state(state);
                m_entry.add_caller(this);
                if ( this.IsCompleted )
                {
                    this.set_event(DataLoadedEvent.Completed);
                    m_sink(this);
                }
            }

            /// <summary>
            /// A second call returns without touching the entry again.
            /// </summary>
            public void Dispose()
            {
                if ( m_disposed )
                {
                    return;
                }
                m_disposed = true;
                m_entry.remove_caller(this);
            }

            /// <summary>
            /// This and the data members below read through to the shared entry's result on each
            /// access.
            /// </summary>
            public bool IsCompleted
            {
                get
                {
                    return m_entry.get_result().IsCompleted;
                }
            }

            public object State
            {
                get
                {
                    return m_state;
                }
            }

            public Bar[] Data
            {
                get
                {
                    return m_entry.get_result().Data;
                }
            }

            public BarPriceLevels[] Data2
            {
                get
                {
                    return m_entry.get_result().Data2;
                }
            }

            public TPOProfile[] TPOData
            {
                get
                {
                    return m_entry.get_result().TPOData;
                }
            }

            public InstrumentDataRequest Request
            {
                get
                {
                    return m_entry.get_result().Request;
                }
            }

            public Bar? RTData
            {
                get
                {
                    return m_entry.get_result().RTData;
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public BarPriceLevels? RTData2
            {
                get
                {
                    return m_entry.get_result().RTData2;
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public TPOProfile? RTTPOData
            {
                get
                {
                    return m_entry.get_result().RTTPOData;
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public StatusLineData? SLData
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public DataLoadedEvent Event
            {
                get
                {
                    return m_event;
                }
            }
        }

		private sealed partial class Entry : IDisposable
		{

			private volatile bool m_disposed;
			private readonly DataLoaderCache m_cache;
			private readonly CDataLoader m_loader;
			private readonly IDataLoaderResult m_result;
			private readonly InstrumentDataRequest m_request;
			private readonly List<CallerResult> m_callers = new List<CallerResult>();

			/// <summary>
			/// Each entry owns a new CDataLoader and starts its load at once, with on_loaded as the
			/// callback. If BeginLoadData throws, the loader is disposed and the exception is
			/// rethrown, so the cache stores no entry.
			/// </summary>
			public Entry(DataLoaderCache o, InstrumentDataRequest r)
			{
				m_cache = o;
				m_request = r;
				m_loader = new CDataLoader();
				try
				{
					m_result = m_loader.BeginLoadData(m_request, on_loaded, null);
				}
				catch ( Exception )
				{
					m_loader.Dispose();
					m_loader = null;
					m_cache = null;
					throw;
				}
			}

			/// <summary>
			/// Runs once: ends the load before removing the entry from the cache and disposing the
			/// loader the load was started on.
			/// </summary>
			public void Dispose()
			{
				if ( m_disposed )
				{
					return;
				}
				m_disposed = true;
				m_loader.EndLoadData(m_result);
				m_cache.remove_entry(this);
				m_loader.Dispose();
			}
		}
	}
}
