/*
 * Declares the COM interop types used to reach the host application and its order-monitor data
 * source. Navigation runs from IBraraVexServer.Workspaces through IWorkspaces and each
 * IWorkspace's IMCWindows down to single IMCWindow objects. A chart window can be cast to IChart
 * to reach its series parameters and its IMCStrategy. IOrderMonitorDataSource is a separate entry
 * point that returns its data as strings. The enums carry integers across the boundary, so their
 * numeric values must stay exactly as written.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using StrategyOrdersMonitor.Interop;

namespace BraraVex
{
	/// <summary>
	/// UNKNOWN and TICK take the implicit values 0 and 1, and SECOND is pinned to 9 even though it
	/// is declared third. The rest run from 2 to 12, so each value from 0 to 12 appears exactly
	/// once.
	/// </summary>
	public enum tagSeriaRequestResolutionAttribute
	{
		TS_SERIA_REQUEST_RESOLUTION_UNKNOWN,
		TS_SERIA_REQUEST_RESOLUTION_TICK,
		TS_SERIA_REQUEST_RESOLUTION_SECOND = 9,
		TS_SERIA_REQUEST_RESOLUTION_MINUTE = 2,
		TS_SERIA_REQUEST_RESOLUTION_HOUR = 3,
		TS_SERIA_REQUEST_RESOLUTION_DAY = 4,
		TS_SERIA_REQUEST_RESOLUTION_WEEK = 5,
		TS_SERIA_REQUEST_RESOLUTION_MONTH = 6,
		TS_SERIA_REQUEST_RESOLUTION_YEAR = 7,
		TS_SERIA_REQUEST_RESOLUTION_CONTRACTS = 8,
		TS_SERIA_REQUEST_RESOLUTION_QUARTER = 10,
		TS_SERIA_REQUEST_RESOLUTION_POINTS = 11,
		TS_SERIA_REQUEST_RESOLUTION_PRICE_CHANGE = 12
	}

	/// <summary>
	/// DispId values name members for IDispatch calls. No InterfaceType is given, so these
	/// interfaces are dual, and member order also fixes the vtable slots. Get takes an index
	/// bounded by Count.
	/// </summary>
	[ComImport, Guid("BC0925E1-335A-4752-8C63-C8F225B21F93")]
	public interface IWorkspaces
	{
		[DispId(3)]
		int Count { get; }
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IWorkspace Get([In] int idx);
	}

	/// <summary>
	/// IChart extends IMCWindow, so a window returned by IMCWindows.Get can be cast to it when it
	/// is a chart. SeriesCount bounds the index passed to GetSeria.
	/// </summary>
	[ComImport, Guid("AE5890B7-FEFE-4281-BCB2-66A54F56A8D3")]
	public interface IChart : IMCWindow
	{
		[DispId(12)]
		int SeriesCount { get; }
		[DispId(13)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ISeria GetSeria([In] int idx);
		[DispId(17)]
		IMCStrategy Strategy { [return: MarshalAs(UnmanagedType.Interface)] get; }
	}

	[ComImport, Guid("59D309C0-F2E7-4EBC-9F90-42E7CADCBF3F")]
	public interface ISeria
	{
		[DispId(13)]
		IParams Attributes { [return: MarshalAs(UnmanagedType.Interface)] get; }
	}

	/// <summary>
	/// SwitchAT sets the AT state from bOn, and SwitchATLogged also passes nLogID.
	/// ShowATStartWarningDialog takes the window handle as a 64-bit long.
	/// </summary>
	[ComImport, Guid("7BB569E8-62D9-4001-ADEC-AC244AF2754B")]
	public interface IMCStrategy
	{
		[DispId(7)]
		IParams Properties { [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(9)]
		bool IsATAvailable { get; }
		[DispId(10)]
		bool IsATOn { get; }
		[DispId(11)]
		bool SwitchAT([In] bool bOn);
		[DispId(14)]
		bool SwitchATLogged([In] bool bOn, [In] int nLogID);
		[DispId(15)]
		bool ShowATStartWarningDialog([In] long hWnd);
	}

	[ComImport, Guid("C475B888-A041-49FE-8E21-22B6A2A818DD")]
	public interface IMCWindow
	{
		[DispId(1)]
		int Type { get; }
	}

	[ComImport, Guid("547F276B-B3CB-4C66-B681-C7E76B1F759D")]
	public interface IMCWindows
	{
		[DispId(7)]
		int Count { get; }
		[DispId(8)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IMCWindow Get([In] int idx);
	}

	[ComImport, Guid("1C3B5749-47C1-4EFB-8E6B-7DDE92784756")]
	public interface IBraraVexServer
	{
		[DispId(2)]
		string MainWindowTitle { [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(3)]
		IWorkspaces Workspaces { [return: MarshalAs(UnmanagedType.Interface)] get; }
		/// <summary>
		/// The guid-keyed indexer is exposed under the name InternalMCObject. It returns a raw
		/// IUnknown as object, which callers cast to the interface they need.
		/// </summary>
		[DispId(9)]
		[IndexerName("InternalMCObject")]
		object this[[In, MarshalAs(UnmanagedType.BStr)] string guid] { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
		/// <summary>The host's preferences, which the preference dialogs (057) read and write.</summary>
		IMCPreferences Preferences { [return: MarshalAs(UnmanagedType.Interface)] get; }
		/// <summary>Whether the host has finished starting (the workspaces page reads it).</summary>
		bool IsStarted { get; }
	}

	[ComImport, Guid("A575A6CA-4175-46A6-99E4-08FA40F60EDB")]
	public interface IWorkspace
	{
		[DispId(1)]
		string Name { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(7)]
		IMCWindows Windows { [return: MarshalAs(UnmanagedType.Interface)] get; }
	}
}

namespace StrategyOrdersMonitor.Interop
{
	public enum FTO_OrderStatus
	{
		FTOS_Unknown = -1,
		FTOS_Generated,
		FTOS_Working,
		FTOS_Activated,
		FTOS_Filled,
		FTOS_Cancelled,
		FTOS_Rejected,
		FTOS_Pending
	}

	/// <summary>
	/// Members start at 1, so 0, the default of an unset field such as JS_Order.Category, matches
	/// no named member.
	/// </summary>
	public enum FTO_OrderCategory
	{
		FTOC_Stop = 1,
		FTOC_Limit,
		FTOC_Market,
		FTOC_Close,
		FTOC_Open,
		FTOC_MarketRangeOpen,
		FTOC_MarketRangeClose,
		FTOC_StopLimit,
		FTOC_ChangeMarketPosition
	}

	public enum FTO_IOGCalculationMode
	{
		FTIG_Disabled,
		FTIG_LimitSame,
		FTIG_LimitAll,
		FTIG_AllowAll,
		FTIG_CMP
	}

	public enum FTO_BuySell
	{
		FTBS_Sell = -1,
		FTBS_Unknown = 0,
		FTBS_Buy = 1
	}

	public enum FTO_EntryExit
	{
		FTEX_Entry,
		FTEX_Exit
	}

	public enum FTO_StrategyCalcMode
	{
		FT_SCM_Off = -1,
		FT_SCM_BT = 0,
		FT_SCM_FWT = 1,
		FT_SCM_SA = 2,
		FT_SCM_AA = 3,
		FT_SCM_DTSA = 4,
		FT_SCM_DTAA = 5,
		FT_SCM_SA_OFF = 6,
	}

	/// <summary>
	/// GetStrategyOrders delivers its three results through out parameters marshalled as BSTR.
	/// fromFinalizedOrderIndex is unsigned, so its lowest value is 0.
	/// </summary>
	[ComImport, Guid("338467DA-3FB9-454E-95F6-AED039C73654")]
	public interface IOrderMonitorDataSource
	{
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetStrategyInfo([In] int strategyID);
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetStrategies();
		[DispId(3)]
		void GetStrategyOrders([In] int strategyID, [In] uint fromFinalizedOrderIndex, [MarshalAs(UnmanagedType.BStr)] out string jGeneratedOrders, [MarshalAs(UnmanagedType.BStr)] out string jWorkingOrders, [MarshalAs(UnmanagedType.BStr)] out string jFinalizedOrders);
		[DispId(4)]
		void RemoveStrategy([In] int strategyID);
	}
}
