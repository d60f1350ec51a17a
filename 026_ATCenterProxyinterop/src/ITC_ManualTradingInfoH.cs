/*
 * Declares a COM interface exposing a filled-orders collection and a method that takes from and to
 * bounds.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("2E74ABA8-457D-4C17-BD67-82F33E0636A7"), TypeLibType((short) 0x1040), ComImport]
    public interface ITC_ManualTradingInfoH
    {
        [DispId(1)]
        COrdersColl HistoryFilledOrders { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; }

        /// <summary>
        /// Both bounds are VARIANTs, so the value types accepted are decided by the COM object, not
        /// by this declaration.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetHistoryOrdersInterval([In, MarshalAs(UnmanagedType.Struct)] object from, [In, MarshalAs(UnmanagedType.Struct)] object to);
    }
}
