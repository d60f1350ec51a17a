/*
 * Declares a COM-imported dialog interface: objects are set and read back by unsigned index, and
 * the dialog is shown against a window handle passed as a 64-bit integer.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    // 
    // Interface: torlelio.interop.IModalWpfDialog
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("D07F8454-6235-4E41-8939-0F44FA30D6DA")]
    [ComImportAttribute()]
    public interface IModalWpfDialog
    {
        /// <summary>
        /// Both object parameters here and in GetObjects marshal as VARIANTs, so plain values as
        /// well as COM objects can cross.
        /// </summary>
        void SetObjects([In()] uint Idx, [In()] [MarshalAsAttribute(UnmanagedType.Struct)] object ppUnk);
        
        void GetObjects([In()] uint Idx, [MarshalAsAttribute(UnmanagedType.Struct)] out object ppUnk);
        
        long ShowModalDialog([In()] long _hWnd);
        
        void Show([In()] long _hWnd);
        
        void Close([In()] int result);
        
        void DisposeObjects();
    }
}
#pragma warning restore 1591
