using System.Runtime.InteropServices;

namespace TTDataFeedInterop
{
    /// <summary>
    /// The host's e-mail settings dialog (COM class A0E73666-E5A7-40A8-8A15-020164FA6040), shown
    /// from the plug-in's settings window. The interface's IID is not in the code base.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILocalEmailSettingsDlgShow
    {
        [DispId(1)]
        void Show(int ParentHWND, [MarshalAs(UnmanagedType.BStr)] string Title, [MarshalAs(UnmanagedType.Struct)] object Params);
    }
}
