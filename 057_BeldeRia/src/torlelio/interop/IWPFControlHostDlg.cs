/*
 * Declares a COM-imported host dialog interface: objects are set by index, and a control window
 * handle is requested for a parent handle, position and size.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    // 
    // Interface: torlelio.interop.IWPFControlHostDlg
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("40EAF555-CC44-40CF-A240-78F35EC65502")]
    [ComImportAttribute()]
    public interface IWPFControlHostDlg
    {
        /// <summary>
        /// Here the object marshals as a bare IUnknown pointer, unlike the VARIANT used by the
        /// modal dialog's SetObjects.
        /// </summary>
        void SetObjects([In()] uint Idx, [In()] [MarshalAsAttribute(UnmanagedType.IUnknown)] object ppUnk);
        
        long GetWPFControlHwnd([In()] long parent, [In()] int x, [In()] int y, [In()] int _width, [In()] int height);
        
        void KillFocus();
        
        void SetActive();
        
        int Close([In()] int Apply);
    }
}
#pragma warning restore 1591
