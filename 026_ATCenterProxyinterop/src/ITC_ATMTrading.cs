/*
 * Sends commands to the unmanaged side: place an MTPA_SOrder3, place a strategy item, attach a
 * strategy item to an order item or to the position, and report a placed item.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("C7B49427-7851-4227-B3E6-71618A21FA17"), TypeLibType((short) 0x1040), ComImport]
    public interface ITC_ATMTrading
    {
        /// <summary>
        /// Every method except OnATMPlaced takes an int cmdID first. Each returns void, so a
        /// failing HRESULT reaches the caller only as a COM exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void PlaceOrder([In] int cmdID, [In] MTPA_SOrder3 _order);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void PlaceATM([In] int cmdID, [MarshalAs(UnmanagedType.Interface), In] ITC_ATMStrategyItem _atm);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachATM2Order([In] int cmdID, [In, MarshalAs(UnmanagedType.Interface)] ITC_OrderItem _order, [MarshalAs(UnmanagedType.Interface), In] ITC_ATMStrategyItem _atm);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void AttachATM2Position([In] int cmdID, [MarshalAs(UnmanagedType.Interface), In] ITC_ATMStrategyItem _atm);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void OnATMPlaced([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _atm);
    }
}
