/*
 * Declares a COM-imported settings interface with an on/off flag, an integer color, a highlight
 * flag and two read-only child elements. Calls go through interface slots taken in declaration
 * order, so reordering accessors or adding a setter shifts every later slot.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    // 
    // Interface: torlelio.interop.IMidpointSettings
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("15F15497-579B-4A86-AC35-DF4DC6E93325")]
    [ComImportAttribute()]
    public interface IMidpointSettings : 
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
        int color
        {
            get;
            [param: In()]
            set;
        }
        torlelio.interop.IMarkerElement Marker
        {
            // The marker comes back as a COM interface pointer, and with no setter this interface
            // gives no way to replace it.
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        bool Highlighted
        {
            get;
            [param: In()]
            set;
        }
        torlelio.interop.IColoredLineElement Extension
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
    }
}
#pragma warning restore 1591
