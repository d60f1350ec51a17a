/*
 * Carries one symbol's request settings as a serializable set of properties, created either empty,
 * with blank name, data feed and exchange, or from a full list of values. The resolution is held
 * as a type and size pair, and the Resolution property builds a new object from them on each read,
 * so changing a returned object leaves the instrument as it was.
 */
using System;
using PowerLanguage;

namespace PMAdapterInterface
{
    /// <summary>
    /// A symbol in a strategy's grid, or the default symbol settings: what its data request needs.
    /// An instrument without a name is an empty cell.
    /// </summary>
    [Serializable]
    public class Instrument
    {
        public Instrument() { Name = ""; DataFeed = ""; Exchange = ""; }

        public Instrument(string _name, string _dataFeed, string _exchange, ESymbolCategory _category, Resolution _resolution,
            string _description, string _sessionName, DateTime _expiration, RequestTimeZone _timeZone, RequestQuoteField _quoteField,
            string _rtSymbol, double _strikePrice, OptionType _optionType, BuildVolumeOn _bvo,
            double _priceScale, double _minMove, double _bigPointValue, double _margin,
            bool _filterOutOfRange, bool _subscribe2RT, int _chartType, string _rtDataFeed, string _rtExchange)
        {
            // Null name, data feed and exchange become empty strings, so Empty and comparisons
            // never meet null there; the other strings are kept as given, null included.
            Name = _name ?? "";
            DataFeed = _dataFeed ?? "";
            Exchange = _exchange ?? "";
            Category = _category;
            // A null resolution falls back to one minute, the same value the backing fields start
            // with.
            m_resType = _resolution == null ? EResolution.Minute : _resolution.Type;
            m_resSize = _resolution == null ? 1 : _resolution.Size;
            Description = _description;
            SessionName = _sessionName;
            Expiration = _expiration;
            TimeZone = _timeZone;
            QuoteField = _quoteField;
            RTSymbol = _rtSymbol;
            StrikePrice = _strikePrice;
            OptionType = _optionType;
            BVO = _bvo;
            PriceScale = _priceScale;
            MinMove = _minMove;
            BigPointValue = _bigPointValue;
            Margin = _margin;
            FilterOutOfRange = _filterOutOfRange;
            Subscribe2RT = _subscribe2RT;
            ChartType = _chartType;
            RTDataFeed = _rtDataFeed;
            RTExchange = _rtExchange;
        }

        public string Name { get; set; }
        public string DataFeed { get; set; }
        public string Exchange { get; set; }
        public ESymbolCategory Category { get; set; }
        /// <summary>
        /// These initializers give one minute to instruments made by the parameterless constructor,
        /// which sets no resolution itself.
        /// </summary>
        private EResolution m_resType = EResolution.Minute;
        private uint m_resSize = 1;
        public Resolution Resolution
        {
            get { return new Resolution(m_resType, m_resSize); }
            // The setter copies the type and size out of the value, so a later change to the
            // assigned object does not reach the instrument.
            set { m_resType = value.Type; m_resSize = value.Size; }
        }
        public string Description { get; set; }
        public string SessionName { get; set; }
        public DateTime Expiration { get; set; }
        public RequestTimeZone TimeZone { get; set; }
        public RequestQuoteField QuoteField { get; set; }
        public string RTSymbol { get; set; }
        public double StrikePrice { get; set; }
        public OptionType OptionType { get; set; }
        public BuildVolumeOn BVO { get; set; }
        public double PriceScale { get; set; }
        public double MinMove { get; set; }
        public double BigPointValue { get; set; }
        public double Margin { get; set; }
        public bool FilterOutOfRange { get; set; }
        public bool Subscribe2RT { get; set; }
        /// <summary>0 is a plain time-based chart; a positive value names a chart-type plug-in.</summary>
        public int ChartType { get; set; }
        public string RTDataFeed { get; set; }
        public string RTExchange { get; set; }

        /// <summary>
        /// An instrument counts as an empty cell when its name is null or empty, whatever its other
        /// fields hold.
        /// </summary>
        public bool Empty { get { return string.IsNullOrEmpty(Name); } }

        /// <summary>The chart type's name: "Regular" for plain bars.</summary>
        public string PluginName() { return ChartType <= 0 ? "Regular" : ChartType.ToString(); }

        /// <summary>
        /// Shows only the name, so an empty cell shows as blank text.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
