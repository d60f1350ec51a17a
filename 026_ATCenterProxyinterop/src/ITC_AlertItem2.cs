/*
 * Adds three read-only values for an alert: symbol and resolution as BSTR strings and an int price
 * scale code.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("AB8CAADE-D4DD-4628-A5E2-0E9ABE7CAEC1"), TypeLibType((short) 0x1040), ComImport]
    public interface ITC_AlertItem2
    {
        [DispId(1)]
        string Symbol { [return: MarshalAs(UnmanagedType.BStr)][DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        string Resolution { [return: MarshalAs(UnmanagedType.BStr)][DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The int passes through unchanged, and nothing in this interface maps its values.
        /// </summary>
        [DispId(3)]
        int PriceScaleCode { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
    }
}
