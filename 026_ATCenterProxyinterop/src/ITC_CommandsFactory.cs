/*
 * Declares a COM factory interface whose single method takes an ETM_Commands value and a context
 * passed as a VARIANT, and returns a CmdBase marshalled as an interface pointer.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("717A2966-D12E-49C7-97E9-DEA14D7BE8A5"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_CommandsFactory
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CmdBase CreateCommand([In] ETM_Commands _id, [In, MarshalAs(UnmanagedType.Struct)] object _context);
    }
}
