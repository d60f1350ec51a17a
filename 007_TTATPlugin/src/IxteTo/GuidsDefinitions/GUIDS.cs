/*
 * A table of COM identifiers kept as string constants: class IDs, interface IDs and ProgIDs used
 * when declaring or creating COM types. Several entries repeat values that are written as literals
 * elsewhere. These are the Guid attributes on TTPropertiesWindow, SConnectionParams,
 * AdditionalParams and ITTProxy, and the class ID created in the TTPropertiesWindow constructor,
 * so each pair must be changed together. Because the members are const, their values are compiled
 * into every referencing assembly, and those assemblies must be rebuilt after any edit here.
 */
namespace IxteTo.GuidsDefinitions
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Values mix several spellings: with and without braces, in lower or upper case. The Guid
    /// parser accepts all of them and yields equal Guids, but plain string comparison between two
    /// spellings of one value would not match.
    /// </summary>
    public static class GUIDS
    {
        public const string CLSID_DEFINE_TTPluginPlugin = "114e5881-a956-4ef2-9131-e10bd8c71743";
        public const string CLSID_DEFINE_TTPlugin = "9dee7cb3-0870-4e21-9e4e-7ea9bccf9ffe";
        /// <summary>
        /// Equals the Guid attribute on TTPropertiesWindow; keep both in step.
        /// </summary>
        public const string CLSID_DEFINE_PropWindow = "41669059-5398-4ff5-ad1b-e5aff70f5f50";
        /// <summary>
        /// Equals the Guid attribute on SConnectionParams, the struct stored in the host's
        /// ConnectionParams.
        /// </summary>
        public const string CLSID_DEFINE_ConnectionParams = "f052c2da-367e-4729-b89f-c0ef17b664b2";
        /// <summary>
        /// Equals the Guid attribute on AdditionalParams, the struct stored in the host's
        /// TraderAdditionalParams.
        /// </summary>
        public const string CLSID_DEFINE_AdditionalParams = "e4d3c20a-7472-4917-8874-26357994ef12";
        /// <summary>
        /// Braced form; new Guid(string) accepts both braced and plain hyphenated forms, so callers
        /// need not strip the braces.
        /// </summary>
        public const string CLSID_TTServer = "{76d8225a-cd98-4aad-b917-a18a137de04f}";
        /// <summary>
        /// Equals the Guid attribute on the ITTProxy interface; change both together.
        /// </summary>
        public const string UUID_ITTServerHost = "8a35fb4a-bb85-49ec-803f-7722deaea53c";
        public const string UUID_CTTServerHost = "674d1514-6388-4dc6-a25b-9ba39c6d1426";
        public const string CLSID_DEFINE_CMCDlgInitializer = "b2f086bb-7b8f-478a-ac07-a15f1b3b0611";
        public const string CLSID_DEFINE_CDrawingList = "ffbfbd69-1847-4088-a591-a29a60021967";
        public const string CLSID_DEFINE_CMCFormatSymbol_Settings = "0588d1d2-8d38-4093-9433-a3ebef3b66fa";
        public const string CLSID_DEFINE_CMCFormatSymbol_Style = "90a04f15-c783-4c0b-b05a-8e7e299af9be";
        public const string CLSID_DEFINE_CMCFormatSymbol_Symbol = "1b7840cb-1efc-4eee-b1d5-35ee6ce951f9";
        public const string CLSID_DEFINE_CMCBackgroundProperty = "3f65d366-e375-4621-9a94-9ba1f2a66729";
        public const string CLSID_DEFINE_CMCDividerProperty = "18e4f375-6799-4aa6-89af-87fc94a06ba5";
        public const string CLSID_DEFINE_CMCPriceScaleProperty = "d86f7cd1-8647-4dd4-aa30-73cc3dbc5d33";
        public const string CLSID_DEFINE_CMCStatusLineProperty = "d58acfa6-65f7-4100-a0e1-d29b3cb5406c";
        public const string CLSID_DEFINE_CMCTimeScaleProperty = "62553e01-39c8-4de4-8351-9847e88b2c99";
        public const string CLSID_DEFINE_CMCVolumeScaleProperty = "396b63d7-c28a-4891-85da-e132909012fb";
        public const string CLSID_DEFINE_CMCFormatShape_ArcData = "4954d1d1-9c84-480c-8252-03a04e126e64";
        public const string CLSID_DEFINE_CMCFormatShape_ArrowStyle = "9cfbc32e-d614-4005-a596-9d1587c81e8e";
        public const string CLSID_DEFINE_CMCFormatShape_EquidistantChannelProperties = "e2e5e16a-d5a0-4cfe-a76a-ce076fc740c4";
        public const string CLSID_DEFINE_CMCFormatShape_FibTimeLinesData = "a1a76118-9a29-4b36-b2d6-dfa5a2ead89c";
        public const string CLSID_DEFINE_CMCFormatShape_FibTrendPriceExtLinesData = "09e730fe-c33c-41c2-a8e3-3d7c2dedb02b";
        public const string CLSID_DEFINE_CMCFormatShape_GannFanProperties = "4749b6c6-7d27-4c1a-b919-34c29b3733bf";
        public const string CLSID_DEFINE_CMCFormatShape_HorzProperties = "d945812d-82b5-4ab6-a92d-0992f0dab309";
        public const string CLSID_DEFINE_CMCFormatShape_Label = "1f3481a8-1f51-4794-a5bb-499703c5c303";
        public const string CLSID_DEFINE_CMCFormatShape_Properties = "812a3fd5-6e0c-4260-9390-b63ca697b859";
        public const string CLSID_DEFINE_CMCFormatShape_RectStyle = "a8f30c7f-1281-4df5-b57b-cbc03cda30e5";
        public const string CLSID_DEFINE_CMCFormatShape_RegressionChannelProperties = "93ae1ecb-aadd-47e7-a7e0-b31ffc7f4db7";
        public const string CLSID_DEFINE_CMCFormatShape_SpeedRArcsData = "c84801e5-c2df-42c1-a4ea-d943d7cdd11a";
        public const string CLSID_DEFINE_CMCFormatShape_SpeedRFanData = "4156e90d-6740-4e1d-ac1d-10d70a2db229";
        public const string CLSID_DEFINE_CMCFormatShape_Style = "198f329a-4357-4476-ad1e-6a75e78f3ef1";
        public const string CLSID_DEFINE_CMCFormatShape_Text = "b5f950f2-9111-4b7c-beb6-fc8b0c18a323";
        public const string CLSID_DEFINE_CMCFormatShape_TrendLineProperties = "d6e32754-7ed8-4f00-bad2-b63c82bf66f5";
        public const string CLSID_DEFINE_CMCFormatShape_VertProperties = "320c2746-258d-4c21-94b0-670911b4f80d";
        public const string CLSID_DEFINE_CRetracementCalc = "5da6840d-04e9-4c19-a2c4-28e48b933350";
        public const string CLSID_DEFINE_CMCFormat_Scaling = "6a465097-6b27-40df-860e-57985be5877d";
        public const string CLSID_DEFINE_CIndicatorProperties = "3cef55aa-19ab-442d-b467-dc43243adb0c";
        public const string CLSID_DEFINE_CIndicatorStyles = "a62a0f0a-c161-4608-a17d-7efa322fb4d7";
        public const string CLSID_DEFINE_CStudyList_Indicator = "ca8976c2-51b7-414b-b518-7c2922a911b1";
        public const string CLSID_DEFINE_CStudyList_ShowMe = "4dd9229b-b07e-4287-ab69-2a1d5a4ca271";
        public const string CLSID_DEFINE_CStudyList_PaintBar = "67acc2a2-493d-4c31-bf43-616d81c1ab89";
        public const string CLSID_DEFINE_CStudyList_Signal = "6ba3f251-e196-4b8b-bf75-19cf625d4d54";
        public const string CLSID_DEFINE_CStudyList_Addons = "cc927b39-068f-4467-a0c0-9714ee7d3d2b";
        public const string CLSID_DEFINE_CMCFormatVolumeProperty = "c14c3c08-685a-4b26-9821-fadca2c8f988";
        /// <summary>
        /// Uppercase hex; Guid parsing ignores case, so this gives the same Guid as a lowercase
        /// spelling would.
        /// </summary>
        public const string CLSID_DEFINE_CMCFormatVolumePropertySymbol = "B26ABB70-2A4F-4DD8-A38E-A131D30644BD";
        public const string CLSID_DEFINE_CInputPage = "7ca4eb99-aa91-49a7-846c-9f1ab38a1339";
        public const string CLSID_DEFINE_CEntrySignalStylePage = "cd6ca583-e884-4e89-96c0-bb9760747d7f";
        public const string CLSID_DEFINE_CExitSignalStylePage = "02fb5719-d30d-413d-a418-2aac77191213";
        public const string CLSID_DEFINE_CMTHistOrdersStylePage = "29d3ecf7-dfaf-4a40-84e9-83884da5ec98";
        public const string CLSID_DEFINE_CMTCommonSettingsPage = "f131f85e-5392-409d-b980-8670d9fee2a3";
        public const string CLSID_DEFINE_CMTAOnPStylePage = "ea4fd3b5-2284-4a30-a84d-3dee7affa656";
        public const string CLSID_DEFINE_CSymbolList = "6cbdc943-5b31-4451-82c4-e3842d7f00e0";
        public const string CLSID_DEFINE_CSignalList = "644fc886-9ebd-4124-a1e8-de16d1d8aea3";
        public const string CLSID_DEFINE_CStudiesList = "3020a1a3-233a-4c7f-b4fd-fd937afa51e9";
        public const string CLSID_DEFINE_COrderSeries = "4b576800-8c8b-4edc-8e1a-594e33475b16";
        public const string CLSID_DEFINE_CStrategyPropertyPage = "998910c7-c7f1-42d0-a3ef-798ecceb62a5";
        public const string CLSID_DEFINE_CBackTestingPropertyPage = "711fe7be-ee84-4722-b154-c3cc7d670f04";
        public const string CLSID_DEFINE_CAlertPage = "91ac92a6-b259-447a-93bb-3a8f1bedc4c9";
        public const string CLSID_DEFINE_CBarsBeforeAlertPage = "f2879c96-1798-44dd-ba22-207efc8e0d7b";
        public const string CLSID_DEFINE_CStudyTemplateManagerDialog = "938867b4-2c36-412b-9a67-bbf70b768115";
        public const string CLSID_DEFINE_COptimizeProperties = "8452beb0-324b-43a9-a868-449867bf18c7";
        public const string CLSID_DEFINE_COptimizationProgress = "a7e9b505-244a-4fda-9853-4a3d1742cced";
        public const string CLSID_DEFINE_COptimizationAlgorithms = "ed544b4a-593f-4027-b407-24c02292973a";
        public const string CLSID_DEFINE_COptimizationCriteria = "d03a3dbf-8b84-449d-b04c-f5c9cfdbb1d5";
        public const string CLSID_DEFINE_COptimizerGAProperties = "a8cea616-2eb4-480e-9247-7d75472041b8";
        public const string CLSID_DEFINE_CIntefaceToDlgCLSIDTranslator = "b20102d8-d5e1-45f7-ac0a-a193c77379e3";
        public const string CLSID_DEFINE_CTWSSettings = "353207f8-8745-411c-add1-cd865b75927e";
        /// <summary>
        /// ProgID pair following the COM registry convention: the name without a suffix is
        /// version-independent and the ".1" name is versioned. Both must match what is registered
        /// for the matching class ID.
        /// </summary>
        public const string VI_PROGID_DEFINE_CTWSSettings = "TorleLio.CTWSSettings";
        public const string PROGID_DEFINE_CTWSSettings = "TorleLio.CTWSSettings.1";
        public const string CLSID_DEFINE_CTradingSettings = "32f7ba43-12e1-4b86-acd1-63f568c259e1";
        /// <summary>
        /// Same version-independent and versioned ProgID pattern as the pair above, here for the
        /// trading settings class ID.
        /// </summary>
        public const string VI_PROGID_DEFINE_CTradingSettings = "TorleLio.TradingSettings";
        public const string PROGID_DEFINE_CTradingSettings = "TorleLio.TradingSettings.1";
        public const string CLSID_DEFINE_ShowAssignInitialMPatBroker = "54fa7ec6-4d7b-42e1-83db-7478fd6393a7";
        public const string CLSID_DEFINE_CCalculationPage = "f6090659-7a0e-464c-b3a6-e0dae99892fc";
        public const string CLSID_DEFINE_CSignalConnectLinePage = "00d40388-78bf-4fcd-87c6-d1268d1669ef";
        public const string CLSID_DEFINE_CExportDataToFileDialog = "d7e212d2-f22b-48e8-9bdc-0b259fd8e925";
        public const string CLSID_DEFINE_CInsertStudyDialog = "355a6014-d24a-4c58-909d-d0a01a773c46";
        public const string IID_DEFINE_IBrokerSettings = "82c44b7c-2183-4ab8-8a6b-7393fffec5a4";
        /// <summary>
        /// From here some entries put the kind as a suffix (_CLSID, _GUID, _UUID) rather than as a
        /// prefix, so search both naming styles when looking a value up.
        /// </summary>
        public const string CComCalcStrategyDialog_CLSID = "a49aede4-1c7b-4fad-b65e-4b8efe60f29a";
        public const string CComOptimizeStrategyDialog_CLSID = "4c43aad7-0376-428b-bfca-864cc9934315";
        public const string IID_DEFINE_IShowOptResults = "8ba4d3ed-ed86-4d42-a98a-7435687a37e9";
        public const string CComShowOptReportDlg_CLSID = "d486d758-7ded-49f8-8a68-a6e3ade9babe";
        public const string IWaitForLIBCompleteDlg_UUID = "8ae2fbd2-383e-4f49-af7c-4b6db06f73ca";
        public const string CWaitForLIBCompleteDlg_CLSID = "2fa531c0-5446-4592-b747-f77a662196e4";
        public const string CManageProfilesDlg_CLSID = "1af7543f-4b99-44c5-8e7d-bf19d4796a0b";
        public const string CDisconnectProfileWarnDlg_CLSID = "8e1bd22f-e473-4afb-ba5a-9c266489496a";
        public const string CTradeBarLookupDlg_CLSID = "fe580c68-4044-40e5-ae92-9d075cd2b88c";
        public const string CTradeBarLookupWithDFDlg_CLSID = "c1796306-7b48-43a0-9ccc-3c5d86b30c07";
        public const string COutOfMemoryDlg_CLSID = "6a6266b2-7005-46c4-b461-672e7bf4965d";
        public const string UUID_DEFINE_IMTCommonSettings = "741eba5d-b145-41d3-aefe-6115aa847e83";
        public const string UUID_DEFINE_ISignalStyle = "89a7a670-46af-4805-ad8d-d23a56fbb7e1";
        public const string UUID_DEFINE_IMTSettingsContainer = "fad6641d-114d-4672-ba26-4acb81a15674";
        public const string UUID_DEFINE_IMTPositionsStyle = "5b4e382f-69c2-4d3b-a3b0-bf205036101c";
        public const string UUID_DEFINE_ILineAttributes = "508159c9-78f3-4497-8932-af1d0c9706af";
        public const string UUID_DEFINE_MTCommonSettingsCoClass = "91ea6dc1-439e-4406-9943-bc3f3a3d21a3";
        public const string UUID_DEFINE_IMTActiveOrdersStyle = "59cf8f77-c0ba-4e5e-aab4-4861695699d8";
        public const string UUID_DEFINE_IMTOrdersConfirmator = "334e930f-ac1f-455e-b2f7-78ec8db6d4e2";
        public const string CLSID_DEFINE_MTOrdersConfirmator = "78d9a73f-6c97-4713-8f70-e0eb0950782f";
        public const string UUID_DEFINE_IQtyCalculatorWnd = "f396d34d-e9e0-476a-b80a-c70d9d3b815f";
        public const string CLSID_DEFINE_CQtyCalculatorWnd = "9770c828-97dc-4502-8298-d0e794859829";
        public const string IManageProfilesDlg_GUID = "7806cc36-f0bc-4cb2-a010-15919562d641";
        public const string UUID_DEFINE_IMTSettingsListener = "7a8d072c-c09a-49ea-96fa-5d1efad4f633";
        public const string IDisconnectProfileWarnDlg_GUID = "d774083e-eafd-4264-877f-1e73eee73da1";
        public const string IOutOfMemoryDlg_GUID = "58eb2a64-9576-42e3-868b-cdd227bf2e20";
        public const string UUID_DEFINE_MTActiveOrdersAndPositionsSettings = "dcb10dd8-5162-4b51-ae50-e7227f357fc5";
        public const string UUID_DEFINE_IMTActiveOrdersAndPositionsSettings = "883cc2ed-56a9-4b26-afa8-59140b3031b0";
        public const string UUID_DEFINE_ExpertCommentaryWnd = "8b27b736-c307-4e6e-b443-7853aecb80c1";
        public const string UUID_DEFINE_IInsertStudyDlg = "961272f8-d9ab-4bbb-a600-1d58fbf4c815";
        /// <summary>
        /// Entries from here are mostly uppercase; only the letter case differs in form, not the
        /// meaning.
        /// </summary>
        public const string CLSID_DEFINE_GoToBarDlg = "49379C05-6EF3-4aed-9FAF-2C5598F44CA4";
        public const string CLSID_DEFINE_RemoveTechConfirm = "033F7D23-2E14-4523-B146-7C85EDF86597";
        public const string CLSID_DEFINE_PSParametrizer = "68090317-E1C6-4bb7-9D8D-019833C4419C";
        public const string IPSParametrizer_GUID = "57D3D109-8C73-4f94-8E54-A2AC7DFEA2FB";
        public const string CLSID_DEFINE_CLocalEmailSettingsDlg = "EC57A76C-7E81-4894-A33A-09A741AC1855";
        public const string CLSID_DEFINE_DynamicTradingSettings = "8835B4CC-5D65-407D-949B-ADEAB8A42120";
        public const string UUID_DEFINE_IDynamicTradingOptions = "66A4795C-8F14-4C24-B73D-E9544606A5F6";
        public const string UUID_DEFINE_IDynamicTradingActions = "827024CC-8C79-4939-9F2E-5D4EB7F40F27";
        public const string UUID_DEFINE_IFormatObjectsContainer = "E4BDD816-52CF-40EC-8992-F5F834353592";
        /// <summary>
        /// Same value as the literal passed to Type.GetTypeFromCLSID in the TTPropertiesWindow
        /// constructor, which writes it inline rather than using this constant.
        /// </summary>
        public const string CLSID_DEFINE_CCustomLocalEmailSettingsDlg = "{A0E73666-E5A7-40A8-8A15-020164FA6040}";
    }
}
