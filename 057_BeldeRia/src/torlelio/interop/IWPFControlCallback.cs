/*
 * Declares a COM-imported callback that receives a result either as an int code or as an object.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    // 
    // Interface: torlelio.interop.IWPFControlCallback
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("B36E0D3B-72C5-48E8-A1F9-FAF6EFB28E2B")]
    [ComImportAttribute()]
    public interface IWPFControlCallback
    {
        void ProcessResult([In()] int resultCode);
        
        /// <summary>
        /// The object marshals as a VARIANT, so strings and COM objects can both pass.
        /// </summary>
        void ProcessResultEx([In()] [MarshalAsAttribute(UnmanagedType.Struct)] object result);
    }
}
#pragma warning restore 1591
