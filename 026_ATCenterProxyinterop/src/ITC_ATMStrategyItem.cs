/*
 * Describes a COM object that reports identity and state values. It lets callers read and write
 * its Slot and a VARIANT form of itself, and asks whether it can be turned into an MTPA_SOrder3
 * value.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Member order fixes the vtable layout the unmanaged side expects, so reordering or inserting
    /// members shifts every later slot and breaks early-bound calls.
    /// </summary>
    [Guid("EC794DB4-D0F9-49FA-B812-D6DDB1430583"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_ATMStrategyItem
    {
        [DispId(1)]
        string ID { [return: MarshalAs(UnmanagedType.BStr)][DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        ETM_ATMStrategyType Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        [DispId(3)]
        bool IsTemplate { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
        [DispId(4)]
        int Slot { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In][MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }
        [DispId(5)]
        int OrdinalNumber { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(6)]
        bool IsExit { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; }
        [DispId(7)]
        bool IsAutoApplied { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The value crosses as a VARIANT in both directions because of MarshalAs Struct, so its
        /// runtime type depends on what the unmanaged side stores.
        /// </summary>
        [DispId(8)]
        object AsVariant { [return: MarshalAs(UnmanagedType.Struct)][DispId(8), MethodImpl(MethodImplOptions.InternalCall)] get; [param: MarshalAs(UnmanagedType.Struct), In][MethodImpl(MethodImplOptions.InternalCall), DispId(8)] set; }
        [DispId(9)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)][DispId(9), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The check comes back as the bool result and an MTPA_SOrder3 comes back through the out
        /// parameter, which the caller need not initialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        bool CanBePlacedAsOrder(out MTPA_SOrder3 _order);
        [DispId(11)]
        string FriendlyDescription { [return: MarshalAs(UnmanagedType.BStr)][DispId(11), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Returned as a raw IDispatch reference typed as object, so callers need late binding or a
        /// cast to a known interface to use it.
        /// </summary>
        [DispId(20)]
        object ATMStrategyType { [return: MarshalAs(UnmanagedType.IDispatch)][DispId(20), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
