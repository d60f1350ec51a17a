/*
 * Declares a read-only COM view of one log entry: a time, several text fields, a category and an
 * integer ID, each fetched from the COM object when its getter runs. None of the properties has a
 * setter.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("E6E2F13B-7B59-4098-98D3-F7E8341842E8"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_LogItem
    {
        /// <summary>
        /// Time is returned as a VARIANT-marshalled object rather than a DateTime, so callers must
        /// check or convert its runtime type.
        /// </summary>
        [DispId(1)]
        object Time { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Strings arrive as BSTRs, which the runtime converts to managed strings.
        /// </summary>
        [DispId(2)]
        string Symbol { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(3)]
        string Broker { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(4)]
        string Message { [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(5)]
        ETM_MessageCategory Category { [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        [DispId(6)]
        string Source { [return: MarshalAs(UnmanagedType.BStr)] [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        /// <summary>
        /// ID uses dispatch identifier 10, leaving a gap after 6 that late-bound callers must
        /// respect.
        /// </summary>
        [DispId(10)]
        int ID { [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}
