/*
 * Represents a level whose Offset, Price and Enabled can be read and written, and whose IsActive,
 * IsExecuted and Action are read-only. ConvertTo takes an EATM_OffsetType and returns nothing.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), ComImport, Guid("F045E365-BA4E-4036-93B0-857961BDDACA")]
    public interface ITC_ATM_Level
    {
        /// <summary>
        /// ATM_Offset has no MarshalAs attribute, so default struct marshaling applies when reading
        /// and writing it.
        /// </summary>
        [DispId(1)]
        ATM_Offset Offset { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In][DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void ConvertTo([In] EATM_OffsetType Val);
        [DispId(3)]
        double Price { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In][MethodImpl(MethodImplOptions.InternalCall), DispId(3)] set; }
        [DispId(4)]
        bool Enabled { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In][MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }
        [DispId(5)]
        bool IsActive { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; }
        [DispId(6)]
        bool IsExecuted { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(7)]
        MTPA_OrdrActn Action { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
