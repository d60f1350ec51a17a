/*
 * Declares a COM interface with two readable and writable DateTime properties, FromV2 and ToV2, at
 * dispatch identifiers 1 and 2. Each accessor is forwarded by the runtime to the COM object, and
 * each DateTime is marshalled as a COM DATE value by default.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), Guid("9ED83D75-6166-4221-B3EB-029CF2CE2121"), ComImport]
    public interface ITC_DateIntervalFilter2
    {
        [DispId(1)]
        DateTime FromV2 { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        [DispId(2)]
        DateTime ToV2 { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    }
}
