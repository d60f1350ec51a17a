/*
 * Declares an IUnknown-based COM callback interface with one parameterless OnChange notification;
 * it is not dual, so calls go through the vtable and not through IDispatch.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("56128135-E1F3-44C9-B9C3-B3978984A7B5"), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface ITC_CommandChanged
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnChange();
    }
}
