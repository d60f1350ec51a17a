/*
 * Declares an IUnknown-based COM interface, fixed by its GUID, with five void callbacks: a
 * connection event with a VARIANT payload, an order status with an SOrder, a VARIANT real-time
 * tick, and two that each pass an int and a double price. The runtime supplies every method body.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Callers bind to an IUnknown-only interface by vtable slot alone, so reordering, inserting or
    /// removing a method here shifts every later slot and breaks the binding.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("FA614B98-D3FC-44AB-A556-228816C2150B")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [ComImport]
    public interface IServerELTraderEvents
    {

        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnConnectionEvent([In] int eventID, [In] int _code, [MarshalAs(UnmanagedType.Struct), In] object _add_info);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnOrderStatus([In] int Status, [In] SOrder order);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnTickRTPrice([MarshalAs(UnmanagedType.Struct), In] object RTData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnBroker([In] int MP, [In] double AvgPrice);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnAuto([In] int MP, [In] double AvgPrice);
    }

}
