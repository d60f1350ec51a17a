/*
 * Collects string constants that name COM class, interface, type library and application
 * identifiers, grouped under headings for a data feed proxy, a server host, a quote manager
 * application and its plugins, so other code can refer to each identifier by name rather than
 * repeat the literal. The class keeps no state and has no methods. Every member is a compile-time
 * const, which C# copies into each assembly that uses it, so a changed value only reaches those
 * assemblies once they are rebuilt. The values are written in two forms, with and without curly
 * braces, and in both lower- and upper-case hex.
 */
namespace IxteTo.GuidsDefinitions
{
    /// <summary>
    /// Declared static, so it can be neither instantiated nor inherited; members are read as
    /// GUIDS.Name, and because they are const they can also appear in attribute arguments, which
    /// accept only constant expressions.
    /// </summary>
    public static class GUIDS
    {
        //
        // DataFeedProxy
        //
        public const string CBitfinexDFProxyModule = "{5cd3768a-494f-42f5-8dea-84b48fbd7c99}";
        /// <summary>
        /// The module identifier above is wrapped in braces while this class identifier and the
        /// implementation one below are bare. System.Guid parsing accepts both forms and yields
        /// equal values, so either works once parsed, but code that compares these constants as
        /// plain strings will see the braced and bare forms as different text.
        /// </summary>
        public const string CBitfinexDFProxyClass = "8c2bfd70-b88c-44c3-a8d9-09d023987fe7";
        public const string CBitfinexDFImpl = "366e8cb1-e098-414d-9faf-0926543a1270";

        //
        // Bitfinex Server
        //
        public const string CLSID_BitfinexServerHost_MODULE = "{4e4655f6-a043-4133-9c4c-d63a28e8dd5e}";
        /// <summary>
        /// The same split as the proxy group: the module entry carries braces, the interface and
        /// class entries do not, and Guid.Parse accepts both, so a caller converting them to Guid
        /// values does not have to strip braces first.
        /// </summary>
        public const string UUID_IBitfinexServerHost = "70365510-79f5-46a9-aa10-c58877f069b5";
        public const string CLSID_CBitfinexServerHost = "014fb358-64e6-47ed-bce9-681626519ce2";

        //
        // QM Dll CLSIDs
        //

        // qmQuoteMan App
        public const string CLSID_DEFINE_QuoteManagerApp = "{d1021aa6-75a3-4187-9b31-d8738e5454f2}";
        /// <summary>
        /// Both quote manager application entries are braced, while the plugin class entries from
        /// here down to the storage plugin group are bare lower-case strings.
        /// </summary>
        public const string CLSID_DEFINE_QuoteManagerUniqueEvent = "{18547ffa-20f5-41c1-b9c9-0efe67b48634}";

        // qmAscMapping Plugin
        public const string CLSID_DEFINE_CqmAscMappingPlugin = "a03624ca-8b51-44e4-85ec-d422e0712929";

        // qmAddSymbol Plugin
        public const string CLSID_DEFINE_CqmAddSymbolPlugin = "61303233-7a1a-423d-8414-ba63d4600ade";

        // qmAscExport Plugin
        public const string CLSID_DEFINE_CqmAscExportPlugin = "5c918c14-ff5f-461d-8bc1-f7d92536461c";

        // qmAscImport Plugin
        public const string CLSID_DEFINE_CqmAscImportPlugin = "21bde889-42b4-40e5-bb6a-3f82605c478b";

        // qmDownloader Plugin
        public const string CLSID_DEFINE_CqmDownloaderPlugin = "915fdca5-6499-4128-85b4-86ebd1d0a2bb";

        // qmDataFeeds Plugin
        public const string CLSID_DEFINE_CqmDataFeedsPlugin = "e70cdcd1-365e-4ea9-9580-2fd541511265";

        // qmDFAddSymbol Plugin
        public const string CLSID_DEFINE_CqmDFAddSymbolPlugin = "7473e5b2-fde7-4b37-abdb-59c0d1446f14";

        // qmEditSymbol Plugin
        public const string CLSID_DEFINE_CqmEditSymbolPlugin = "ec0eb565-c65b-4970-be5d-b92dc5dfbc4e";

        // qmExchanges Plugin
        public const string CLSID_DEFINE_CqmExchangesPlugin = "4486f1f1-eb50-4ebf-ba10-f9ef04ccfc52";

        // qmSessionTemplates Plugin
        public const string CLSID_DEFINE_CqmSessionTemplatesPlugin = "241fe303-43a1-4df1-a243-5941fbe880ca";

        // qmEditData Plugin
        public const string CLSID_DEFINE_CqmEditDataPlugin = "4202ab9b-b226-4f53-81d7-c12bebc54f37";

        // qmHolidays Plugin
        public const string CLSID_DEFINE_CqmHolidaysPlugin = "8204b802-7b6a-43f1-8a4c-698ee3cf0b1b";

        // qmImportSymbols Plugin
        public const string CLSID_DEFINE_CqmImportSymbolsPlugin = "fd69f386-c249-46fa-be1e-4a771958d605";

        // qmSymbolDictionary Plugin
        public const string CLSID_DEFINE_CqmSymbolDictionaryPlugin = "915af448-eac4-4847-9e04-4ba83f1672ce";

        // qmExpirationRule Plugin
        public const string CLSID_DEFINE_CqmExpirationRulePlugin = "3a0eb306-650d-4225-a1ce-c465a64f298a";

        // qmImportExport Plugin
        public const string CLSID_DEFINE_CqmImportExportPlugin = "558de34f-c4a2-4773-bf17-9a83f80c978f";

        // qmQuoteMan.Obj/CCqmStoragePlugins
        public const string CLSID_DEFINE_CQMDExport = "E2E039ED-F288-4BD6-8D0E-510874FDDB1B";
        /// <summary>
        /// This group is written in upper-case hex, unlike the lower-case entries around it. Guid
        /// parsing ignores case, so the parsed values are unaffected, but an ordinal string
        /// comparison against Guid.ToString(), which produces lower case, fails: parsing this
        /// constant and comparing its ToString() result with the constant itself gives false.
        /// </summary>
        public const string CLSID_DEFINE_CQMDImport = "9877AA62-F119-46D3-A442-494B26FF52E6";
        /// <summary>
        /// The history loader plugin class is listed in this storage group rather than with the
        /// other plugin classes above, and follows this group's upper-case style.
        /// </summary>
        public const string CLSID_DEFINE_CqmHistoryLoaderPlugin = "19C7DDE7-3B0F-4887-B740-0ECD588466E2";

        // qmAscMapping
        public const string CLSID_DEFINE_CCustomStorageNotifySink_AscMapping = "45034fe7-c609-403c-9ff6-8b520f93437c";

        // qmExportData
        public const string CLSID_DEFINE_CtsPreviewListener_qmExportData = "8dc2d9d4-1198-4653-babd-96e73fe501b1";
        /// <summary>
        /// The two listeners under the same export data heading have their own constants with
        /// distinct values, so each is referred to separately.
        /// </summary>
        public const string CLSID_DEFINE_CtsStorageListener_qmExportData = "0ed0c99f-b76a-4a49-a652-11829bce5334";

        // qmDataFeeds
        public const string CLSID_DEFINE_CConnectionStatusListener_qmDataFeeds = "e58d4268-811b-4352-8302-b59efa983c0b";

        // qmEditData
        public const string CLSID_DEFINE_CItsStorageListener_qmEditData = "28416375-8393-4413-88fd-67cc0af0c7f3";

        // qmQuoteman
        public const string CLSID_DEFINE_CCustomStorageNotifySink_DataCollect = "121e2339-c032-4c83-84f8-b31eda9cfb7e";

        // qmSymbolDownloader
        public const string CLSID_DEFINE_CSymbolDownloaderListener = "dad78c72-9eb0-4b7f-84da-647a2e47a37b";

        // qmAscMapping
        public const string CLSID_DEFINE_CIqmDataSink_AscMapping = "8019641d-8ec3-4c97-804d-45cbc16c4817";

        // qmAscMapping
        public const string CLSID_DEFINE_CItemStateInfoHolder = "2c641f47-48de-43ab-bf67-dc6fd0bc0bbf";

        // qmAscMapping
        public const string CLSID_DEFINE_CSymbolList = "2dfc2d8f-9296-4aa7-9967-1752a03b6f98";

        // qmQuoteMan.Obj/CCqmStoragePlugins
        public const string CLSID_DEFINE_CtsSubMenu = "23674b0e-2094-467f-810c-1c185daefc8b";

        // qmQuoteMan.Obj/CCqmStoragePlugins
        public const string CLSID_DEFINE_CLogReader = "96390767-8fc1-464e-8960-6248ec276027";

        // qmQuoteMan.Obj/CCqmStoragePlugins
        public const string CLSID_DEFINE_CLogWriter = "1ece395b-7abe-4d4e-81b4-65f0a4c0f9bb";

        // qmQuoteMan.Obj/CCqmStoragePlugins
        public const string CLSID_DEFINE_CtsPlugins = "43d58376-b901-439f-82ac-65a0d14726b1";

        #region Interfaces UUID's
        /*
         * 
         *  UUID's Start
         *
         */
        public const string UUID_DEFINE_ItsEditSymbolPlugin = "f18873f6-99ad-41df-b734-3464c5adf90f";
        /// <summary>
        /// All interface identifiers in this region are bare, without braces, matching the class
        /// identifiers rather than the braced type library and application identifiers further
        /// down.
        /// </summary>
        public const string UUID_DEFINE_ISessionTemplatesPlugin = "8fa0682e-ea96-4e9f-8c53-d0282afc68ad";
        public const string UUID_DEFINE_ILogReader = "04c29193-8edf-4547-a6a1-1c939137d030";
        public const string UUID_DEFINE_ILogWriter = "0981f694-71e0-4cc3-ba9b-a253b17c9a5e";
        public const string UUID_DEFINE_ItsPlugins = "57d3c5d5-1cc6-45fd-acf3-45824e3f98a8";
        public const string UUID_DEFINE_ItsPlugin = "37ab3e3b-3e80-4ac7-b649-96b8bd1dbf18";
        public const string UUID_DEFINE_ItsConfirmClose = "3d018b6a-c6e5-450e-9c48-1ad5ecc987e7";
        public const string UUID_DEFINE_ItsColumnProvider = "7d095132-8643-490e-a43f-a58f088a01b4";
        public const string UUID_DEFINE_ItsColumnContainer = "2557039c-32ee-4ed7-85c7-6e851e8f98e8";
        public const string UUID_DEFINE_IqmExpirationRulesPlugin = "72bdd406-2ca1-4102-9eb8-50ed22b3ba8d";
        public const string UUID_DEFINE_IqmViewInfo = "676df5ad-ddff-4546-ada5-7ef336d437dc";
        /// <summary>
        /// The export and import data interface entries switch to upper case, like the storage
        /// plugin class group, so the note on case comparison there applies here too.
        /// </summary>
        public const string UUID_DEFINE_IqmdExportData = "26EE1C33-97D2-434C-BF48-440C51BFFB1D";
        public const string UUID_DEFINE_IqmdImportData = "1BA44003-CEE4-4CDA-ADD9-71BA7492FCEB";
        #endregion
        //
        // LIBIDs
        //
        #region Application's LIBID's
        /*
         * 
         * Here enumerate all QM Plugin's LIBID's
         *
         */
        //	qmAscMapping
        public const string LIBID_DEFINE_AscMapping = "{3d5935dd-9e85-4034-b6bc-1fadac5e2261}";
        /// <summary>
        /// Every type library entry in this region, from here through the logger and plugins
        /// entries, is braced, which sets them apart from the bare class and interface entries.
        /// </summary>
        public const string LIBID_DEFINE_qmAddSymbol = "{3047f1a6-c8f6-4b40-b178-5443329aef8c}";
        public const string LIBID_DEFINE_qmExportData = "{fff93994-ae2f-4607-907c-450640695590}";
        public const string LIBID_DEFINE_qmImportData = "{18317b3b-e4a4-42f7-8c87-9b26239855aa}";
        public const string LIBID_DEFINE_qmSymbolDownLoader = "{cb9de74b-59eb-4388-973b-a8d6eed54556}";
        public const string LIBID_DEFINE_qmDataFeeds = "{d703eb03-c236-44f0-b997-56a4f5beda34}";
        public const string LIBID_DEFINE_qmDFAddSymbol = "{4e44924f-c393-451d-aeb8-efd9020f78b4}";
        public const string LIBID_DEFINE_qmEditSymbol = "{389732ff-cc4b-465f-9eaa-8d9d9d05acc6}";
        public const string LIBID_DEFINE_qmExchanges = "{22cfc48d-fdb8-409e-ab39-45303b49e43f}";
        public const string LIBID_DEFINE_qmSessionTemplates = "{209ad13e-8c6c-4223-9c6d-6d397edf120c}";
        public const string LIBID_DEFINE_qmtsEditData = "{51931f88-8dd8-4926-905b-468eb59fb6b8}";
        public const string LIBID_DEFINE_qmHolidays = "{f7d82c20-dcbd-4555-80b9-abaadc27bae8}";
        public const string LIBID_DEFINE_qmImportSymbols = "{a74d8969-5e93-47b6-83e6-4387c0db841c}";
        public const string LIBID_DEFINE_qmSymbolDictionary = "{8437586f-4d94-4c5d-b35f-69f98bd0eb4a}";
        public const string LIBID_DEFINE_qmExpirationRules = "{bb7651fb-52cb-46b9-b698-0ce967d6b7e5}";
        public const string LIBID_DEFINE_qmIEPlugin = "{042189c1-274c-400f-a100-9e27c9a13811}";
        /// <summary>
        /// The only upper-case type library entry; once parsed as a Guid it compares equal to the
        /// lower-case form of the same value.
        /// </summary>
        public const string LIBID_DEFINE_qmHistoryLoader = "{FD17F77D-2333-4753-889B-0B6B7950E301}";

        /// <summary>
        /// Kept apart by a blank line from the plugin list but inside the same region, in the same
        /// braced format.
        /// </summary>
        public const string LIBID_DEFINE_qmPortfolio = "{0dd85fbc-aaa9-4204-838c-188f95e12fdd}";

        // tsLogger
        public const string LIBID_DEFINE_tsLogger = "{75239c5b-b4f7-48b6-94c1-1356a65b2b76}";

        // tsPlugins
        public const string LIBID_DEFINE_tsPlugins = "{3c420881-1683-4ed6-94c4-062b7a7d6687}";
        #endregion

        //
        // APPIDs
        //
        #region Application's APPID's
        /*
         * 
         * Here enumerate all QM Plugin's APPID's
         * 
         */
        //	qmAscMapping
        public const string APPID_DEFINE_qmAscMapping = "{76729d99-ac58-4ac4-a0f2-ebbd4efd6fb8}";
        /// <summary>
        /// Application identifiers are braced and lower case, like most type library entries; this
        /// region lists six of them.
        /// </summary>
        public const string APPID_DEFINE_qmExportData = "{bde261d6-1a6c-433c-a23a-97b0bd67fabb}";
        public const string APPID_DEFINE_qmSymbolDownLoader = "{231481c9-60bc-4795-8421-4cef9ffa7c7e}";
        public const string APPID_DEFINE_qmDataFeeds = "{ac4f9916-b9a7-4ed9-b814-abbbbc12d0d8}";
        public const string APPID_DEFINE_qmDFAddSymbol = "{97ad84ee-38f6-411f-9899-7f469d89cf15}";
        public const string APPID_DEFINE_qmtsEditData = "{f7e9c0d8-6767-4053-94e5-e51c9fdaf5b9}";
        #endregion // Application's APPID's
    }
}
