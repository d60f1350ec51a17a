/*
 * Holds a count and an indexed set of ITC_ATMStrategyTrailingsLegs objects, plus readable,
 * writable ATM_SLOrderParams; LegsCount and the indexer are separate calls into the unmanaged
 * object.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("B5F47B1A-F18F-4F11-9AB4-CD8F121958C3"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_ATMStrategyTrailingStop
    {
        [DispId(1)]
        int LegsCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        /// <summary>
        /// IndexerName makes the indexer appear to other languages as a property named Leg rather
        /// than Item.
        /// </summary>
        [DispId(2), IndexerName("Leg")]
        ITC_ATMStrategyTrailingsLegs this[[In] int idx] { [return: MarshalAs(UnmanagedType.Interface)][MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        [DispId(3)]
        ATM_SLOrderParams StopOrderParams { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [param: In][DispId(3), MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
