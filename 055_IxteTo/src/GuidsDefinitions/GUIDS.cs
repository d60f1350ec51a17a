/*
 * Holds GUID strings as compile-time constants for the proxy, implementation and host components;
 * module values are braced, the others bare.
 */
namespace IxteTo.GuidsDefinitions
{
    /// <summary>
    /// Container for used GUIDS
    /// </summary>
    public static class GUIDS
    {
        /// <summary>
        /// Braced here but bare in the class value below, so the two differ as plain strings.
        /// </summary>
        public const string CPoloniexDFProxyModule = "{78EC3EFE-E342-4430-904E-24914DCD887B}";

        public const string CPoloniexDFProxyClass = "3d89c6ad-1076-4b95-b5a9-e112a62e3585";

        public const string CPoloniexDFImpl = "f6ab325c-16bf-4116-ac16-26b4e5d21293";

        public const string CLSID_PoloniexServerHost_MODULE = "{fd67929e-5ef1-451c-b964-e20658a83500}";

        /// <summary>
        /// Interface identifier for the host, kept bare like the host class value after it.
        /// </summary>
        public const string UUID_IPoloniexServerHost = "e559d3d2-e46e-4568-8dd0-1b325e52cd71";

        public const string CLSID_CPoloniexServerHost = "effe5418-2cf0-4a41-9e26-c074fc347d1a";
    }
}
