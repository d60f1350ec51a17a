/*
 * Presents a bar list held in m_data as an IInstrument whose current position follows another
 * instrument, the index driver. Every bar lookup maps the driver's current Time and TickID onto
 * m_data, and the price, volume and tick series read fields of the bar found. The constructor
 * fills settings, symbol info and all series before any lookup can run. Sessions, DOM, point,
 * status line and most settings are forwarded to the driver, while name, exchange, feed,
 * resolution and quote field belong to this instrument. make_request lets subclasses turn the
 * driver's request into one for this instrument's symbol, feed and resolution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ATCenterProxy.interop;
using PowerLanguage;

namespace PowerLanguage
{
	public class CustomInstrumentBase : IInstrument
	{
		/// <summary>
		/// Bars must stay ordered by Time then TickID, because find_current_bar's binary search
		/// depends on that order; every read or count of the list takes lock(this).
		/// </summary>
		protected readonly List<Bar> m_data = new List<Bar>();

		/// <summary>
		/// Instrument whose current bar decides which bar of m_data is current; it also supplies
		/// the fallback feed, symbol name and exchange.
		/// </summary>
		protected IInstrument m_cur_index_driver;
		private readonly InstrumentSettingsImpl m_info;
		protected volatile bool disposed;
		private readonly Resolution m_resolution;
		private readonly MTPA_MCSymbolInfo2 m_symbol_info;
		private readonly string m_datafeed;
		private readonly RequestQuoteField m_field;
		private InstrumentDataRequest m_request;

		/// <summary>
		/// Assignment order matters: the driver must be set before the datafeed fallback and m_info
		/// use it, and m_info must exist before prepare_symbol_info reads its vendor expiration. A
		/// null or empty datafeed falls back to the driver's feed.
		/// </summary>
		protected CustomInstrumentBase(IInstrument _cur_index_driver, Resolution resolution, MTPA_MCSymbolInfo2 instrument, string datafeed, RequestQuoteField _field)
		{
			m_cur_index_driver = _cur_index_driver;
			m_resolution = resolution;
			m_datafeed = datafeed;
			if ( string.IsNullOrEmpty(m_datafeed) )
			{
				m_datafeed = m_cur_index_driver.Info.DataFeed;
			}
			m_field = _field;
			m_info = new InstrumentSettingsImpl(m_cur_index_driver.Info, this);
			m_symbol_info = prepare_symbol_info(instrument);
			#region Initialize ISeries
			// Time
			if ( s_time_getter == null )
			{
				s_time_getter = get_time;
			}
			set_time(new SeriesImpl<DateTime>(this, s_time_getter));

			// High
			if ( s_high_getter == null )
			{
				s_high_getter = get_high;
			}
			set_high(new SeriesImpl<double>(this, s_high_getter));

			// Low
			if ( s_low_getter == null )
			{
				s_low_getter = get_low;
			}
			set_low(new SeriesImpl<double>(this, s_low_getter));

			// Open
			if ( s_open_getter == null )
			{
				s_open_getter = get_open;
			}
			set_open(new SeriesImpl<double>(this, s_open_getter));

			// Close
			if ( s_close_getter == null )
			{
				s_close_getter = get_close;
			}
			set_close(new SeriesImpl<double>(this, s_close_getter));

			// Volume
			if ( s_volume_getter == null )
			{
				s_volume_getter = get_volume;
			}
			// Below daily resolution Volume reads the bar's UpVolume field; at daily or higher it
			// reads TotalVolume instead.
			TBarFldGetter<double> volumeGetter = s_volume_getter;
			if ( m_resolution.IsDayOrHigher() )
			{
				if ( s_day_volume_getter == null )
				{
					s_day_volume_getter = get_day_volume;
				}
				volumeGetter = s_day_volume_getter;
			}
			set_volume(new SeriesImpl<double>(this, volumeGetter));

			// Ticks
			if ( s_ticks_getter == null )
			{
				s_ticks_getter = get_ticks;
			}
			set_ticks(new SeriesImpl<double>(this, s_ticks_getter));

			// UpTicks
			if ( s_upticks_getter == null )
			{
				s_upticks_getter = get_upticks;
			}
			set_upticks(new SeriesImpl<double>(this, s_upticks_getter));

			// DownTicks
			if ( s_downticks_getter == null )
			{
				s_downticks_getter = get_downticks;
			}
			set_downticks(new SeriesImpl<double>(this, s_downticks_getter));

			// OpenInt
			if ( s_openint_getter == null )
			{
				s_openint_getter = get_openint;
			}
			// Likewise OpenInt reads DownVolume below daily resolution and OpenInterest at daily
			// or higher.
			TBarFldGetter<double> openIntGetter = s_openint_getter;
			if ( m_resolution.IsDayOrHigher() )
			{
				if ( s_day_openint_getter == null )
				{
					s_day_openint_getter = get_day_openint;
				}
				openIntGetter = s_day_openint_getter;
			}
			set_openint(new SeriesImpl<double>(this, openIntGetter));
			#endregion
		}

		/// <summary>
		/// Fills an empty symbol name or exchange from the driver and always takes the expiry from
		/// m_info's vendor expiration. A nonzero PriceScale is replaced by its reciprocal, while
		/// zero stays zero so no division by zero happens.
		/// </summary>
		private MTPA_MCSymbolInfo2 prepare_symbol_info(MTPA_MCSymbolInfo2 _symbol_info)
		{
			if ( string.IsNullOrEmpty(_symbol_info.SymbolName) )
			{
				_symbol_info.SymbolName = m_cur_index_driver.Info.Name;
			}
			if ( string.IsNullOrEmpty(_symbol_info.SymbolExchange) )
			{
				_symbol_info.SymbolExchange = m_cur_index_driver.Info.Exchange;
			}
			_symbol_info.SymbolExpiry = m_info.ExpirationFromVendor;
			_symbol_info.PriceScale = _symbol_info.PriceScale != 0 ? 1 / _symbol_info.PriceScale : 0;
			return _symbol_info;
		}

		/// <summary>
		/// Maps the driver's current bar onto an index in m_data. An exact Time and TickID match is
		/// tried first by linear scan. Otherwise BinarySearch returns the complement of the
		/// insertion point, which becomes the last bar before the driver's position. Example: with
		/// bars at 10:00, 10:05 and 10:10 and the driver at 10:07, the search gives ~2 = -3, which
		/// becomes 2 and then 1, the 10:05 bar. A driver before the first bar, or an empty list,
		/// yields 0.
		/// </summary>
		private int find_current_bar()
		{
			// Empty in this class; subclasses can override it to load bars before the lookup.
			check_for_data_loaded();
			int mBar;
			lock ( this )
			{
				Bar _curr_bar = new Bar {Time = m_cur_index_driver.TimeValue, TickID = m_cur_index_driver.TickIDValue};
				TComparer _comparer = new TComparer();
				mBar = m_data.FindIndex(o => o.Time == _curr_bar.Time && o.TickID == _curr_bar.TickID);

				if ( -1 == mBar )
				{
					mBar = m_data.BinarySearch(_curr_bar, _comparer);
				}
			}
			if ( 0 > mBar )
			{
				mBar = ~mBar;
				if ( mBar != 0 )
					mBar--;
			}
			return mBar;
		}

		protected virtual void check_for_data_loaded()
		{
		}

		/// <summary>
		/// Recomputed by a search on every read, as is Current, so each access costs a scan or
		/// binary search.
		/// </summary>
		public int CurrentBar
		{
			get
			{
				return find_current_bar();
			}
		}

		public IInstrumentSettings Info
		{
			get
			{
				return m_info;
			}
		}

		public IStatusLine StatusLine
		{
			get
			{
				return m_cur_index_driver.StatusLine;
			}
		}

		/// <summary>
		/// Each of these *Value properties reads barsAgo 0 of its series, so it goes through the
		/// indexer and find_current_bar.
		/// </summary>
		public double HighValue
		{
			get
			{
				return High[0];
			}
		}

		public double LowValue
		{
			get
			{
				return Low[0];
			}
		}

		public double OpenValue
		{
			get
			{
				return Open[0];
			}
		}

		public double CloseValue
		{
			get
			{
				return Close[0];
			}
		}

		public double VolumeValue
		{
			get
			{
				return Volume[0];
			}
		}

		public double TicksValue
		{
			get
			{
				return Ticks[0];
			}
		}

		public double UpTicksValue
		{
			get
			{
				return UpTicks[0];
			}
		}

		public double DownTicksValue
		{
			get
			{
				return DownTicks[0];
			}
		}

		public double OpenIntValue
		{
			get
			{
				return OpenInt[0];
			}
		}

		public DateTime TimeValue
		{
			get
			{
				return Time[0];
			}
		}

		/// <summary>
		/// Time of the last stored bar, not of the current one; Enumerable.Last throws
		/// InvalidOperationException when m_data is empty.
		/// </summary>
		public DateTime LastBarTime
		{
			get
			{
				lock ( this )
				{
					return m_data.Last().Time;
				}
			}
		}

		/// <summary>
		/// True when the driver's position maps to the final stored bar, which includes a driver
		/// position past the last bar's time.
		/// </summary>
		public bool LastBarOnChart
		{
			get
			{
				return ( find_current_bar() == Count - 1 );
			}
		}

		public bool LastBarInSession
		{
			get
			{
				return this[0].EndOfSession;
			}
		}

		public double Point
		{
			get
			{
				return m_cur_index_driver.Point;
			}
		}

		/// <summary>
		/// Status is always Inside, and BarUpdateTime is always DateTime.MinValue.
		/// </summary>
		public EBarState Status
		{
			get
			{
				return EBarState.Inside;
			}
		}

		public IROList<SessionObject> Sessions
		{
			get
			{
				return m_cur_index_driver.Sessions;
			}
		}

		/// <summary>
		/// Returns this instance, so the random-access symbol data shares the same driver-following
		/// position.
		/// </summary>
		public ISeriesSymbolDataRand FullSymbolData
		{
			get
			{
				return this;
			}
		}

		public IDOMData DOM
		{
			get
			{
				return m_cur_index_driver.DOM;
			}
		}

		/// <summary>
		/// Stays null unless a subclass assigns it.
		/// </summary>
		public virtual InstrumentDataRequest Request
		{
			get
			{
				return m_request;
			}
			protected set
			{
				m_request = value;
			}
		}

		public DateTime BarUpdateTime
		{
			get
			{
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// TickID comes from the driver, not from the bar found in m_data.
		/// </summary>
		public uint TickIDValue
		{
			get
			{
				return m_cur_index_driver.TickIDValue;
			}
		}

		public int Current
		{
			get
			{
				return find_current_bar();
			}
		}

		public int Count
		{
			get
			{
				lock ( this )
				{
					return m_data.Count;
				}
			}
		}

		private ISeries<DateTime> m_time;
		public ISeries<DateTime> Time
		{
			get
			{
				return m_time;
			}
		}

		private void set_time(ISeries<DateTime> o)
		{
			m_time = o;
		}

		private ISeries<double> m_high;
		public ISeries<double> High
		{
			get
			{
				return m_high;
			}
		}
		private void set_high(ISeries<double> o)
		{
			m_high = o;
		}

		private ISeries<double> m_low;
		public ISeries<double> Low
		{
			get
			{
				return m_low;
			}
		}
		private void set_low(ISeries<double> o)
		{
			m_low = o;
		}

		private ISeries<double> m_open;
		public ISeries<double> Open
		{
			get
			{
				return m_open;
			}
		}
		private void set_open(ISeries<double> o)
		{
			m_open = o;
		}

		private ISeries<double> m_close;
		public ISeries<double> Close
		{
			get
			{
				return m_close;
			}
		}
		private void set_close(ISeries<double> o)
		{
			m_close = o;
		}

		private ISeries<double> m_volume;
		public ISeries<double> Volume
		{
			get
			{
				return m_volume;
			}
		}
		private void set_volume(ISeries<double> o)
		{
			m_volume = o;
		}

		private ISeries<double> m_ticks;
		public ISeries<double> Ticks
		{
			get
			{
				return m_ticks;
			}
		}
		private void set_ticks(ISeries<double> o)
		{
			m_ticks = o;
		}

		private ISeries<double> m_upticks;
		public ISeries<double> UpTicks
		{
			get
			{
				return m_upticks;
			}
		}
		private void set_upticks(ISeries<double> o)
		{
			m_upticks = o;
		}

		private ISeries<double> m_downticks;
		public ISeries<double> DownTicks
		{
			get
			{
				return m_downticks;
			}
		}
		private void set_downticks(ISeries<double> o)
		{
			m_downticks = o;
		}

		private ISeries<double> m_openint;
		public ISeries<double> OpenInt
		{
			get
			{
				return m_openint;
			}
		}
		private void set_openint(ISeries<double> o)
		{
			m_openint = o;
		}

		/// <summary>
		/// Reads one field from a bar; SeriesImpl pairs one of these with the owner's indexer.
		/// </summary>
		protected delegate T TBarFldGetter<out T>(Bar _bar);

		/// <summary>
		/// Each getter is created by the first constructor that finds it null and is then reused by
		/// all later instances.
		/// </summary>
		private static TBarFldGetter<DateTime> s_time_getter;
		private static TBarFldGetter<double> s_high_getter;
		private static TBarFldGetter<double> s_low_getter;
		private static TBarFldGetter<double> s_open_getter;
		private static TBarFldGetter<double> s_close_getter;
		private static TBarFldGetter<double> s_volume_getter;
		private static TBarFldGetter<double> s_day_volume_getter;
		private static TBarFldGetter<double> s_ticks_getter;
		private static TBarFldGetter<double> s_upticks_getter;
		private static TBarFldGetter<double> s_downticks_getter;
		private static TBarFldGetter<double> s_openint_getter;
		private static TBarFldGetter<double> s_day_openint_getter;

		private static DateTime get_time(Bar _bar)
		{
			return _bar.Time;
		}

		private static double get_high(Bar _bar)
		{
			return _bar.High;
		}

		private static double get_low(Bar _bar)
		{
			return _bar.Low;
		}

		private static double get_open(Bar _bar)
		{
			return _bar.Open;
		}

		private static double get_close(Bar _bar)
		{
			return _bar.Close;
		}

		private static double get_volume(Bar _bar)
		{
			return _bar.UpVolume;
		}

		private static double get_day_volume(Bar _bar)
		{
			return _bar.TotalVolume;
		}

		private static double get_ticks(Bar _bar)
		{
			return _bar.TotalVolume;
		}

		private static double get_upticks(Bar _bar)
		{
			return _bar.UpVolume;
		}

		private static double get_downticks(Bar _bar)
		{
			return _bar.DownVolume;
		}

		private static double get_openint(Bar _bar)
		{
			return _bar.DownVolume;
		}

		private static double get_day_openint(Bar _bar)
		{
			return _bar.OpenInterest;
		}

		/// <summary>
		/// Series view that holds no data: each index asks the owner's indexer for the bar and
		/// applies the field getter to it.
		/// </summary>
		protected sealed class SeriesImpl<T> : ISeries<T>
		{
			private readonly CustomInstrumentBase m_owner;
			private readonly TBarFldGetter<T> m_getter;

			public SeriesImpl(CustomInstrumentBase mOwner, TBarFldGetter<T> mGetter)
			{
				m_owner = mOwner;
				m_getter = mGetter;
			}

			public T this[int barsAgo]
			{
				get
				{
					// The list raises ArgumentOutOfRangeException only when m_data is empty, and
					// it is rethrown as a PowerLanguageException; BarsBackException passes through
					// unchanged.
					try
					{
						return m_getter(m_owner[barsAgo]);
					}
					catch ( ArgumentOutOfRangeException )
					{
						throw new global::PowerLanguage.Common.PowerLanguageException("Invalid trade direction specified for current script's execution");
					}
				}
			}

			public T Value
			{
				get
				{
					return this[0];
				}
			}
		}

		/// <summary>
		/// Converts barsAgo into a list index by subtracting it from the current index. Example:
		/// current index 5 with barsAgo 2 reads m_data[3], while barsAgo 6 gives -1 and throws
		/// BarsBackException with the driver's Current. A negative barsAgo that points past the end
		/// is clamped to the last bar.
		/// </summary>
		public Bar this[int _barsAgo]
		{
			get
			{
				if ( disposed )
				{
					throw new ObjectDisposedException(GetType().Name);
				}

				int bar = find_current_bar() - _barsAgo;
				if ( 0 > bar )
				{
					throw new BarsBackException(m_cur_index_driver.FullSymbolData.Current);
				}
				int _count;

				Bar _bar;
				lock ( this )
				{
					_count = m_data.Count;
					if ( _count > 0 && bar >= _count )
						bar = _count - 1;

					_bar = m_data[bar];
				}
				return _bar;
			}
		}

		public virtual void Dispose()
		{
		}

		/// <summary>
		/// Approximate length of one bar, computed as the unit's ticks times Size: a month counts
		/// as 31 days, a quarter as 91 and a year as 365. Types not listed give a zero span.
		/// Example: a 5-minute resolution gives 5 minutes.
		/// </summary>
		private TimeSpan resolution_span(Resolution _res)
		{
			long _span = 0;
			switch ( _res.Type )
			{
				case EResolution.Minute:
					_span = TimeSpan.FromMinutes(1).Ticks;
					break;

				case EResolution.Hour:
					_span = TimeSpan.FromHours(1).Ticks;
					break;

				case EResolution.Day:
					_span = TimeSpan.FromDays(1).Ticks;
					break;

				case EResolution.Week:
					_span = TimeSpan.FromDays(7).Ticks;
					break;

				case EResolution.Month:
					_span = TimeSpan.FromDays(31).Ticks;
					break;

				case EResolution.Annual:
					_span = TimeSpan.FromDays(365).Ticks;
					break;

				case EResolution.Second:
					_span = TimeSpan.FromSeconds(1).Ticks;
					break;

				case EResolution.Quarter:
					_span = TimeSpan.FromDays(91).Ticks;
					break;

			}
			return new TimeSpan(_span * _res.Size);
		}

		/// <summary>
		/// Rewrites the driver's request for this instrument. For a FromTo range at a different
		/// resolution, the range is rebuilt from the driver's own bar times at bars-ago offsets
		/// Current - 1 (start) and Current - Count (end). The symbol, feed, exchange, category and
		/// quote fields are then overwritten from this instrument in every case.
		/// </summary>
		protected InstrumentDataRequest make_request()
		{
			InstrumentDataRequest tdr = m_cur_index_driver.Request;
			DataRequest rng = tdr.Range;
			if ( EDataRequestType.FromTo == rng.RequestType &&
				 tdr.Resolution != m_resolution )
			{
				ISeriesSymbolDataRand _index_data = m_cur_index_driver.FullSymbolData;

				DateTime fromDate = _index_data.Time[_index_data.Current - 1];
				Resolution _src_resolution = m_cur_index_driver.Request.Resolution;
				// When the driver's resolution is time-based and this one is not, the start moves
				// back by one driver bar span, e.g. 5 minutes for a 5-minute driver.
				if ( _src_resolution.IsTimeBased() && !m_resolution.IsTimeBased() )
				{
					fromDate = fromDate.Subtract(resolution_span(_src_resolution));
				}

				DateTime toDate = _index_data.Time[_index_data.Current - _index_data.Count];
				tdr.Range = DataRequest.CreateFromTo(fromDate, toDate);
			}
			tdr.Resolution = m_resolution;
			tdr.Symbol = m_symbol_info.SymbolName;
			tdr.RTSymbol = m_symbol_info.SymbolName;
			tdr.Category = (ESymbolCategory)m_symbol_info.SymbolCategory;
			tdr.DataFeed = m_datafeed;
			tdr.RTDataFeed = m_datafeed;
			tdr.Exchange = m_symbol_info.SymbolExchange;
			tdr.RTExchange = m_symbol_info.SymbolExchange;
			tdr.QuoteField = m_field;
			tdr.RequestStatusDetails = false;
			return tdr;
		}

		/// <summary>
		/// Orders bars by Time then TickID, the same order m_data must keep for BinarySearch.
		/// </summary>
		private sealed class TComparer : IComparer<Bar>
		{
			public int Compare(Bar o1, Bar o2)
			{
				int _res = o1.Time.CompareTo(o2.Time);
				if ( _res != 0 )
					return _res;
				return o1.TickID.CompareTo(o2.TickID);
			}
		}

		/// <summary>
		/// Settings view: Name, Category and Exchange come from the prepared symbol info, and
		/// DataFeed, Resolution and QuoteField from the owner. Every other member is forwarded to
		/// the driver's settings.
		/// </summary>
		protected sealed class InstrumentSettingsImpl : IInstrumentSettings
		{

			private readonly IInstrumentSettings m_impl;
			private readonly CustomInstrumentBase m_owner;

			public InstrumentSettingsImpl(IInstrumentSettings mImpl, CustomInstrumentBase mOwner)
			{
				m_impl = mImpl;
				m_owner = mOwner;
			}

			public string Name
			{
				get
				{
					return ASymbolInfo2.SymbolName;
				}
			}

			public string RTSymbolName
			{
				get
				{
					return m_impl.RTSymbolName;
				}
			}

			public string DataFeed
			{
				get
				{
					return m_owner.m_datafeed;
				}
			}

			public string RTDataFeed
			{
				get
				{
					return m_impl.RTDataFeed;
				}
			}

			public string Description
			{
				get
				{
					return m_impl.Description;
				}
			}

			public ESymbolCategory Category
			{
				get
				{
					return (ESymbolCategory)ASymbolInfo2.SymbolCategory;
				}
			}

			public string Exchange
			{
				get
				{
					return ASymbolInfo2.SymbolExchange;
				}
			}

			public string RTExchange
			{
				get
				{
					return m_impl.RTExchange;
				}
			}

			public double PriceScale
			{
				get
				{
					return m_impl.PriceScale;
				}
			}

			public double PointValue
			{
				get
				{
					return m_impl.PointValue;
				}
			}

			public double BigPointValue
			{
				get
				{
					return m_impl.BigPointValue;
				}
			}

			public double MinMove
			{
				get
				{
					return m_impl.MinMove;
				}
			}

			public Resolution Resolution
			{
				get
				{
					return m_owner.m_resolution;
				}
			}

			public double DailyLimit
			{
				get
				{
					return m_impl.DailyLimit;
				}
			}

			/// <summary>
			/// Reads the owner's m_symbol_info, which is assigned only after prepare_symbol_info
			/// returns in the constructor, so Name, Category and Exchange reflect the prepared
			/// values only from then on.
			/// </summary>
			public MTPA_MCSymbolInfo2 ASymbolInfo2
			{
				get
				{
					return m_owner.m_symbol_info;
				}
			}

			public DateTime Expiration
			{
				get
				{
					return m_impl.Expiration;
				}
			}

			public DateTime ExpirationFromVendor
			{
				get
				{
					return m_impl.ExpirationFromVendor;
				}
			}

			public RequestTimeZone TimeZone
			{
				get
				{
					return m_impl.TimeZone;
				}
			}

			public RequestQuoteField QuoteField
			{
				get
				{
					return m_owner.m_field;
				}
			}

			public string SessionName
			{
				get
				{
					return m_impl.SessionName;
				}
			}

			public double StrikePrice
			{
				get
				{
					return m_impl.StrikePrice;
				}
			}

			public OptionType OptionType
			{
				get
				{
					return m_impl.OptionType;
				}
			}

			public DataRequest Request
			{
				get
				{
					return m_impl.Request;
				}
			}

			public BuildVolumeOn BVO
			{
				get
				{
					return m_impl.BVO;
				}
			}

			public double Margin
			{
				get
				{
					return m_impl.Margin;
				}
			}

			public MTPA_MCSymbolCurrency CurrencyCode
			{
				get
				{
					return m_impl.CurrencyCode;
				}
			}
		}
	}
}
