/*
 * Declares a COM-imported root of a settings tree: each getter hands back a child settings object
 * as an interface pointer, and UIState is the only value that can be assigned directly. No
 * InterfaceType is given, so the runtime treats it as a dual interface and calls members through
 * slots in declaration order. Callers read a child and change it through that child's own members.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    using pschart;
    
    // 
    // Interface: torlelio.interop.ITPOAdvancedSettings
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("C87FB2DC-66C8-457B-BF2A-AE3F245FE386")]
    [ComImportAttribute()]
    public interface ITPOAdvancedSettings
    {
        
        // 
        // Property accessors:
        // Accessor: MarketProfile
        // Accessor: ValueArea
        // Accessor: Counts
        // Accessor: IBR
        // Accessor: OR
        // Accessor: POC
        // Accessor: Open
        // Accessor: Close
        // Accessor: Midpoint
        // Accessor: VolumeProfile
        // Accessor: UIState
        // Accessor: ValueArea2
        // 
        pschart.CMarketProfileSettings MarketProfile
        {
            // Several getters return pschart classes rather than torlelio.interop interfaces,
            // marshalled as interface pointers all the same.
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        pschart.CValueAreaSettings ValueArea
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        torlelio.interop.IColoredElement Counts
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        pschart.CInitialBalanceRangeSettings IBR
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// OR comes back as a stick element, exposing width, color and size.
        /// </summary>
        torlelio.interop.IStickElement OR
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        pschart.CPOCSettings POC
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Open and Close share one type, so the same code can configure either; which instance is
        /// returned depends only on the getter used.
        /// </summary>
        torlelio.interop.IOpenCloseSettings Open
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        torlelio.interop.IOpenCloseSettings Close
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        pschart.CMidpointSettings Midpoint
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        pschart.CVolumeProfileSettings VolumeProfile
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// UIState is a plain int with getter and setter; nothing on this side limits its range.
        /// </summary>
        int UIState
        {
            get;
            [param: In()]
            set;
        }
        /// <summary>
        /// ValueArea2 has the same class type as ValueArea, but the two are separate getters in
        /// separate slots.
        /// </summary>
        pschart.CValueAreaSettings ValueArea2
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
    }
}
#pragma warning restore 1591
