/*
 * Holds fixed GUID and ProgID strings as public constants; because they are const, each
 * referencing assembly compiles the values in directly.
 */
namespace IxteTo.GuidsDefinitions
{
    public static class GUIDS
    {
        /// <summary>
        /// The module entries keep their surrounding braces while the others are bare, so code that
        /// parses or compares them must handle both forms.
        /// </summary>
        public const string CLSID_LMAXDataFeedProxy_MODULE = "{7B9DA091-4AE4-47D7-8789-F8100A28EA5C}";
        public const string UUID_ILMAXDataFeedIniter = "70112e38-90db-4f40-85f5-7d2be2fca4ff";
        public const string CLSID_CLMAXDataFeedProxy = "24e2fcc2-50ff-478f-8a48-16109536a3a7";
        public const string CLSID_LMAXDataFeedImpl = "a02e5e80-8819-4fa2-a5a9-e81c6f59f4fd";
        public const string CLSID_LMAXServerHost_MODULE = "{2a5e0e44-a1b4-4177-8530-2910aad383e6}";
        public const string UUID_ILMAXServerHost = "a6bb8068-164e-4d09-bdc6-a3da5fc4108a";
        public const string CLSID_CServerHost = "f9ffee4a-3ec9-47a8-a049-165461190d1d";
        public const string CLSID_LMAXTradingPluginPropWindow = "6459b07f-7733-43a2-b2b4-0db9d38c5962";
        /// <summary>
        /// Unlike its neighbours, this value is a dotted name ending in a number rather than a
        /// GUID.
        /// </summary>
        public const string PROG_ID_LMAXTradingPlugin = "MCNETX64.LMAXTradingPlugin.1";
        public const string CLSID_LMAXTradingPlugin = "a48f29bf-b565-4782-9a82-1a6fb4f2f357";
    }
}
