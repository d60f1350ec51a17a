/*
 * Describes a break-even ATM strategy through a dual COM interface. It offers two read-only level
 * objects and read-write stop-order parameters.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("34C3D9EA-F19E-48A9-A95D-2083767336FD"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ITC_ATMStrategyBreakEven
    {
        /// <summary>
        /// The profit target is typed ITC_ATM_Level, while the break-even level below is
        /// ITC_ATM_Level2, so the two cannot be used interchangeably.
        /// </summary>
        [DispId(1)]
        ITC_ATM_Level ProfitTargetLevel { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        ITC_ATM_Level2 BreakEvenLevel { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(3)]
        ATM_SLOrderParams StopOrderParams { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }
    }

}
