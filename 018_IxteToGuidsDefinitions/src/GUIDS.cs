/*
 * Holds six GUID strings as compile-time constants in two groups of three, so other code can name
 * each identifier instead of repeating its text.
 */
namespace IxteTo.GuidsDefinitions
{
    public static class GUIDS 
    {
        /// <summary>
        /// This value is wrapped in braces while the next two are not; each string is kept exactly
        /// as written.
        /// </summary>
        public const string CBittrexDFProxyModule = "{A1B8C00D-AB7E-4D90-A6AA-C78DEFB7DDDE}";
        public const string CBittrexDFProxyClass = "e2b493a9-a228-485b-b6ac-0279b831bf7a";
        public const string CBittrexDFImpl = "1d59ff29-c7ad-4a85-99f5-28dc30c9f3c5";

        public const string CLSID_BittrexServerHost_MODULE = "{40b583fa-e2b6-4015-a357-d0663f7f1244}";
        public const string UUID_IBittrexServerHost = "adb5805b-c964-4952-b0c2-31ddb803ea47";
        public const string CLSID_CBittrexServerHost = "46a1df41-2489-41a1-8793-f7942a2bb682";
    }
}
