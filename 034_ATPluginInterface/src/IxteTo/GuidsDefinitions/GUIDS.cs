/*
 * Holds type library and class identifier GUIDs as named string constants, so attributes and
 * lookups can refer to them by name.
 */
namespace IxteTo.GuidsDefinitions
{
    public static class GUIDS
    {
        public const string UUID_DEFINE_LannoViaDatafeedTypeLib = "6D2AA45D-54B1-4900-9214-2985AC00B688";
        public const string UUID_DEFINE_AlvoLinTypeLib = "6223DE1F-C6A6-4109-89C0-62AD289BF032";

        /// <summary>
        /// Being const, these strings are copied into calling assemblies at compile time, so
        /// changing one requires rebuilding every project that uses it.
        /// </summary>
        public const string CLSID_LannoViaConnectionParams = "5fafac09-7276-4716-9d8a-2cb68342a338";
        public const string CLSID_LannoViaAdditionalParams = "38b7299d-7cbd-450c-ab49-7f744a3a2567";
        public const string CLSID_LannoViaSolasProAT = "f054472c-c9f4-447f-acf9-24523e5118bc";
        public const string CLSID_LannoViaPropWnd = "3c134933-1fe4-470b-aa6d-7e07af24467e";
        public const string CLSID_LannoViaDatafeed = "6afe5201-fef1-4a25-b811-48afd484e927";
        public const string CLSID_TSLogger = "1ece395b-7abe-4d4e-81b4-65f0a4c0f9bb";
    }
}
