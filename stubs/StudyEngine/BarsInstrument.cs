// Stand-in for the data stream that the native study engine hands a study: the bars its caller
// gave, read from the bar the engine is on.
using System;
using System.Collections;
using System.Collections.Generic;
using ATCenterProxy.interop;
using PowerLanguage;

namespace StudyEngine
{
    internal sealed class BarsInstrument : IInstrument, IInstrumentSettings, IROList<SessionObject>
    {
        private readonly StudyRunner m_runner;
        private readonly int m_ds;
        private readonly Resolution m_resolution;

        public BarsInstrument(StudyRunner runner, int ds, Bar[] bars, Resolution resolution)
        {
            m_runner = runner;
            m_ds = ds;
            All = new List<Bar>(bars);
            m_resolution = resolution;
            Time = field(b => b.Time);
            High = field(b => b.High);
            Low = field(b => b.Low);
            Open = field(b => b.Open);
            Close = field(b => b.Close);
            Volume = field(b => m_resolution.IsDayOrHigher() ? b.TotalVolume : b.UpVolume);
            Ticks = field(b => b.TotalVolume);
            UpTicks = field(b => b.UpVolume);
            DownTicks = field(b => b.DownVolume);
            OpenInt = field(b => m_resolution.IsDayOrHigher() ? b.OpenInterest : b.DownVolume);
        }

        public List<Bar> All { get; private set; }

        private ISeries<T> field<T>(Func<Bar, T> get)
        {
            return new Lambda<T>(barsAgo => get(bar(barsAgo)));
        }

        private Bar bar(int barsAgo)
        {
            int i = Current - barsAgo;
            if (i < 0 || barsAgo < 0)
                throw new BarsBackException(CurrentBar);
            return All[Math.Min(i, All.Count - 1)];
        }

        public int Current { get { return m_runner.BarIndex(m_ds); } }
        public int Count { get { return All.Count; } }
        public int CurrentBar { get { return Current - m_runner.MaxBarsBack + 1; } }

        public ISeries<DateTime> Time { get; private set; }
        public ISeries<double> High { get; private set; }
        public ISeries<double> Low { get; private set; }
        public ISeries<double> Open { get; private set; }
        public ISeries<double> Close { get; private set; }
        public ISeries<double> Volume { get; private set; }
        public ISeries<double> Ticks { get; private set; }
        public ISeries<double> UpTicks { get; private set; }
        public ISeries<double> DownTicks { get; private set; }
        public ISeries<double> OpenInt { get; private set; }

        public double HighValue { get { return High[0]; } }
        public double LowValue { get { return Low[0]; } }
        public double OpenValue { get { return Open[0]; } }
        public double CloseValue { get { return Close[0]; } }
        public double VolumeValue { get { return Volume[0]; } }
        public double TicksValue { get { return Ticks[0]; } }
        public double UpTicksValue { get { return UpTicks[0]; } }
        public double DownTicksValue { get { return DownTicks[0]; } }
        public double OpenIntValue { get { return OpenInt[0]; } }
        public DateTime TimeValue { get { return Time[0]; } }
        public uint TickIDValue { get { return bar(0).TickID; } }
        public DateTime LastBarTime { get { return All[All.Count - 1].Time; } }
        public bool LastBarOnChart { get { return Current == All.Count - 1; } }
        public bool LastBarInSession { get { return bar(0).EndOfSession; } }
        public double Point { get { return MinMove / PriceScale; } }
        /// <summary>
        /// Fixed at Close on every bar in this stub; in MultiCharts, a study that calculates on
        /// each tick of a real-time bar sees Open or Inside until that bar closes.
        /// </summary>
        public EBarState Status { get { return EBarState.Close; } }
        public ISeriesSymbolDataRand FullSymbolData { get { return this; } }
        public IInstrumentSettings Info { get { return this; } }
        /// <summary>
        /// Null in this stub, so any read of the status line throws NullReferenceException;
        /// MultiCharts gives an object that carries the symbol's current quote values.
        /// </summary>
        public IStatusLine StatusLine { get { return null; } }
        /// <summary>
        /// Null in this stub too, so even a check of whether depth data is connected throws;
        /// MultiCharts gives a DOM object here.
        /// </summary>
        public IDOMData DOM { get { return null; } }
        public DateTime BarUpdateTime { get { return TimeValue; } }
        public IROList<SessionObject> Sessions { get { return this; } }
        public InstrumentDataRequest Request { get { return new InstrumentDataRequest(this, m_resolution, Info.Request); } }

        public void Dispose() { }

        // The symbol: only what the caller set, a stock of tick 0.01.
        public string Name { get { return "DATA" + (m_ds + 1); } }
        public string RTSymbolName { get { return Name; } }
        public string DataFeed { get { return string.Empty; } }
        public string RTDataFeed { get { return string.Empty; } }
        public string Description { get { return Name; } }
        public ESymbolCategory Category { get { return ESymbolCategory.Stock; } }
        public string Exchange { get { return string.Empty; } }
        public string RTExchange { get { return string.Empty; } }
        public double PriceScale { get { return 100; } }
        public double PointValue { get { return 0.01; } }
        public double BigPointValue { get { return 1; } }
        public double MinMove { get { return 1; } }
        public Resolution Resolution { get { return m_resolution; } }
        public double DailyLimit { get { return 0; } }
        public MTPA_MCSymbolInfo2 ASymbolInfo2 { get { return new MTPA_MCSymbolInfo2 { SymbolName = Name, SymbolCategory = MTPA_MCSymbolCategories.eMTPA_MCSC_STOCK, PriceScale = PriceScale, MinMove = 1, BigPointValue = 1 }; } }
        public DateTime Expiration { get { return DateTime.MaxValue; } }
        public DateTime ExpirationFromVendor { get { return DateTime.MaxValue; } }
        public RequestTimeZone TimeZone { get { return RequestTimeZone.Exchange; } }
        public RequestQuoteField QuoteField { get { return RequestQuoteField.Trade; } }
        public string SessionName { get { return string.Empty; } }
        public double StrikePrice { get { return 0; } }
        public OptionType OptionType { get { return OptionType.None; } }
        DataRequest IInstrumentSettings.Request { get { return new DataRequest { RequestType = EDataRequestType.Count, Count = All.Count, To = LastBarTime }; } }
        public BuildVolumeOn BVO { get { return BuildVolumeOn.TradeVolume; } }
        public double Margin { get { return 0; } }
        public MTPA_MCSymbolCurrency CurrencyCode { get { return MTPA_MCSymbolCurrency.eMTPA_MCSC_USD; } }

        // No sessions were given.
        SessionObject IROList<SessionObject>.this[int index] { get { throw new ArgumentOutOfRangeException("index"); } }
        int IROList<SessionObject>.Count { get { return 0; } }
        IEnumerator<SessionObject> IEnumerable<SessionObject>.GetEnumerator() { yield break; }
        IEnumerator IEnumerable.GetEnumerator() { yield break; }
    }
}
