/*
 * Declares plain int-backed enums for orders, positions, bars, symbols, connections, studies and
 * UI actions; none has behaviour of its own. Most are sequential codes starting at 0 or 1. Several
 * are bit sets, with powers of two and sometimes a mask member, meant to be joined with | and
 * tested with &. A few give one number two names. None carries [Flags], so a combined value that
 * matches no member prints as a bare number. Some like-named families in different enums share
 * numbers and others are offset, so each cast between them needs checking.
 */
namespace CSGeneratorEnums
{
    /// <summary>
    /// There is no member for 0, so default(EPositionLimitType) and an unset field hold 0, which
    /// matches neither name.
    /// </summary>
    public enum EPositionLimitType
    {
        ELT_TheOrder = 2,
        ELT_DifferentOrder = 1
    }

    /// <summary>
    /// Numbers and meanings line up one to one with ETraderEmulateOrderParam further down, so a
    /// cast between the two keeps the emulation mode.
    /// </summary>
    public enum EPriceOrdersEmulation
    {
        EmulatetradeM = 4,
        EmulateBidAskM = 3,
        EmulateTrade = 2,
        EmulateBidAsk = 1,
        Native = 0
    }

    public enum EPyramidingOptions
    {
        eAllowSame = 2,
        eAllowDifferent = 1,
        eNoPyramiding = 0
    }

    /// <summary>
    /// eConfirmed is 0, so a default or zeroed value reads as confirmed, not as not confirmed.
    /// </summary>
    public enum ERemoveConfirmationDlgResults
    {
        eNotConfirmed = 1,
        eConfirmed = 0
    }

    public enum EResolveCode
    {
        RC_ResolveErrorLengthError = 3,
        RC_ResolveInProgress = 2,
        RC_ResolveError = 1,
        RC_ResolveSuccess = 0
    }

    /// <summary>
    /// eResolveInProgress is 0, so a freshly defaulted result reads as still in progress; only
    /// eResolveSuccFinished (1) marks a finished success.
    /// </summary>
    public enum EResolveResult
    {
        eResolveRecalcEvnt = 12,
        eResolveSwitchOffExtendedMode = 11,
        eResolveWaitForAnotherData = 10,
        eResolveRepeateCalc = 9,
        eResolveNotEnoughtSeriesLength = 8,
        eResolveRecalculate = 7,
        eResolveIgnore = 6,
        eResolveException = 5,
        eResolveError = 4,
        eResolveDataStreamGuard = 3,
        eResolveBarsBack = 2,
        eResolveSuccFinished = 1,
        eResolveInProgress = 0
    }

    public enum ESignalIOGSetting
    {
        eSIOGS_EnableNoLimit = 3,
        eSIOGS_EnableLimitAllSignals = 2,
        eSIOGS_EnableLimitSameSignal = 1,
        eSIOGS_Disable = 0
    }

    public enum EStudyEvents
    {
        ESE_ChangeStyle = 6,
        ESE_CalculateErrorLengthError = 5,
        ESE_VerifyError = 4,
        ESE_VerifySuccess = 3,
        ESE_QueryForVerify = 2,
        ESE_CalculateError = 1,
        ESE_CalculateSuccess = 0
    }

    public enum ETM_ATMStrategyType
    {
        ATMStrategyStopLimitExecutor = 17,
        ATMPlaceLimitOrderExecutor = 16,
        ATMPlaceStopOrderExecutor = 15,
        ATMPlaceOrderExecutor = 14,
        ATMExistingOrderExecutor = 13,
        ATMStrategyMASTER = 12,
        ATMStrategyProfitTarget = 11,
        ATMStrategyStopLoss = 10,
        ATMStrategyTrailingStop = 9,
        ATMStrategyBreakEven = 8,
        ATMStrategyBrackets = 7,
        ATMStrategyBOutFadeShort = 6,
        ATMStrategyBOutFadeLong = 5,
        ATMStrategyFade = 4,
        ATMStrategyBreakOut = 3,
        ATMStrategyStopLimit = 2,
        ATMStrategyLimit = 1,
        ATMStrategyStop = 0
    }

    /// <summary>
    /// Each member except MASK_NONE is a single bit, so options combine freely: MASK_BaseSeries |
    /// MASK_UpdateOnEveryTick is 1 + 4 = 5, and (5 &amp; MASK_BarRef) == 0 shows BarRef is off.
    /// </summary>
    public enum ETechniquePropMask
    {
        MASK_UseFreshSnapOnAdditionalDS = 64,
        MASK_GordonLamCalc = 32,
        MASK_SkipIdenticalTicks = 16,
        MASK_CalcRealTimeAsHistory = 8,
        MASK_UpdateOnEveryTick = 4,
        MASK_BarRef = 2,
        MASK_BaseSeries = 1,
        MASK_NONE = 0
    }

    /// <summary>
    /// Bottom shares 1 with Right and Top shares 0 with Left, so ToString on 1 or 0 may return
    /// either name. Compare values, not names.
    /// </summary>
    public enum ETextAlignType
    {
        DTA_Centred = 2,
        DTA_Bottom = 1,
        DTA_Right = 1,
        DTA_Top = 0,
        DTA_Left = 0
    }

    /// <summary>
    /// Same three sizing modes as ETradeSizeType below, but numbered from 0 instead of 1. A direct
    /// cast shifts the meaning: ePercentOfEquity (2) cast to ETradeSizeType becomes
    /// ETST_DollarPerTrade.
    /// </summary>
    public enum ETradeSizeMode
    {
        ePercentOfEquity = 2,
        eDollarsPerTrade = 1,
        eFixedShares = 0
    }

    /// <summary>
    /// Starts at 1, so 0 (the default) names no sizing type.
    /// </summary>
    public enum ETradeSizeType
    {
        ETST_PercentOfEquity = 3,
        ETST_DollarPerTrade = 2,
        ETST_FixedContracts = 1
    }

    public enum ETraderEmulateOrderParam
    {
        eTEO_TradeM = 4,
        eTEO_BidAskM = 3,
        eTEO_Trade = 2,
        eTEO_BidAsk = 1,
        eTEO_Native = 0
    }

    public enum EUIElementType
    {
        eEnableSymbol = 10,
        eStopSymbol = 9,
        eClosePosition = 8,
        eMouseClick = 7,
        eUICtxMenu = 6,
        eUIClosePositionBtn = 5,
        eUIResumeBtn = 4,
        eUIPauseBtn = 3,
        eUIToolBar = 2,
        eUIMenu = 1,
        eUIHotKey = 0
    }

    public enum EnumOptimizationTimeType
    {
        eOptTime_Manualy = 5,
        eOptTime_Hours = 4,
        eOptTime_Minutes = 3,
        eOptTime_Sessionly = 2,
        eOptTime_Daily = 1,
        eOptTime_Once = 0
    }

    /// <summary>
    /// Codes start at 1, and 0 matches no event.
    /// </summary>
    public enum Event
    {
        TE_User = 5,
        TE_FinishChange = 4,
        TE_QueryForChange = 3,
        TE_Destory = 2,
        TE_Resolved = 1
    }

    public enum FXButton
    {
        FXButton_Sell = 1,
        FXButton_Buy = 0
    }

    public enum FormatObjectsItemsActionList
    {
        FOIA_SignalFixPriorities = 12,
        FOIA_SignalPriority = 11,
        FOIA_OrderMonitor = 10,
        FOIA_StrategyOptimize = 9,
        FOIA_StrategyProps = 8,
        FOIA_SignalMoveDown = 7,
        FOIA_SignalMoveUp = 6,
        FOIA_TechOpenScript = 5,
        FOIA_Status = 4,
        FOIA_Lock = 3,
        FOIA_Remove = 2,
        FOIA_Add = 1,
        FOIA_Format = 0
    }

    public enum LIB_UNAVAILABLE_REASON
    {
        LIB_UR_NONE_REGULAR_CHART = 3,
        LIB_UR_CUSTOM_FUTURES = 2,
        LIB_UR_PLAYBACK = 1,
        LIB_UR_NONE = 0
    }

    public enum MTPA_AccountAttribites
    {
        eMTPA_AA_AvailableForTrade = 8,
        eMTPA_AA_MarginPrcnt = 7,
        eMTPA_AA_Margin = 6,
        eMTPA_AA_EquityPrcnt = 5,
        eMTPA_AA_BalancePrcnt = 4,
        eMTPA_AA_OpenPL = 3,
        eMTPA_AA_Equity = 2,
        eMTPA_AA_Balance = 1,
        eMTPA_AA_None = 0
    }

    /// <summary>
    /// States step by 256, and Connected (768) is 256 | 512, holding both bits of the other two. A
    /// bit test with &amp; on Disconnected or Connecting also matches Connected, so the states are
    /// told apart by equality.
    /// </summary>
    public enum MTPA_ConnectionState
    {
        eMTPA_CS_Connected = 768,
        eMTPA_CS_Connecting = 512,
        eMTPA_CS_Disconnected = 256
    }

    /// <summary>
    /// Only negative sentinels are named; non-negative numbers of this type fall outside every
    /// member.
    /// </summary>
    public enum MTPA_ETraderID
    {
        eMTPA_TraderID_ManualTrader = -2,
        eMTPA_TraderID_None = -1
    }

    public enum MTPA_ErrorCodes
    {
        eMTPA_EC_ConnectionLost = 2,
        eMTPA_EC_ConnectionError = 1,
        eMTPA_EC_Success = 0
    }

    /// <summary>
    /// Members named as in tagTSCATEGORIES carry its numbers (FOREX is 12 in both), so those casts
    /// keep meaning. 13, 15, 16 and 17 have no member here, and 18 has a different name.
    /// </summary>
    public enum MTPA_MCSymbolCategories
    {
        eMTPA_MCSC_CRYPTO = 20,
        eMTPA_MCSC_CMDTY = 19,
        eMTPA_MCSC_CUSTOM_FUTURES = 18,
        eMTPA_MCSC_COMPOSITE = 14,
        eMTPA_MCSC_FOREX = 12,
        eMTPA_MCSC_SPREAD = 11,
        eMTPA_MCSC_BOND = 10,
        eMTPA_MCSC_CASH = 9,
        eMTPA_MCSC_INDEXOPTION = 8,
        eMTPA_MCSC_MONEYMKTFUND = 7,
        eMTPA_MCSC_MUTUALFUND = 6,
        eMTPA_MCSC_CURROPTION = 5,
        eMTPA_MCSC_INDEX = 4,
        eMTPA_MCSC_STOCKOPTION = 3,
        eMTPA_MCSC_STOCK = 2,
        eMTPA_MCSC_FUTUREOPTION = 1,
        eMTPA_MCSC_FUTURE = 0
    }

    /// <summary>
    /// Numbers 0 to 14 match tagTSCURRENCY member for member, with NONE at 0 in both.
    /// </summary>
    public enum MTPA_MCSymbolCurrency
    {
        eMTPA_MCSC_ZAR = 14,
        eMTPA_MCSC_TRY = 13,
        eMTPA_MCSC_SGD = 12,
        eMTPA_MCSC_SEK = 11,
        eMTPA_MCSC_NOK = 10,
        eMTPA_MCSC_JPY = 9,
        eMTPA_MCSC_HKD = 8,
        eMTPA_MCSC_CHF = 7,
        eMTPA_MCSC_CAD = 6,
        eMTPA_MCSC_NZD = 5,
        eMTPA_MCSC_GBP = 4,
        eMTPA_MCSC_AUD = 3,
        eMTPA_MCSC_EUR = 2,
        eMTPA_MCSC_USD = 1,
        eMTPA_MCSC_NONE = 0
    }

    public enum MTPA_MessageType
    {
        eMTPA_MT_Error = 2,
        eMTPA_MT_Warning = 1,
        eMTPA_MT_Information = 0
    }

    /// <summary>
    /// Single-bit fields that can be joined: Price | Quantity is 1 + 2 = 3, and Quantity |
    /// TimeInForce is 2 + 8 = 10.
    /// </summary>
    public enum MTPA_ModifiableOrderFields
    {
        eMTPA_MOF_TimeInForce = 8,
        eMTPA_MOF_Category = 4,
        eMTPA_MOF_Quantity = 2,
        eMTPA_MOF_Price = 1
    }

    public enum MTPA_OCOGroupType
    {
        eMTPA_OCOGT_ReduceSize = 1,
        eMTPA_OCOGT_CancellOthers = 0
    }

    /// <summary>
    /// The low two bits hold the side (Buy 1, Sell 2), read with eMTPA_OA_Mask (3). IgnoreEmulator
    /// (4) and TestOrder (8) sit above the mask as extra flags. For example 2 | 4 = 6 is a sell
    /// that ignores the emulator, and 6 &amp; 3 = 2 recovers Sell.
    /// </summary>
    public enum MTPA_OrdrActn
    {
        eMTPA_OA_TestOrder = 8,
        eMTPA_OA_IgnoreEmulator = 4,
        eMTPA_OA_Mask = 3,
        eMTPA_OA_Sell = 2,
        eMTPA_OA_Buy = 1
    }

    public enum MTPA_OrdrCtgry
    {
        eMTPA_OC_MarketRange = 5,
        eMTPA_OC_StopLimit = 4,
        eMTPA_OC_Limit = 3,
        eMTPA_OC_Stop = 2,
        eMTPA_OC_Market = 1,
        eMTPA_OC_Unsupported = 0
    }

    /// <summary>
    /// eMTPA_TIF_Unsupported is -1, below the 0 used for UNSPECIFIED, so a range check starting at
    /// 0 leaves it out.
    /// </summary>
    public enum MTPA_OrdrTimeInForce
    {
        eMTPA_TIF_AON = 6,
        eMTPA_TIF_FOK = 5,
        eMTPA_TIF_IOC = 4,
        eMTPA_TIF_GTD = 3,
        eMTPA_TIF_GTC = 2,
        eMTPA_TIF_DAY = 1,
        eMTPA_TIF_UNSPECIFIED = 0,
        eMTPA_TIF_Unsupported = -1
    }

    public enum MTPA_OrdrType
    {
        eMTPA_OT_Exit = 2,
        eMTPA_OT_Entry = 1
    }

    public enum MTPA_OrdrsProcessingBasis
    {
        eMTPA_OPB_PerTradeBasis = 1,
        eMTPA_OPB_PerPositionBasis = 0
    }

    /// <summary>
    /// The low byte carries the status code, read with eMTPA_OrdrsStatusMask (255), and bit 256 is
    /// a separate internal flag. For example 256 | 3 = 259, and 259 &amp; 255 = 3 gives Filled;
    /// comparing 259 with Filled directly fails.
    /// </summary>
    public enum MTPA_OrdrsStatus
    {
        eMTPA_OS_InternalFlag = 256,
        eMTPA_OrdrsStatusMask = 255,
        eMTPA_OS_Test = 11,
        eMTPA_OS_Ignored = 9,
        eMTPA_OS_PreModified = 8,
        eMTPA_OS_PartiallyFilled = 7,
        eMTPA_OS_PreCancelled = 6,
        eMTPA_OS_Sent = 5,
        eMTPA_OS_Rejected = 4,
        eMTPA_OS_Filled = 3,
        eMTPA_OS_Cancelled = 2,
        eMTPA_OS_Submitted = 1,
        eMTPA_OS_PreSubmitted = 0
    }

    public enum MTPA_PluginProperties
    {
        eMTPA_PP_DataFeed = 0
    }

    public enum MTPA_PositionAttribites
    {
        eMTPA_PA_RealizedPL = 4,
        eMTPA_PA_OpenPL = 3,
        eMTPA_PA_AvgEntryPrice = 2,
        eMTPA_PA_MarketPositionValue = 1
    }

    public enum MTPA_RTPriceType
    {
        eMTPA_RTPT_Trade = 2,
        eMTPA_RTPT_Bid = 1,
        eMTPA_RTPT_Ask = 0
    }

    /// <summary>
    /// eMTPA_SF_ALL is -1, which in two's complement has every bit set, so ALL &amp; any field
    /// returns that field. The other members are single bits from 1 to 512.
    /// </summary>
    public enum MTPA_SymbolFields
    {
        eMTPA_SF_Currency = 512,
        eMTPA_SF_Multiplier = 256,
        eMTPA_SF_StrikePrice = 128,
        eMTPA_SF_PutOrCall = 64,
        eMTPA_SF_Expiry = 32,
        eMTPA_SF_Category = 16,
        eMTPA_SF_Description = 8,
        eMTPA_SF_Exchange = 4,
        eMTPA_SF_Root = 1,
        eMTPA_SF_ALL = -1
    }

    public enum MTPA_TraderProperties
    {
        eMTPA_TP_Account = 0
    }

    /// <summary>
    /// Single-bit items: Positions | Orders is 1 + 4 = 5.
    /// </summary>
    public enum MTPA_UpdatableItems
    {
        eMTPA_UI_Orders = 4,
        eMTPA_UI_Accounts = 2,
        eMTPA_UI_Positions = 1
    }

    public enum MTPA_ePluginInfo
    {
        eMTPA_PI_IsOrderIDsFromBroker = 1
    }

    public enum ManageProfilesButtonID
    {
        SymbolMappingBtn = 9,
        RenameBtn = 8,
        RemoveBtn = 7,
        NewBtn = 6,
        ActivateBtn = 5,
        ConnectBtn = 4,
        EditBtn = 3,
        CANCEL = 2,
        OK = 1
    }

    /// <summary>
    /// Codes run from 1 to 14, and osLAST (15) sits one past osTest. No member is 0.
    /// </summary>
    public enum OrderStatus
    {
        osLAST = 15,
        osTest = 14,
        osPartiallyFilled = 13,
        osPreChanged = 12,
        osLeaveBehind = 11,
        osUserIgnore = 10,
        osUnknown = 9,
        osRejected = 8,
        osCancelled = 7,
        osPreCancelled = 6,
        osFilled = 5,
        osAccepted = 4,
        osAborted = 3,
        osTransmitted = 2,
        osNew = 1
    }

    public enum SpecOrderMode
    {
        somStopPosition = 2,
        somStopContract = 1,
        somUnknown = 0
    }

    /// <summary>
    /// Members are neither in numeric order nor contiguous, so only equality with a named member is
    /// meaningful. default(eAuthorizeCodes) is 0, which is e2_AUTH_CODE_INVALID_ARGS.
    /// </summary>
    public enum eAuthorizeCodes
    {
        e2_AUTH_CODE_UNDEFINED = 65520,
        e2_AUTH_CODE_INTERNAL_ERROR = 65484,
        e2_AUTH_CODE_UPDATE_AVAILABLE = 65515,
        e2_AUTH_CODE_OFFLINE_EXPIRED = 65504,
        e2_AUTH_CODE_SVR_NO_ACCESS = 65518,
        e2_AUTH_CODE_PING_DISPLACED = 3841,
        e2_AUTH_CODE_PING_EXPIRED = 1793,
        e2_AUTH_CODE_PING_REMOVED = 769,
        e2_AUTH_CODE_PING_TIMEOUT = 257,
        e2_AUTH_CODE_PING_INVALID_ARGS = 256,
        e2_AUTH_CODE_LIC_EXCEEDED = 121,
        e2_AUTH_CODE_EXPIRATE_OVER = 57,
        e2_AUTH_CODE_REG_INVALID = 27,
        e2_AUTH_CODE_REG_NOT_FOUND = 11,
        e2_AUTH_CODE_TRIAL_EXPIRED = 3,
        e2_AUTH_CODE_INVALID_ARGS = 0,
        e2_AUTH_CODE_PING_SUCCESS = 7937,
        e2_AUTH_CODE_INVALID_REG_TRIAL = 31,
        e2_AUTH_CODE_INVALID_PWD_TRIAL = 15,
        e2_AUTH_CODE_TRIAL_SUCCESS = 7,
        e2_AUTH_CODE_USER_SUCCESS = 249
    }

    public enum eCurrMode
    {
        eCMConvertPnL = 1,
        eCMConvertPrice = 0
    }

    public enum eOffsetMode
    {
        eOffsetModeOffset = 1,
        eOffsetModePrice = 0
    }

    public enum eOffsetType
    {
        eOffsetAsPercent = 3,
        eOffsetAsCash = 2,
        eOffsetAsPoints = 1,
        eOffsetAsDeltaPrice = 0
    }

    public enum ePrepareModifyRes
    {
        ePMSEqual = 2,
        ePMSModified = 1,
        ePMSFinalized = 0
    }

    public enum eViewCommands
    {
        e2_cmdContent = 0
    }

    /// <summary>
    /// e2_typeEmpty is 255, apart from the 0 to 5 run of real view types, so a check that a value
    /// is at most 5 rejects it.
    /// </summary>
    public enum eViewTypes
    {
        e2_typeEmpty = 255,
        e2_typeForexBoard = 5,
        e2_typeTime_And_Sales = 4,
        e2_typeDOM = 3,
        e2_typeATPT = 2,
        e2_typeScanner = 1,
        e2_typeCharting = 0
    }

    public enum tagBBQueryError
    {
        TS_BB_QUERY_NCT_NONE_DAYS_BASED = 3,
        TS_BB_QUERY_NONE_BREAK_ON_SESSION_ERROR = 2,
        TS_BB_QUERY_UNKNOWN_ERROR = 1,
        TS_BB_QUERY_NO_ERROR = 0
    }

    public enum tagTIMEZONE
    {
        EXCHANGE_TIME_ZONE = 2,
        GMT_TIME_ZONE = 1,
        LOCAL_TIME_ZONE = 0
    }

    /// <summary>
    /// Mixes bit flags spread across the int. TS_BAR_TRADE_MASK (63488) is exactly the five trade
    /// bits 2048 + 4096 + 8192 + 16384 + 32768, so status &amp; TS_BAR_TRADE_MASK isolates where
    /// the trade printed relative to bid and ask.
    /// </summary>
    public enum tagTSBARSTATUS
    {
        TS_BAR_TRADE_MASK = 63488,
        TS_BAR_TRADE_BETWEEN_ASK_BID = 32768,
        TS_BAR_TRADE_BELOW_BID = 16384,
        TS_BAR_TRADE_ABOVE_ASK = 8192,
        TS_BAR_TRADE_BID = 4096,
        TS_BAR_TRADE_ASK = 2048,
        TS_BAR_TREND_DOWN = 131072,
        TS_BAR_TREND_UP = 65536,
        TS_BAR_TECH_BAR = 268435456,
        TS_BAR_REST_HISTORY = 67108864,
        TS_BAR_GAP = 33554432,
        TS_BAR_UPDATE_CORRECTION = 64,
        TS_BAR_TIME_WITH_MKS = 32,
        TS_BAR_END_OF_SESSION_CLOSE = 16,
        TS_BAR_HISTORY_RT_DATA = 512,
        TS_BAR_HISTORICAL_DATA = 4,
        TS_BAR_REAL_TIME_DATA = 2,
        TS_BAR_CLOSE = 8,
        /// <summary>
        /// TS_BAR_INSIDE is 0, so status &amp; TS_BAR_INSIDE is always 0 and cannot detect it; it
        /// can only mean that neither the open nor the close bit is set.
        /// </summary>
        TS_BAR_INSIDE = 0,
        TS_BAR_OPEN = 1,
        TS_BAR_NONE = 256
    }

    public enum tagTSBARTYPE
    {
        TS_BAR_TYPE_BAR_EX = 3,
        TS_BAR_TYPE_BAR = 2,
        TS_BAR_TYPE_TICK = 1,
        TS_BAR_TYPE_NONE = 0
    }

    /// <summary>
    /// TS_CATEGORY_Count (21) is one past the highest real category (20), so it can size a table
    /// indexed by category. TS_CATEGORY_NOTHING (254) lies outside that range.
    /// </summary>
    public enum tagTSCATEGORIES
    {
        TS_CATEGORY_Count = 21,
        TS_CATEGORY_CRYPTO = 20,
        TS_CATEGORY_CMDTY = 19,
        TS_CATEGORY_FUTUREROLOVER = 18,
        TS_CATEGORY_STOCKOPTIONROOT = 17,
        TS_CATEGORY_FUTUREOPTIONROOT = 16,
        TS_CATEGORY_FUTUREROOT = 15,
        TS_CATEGORY_COMPOSITE = 14,
        TS_CATEGORY_CPCSYMBOL = 13,
        TS_CATEGORY_FOREX = 12,
        TS_CATEGORY_SPREAD = 11,
        TS_CATEGORY_BOND = 10,
        TS_CATEGORY_CASH = 9,
        TS_CATEGORY_INDEXOPTION = 8,
        TS_CATEGORY_MONEYMKTFUND = 7,
        TS_CATEGORY_MUTUALFUND = 6,
        TS_CATEGORY_CURROPTION = 5,
        TS_CATEGORY_INDEX = 4,
        TS_CATEGORY_STOCKOPTION = 3,
        TS_CATEGORY_STOCK = 2,
        TS_CATEGORY_FUTUREOPTION = 1,
        TS_CATEGORY_FUTURE = 0,
        TS_CATEGORY_NOTHING = 254
    }

    /// <summary>
    /// TS_CONNECTION_NOTHING is -1, below OFFLINE's 0, so default(tagTSCONNECTIONSTATUS) is
    /// OFFLINE, not NOTHING.
    /// </summary>
    public enum tagTSCONNECTIONSTATUS
    {
        TS_CONNECTION_NO_SYMBOL = 3,
        TS_CONNECTION_CONNECTING = 2,
        TS_CONNECTION_ONLINE = 1,
        TS_CONNECTION_OFFLINE = 0,
        TS_CONNECTION_NOTHING = -1
    }

    public enum tagTSCURRENCY
    {
        /// <summary>
        /// Shares 15 with TS_CURRENCY_COUNT, one past ZAR (14), so ToString on 15 may return either
        /// name.
        /// </summary>
        TS_CURRENCY_QM_IMPORT_UNINITIALIZED = 15,
        TS_CURRENCY_COUNT = 15,
        TS_CURRENCY_ZAR = 14,
        TS_CURRENCY_TRY = 13,
        TS_CURRENCY_SGD = 12,
        TS_CURRENCY_SEK = 11,
        TS_CURRENCY_NOK = 10,
        TS_CURRENCY_JPY = 9,
        TS_CURRENCY_HKD = 8,
        TS_CURRENCY_CHF = 7,
        TS_CURRENCY_CAD = 6,
        TS_CURRENCY_NZD = 5,
        TS_CURRENCY_GBP = 4,
        TS_CURRENCY_AUD = 3,
        TS_CURRENCY_EUR = 2,
        TS_CURRENCY_USD = 1,
        TS_CURRENCY_NONE = 0
    }

    /// <summary>
    /// Field codes are sparse (200 to 206, then 254, 255 and 279), so they cannot index a small
    /// array directly.
    /// </summary>
    public enum tagTSFIELDS
    {
        TS_IMPLIED_VOLATILITY_FIELD = 279,
        TS_BEST_ASK_FIELD = 255,
        TS_BEST_BID_FIELD = 254,
        TS_VOLUME_MULTIPLIER_FIELD = 206,
        TS_PRICE_MULTIPLIER_FIELD = 205,
        TS_DISTRIBUTION_FIELD = 204,
        TS_SPLIT_FIELD = 203,
        TS_ASK_FIELD = 202,
        TS_TRADE_FIELD = 201,
        TS_BID_FIELD = 200
    }

    /// <summary>
    /// Numbers do not follow time size: TS_RESOLUTION_SECOND is 9, not between TICK (1) and MINUTE
    /// (2). Comparing numbers says nothing about granularity; for example SECOND (9) &gt; DAY (4).
    /// </summary>
    public enum tagTSRESOLUTIONS
    {
        TS_RESOLUTION_CUMDELTA = 20,
        TS_RESOLUTION_FOOTPRINT = 19,
        TS_RESOLUTION_HEIKIN_ASHI = 18,
        TS_RESOLUTION_RENKO = 17,
        TS_RESOLUTION_LINE_BREAK = 16,
        TS_RESOLUTION_KAGI = 15,
        TS_RESOLUTION_POINT_AND_FUGURE = 14,
        TS_RESOLUTION_ORIGINAL_POINTS = 13,
        TS_RESOLUTION_PRICE_CHANGE = 12,
        TS_RESOLUTION_POINTS = 11,
        TS_RESOLUTION_QUARTER = 10,
        TS_RESOLUTION_VALUE = 8,
        TS_RESOLUTION_YEAR = 7,
        TS_RESOLUTION_MONTH = 6,
        TS_RESOLUTION_WEEK = 5,
        TS_RESOLUTION_DAY = 4,
        TS_RESOLUTION_HOUR = 3,
        TS_RESOLUTION_MINUTE = 2,
        TS_RESOLUTION_SECOND = 9,
        TS_RESOLUTION_TICK = 1,
        TS_RESOLUTION_UNKNOWN = 0
    }
}
