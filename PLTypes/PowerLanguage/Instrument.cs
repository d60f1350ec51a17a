using System;
using System.Collections.Generic;
using ATCenterProxy.interop;

namespace PowerLanguage
{
    /// <summary>One bar of a data stream.</summary>
    public struct Bar
    {
        public DateTime Time;
        public uint TickID;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public double UpVolume;
        public double DownVolume;
        public double TotalVolume;
        public double OpenInterest;
        public bool EndOfSession;
    }

    public enum EBarState { None, Open, Inside, Close }

    /// <summary>Resolution types; each has two spellings, as the functions name them.</summary>
    public enum EResolution
    {
        Tick = 0,
        Minute = 1,
        Hour = 2,
        Day = 3, DAILY = Day,
        Week = 4, WEEKLY = Week,
        Month = 5, MONTHLY = Month,
        Quarter = 6, QUARTERLY = Quarter,
        SemiAnnual = 7, SEMIANNUAL = SemiAnnual,
        Annual = 8, YEARLY = Annual,
        Second = 9,
        Volume = 10, VOLUME = Volume,
        Range = 11,
    }

    /// <summary>Symbol categories, numbered as the data server's MTPA_MCSymbolCategories.</summary>
    public enum ESymbolCategory { Future, FutureOption, Stock, StockOption, Index, CurrencyOption, MutualFund, MoneyMarketFund, IndexOption, Cash, Bond, Spread, Forex, Composite = 14, CustomFutures = 18, Commodity = 19, Crypto = 20 }
    public enum OptionType { None, Put, Call }
    public enum RequestTimeZone { Exchange, Local, GMT }
    public enum RequestQuoteField { Trade, Ask, Bid }
    public enum BuildVolumeOn { TickCount, TradeVolume }
    public enum EDataRequestType { Count, FromTo, BarsBack }

    public sealed class Resolution
    {
        public Resolution() : this(EResolution.Minute, 1) { }

        public Resolution(EResolution type, uint size)
        {
            Type = type;
            Size = size;
            Attributes = new Dictionary<int, object>();
        }

        public EResolution Type { get; set; }
        public uint Size { get; set; }
        public int ChartType { get; set; }
        public object Attributes { get; set; }

        public bool IsDayOrHigher()
        {
            return Type >= EResolution.Day && Type <= EResolution.Annual;
        }

        public bool IsTimeBased()
        {
            return Type >= EResolution.Minute && Type <= EResolution.Second;
        }

        public override bool Equals(object obj)
        {
            Resolution o = obj as Resolution;
            return (object)o != null && o.Type == Type && o.Size == Size && o.ChartType == ChartType;
        }

        public override int GetHashCode()
        {
            return ((int)Type * 397) ^ Size.GetHashCode();
        }

        public static bool operator ==(Resolution a, Resolution b)
        {
            return (object)a == null ? (object)b == null : a.Equals(b);
        }

        public static bool operator !=(Resolution a, Resolution b)
        {
            return !(a == b);
        }
    }

    /// <summary>The range of a data request: a count of bars back from To, or From..To.</summary>
    public struct DataRequest
    {
        public EDataRequestType RequestType;
        public int Count;
        public DateTime From;
        public DateTime To;
        public bool ToAlwaysIsNow;

        public static DataRequest CreateFromTo(DateTime from, DateTime to)
        {
            return new DataRequest { RequestType = EDataRequestType.FromTo, From = from, To = to };
        }
    }

    /// <summary>What a data stream asks the data server for.</summary>
    public struct InstrumentDataRequest
    {
        public InstrumentDataRequest(IInstrumentSettings settings, Resolution resolution, DataRequest range) : this()
        {
            Symbol = RTSymbol = settings.Name;
            DataFeed = settings.DataFeed;
            RTDataFeed = settings.RTDataFeed;
            Exchange = settings.Exchange;
            RTExchange = settings.RTExchange;
            Category = settings.Category;
            Resolution = resolution;
            Range = range;
            TimeZone = settings.TimeZone;
            QuoteField = settings.QuoteField;
            SessionName = settings.SessionName;
            BuildVolumeOn = settings.BVO;
        }

        public string Symbol;
        public string RTSymbol;
        public string DataFeed;
        public string RTDataFeed;
        public string Exchange;
        public string RTExchange;
        public ESymbolCategory Category;
        public Resolution Resolution;
        public DataRequest Range;
        public RequestTimeZone TimeZone;
        public RequestQuoteField QuoteField;
        public string SessionName;
        public bool FilterOutOfRangeData;
        public bool Subscribe2RT;
        public BuildVolumeOn BuildVolumeOn;
        public bool RequestStatusDetails;
    }

    public interface IInstrumentSettings
    {
        string Name { get; }
        string RTSymbolName { get; }
        string DataFeed { get; }
        string RTDataFeed { get; }
        string Description { get; }
        ESymbolCategory Category { get; }
        string Exchange { get; }
        string RTExchange { get; }
        double PriceScale { get; }
        double PointValue { get; }
        double BigPointValue { get; }
        double MinMove { get; }
        Resolution Resolution { get; }
        double DailyLimit { get; }
        MTPA_MCSymbolInfo2 ASymbolInfo2 { get; }
        DateTime Expiration { get; }
        DateTime ExpirationFromVendor { get; }
        RequestTimeZone TimeZone { get; }
        RequestQuoteField QuoteField { get; }
        string SessionName { get; }
        double StrikePrice { get; }
        OptionType OptionType { get; }
        DataRequest Request { get; }
        BuildVolumeOn BVO { get; }
        double Margin { get; }
        MTPA_MCSymbolCurrency CurrencyCode { get; }
    }

    /// <summary>A read-only list.</summary>
    public interface IROList<T> : IEnumerable<T>
    {
        int Count { get; }
        T this[int index] { get; }
    }

    /// <summary>One trading session of the week.</summary>
    public struct SessionObject
    {
        public DayOfWeek StartDay;
        public TimeSpan StartTime;
        public DayOfWeek EndDay;
        public TimeSpan EndTime;
    }

    /// <summary>Price formatting of an instrument: the tick and its scale.</summary>
    public sealed class PriceCtx
    {
        private readonly IInstrumentSettings m_settings;

        public PriceCtx(IInstrumentSettings settings)
        {
            m_settings = settings;
        }
    }

    public interface IStatusLine
    {
    }

    public struct DOMPrice
    {
        public double Price;
        public double Size;
    }

    public interface IDOMData
    {
    }

    /// <summary>The bars of a data stream, read by barsAgo from the current bar.</summary>
    public interface ISeriesSymbolDataRand
    {
        int Current { get; }
        int Count { get; }
        ISeries<DateTime> Time { get; }
        ISeries<double> High { get; }
        ISeries<double> Low { get; }
        ISeries<double> Open { get; }
        ISeries<double> Close { get; }
        ISeries<double> Volume { get; }
        ISeries<double> Ticks { get; }
        ISeries<double> UpTicks { get; }
        ISeries<double> DownTicks { get; }
        ISeries<double> OpenInt { get; }
    }

    /// <summary>A data stream of a study: its bars, its symbol settings and its request.</summary>
    public interface IInstrument : ISeriesSymbolDataRand, IDisposable
    {
        /// <summary>Counts the bars the study has calculated: 1 on the first.</summary>
        int CurrentBar { get; }
        IInstrumentSettings Info { get; }
        IStatusLine StatusLine { get; }
        double HighValue { get; }
        double LowValue { get; }
        double OpenValue { get; }
        double CloseValue { get; }
        double VolumeValue { get; }
        double TicksValue { get; }
        double UpTicksValue { get; }
        double DownTicksValue { get; }
        double OpenIntValue { get; }
        DateTime TimeValue { get; }
        DateTime LastBarTime { get; }
        bool LastBarOnChart { get; }
        bool LastBarInSession { get; }
        double Point { get; }
        EBarState Status { get; }
        IROList<SessionObject> Sessions { get; }
        ISeriesSymbolDataRand FullSymbolData { get; }
        IDOMData DOM { get; }
        InstrumentDataRequest Request { get; }
        DateTime BarUpdateTime { get; }
        uint TickIDValue { get; }
    }

    /// <summary>Thrown when a study reads further back than the bars it has.</summary>
    public class BarsBackException : Exception
    {
        public BarsBackException(int bar) : base("Tried to reference back more bars than allowed, on bar " + bar)
        {
            Bar = bar;
        }

        public int Bar { get; private set; }
    }
}
