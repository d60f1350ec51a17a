/*
 * Reads one account's figures from the unmanaged object. Profile, account name and currency come
 * back as BSTR strings, the money and time values as VARIANTs typed object, and two bool flags sit
 * beside them. None of the members can be set.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("75DE1CD4-635C-4E91-A52E-7E7EAB609A78"), TypeLibType((short) 0x1040), ComImport]
    public interface ITC_AccountItem
    {
        [DispId(1)]
        string Profile { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        string AccountName { [return: MarshalAs(UnmanagedType.BStr)][DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        object Balance { [return: MarshalAs(UnmanagedType.Struct)][DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(4)]
        object Equity { [return: MarshalAs(UnmanagedType.Struct)][DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(5)]
        object OpenPL { [return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; }
        [DispId(6)]
        bool BalanceInPrcnt { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(7)]
        bool EquityInPrcnt { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(8)]
        object Margin { [return: MarshalAs(UnmanagedType.Struct)][DispId(8), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(9)]
        object MarginAsPrcnt { [return: MarshalAs(UnmanagedType.Struct)][DispId(9), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(10)]
        object AvailableToTrade { [return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall), DispId(10)] get; }
        /// <summary>
        /// ExtAttributes is a VARIANT as well, so inspect its runtime type before casting it.
        /// </summary>
        [DispId(11)]
        object ExtAttributes { [return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall), DispId(11)] get; }
        [DispId(12)]
        string Currency { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; }
        /// <summary>
        /// LastUpdate is typed object, not DateTime, so any time it holds arrives boxed and must be
        /// unpacked by the caller.
        /// </summary>
        [DispId(13)]
        object LastUpdate { [return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall), DispId(13)] get; }
    }
}
