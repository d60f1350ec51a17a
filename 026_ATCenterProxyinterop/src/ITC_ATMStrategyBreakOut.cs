/*
 * Describes a breakout ATM strategy through a dual COM interface. It offers read-only buy and sell
 * levels and a writable quantity.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("96E5CFCC-6E98-46EE-A027-E928B79345B3"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ITC_ATMStrategyBreakOut
    {
        [DispId(1)]
        ITC_ATM_Level2 BuyLevel { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        ITC_ATM_Level2 SellLevel { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// As an unsigned 32-bit value, this quantity cannot hold a negative number.
        /// </summary>
        [DispId(3)]
        uint Quantity { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)][param: In] set; }
    }
}
