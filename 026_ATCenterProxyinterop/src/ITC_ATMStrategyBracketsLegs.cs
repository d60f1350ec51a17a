/*
 * Describes one leg of a brackets strategy through a dual COM interface. Two flags and two level
 * objects are read-only, and only Quantity can be written.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("2A59D5D9-CFB5-444F-9EDF-62BC3E70F1C5")]
    [ComImport]
    public interface ITC_ATMStrategyBracketsLegs
    {
        [DispId(1)]
        bool IsActive { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        bool IsExecuted { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        /// <summary>
        /// Both the profit target and the stop loss are returned as ITC_ATM_Level2 interface
        /// pointers.
        /// </summary>
        [DispId(3)]
        ITC_ATM_Level2 ProfitTargetLevel { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)][return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(4)]
        ITC_ATM_Level2 StopLossLevel { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)][return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Only writable member here. Its ATM_Quantity type differs from the plain uint quantity of
        /// the breakout interfaces.
        /// </summary>
        [DispId(5)]
        ATM_Quantity Quantity { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)][param: In] set; }
    }

}
