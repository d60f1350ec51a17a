/*
 * Declares runtime-callable wrapper classes for COM objects. Each ComImport class is bound to a
 * registered COM class by its Guid, so `new` asks COM to create that object. Every extern member
 * body is supplied by the runtime, which forwards the call to the matching interface of the live
 * COM object. The classes hold no managed fields: all state lives in the COM object and crosses
 * the boundary as interface pointers, BSTR strings and VARIANT values, as each MarshalAs attribute
 * specifies. A failing HRESULT from any call surfaces as a managed exception. Classes that name
 * ComSourceInterfaces also expose the change events of those source interfaces.
 */
namespace ATCenterProxy.interop {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The only class here flagged creatable in the type library and the only one without
    /// ComSourceInterfaces, so it declares no events. Its members come from four implemented
    /// interfaces, and each call is routed through the interface that declares it.
    /// </summary>
    [ComImport, Guid("C3A36FA3-B53F-4F3D-8C3B-6C1F5909A729"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class CATCenterProxyObjClass : ITradingCenter, CATCenterProxyObj, ITC_TradeManagement, ITC_CommandsFactory {

        /// <summary>
        /// DispId 0x15 (21) only matters when the member is reached through IDispatch late binding;
        /// calls through the vtable of the declaring interface ignore it.
        /// </summary>
        [DispId(0x15)]
        public virtual extern void ProcessEvents([In] uint max_time_ms);
        /// <summary>
        /// reason is marshaled as a BSTR; a null string is passed as a null BSTR rather than an
        /// empty one.
        /// </summary>
        public virtual extern void TurnATOff([In] int cmdID, [In] int _trader_id, [In] ETM_TurnATOptions options, [In, MarshalAs(UnmanagedType.BStr)] string reason);
        /// <summary>
        /// _profile travels as a COM interface pointer, so the argument must be a COM object or a
        /// COM-visible managed object.
        /// </summary>
        public virtual extern void TurnATOffByProfile([In] int cmdID, [In, MarshalAs(UnmanagedType.Interface)] CProfile _profile, [In] ETM_TurnATOptions options);
        /// <summary>
        /// _pos is converted to a VARIANT by the standard rules, for example an int becomes VT_I4,
        /// a string VT_BSTR and null VT_EMPTY. A managed value with no VARIANT mapping fails at the
        /// call.
        /// </summary>
        public virtual extern void LockPosition([In, MarshalAs(UnmanagedType.Struct)] object _pos);
        public virtual extern void EnsureProfilesConnected([In] int cmdID);
        /// <summary>
        /// Takes its position argument in the same VARIANT form as LockPosition, so the same
        /// conversion rules apply to both.
        /// </summary>
        public virtual extern void UnLockPosition([In, MarshalAs(UnmanagedType.Struct)] object _pos);
        /// <summary>
        /// The returned interface pointer is wrapped and cast to CmdBase; a null pointer comes back
        /// as null, so callers should check the result before using it. _context follows the same
        /// VARIANT rules as the position arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CmdBase CreateCommand([In] ETM_Commands _id, [In, MarshalAs(UnmanagedType.Struct)] object _context);
    }

    /// <summary>
    /// The ComSourceInterfaces string is a null-separated list ended by a double null, and here it
    /// names a single event source. That source is what OnItemChanged below is connected to.
    /// </summary>
    [ComImport, Guid("01667794-4CCC-4EE7-8ADE-B954CBF64C70"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CATMSStorageClass : ITC_ATMStrategiesStorage, CATMSStorage, ITC_ItemsChanged_Event, ITS_DataChanged, ITC_ATMTradingDataChange {
        /// <summary>
        /// Adding or removing a handler subscribes or unsubscribes through the ITC_ItemsChanged
        /// source named in the class attribute; the COM object decides when the event fires.
        /// </summary>
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;


        /// <summary>
        /// The result comes back as a SAFEARRAY that the runtime converts to object[], with each
        /// VARIANT element turned into a managed object. _slot and _type are passed by value as a
        /// 32-bit int and an enum.
        /// </summary>
        [DispId(5)]
        public virtual extern object[] GetItems([In] int _slot, [In] ETM_ATMStrategyType _type);
        /// <summary>
        /// Returns a freshly wrapped interface pointer built from _pattern; _pattern itself is only
        /// passed in.
        /// </summary>
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITC_ATMStrategyItem CreateFrom([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _pattern);
        [DispId(11)]
        public virtual extern void Add([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _val);
        [DispId(12)]
        public virtual extern void Change([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _val);
        [DispId(13)]
        public virtual extern void Delete([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _val);
        /// <summary>
        /// Uses the same int slot numbering as GetItems and passes _desc as a BSTR.
        /// </summary>
        [DispId(14)]
        public virtual extern void CreateFromAndAdd([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _pattern, [In] int _slot, [In, MarshalAs(UnmanagedType.BStr)] string _desc);
        [DispId(15)]
        public virtual extern void SetAutoApply([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _Item, [In] bool _val);
        /// <summary>
        /// Unlike Add, which returns nothing, this returns an item interface, so a caller that
        /// needs the resulting item afterwards uses this method.
        /// </summary>
        [DispId(0x10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITC_ATMStrategyItem AddSync([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _val);
        /// <summary>
        /// These On-prefixed members are ordinary methods of ITS_DataChanged and
        /// ITC_ATMTradingDataChange. Calling one is a direct call into the COM object, separate
        /// from the managed OnItemChanged event declaration.
        /// </summary>
        public virtual extern void OnAdded([In, MarshalAs(UnmanagedType.Struct)] object _data);
        public virtual extern void OnRemoved([In, MarshalAs(UnmanagedType.Struct)] object _data);
        public virtual extern void OnChanged([In, MarshalAs(UnmanagedType.Struct)] object _data);
        /// <summary>
        /// _bPaused is a plain 32-bit int, so no bool conversion happens on the way in.
        /// </summary>
        public virtual extern void OnPaused([In] int _bPaused);
        /// <summary>
        /// _new_defaults is passed as a VARIANT under the same conversion rules as the other object
        /// parameters.
        /// </summary>
        public virtual extern void OnAutoAppliedAdd([In, MarshalAs(UnmanagedType.Struct)] object _new_defaults);
        public virtual extern void OnAutoAppliedRemoved([In, MarshalAs(UnmanagedType.Struct)] object _new_defaults);
        public virtual extern void OnSymbolCategoryChanged([In] int _new_val);
        public virtual extern void OnAACountChanged([In] int _new_val);
        public virtual extern void OnAAStateChanged([In] int _new_val);
    }

    /// <summary>
    /// Two event sources are listed; the first, ITC_ListItemsChanged, is the default source
    /// interface.
    /// </summary>
    [ComImport, Guid("DFD0A1EC-C94C-4C93-A5AE-54E3C2ED8BB7"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CAccountsCollClass : ITC_AccountList, CAccountsColl, ITC_ListItemsChanged_Event, ITC_Clearable, ITC_ItemContent, ITC_ItemsChanged_Event {
        /// <summary>
        /// Each event corresponds to one source in the attribute: OnItemChanged to ITC_ItemsChanged
        /// and OnDataChanged to ITC_ListItemsChanged.
        /// </summary>
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;


        #region ITC_Clearable
        /// <summary>
        /// The parameterless Clear of ITC_Clearable, implemented by every collection class in this
        /// namespace.
        /// </summary>
        public virtual extern void Clear();
        #endregion

    }

    /// <summary>
    /// Implements ITC_PositionListFilter, the same filter interface as the two positions
    /// collections, so filter code written against that interface works on all three.
    /// </summary>
    [ComImport, Guid("31E2FD7E-EFB9-4023-8873-769A64B4A031"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CActiveATMsCollClass : ITC_ActiveATMsList, CActiveATMsColl, ITC_ListItemsChanged_Event, ITC_PositionListFilter, ITC_Clearable, ITC_ItemContent, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;


        #region ITC_PositionListFilter
        /// <summary>
        /// Apply and ApplySync are two separate parameterless entries on the filter interface, and
        /// both are forwarded unchanged to the COM object.
        /// </summary>
        public virtual extern void Apply();
        public virtual extern void ApplySync();
        #endregion

        #region ITC_Clearable
        public virtual extern void Clear();
        #endregion

    }

    /// <summary>
    /// Here Apply and ApplySync come from ITC_AlertListFilter, even though they are not grouped in
    /// a region as in the other collection classes.
    /// </summary>
    [ComImport, Guid("E9106858-9CCC-472B-9F4D-0A4E20329104"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CAlertsCollClass : ITC_AlertList, CAlertsColl, ITC_ListItemsChanged_Event, ITC_Clearable, ITC_ItemContent, ITC_AlertListFilter, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;

        #region ITC_Clearable
        public virtual extern void Clear();
        #endregion

        /// <summary>
        /// Resolved through ITC_AlertListFilter, the only interface on this class that brings an
        /// Apply pair.
        /// </summary>
        public virtual extern void Apply();
        public virtual extern void ApplySync();
    }

    /// <summary>
    /// This class and the four list-like filter classes after it declare identical members and
    /// differ only in Guid and in their own coclass interface. The Guid of the class constructed
    /// therefore decides which COM object the same calls reach.
    /// </summary>
    [ComImport, Guid("6851FEC0-0D7D-4D99-999A-0882659672EF"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CListLikeFilterAccountsClass : ITC_ListLikeFilterContent, CListLikeFilterAccounts, ITC_ListItemsChanged_Event, ITC_ListLikeFilter, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;

        /// <summary>
        /// Val is passed as a VARIANT, so the comparison receives whatever the managed value
        /// converts to.
        /// </summary>
        public virtual extern bool IsDefault([In, MarshalAs(UnmanagedType.Struct)] object Val);
        public virtual extern void SetCurrentAsDefault();
        /// <summary>
        /// The bool setters each take a single flag and return nothing.
        /// </summary>
        public virtual extern void ResetEmptyFilter2Default([In] bool _val);
        public virtual extern void SetAvoidDead([In] bool _val);
    }

    [ComImport, Guid("71B428B5-D9F0-46D4-B8ED-A1D1CF85620F"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CListLikeFilterIntClass : ITC_ListLikeFilterContent, CListLikeFilterInt, ITC_ListItemsChanged_Event, ITC_ListLikeFilter, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;

        public virtual extern bool IsDefault([In, MarshalAs(UnmanagedType.Struct)] object Val);
        public virtual extern void SetCurrentAsDefault();
        public virtual extern void ResetEmptyFilter2Default([In] bool _val);
        public virtual extern void SetAvoidDead([In] bool _val);
    }

    [ComImport, Guid("EE871F10-44A9-493E-ADBB-24FCC8FC925D"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CListLikeFilterMaskIntClass : ITC_ListLikeFilterContent, CListLikeFilterMaskInt, ITC_ListItemsChanged_Event, ITC_ListLikeFilter, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;

        public virtual extern bool IsDefault([In, MarshalAs(UnmanagedType.Struct)] object Val);
        public virtual extern void SetCurrentAsDefault();
        public virtual extern void ResetEmptyFilter2Default([In] bool _val);
        public virtual extern void SetAvoidDead([In] bool _val);
    }

    [ComImport, Guid("10B31D9B-D44C-43AA-8B4E-938F11E2E61B"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CListLikeFilterStringsClass : ITC_ListLikeFilterContent, CListLikeFilterStrings, ITC_ListItemsChanged_Event, ITC_ListLikeFilter, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;

        public virtual extern bool IsDefault([In, MarshalAs(UnmanagedType.Struct)] object Val);
        public virtual extern void SetCurrentAsDefault();
        public virtual extern void ResetEmptyFilter2Default([In] bool _val);
        public virtual extern void SetAvoidDead([In] bool _val);
    }

    [ComImport, Guid("F769CB2B-8F09-4237-979E-ED227FCA2D01"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CListLikeFilterSymbolsClass : ITC_ListLikeFilterContent, CListLikeFilterSymbols, ITC_ListItemsChanged_Event, ITC_ListLikeFilter, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;

        public virtual extern bool IsDefault([In, MarshalAs(UnmanagedType.Struct)] object Val);
        public virtual extern void SetCurrentAsDefault();
        public virtual extern void ResetEmptyFilter2Default([In] bool _val);
        public virtual extern void SetAvoidDead([In] bool _val);
    }

    /// <summary>
    /// Declared exactly like the other list-like filter classes; the name is kept as it stands.
    /// </summary>
    [ComImport, Guid("A23E70BC-BE0F-4773-A41E-8B94D8980695"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CListLikeFilterZerroClass : ITC_ListLikeFilterContent, CListLikeFilterZerro, ITC_ListItemsChanged_Event, ITC_ListLikeFilter, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;

        public virtual extern bool IsDefault([In, MarshalAs(UnmanagedType.Struct)] object Val);
        public virtual extern void SetCurrentAsDefault();
        public virtual extern void ResetEmptyFilter2Default([In] bool _val);
        public virtual extern void SetAvoidDead([In] bool _val);
    }

    /// <summary>
    /// Besides the shared events and Clear, exposes indexed getters from ITC_LogList and an Apply
    /// pair from ITC_LogListFilter.
    /// </summary>
    [ComImport, Guid("6FB27189-D991-4750-B255-22E8B0E333A7"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CLogsCollClass : ITC_LogList, CLogsColl, ITC_ListItemsChanged_Event, ITC_Clearable, ITC_ItemContent, ITC_LogListFilter, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;


        #region ITC_LogList
        /// <summary>
        /// SpecialName marks this as the accessor of an indexed property on ITC_LogList: index
        /// picks the entry, and the BSTR result becomes a managed string, or null when the BSTR is
        /// null.
        /// </summary>
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(3)]
        public virtual extern string get_Symbol([In] int index);
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(4)]
        public virtual extern string get_Broker([In] int index);
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(5)]
        public virtual extern string get_Message([In] int index);
        /// <summary>
        /// The enum result crosses as its underlying integer value and is cast to
        /// ETM_MessageCategory without range checking.
        /// </summary>
        [SpecialName]
        [DispId(6)]
        public virtual extern ETM_MessageCategory get_Category([In] int index);
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(7)]
        public virtual extern string get_Source([In] int index);
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(8)]
        public virtual extern string get_BrokerSymbol([In] int index);
        /// <summary>
        /// Returns the whole entry as a wrapped ITC_LogItem, in contrast to the per-field string
        /// getters above that read one value per call.
        /// </summary>
        [SpecialName]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITC_LogItem get_Item([In] int index);
        #endregion

        #region ITC_Clearable
        public virtual extern void Clear();
        #endregion

        #region ITC_LogListFilter
        public virtual extern void Apply();
        public virtual extern void ApplySync();
        #endregion

    }

    /// <summary>
    /// Its Apply pair belongs to ITC_OrderListFilter; otherwise it follows the same collection
    /// pattern as the log and alert lists.
    /// </summary>
    [ComImport, Guid("46CC1386-CAAD-4EED-AC77-9F6EACB87ACA"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class COrdersCollClass : ITC_OrderList, COrdersColl, ITC_ListItemsChanged_Event, ITC_Clearable, ITC_ItemContent, ITC_OrderListFilter, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;


        #region ITC_Clearable
        public virtual extern void Clear();
        #endregion

        #region ITC_OrderListFilter
        public virtual extern void Apply();
        public virtual extern void ApplySync();
        #endregion

    }

    /// <summary>
    /// Exposes its entries through ITC_OpenPositionList and filtering through
    /// ITC_PositionListFilter.
    /// </summary>
    [ComImport, Guid("0F667142-D3D4-460F-90E8-63CF1E1124A1"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CPositionsCollClass : ITC_OpenPositionList, CPositionsColl, ITC_ListItemsChanged_Event, ITC_PositionListFilter, ITC_Clearable, ITC_ItemContent, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;


        #region ITC_PositionListFilter
        public virtual extern void Apply();
        public virtual extern void ApplySync();
        #endregion

        #region ITC_Clearable
        public virtual extern void Clear();
        #endregion
    }

    /// <summary>
    /// Implements ITC_OpenPositionList just like CPositionsCollClass, so code typed against that
    /// interface handles both collections. The different order of the attributes has no effect.
    /// </summary>
    [ComImport, ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0"), ClassInterface(ClassInterfaceType.None), Guid("CFEC8235-5BB2-45D8-AED6-DD25E925E05A")]
    public class CPositionsHistoryCollClass : ITC_OpenPositionList, CPositionsHistoryColl, ITC_ListItemsChanged_Event, ITC_PositionListFilter, ITC_Clearable, ITC_ItemContent, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;

        #region ITC_PositionListFilter
        /// <summary>
        /// Same filter interface and call pair as the open positions collection; only the target
        /// COM object, fixed by the class Guid, differs.
        /// </summary>
        public virtual extern void Apply();
        public virtual extern void ApplySync();
        #endregion

        #region ITC_Clearable
        public virtual extern void Clear();
        #endregion
    }
}
