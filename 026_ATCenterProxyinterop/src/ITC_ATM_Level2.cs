/*
 * Exposes four read-only values: whether the level is real, a potential MTPA_SOrder3, a real
 * ITC_OrderItemEx reference and whether it has content.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), ComImport, Guid("0291192C-785B-4A07-B373-FA2A81F63F54")]
    public interface ITC_ATM_Level2
    {
        [DispId(1)]
        bool IsReal { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        MTPA_SOrder3 PotentialOrder { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        /// <summary>
        /// Returned as a COM interface pointer, unlike PotentialOrder, which comes back as a struct
        /// value.
        /// </summary>
        [DispId(3)]
        ITC_OrderItemEx RealOrder { [return: MarshalAs(UnmanagedType.Interface)][DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(4)]
        bool HaveContent { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }
    }
}
