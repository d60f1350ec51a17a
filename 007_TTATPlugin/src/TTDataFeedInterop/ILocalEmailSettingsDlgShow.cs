using System.Reflection;
using System.Runtime.InteropServices;

namespace TTDataFeedInterop
{
    /// <summary>
    /// The host's e-mail settings dialog (COM class A0E73666-E5A7-40A8-8A15-020164FA6040), shown
    /// from the plug-in's settings window. No part gives the interface's IID, so the dialog is
    /// reached through LocalEmailSettingsDlg, by member name.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILocalEmailSettingsDlgShow
    {
        [DispId(1)]
        void Show(int ParentHWND, [MarshalAs(UnmanagedType.BStr)] string Title, [MarshalAs(UnmanagedType.Struct)] object Params);
    }

    /// <summary>The dialog object called through IDispatch (InvokeMember), as a late-bound caller would.</summary>
    public sealed class LocalEmailSettingsDlg : ILocalEmailSettingsDlgShow
    {
        private readonly object m_dialog;

        public LocalEmailSettingsDlg(object _dialog) { m_dialog = _dialog; }

        public void Show(int ParentHWND, string Title, object Params)
        {
            m_dialog.GetType().InvokeMember("Show", BindingFlags.InvokeMethod, null, m_dialog, new object[] { ParentHWND, Title, Params });
        }
    }
}
