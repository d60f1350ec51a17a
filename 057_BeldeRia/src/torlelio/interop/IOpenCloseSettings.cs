/*
 * Declares a COM-imported settings interface with active, color and highlight values, a read-only
 * marker element and an Overridden flag. Members bind to interface slots in declaration order, so
 * that order has to stay as it is.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    // 
    // Interface: torlelio.interop.IOpenCloseSettings
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("C22FEBD0-511B-42B4-AC6C-B949CFBDC95C")]
    [ComImportAttribute()]
    public interface IOpenCloseSettings : 
        torlelio.interop.IPriceTool, 
        torlelio.interop.IColoredElement, 
        torlelio.interop.IElement
    {
        
        // 
        // Property accessors:
        // Accessor: Active
        // Accessor: color
        // Accessor: Marker
        // Accessor: Highlighted
        // Accessor: Overridden
        // 
        bool Active
        {
            get;
            [param: In()]
            set;
        }
        int color
        {
            get;
            [param: In()]
            set;
        }
        torlelio.interop.IMarkerElement Marker
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        bool Highlighted
        {
            get;
            [param: In()]
            set;
        }
        /// <summary>
        /// Overridden sits where the midpoint and POC settings interfaces put Extension, so the
        /// three share their first four properties but differ in the last.
        /// </summary>
        bool Overridden
        {
            get;
            [param: In()]
            set;
        }
    }
}
#pragma warning restore 1591
