/*
 * Declares the .NET view of a COM type library: interface identities (GUIDs), dispatch IDs,
 * marshaling rules, six event delegates and two enums. Managed code calls the native objects
 * through these interfaces and implements the IUnknown-only ones to receive On* notifications.
 * Values cross the boundary as BSTRs, VARIANTs, interface pointers and plain numbers. The binary
 * layout is the contract: for each interface, declaration order sets the vtable slot order. A
 * failed HRESULT from any method comes back to the caller as an exception, since none of them sets
 * PreserveSig.
 */
namespace ATCenterProxy.interop {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// This interface has no InterfaceType attribute, so ComImport treats it as dual: calls go
    /// through the vtable, with the custom members starting after IUnknown's three and IDispatch's
    /// four slots, and late-bound callers use the DispIds. TypeLibType 4160 is 0x1040, the FDual
    /// and FDispatchable flags of TypeLibTypeFlags. All sixteen members are get-only, with DispIds
    /// 1 to 16 in declaration order. Reordering or inserting members would move every later slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("6FF19C95-A32C-4F70-B6BF-BE2F27B1129C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ITC_StrategyInfo {
        /// <summary>
        /// The DispId sits on both the property and its getter, and the two must match. IDispatch
        /// callers find the getter by this number, while vtable callers find it by position alone.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string Resolution {
            // A BStr return is allocated on the native side. The marshaler copies it into a
            // managed string and frees the native copy, so no manual cleanup is needed.
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string BrokerName {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        string StrategyName {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        string Workspace {
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        string Symbol {
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// This integer code is separate from the double PriceScale at DispId 11. The two come back
        /// from different getters and are not derived from each other here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int PriceScaleCode {
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        string Account {
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        int ChartID {
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Struct on an object return means a VARIANT. The managed type of ID depends on the
        /// variant type the native side fills in, so check the runtime type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        object ID {
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// A bool return on a COM method marshals as VARIANT_BOOL by default. Zero maps to false
        /// and any non-zero value to true.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        bool IsManual {
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        double PriceScale {
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        double PriceStep {
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        string BrokerSymbol {
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        string StrategyCurrency {
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Returned as a raw double with no conversion on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        double BigPointValue {
            [System.Runtime.InteropServices.DispIdAttribute(15)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A plain 32-bit integer read straight from the native getter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        int CurrencyOf1stInstrument {
            [System.Runtime.InteropServices.DispIdAttribute(16)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// Dual interface (TypeLibType 0x1040) with a single read-only string. It is the smallest of
    /// the strategy-side interfaces here.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("B953867A-FD45-4A19-9090-4C7595E2FB06")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ITC_StrategyOrder {
        
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string OrderName {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
    
    /// <summary>
    /// Dual interface whose properties mostly hand out further COM objects. Each returned interface
    /// pointer is wrapped in a runtime callable wrapper of the declared type. StrategyPositions,
    /// OpenPositions and PositionsHistory share the type ITC_OpenPositionList but have separate
    /// DispIds (3, 5, 7), so they are distinct getters.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2CE318AC-11A8-40CB-8D22-D143BE1F34EE")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ITC_TradeInfo {
        
        /// <summary>
        /// UnmanagedType.Interface makes the marshaler treat the return as an interface pointer
        /// typed as CAccountsColl, not as a VARIANT or IUnknown.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        CAccountsColl Accounts {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        COrdersColl StrategyOrders {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This is the first of three getters returning ITC_OpenPositionList. The caller tells the
        /// three apart only by which property it reads.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        ITC_OpenPositionList StrategyPositions {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        CLogsColl Log {
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        ITC_OpenPositionList OpenPositions {
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        CActiveATMsColl ActiveATMs {
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        ITC_OpenPositionList PositionsHistory {
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        CAlertsColl Alerts {
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// A parameterized COM property. IndexerNameAttribute publishes it under the name
        /// DataSource, while C# callers write info[value] with an ETM_DataSourceTypes argument. The
        /// result is marshaled as a bare IUnknown, so the object must be cast to a concrete
        /// interface before use; a failed cast throws InvalidCastException.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.IndexerNameAttribute("DataSource")]
        object this[[System.Runtime.InteropServices.InAttribute()] ETM_DataSourceTypes _data_source] {
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
        }
        
        /// <summary>
        /// Takes no arguments. Its neighbours ActivateEx and ActivateExSync take an
        /// ETM_DataSourceTypes value, the same type as the DataSource indexer key.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Activate();
        
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ActivateEx([System.Runtime.InteropServices.InAttribute()] ETM_DataSourceTypes _data_sources);
        
        /// <summary>
        /// Same signature as ActivateEx but a separate DispId (12) and vtable slot. Calling one
        /// never dispatches to the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ActivateExSync([System.Runtime.InteropServices.InAttribute()] ETM_DataSourceTypes _data_sources);
    }
    
    /// <summary>
    /// Dual interface of commands that return nothing. Most take an int cmdID as the first
    /// argument, and failures surface only as exceptions converted from the HRESULT.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("CDC462D7-CD42-41D9-8199-7D9A52E46C9B")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ITC_TradeManagement {
        
        /// <summary>
        /// The DispIds run 1, 3, 4, 5, 6 here, so the numbers are not vtable positions. Keep each
        /// DispId exactly as declared. The reason string goes out as a BSTR built for the call, and
        /// a null string becomes a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TurnATOff([System.Runtime.InteropServices.InAttribute()] int cmdID, [System.Runtime.InteropServices.InAttribute()] int _trader_id, [System.Runtime.InteropServices.InAttribute()] ETM_TurnATOptions options, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string reason);
        
        /// <summary>
        /// The profile crosses as a CProfile interface pointer, not a VARIANT. The same
        /// ETM_TurnATOptions type as TurnATOff controls the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TurnATOffByProfile([System.Runtime.InteropServices.InAttribute()] int cmdID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CProfile _profile, [System.Runtime.InteropServices.InAttribute()] ETM_TurnATOptions options);
        
        /// <summary>
        /// The position goes out as a VARIANT. UnLockPosition at DispId 6 takes the same VARIANT
        /// shape, so the two calls form a matching pair.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LockPosition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object _pos);
        
        /// <summary>
        /// Only a command id is passed. Which profiles are affected is decided entirely on the
        /// native side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void EnsureProfilesConnected([System.Runtime.InteropServices.InAttribute()] int cmdID);
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void UnLockPosition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object _pos);
    }
    
    /// <summary>
    /// Dual interface made only of setters. Profile, Account and Symbol have no get accessor, so C#
    /// code cannot read them back; trying is a compile error.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("9D2048ED-C301-402C-923A-2A512016C526")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ITC_TradingInfoContext {
        
        /// <summary>
        /// The setter receives an interface pointer, marked In, so nothing flows back to the caller
        /// through it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        CProfile Profile {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Account {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// MTPA_MCSymbolInfo2 has no MarshalAs here, so it crosses with its type's default
        /// marshaling.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        MTPA_MCSymbolInfo2 Symbol {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Supplies the same MTPA_MCSymbolInfo2 value as the Symbol setter and a data-feed name in
        /// one call. The name is marshaled as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PutSymbolEx([System.Runtime.InteropServices.InAttribute()] MTPA_MCSymbolInfo2 _val, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _datafeed);
    }
    
    /// <summary>
    /// Dual interface with DispIds 5, 6, 7, 18 and 23. Only their declared order decides vtable
    /// slots, so the gaps in the numbers have no effect on early-bound calls.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("1A7C9FC9-DEE8-4BB1-BD89-1A5CFF82A0EB")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ITC_TradingProfile {
        
        /// <summary>
        /// Connect and Disconnect share one signature, a lone cmdID, and differ only in DispId (5
        /// and 6) and slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Connect([System.Runtime.InteropServices.InAttribute()] int cmdID);
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Disconnect([System.Runtime.InteropServices.InAttribute()] int cmdID);
        
        /// <summary>
        /// The parent window handle is passed as a 64-bit unsigned integer. A managed IntPtr handle
        /// has to be converted to ulong before the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ShowSettings([System.Runtime.InteropServices.InAttribute()] ulong ParentHWND);
        
        /// <summary>
        /// Two out parameters carry the results: a MTPA_MCSymbolInfo2 and a BSTR name, which the
        /// marshaler turns into a managed string. If the HRESULT fails, an exception is thrown and
        /// neither out value should be used.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AutoFitBrokerSymbol([System.Runtime.InteropServices.InAttribute()] MTPA_MCSymbolInfo2 MCSymbol, out MTPA_MCSymbolInfo2 pBrokerSymbol, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string BrokerSymbolName);
        
        /// <summary>
        /// The mapping data is an arbitrary VARIANT. The native side decides which variant types it
        /// accepts.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PutSymbolMappingData([System.Runtime.InteropServices.InAttribute()] int cmdID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object pVal);
    }
    
    /// <summary>
    /// IUnknown-only interface with TypeLibType 0x0100 (FOleAutomation). It has no DispIds, so
    /// callers reach it only through the vtable, in declaration order after IUnknown's three slots.
    /// Every method takes only input values and returns nothing. A managed class implementing it
    /// must provide all six methods.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("C44FA56A-BFD4-454D-B572-253D679B668F")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0x0100)))]
    public interface ITC_TradingProfileDataChange {
        
        /// <summary>
        /// Receives bid and ask as doubles. OnRealTime2 and OnRealTime3 extend this same pair with
        /// flags and sizes in separate slots.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnRealTime([System.Runtime.InteropServices.InAttribute()] double bid, [System.Runtime.InteropServices.InAttribute()] double ask);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnConnectionChanged([System.Runtime.InteropServices.InAttribute()] ETM_ConnectionChanged _new_state);
        
        /// <summary>
        /// Carries one bool, marshaled as VARIANT_BOOL like every bool parameter in a COM method
        /// signature.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnEzirohtuaChanged([System.Runtime.InteropServices.InAttribute()] bool _val);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnSymbolMappingChanged();
        
        /// <summary>
        /// Adds one flag for the bid and one for the ask after the two prices, using the parameter
        /// names as they stand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnRealTime2([System.Runtime.InteropServices.InAttribute()] double bid, [System.Runtime.InteropServices.InAttribute()] double ask, [System.Runtime.InteropServices.InAttribute()] bool bid_from_brocker, [System.Runtime.InteropServices.InAttribute()] bool ask_from_brocker);
        
        /// <summary>
        /// Inserts two 64-bit sizes between the prices and the flags. Argument order is bid, ask,
        /// bid_size, ask_size, then the two flags.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnRealTime3([System.Runtime.InteropServices.InAttribute()] double bid, [System.Runtime.InteropServices.InAttribute()] double ask, [System.Runtime.InteropServices.InAttribute()] long bid_size, [System.Runtime.InteropServices.InAttribute()] long ask_size, [System.Runtime.InteropServices.InAttribute()] bool bid_from_brocker, [System.Runtime.InteropServices.InAttribute()] bool ask_from_brocker);
    }
    
    /// <summary>
    /// ComVisibleAttribute(false) keeps these delegates out of the COM-visible surface. Each of the
    /// six mirrors the parameter list of one ITC_TradingProfileDataChange method. Their order here
    /// is alphabetical, not slot order, which does not matter for delegates.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ITC_TradingProfileDataChange_OnConnectionChangedEventHandler([System.Runtime.InteropServices.InAttribute()] ETM_ConnectionChanged _new_state);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ITC_TradingProfileDataChange_OnEzirohtuaChangedEventHandler([System.Runtime.InteropServices.InAttribute()] bool _val);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ITC_TradingProfileDataChange_OnRealTime2EventHandler([System.Runtime.InteropServices.InAttribute()] double bid, [System.Runtime.InteropServices.InAttribute()] double ask, [System.Runtime.InteropServices.InAttribute()] bool bid_from_brocker, [System.Runtime.InteropServices.InAttribute()] bool ask_from_brocker);
    
    /// <summary>
    /// Parameter order matches OnRealTime3 exactly: prices, then sizes, then flags. A handler with
    /// a different order would not bind to this delegate type.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ITC_TradingProfileDataChange_OnRealTime3EventHandler([System.Runtime.InteropServices.InAttribute()] double bid, [System.Runtime.InteropServices.InAttribute()] double ask, [System.Runtime.InteropServices.InAttribute()] long bid_size, [System.Runtime.InteropServices.InAttribute()] long ask_size, [System.Runtime.InteropServices.InAttribute()] bool bid_from_brocker, [System.Runtime.InteropServices.InAttribute()] bool ask_from_brocker);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ITC_TradingProfileDataChange_OnRealTimeEventHandler([System.Runtime.InteropServices.InAttribute()] double bid, [System.Runtime.InteropServices.InAttribute()] double ask);
    
    /// <summary>
    /// Takes no arguments, matching OnSymbolMappingChanged. Any details have to be fetched from
    /// elsewhere.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void ITC_TradingProfileDataChange_OnSymbolMappingChangedEventHandler();
    
    /// <summary>
    /// Dual interface for a collection keyed by profile name. Add takes a plugin name and a profile
    /// name, while Remove and IsExist take only the profile name.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("478B6B26-5AB3-47D7-9A75-3158D69E9220")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ITC_TradingProfileS {
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Add([System.Runtime.InteropServices.InAttribute()] int cmdID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _plugin_name, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _profile_name);
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _profile_name);
        
        /// <summary>
        /// Returns a VARIANT_BOOL-marshaled bool. Checking it before Add or Remove is the only
        /// existence test this interface offers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool IsExist([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string _profile_name);
    }
    
    /// <summary>
    /// IUnknown-only interface (FOleAutomation) with VARIANT payloads for add, remove and change,
    /// plus a pause signal. A managed implementation receives each VARIANT as an object, whose type
    /// depends on the native sender.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E89ACD37-4878-431B-BDB0-9FB9FCB37A08")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0x0100)))]
    public interface ITS_DataChanged {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnAdded([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object _data);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnRemoved([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object _data);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnChanged([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object _data);
        
        /// <summary>
        /// The pause state arrives as a plain 32-bit int, not a marshaled bool. No conversion to
        /// true or false takes place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnPaused([System.Runtime.InteropServices.InAttribute()] int _bPaused);
    }
    
    /// <summary>
    /// IUnknown-only interface. Its connection callback uses the MTPA_ConnectionState enum declared
    /// below, which crosses as its underlying int.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("36F37595-B470-4F39-AC46-B9B65B84DB25")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0x0100)))]
    public interface ITS_ProfileDataChanged {
        
        /// <summary>
        /// The enum value arrives unchecked. An int outside 256, 512 and 768 still converts to
        /// MTPA_ConnectionState, so a switch over it needs a default branch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnConnectionChange([System.Runtime.InteropServices.InAttribute()] MTPA_ConnectionState _data);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnEzirohtuaChange([System.Runtime.InteropServices.InAttribute()] bool _val);
    }
    
    /// <summary>
    /// Single-method IUnknown-only interface. Each call delivers one VARIANT, and its shape is set
    /// by the sender.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("95A16466-F951-40F6-8427-46C5C5682A65")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0x0100)))]
    public interface ITS_RTDataSink {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnRT([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object _data);
    }
    
    /// <summary>
    /// IUnknown-only interface with two methods, reached only through vtable slots 3 and 4 after
    /// IUnknown.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("8B7A33A0-A305-46FB-9665-3254EC7341EB")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0x0100)))]
    public interface ITestELTrader {
        
        /// <summary>
        /// With signature transformation in effect, the int return is the native [out, retval]
        /// value, and the HRESULT turns into an exception on failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTraderID();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FinishTradingTest();
    }
    
    /// <summary>
    /// IUnknown-only interface whose methods all pass VARIANTs by reference. Each ref object
    /// parameter is marshaled as a VARIANT pointer and marked In.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("8B8784F6-DA15-45C8-B42D-CB276E695E26")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0x0100)))]
    public interface ITradeObjectFinfer {
        
        /// <summary>
        /// The order and position variants come in manual and strategy pairs with identical
        /// signatures. Choosing the wrong method still compiles, because every one of them takes
        /// the same ref object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FindManualOrderWindowAndBringToFront([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object _vtOrder);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FindStrategyOrderWindowAndBringToFront([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object _vtOrder);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FindManualPositionWindowAndBringToFront([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object _vtPosition);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FindStrategyPositionWindowAndBringToFront([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object _vtPosition);
        
        /// <summary>
        /// Three separate by-reference VARIANTs are passed in the order indicator names, signal
        /// names, instruments. Swapping arguments is not caught by the compiler, because all three
        /// are object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void EnumAllInstrumentsAndStudies([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object _vtIndicatorNames, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object _vtSignalNames, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object _vtInstruments);
    }
    
    /// <summary>
    /// Dual interface that exposes one member at DispId 21. Early-bound callers reach it by vtable
    /// position, not by that number.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("9A9806D9-FA15-4B1A-9072-1D9201923CD4")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ITradingCenter {
        
        /// <summary>
        /// The limit is an unsigned 32-bit value, so it cannot be negative; zero is a legal
        /// argument. It crosses unchanged as a raw integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ProcessEvents([System.Runtime.InteropServices.InAttribute()] uint max_time_ms);
    }
    
    /// <summary>
    /// IUnknown-only interface holding one method that takes an owner window value.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("45CE8852-E3E5-4474-955D-C279487E1E1F")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0x0100)))]
    public interface IUISettings {
        
        /// <summary>
        /// ComAliasName only records the LONG_PTR type name from the type library. It does not
        /// change how the 64-bit long argument is marshaled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetOwnerWnd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("ATCenterProxy.interop.LONG_PTR")] long lWndOwner);
    }
    
    /// <summary>
    /// The values are multiples of 256 but are not independent flags: Connected (768) equals
    /// Disconnected (256) OR Connecting (512). Compare with ==, because
    /// state.HasFlag(eMTPA_CS_Disconnected) is true for Connected: 768 &amp; 256 = 256.
    /// </summary>
    public enum MTPA_ConnectionState {
        
        eMTPA_CS_Disconnected = 256,
        
        eMTPA_CS_Connecting = 512,
        
        eMTPA_CS_Connected = 768,
    }
    
    /// <summary>
    /// The numbers must match the native side's codes, so never renumber or insert members. Values
    /// run 0 to 12, then 14, 18, 19 and 20. Casting 13 or 15 produces an undefined enum value, for
    /// which Enum.IsDefined returns false.
    /// </summary>
    public enum MTPA_MCSymbolCategories {
        
        eMTPA_MCSC_FUTURE = 0,
        
        eMTPA_MCSC_FUTUREOPTION = 1,
        
        eMTPA_MCSC_STOCK = 2,
        
        eMTPA_MCSC_STOCKOPTION = 3,
        
        eMTPA_MCSC_INDEX = 4,
        
        eMTPA_MCSC_CURROPTION = 5,
        
        eMTPA_MCSC_MUTUALFUND = 6,
        
        eMTPA_MCSC_MONEYMKTFUND = 7,
        
        eMTPA_MCSC_INDEXOPTION = 8,
        
        eMTPA_MCSC_CASH = 9,
        
        eMTPA_MCSC_BOND = 10,
        
        eMTPA_MCSC_SPREAD = 11,
        
        eMTPA_MCSC_FOREX = 12,
        
        /// <summary>
        /// The numbering jumps from 12 to 14 here. Code that indexes an array by this enum cannot
        /// assume contiguous values.
        /// </summary>
        eMTPA_MCSC_COMPOSITE = 14,
        
        /// <summary>
        /// A second gap follows: 15 to 17 have no member, and the sequence resumes at 18.
        /// </summary>
        eMTPA_MCSC_CUSTOM_FUTURES = 18,
        
        eMTPA_MCSC_CMDTY = 19,
        
        /// <summary>
        /// The highest value is 20. A table sized by the largest member needs 21 entries, even
        /// though only 17 are defined.
        /// </summary>
        eMTPA_MCSC_CRYPTO = 20,
    }
}
