// The host's preference types that the dialogs component (057) reads through
// IBraraVexServer.Preferences; declared from their use, as the other declarations here. Their
// IID and the enums' numbers are not known from the code: the IID is a new one and the members
// carry their declaration order.
using System.Runtime.InteropServices;

namespace BraraVex
{
	/// <summary>The host's preferences: one property bag per group, read and written by attribute.</summary>
	[ComImport, Guid("3f0c7a52-94d1-4b7e-9c2a-6d5b1e8f0a41"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IMCPreferences
	{
		[DispId(0)]
		IParams this[[In] object group] { [return: MarshalAs(UnmanagedType.Interface)] get; }
	}

	/// <summary>The keys of the preference bags.</summary>
	public enum tagBraraVexPreferencesAttribute
	{
		MC_PREF_CC_ACTIVE_DATASOURCE,
		MC_PREF_CC_ALLOW_CALC,
		MC_PREF_CC_DATASOURCE_LIST,
		MC_PREF_CC_REQUEST_TIMEOUT,
		MC_PREF_CHARTING_DeleteDrawingOnly,
		MC_PREF_CHARTING_DoNotDeleteDrawingByStudy,
		MC_PREF_CHARTING_EnableDataSourceMerging,
		MC_PREF_CHARTING_ImproveVisual,
		MC_PREF_CHARTING_NotConfirmStudyRemoving,
		MC_PREF_CHARTING_ReverseBarSpacing,
		MC_PREF_CHARTING_ScrollWheelRolling,
		MC_PREF_DIRECTORY_CACHE,
		MC_PREF_DIRECTORY_CACHE_DEFAULT,
		MC_PREF_DIRECTORY_DATABASES,
		MC_PREF_DIRECTORY_DATABASES_DEFAULT,
		MC_PREF_DIRECTORY_LOGS,
		MC_PREF_DIRECTORY_LOGS_DEFAULT,
		MC_PREF_DIRECTORY_OPT_DATA,
		MC_PREF_DIRECTORY_OPT_DATA_DEFAULT,
		MC_PREF_DIRECTORY_STUDIES,
		MC_PREF_DIRECTORY_STUDIES_DEFAULT,
		MC_PREF_ONLINE_CLASS,
		MC_PREF_ONLINE_MODE,
		MC_PREF_ONLINE_SAVE_RT_MINUTES_FROM_TICKS,
		MC_PREF_ONLINE_SHOW_DLG,
		MC_PREF_SCANNER_INSERT_MODE,
		MC_PREF_TRADE_AskUserFinishAT_on_SystemResourceLack,
		MC_PREF_TRADE_AvgPriceFromBroker,
		MC_PREF_TRADE_CancelATOrdersMode,
		MC_PREF_TRADE_CloseATPositionMode,
		MC_PREF_TRADE_CurrSignForNone,
		MC_PREF_TRADE_CurrSignForNoneRecent,
		MC_PREF_TRADE_CurrentCurrency,
		MC_PREF_TRADE_DelayDblClick,
		MC_PREF_TRADE_EmulateLimit,
		MC_PREF_TRADE_EmulateStop,
		MC_PREF_TRADE_EmulateStopLimit,
		MC_PREF_TRADE_ExitStrategiesMode,
		MC_PREF_TRADE_NeedConfirmHotKeyTrading,
		MC_PREF_TRADE_RequireClosePositionConfirm,
		MC_PREF_TRADE_RequireFlatEverythingConfirm,
		MC_PREF_TRADE_RequireOrderConfirmation,
		MC_PREF_TRADE_RequireReversePositionConfirm,
		MC_PREF_TRADE_ShowErrorPopupAlert,
		MC_PREF_TRADE_SoundAlert,
		MC_PREF_WSP_CLOSE_APP_PROMPT,
		MC_PREF_WSP_CLOSE_WINDOW_PROMPT,
		MC_PREF_WSP_OPEN_ON_START,
		MC_PREF_WSP_OPEN_ON_START_MODE,
		MC_PREF_WSP_OPEN_ON_START_SHOW_DLG,
		MC_PREF_WSP_SAVE_ON_EXIT,
		MC_PREF_WSP_SAVE_ON_EXIT_SHOW_DLG,
		MC_PREF_WSP_STORE_HISTORICAL_OPT_REPORT,
		MC_PREF_WSP_STORE_OPT_REPORT,
		MC_PREF_WSP_WIZARD_RUN_ON_STARTUP
	}

	/// <summary>The data groups of the preferences.</summary>
	public enum tagBraraVexPreferencesGroup
	{
		MC_PREF_GROUP_DATA,
		MC_PREF_GROUP_DATA_CHARTSCALE
	}

	/// <summary>The trading group of the preferences.</summary>
	public enum tagBraraVexTradeGroup
	{
		MC_PREF_GROUP_TRADING
	}

	/// <summary>The data server mode (MC_PREF_ONLINE_MODE).</summary>
	public enum tagBraraVexOnlineMode
	{
		MC_PREF_ONLINE_MODE_Online,
		MC_PREF_ONLINE_MODE_Offline,
		MC_PREF_ONLINE_MODE_OnDemand
	}

	/// <summary>Which workspaces open at start (MC_PREF_WSP_OPEN_ON_START_MODE).</summary>
	public enum tagBraraVexWSPOpenMode
	{
		MC_PREF_WSP_OPEN_MODE_LAST,
		MC_PREF_WSP_OPEN_MODE_ALL,
		MC_PREF_WSP_OPEN_MODE_PREBUILT
	}

	/// <summary>Where the scanner inserts new symbols (MC_PREF_SCANNER_INSERT_MODE).</summary>
	public enum tagBraraVexScannerInsertMode
	{
		MC_PREF_SCANNER_INSERT_MODE_BEFORE,
		MC_PREF_SCANNER_INSERT_MODE_AFTER
	}

	/// <summary>What exit strategies apply to (MC_PREF_TRADE_ExitStrategiesMode).</summary>
	public enum tagBraraVexTradeExitStrategiesMode
	{
		MC_PREF_TRADE_ExitStrategiesMode_AllPosition,
		MC_PREF_TRADE_ExitStrategiesMode_AllOrders,
		MC_PREF_TRADE_ExitStrategiesMode_FirstPositionThenOrders
	}
}

namespace BraraVex
{
	/// <summary>What auto trading does with its active orders when it is turned off (MC_PREF_TRADE_CancelATOrdersMode).</summary>
	public enum tagCancelOrdersATMode
	{
		TS_AT_CancelMode_Cancel,
		TS_AT_CancelMode_NotCancel,
		TS_AT_CancelMode_ShowDlg
	}

	/// <summary>What auto trading does with its open position when it is turned off (MC_PREF_TRADE_CloseATPositionMode).</summary>
	public enum tagClosePositionATMode
	{
		TS_AT_ClosePositionMode_Close,
		TS_AT_ClosePositionMode_NotClose,
		TS_AT_ClosePositionMode_ShowDlg
	}
}
