/*
 * Holds GUID values as constant strings, so they can be used where the compiler needs a constant,
 * such as attribute arguments.
 */
using IxteTo.DataFeeds;

namespace IxteTo.GuidsDefinitions
{
    /// <summary>
    /// Provides string representations of GUIDs defined in QuandlServerHost.idl
    /// </summary>
    public static class GUIDS
    {
        /// <summary>
        /// Some constants are wrapped in braces and others are not. A plain text comparison between
        /// the two forms will not match.
        /// </summary>
        public const string CQuandlDFProxyModule = "{f77def7e-9f50-4c2e-9f39-851784b04fd8}";
        public const string CQuandlDFProxyClass = "f1d29a9c-7e9f-4807-bb5c-0fb04a40540b";
        public const string CQuandlDFImpl = "5719df36-8478-4cac-a47d-a103614ce967";
        public const string CLSID_QuandlServerHost_MODULE = "{11419353-e5d9-47c4-b14a-1472cf988a1f}";
        public const string UUID_IQuandlServerHost = "4becc5db-ef97-479b-931f-df1cb1bf635e";
        public const string CLSID_CQuandlServerHost = "27020e9f-e2fa-4c09-b26a-a2c2e5cb641c";
    }
}
