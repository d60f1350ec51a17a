/*
 * Declares a COM interface for a command that exposes a list of items, one attached object that
 * can be read and replaced, and two further object references. Every member is a property whose
 * accessors the runtime forwards to the COM object, so there is no managed implementation.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because the interface is ComImport, its members map to COM slots in declaration order, so
    /// reordering or inserting members would misroute calls.
    /// </summary>
    [Guid("25DC09D3-AF6C-493C-A50A-5FB106A12498"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_AttachATMStrategyCommand
    {
        [DispId(1)]
        object[] ATMs { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        /// <summary>
        /// This is the only writable property here, and both accessors marshal the value as an
        /// IDispatch pointer.
        /// </summary>
        [DispId(2)]
        object AttachedATM { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        [DispId(3)]
        object ATMStorage { [return: MarshalAs(UnmanagedType.IUnknown)] [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        [DispId(4)]
        object TargetObject { [return: MarshalAs(UnmanagedType.IUnknown)] [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}
