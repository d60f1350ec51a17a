/*
 * Declares a COM struct pairing an integer ID with two BSTR strings.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    [TypeIdentifierAttribute("836129A2-C812-4725-851E-4C3DA42A2468", "torlelio.interop.SFeature")]
    [GuidAttribute("92076D5E-21D1-4462-ACE4-AA0404352ED9")]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
    public struct SFeature
    {
        
        // 
        // Field declarations :
        // Field : ID
        // Field : Name
        // Field : Description
        // 
        public int ID;
        /// <summary>
        /// With one-byte packing Name follows ID directly at offset 4, so in a 64-bit process
        /// Description sits at 12 and the struct is 20 bytes.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string Name;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string Description;
    }
}
#pragma warning restore 1591
