/*
 * Declares a COM command interface with four entry points, each forwarded by the runtime to the
 * COM object: a plain Execute and three variants that take an integer command or event identifier.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("03D82CE6-5617-4C15-8D4E-FBA0FF4916B6"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_Command
    {
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Execute();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void fromCommandExecute([In] int cmdID);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void fromEventExecute([In] int eventID);
        /// <summary>
        /// The second argument is an int rather than a bool, so callers pass a numeric value across
        /// the COM boundary.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void fromCommandExecute2([In] int cmdID, [In] int showDialog);
    }
}
