// Types of the trading center's type library that the interop files use and that no part holds,
// declared from their use: the coclass interfaces (IID of the default interface, as the type-library
// importer names them), the plain interfaces and records that members return (IIDs from the
// GUID tables of the other parts), and the event glue of the four outgoing interfaces. No code here
// calls members of the plain interfaces, so they declare none.
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A dual, dispatchable interface with no members (TypeLibType 0x1040 sets the FDual and
    /// FDispatchable flags). A cast to it only asks the COM object, through QueryInterface, whether
    /// it supports this IID; no vtable slot is ever called through it. The empty interfaces below
    /// work the same way.
    /// </summary>
    [ComImport, Guid("4F3EE4E7-1A38-4554-9CE8-2F1E4AD1C0A0"), TypeLibType((short)0x1040)]
    public interface ITC_ItemContent { }

    [ComImport, Guid("247CAC96-4B45-4378-9D00-DF7F594EB509"), TypeLibType((short)0x1040)]
    public interface ITC_AccountList { }

    [ComImport, Guid("967E0458-50C6-4384-A221-0FDC02454506"), TypeLibType((short)0x1040)]
    public interface ITC_ActiveATMsList { }

    [ComImport, Guid("89A60822-B6E2-4BE7-995E-5DC63B296C8E"), TypeLibType((short)0x1040)]
    public interface ITC_AlertList { }

    [ComImport, Guid("2FB2AB32-4553-43D1-BA6D-2ABE5FF337E2"), TypeLibType((short)0x1040)]
    public interface ITC_OrderList { }

    [ComImport, Guid("1E69F7CF-6C30-4CFA-A998-C0E9A16F4A30"), TypeLibType((short)0x1040)]
    public interface ITC_OpenPositionList { }

    [ComImport, Guid("46533DFC-BB35-41E9-B888-B5ACFBF7C91D"), TypeLibType((short)0x1040)]
    public interface ITC_ListLikeFilterContent { }

    [ComImport, Guid("5FE04373-467A-46C0-B56E-BFB63DC61A39"), TypeLibType((short)0x1040)]
    public interface ITC_PositionH { }

    [ComImport, Guid("9A03936D-CBF6-4368-9FB1-AB9B3A248C37"), TypeLibType((short)0x1040)]
    public interface ITC_OrderItemEx { }

    /// <summary>
    /// Fields stay in their declared order, and Pack = 8 lets the double sit on an 8-byte boundary.
    /// With a 4-byte enum, value therefore lands at offset 8 and the record is 16 bytes. The Guid
    /// names the record for COM when it is marshaled as a user-defined type.
    /// </summary>
    [Guid("D797AE13-EBC3-4CDF-A0BB-8AE97B845EEA"), StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct ATM_Offset
    {
        public EATM_OffsetType type;
        public double value;
    }

    /// <summary>
    /// Laid out like ATM_Offset: a size mode followed by a double on an 8-byte boundary.
    /// </summary>
    [Guid("D961D83A-CFED-4EA7-B756-8A974576784E"), StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct ATM_Quantity
    {
        public ETradeSizeMode mode;
        public double value;
    }

    /// <summary>
    /// Holds a single enum field, so its size is just that enum's size.
    /// </summary>
    [Guid("59511C74-8D34-400B-BFC6-AAF702EEC823"), StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct ATM_SLOrderParams
    {
        public ETraderEmulateOrderParam emulation;
    }

    /// <summary>
    /// The CoClass attribute lets C# code write `new CATCenterProxyObj()`: the runtime creates
    /// CATCenterProxyObjClass and hands back this interface. Members inherited from ITradingCenter
    /// are reached through ITradingCenter's own IID, not through this interface's vtable.
    /// </summary>
    [ComImport, Guid("9A9806D9-FA15-4B1A-9072-1D9201923CD4"), CoClass(typeof(CATCenterProxyObjClass))]
    public interface CATCenterProxyObj : ITradingCenter { }

    /// <summary>
    /// Joins the storage interface with the event interface of its source, so one reference can
    /// both call the storage and attach ItemsChanged handlers.
    /// </summary>
    [ComImport, Guid("4C4AA353-F636-4723-B108-DE3EEB8DD958"), CoClass(typeof(CATMSStorageClass))]
    public interface CATMSStorage : ITC_ATMStrategiesStorage, ITC_ItemsChanged_Event { }

    [ComImport, Guid("1A7C9FC9-DEE8-4BB1-BD89-1A5CFF82A0EB"), CoClass(typeof(CProfileClass))]
    public interface CProfile : ITC_TradingProfile, ITC_TradingProfileDataChange_Event { }

    [ComImport, Guid("03D82CE6-5617-4C15-8D4E-FBA0FF4916B6"), CoClass(typeof(CmdBaseClass))]
    public interface CmdBase : ITC_Command, ITC_CommandChanged_Event { }

    /// <summary>
    /// Carries the same GUID as ITC_AccountList, because a coclass interface takes the IID of its
    /// default interface. Casting between the two therefore asks the object for one and the same
    /// interface.
    /// </summary>
    [ComImport, Guid("247CAC96-4B45-4378-9D00-DF7F594EB509"), CoClass(typeof(CAccountsCollClass))]
    public interface CAccountsColl : ITC_AccountList, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("967E0458-50C6-4384-A221-0FDC02454506"), CoClass(typeof(CActiveATMsCollClass))]
    public interface CActiveATMsColl : ITC_ActiveATMsList, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("89A60822-B6E2-4BE7-995E-5DC63B296C8E"), CoClass(typeof(CAlertsCollClass))]
    public interface CAlertsColl : ITC_AlertList, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("EEA82DCD-7F9B-4373-A76D-B393769FEA0D"), CoClass(typeof(CLogsCollClass))]
    public interface CLogsColl : ITC_LogList, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("2FB2AB32-4553-43D1-BA6D-2ABE5FF337E2"), CoClass(typeof(COrdersCollClass))]
    public interface COrdersColl : ITC_OrderList, ITC_ListItemsChanged_Event { }

    /// <summary>
    /// This interface and the next two share the ITC_OpenPositionList IID and differ only in their
    /// CoClass. `new` decides which native class is created, but a cast cannot tell the three
    /// apart.
    /// </summary>
    [ComImport, Guid("1E69F7CF-6C30-4CFA-A998-C0E9A16F4A30"), CoClass(typeof(CPositionsCollClass))]
    public interface CPositionsColl : ITC_OpenPositionList, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("1E69F7CF-6C30-4CFA-A998-C0E9A16F4A30"), CoClass(typeof(CPositionsHistoryCollClass))]
    public interface CPositionsHistoryColl : ITC_OpenPositionList, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("1E69F7CF-6C30-4CFA-A998-C0E9A16F4A30"), CoClass(typeof(CStrategyPositionsCollClass))]
    public interface CStrategyPositionsColl : ITC_OpenPositionList, ITC_ListItemsChanged_Event { }

    /// <summary>
    /// The six filter interfaces share the ITC_ListLikeFilterContent IID. Only the CoClass target
    /// tells them apart, and that matters only when an object is created with `new`.
    /// </summary>
    [ComImport, Guid("46533DFC-BB35-41E9-B888-B5ACFBF7C91D"), CoClass(typeof(CListLikeFilterAccountsClass))]
    public interface CListLikeFilterAccounts : ITC_ListLikeFilterContent, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("46533DFC-BB35-41E9-B888-B5ACFBF7C91D"), CoClass(typeof(CListLikeFilterIntClass))]
    public interface CListLikeFilterInt : ITC_ListLikeFilterContent, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("46533DFC-BB35-41E9-B888-B5ACFBF7C91D"), CoClass(typeof(CListLikeFilterMaskIntClass))]
    public interface CListLikeFilterMaskInt : ITC_ListLikeFilterContent, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("46533DFC-BB35-41E9-B888-B5ACFBF7C91D"), CoClass(typeof(CListLikeFilterStringsClass))]
    public interface CListLikeFilterStrings : ITC_ListLikeFilterContent, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("46533DFC-BB35-41E9-B888-B5ACFBF7C91D"), CoClass(typeof(CListLikeFilterSymbolsClass))]
    public interface CListLikeFilterSymbols : ITC_ListLikeFilterContent, ITC_ListItemsChanged_Event { }

    [ComImport, Guid("46533DFC-BB35-41E9-B888-B5ACFBF7C91D"), CoClass(typeof(CListLikeFilterZerroClass))]
    public interface CListLikeFilterZerro : ITC_ListLikeFilterContent, ITC_ListItemsChanged_Event { }

}
