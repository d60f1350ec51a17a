namespace ResourcesManaged
{
    /// <summary>
    /// The values are attribute identifiers, not ordinals, so they must keep their numbers.
    /// </summary>
    public enum PointAndFigureOptions
    {

        BOXSIZE = 1087,             //< see enum PointAndFigureBoxSize [default = 10.]

        REVERSAL = 1088,            //< [default = 3.]

        BASIS = 1089                //< see enum PointAndFigureBasis [default = PNF_CLOSE]
    }
    // 1093	TS_TA_kagiReversalFixedPriceValue	Kagi Reversal Value
    // 1094	TS_TA_kagiReversalType	Kagi Reversal Type
    // 1095	TS_TA_kagiReversalValue	Kagi Reversal Value
    public enum KagiReversalType
    {
        FIXEDPRICE,
        PERCENT
    }
    /// <summary>
    /// The values are attribute identifiers; REVERSAL_TYPE takes a KagiReversalType value.
    /// </summary>
    public enum KagiOptions
    {
        REVERSAL_VALUE = 1093,                // Значение дельты в Kagi графике

        REVERSAL_TYPE = 1094,                 // Тип Kagi графика с фиксированной дельтой (KAGI_FIXED) или процентной 

        REVERSAL_PERCENT = 1095               // Значение дельты (в процентах) Kagi графика с процентной дельтой
    }
    //     0	PNF_CLOSE	On Close
    //     1	PNF_HIGH_LOW	High & Low
    public enum PointAndFigureBasis
    {
        Close,
        HighLow
    }

    // 1091	TS_TA_renkoBoxSize	Renko Box Size
    // 1106	TS_TA_renkoShowFantomBar	Show Fantom Bar
    // 1107	TS_TA_renkoShowWick	Show Wick
    // 1108	TS_TA_renkoShowRealOpen	Show Real Open
    // 1109	TS_TA_renkoBoxSizeType	Renko Box Size Type
    public enum BoxSizeType
    {
        FIXEDPRICE,
        PERCENT,
        POINTS
    }

    /// <summary>
    /// BASIS shares 1090 with the attribute listed above; its values come from RenkoBasis.
    /// </summary>
    public enum RenkoOptions
    {
        BOXSIZE = 1091, // see PointAndFigureBoxSize

        SHOW_FANTOM_BAR = 1106,      // Показывать фантомный бар    

        SHOW_WICK = 1107,            // Показывать ВЫБРОСЫ    

        SHOW_REAL_OPEN = 1108,       // Показывать реальную Цену Открытия    

        BOXSIZE_TYPE = 1109          // Тип высоты блока (Фиксированный, Процентный, Абсолютный)

        , BASIS = 1090
    }

    // 1090	TS_TA_renkoBasis	Renko Basis
    // 0	CLOSE
    // 2	OHLC
    public enum RenkoBasis
    {
        Close, // default
        /// <summary>
        /// Value 1 is skipped, so casting 1 to this enum gives no named member.
        /// </summary>
        OHLC = 2
    }

    /// <summary>
    /// Тип отображения комулятивного графика
    /// </summary>
    public enum CumulativeDeltaChartType
    {
        /// <summary>
        /// не расчитывается
        /// </summary>
        NOTHING,

        ASK_TRADE_BID_TRADE,         // Bid/Ask trade volume
    
        DELTA_UP_TICK_DOWN_TICK      // Delta (Up-tick/Down-tick)
    }
    // 1120	TS_TA_pfcChartType	Price x Volume Chart Type
    //         0	PNF_BID_ASK_VOLUME	Bid Volume : Ask Volume
    //         1	PNF_TOTAL_VOLUME	Total Volume
    //         2	PNF_DELTA_BID_VOLUME	Delta ( Bid Volume - Ask Volume ) 
    public enum FootPrintChartType
    {
        BID_ASK_VOL,      // Объем Buy : Объем Sell

        TOTAL_VOL,        // Полный объем    

        DELTA_ASK_BID_VOL // Дельта (Объем Покупок - Объем Продаж) 
    }

    // 1127	TS_TA_pfcShowDelta
    //         0	NO_DELTA_COUNT	No Delta
    //         1	VOLUME_DELTA	Volume Delta
    //         2	CUMULATIVE_DELTA	Cumulative Delta
    public enum DeltaType
    {
        /// <summary>
        /// Нажата кнопка "No Delta"
        /// </summary>
        None,

        Volume,     // Нажата кнопка "Volume Delta"

        Cumulative  // Нажата кнопка "Cumulative Delta"
    }

    // 1129	TS_TA_pfcDeltaAttribute	Delta Level Attribute
    //         0	TS_TA_ATTR_DATA	Data
    //         1	TS_TA_LINE_COLOR	Line Color
    //         2	TS_TA_LINE_STYLE	Line Style
    //         3	TS_TA_LINE_WIDTH	Line Width
    public enum DeltaAttributes
    {
        /// <summary>
        /// SHOW_DELTA takes a DeltaType value.
        /// </summary>
        SHOW_DELTA = 1127,           // Тип delta - без дельты, объемная или кумулятивная

        DELTA_TYPE = 1129,           // Тип аттрибута ( 0 - Данные, 1 - Цвета, 2 - Линии, 3 - Толщина линии)

        /// <summary>
        /// BREAKDOWN_TYPE takes a BreakdownType value, which starts at 1.
        /// </summary>
        BREAKDOWN_TYPE = 1130,       // breakdown step
        DELTA_RESOLUTION = 1133
    }


    // 1130	TS_TA_pfcChartSubType	Breakdown Type
    //         1	ASK_BID_TRADE	Ask / Bid trade volume
    //         2	UPTICK_DWONTICK	Uptick / Downtick
    public enum BreakdownType
    {
        AskBid = 1,
        UpDown
    }

    public enum CumulativeDeltaAttributes
    {
        /// <summary>
        /// Shares the identifier 1130 with DeltaAttributes.BREAKDOWN_TYPE.
        /// </summary>
        CHART_TYPE = 1130     // Тип накопленной дельты (0 – дельта Ask или Bid, 1 - дельта uptick или downtick)
    }

    // 1098	TS_TA_breakOnSession	Break On Session
    //         0	FALSE	False
    //         1	TRUE	True
    public enum ChartTypeCommonOptions
    {
        BREAK_ON_SESSION = 1098    // Опция общего чарта - разрывать сессии  1(по умолчанию), 0
    }



    public enum LineBreakOptions
    {
        LINE_BREAK_COUNT = 1092
    }

    public enum FootPrintAttributes
    {
        /// <summary>
        /// See <see cref="FootPrintChartType"/>
        /// </summary>
        CHART_TYPE = 1120,//Тип графика OneTrade (см. FootPrintChartType)

        /// <summary>
        ///  Печатать coполнение баров в %
        /// </summary>
        PRINT_SHOW_PERCENT = 1122
    }

    /// <summary>
    /// The values are request-type identifiers, not ordinals.
    /// </summary>
    public enum DataRequestType
    {
        DaysBack = 274,

        BarsBack = 275,

        FromTo = 276
    }

    /// <summary>
    /// EtagTSECategory
    /// </summary>
    public enum ESymbolCategory
    {
        /// <summary>
        /// The numbering has gaps (6, 7 and 13 to 17 are unused), so casting those values gives no
        /// named member.
        /// </summary>
        Future = 0,                            // Futures
        FutureOption = 1,                      // FutureOptions
        Stock = 2,                             // Security
        StockOption = 3,                       // SecurityOptions
        Index = 4,                             // Index
        CurrOption = 5,                        // CurrencyOptions
        IndexOption = 8,                       // IndexOptions
        Cash = 9,                              // Cash
        Bond = 10,                             // Bonds
        Spread = 11,                           // Spread
        Forex = 12,                            // FOREX

        FutureRolover = 18,                    // Future Rolover
        Commodity = 19,                        // Commodity
        Crypto = 20,                           // Crypto
        /// <summary>
        /// Used as a sentinel outside the normal category range.
        /// </summary>
        None = 254
    }

    /// <summary>
    /// TS_RESOLUTION
    /// </summary>
    public enum EResolution
    {
        /// <summary>
        /// Members are not in numeric order; code relying on comparing or ordering them gets
        /// numeric order, not the order shown.
        /// </summary>
        Tick = 1,                              // RESOLUTION_TICK
        Volume = 8,                            // RESOLUTION_VOLUME
        Second = 9,                            // RESOLUTION_SECOND
        Minute = 2,                            // RESOLUTION_MINUTE
        Hour = 3,                              // RESOLUTION_HOUR
        Day = 4,                               // RESOLUTION_DAY
        Week = 5,                              // RESOLUTION_WEEK
        Month = 6,                             // RESOLUTION_MONTH
        Year = 7,                              // RESOLUTION_YEAR
        Quarter = 10,                          // RESOLUTION_QUARTER
        Points = 11,                           // RESOLUTION_PRICE_DELTA
        Change = 12,                           // RESOLUTION_ANY_MOVE
        OrigPoints = 13,                       // RESOLUTION_ORIGINAL_PRICE_DELTA

        /// <summary>
        /// Each custom value is the base resolution plus 1000, for example Minute 2 becomes
        /// CustomMinute 1002.
        /// </summary>
        CustomTick = 1001,                     // TS_RESOLUTION_CUSTOM_TICK
        CustomMinute = 1002,                   // TS_RESOLUTION_CUSTOM_MINUTE
        CustomHour = 1003,                     // TS_RESOLUTION_CUSTOM_HOUR
        CustomDay = 1004,                      // TS_RESOLUTION_CUSTOM_DAY
        CustomWeek = 1005,                     // TS_RESOLUTION_CUSTOM_WEEK
        CustomMonth = 1006,                    // TS_RESOLUTION_CUSTOM_MONTH
        CustomYear = 1007,                     // TS_RESOLUTION_CUSTOM_YEAR
        CustomVolume = 1008,                   // TS_RESOLUTION_CUSTOM_VOLUME
        CustomSecond = 1009,                   // TS_RESOLUTION_CUSTOM_SECOND
        CustomQuarter = 1010,                  // TS_RESOLUTION_CUSTOM_QUARTER
        CustomPoints = 1011,                   // TS_RESOLUTION_CUSTOM_POINTS
        CustomChange = 1012,                   // TS_RESOLUTION_CUSTOM_CHANGE
        CustomOrigPoints = 1013,               // TS_RESOLUTION_CUSTOM_ORIGINAL_POINTS
    }

    /// <summary>
    /// TS_OptionType
    /// </summary>
    public enum OptionType
    {
        Call = 0,
        Put
    }

    /// <summary>
    /// EtagTsExtendedSettingsType
    /// </summary>
    public enum ESymbolSettingsType
    {
        Custom = 0,                           // UserDefined
        Exchange = 1,                         // Common
        Dictionary = 2,                       // RegistryDefined
    }

    /// <summary>
    /// TS_CHART_TYPE
    /// </summary>
    public enum ChartType
    {
        /// <summary>
        /// Values 1 to 3 and 9 are unused.
        /// </summary>
        Regular = 0,                              // TS_CHART_TYPE_BARS_CANDLES
        PointAndFigure = 4,                     // TS_CHART_TYPE_POINT_AND_FIGURE
        Kagi = 5,                               // TS_CHART_TYPE_KAGI
        Renko = 6,                              // TS_CHART_TYPE_RENKO
        LineBreak = 7,                          // TS_CHART_TYPE_LINEBREAK
        HeikinAshi = 8,                         // TS_CHART_TYPE_HEIKINASHI
        FootPrint = 10,                         // TS_CHART_TYPE_ONETRADE
        CumulativeDelta = 11,                   // TS_CHART_TYPE_CUMULATIVE_DELTA
        TPO = 12,                               // TS_CHART_TYPE_TPO
        CustomResolution = 13,                  // TS_CHART_TYPE_CUSTOM
        FlexRenko = 14,                         // TS_CHART_TYPE_FLEXRENKO
        ReversalBar = 15,                       // TS_CHART_TYPE_REVERSAL_BAR
    }


    // 1180	TS_TA_pfLocProfileBaseOnRes	Market Profile Based On Resolution
    // 1181	TS_TA_pfLocProfileBlockSize	Market Profile Block Size
    // 1182	TS_TA_pfLocProfileBlockSizeRes	Market Profile Block Size Resolution
    // 1183	TS_TA_pfBuildFromValue	Market Profile Build From
    // 1184	TS_TA_pfBuildFromTime	Market Profile Build Time
    // 1188	TS_TA_pfLocProfileRes	Market Profile Resolution
    // 1189	TS_TA_pfLocProfileResSize	Market Profile Resolution Size
    public enum TPOAttributes
    {
        TPO_BASE_ON_RESOLUTION = 1180, // TS_TA_pfLocProfileBaseOnRes,
        TPO_BLOCK_SIZE = 1181,         // TS_TA_pfLocProfileBlockSize,
        TPO_BLOCK_SIZE_RESOLUTION = 1182,// TS_TA_pfLocProfileBlockSizeRes,
        TPO_PROFILE_BUILD_FROM_RANGE = 1183, // TS_TA_pfBuildFromValue,
        TPO_PROFILE_BUILD_FROM_TIME = 1184,   // TS_TA_pfBuildFromTime,
        TPO_RESOLUTION = 1188,                // TS_TA_pfLocProfileRes,
        TPO_RESOLUTION_SIZE = 1189,           // TS_TA_pfLocProfileResSize,
    }
}
