/*
 * COM interface declarations, marked TypeIdentifier, for showing WPF dialogs and controls from a
 * native host and for passing results back to it. Window handles cross the boundary as long
 * values. Calls through these interfaces go by slot position, so members must stay in the declared
 * order.
 */
namespace torlelio.interop {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #region Interface IModalWpfDialog
    [ComImport, TypeIdentifier()]
    [Guid("D07F8454-6235-4E41-8939-0F44FA30D6DA")]
    public interface IModalWpfDialog
    {
        /// <summary>
        /// Here SetObjects marshals the object as a VARIANT, while IWPFControlHostDlg.SetObjects
        /// passes a raw IUnknown, so the two take different kinds of argument.
        /// </summary>
        void SetObjects([In] uint Idx, [In, MarshalAs(UnmanagedType.Struct)] object ppUnk);
        void GetObjects([In] uint Idx, [Out, MarshalAs(UnmanagedType.Struct)] out object ppUnk);
        long ShowModalDialog([In] long _hWnd);
        void Show([In] long _hWnd);
        void Close([In] int result);
        void DisposeObjects();
    }
    #endregion

    #region Interface IWPFControlHostDlg
    [ComImport, TypeIdentifier()]
    [Guid("40EAF555-CC44-40CF-A240-78F35EC65502")]
    public interface IWPFControlHostDlg
    {
        void SetObjects([In] uint Idx, [In, MarshalAs(UnmanagedType.IUnknown)] object ppUnk);
        long GetWPFControlHwnd([In] long parent, [In] int x, [In] int y, [In] int _width, [In] int height);

        void KillFocus();
        void SetActive();
        int Close([In] int Apply);
    }
    #endregion

    #region Interface IWPFControlCallback
    [ComImport, TypeIdentifier]
    [Guid("B36E0D3B-72C5-48E8-A1F9-FAF6EFB28E2B")]
    public interface IWPFControlCallback
    {
        void ProcessResult([In] int resultCode);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAdditionalInfo([In] uint infoID);
    }
    #endregion
}
