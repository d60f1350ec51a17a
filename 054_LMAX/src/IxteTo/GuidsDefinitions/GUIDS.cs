/*
 * Holds a fixed table of identifier strings, each written in the usual hyphenated GUID layout and
 * exposed as a public constant of one static class, so other code can refer to an identifier by
 * name instead of repeating its text. Nothing here is computed or stored at run time: there are no
 * methods, no mutable state and no required call order. Most values are lowercase without braces,
 * but a few are uppercase or wrapped in braces. Callers that compare them as strings, rather than
 * as parsed Guid values, must therefore match the exact text.
 */
namespace IxteTo.GuidsDefinitions
{
    /// <summary>
    /// Being static, the class cannot be instantiated, and members are read as GUIDS.Name. Because
    /// every member is a const, the compiler copies each value into any assembly that uses it.
    /// Editing a value here therefore only reaches other assemblies after they are rebuilt against
    /// this one.
    /// </summary>
    public static class GUIDS
    {
        /// <summary>
        /// Values are stored as strings, not Guid instances, because a const cannot hold a Guid. A
        /// caller that needs a Guid must parse the text, for example with Guid.Parse, which accepts
        /// this plain form, the braced form and either letter case.
        /// </summary>
        public const string _DEFINE_ITradingCenter_UUID_ = "9a9806d9-fa15-4b1a-9072-1d9201923cd4";
        public const string _DEFINE_ITC_TradeInfo_UUID_ = "2ce318ac-11a8-40cb-8d22-d143be1f34ee";
        public const string _DEFINE_ITC_OrderS_UUID_ = "2fb2ab32-4553-43d1-ba6d-2abe5ff337e2";
        public const string _DEFINE_ITC_Order_UUID_ = "4f676a33-3fb4-46d1-9b3c-1cc1b9f862b8";
        public const string _DEFINE_ITC_StrategyOrder_UUID_ = "b953867a-fd45-4a19-9090-4c7595e2fb06";
        public const string _DEFINE_ITC_StrategyInfo_UUID_ = "6ff19c95-a32c-4f70-b6bf-be2f27b1129c";
        public const string _DEFINE_ITC_Position_UUID_ = "a422cc1e-2e35-4ea4-8331-d700a6872ea8";
        public const string _DEFINE_ITC_OpenPositionS_UUID_ = "1e69f7cf-6c30-4cfa-a998-c0e9a16f4a30";
        public const string _DEFINE_ITC_ListItemsChanged_UUID_ = "3a7aa6e9-1c89-4088-833c-7059cac8fe7f";
        public const string _DEFINE_ITC_Log_UUID_ = "eea82dcd-7f9b-4373-a76d-b393769fea0d";
        public const string _DEFINE_ITC_ItemsChanged_UUID_ = "5c4a1d87-14b4-4bc5-a42f-394feb640f5e";
        public const string _DEFINE_ITC_TradeManagement_UUID_ = "cdc462d7-cd42-41d9-8199-7d9a52e46c9b";
        public const string _DEFINE_ITC_LogItem_UUID_ = "e6e2f13b-7b59-4098-98d3-f7e8341842e8";
        public const string _DEFINE_ITC_Clearable_UUID_ = "f711ea7f-ab70-44e0-bf03-bee54cd2f41e";
        public const string _DEFINE_ITC_Serializable_UUID_ = "4e946689-bec4-451a-8987-2f868fe09a96";
        public const string _DEFINE_ITC_ListLikeFilterContent_UUID_ = "46533dfc-bb35-41e9-b888-b5acfbf7c91d";
        public const string _DEFINE_ITC_ListLikeFilter_UUID_ = "5cdae734-01a7-469d-8c40-f8f7ebb20799";
        public const string _DEFINE_ITC_DateIntervalFilter_UUID_ = "e53b5e14-5629-4992-859b-5b6f929c6b04";
        /// <summary>
        /// This value and a few others, such as the PositionH and Alert entries, use uppercase hex
        /// digits. Parsed as Guid values they equal their lowercase spelling, but an ordinal string
        /// comparison against a lowercase copy would not match.
        /// </summary>
        public const string _DEFINE_ITC_DateIntervalFilter2_UUID_ = "9ED83D75-6166-4221-B3EB-029CF2CE2121";
        public const string _DEFINE_ITC_LogFilter_UUID_ = "cee0d013-8f03-4368-91ef-5984455da4cb";
        public const string _DEFINE_ITC_OrderSFilter_UUID_ = "56c112c5-ca07-4315-b2ff-ffb0a733de50";
        public const string _DEFINE_ITC_PositionsFilter_UUID_ = "b0ccb27f-ab1c-4130-9145-02ae48db9533";
        public const string _DEFINE_ATCenterProxy_CLSID_ = "c3a36fa3-b53f-4f3d-8c3b-6c1f5909a729";
        /// <summary>
        /// Several names appear twice, once with a UUID suffix and once with a CLSID suffix, as
        /// ITC_Log does here and on the earlier UUID line. The two carry different values, so
        /// picking the wrong suffix silently yields a different identifier rather than a compile
        /// error.
        /// </summary>
        public const string _DEFINE_ITC_Log_CLSID_ = "a9848ed8-7cf2-4d4a-89b8-65501ad90102";
        public const string _DEFINE_ITC_OrderS_CLSID_ = "7bd7b3e8-0bb4-4204-9934-06dbd0570bae";
        public const string _DEFINE_ITC_OpenPositionS_CLSID_ = "b67171dc-6fdb-420c-ad73-d805e4ce8463";
        public const string _DEFINE_ITC_LogList_CLSID_ = "6fb27189-d991-4750-b255-22e8b0e333a7";
        public const string _DEFINE_ITC_OrderList_CLSID_ = "46cc1386-caad-4eed-ac77-9f6eacb87aca";
        public const string _DEFINE_ITC_OpenPositionList_CLSID_ = "729585ed-6b06-4caa-97b0-43da59703a9c";
        public const string _DEFINE_ITC_ListLikeStringFilter_CLSID_ = "10b31d9b-d44c-43aa-8b4e-938f11e2e61b";
        public const string _DEFINE_ITC_ListLikeIntFilter_CLSID_ = "71b428b5-d9f0-46d4-b8ed-a1d1cf85620f";
        public const string _DEFINE_ITC_ListLikeMaskFilter_CLSID_ = "ee871f10-44a9-493e-adbb-24fcc8fc925d";
        /// <summary>
        /// Unlike its neighbours, this value includes surrounding braces, as do the three other
        /// MODULE_CLSID entries further down. Code that strips, adds or compares braces must treat
        /// these four the same way, while the unbraced values need no such handling.
        /// </summary>
        public const string _DEFINE_ATCenterProxy_MODULE_CLSID_ = "{b0bc6c6f-cd21-43f9-a1c9-66df9e9647cf}";
        public const string _DEFINE_ITC_AccountItem_UUID_ = "75de1cd4-635c-4e91-a52e-7e7eab609a78";
        public const string _DEFINE_ITC_AccountList_UUID_ = "247cac96-4b45-4378-9d00-df7f594eb509";
        public const string _DEFINE_ITC_AccountList_CLSID_ = "dfd0a1ec-c94c-4c93-a5ae-54e3c2ed8bb7";
        public const string _DEFINE_ITC_ItemContent_UUID_ = "4f3ee4e7-1a38-4554-9ce8-2f1e4ad1c0a0";
        public const string _DEFINE_ITC_ManualTrading_UUID_ = "db1a44ea-acd5-4acf-9ce7-cdc63dd3376a";
        /// <summary>
        /// These three TradingProfile names, and the ATMTradingDataChange one below, lack the
        /// _UUID_ suffix used by most of the block. Any code that builds a constant name by
        /// appending that suffix would not reach them.
        /// </summary>
        public const string _DEFINE_ITC_TradingProfile = "1a7c9fc9-dee8-4bb1-bd89-1a5cff82a0eb";
        public const string _DEFINE_ITC_TradingProfileDataChange = "c44fa56a-bfd4-454d-b572-253d679b668f";
        public const string _DEFINE_ITC_TradingProfileS = "478b6b26-5ab3-47d7-9a75-3158d69e9220";
        public const string _DEFINE_ITC_TradingInfoContext_UUID_ = "9d2048ed-c301-402c-923a-2a512016c526";
        public const string _DEFINE_ITC_ATMTrading_UUID_ = "c7b49427-7851-4227-b3e6-71618a21fa17";
        public const string _DEFINE_ITC_ATMTradingDataChange = "93556482-b738-4309-8339-87ca1c80c6b7";
        public const string _DEFINE_ITC_ATMTradingContext_UUID_ = "34ab31b3-65ef-401e-962b-b27688678519";
        public const string _DEFINE_ITC_PauseAAState_UUID_ = "b5ceb9b2-46a5-4aef-a324-985903d48252";
        public const string _DEFINE_ITC_ManualTradingInfoA_UUID_ = "27e38593-0033-4230-9d93-0fd78735101b";
        public const string _DEFINE_ITC_ManualTradingInfoH_UUID_ = "2e74aba8-457d-4c17-bd67-82f33e0636a7";
        public const string _DEFINE_ITC_PositionH_UUID_ = "5FE04373-467A-46c0-B56E-BFB63DC61A39";
        public const string _DEFINE_ITC_ManualTradingInfo_UUID_ = "4203e91c-2339-448e-b5e8-2d9aba7bc336";

        /// <summary>
        /// The groups that follow are separated only by blank lines. The grouping has no effect on
        /// the compiled constants, which do not depend on their order or position in the class.
        /// </summary>
        public const string _DEFINE_ITC_CommandsFactory_UUID_ = "717a2966-d12e-49c7-97e9-dea14d7be8a5";
        public const string _DEFINE_ITC_Command_UUID_ = "03d82ce6-5617-4c15-8d4e-fba0ff4916b6";
        public const string _DEFINE_ITC_CommandChanged_UUID_ = "56128135-e1f3-44c9-b9c3-b3978984a7b5";
        public const string _DEFINE_ITC_OrderPriceModifyCommand_UUID_ = "f83c759d-f29b-4fd6-9472-2edfee9e1313";
        public const string _DEFINE_ITC_AttachATMStrategyCommand_UUID_ = "25dc09d3-af6c-493c-a50a-5fb106a12498";

        /// <summary>
        /// From here to the trailing-stop entry, most names end in _GUID_ rather than _UUID_, with
        /// ActiveATMsList_UUID_ as an exception. The suffix is part of the identifier name only and
        /// does not change how the value is written.
        /// </summary>
        public const string _DEFINE_ITC_ATMStrategyItem_GUID_ = "ec794db4-d0f9-49fa-b812-d6ddb1430583";
        public const string _DEFINE_ITC_ATMStrategiesList_GUID_ = "43e10406-7f4e-4d34-afb0-a2b4a9414614";
        public const string _DEFINE_ITC_ATMStrategiesStorage_GUID_ = "4c4aa353-f636-4723-b108-de3eeb8dd958";
        public const string _DEFINE_ITC_ATMStrategyContext_GUID_ = "7431eb3e-5137-459c-a0c1-51a8e439b84e";
        public const string _DEFINE_ITC_ATMActiveStrategy_GUID_ = "8825d70a-70b2-45cd-ae9b-0b6eb0c9350a";

        public const string _DEFINE_ITC_ATM_Level_GUID_ = "f045e365-ba4e-4036-93b0-857961bddaca";
        /// <summary>
        /// Level and Level2 are separate constants with different values. The trailing digit in the
        /// name implies no relation between the two strings.
        /// </summary>
        public const string _DEFINE_ITC_ATM_Level2_GUID_ = "0291192c-785b-4a07-b373-fa2a81f63f54";
        public const string _DEFINE_ITC_ATMStrategyStopLoss_GUID_ = "6a1830fc-5549-4e02-b062-61a44229b97d";
        public const string _DEFINE_StopLossOrderParams_GUID_ = "59511c74-8d34-400b-bfc6-aaf702eec823";
        public const string _DEFINE_ITC_ATMStrategyProfitTarget_GUID_ = "ff5af843-3673-48de-9eff-9452a4345fd4";
        public const string _DEFINE_ITC_ATMStrategyBreakEven_GUID_ = "34c3d9ea-f19e-48a9-a95d-2083767336fd";
        public const string _DEFINE_ITC_ATMStrategyBrackets_GUID_ = "e34ceaba-4059-4b73-b8a3-c23376940174";
        public const string _DEFINE_ATM_Offset_GUID_ = "d797ae13-ebc3-4cdf-a0bb-8ae97b845eea";
        public const string _DEFINE_ATM_Quantity_GUID_ = "d961d83a-cfed-4ea7-b756-8a974576784e";
        public const string _DEFINE_ITC_ATMStrategyBracketsLegs_GUID_ = "2a59d5d9-cfb5-444f-9edf-62bc3e70f1c5";
        public const string _DEFINE_ITC_ActiveATMsList_UUID_ = "967e0458-50c6-4384-a221-0fdc02454506";
        public const string _DEFINE_ITC_ATMStrategyTrailingsLegs_GUID_ = "2f7adb60-7a4d-40b3-bff5-d6a516e44401";
        public const string _DEFINE_ITC_ATMStrategyTrailingStop_GUID_ = "b5f47b1a-f18f-4f11-9ab4-cd8f121958c3";

        /// <summary>
        /// This CLSID is the counterpart of the ActiveATMsList UUID a few lines above and holds a
        /// different value, so the two are not interchangeable.
        /// </summary>
        public const string _DEFINE_ITC_ActiveATMsList_CLSID_ = "31e2fd7e-efb9-4023-8873-769a64b4a031";
        public const string _DEFINE_ITC_ATMStrategyBreakOut_GUID_ = "96e5cfcc-6e98-46ee-a027-e928b79345b3";

        public const string _DEFINE_ITC_ATMStrategyBreakOutFade_GUID_ = "6f2bd097-7f97-42b9-a5e0-2950c5e23b09";
        public const string _DEFINE_ITC_ATMStrategyBOutFadeLong_GUID_ = "3214b772-b8b0-4ba7-9c69-016b8cab84f7";
        public const string _DEFINE_ITC_ATMStrategyBOutFadeShort_GUID_ = "eb347723-adb1-41da-9e01-aac6a0b8c051";
        public const string _DEFINE_ITC_ATMStrategyFade_GUID_ = "11137ee1-0fd3-4738-8494-14a5da4dce7c";

        public const string _DEFINE_ITC_OrderListEx_UUID_ = "58a21779-a5e3-471e-bd43-3c9ab04ec54b";
        public const string _DEFINE_ITC_OrderEx_UUID_ = "9a03936d-cbf6-4368-9fb1-ab9b3a248c37";
        public const string _DEFINE_ITC_PositionEx_UUID_ = "ffc7b150-45cb-4cda-80cf-10e3452d50bb";

        /// <summary>
        /// The alert block, like the AlertList CLSID just after it, is written entirely in
        /// uppercase hex. As plain strings these values match only other uppercase spellings.
        /// </summary>
        public const string _DEFINE_ITC_AlertItem_UUID_ = "01D9B49D-A6FB-407C-98AC-3382A793EF83";
        public const string _DEFINE_ITC_AlertItem2_UUID_ = "AB8CAADE-D4DD-4628-A5E2-0E9ABE7CAEC1";
        public const string _DEFINE_ITC_AlertList_UUID_ = "89A60822-B6E2-4BE7-995E-5DC63B296C8E";
        public const string _DEFINE_ITC_AlertFilter_UUID_ = "5F8AD24D-EDE8-4FC0-B506-3B0C1BB5B201";

        public const string _DEFINE_ITC_AlertList_CLSID_ = "E9106858-9CCC-472B-9F4D-0A4E20329104";
        public const string _DEFINE_ITC_ListLikeAccountFilter_CLSID_ = "6851fec0-0d7d-4d99-999a-0882659672ef";
        public const string _DEFINE_ITC_ListLikeZerrorFilter_CLSID_ = "a23e70bc-be0f-4773-a41e-8b94d8980695";
        /// <summary>
        /// The entries from here through the updater names use the ITCS and IATC prefixes alongside
        /// ITC. Each is still a standalone string with no link to the similarly named ITC values
        /// above.
        /// </summary>
        public const string _DEFINE_ITradingCenterServer_UUID_ = "5367698a-053b-4283-8abe-ea7140e422a1";
        public const string _DEFINE_ITCS_GlobalDataAcceptor_UUID_ = "cca241ec-6c2d-4ca7-8943-cb9fdda06f07";
        public const string _DEFINE_ITCS_StrategyDataAcceptor_UUID_ = "de5b8c9f-6ecd-49d9-8923-cc526187c8d9";
        public const string _DEFINE_ITCS_StrategyDataAcceptorsManager_UUID_ = "926e9aaa-d5f6-4b92-aa1c-891ec17d6dc8";
        public const string _DEFINE_ITCS_DataProviderRequest_UUID_ = "e4cd138e-3dd1-4710-a176-0f01e38c4b4a";
        public const string _DEFINE_ITC_DataChangesReciever_UUID_ = "92b0b2a3-1554-4bfe-802f-64f6d60443ba";
        public const string _DEFINE_ITCS_DataProvider_UUID_ = "7230df45-d94a-4812-9913-5982e1df147d";
        public const string _DEFINE_ITCS_StrategyCommands_UUID_ = "d10689c6-0673-4dbc-83c7-cf5edbaac3df";
        public const string _DEFINE_ITCS_CommandsProvider_UUID_ = "01bf2df5-c292-4d3f-9514-9865f15a73a1";
        public const string _DEFINE_TradingCenterServer_CLSID_ = "21011ed6-f7d0-4638-bde1-27d4741efee4";
        /// <summary>
        /// This value is braced like the other module entries, so the same care applies when it is
        /// compared or parsed next to the unbraced identifiers around it.
        /// </summary>
        public const string _DEFINE_ATCenterServer_MODULE_CLSID_ = "{7109aac6-f935-47d5-9afd-9c05618a99ea}";
        public const string _DEFINE_ITCS_ProfileDataAcceptor_UUID_ = "db1a7085-919e-43c5-be44-81eedfdf19bf";
        public const string _DEFINE_IATC_Updater_UUID_ = "845a77b2-9c79-422a-ba4d-9eb75bc7b669";
        public const string _DEFINE_ATCDataUpdater_UUID_ = "b6c880c9-5b55-4af1-b7cb-baf4f77356e9";


        /// <summary>
        /// This module entry stands alone between blank lines and also keeps the braces, unlike the
        /// plain interface and class values on either side.
        /// </summary>
        public const string _DEFINE_ATCenterCommon_MODULE_CLSID_ = "{c20b53e2-144a-4b8f-90fe-7cfd325d27f9}";

        /// <summary>
        /// The final block drops the _DEFINE_ prefix and trailing underscores, so these names
        /// follow their own pattern, with UUID or CLSID written as a plain suffix.
        /// </summary>
        public const string IATOnPTCreator_UUID = "5d33e89d-977c-4cd0-acd4-4dcff0ff7027";
        public const string IATOnPTAccess_UUID = "6ce0c6ef-7757-481e-801d-6583235b2128";
        public const string IATOnPViewSettings_UUID = "2fed23f2-f810-421d-8e6e-f08856bd5eab";
        public const string IATOnPViewEventSink_UUID = "bd731914-2d60-496a-a8bd-0395178f5afd";
        public const string IATOnPViewCmd_UUID = "a7c8fadd-933f-4df6-b411-22ce13fa40ed";

        /// <summary>
        /// These two CLSID values sit beside the undecorated UUID names above, and they follow that
        /// same plain naming.
        /// </summary>
        public const string CATPTViewController_CLSID = "587e1c6f-1aac-4c68-98a0-98b895b29d10";
        public const string CAccountViewAdapter_CLSID = "2965c751-11c1-410d-829c-ccfec6d5422b";
        /// <summary>
        /// This last module entry keeps the _DEFINE_ style and the braces of the other module
        /// values, even though it sits among the undecorated names.
        /// </summary>
        public const string _DEFINE_MCATOnPTracker_MODULE_CLSID_ = "{4b77fa4f-5871-48bb-8510-e9015a591799}";


    };
}
