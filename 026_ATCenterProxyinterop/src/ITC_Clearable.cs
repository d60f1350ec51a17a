/*
 * Declares a one-method COM interface; calling Clear forwards through the runtime to the COM
 * object at dispatch identifier 1.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("F711EA7F-AB70-44E0-BF03-BEE54CD2F41E"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_Clearable
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Clear();
    }
}
