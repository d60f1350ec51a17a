/*
 * Declares an IUnknown-based COM callback interface whose one method reports a change kind with a
 * from and to integer pair, rather than the changed items themselves.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("3A7AA6E9-1C89-4088-833C-7059CAC8FE7F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface ITC_ListItemsChanged
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnDataChanged([In] ETM_ChangeTypeOfEvent kind_of_changes, [In] int from, [In] int to);
    }
}
