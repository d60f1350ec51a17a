/*
 * Declares a COM dual interface whose object exposes two ITC_ATM_Level2 references and a readable,
 * writable unsigned Quantity, all served by calls into the unmanaged implementation.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 0x1040 combines the dual and dispatchable type-library flags, so members are reachable both
    /// by vtable slot and by DispId.
    /// </summary>
    [Guid("11137EE1-0FD3-4738-8494-14A5DA4DCE7C"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_ATMStrategyFade
    {
        [DispId(1)]
        ITC_ATM_Level2 BuyLevel { [return: MarshalAs(UnmanagedType.Interface)][MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        ITC_ATM_Level2 SellLevel { [return: MarshalAs(UnmanagedType.Interface)][DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        uint Quantity { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In][MethodImpl(MethodImplOptions.InternalCall), DispId(3)] set; }
    }
}
