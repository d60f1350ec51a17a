/*
 * Declares a COM list of log entries accessed by integer index: each getter returns one field of
 * the entry at that index, and get_Item returns the whole entry as an ITC_LogItem. The accessors
 * are methods rather than an indexed property, so each field read is a separate call across the
 * COM boundary.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), Guid("EEA82DCD-7F9B-4373-A76D-B393769FEA0D"), ComImport]
    public interface ITC_LogList
    {
        /// <summary>
        /// The index is passed straight to the COM object, which decides how out-of-range values
        /// are handled; the returned BSTR becomes a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Symbol([In] int index);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Broker([In] int index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Message([In] int index);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ETM_MessageCategory get_Category([In] int index);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Source([In] int index);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BrokerSymbol([In] int index);
        /// <summary>
        /// The returned ITC_LogItem carries the same fields as the getters above plus Time and ID,
        /// but has no BrokerSymbol.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITC_LogItem get_Item([In] int index);
    }
}
