/*
 * Declares a COM-imported line element with an active flag, integer width, color and size, plus a
 * read-only extension element. Members are bound to slots in declaration order, so their order
 * must not change.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    using pschart;
    
    // 
    // Interface: torlelio.interop.IStickElement
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("99C9B0AF-68CB-4569-903F-0C523CB37A4B")]
    [ComImportAttribute()]
    public interface IStickElement : 
        torlelio.interop.IColoredLineElement, 
        torlelio.interop.ILineElement, 
        torlelio.interop.IElement
    {
        
        // 
        // Property accessors:
        // Accessor: Active
        // Accessor: Width
        // Accessor: color
        // Accessor: size
        // Accessor: Extension
        // 
        bool Active
        {
            get;
            [param: In()]
            set;
        }
        int Width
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
        int size
        {
            get;
            [param: In()]
            set;
        }
        /// <summary>
        /// Extension returns an interface pointer of one of this interface's own base types; only a
        /// getter is declared.
        /// </summary>
        torlelio.interop.IColoredLineElement Extension
        {
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
    }
}
#pragma warning restore 1591
