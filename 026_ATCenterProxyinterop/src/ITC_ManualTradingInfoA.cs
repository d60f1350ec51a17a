/*
 * Declares a read-only COM interface exposing three current-state objects: an order list, an open
 * position item and a collection of active items. Each is returned as an interface pointer fetched
 * from the COM object on every property read.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), Guid("27E38593-0033-4230-9D93-0FD78735101B"), ComImport]
    public interface ITC_ManualTradingInfoA
    {
        [DispId(1)]
        ITC_OrderListEx ActiveOrders { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        [DispId(2)]
        ITC_PositionItemEx OpenPosition { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] get; }

        [DispId(3)]
        CActiveATMsColl ActiveATMs { [return: MarshalAs(UnmanagedType.Interface)] [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}
