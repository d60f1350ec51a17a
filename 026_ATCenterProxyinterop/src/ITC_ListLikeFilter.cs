/*
 * Declares a COM filter interface for comparing a value with a stored default, storing the current
 * state as the default, and setting two boolean options. Each method forwards to the COM object.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("5CDAE734-01A7-469D-8C40-F8F7EBB20799"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_ListLikeFilter
    {
        /// <summary>
        /// The dispatch identifiers here are 2, 4, 5 and 6, so a late-bound caller must use these
        /// numbers rather than member positions; Val is passed as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        bool IsDefault([In, MarshalAs(UnmanagedType.Struct)] object Val);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void SetCurrentAsDefault();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void ResetEmptyFilter2Default([In] bool _val);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        void SetAvoidDead([In] bool _val);
    }
}
