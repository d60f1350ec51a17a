/*
 * Declares a COM-imported value area settings interface with an active flag, color, size, a
 * calculation method and a read-only box settings object. Unlike the price tool interfaces, it
 * derives only from the colored element and element interfaces.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    using pschart;
    
    // 
    // Interface: torlelio.interop.IValueAreaSettings
    // 
    [TypeIdentifierAttribute()]
    [GuidAttribute("0955F43C-DC65-4B58-8B45-2B5D2989435F")]
    [ComImportAttribute()]
    public interface IValueAreaSettings : 
        torlelio.interop.IColoredElement, 
        torlelio.interop.IElement
    {
        
        // 
        // Property accessors:
        // Accessor: Active
        // Accessor: color
        // Accessor: size
        // Accessor: CalculationMethod
        // Accessor: BoxSettings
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
        int size
        {
            get;
            [param: In()]
            set;
        }
        /// <summary>
        /// The enum crosses as its underlying integer, so a value the native side does not define
        /// still passes through.
        /// </summary>
        pschart.ECalculationMethod CalculationMethod
        {
            get;
            [param: In()]
            set;
        }
        pschart.CValueAreaBoxSettings BoxSettings
        {
            // The box settings class comes back as an interface pointer and has no setter here.
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
    }
}
#pragma warning restore 1591
