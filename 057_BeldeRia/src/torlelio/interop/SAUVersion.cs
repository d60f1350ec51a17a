/*
 * Declares a COM struct of six BSTR strings holding version and URL text, laid out in declared
 * order with one-byte packing.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    /// <summary>
    /// Each field is a pointer, so the struct is 6 × 8 = 48 bytes in a 64-bit process and 6 × 4 =
    /// 24 in a 32-bit one; packing adds nothing here.
    /// </summary>
    [TypeIdentifierAttribute("836129A2-C812-4725-851E-4C3DA42A2468", "torlelio.interop.SAUVersion")]
    [GuidAttribute("21286EC8-9C59-4B49-8245-3D03F4B4BB32")]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
    public struct SAUVersion
    {
        
        // 
        // Field declarations :
        // Field : Actual64Version
        // Field : Last64Version
        // Field : Actual32Version
        // Field : Last32Version
        // Field : WhatsNewUrl
        // Field : DownloadUrl
        // 
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string Actual64Version;
        /// <summary>
        /// Fields keep this order because the layout is sequential and native code reads them by
        /// offset.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string Last64Version;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string Actual32Version;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string Last32Version;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string WhatsNewUrl;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string DownloadUrl;
    }
}
#pragma warning restore 1591
