// The enums that 032 uses and its own copy lacked, as 046_eltavio holds them (same values).
namespace CSGeneratorEnums
{
    /// <summary>
    /// Numeric codes are fixed and may be persisted or exchanged. Changing an existing value breaks
    /// stored settings, so add new members rather than renumbering.
    /// </summary>
    public enum EPositionLimitType
    {
        ELT_TheOrder = 2,
        ELT_DifferentOrder = 1
    }

    /// <summary>
    /// Values line up one-to-one with ETraderEmulateOrderParam (0 Native … 4 TradeM), so a plain
    /// integer cast converts between the two. Keep both enums in step.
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
    /// ETradeSizeMode starts at 0 but ETradeSizeType starts at 1. Converting between them needs an
    /// offset of one, e.g. eDollarsPerTrade 1 ↔ ETST_DollarPerTrade 2, not a direct cast.
    /// </summary>
    public enum ETradeSizeMode
    {
        ePercentOfEquity = 2,
        eDollarsPerTrade = 1,
        eFixedShares = 0
    }

    public enum ETradeSizeType
    {
        ETST_PercentOfEquity = 3,
        ETST_DollarPerTrade = 2,
        ETST_FixedContracts = 1
    }

    public enum EUIElementType
    {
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
    /// Buy and Sell occupy the low two bits. eMTPA_OA_Mask (3) extracts the side from a value that
    /// also carries IgnoreEmulator (4) or TestOrder (8). Example: 1|8 = 9 is a test buy, and 9
    /// &amp; 3 = 1.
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
    /// -1 marks a value that cannot be mapped, distinct from 0, which means no time-in-force was
    /// given.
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

    /// <summary>
    /// The status code lives in the low byte. Mask with eMTPA_OrdrsStatusMask (255) before
    /// comparing, because eMTPA_OS_InternalFlag (256) may be ORed on top. Example: 256|3 = 259, and
    /// 259 &amp; 255 = 3 (Filled).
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

    /// <summary>
    /// Numbering differs from MTPA_OrdrsStatus (Filled is 5 here, 3 there), so mapping between them
    /// must go member by member. osLAST is an upper bound for iteration, not a real state.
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
    /// Values are neither sequential nor ordered by meaning. Compare only for equality with a named
    /// member, and never by range.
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

    /// <summary>
    /// e2_typeEmpty (255) stands apart from the contiguous 0–5 view types. Range checks over view
    /// types must exclude it.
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

    /// <summary>
    /// TS_CATEGORY_Count (21) is one past the highest real category, for sizing arrays.
    /// TS_CATEGORY_NOTHING (254) lies outside that range, so index by category only after excluding
    /// it.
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

    public enum EBrakeStrategyEvent
    {
        EBSE_DeletePriceSeria,
        EBSE_ReloadPriceSeria,
        EBSE_PlayBack,
        EBSE_PriceSeriaHistory,
        EBSE_ChangeTimeZone,
        EBSE_TPOEvent,
        EBSE_ChangeSeriaRequest,
        EBSE_DeleteChart
    }

    public enum ECalcContractMode
    {
        eCCM_Default,
        eCCM_Variable
    }

    public enum ECancelCloseATMode
    {
        /// <summary>
        /// The values are not in declaration order: -1 shows the dialog, 1 cancels and 0 does not.
        /// </summary>
        eCMShowDlg = -1,
        eCMCancelClose = 1,
        eCMNotCancelClose = 0
    }

    public enum ECloseATOnEnvironmentProblems
    {
        eCATEnv_DoNothingOnProblems,
        eCATEnv_ShowDlg,
        eCATEnv_NotShowDlg
    }

    public enum ECommissionType
    {
        ECT_PerTrade = 1,
        ECT_PerContract
    }

    public enum EExitStrategiesMode
    {
        FirstPositionThenOrders,
        AllPosition,
        AllOrders
    }

    public enum EGroupContentFromHistoryOrder
    {
        None = 0,
        UserInterface,
        ATEngine,
        TradingServer,
        TradingPlugin,
        Brokerage
    }

    public enum EIOGCalculationMode
    {
        eIOGCM_Disabled,
        eIOGCM_LimitSame,
        eIOGCM_LimitAll,
        eIOGCM_AllowAll,
        eIOGCM_CMP
    }

    public enum EIOGType
    {
        IOG_LimitSameSignal,
        IOG_LimitAllSignals,
        /// <summary>
        /// IOG_Default equals IOG_LimitAllSignals (1), and IOG_NoLimit follows as 2.
        /// </summary>
        IOG_Default = 1,
        IOG_NoLimit
    }

    /// <summary>
    /// An order type packs separate fields into bit ranges. Entry/exit uses bits 0-3, buy/sell bits
    /// 8-11, category bits 16-19, special order bits 20-23 and exit type bits 24-27. Read a field
    /// by masking and then shifting by its offset. For example, (EOT_Market &amp; EOT_CategoryMask)
    /// &gt;&gt; 16 is 3.
    /// </summary>
    public enum EMCOrderType
    {
        EOT_Buy = 256,
        EOT_Sell = 512,
        /// <summary>
        /// The Long and Short names alias Buy and Sell and share their values and bits.
        /// </summary>
        EOT_Long = 256,
        EOT_Short = 512,
        EOT_Entry = 1,
        EOT_Limit = 131072,
        EOT_Stop = 65536,
        /// <summary>
        /// Category codes are whole values, not single flags. Market (3 &lt;&lt; 16) is Stop |
        /// Limit numerically, so compare the masked category for equality rather than testing a
        /// bit.
        /// </summary>
        EOT_Market = 196608,
        EOT_Close = 262144,
        EOT_Range = 327680,
        EOT_StopLimit = 393216,
        EOT_EntryExitLeftShiftBitsOffset = 0,
        EOT_BuySellLeftShiftBitsOffset = 8,
        EOT_LongShortLeftShiftBitsOffset = 8,
        EOT_CategoryLeftShiftBitsOffset = 16,
        EOT_SpecOrderBreakEven = 1048576,
        EOT_SpecOrderDollarTrailing = 2097152,
        EOT_SpecOrderExitOnClose = 3145728,
        EOT_SpecOrderPercentTrailing = 4194304,
        EOT_SpecOrderProfitTargetStopLoss = 5242880,
        EOT_SpecOrderNetPosition = 6291456,
        EOT_SpecOrderBreakEvenPt = 7340032,
        EOT_SpecOrderTrailingStopPt = 8388608,
        EOT_SpecOrderPercentTrailingPt = 9437184,
        EOT_SpecOrderProfitTargetStopLossPt = 10485760,
        EOT_SpecOrdersLeftShiftBitsOffset = 20,
        EOT_ExitTypeAll = 16777216,
        EOT_ExitTypeFromEntry = 33554432,
        EOT_ExitTypeTotal = 50331648,
        EOT_ExitTypeFromEntryIndex = 67108864,
        EOT_ExitTypeTotalFromEntry = 83886080,
        EOT_ExitTypeLeftShiftBitsOffset = 24,
        /// <summary>
        /// Combined values add a side and an action. For example, EOT_BuyEntry is 256 + 1 = 257.
        /// </summary>
        EOT_BuyEntry = 257,
        EOT_SellEntry = 513,
        EOT_LongEntry = 257,
        EOT_ShortEntry = 513,
        EOT_BuyExit = 258,
        EOT_SellExit = 514,
        EOT_LongExit = 258,
        EOT_ShortExit = 514,
        EOT_Exit = 2,
        EOT_EntryExitMask = 15,
        EOT_BuySellMask = 3840,
        EOT_LongShortMask = 3840,
        EOT_CategoryMask = 983040,
        EOT_SpecOrdersMask = 15728640,
        EOT_ExitTypeMask = 251658240,
        EOT_TypeMask = 3855,
        /// <summary>
        /// EOT_Unknown and EOT_Category equal EOT_CategoryMask (15 &lt;&lt; 16), which is the
        /// highest category code.
        /// </summary>
        EOT_Unknown = 983040,
        /// <summary>
        /// This value sets the top four bits (28-31), above every other field.
        /// </summary>
        EOT_TestOrder = -268435456,
        EOT_Category = 983040
    }

    public enum EMarketPosSyncDlgShowMode
    {
        eMPSDSM_ShowDlg,
        eMPSDSM_DontShowDlg_UseFlat,
        eMPSDSM_DontShowDlg_UseChartMP,
        eMPSDSM_ShowDlgAlways,
        eMPSDSM_DontShowDlg_GetBrokerMP,
        eMPSDSM_DontShowDlg_DynamicTradingAssignLast
    }

    public enum EOptimizeStatus
    {
        OS_STARTED,
        OS_INITIALIZED,
        OS_SUCCESSED,
        OS_FAILED,
        OS_ABORTED
    }

    public enum EOrderStates
    {
        /// <summary>
        /// Values are listed out of numeric order, so iterating the enum is not a state sequence.
        /// The numbers from 9 to 10 are not used.
        /// </summary>
        eOS_PreChanged = 8,
        eOS_PreCancelled = 6,
        eOS_PartiallyFilled = 7,
        eOS_Rejected = 4,
        eOS_Filled = 3,
        eOS_Cancelled = 2,
        eOS_Test = 11,
        eOS_Submitted = 1,
        eOS_PreSubmitted = 0,
        eOS_Sent = 5
    }

    public enum EOrdersPackType
    {
        eOPT_Market,
        eOPT_Priced,
        eOPT_Directly
    }

    public enum EPopupWindowIcon
    {
        ePWI_Default,
        ePWI_Error,
        ePWI_Warning,
        ePWI_Question,
        ePWI_Information
    }

    public enum MTPA_RTPriceType
    {
        eMTPA_RTPT_Trade = 2,
        eMTPA_RTPT_Bid = 1,
        eMTPA_RTPT_Ask = 0
    }

    public enum eCurrMode
    {
        eCMConvertPnL = 1,
        eCMConvertPrice = 0
    }

    public enum EOrdersProcessingBasis
    {
        eOPB_PerPositionBasis,
        eOPB_PerTradeBasis
    }
}
