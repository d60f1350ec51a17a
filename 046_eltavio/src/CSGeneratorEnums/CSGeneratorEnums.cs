/*
 * Declares integer enumerations for bar positions, broker events and errors, order types and
 * states, alerts, drawings, auto-trading and backtesting modes. Most members take implicit values
 * that count up by one from zero or from the last explicit value, so inserting or reordering a
 * member changes the numbers of every member after it. Several enums are bit masks whose members
 * are combined with OR and tested with AND. EMCOrderType packs several independent fields into one
 * integer at fixed shift offsets. Some enums give two names the same value, which makes those
 * names interchangeable.
 */
namespace CSGeneratorEnums
{
    public enum BarPosition
    {
        bpOpen,
        bpIntrabar,
        bpClose
    };

    public enum EArrowDirection
    {
        EAD_Up,
        EAD_Down
    };

    /// <summary>
    /// Values start at 1 and run to 14 for btRealizedPL, so no member is 0 and
    /// default(BrokerEventType) matches none of them.
    /// </summary>
    public enum BrokerEventType
    {
        btOrderState = 1,
        btChangeMarketPosition,
        btMessage,
        btRealTimeTick,
        btMarketPositionValue,
        btChangeOpenProfit,
        btRealTimeTick2,
        btAccountField,
        btChangeAvgEntryPrice,
        btAccountsList,
        btAccountFieldEx,
        btChangeOpenProfit2,
        btBrokerPosition,
        btRealizedPL
    };

    /// <summary>
    /// The first four members are 0 through 3. The rest sit at 256, 512 and 768, which are 1, 2 and
    /// 3 shifted left by 8, and at 4096, which is 1 shifted left by 12.
    /// </summary>
    public enum BrokerErrorCode
    {
        be_Success = 0,
        be_ConnectionError,
        be_ConnectionLost,
        be_NoGlobal,
        be_NoConnection = 256,
        be_ConnectionInProgress = 512,
        be_ConnectionSuccess = 768,
        be_SwitchATOff = 4096
    };

    public enum CSignalFormatContainerACTIONS
    {
        FORMAT_ACTION,
        REMOVE_ACTION,
        STATUS_ACTION,
        ADD_ACTION,
        UP_ACTION,
        DOWN_ACTION,
        OPEN_ACTION,
        OPTIMIZE_STRATEGY,
        FORMAT_STRATEGY
    };

    public enum ConfirmResult
    {
        crOk,
        crIgnore,
        crAbort,
        crAtOff
    };

    /// <summary>
    /// There is no zero member: 65536 is 1 &lt;&lt; 16 and 131072 is 2 &lt;&lt; 16.
    /// </summary>
    public enum ConfirmType
    {
        ctNew = 65536,
        ctCancel = 131072
    };

    public enum EATActionReason
    {
        OrderPackageProcess,
        CorrectError,
        ReplaceToMarket,
        StopAT,
        ChangeMarketPositionOrder,
        ClosePosition,
        NewOrdersIsEmpty,
        PlaceMarketOrderCmd,
        ChartOrderExecuted,
        TickFromBroker,
        TickFromChart,
        OrderForReplaceAllreadyProcessed,
        OrderForReplaceNotFounded,
        DTApplyInputs
    };

    public enum EATMSResult
    {
        MarketPositionAsFlat,
        MarketPositionFromBroker,
        MarketPositionFromChart,
        MarketPositionAssignedByUser,
        DialogNotShownInSAModeBecauseBrokerPositionEqualChartPosition,
        DialogNotShownBecauseChartPositionIsFlat
    };

    public enum EAlgorithmGroup
    {
        AG_BRUTEFORCE,
        AG_GENETICALGORITHMS,
        /// <summary>
        /// AG_GROUPSCOUNT takes value 2, equal to the number of members declared before it.
        /// </summary>
        AG_GROUPSCOUNT
    };

    public enum EAudioType
    {
        AT_Beep = 1,
        AT_Sound,
        AT_Voice
    };

    public enum EAutoTradingMode
    {
        eATM_Async,
        eATM_Sync
    };

    public enum EBackTestingMode
    {
        eBT_Classic = 1,
        eBT_Extended
    };

    public enum EBackTestingOrderFillAssumptionMode
    {
        eBTOFA_Classic,
        eBTOFA_ExceedsLimitPrice
    };

    public enum EBackTestingOrderFillAssumptionTIF
    {
        eBTOFA_GTC,
        eBTOFA_DAY
    };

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
    };

    public enum ECalcContractMode
    {
        eCCM_Default,
        eCCM_Variable
    };

    /// <summary>
    /// Members are declared out of value order: eCMShowDlg is -1, eCMNotCancelClose is 0 and
    /// eCMCancelClose is 1, so only eCMNotCancelClose equals the default value.
    /// </summary>
    public enum ECancelCloseATMode
    {
        eCMShowDlg = -1,
        eCMCancelClose = 1,
        eCMNotCancelClose = 0
    };

    public enum EChangeCode
    {
        CC_Success,
        CC_Error
    };

    public enum ECloseATOnEnvironmentProblems
    {
        eCATEnv_DoNothingOnProblems,
        eCATEnv_ShowDlg,
        eCATEnv_NotShowDlg
    };

    public enum ECommissionType
    {
        ECT_PerTrade = 1,
        ECT_PerContract
    };

    public enum EDataNumber
    {
        EDN_FirstPriceSeries = 0,
        EDN_SelfNumber = -1
    };

    /// <summary>
    /// Values start at 1 and run to 6, so 0 is not a member.
    /// </summary>
    public enum EDataPlaybackEvents
    {
        eDPE_ConfigChanged = 1,
        eDPE_SwitchedOn,
        eDPE_SwitchedOff,
        eDPE_JumpToBar,
        eDPE_Annimation,
        eDPE_AnnimationComplete
    };

    public enum EDataPlaybackState
    {
        eDPS_Preparing = 1,
        eDPS_On,
        eDPS_Stoping,
        eDPS_Off
    };

    /// <summary>
    /// Values run from 100 to 105 in declaration order, so a zero-initialized field matches no
    /// member.
    /// </summary>
    public enum EDataSeriaConnectionStatus
    {
        EDSCS_Disconnected = 100,
        EDSCS_Connecting,
        EDSCS_WaitingForData,
        EDSCS_Connected,
        EDSCS_NoData,
        EDSCS_NoSymbol
    };

    /// <summary>
    /// Each member after MASK_NONE is a distinct power of two from 1 to 256, so members combine
    /// with OR. For example, MASK_EnableAlert | MASK_EnableAudio is 5, and a set contains a member
    /// when (set &amp; member) != 0.
    /// </summary>
    public enum EDlgAlertPropMask
    {
        MASK_NONE = 0,
        MASK_EnableAlert = 1,
        MASK_AlertType = 2,
        MASK_EnableAudio = 4,
        MASK_AudioType = 8,
        MASK_SoundFile = 16,
        MASK_SoundRepeat = 32,
        MASK_EnableVisual = 64,
        MASK_VisualTimeout = 128,
        MASK_EnableEmail = 256
    };

    public enum EDlgAlertType
    {
        DAT_OnClose = 1,
        DAT_Intrabar,
        DAT_OncePerBar
    };

    /// <summary>
    /// Codes are negative: -2 through -11 in declaration order, plus -112 for
    /// DEC_AddInOptimizeMode. No member is -1 or 0.
    /// </summary>
    public enum EDrawingErrorCode
    {
        DEC_InvalidIdentifier = -2,
        DEC_InvalidDataNumber = -3,
        DEC_InvalidArg = -4,
        DEC_SameBeginEnd = -5,
        DEC_Default = -6,
        DEC_AddError = -7,
        DEC_Pointer = -8,
        DEC_Previous = -9,
        DEC_TooManyTL = -10,
        DEC_TooManyText = -11,
        DEC_AddInOptimizeMode = -112
    };

    /// <summary>
    /// Values run from 1 to 7, so no member is 0.
    /// </summary>
    public enum EDrawingFindParam
    {
        DFP_CurrentTech = 1,
        DFP_OtherTechManual,
        DFP_OtherMeans,
        DFP_CurrentTechManual,
        DFP_OtherTech,
        DFP_AnyTech,
        DFP_Manual
    };

    /// <summary>
    /// All four members are negative, from -1 down to -4.
    /// </summary>
    public enum EDummyCPOI
    {
        eClosePostitionOrderIndex = -1,
        eAssumeInitialEntry = -2,
        eLLMarketOrder = -3,
        eLLChangeMPOrder = -4
    };

    public enum EEmulateOrderParam
    {
        eEORT_Native,
        eEORT_BidAsk,
        eEORT_Trade,
        eEORT_BidAskM,
        eEORT_TradeM
    };

    public enum EExitStrategiesMode
    {
        FirstPositionThenOrders,
        AllPosition,
        AllOrders
    };

    public enum EGroupContentFromHistoryOrder
    {
        None = 0,
        UserInterface,
        ATEngine,
        TradingServer,
        TradingPlugin,
        Brokerage
    };

    public enum EIOGCalculationMode
    {
        eIOGCM_Disabled,
        eIOGCM_LimitSame,
        eIOGCM_LimitAll,
        eIOGCM_AllowAll,
        eIOGCM_CMP
    };

    public enum EIOGType
    {
        IOG_LimitSameSignal,
        IOG_LimitAllSignals,
        /// <summary>
        /// IOG_Default explicitly reuses 1, so it is the same value as IOG_LimitAllSignals.
        /// IOG_NoLimit continues from it as 2, and IOG_LimitSameSignal is 0.
        /// </summary>
        IOG_Default = 1,
        IOG_NoLimit
    };

    /// <summary>
    /// eISP_AllPages is 7, the OR of Signals 1, Indicators 2 and Addons 4; eISP_None is 0.
    /// </summary>
    public enum EInsertStudyPage
    {
        eISP_None,
        eISP_Signals = 1,
        eISP_Indicators = 2,
        eISP_Addons = 4,
        eISP_AllPages = 7
    };

    /// <summary>
    /// eMCMT_None is -1, so the implicit members after it become 0, 1 and 2.
    /// </summary>
    public enum EMCMsgType
    {
        eMCMT_None = -1,
        eMCMT_Info,
        eMCMT_Warning,
        eMCMT_Error
    };

    /// <summary>
    /// eMCOS_Unknown is -1, so eMCOS_Filled through eMCOS_Test take 0 through 6.
    /// </summary>
    public enum EMCOrderState
    {
        eMCOS_Unknown = -1,
        eMCOS_Filled,
        eMCOS_Canceled,
        eMCOS_Accepted,
        eMCOS_Changed,
        eMCOS_PartiallyFilled,
        eMCOS_Rejected,
        eMCOS_Test
    };

    /// <summary>
    /// Packs one order description into bit fields: entry/exit in bits 0-3 (mask 15), buy/sell or
    /// long/short in bits 8-11 (mask 3840), category in bits 16-19 (mask 983040), special-order
    /// kind in bits 20-23 (mask 15728640) and exit type in bits 24-27 (mask 251658240). Each
    /// field's shift is given by its LeftShiftBitsOffset member.
    /// </summary>
    public enum EMCOrderType
    {
        /// <summary>
        /// Buy/Long and Sell/Short share the values 256 and 512, so they are aliases and cannot
        /// both appear as case labels in one switch.
        /// </summary>
        EOT_Buy = 256,
        EOT_Sell = 512,
        EOT_Long = 256,
        EOT_Short = 512,
        EOT_Entry = 1,
        /// <summary>
        /// Category values are numbers shifted by 16 (Stop 1, Limit 2, Market 3, Close 4, Range 5,
        /// StopLimit 6), not single bits. Read the category with (type &amp; EOT_CategoryMask) and
        /// compare for equality, because Market 196608 would also pass a bit test for Stop or
        /// Limit.
        /// </summary>
        EOT_Limit = 131072,
        EOT_Stop = 65536,
        EOT_Market = 196608,
        EOT_Close = 262144,
        EOT_Range = 327680,
        EOT_StopLimit = 393216,
        EOT_EntryExitLeftShiftBitsOffset = 0,
        EOT_BuySellLeftShiftBitsOffset = 8,
        EOT_LongShortLeftShiftBitsOffset = 8,
        EOT_CategoryLeftShiftBitsOffset = 16,
        /// <summary>
        /// Special-order kinds are 1 through 10 shifted left by 20, from 1048576 up to 10485760, so
        /// they are compared after masking rather than bit-tested.
        /// </summary>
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
        /// <summary>
        /// Exit types are 1 through 5 shifted left by 24, read with EOT_ExitTypeMask.
        /// </summary>
        EOT_ExitTypeAll = 16777216,
        EOT_ExitTypeFromEntry = 33554432,
        EOT_ExitTypeTotal = 50331648,
        EOT_ExitTypeFromEntryIndex = 67108864,
        EOT_ExitTypeTotalFromEntry = 83886080,
        EOT_ExitTypeLeftShiftBitsOffset = 24,
        /// <summary>
        /// Combined values are the OR of direction and role, e.g. EOT_BuyExit 258 = 256 | 2. A
        /// limit buy exit is 258 | 131072 = 131330, which decodes as (&amp; 15) = 2 for exit,
        /// ((&amp; 3840) &gt;&gt; 8) = 1 for buy, and ((&amp; 983040) &gt;&gt; 16) = 2 for limit.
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
        /// <summary>
        /// 3855 is EOT_EntryExitMask | EOT_BuySellMask, so masking with it keeps only role and
        /// direction and drops category and other fields.
        /// </summary>
        EOT_TypeMask = 3855,
        /// <summary>
        /// EOT_Unknown and EOT_Category both equal EOT_CategoryMask, meaning all four category bits
        /// are set.
        /// </summary>
        EOT_Unknown = 983040,
        /// <summary>
        /// As a 32-bit int this is 0xF0000000, the top four bits, which lie above every other
        /// field.
        /// </summary>
        EOT_TestOrder = -268435456,
        EOT_Category = 983040
    };

    public enum EMTAOaPSettings
    {
        /// <summary>
        /// Both members share 4096, so they are the same value.
        /// </summary>
        EMTAOaPS_All = 4096,
        EMTAOaPS_ConnectingLineLength = 4096
    };

    /// <summary>
    /// eMTCS_All is 4095, which sets bits 0 through 11 and covers every single-bit member below.
    /// </summary>
    public enum EMTCommonSettings
    {
        eMTCS_All = 4095,
        eMTCS_OrderConfirmation = 1,
        eMTCS_ShowOpenPositions = 2,
        eMTCS_ShowHistoricalOrders = 4,
        eMTCS_ShowActiveOrders = 8,
        eMTCS_ShowTradeBarPanel = 16,
        eMTCS_StopLimitOffset = 32,
        eMTCS_PnLDisplayUnit = 64,
        eMTCS_ShowBidAsk = 128,
        /// <summary>
        /// 160 is numerically eMTCS_StopLimitOffset 32 | eMTCS_ShowBidAsk 128, not a separate bit.
        /// </summary>
        eMTCS_NoneModifySTLOffset = 160,
        eMTCS_ShowFullModeTradeBar = 256
    };

    public enum EMTGraphActions
    {
        eAct_Close,
        eAct_ChangePrice,
        eAct_ChangeQuantity,
        eAct_ReversePosition,
        eAct_Format,
        eAct_ChangePLView,
        eAct_AttachATM,
        eAct_AttachATM2Pos
    };

    public enum EMTGraphObjectType
    {
        eActObj_None,
        eActObj_Order,
        eActObj_Position,
        eActObj_PriceLevel
    };

    /// <summary>
    /// Bits 1, 2 and 4 cover color, style and width, with eMTLS_All 7 as their OR. The FG_ members
    /// repeat the same pattern shifted left by 4, so eMTLS_FG_All 112 is 7 &lt;&lt; 4.
    /// </summary>
    public enum EMTLineAttributes
    {
        eMTLS_Color = 1,
        eMTLS_Style = 2,
        eMTLS_Width = 4,
        eMTLS_All = 7,
        eMTLS_FG_Color = 16,
        eMTLS_FG_Style = 32,
        eMTLS_FG_Width = 64,
        eMTLS_FG_All = 112
    };

    public enum EMarketPosSyncDlgShowMode
    {
        eMPSDSM_ShowDlg,
        eMPSDSM_DontShowDlg_UseFlat,
        eMPSDSM_DontShowDlg_UseChartMP,
        eMPSDSM_ShowDlgAlways,
        eMPSDSM_DontShowDlg_GetBrokerMP,
        eMPSDSM_DontShowDlg_DynamicTradingAssignLast
    };

    public enum EMarketPositionCtx
    {
        eMPC_BarOpen,
        eMPC_OrderFilled
    };

    public enum ENotificationSender
    {
        nsHorizLine
    };

    public enum EOCOGroupType
    {
        eOCOGT_None,
        eOCOGT_CancelOthers,
        eOCOGT_ReduceSize
    };

    public enum EOptimizeStatus
    {
        OS_STARTED,
        OS_INITIALIZED,
        OS_SUCCESSED,
        OS_FAILED,
        OS_ABORTED
    };

    /// <summary>
    /// Members are declared out of value order. Values are 0 through 8 and 11, leaving 9 and 10
    /// unused, so numeric comparisons follow these values rather than the declaration sequence.
    /// </summary>
    public enum EOrderStates
    {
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
    };

    public enum EOrdersPackType
    {
        eOPT_Market,
        eOPT_Priced,
        eOPT_Directly
    };

    public enum EOrdersProcessingBasis
    {
        eOPB_PerPositionBasis,
        eOPB_PerTradeBasis
    };

    public enum EPnLUnit
    {
        ePnLU_Points,
        ePnLU_Percents,
        ePnLU_Currency
    };

    public enum EPopupWindowIcon
    {
        ePWI_Default,
        ePWI_Error,
        ePWI_Warning,
        ePWI_Question,
        ePWI_Information
    };
}
