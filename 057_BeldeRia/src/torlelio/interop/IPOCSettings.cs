/*
 * Declares a COM-imported settings interface with the same five members, in the same order, as the
 * midpoint settings interface but under its own GUID. A COM object is therefore queried for one or
 * the other, and a pointer to one cannot stand in for the other.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    using pschart;
    
    // 
    // Interface: torlelio.interop.IPOCSettings
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("6CABCD4E-59C2-42A3-8443-0B229D095D32")]
    [ComImportAttribute()]
    public interface IPOCSettings : 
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
        // Accessor: Extension
        // 
        bool Active
        {
            get;
            [param: In()]
            set;
        }
        /// <summary>
        /// The color crosses as a plain 32-bit int; this side adds no range check.
        /// </summary>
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
        /// Extension has only a getter, so callers change it through the returned line element
        /// rather than by assignment.
        /// </summary>
        torlelio.interop.IColoredLineElement Extension
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
    }
}
#pragma warning restore 1591
