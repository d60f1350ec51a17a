/*
 * Carries the market and order context for an ATM strategy through a dual COM interface. All five
 * properties, the ask and bid prices, the action, the price and the symbol, can be read and
 * written.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("7431EB3E-5137-459C-A0C1-51A8E439B84E"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ITC_ATMStrategyContext
    {
        /// <summary>
        /// Ask, bid and price are plain doubles with no range checks on this side.
        /// </summary>
        [DispId(1)]
        double AskPrice { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)][param: In] set; }
        [DispId(2)]
        double BidPrice { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][param: In] set; }
        /// <summary>
        /// Action uses the ETM_OrderAction enum, so assigned values travel as that enum's
        /// underlying integer.
        /// </summary>
        [DispId(3)]
        ETM_OrderAction Action { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)][param: In] set; }
        [DispId(4)]
        double Price { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [param: In][MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }
        /// <summary>
        /// The getter and setter both use DispId 5 and pass the MTPA_MCSymbolInfo2 type across the
        /// boundary.
        /// </summary>
        [DispId(5)]
        MTPA_MCSymbolInfo2 Symbol { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)][param: In] set; }
    }
}
