/*
 * Read-only view of an alert: a VARIANT time, BSTR message and source strings, and a double price,
 * each fetched by a separate call into the unmanaged object.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), Guid("01D9B49D-A6FB-407C-98AC-3382A793EF83"), ComImport]
    public interface ITC_AlertItem
    {
        /// <summary>
        /// Time is typed object, not DateTime, so check its runtime type before converting.
        /// </summary>
        [DispId(1)]
        object Time { [return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        string Message { [return: MarshalAs(UnmanagedType.BStr)][DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        double Price { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
        [DispId(4)]
        string Source { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }
    }
}
