/*
 * Describes a brackets ATM strategy through a dual COM interface. It gives a leg count, indexed
 * access to each leg, and stop-order parameters that can be read and written.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("E34CEABA-4059-4B73-B8A3-C23376940174")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ITC_ATMStrategyBrackets
    {
        [DispId(1)]
        int LegsCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        /// <summary>
        /// IndexerName makes the CLR name of this indexer Leg instead of Item, while C# callers
        /// still use bracket syntax.
        /// </summary>
        [IndexerName("Leg"), DispId(2)]
        ITC_ATMStrategyBracketsLegs this[[In] int idx]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][return: MarshalAs(UnmanagedType.Interface)] get;
        }
        /// <summary>
        /// Get and set share DispId 3 and pass ATM_SLOrderParams by value.
        /// </summary>
        [DispId(3)]
        ATM_SLOrderParams StopOrderParams { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)][param: In] set; }
    }

}
