/*
 * Describes a breakout-fade ATM strategy through a dual COM interface. It offers read-only stop
 * and limit levels and a writable quantity.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("6F2BD097-7F97-42B9-A5E0-2950C5E23B09"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ITC_ATMStrategyBreakOutFade
    {
        [DispId(1)]
        ITC_ATM_Level2 StopLevel { [return: MarshalAs(UnmanagedType.Interface)][DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        ITC_ATM_Level2 LimitLevel { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Unsigned 32-bit like the breakout quantity, so a negative C# int must be converted
        /// explicitly before assignment.
        /// </summary>
        [DispId(3)]
        uint Quantity { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)][param: In] set; }
    }
}
