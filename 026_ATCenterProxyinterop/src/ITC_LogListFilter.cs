/*
 * Declares a COM filter interface with two parameterless methods, Apply and ApplySync, forwarded
 * by the runtime to the COM object at dispatch identifiers 10 and 12.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), Guid("CEE0D013-8F03-4368-91EF-5984455DA4CB"), ComImport]
    public interface ITC_LogListFilter
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        void Apply();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        void ApplySync();
    }
}
