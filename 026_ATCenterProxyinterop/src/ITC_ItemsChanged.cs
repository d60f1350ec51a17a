/*
 * Declares an IUnknown-based COM callback interface; OnItemChanged receives a change kind and the
 * affected items as an object array passed in from the caller.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation), Guid("5C4A1D87-14B4-4BC5-A42F-394FEB640F5E")]
    public interface ITC_ItemsChanged
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnItemChanged([In] ETM_ChangeTypeOfEvent kind_of_changes, [In] object[] _items);
    }
}
