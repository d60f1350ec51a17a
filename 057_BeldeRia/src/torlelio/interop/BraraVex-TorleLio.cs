/*
 * Declares managed views of COM interfaces and enumerations: licensing and logon reached through
 * IAUManager, broker and dynamic-optimization options, a tabular container of format objects, and
 * nested market-profile display settings. Every type carries TypeIdentifier, so the runtime treats
 * it as equivalent to any other embedded declaration with the same GUID, or the same scope and
 * name, and separately compiled assemblies can exchange these objects. All interfaces are
 * ComImport, so each call goes through the native object's slot table in declaration order; dual
 * interfaces also offer DispIds for late binding. Settings interfaces hand out child settings
 * objects through getters, and the enums give the values for several properties and for container
 * actions.
 */
using System.Runtime.InteropServices;

namespace torlelio.interop
{
	/// <summary>
	/// Values are fixed numbers shared with the native side; none is zero, so a zero-initialized
	/// field of this type holds no named member.
	/// </summary>
	[TypeIdentifier("836129A2-C812-4725-851E-4C3DA42A2468", "torlelio.interop.EVolumeProfileOrientation")]
	public enum EVolumeProfileOrientation
	{
		Left = 1,
		Right = 2
	}
	/// <summary>
	/// Read and written through IDynamicTradingOptions.OptimizationTimeType; the explicit numbers
	/// are what cross the COM boundary, so changing one changes what the native object receives.
	/// </summary>
	[TypeIdentifier("836129A2-C812-4725-851E-4C3DA42A2468", "torlelio.interop.EnumOptimizationTimeType")]
	public enum EnumOptimizationTimeType
	{
		eOptTime_Once = 0,
		eOptTime_Daily = 1,
		eOptTime_Sessionly = 2,
		eOptTime_Minutes = 3,
		eOptTime_Hours = 4,
		eOptTime_Manualy = 5
	}
	/// <summary>
	/// Codes for IFormatObjectsContainer.Execute; each member carries an explicit value from 0 to
	/// 12, and that number, not the name, is what Execute sends.
	/// </summary>
	[TypeIdentifier("836129A2-C812-4725-851E-4C3DA42A2468", "torlelio.interop.FormatObjectsItemsActionList")]
	public enum FormatObjectsItemsActionList
	{
		FOIA_Format = 0,
		FOIA_Add = 1,
		FOIA_Remove = 2,
		FOIA_Lock = 3,
		FOIA_Status = 4,
		FOIA_TechOpenScript = 5,
		FOIA_SignalMoveUp = 6,
		FOIA_SignalMoveDown = 7,
		FOIA_StrategyProps = 8,
		FOIA_StrategyOptimize = 9,
		FOIA_OrderMonitor = 10,
		FOIA_SignalPriority = 11,
		FOIA_SignalFixPriorities = 12
	}
	/// <summary>
	/// No InterfaceType is given, so the interface is dual: early-bound calls use the slot order of
	/// these declarations and late-bound calls use the DispIds, so both the order and the numbers
	/// must stay as they are.
	/// </summary>
	[ComImport]
	[Guid("A00ED0CF-0A3D-4094-94CB-893CECDD0970")]
	[TypeIdentifier]
	public interface IAULicenses
	{
		/// <summary>
		/// Count and GetLicense work as a pair, with Count giving how many entries exist and
		/// GetLicense fetching one by index; the native object defines which indexes are valid.
		/// </summary>
		int Count
		{
			[DispId(1)]
			get;
		}

		string ActiveLicenseCode
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(2)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(3)]
		SLicense GetLicense([In] int Idx);

		[DispId(4)]
		void Update();

		string UserName
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		int FeatureCount
		{
			[DispId(6)]
			get;
		}

		[DispId(7)]
		SFeature GetFeature([In] int Idx);

		/// <summary>
		/// The native SAFEARRAY of VT_I4 elements is converted to a managed int array, and the
		/// license is chosen by the BSTR string passed in.
		/// </summary>
		[DispId(8)]
		[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]
		int[] GetLicenseFeatures([In][MarshalAs(UnmanagedType.BStr)] string LicenseId);

		[DispId(9)]
		void Apply();

		bool RememberLicense
		{
			[DispId(10)]
			get;
			[DispId(10)]
			[param: In]
			set;
		}

		bool TrialEnabled
		{
			[DispId(11)]
			get;
		}

		/// <summary>
		/// StartUpdate and WaitUpdate are separate calls, so a caller can do other work between
		/// starting and collecting the int that WaitUpdate returns; Update at DispId 4 is a single
		/// call.
		/// </summary>
		[DispId(12)]
		void StartUpdate();

		[DispId(13)]
		int WaitUpdate();
	}
	/// <summary>
	/// Credentials and proxy options are properties set on the same object that Logon and Wait act
	/// on, so they need to be assigned before Logon is called.
	/// </summary>
	[TypeIdentifier]
	[Guid("A3F7A45C-9691-464C-A4D2-E44C8E3B34D3")]
	[ComImport]
	public interface IAULogon
	{
		[DispId(1)]
		void Logon([In] int flag);

		/// <summary>
		/// All three results come back through out parameters; both strings travel as BSTRs that
		/// the marshaler turns into managed strings.
		/// </summary>
		[DispId(2)]
		void RegNew([MarshalAs(UnmanagedType.BStr)] out string UserName, [MarshalAs(UnmanagedType.BStr)] out string Password, out bool bTrialAllowed);

		[DispId(3)]
		int Wait();

		string UserName
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(4)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		string Password
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(5)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		bool UseProxy
		{
			[DispId(6)]
			get;
			[DispId(6)]
			[param: In]
			set;
		}

		string ProxyHost
		{
			[DispId(7)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(7)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		int ProxyPort
		{
			[DispId(8)]
			get;
			[DispId(8)]
			[param: In]
			set;
		}

		bool UseProxyAuth
		{
			[DispId(9)]
			get;
			[DispId(9)]
			[param: In]
			set;
		}

		string ProxyUserName
		{
			[DispId(10)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(10)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		string ProxyPassword
		{
			[DispId(11)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(11)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		bool RememberPassword
		{
			[DispId(12)]
			get;
			[DispId(12)]
			[param: In]
			set;
		}

		bool IsStart
		{
			[DispId(13)]
			get;
			[DispId(13)]
			[param: In]
			set;
		}
	}
	/// <summary>
	/// AULogon and AULicenses return the other two interfaces of this group as interface pointers,
	/// so a caller reaches logon and licensing from one manager object.
	/// </summary>
	[TypeIdentifier]
	[ComImport]
	[Guid("D3B96F59-E1A1-495F-8040-1F1A63FD90DB")]
	public interface IAUManager
	{
		IAULogon AULogon
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		IAULicenses AULicenses
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		uint MachineId
		{
			[DispId(3)]
			get;
		}

		SAUVersion Version
		{
			[DispId(4)]
			get;
		}
	}
	/// <summary>
	/// Derives straight from IUnknown, so it has no DispIds and calls go by slot order alone; the
	/// method is void without PreserveSig, so a failing HRESULT is thrown as an exception and a
	/// success code such as S_FALSE is not visible.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeIdentifier]
	[Guid("8DAC16C4-B54A-4CC2-923A-218CDEC52A9C")]
	public interface IAutoTradingProperty
	{
		void IsPluginHaveSettings();
	}
	[TypeIdentifier]
	[Guid("0C782FC3-6BAC-4FF8-B34C-9320FB9D4E26")]
	[ComImport]
	public interface IBarsSettings
	{
		int Width
		{
			get;
			[param: In]
			set;
		}

		int Background
		{
			get;
			[param: In]
			set;
		}

		IColoredElement Border
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[TypeIdentifier]
	[Guid("6131316B-ABB4-411C-99E4-9657AED8154A")]
	public interface IBlocksSettings
	{
		bool UseCAS
		{
			get;
			[param: In]
			set;
		}

		string CASId
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		int Background
		{
			get;
			[param: In]
			set;
		}

		IColoredElement Border
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	/// <summary>
	/// IUnknown-only, with each setting spelled out as a get_/put_ method pair; these declarations
	/// are the slot order, so no method may be moved, added or removed in the middle. Flags travel
	/// as 32-bit integers rather than booleans.
	/// </summary>
	[TypeIdentifier]
	[ComImport]
	[Guid("82C44B7C-2183-4AB8-8A6B-7393FFFEC5A4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBrokerSettings
	{
		void get_ConfirmWndShow(out int ISShow);

		void put_ConfirmWndShow([In] int ISShow);

		void get_StatusWndShow(out int ISShow);

		void put_StatusWndShow([In] int ISShow);

		void get_PlaySound(out int ISPlay);

		void put_PlaySound([In] int ISPlay);

		void get_SoundFilePath([MarshalAs(UnmanagedType.BStr)] out string Path);

		void put_SoundFilePath([In][MarshalAs(UnmanagedType.BStr)] string Path);

		void get_RepeatSound(out int ISRepeate);

		void put_RepeatSound([In] int ISRepeate);

		void get_SystemName([MarshalAs(UnmanagedType.BStr)] out string Name);

		void put_SystemName([In][MarshalAs(UnmanagedType.BStr)] string Name);

		/// <summary>
		/// The list arrives as a VARIANT boxed into an object; its runtime type depends on what the
		/// native side stores in it.
		/// </summary>
		void GetSystemsList([MarshalAs(UnmanagedType.Struct)] out object SystemsList);

		void get_ConvertLimitEntryToMarket(out int pConvert);

		void put_ConvertLimitEntryToMarket([In] int convert);

		/// <summary>
		/// This getter takes [In] ref rather than out, so C# requires the caller to assign the
		/// variable before the call.
		/// </summary>
		void get_ConvertLimitExitToMarket([In] ref int pConvert);

		void put_ConvertLimitExitToMarket([In] int convert);

		void get_ConvertEntryInterval(out int pInterval);

		void put_ConvertEntryInterval([In] int interval);

		void get_ConvertExitInterval(out int pInterval);

		void put_ConvertExitInterval([In] int interval);

		void get_RecalcOnMPChangeEvent(out int __MIDL__IBrokerSettings0000);

		void put_RecalcOnMPChangeEvent([In] int __MIDL__IBrokerSettings0001);

		void get_RecalcOnOrderFillEvent(out int __MIDL__IBrokerSettings0002);

		void put_RecalcOnOrderFillEvent([In] int __MIDL__IBrokerSettings0003);

		void get_SyncMode(out int IsSincMode);

		void put_SyncMode([In] int IsSincMode);

		void get_IsRealTimeFromBroker(out int __MIDL__IBrokerSettings0004);

		void put_IsRealTimeFromBroker([In] int __MIDL__IBrokerSettings0005);

		/// <summary>
		/// This getter returns the enum directly: the marshaler checks the HRESULT and turns the
		/// retval into the return value, raising an exception on failure.
		/// </summary>
		EMarketPosSyncDlgShowMode get_MarketPosSyncDlgMode();

		void put_MarketPosSyncDlgMode([In] EMarketPosSyncDlgShowMode Val);

		void get_CancelMarketOrders([In] ref int pCancel);

		void put_CancelMarketOrders([In] int Cancel);

		/// <summary>
		/// Timeouts, counters and emulation values in this group are unsigned 32-bit, so negative
		/// numbers cannot be passed.
		/// </summary>
		void get_CancelMarketTimeOut([In] ref uint pTimeOut);

		void put_CancelMarketTimeOut([In] uint TimeOut);

		void get_OptimizeSendOrdersMode([In] ref int pOptMode);

		void put_OptimizeSendOrdersMode([In] int OptMode);

		void get_ATRejectLimit([In] ref uint pLimit_cnt);

		void put_ATRejectLimit([In] uint limit_cnt);

		void get_StopAT_If_not_Wait([In] ref int pbStop);

		void put_StopAT_If_not_Wait([In] int bStop);

		void get_Emulate_Stop([In] ref uint pbVal);

		void put_Emulate_Stop([In] uint bVal);

		void get_Emulate_Stop_Limit([In] ref uint pbVal);

		void put_Emulate_Stop_Limit([In] uint bVal);

		void get_Emulate_Limit([In] ref uint pbVal);

		void put_Emulate_Limit([In] uint bVal);

		void get_RecalcOnOrderRejectEvent(out int __MIDL__IBrokerSettings0006);

		void put_RecalcOnOrderRejectEvent([In] int __MIDL__IBrokerSettings0007);

		void get_ConvertPartFillEntryToMarket(out int pConvert);

		void put_ConvertPartFillEntryToMarket([In] int convert);

		void get_ConvertPartFillExitToMarket([In] ref int pConvert);

		void put_ConvertPartFillExitToMarket([In] int convert);

		void get_ConvertPartFillEntryInterval(out int pInterval);

		void put_ConvertPartFillEntryInterval([In] int interval);

		void get_ConvertPartFillExitInterval(out int pInterval);

		void put_ConvertPartFillExitInterval([In] int interval);
	}
	/// <summary>
	/// The runtime lays out a COM interface's slots from its own declared members only, so
	/// interfaces in this group repeat their base members first, in the base's order, before adding
	/// their own.
	/// </summary>
	[TypeIdentifier]
	[Guid("B99F9C0F-33E2-40C3-8B92-641306424B02")]
	[ComImport]
	public interface IColoredElement : IElement
	{
		bool Active
		{
			get;
			[param: In]
			set;
		}

		int color
		{
			get;
			[param: In]
			set;
		}
	}
	/// <summary>
	/// Active repeats ILineElement's member so its slot lines up; Width and color follow in that
	/// order.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("B45E8627-4574-47D6-B7BB-EFB0A3065AE0")]
	public interface IColoredLineElement : ILineElement, IElement
	{
		bool Active
		{
			get;
			[param: In]
			set;
		}

		int Width
		{
			get;
			[param: In]
			set;
		}

		int color
		{
			get;
			[param: In]
			set;
		}
	}
	/// <summary>
	/// Active repeats the first member of IValueElement's group, and Value and color follow;
	/// reordering them would shift every later slot.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("25E7EC01-6645-458A-9380-D3CEAADA298A")]
	public interface IColoredValueElement : IValueElement, IElement
	{
		bool Active
		{
			get;
			[param: In]
			set;
		}

		int Value
		{
			get;
			[param: In]
			set;
		}

		int color
		{
			get;
			[param: In]
			set;
		}
	}
	[TypeIdentifier]
	[ComImport]
	[Guid("827024CC-8C79-4939-9F2E-5D4EB7F40F27")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDynamicTradingActions
	{
		/// <summary>
		/// The window handle is a 64-bit unsigned value, so a handle held in an IntPtr has to be
		/// widened and cast before the call.
		/// </summary>
		void DoCallOptimizationSettings([In] ulong Hwnd);
	}
	[TypeIdentifier]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	[Guid("66A4795C-8F14-4C24-B73D-E9544606A5F6")]
	public interface IDynamicTradingOptions
	{
		/// <summary>
		/// IUnknown-only, so this property order is the slot order; yes/no options are held as int.
		/// </summary>
		int DTEnable
		{
			get;
			[param: In]
			set;
		}

		EnumOptimizationTimeType OptimizationTimeType
		{
			get;
			[param: In]
			set;
		}

		int OptimizationTime
		{
			get;
			[param: In]
			set;
		}

		int OptimizeEveryXUnits
		{
			get;
			[param: In]
			set;
		}

		int StopOptimizeOnSessionStart
		{
			get;
			[param: In]
			set;
		}

		int ConfirmInputsApply
		{
			get;
			[param: In]
			set;
		}

		int ApplyAuto
		{
			get;
			[param: In]
			set;
		}

		double ApplyAutoCheckCriteria
		{
			get;
			[param: In]
			set;
		}

		int SaveOptimizationResults
		{
			get;
			[param: In]
			set;
		}

		int MaxCores
		{
			get;
			[param: In]
			set;
		}

		int UseCores
		{
			get;
			[param: In]
			set;
		}

		int MaxOptimizationTimeHours
		{
			get;
			[param: In]
			set;
		}

		int ApplyInputsIfMaxTime
		{
			get;
			[param: In]
			set;
		}

		/// <summary>
		/// Only a getter is declared, so the value can be read but not set through this interface.
		/// </summary>
		int ManyTimesOptimizationEnable
		{
			get;
		}

		int EveryXMinuteAfter
		{
			get;
			[param: In]
			set;
		}

		string ReportsPath
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		int Authorized
		{
			get;
			[param: In]
			set;
		}
	}
	/// <summary>
	/// Works as a table: ItemsCount gives rows, PropertiesCount gives columns, and
	/// ItemValue(numItem, numProp) reads one cell as a string; Sort takes the same column index.
	/// </summary>
	[ComImport]
	[Guid("E4BDD816-52CF-40EC-8992-F5F834353592")]
	[TypeIdentifier]
	public interface IFormatObjectsContainer
	{
		[DispId(2)]
		uint PropertiesCount();

		[DispId(6)]
		uint ItemsCount();

		[DispId(7)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ItemValue([In] uint numItem, [In] uint numProp);

		/// <summary>
		/// additionalInfo is marshaled as a VARIANT, the action is a FormatObjectsItemsActionList
		/// value, and wnd is a 32-bit int, unlike the 64-bit handles elsewhere.
		/// </summary>
		[DispId(8)]
		void Execute([In] int wnd, [In] uint numItem, [In] FormatObjectsItemsActionList Action, [In][MarshalAs(UnmanagedType.Struct)] object additionalInfo);

		[DispId(9)]
		void Sort([In] uint numProp);

		[DispId(10)]
		void UpdateContainer();
	}
	[TypeIdentifier]
	[ComImport]
	[Guid("15BBECAD-5359-4530-949C-1182B62BC7A7")]
	public interface IGroupColumnSettings
	{
		bool GroupBlocksByColumns
		{
			get;
			[param: In]
			set;
		}

		bool ShowColumnOpenMarker
		{
			get;
			[param: In]
			set;
		}

		int ColumnOpenMarkerColor
		{
			get;
			[param: In]
			set;
		}
	}
	/// <summary>
	/// Active and size come first, then the up and down extensions, each returned as a separate
	/// IColoredLineElement pointer.
	/// </summary>
	[TypeIdentifier]
	[Guid("FDBB9670-D08D-47BA-B8FE-1617A544913F")]
	[ComImport]
	public interface IIBRExtensionSettings : IElement
	{
		bool Active
		{
			get;
			[param: In]
			set;
		}

		int size
		{
			get;
			[param: In]
			set;
		}

		IColoredLineElement UpExtension
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		IColoredLineElement DownExtension
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	/// <summary>
	/// Active, Width and color repeat IColoredLineElement's order, size follows, then Extension and
	/// four getters that return the same IIBRExtensionSettings type.
	/// </summary>
	[ComImport]
	[Guid("0F91006A-A24D-42C9-AE4B-D26F7270BBF4")]
	[TypeIdentifier]
	public interface IInitialBalanceRangeSettings : IStickElement, IColoredLineElement, ILineElement, IElement
	{
		bool Active
		{
			get;
			[param: In]
			set;
		}

		int Width
		{
			get;
			[param: In]
			set;
		}

		int color
		{
			get;
			[param: In]
			set;
		}

		int size
		{
			get;
			[param: In]
			set;
		}

		IColoredLineElement Extension
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		IIBRExtensionSettings IBRExtension1
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		IIBRExtensionSettings IBRExtension2
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		IIBRExtensionSettings IBRExtension3
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		IIBRExtensionSettings IBRExtension4
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[TypeIdentifier]
	[Guid("DD31224F-08A4-42E2-9FAE-3803A7FF8E39")]
	[ComImport]
	public interface ILineElement : IElement
	{
		bool Active
		{
			get;
			[param: In]
			set;
		}
	}
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("97B2A4F5-C55F-40F4-BCCF-B2CE0EC952EE")]
	[TypeIdentifier]
	[ComImport]
	public interface IMCBrokerHandler
	{
		void IsPluginHaveProperties();

		/// <summary>
		/// Takes a command id and a 64-bit window handle, matching the handle width used by
		/// IDynamicTradingActions.
		/// </summary>
		void ShowTraderProperty([In] int cmdID, [In] ulong Hwnd);
	}
	[ComImport]
	[TypeIdentifier]
	[Guid("BC121A2A-1C5A-47D0-9AE2-31503D8450A9")]
	public interface IMCPrefOnline
	{
		int Mode
		{
			get;
			[param: In]
			set;
		}

		int ShowDialog
		{
			get;
			[param: In]
			set;
		}

		/// <summary>
		/// Only a getter exists, so this value is read-only here, unlike Mode and ShowDialog.
		/// </summary>
		int HideShowOnStartupCheck
		{
			get;
		}
	}
	/// <summary>
	/// Active and color repeat IColoredElement's members in the same order, then Type and Alignment
	/// add the marker settings.
	/// </summary>
	[TypeIdentifier]
	[Guid("42BC1DD3-312F-4A5A-84B7-2F3434C988E7")]
	[ComImport]
	public interface IMarkerElement : IColoredElement, IElement
	{
		bool Active
		{
			get;
			[param: In]
			set;
		}

		int color
		{
			get;
			[param: In]
			set;
		}

		EMarkerType Type
		{
			get;
			[param: In]
			set;
		}

		EMarkerAlignment Alignment
		{
			get;
			[param: In]
			set;
		}
	}
	/// <summary>
	/// Combines several child settings objects; the class-typed getters such as CLettersSettings
	/// and CCASSettings are still marshaled as interface pointers because of MarshalAs(Interface).
	/// </summary>
	[TypeIdentifier]
	[ComImport]
	[Guid("4FACFF4E-09FB-49DE-95CD-DBFD69AEE7A5")]
	public interface IMarketProfileSettings
	{
		EMarketProfileStyle style
		{
			get;
			[param: In]
			set;
		}

		CLettersSettings LettersSettings
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		IBlocksSettings BlocksSettings
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		IBarsSettings BarsSettings
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		string FontName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		int FontSize
		{
			get;
			[param: In]
			set;
		}

		CForcePriceIncrementElement ForcePriceIncrement
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// MinFontSize and MaxFontSize have only getters, so these are values the native object
		/// reports, while FontSize can be set.
		/// </summary>
		int MinFontSize
		{
			get;
		}

		int MaxFontSize
		{
			get;
		}

		EBlockSize BlockSize
		{
			get;
			[param: In]
			set;
		}

		int StartPoint
		{
			get;
			[param: In]
			set;
		}

		CCASSettings CAS
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		bool ShowEmptyLevels
		{
			get;
			[param: In]
			set;
		}

		int LastPriceMarkerColor
		{
			get;
			[param: In]
			set;
		}

		/// <summary>
		/// Declared as a 64-bit long, unlike the int settings around it, so it must be read and
		/// assigned with that width.
		/// </summary>
		long LastForcePI
		{
			get;
			[param: In]
			set;
		}

		bool ShowLastMarker
		{
			get;
			[param: In]
			set;
		}
	}
}
