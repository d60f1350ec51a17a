/*
 * Declares a notification interface of five void methods, two carrying VARIANT payloads and three
 * carrying integers.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceType 1 makes this an IUnknown-only interface, so calls go strictly by vtable slot
    /// without DispIds, and method order must match the unmanaged definition.
    /// </summary>
    [TypeLibType((short) 0x100), Guid("93556482-B738-4309-8339-87CA1C80C6B7"), InterfaceType((short) 1), ComImport]
    public interface ITC_ATMTradingDataChange
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnAutoAppliedAdd([In, MarshalAs(UnmanagedType.Struct)] object _new_defaults);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnAutoAppliedRemoved([MarshalAs(UnmanagedType.Struct), In] object _new_defaults);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnSymbolCategoryChanged([In] int _new_val);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnAACountChanged([In] int _new_val);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnAAStateChanged([In] int _new_val);
    }
}
