/*
 * Declares the int-backed enumerations used by the generator code. They cover bar positions,
 * broker error codes and event kinds, signal format actions, confirmation results and types,
 * auto-trading reasons and results, algorithm groups, arrow directions, audio types and
 * auto-trading and backtesting modes. Every member has an explicit value, so the numbers stay
 * fixed if members are reordered or new ones are added.
 */
namespace CSGeneratorEnums
{
	public enum BarPosition : int
	{
		bpOpen = 0,
		bpIntrabar = 1,
		bpClose = 2,
	}

	public enum BrokerErrorCode : int
	{
		be_Success = 0,
		be_ConnectionError = 1,
		be_ConnectionLost = 2,
		be_NoGlobal = 3,
		/// <summary>
		/// These codes sit above the low 0–3 range. 0x300 equals 0x100 | 0x200, so they are
		/// separate values to compare with ==, not independent bit flags.
		/// </summary>
		be_NoConnection = 0x00000100,
		be_ConnectionInProgress = 0x00000200,
		be_ConnectionSuccess = 0x00000300,
		be_SwitchATOff = 0x00001000,
	}

	public enum BrokerEventType : int
	{
		/// <summary>
		/// Numbering starts at 1, as in EAudioType and EBackTestingMode, so the default value 0 of
		/// this enum matches no member.
		/// </summary>
		btOrderState = 1,
		btChangeMarketPosition = 2,
		btMessage = 3,
		btRealTimeTick = 4,
		btMarketPositionValue = 5,
		btChangeOpenProfit = 6,
		btRealTimeTick2 = 7,
		btAccountField = 8,
		btChangeAvgEntryPrice = 9,
		btAccountsList = 10,
		btAccountFieldEx = 11,
		btChangeOpenProfit2 = 12,
		btBrokerPosition = 13,
		btRealizedPL = 14,
	}

	public enum CSignalFormatContainerACTIONS : int
	{
		FORMAT_ACTION = 0,
		REMOVE_ACTION = 1,
		STATUS_ACTION = 2,
		ADD_ACTION = 3,
		UP_ACTION = 4,
		DOWN_ACTION = 5,
		OPEN_ACTION = 6,
		OPTIMIZE_STRATEGY = 7,
		FORMAT_STRATEGY = 8,
	}

	public enum ConfirmResult : int
	{
		crOk = 0,
		crIgnore = 1,
		crAbort = 2,
		crAtOff = 3,
	}

	public enum ConfirmType : int
	{
		/// <summary>
		/// Both values lie above the low 16 bits (0x10000 and 0x20000), and each is a single
		/// distinct bit.
		/// </summary>
		ctNew = 0x00010000,
		ctCancel = 0x00020000,
	}

	public enum EATActionReason : int
	{
		OrderPackageProcess = 0,
		CorrectError = 1,
		ReplaceToMarket = 2,
		StopAT = 3,
		ChangeMarketPositionOrder = 4,
		ClosePosition = 5,
		NewOrdersIsEmpty = 6,
		PlaceMarketOrderCmd = 7,
		ChartOrderExecuted = 8,
		TickFromBroker = 9,
		TickFromChart = 10,
		OrderForReplaceAllreadyProcessed = 11,
		OrderForReplaceNotFounded = 12,
		DTApplyInputs = 13,
	}

	public enum EATMSResult : int
	{
		MarketPositionAsFlat = 0,
		MarketPositionFromBroker = 1,
		MarketPositionFromChart = 2,
		MarketPositionAssignedByUser = 3,
		DialogNotShownInSAModeBecauseBrokerPositionEqualChartPosition = 4,
		DialogNotShownBecauseChartPositionIsFlat = 5,
	}

	public enum EAlgorithmGroup : int
	{
		AG_BRUTEFORCE = 0,
		AG_GENETICALGORITHMS = 1,
		/// <summary>
		/// Equals the number of groups listed before it, so it can size arrays indexed by
		/// AG_BRUTEFORCE and AG_GENETICALGORITHMS.
		/// </summary>
		AG_GROUPSCOUNT = 2,
	}

	public enum EArrowDirection : int
	{
		EAD_Up = 0,
		EAD_Down = 1,
	}

	public enum EAudioType : int
	{
		AT_Beep = 1,
		AT_Sound = 2,
		AT_Voice = 3,
	}

	public enum EAutoTradingMode : int
	{
		eATM_Async = 0,
		eATM_Sync = 1,
	}

	public enum EBackTestingMode : int
	{
		eBT_Classic = 1,
		eBT_Extended = 2,
	}
}
