/*
 * Declares a COM-imported volume profile settings interface: an on/off flag, color, width and
 * orientation can be set directly, while the border, value areas, POC and text info are child
 * elements reached only through getters. Members bind to slots in declaration order, so inserting
 * or moving one breaks calls to every later member.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    using pschart;
    
    // 
    // Interface: torlelio.interop.IVolumeProfileSettings
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("78787417-CCD2-422C-8F9C-422C97362718")]
    [ComImportAttribute()]
    public interface IVolumeProfileSettings : 
        torlelio.interop.IColoredElement, 
        torlelio.interop.IElement
    {
        
        // 
        // Property accessors:
        // Accessor: Active
        // Accessor: color
        // Accessor: Border
        // Accessor: Width
        // Accessor: Orientation
        // Accessor: ValueArea
        // Accessor: POC
        // Accessor: ValueArea2
        // Accessor: TextInfo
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
        torlelio.interop.IColoredElement Border
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        int Width
        {
            get;
            [param: In()]
            set;
        }
        /// <summary>
        /// Orientation marshals as its enum's underlying integer; nothing on this side rejects
        /// undefined values.
        /// </summary>
        torlelio.interop.EVolumeProfileOrientation Orientation
        {
            get;
            [param: In()]
            set;
        }
        /// <summary>
        /// ValueArea and ValueArea2 use the colored value element type, while Border, POC and
        /// TextInfo use the plain colored element type.
        /// </summary>
        torlelio.interop.IColoredValueElement ValueArea
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        torlelio.interop.IColoredElement POC
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        torlelio.interop.IColoredValueElement ValueArea2
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        torlelio.interop.IColoredElement TextInfo
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
    }
}
#pragma warning restore 1591
