using System;
using System.Runtime.InteropServices;
using tsServer.interop;
using fbStorage.interop;
using System.Windows.Forms;
using System.Linq;
using HistoryLoaderLib.Helpers;

namespace HistoryLoaderLib
{
    /// <summary>
    /// Callback for data received from the server.
    /// </summary>
    /// <param name="Data">Data packet</param>
    public delegate void ProcessStatus(Object Data);
    /// <summary>
    /// The delegate prototype for the OnAbortLoad event.  
    /// </summary>
    /// <param name="sender">Object sending the Event.</param>
    public delegate void AbortLoad(Object sender);
    /// <summary>
    /// The delegate prototype for the OnError events.  
    /// </summary>
    public delegate void ErrorDelegate(string Message);
    /// <summary>
    /// The delegate prototype for the NoSymbol events.  
    /// </summary>
    public delegate void NoSymbolDelegate(String SymbolName, String DataFeed, String ExchangeName, TsBaseEnums.TagTsCategories Category);
    /// <summary>
    /// The delegate prototype for the JobComplete event.  
    /// </summary>
    /// <param name="sender">Sender of event.</param>
    public delegate void JobCompleteDelegate(Object sender);
    /// <summary>
    /// The delegate prototype for the SymbolLoaded event.  
    /// </summary>
    public delegate void SymbolLoadedDelegate(String SymbolName, String DataFeed, String ExchangeName, String Category, Int32 timeElapsed, Int32 dataLoaded);
    /// <summary>
    /// The delegate prototype for the IncomingData event.  
    /// </summary>
    public delegate void IncomingDataDelegate(String SymbolName, String DataFeed, String ExchangeName, String Category, Int32 TimeElapsed, Int32 DataLoaded);

    /// <summary>
    /// History loader status definition
    /// </summary>
    public enum HlStatus : int
    {
        /// <summary>
        /// No processes
        /// </summary>
        Nothing = 0,
        /// <summary>
        /// Backup
        /// </summary>
        Backup = -1,
        /// <summary>
        /// Connecting
        /// </summary>
        Connecting = -2,
        /// <summary>
        /// Finished
        /// </summary>
        Finished = -3,
        /// <summary>
        /// User interrupted the load
        /// </summary>
        Aborted = -4,
        /// <summary>
        /// Another version's name for Backup: erasing old data begins with a backup.
        /// </summary>
        ERASE = Backup,
        hlsBackup = Backup,
        /// <summary>
        /// Another version's name for Connecting: the symbols are added and the load starts.
        /// </summary>
        ADDING = Connecting,
        hlsWaitForStart = Connecting
    }
    /// <summary>
    /// Represents different types of history data that can loaded: Last transaction, Minute Data and Day Data
    /// </summary>
    public enum TagHistoryFields : int
    {
        /// <summary>
        /// Ask tick 
        /// </summary>
        exportAskTick = 0x0001,
        /// <summary>
        /// Ask minute
        /// </summary>
        exportAskMinute = 0x0002,
        /// <summary>
        /// Ask day
        /// </summary>
        exportAskDay = 0x0004,
        /// <summary>
        /// Bid Tick
        /// </summary>
        exportBidTick = 0x0010,
        /// <summary>
        /// Bid minute
        /// </summary>
        exportBidMinute = 0x0020,
        /// <summary>
        /// Bid day
        /// </summary>
        exportBidDay = 0x0040,
        /// <summary>
        /// Trade tick
        /// </summary>
        exportTradeTick = 0x0100,
        /// <summary>
        /// Trade minute
        /// </summary>
        exportTradeMinute = 0x0200,
        /// <summary>
        /// Trade day
        /// </summary>
        exportTradeDay = 0x0400,
        /// <summary>
        /// Ask, Bid and Trade Data
        /// </summary>
        All = exportAskTick + exportAskMinute + exportAskDay + exportBidTick + exportBidMinute + exportBidDay + exportTradeTick + exportTradeMinute + exportTradeDay
    }
}

namespace TsEnums
{
    /// <summary>
    /// Notification mask.
    /// </summary>
    public enum TagNotifymask : int
    {
        /// <summary>
        /// These are bit flags that can be combined with OR. Each single value must remain a
        /// distinct power of two.
        /// </summary>
        Nothing = 0,
        InsertPortfolio = 1,
        UpdatePortfolio = 2,
        DeletePortfolio = 4,
        ChangeHoliday = 8,
        ChangeHolidayDetails = 16,
        ChangeSetting = 32,
        ChangeDataFeed = 64,
        ChangeExchange = 128,
        ChangeSession = 256,
        ChangeSessionDetails = 512,
        DeleteAsc = 1024,
        SaveAsc = 2048,
        ChangeAsc = 4096,
        /// <summary>
        /// Composite mask: 1 | 2 | 4 = 7.
        /// </summary>
        ChangePortfolio = InsertPortfolio | UpdatePortfolio | DeletePortfolio,
        ChangeExpirationRules = 8192,
        ChangeRootSettings = 16384,
        NativeChangePortfolio = 32768,
        InsertCf = 65536,
        UpdateCf = 131072,
        DeleteCf = 262144,
        /// <summary>
        /// 65536 | 131072 | 262144 = 458752.
        /// </summary>
        ChangeCf = InsertCf | UpdateCf | DeleteCf,
        /// <summary>
        /// Covers both continuous-future and portfolio changes: 458752 | 7 = 458759.
        /// </summary>
        ChangeIstrument = ChangeCf | ChangePortfolio,
        ChangeCurrency = 524288,
        /// <summary>
        /// Another version's name for the instrument changes that a history download watches.
        /// </summary>
        nmHistory = ChangeIstrument,
    }

    /// <summary>
    /// Status Flags for incoming Data Packets
    /// </summary>
    public enum TagTsContents : int 
    {
        /// <summary>
        /// Data
        /// </summary>
        Nothing = 0,
        /// <summary>
        /// LIve Data
        /// </summary>
        Data = 1,
        /// <summary>
        /// Informational Data (i.e. exhange is not active)
        /// </summary>
        Info =2,
        /// <summary>
        /// Connection data (i.e. connection has been re-established)
        /// </summary>
        Connections = 3,
        /// <summary>
        /// History load progress information
        /// </summary>
        TransactionProgress = 8,
        /// <summary>
        /// Lib Request progress information
        /// </summary>
        LibData = 16,
        /// <summary>
        /// Interval count information for history load
        /// </summary>
        TransactionIntervalInfo = 32,
        /// <summary>
        /// StatusLinePlus Data
        /// </summary>
        StatusLinePlus = 64,
        /// <summary>
        /// AdjustmentInfo information
        /// </summary>
        AdjustmentInfo = 128,
        /// <summary>
        /// PriceVolume Information
        /// </summary>
        PriceVolumeData = 256
    }
    /// <summary>
    /// Several names share a numeric id: HistorySymbolName and CFNAME equal SymbolName at 31,
    /// HistoryDataFeed equals DataFeed at 207, and so on. Reverse lookup from a value returns only
    /// one of those names.
    /// </summary>
    public enum TagTsFieldID : int 
    {
        ///['Field] Application id of a request: the data-feed request sets field 0 under this name
        ApplicationID = 0,
        ///['Field] Names of the history query for Exchange, StartDate and FinishDate
        DataFeedExchange = Exchange,
        StartDateTime = StartDate,
        EndDateTime = FinishDate,
        ///['Field] Description
        Description = 62,
        ///['Field] Holiday CPC object
        Holiday = 1000,
        ///['Field] Holiday database name
        HolidayName = 1001,
        ///['Field] 
        HolidayStartDate = 1002,
        ///['Field] 
        HolidayFinishDate = 1003,
        ///['Field] Exchange Setting CPC object
        Setting = 1004,
        ///['Field] Symbol setting has been customized
        CustomSetting = 1054,
        ///['Field] Used to select the portion of the Exchange setting to return data for
        SettingType = 1005,
        ///['Field] Same as Field17  
        PriceScale = 5,
        ///['Field] 
        PointValue = 217,
        ///['Field] 
        DailyLimit = 230,
        ///['Field] 
        MinMovement = 218,
        ///['Field] Exchange Trading session CPC object
        Session = 1006,
        ///['Field] Used to select the portion of an exchange session to return information for
        SessionType = 1007,
        ///['Field] 
        SessionName = 1008,
        ///['Field] 
        CustomSession = 1009,
        ///['Field] 
        TemplateSession = 1010,
        ///['Field] 
        TimeZone = 1011,
        ///['Field] 
        Sessions = 219,
        ///['Field] 
        SessionsTimeZoneInformation = 1012,
        ///['Field] Exchange CPC object
        Exchange = 1013,
        ///['Field] A unique identifier assigned to an exchange (i.e. CBT PNT)
        ExchangeName = 17,
        ///['Field] In the event another entity is using the original MapID, a new MapID will be created
        MapID = 1014,
        ///['Field] Exchange time zone information
        ExchangeTimeZoneInformation = 1015,
        ///['Field] Symbol CPC object
        Symbol = 1016,
        ///['Field] A unique identifier assigned to the symbol (i.e. ESZ4 or IBM.O or SPU)
        SymbolName = 31,
        ///['Field] A unique identifier assigned to a family of symbols (i.e. ES for ESZ4 or IBM for IBM.O or 10011110 for SPU) REAL
        SymbolRoot = 209,
        ///['Field] Symbol cusip or isin code
        Cusip = 199,
        ///['Field] Indicates the type of symbol
        Category = 190,
        ///['Field] Currency of symbol
        CurrencyOfSymbol = 1170,
        ///['Field] Currency of exchange
        CurrencyOfExchange = 1171,
        ///['Field] Data Feed CPC object
        DataFeed = 207,
        ///['Field] Datafeed's name
        DataFeedName = 208,
        ///['Field] Datafeed's short name
        DataFeedShortName = 1055,
        /// Request status.*/
        DataFrrdStatus = 335,
        ///['Field] Symbol definition; contract's delivery/expiration month
        ContractMonth = 240,
        ///['Field] Symbol definition; four digit contract's delivery/expiration year
        ContractYear = 241,
        ///['Field] Symbol definition; option's contract strike price
        StrikePrice = 32,
        ///['Field] Symbol definition; whether an option is a CALL or PUT
        CallPut = 224,
        /// Symbol definition; required margin for a symbol.*/
        Margin = 225,
        ///['Field] Symbol definition; expiration date of the symbol
        ExpirationDate = 102,
        ///['Field] Indicates if symbol has expired
        Expired = 294,
        ///['Field] Portfolio symbol definition described a rule to apply for a given record.*/
        ExpirationRule = 222,
        ///['Field] Portfolio Symbol definition described first notice date for a given record.*/
        FirstNotIceDate = 213,
        /// Portfolio Symbol definition (CAL/DEL)*/
        Delivery = 66,
        ///['Field] Portfolio Symbol definition (TRUE/FALSE)*/
        ExactMatch = 258,
        /// Back Type*/
        BackType = 1017,
        /// Number of bars or ticks back in time*/
        DaysBack = 274,
        /// Number of bars or ticks back in time*/
        BarsBack = 275,
        /// Start date of request*/
        StartDate = 276,
        /// Finish date of request*/
        FinishDate = 228,
        /// Back Capacity*/
        BackCapacity = 1018,
        /// Grouping hint for query executor*/
        GroupBy = 1019,
        /// Queery Type*/
        QueryType = 1020,
        /// <summary>
        /// A field id that sits between QueryType and Resolution.
        /// </summary>
        Field = 1021,
        /// The resolution type: tick, minute, day, text.*/
        Resolution = 1022,
        /// The resolution size.*/
        ResolutionSize = 1023,
        /// Exchange time zone (offset from GMT in seconds).*/
        ExchangeTimeZone = 297,
        /// Local time zone (offset from GMT in seconds).*/
        LocalTimeZone = 298,
        /// Limits the result set to those above/below the supplied value.*/
        BrowseDirection = 311,
        ///BrowseType
        BrowseType = 312,
        ///['Field] Portfolio symbol definition; the type of portfolio being used
        ListType = 359,
        ///['Field] The type of symbol desired; Primary represents the primary record and Secondary(multiple values) represents the non-primary records
        SymbolListType = 366,
        ///['Bar] Bar Date
        BarDate = 421,
        ///['Bar] Bar Time
        BarTime = 422,
        ///['Bar][Span Fields] Bar Open
        BarOpen = 232,
        ///['Bar][Span Fields] Bar High
        BarHigh = 233,
        ///['Bar][Span Fields] Bar Low
        BarLow = 234,
        ///['Bar][Span Fields] Bar Close
        BarClose = 235,
        ///['Bar][Span Fields] Bar Up Volume
        BarUpVolume = 238,
        ///['Bar][Span Fields] Bar Down Volume
        BarDownVolume = 239,
        ///['Bar][Span Fields] Bar Unchanged Volume
        BarUnchangedVolume = 248,
        ///['Bar][Span Fields] Bar Total Volume
        BarTotalVolume = 249,
        ///['Bar][Span Fields] Bar Up Ticks
        BarUpTicks = 321,
        ///['Bar][Span Fields] Bar Down Ticks
        BarDownTicks = 322,
        ///['Bar][Span Fields] Bar Unchanged Ticks
        BarUnchangedTicks = 323,
        ///['Bar][Span Fields] Bar Total Ticks
        BarTotalTicks = 324,
        ///['Bar][Span Fields] Bar Open Items
        BarOpenInterest = 253,
        ///['Bar][Span Fields] Bar status (valid, invalid, retransmit)
        BarStatus = 256,
        /// Bit flags - should be access via DataBit.html functions.*/
        BitFlags = 387,
        /// 8 Up/Down Bit Pairs - should be access via DataBit.html functions.*/
        _8UpDownBitPairs = 388,
        /// BID/LAST TICK LEVEL - F96 3.2*/
        LastBidArrow = 409,
        /// 12 Mo High - F194 - F96 3.4*/
        _12High = 410,
        /// 12 Mo Low - F195 - F96 3.4*/
        _12Low = 411,
        /// Gap - F211 - F96 3.4*/
        Gap = 458,
        /// Entitlement Application Name - F218 - F96 3.4*/
        EntitlementAppName = 412,
        /// Entitlement Application ID - F219 - F96 3.4*/
        EntitlementAppId = 413,
        /// Entitlement/Parameter Name */
        EntitlementName = 414,
        /// Entitlement/Parameter ID - F221 - F96 3.4*/
        EntitlementId = 415,
        /// Entitlement Value - F222 - F96 3.4*/
        EntitlementValue = 416,
        /// Entitlement ProgID - F223 - F96 3.4 */
        EntitlementProgId = 417,
        /// EntitlementValueType */
        EntitlementValueType = 430,
        /// CustomerId - 459 */
        MessageCustomerId = 474,
        /// Minutes Delayed - F80 3.0 /*
        Minutesdelayed = 196,
        /// Underlying Name - F194 3.0 /*
        UnderlyingName = 247,
        /// Name Extension - F60 3.6 /*
        NameExtension = 497,
        /// Field ID - F70 3.0 /*
        FieldId = 210,
        /// FIELD TYPE */
        FieldType = 257,
        /// Field Description - F41 3.0 /*
        FieldDescription = 211,
        /// Adjustments: F65  3.0 /*
        HistorySettings = 272,
        /// Volume - F33 3.6 /*
        TradeVolume = 14,
        /// AT EXCHANGE - F37 3.6 /*
        ExchangeTraded = 16,
        /// <summary>
        /// A field id.
        /// </summary>
        ArchMsgRecord = 504,
        ///['Field] Country
        Country = 511,
        /// <summary>
        /// A field id.
        /// </summary>
        Unknown1 = 509,
        ///['Field] locale ID
        localeId = 512,
        /// <summary>
        /// A field id.
        /// </summary>
        LocaleIdbase = 519,
        /// Ask - F10 3.0 /*
        Ask = 10,
        /// ASK SIZE - F84 3.0 /*
        AskSize = 11,
        /// Ask Exchange time */
        AskEXG = 12,
        /// DATE LAST ASK - F64 3.0 /*
        DateLastAsk = 307,
        /// TIME LAST ASK - F67 3.0 /*
        TimeLastAsk = 309,
        ///['Field] Bid - F7 3.0 /*
        Bid = 7,
        /// BID SIZE - F84 3.0 /*
        BidSize = 8,
        /// Bid Exchange time */
        BidEXG = 9,
        /// DATE LAST BID - F64 3.0 /*
        DateLastBid = 308,
        /// TIME LAST BID - F67 3.0 /*
        TimeLastBid = 310,
        /// EXCHANGE OFFSET - F260 3.6*/
        ExchangeGMT = 440,
        /// LOCAL OFFSET - F262 3.6*/
        LocalGMT = 441,
        /// Volume weighted average price - F52 3.0 /*
        VWAP = 443,
        /// MENU CLS ID */
        ///['Field] Class ID
        CLSID = 1024,
        /// ID */
        ///['Field] ID
        Id = 1025,
        /// TRUE WHEN RECORD DELETED
        Deleted = 1026,
        /// OPEN DAY *
        OpenDay = 1027,
        /// OPEN TIME *
        OpenTime = 1028,
        /// CLOSE DAY *
        CloseDay = 1029,
        /// CLOSE TIME *
        CloseTime = 1030,
        /// STOCK EXCHANGE *
        Seoc = 1031,
        /// SOURCE FEED *	
        Dribble = 1032,
        /// Settlement Days	*
        SetTlement = 1033,
        /// DataFeed DLL NameIP
        DataFeedDllName = 1034,
        /// Active *
        Active = 1035,
        /// Resolution Name*
        ResolutionName = 1036,
        /// Resolution Size Name*
        ResolutionSizeName = 1037,
        /// Category Name*
        CategoryName = 1038,
        /// Field Name*
        FieldName = 1039,
        /// Back Unit Name*
        BackTypeName = 1040,
        /// Time Zone Name*
        TimeZoneName = 1041,
        /// HistoryDataFeed*
        HistoryDataFeed = 207,
        /// HistorySymbol*
        HistorySymbol = 1016,
        /// HistorySymbolName*
        HistorySymbolName = 31,
        /// HistoryCategory*
        HistoryCategory = 190,
        /// RealTimeDataFeed*
        RealTimeDataFeed = 1042,
        /// RealTimeSymbol*
        RealTimeSymbol = 1043,
        /// RealTimeSymbolName*
        RealTimeSymbolName = 1044,
        /// RealTimeCategory*
        RealTimeCategory = 1045,
        /// VOLUME SCALE *
        VolumeScale = 1046,
        /// FileName *
        FileName = 1047,
        /// Range of pitchfan *
        Range = 1048,
        /// RangeName *
        RangeName = 1049,
        /// Capacity *
        Capacity = 1050,
        /// CapacityName *
        CapacityNane = 1051,
        /// Finish2Date *
        Finish2Date = 1052,
        /// Date Name *
        DateName = 1053,
        /// Latest trading date */
        DailyDate = 280,
        /// Latest bar time*/
        DAILYTIME = 281,
        /// Open*/
        DAILYOPEN = 282,
        /// High*/
        DAILYHIGH = 283,
        /// Low*/
        DAILYLOW = 284,
        /// Latest close*/
        DAILYCLOSE = 285,
        /// Total volume up to now*/
        DAILYTOTALVOLUME = 289,
        /// OPEN INTEREST - F19 3.4*/
        DAILYOPENINTEREST = 290,
        /// Daily close*/
        DAILYPREVCLOSE = 317,
        /// LAST PRICE - F20*/
        DAILYLAST = 431,
        /// The name of the template*/
        TEMPLATENAME = 1056,
        /// Progress interms of cpu cycles of operation*/
        PROGRESS = 1057,
        /// Progress in terms of a percentage of the operation completed*/
        PROGRESSPERCENT = 1058,
        /// The sort order in which the fields are returned*/
        FIELDORDER = 1059,
        /// Strike Price as Text */
        STRIKEPRICENAME = 1060,
        /// Volume Type Name */
        VOLUMETYPENAME = 1061,
        /// Type of hour returned in the session session information call */
        HOURTYPE = 1062,
        /// Type of hour returned in the session session information call(Name) */
        HOURTYPENAME = 1063,
        /// Names for the sesssion hours suffixes */
        SESSIONHOURS = 1064,
        /// Seconds time from midnight when the natural day starts */
        NATURALHOURS = 1065,
        /// <summary>
        /// ASC start and finish fields take ids 1066 to 1070 in order.
        /// </summary>
        ASCSTARTDATE = 1066,
        ASCSTARTTIME = 1067,
        ASCFINISHDATE = 1068,
        ASCFINISHTIME = 1069,
        ASCSTARTROW = 1070,
        /// The lib request resolution code */
        LIBRESOLUTION = 1071,
        /// The lib request resolution size */
        LIBRESOLUTIONSIZE = 1072,
        /// start date for the lib request */
        LIBFROMDATE = 1073,
        /// start time for the lib request */
        LIBFROMTIME = 1074,
        /// finish date for the lib request */
        LIBTODATE = 1075,
        /// finish time for the lib requst */
        LIBTOTIME = 1076,
        /// Expiration rule name*/
        EXPIRATIONRULENAME = 1077,
        /*Overrides the Offset in Expiration Rule*/
        OFFSET = 1078,
        /*Overrides the Offset Type in Expiration Rule*/
        OFFSETTYPE = 1079,
        /*Overrides the Expiration Date Method in Expiration Rule*/
        EXPIRATIONDATEMETHOD = 1080,
        /*Overrides the Expiration Rule By Days Number in Expiration Rule*/
        BYDAYSNUMBER = 1081,
        /*Overrides the By Days Month Type in Expiration Rule*/
        BYDAYSMONTHTYPE = 1082,
        /*Overrides the By Days of Week Number in Expiration Rule*/
        BYDAYSOFWEEKNUMBER = 1083,
        /*Overrides the Day of Week Number in Expiration Rule*/
        DAYOFWEEK = 1084,
        /*Overrides the By Days of Week Month Type in Expiration Rule*/
        BYDAYSOFWEEKMONTHTYPE = 1085,
        /*Overrides the Expiration Rule for month the contracts expire*/
        EXPIRATIONMONTHS = 1086,
        ///['Pnf field] Pnf box value*/
        CHARTPFIGUREBOXSIZE = 1087,
        ///['Pnf field] Pnf reversal value*/
        CHARTPFIGUREREVERSAL = 1088,
        ///['Pnf field] Pnf basis value*/
        CHARTPFIGUREBASIS = 1089,
        ///['Renko field] Renko basis value*/
        CHARTRENKOBASIS = 1090,
        ///['Renko field] Renko box size value*/
        CHARTRENKOBOXSIZE = 1091,
        ///['Line Break field] Line Break count value*/
        CHARTLINEBREAKCOUNT = 1092,
        ///['Kagi field] Kagi reversal value*/
        CHARTKAGIREVERSAL = 1093,
        ///['Kagi field] Kagi reversal type*/
        CHARTKAGIREVERSALTYPE = 1094,
        ///['Kagi field] Kagi percentage value*/
        CHARTKAGIREVERSALPERCENT = 1095,
        ///['Pnf field] Pnf basis value name*/
        CHARTPFIGUREBASISNAME = 1096,
        ///['Kagi field] Kagi reversal type name*/
        CHARTKAGIREVERSALTYPENAME = 1097,
        ///['Chart field] Defines the way how to treat of session.*/
        CHARTBREAKONSESSION = 1098,
        ///['Chart field] Type of chart value.                         */
        CHARTTYPE = 1100,
        ///['Chart field] Type of chart value name.                    */
        CHARTTYPENAME = 1101,
        ///['Continuous Fields] Cobtinuous Future field*/
        CF = 1102,
        ///['Continuous Fields] Continuous Future name field*/
        CFNAME = 31,
        ///['Continuous Fields] Continuous Future root field*/
        CFROOT = 209,
        ///['Continuous Fields] Continuous Future code field*/
        CFCODE = 1103,
        ///['Internal][Request build][Common] Version of table that's required for request          */ 
        TABLEVERSION = 1104,
        ///['Internal][Request build] Ignore ident ticks (Last change indicator). Used during the process of building bars.*/
        LIBSKIPIDENTTICKS = 1105,
        ///['Renko field] Show/not show fantom bar.*/
        CHARTRENKOSHOWFANTOMBAR = 1106,
        ///['Renko field] Calculate High and Low or not.*/
        CHARTRENKOCALCHIGHLOW = 1107,
        ///['Renko field][Data for calculating developing marker] Bar open for renko. Filled when client request history bars for renko.*/
        CHARTRENKOREALOPEN = 1108,
        ///['Renko field] Box size type (CPS - ticks per second, Percent, ATR).*/
        CHARTRENKOBOXSIZETYPE = 1109,
        ///['Renko field] Box size type name.*/
        CHARTRENKOBOXSIZETYPENAME = 1110,
        ///['Continuous Fields] Is field Continuous Future type.*/
        ISCFDATA = 1111,
        ///['Continuous Fields] Currency field for continuous future*/
        CURRENCYCODE = 1112,
        ///['Footprint field] Footprint chart type value.*/
        CHARTFOOTPRINTCHARTTYPE = 1120,
        ///['Footprint field] Footprint chart type value name.*/
        CHARTFOOTPRINTCHARTTYPENAME = 1121,
        ///['Footprint field] Footprint show as percent value.*/
        CHARTFOOTPRINTSHOWPERCENT = 1122,
        ///['Footprint field] Delta type for foorprint chart type.*/
        SHOWDELTA = 1127,
        ///['Footprint field] Delta type name for delta type.*/
        DELTATYPENAME = 1128,
        ///['Footprint field] Delta type for delta chart type.*/
        DELTATYPE = 1129,
        ///['Footprint field] Delta breadown type for delta chart type.*/
        DELTABREAKDOWNTYPE = 1130,
        ///['Footprint field] Delta breadown type name for delta breadown type.*/
        DELTABREAKDOWNTYPENAME = 1131,
        ///['Footprint field] Build trend from ticks value.*/
        REQUESTBUILDTRENDFROMTICKS = 1132,
        ///['Footprint field] Resolution for delta bar size.*/
        DELTARESOLUTION = 1133,
        ///['Request Field] Chart service request */
            CHARTSERVICEREQUEST = 1140,
        ///['Request Field] Real Time request from Ticking databse*/
            REQUESTONDEMANDNORT = 1141,
        ///['Request Field] Status Line request */
            REQUESTSTATUSLINE = 1142,
        ///['Request Field] Real Time request from Tick database with option to build RT from History*/
            REQUESTONDEMANDNORTENABLEBUILDRTFROMHISTORY = 1143,
        ///['Request Field] Offline request */
            REQUESTOFFLINE = 1144,
        ///['Internal][Request build]                                                               */
            BUILDDAYFROMMINUTES = 1150,
        ///['Reposition returned dataset'] Direction that request is going.                         */
            DIRECTIONTYPE = 1160,
        ///['Internal][BarBuilder/Response.......'] The ID of the node the request was cloned from. */
            NEWID = 1161,
            /// <summary>
            /// An id that sits between NEWID and OFFSETBEFORETYPE.
            /// </summary>
            RETURNVALUEINT = 1162,
        ///['Reposition returned dataset'] Offset from current bar                                  */
            OFFSETBEFORETYPE = 1163,
        ///['Internal][Online] Type of bar being build online (only tick data has value)            */
            BARTYPE = 1164,
        ///['Internal][Online] Name of type of bar being build online                               */
            BARTYPENAME = 1165,
        /// <summary>
        /// TPO field.
        /// </summary>
            TPOBASEONRESOLUTION = 1180,
        /// <summary>
        /// TPO field. //Value in Hudrets, example 0.15 equal 15
        /// </summary>
            TPOBLOCKSIZE = 1181,
        /// <summary>
        /// TPO field.
        /// </summary>
            TPOBLOCKSIZERESOLUTION = 1182,
        /// <summary>
        /// TPO field.
        /// </summary>
            TPOPROFILEBUILDFROMRANGE = 1183,
        /// <summary>
        /// TPO field.
        /// </summary>
            TPOPROFILEBUILDFROMTIME = 1184,
        /// <summary>
        /// TPO field. TPO resolution
        /// </summary>
            TPORESOLUTION = 1188,
        /// <summary>
        /// TPO field. TPO resolution size
        /// </summary>
            TPORESOLUTIONSIZE = 1189
    }
    /// <summary>
    /// Status information for a requested transaction
    /// </summary>
    public enum TagTsTransactionStatus : uint
    {
        /// <summary>
        /// Transaction was completed without error
        /// </summary>
        Success=0x00000000,
        /// <summary>
        /// Transaction failed. Inspect request status details for more information
        /// </summary>
        Failed=0x00000001,
        /// <summary>
        /// Used internally by DataRouter to indicate a reset of a transaction (sometimes the case with chart service)
        /// </summary>
        Reset=0x00000002,
        /// <summary>
        /// Transaction is responding to an abort 
        /// </summary>
        Abort = 0x00000004,
        /// <summary>
        /// Transaction status. Kept here for backwards compatibility
        /// </summary>
        Valid = 0x00000000,
        /// <summary>
        /// Transaction status. Kept here for backwards compatibility
        /// </summary>
        Invalid = 0x00000008,
        /// <summary>
        /// Requested data exceeds the capacity allowed for a single request
        /// </summary>
        DataTooLarge = 0x00000010,
        /// <summary>
        /// Indicates that a TS_EVENT_EOD event has been received by a back-end data source
        /// </summary>
        EndOfHistory = 0x00000020,
        /// <summary>
        /// A single-bit flag in the low status range.
        /// </summary>
        History = 0x00000040,
        /// <summary>
        /// An attempt was made to do something to a symbol that is not in a given portfolio, 
        /// either because the symbol could not be found or the application does not own the portfolio
        /// </summary>
        SymbolNotInPortfolio = 0x00010000,
        /// <summary>
        /// An attempt was made to retrieve data from a data feed that is not connected. 
        /// The data feed should be called using the tsBrowseDdeDataUpdates or tsBrowseFtpDataUpdates command line compoenent.
        /// </summary>
        DataFeedNotConnected = 0x00020000,
        /// <summary>
        /// Either ADO library rejects symbol or not enough memory or just broken data received from a datafeed
        /// </summary>
        MemoryError = 0x00030000,
        /// <summary>
        /// Data feed connected but no data exists on the data feed for the requested exchange/symbol/datafeed combination
        /// </summary>
        NoDataAvailable = 0x00040000,
        /// <summary>
        /// Requested data query is not supported by the server that is connected
        /// </summary>
        ComandNotAvailable = 0x00050000,
        /// <summary>
        /// Data Route is off-line mode. Request for data from back-end data sources was rejected by the Data Router.
        /// </summary>
        DataFeedOfflineMode = 0x00060000,
        /// <summary>
        /// The news server is disconnected.
        /// </summary>
        NewsServerDisconnected = 0x00070000,
        /// <summary>
        /// Requested data query met cancelling criteria but the reason was the source of data has no available data.
        /// </summary>
        NotEnoughData = 0x00080000,
        /// <summary>
        /// TransactionProgress
        /// </summary>
        TransactionProgress = 0x10000000,
        /// <summary>
        /// ConnectionStatus
        /// </summary>
        ConnectionStatus = 0x20000000,
        /// <summary>
        /// StatusLine
        /// </summary>
        StatusLine = 0x40000000,
        /// <summary>
        /// Support
        /// </summary>
        Support = 0x80000000
    }
    /// <summary>
    /// Represents connection mode
    /// </summary>
    public enum TagTsmode : int
    {
        /// <summary>
        /// GALVITIX OnDemand mode
        /// </summary>
        TsOndemandMode = 0x10000000,
        /// <summary>
        /// GALVITIX Online mode
        /// </summary>
        TsOnlineMode = 0x20000000,
        /// <summary>
        /// GALVITIX OfflineDemand mode
        /// </summary>
        TsOfflinedemandMode = 0x30000000,
        /// <summary>
        /// GALVITIX Offline mode
        /// </summary>
        TsOfflineMode = 0x40000000
    }
}


namespace TsBaseEnums
{
    /// <summary>
    /// TagTsRequestType
    /// </summary>
    public enum TagRequestType : int
    {
        /// <summary>
        /// Reload definition for existing exchanges and symbols
        /// </summary>
        Reload = 1,
        /// <summary>
        /// Reload definition for existing exchanges and symbols after erasing definition
        /// </summary>
        ReloadEraseData = 64,
        /// <summary>
        /// Erase definition for existing exchanges and symbols in a portfolio
        /// </summary>
        ReloadEraseAllData = 128,
        /// <summary>
        /// Another version's names: load without erasing, erase only the requested data, erase all.
        /// </summary>
        tshrt_HistoryRequest_FireAndForget = Reload,
        tshrt_HistoryRequest_LoadPeriodic = ReloadEraseData,
        tshrt_HistoryRequest_LoadManual = ReloadEraseAllData,
        rqLoadNewData = Reload,
        rqFullReload = ReloadEraseData,
        rqBackupReload = ReloadEraseAllData
    }
    /// <summary>
    /// Represents TimeZone Types
    /// </summary>
    public enum TimeZoneTypes : int
    {
        /// <summary>
        /// Local
        /// </summary>
        Local = 0,
        /// <summary>
        /// Exchange time zone types.
        /// </summary>
        Exchange = 1,
        /// <summary>
        /// GMT
        /// </summary>
        GMT = 2
    }
    /// <summary>
    /// Represents resolution of the data
    /// </summary>
    public enum TagTsResolutions : int
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0, 
        /// <summary>
        /// Tick
        /// </summary>
        Tick = 1,
        /// <summary>
        /// Second
        /// </summary>
        Second = 9,
        /// <summary>
        /// Minute
        /// </summary>
        Minute = 2,
        /// <summary>
        /// Hour
        /// </summary>
        Hour = 3,
        /// <summary>
        /// Day
        /// </summary>
        Day = 4, 
        /// <summary>
        /// Week
        /// </summary>
        Week = 5,
        /// <summary>
        /// Month
        /// </summary>
        Month = 6,
        /// <summary>
        /// Year
        /// </summary>
        Year = 7,
        /// <summary>
        /// Collapes time scale
        /// </summary>
        Value = 8,
        /// <summary>
        /// Quarter
        /// </summary>
        Quarter = 10,
        /// <summary>
        /// Points
        /// </summary>
        Points = 11,
        /// <summary>
        /// PriceChange
        /// </summary>
        PriceChange = 12,
        /// <summary>
        /// OriginalPoints
        /// </summary>
        OriginalPoints = 13,
        /// <summary>
        /// PointAndFigure
        /// </summary>
        PointAndFigure = 14,
        /// <summary>
        /// Kagi
        /// </summary>
        Kagi = 15,
        /// <summary>
        /// LineBreak
        /// </summary>
        LineBreak = 16,
        /// <summary>
        /// Renko
        /// </summary>
        Renko = 17,
        /// <summary>
        /// HeikinAshi
        /// </summary>
        HeikinAshi = 18,
        /// <summary>
        /// FootPrint
        /// </summary>
        FootPrint = 19,
        /// <summary>
        /// CumDelta
        /// </summary>
        CumDelta = 20
    }
    /// <summary>
    /// ['Definition of categories.']
    /// Symbol categories. Current Version 9i
    /// </summary>
    public enum TagTsCategories : int
    {
        /// <summary>
        /// Nothing is 254 rather than 0, because 0 is already Futures. A zeroed category therefore
        /// means Futures, not unset.
        /// </summary>
        Nothing = 254,
        Futures = 0,
        Futures_Options = 1,
        Stocks = 2,
        Stock_Options = 3,
        Indexes = 4,
        Currency_Option = 5,
        Mutual_Fund = 6,
        Money_Market_Fund = 7,
        Index_Options = 8,
        Cash = 9,
        Bonds = 10,
        Spread = 11,
        Forex = 12,
        CPCSYMBOL = 13,
        Composites = 14,
        FUTUREROOT = 15,
        FUTUREOPTIONROOT = 16,
        STOCKOPTIONROOT = 17,
        Custom_Futures = 18,
        CMDTY = 19,
        Cryptocurrencies = 20,
        /// <summary>
        /// Another version's name for Nothing.
        /// </summary>
        tctInvalid = Nothing
    }
    /// <summary>
    /// Known field values that can be retrieved.
    /// For datafeed don't have its own handling a 'Bid' is returned as the ideal 'Last' since the 'Last' field is the most representative field.
    /// Every datafeed has its won custom handling to indicate which fields are returned when a user requests a "TRADE" value.
    /// </summary>
    public enum TagTsFields : int
    {
        /// <summary>
        /// Field codes start at 200 and are not consecutive, since BestBid is 254 and
        /// ImpliedVolatility is 279.
        /// </summary>
        BidField = 200,
        /// "Trade", "Last" or "Settle"
        TradeField = 201,
        /// "Ask" or "Offer"
        AskField = 202,
        /// "Corporate Exchange Information"
        SplitField = 203,
        /// "Corporate Exchange Information"
        DistributionField = 204,
        /// "Price Multiplier"
        PriceMultiplierField = 205,
        /// "Volume Multiplier"
        VolumeMultiplierField = 206,
        /// "Best ask/bid field according commodity and exchange combination"
        BestBidField = 254,
        /// "Best ask/bid field according commodity and exchange combination"
        BestAskField = 255,
        /// "Field that represents an implied volatility of format option symbols"
        ImpliedVolatilityField = 279
    }
}
