//	guids.cs - automatically generated file
/////////////////////////////////////////////////////////////////////

namespace IxteTo
{
	namespace GuidsDefinitions
	{
		/// <summary>
		/// Holds only compile-time string constants, so it has no state and no initialization
		/// order, and callers read each value as GUIDS.Name. Because every member is const, the C#
		/// compiler copies each literal into any assembly that references it, so a changed value
		/// reaches other assemblies only after they are rebuilt. Const strings may also be used
		/// where the language demands constant expressions, such as attribute arguments and switch
		/// case labels.
		/// </summary>
		public static class GUIDS
		{
			/// <summary>
			/// Most values use the 36-character hyphenated layout of 8-4-4-4-12 hexadecimal digits
			/// in lower case. The few in upper case or wrapped in braces stay exactly as written,
			/// because each constant is a plain string and C# does not normalise it. Compared with
			/// ordinary ordinal string equality, "ABC" and "abc" differ. Parsing both spellings
			/// with System.Guid.Parse gives equal Guid values, so that is the comparison that
			/// ignores letter case.
			/// </summary>
			public const string ITPOAdvancedOptionsDialog_UUID = "ecbd949b-73dd-497c-9a16-7d51dbca47f6";
			public const string CTPOAdvancedDlgImpl_CLSID = "563609af-63f4-4281-be19-90d1f1260c31";
			public const string ISettingsRepository_UUID = "c56b16f6-0830-4068-b5f1-6453bc39b6b4";
			public const string ITPOSettingsRepository_UUID = "ae46d8cc-ab37-49d9-b7b7-0d4c429e39da";
			public const string IElement_UUID = "79f44969-cf11-477e-a82b-9d97c0330fd1";
			public const string IColoredElement_UUID = "b99f9c0f-33e2-40c3-8b92-641306424b02";
			public const string ILineElement_UUID = "dd31224f-08a4-42e2-9fae-3803a7ff8e39";
			public const string IColoredLineElement_UUID = "b45e8627-4574-47d6-b7bb-efb0a3065ae0";
			public const string IMarkerElement_UUID = "42bc1dd3-312f-4a5a-84b7-2f3434c988e7";
			public const string IBoxSettings_UUID = "06003670-bc36-4ef2-9711-86036ef267d8";
			public const string IPriceTool_UUID = "df48753a-5080-4c57-a126-8aabe89a5e81";
			public const string IStickElement_UUID = "99c9b0af-68cb-4569-903f-0c523cb37a4b";
			public const string ITPOAdvancedSettings_UUID = "c87fb2dc-66c8-457b-bf2a-ae3f245fe386";
			public const string CTPOAdvancedSettings_CLSID = "f17441b2-d967-4d82-a637-3188b1653244";
			public const string IMarketProfileSettings_UUID = "4facff4e-09fb-49de-95cd-dbfd69aee7a5";
			public const string CMarketProfileSettings_CLSID = "def5f27a-033d-4fda-adf4-dc762cebcb3d";
			/// <summary>
			/// This value is written in upper case while its neighbours are lower case. A
			/// case-sensitive string comparison will not match it against a lower-case copy of the
			/// same digits, but System.Guid treats both spellings alike.
			/// </summary>
			public const string IGroupColumnSettings_UUID = "15BBECAD-5359-4530-949C-1182B62BC7A7";
			public const string ILettersSettings_UUID = "68afef26-d331-4020-b001-c18acbf6d30c";
			public const string CLettersSettings_CLSID = "ee8703a7-5a83-47b0-923b-78092bf46ca2";
			public const string IBlocksSettings_UUID = "6131316b-abb4-411c-99e4-9657aed8154a";
			public const string CBlocksSettings_CLSID = "99158249-dbfa-4f5d-aa3e-f85c454525be";
			public const string IBarsSettings_UUID = "0c782fc3-6bac-4ff8-b34c-9320fb9d4e26";
			public const string CBarsSettings_CLSID = "b0c5af28-b88e-4e18-8fd6-68de1969ab78";
			public const string IValueAreaSettings_UUID = "0955f43c-dc65-4b58-8b45-2b5d2989435f";
			public const string CValueAreaSettings_CLSID = "5e77d97c-1138-4528-a146-14c2197dce24";
			public const string IInitialBalanceRangeSettings_UUID = "0f91006a-a24d-42c9-ae4b-d26f7270bbf4";
			public const string CInitialBalanceRangeSettings_CLSID = "480dfef6-c417-4c19-91cf-f8d85c499368";
			/// <summary>
			/// The constants from here to CIBRExtension4Settings_CLSID look like the later
			/// CIBR1ExtensionSettings_CLSID through CIBR4ExtensionSettings_CLSID, but each holds a
			/// different value. Code that picks one must use the exact name it needs.
			/// </summary>
			public const string IIBRExtensionSettings_UUID = "fdbb9670-d08d-47ba-b8fe-1617a544913f";
			public const string CIBRExtension1Settings_CLSID = "5dc7ab90-f34a-47cb-8dea-f588c4ab0bfe";
			public const string CIBRExtension2Settings_CLSID = "8a25700c-142b-4aec-a2b4-cca2d4618ff8";
			public const string CIBRExtension3Settings_CLSID = "7425e20c-29f3-437c-a9b9-605382b78ca5";
			public const string CIBRExtension4Settings_CLSID = "827ed2fd-a15b-4efc-9bbb-46e7c362aaae";
			public const string IOpenCloseSettings_UUID = "c22febd0-511b-42b4-ac6c-b949cfbdc95c";
			public const string COpenSettings_CLSID = "0a0b5791-b9c5-4c9d-a1b8-5f1d7b3c775e";
			public const string CCloseSettings_CLSID = "2a09ce6e-7ee6-48e4-8b95-5ce7f434caea";
			public const string IMidpointSettings_UUID = "15f15497-579b-4a86-ac35-df4dc6e93325";
			public const string CMidpointSettings_CLSID = "1f0ebedc-2290-4808-85e7-a48993cec6f6";
			public const string IPOCSettings_UUID = "6cabcd4e-59c2-42a3-8443-0b229d095d32";
			public const string CPOCSettings_CLSID = "575ac7d4-cc50-4b95-b308-4af3e1f83c50";
			public const string IVolumeProfileSettings_UUID = "78787417-ccd2-422c-8f9c-422c97362718";
			public const string CVolumeProfileSettings_CLSID = "14d03989-e4ac-4943-8cef-e3a4aa043ec5";
			public const string CValueAreaBoxSettings_CLSID = "87fb08bc-2ffe-4faa-9cbd-2ecb436b3e5f";
			public const string CValueAreaLeftBracketSettings_CLSID = "c169fa8e-6913-4a44-92de-9845d273c701";
			public const string CValueAreaRightBracketSettings_CLSID = "38e8847b-dd0c-48fa-96ae-3f8a14eaddcf";
			public const string CValueAreaExtensionSettings_CLSID = "7671f948-e4cd-45c4-abc5-b3356715e29e";
			public const string CValueAreaBackgroundSettings_CLSID = "17a9db55-e3bc-4284-ba61-0c741396ad32";
			public const string CCountsSettings_CLSID = "eaa632c7-39b3-467f-809c-5a9009f3b083";
			public const string COpenRangeSettings_CLSID = "ca3a3e64-e61e-4348-a299-5cb62ec47f6f";
			/// <summary>
			/// This numbered set is separate in value from CIBRExtension1Settings_CLSID to
			/// CIBRExtension4Settings_CLSID above. Swapping a name here for its look-alike there
			/// yields a different string.
			/// </summary>
			public const string CIBR1ExtensionSettings_CLSID = "50382b85-4641-44d5-998a-538b825fb4f0";
			public const string CIBR2ExtensionSettings_CLSID = "9a63c810-7071-4c13-852a-1b5f4877f977";
			public const string CIBR3ExtensionSettings_CLSID = "f2be8daa-9d5f-46f5-a64f-da13d110b9e0";
			public const string CIBR4ExtensionSettings_CLSID = "ed0437f7-d579-4dc2-89a0-130c5d22aef3";
			/// <summary>
			/// Each Up and Down pair shares the number in its names, yet each of the eight
			/// constants has its own string. A lookup keyed by these values sees them as eight
			/// distinct keys.
			/// </summary>
			public const string CIBR1ExtensionUp_CLSID = "967daa01-1b7b-4ac1-aaa4-421340073d8a";
			public const string CIBR1ExtensionDown_CLSID = "bc4c1022-874b-463d-a8fe-cabd1d5d0900";
			public const string CIBR2ExtensionUp_CLSID = "00e886f8-1400-4e9c-bf27-e994b70c132b";
			public const string CIBR2ExtensionDown_CLSID = "ee120aba-5ff8-431b-8716-f80403a62d96";
			public const string CIBR3ExtensionUp_CLSID = "c7e7c687-0670-4fa0-8473-cdcb67499619";
			public const string CIBR3ExtensionDown_CLSID = "0fe3e440-a4c8-4e2f-a48b-b019a8f4f007";
			public const string CIBR4ExtensionUp_CLSID = "0018c71e-ac25-4491-8099-8412e54f11b3";
			public const string CIBR4ExtensionDown_CLSID = "a670b5da-3fd6-44c0-ba0d-4dd1e258ba3b";
			public const string CInitialBalanceRangeExtension_CLSID = "543fa68a-f6c3-4108-8eba-f4a591de8fc3";
			public const string COpenRangeExtension_CLSID = "63c16519-165a-4352-a458-47062555829d";
			public const string CPOCMarker_CLSID = "83afae06-b9ab-458c-931f-1d582dd5346c";
			public const string CMidpointMarker_CLSID = "7f9d0a24-5e80-40dd-99f6-1d440047165b";
			public const string COpenMarker_CLSID = "4afea78a-9104-4535-af6e-5e8b84342558";
			public const string CCloseMarker_CLSID = "1f8f144f-37d5-4cec-b659-f8e76d4d84ac";
			public const string CPOCExtension_CLSID = "d74dbb68-6091-4a72-bf24-89e763ae406d";
			public const string CMidpointExtension_CLSID = "02a34a97-4d51-480f-86ac-54cc00ba79a1";
			public const string CVolumeProfileVASettings_CLSID = "28b60fd3-84cc-4865-a9fe-5ec86fdeca41";
			public const string CVolumeProfilePOCSettings_CLSID = "87ffdebc-dd15-445c-95e8-d320266945ab";
			public const string CLettersBackgroundSettings_CLSID = "1662848b-ed9c-4476-b760-115600dd97ed";
			public const string CBlocksBorderSettings_CLSID = "57184690-699f-49d2-b117-31c50ee0a412";
			public const string CBarsBorderSettings_CLSID = "30471955-1e13-48f5-86cf-a1c76e4e414d";
			public const string IValueElement_UUID = "03f319a1-ac12-49f9-8f9d-e664c9ab6bd8";
			public const string CForcePriceIncrementElement_CLSID = "370e917d-d9aa-4c48-8454-cf65b3bfc462";
			public const string CVolumeProfileBorderSettings_CLSID = "efee49bc-73c7-4357-aeef-971974594aeb";
			public const string ICASSettings_UUID = "6aba8285-1034-475b-bdb3-53a114795937";
			public const string CCASSettings_CLSID = "a0fd54f9-f2cf-40bf-b288-0a29dbe3ae94";
			public const string IColoredValueElement_UUID = "25e7ec01-6645-458a-9380-d3ceaada298a";
			public const string IBigValueElement_UUID = "A31FAC50-87B1-475B-826E-E7D53083B396";
			public const string IWPFControlHostDlg_UUID = "40EAF555-CC44-40CF-A240-78F35EC65502";
			public const string CVPTextColorSettings_CLSID = "6B1A7BA2-9C3B-4E5D-A382-609A50181B46";
			public const string CPreferenceTradingDlgImpl_CLSID = "dff0b3c2-45be-47d1-bf7b-7b2873e2ecf3";
			public const string CAutoTradingDlgImpl_CLSID = "8cad6593-25e6-48da-b4b4-0fb98da0301f";
			public const string IWPFDlg_UUID = "5ef248e5-cf91-4085-b19c-282d9d54f791";
			public const string CAutoTradingActivateMessageDlg_CLSID = "6e6fe5fa-094d-4c00-a354-d81119e9c07f";
			public const string IMCPrefOnline_UUID = "bc121a2a-1c5a-47d0-9ae2-31503d8450a9";
			public const string CPreferenceOnlineDlgImpl_CLSID = "5be255df-0260-41d8-881b-ac9c02429860";
			public const string CMCPrefOnline_CLSID = "9a15c4be-a450-4068-9fc0-fc8b9c47fa45";
			public const string CPreferenceOnlineWpfDlgImpl_CLSID = "02296cb3-f740-4260-a538-2b81f3b85f3d";
			public const string CPreferenceDirectoriesDlgImpl_CLSID = "44690669-C528-45B1-9EA9-80D6E4612240";
			public const string IModalWpfDialog_CLSID = "d07f8454-6235-4e41-8939-0f44fa30d6da";
			public const string CStartATControlObject_CLSID = "788ec384-0061-4e5e-abaf-7dea3b3b0b32";
			public const string CStop_ATControlObject_CLSID = "9718420d-0380-465f-85d6-c3a51ccc5edf";
			public const string IWPFControlCallback_UUID = "B36E0D3B-72C5-48E8-A1F9-FAF6EFB28E2B";
			public const string CPreferencesDlg_CLSID = "e82ba442-136b-48d6-b797-5f36c476d74e";
			public const string CStrategyPropertiesDlg_CLSID = "0e356187-824b-4b76-82e4-3e474d756b57";
			public const string CErrorSwitchDataServerModeMessageDlg_CLSID = "02bc9881-3593-4d78-8d00-d6e17e3fbb03";
			public const string CDynamicTradingDlgImpl_CLSID = "FE2F55BC-090E-4756-B63C-3FBBC7E907EC";
			public const string CMCAutorizationDlgImpl_CLSID = "8d2b19e0-7838-412c-a8c1-5e9677e7d38d";
			public const string CMCAboutDlgImpl_CLSID = "4342b178-582b-481e-a0ee-7264162fff95";
			public const string CMCLicenseManagerDlgImpl_CLSID = "763a3de0-0eac-4ca2-8c1d-00e4df64e837";
			/// <summary>
			/// These three names start with UUID_DEFINE_ rather than ending in a suffix. Two of
			/// their values mix upper-case hex digits with a lower-case letter in the third group.
			/// The strings stay exactly as written, so only a Guid parse makes them compare equal
			/// to a differently cased spelling.
			/// </summary>
			public const string UUID_DEFINE_IAULogon = "A3F7A45C-9691-464c-A4D2-E44C8E3B34D3";
			public const string UUID_DEFINE_IAULicenses = "A00ED0CF-0A3D-4094-94CB-893CECDD0970";
			public const string UUID_DEFINE_IAUManager = "D3B96F59-E1A1-495f-8040-1F1A63FD90DB";
			public const string CMCNPADlgImpl_CLSID = "1c674263-e970-4607-b628-6b6e04fb5018";
			public const string CMCSplashDlgImpl_CLSID = "0b7606c8-e50d-4f9e-b229-4b5a3f59e446";
			public const string CMCFormatObjectsDlgImpl_CLSID = "c967eb8d-3ad7-46fa-a6d3-c85b129cced2";
			public const string CMCCheckForUpdatesDlgImpl_CLSID = "eea34d03-9b4a-425d-98ca-85b8eb2968ed";
			public const string CTFCControlImpl_CLSID = "1549ad05-65f4-410b-abd2-ea188e532b76";
			public const string QuickResolutionsChoiseDlg_CLSID = "7DE64675-EB1D-4C57-A07E-1D8CD676CD0E";
			public const string CmdLineOnChartDlg_CLSID = "10105EC9-2C55-4AE0-AE99-D4DBB39AE7FF";
			/// <summary>
			/// From here the names carry a leading _DEFINE_ prefix. The prefix is part of the C#
			/// identifier only and does not change the value, so callers must write the full name,
			/// including its leading underscore.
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
			/// Unlike _DEFINE_ITC_DateIntervalFilter_UUID_ just above, this value is upper case.
			/// The two constants hold different digits; they are not two spellings of one value.
			/// </summary>
			public const string _DEFINE_ITC_DateIntervalFilter2_UUID_ = "9ED83D75-6166-4221-B3EB-029CF2CE2121";
			public const string _DEFINE_ITC_LogFilter_UUID_ = "cee0d013-8f03-4368-91ef-5984455da4cb";
			public const string _DEFINE_ITC_OrderSFilter_UUID_ = "56c112c5-ca07-4315-b2ff-ffb0a733de50";
			public const string _DEFINE_ITC_PositionsFilter_UUID_ = "b0ccb27f-ab1c-4130-9145-02ae48db9533";
			public const string _DEFINE_ATCenterProxy_CLSID_ = "c3a36fa3-b53f-4f3d-8c3b-6c1f5909a729";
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
			/// Unlike most entries, this value includes surrounding braces, so it is 38 characters
			/// long instead of 36. System.Guid.Parse accepts both layouts. A direct string
			/// comparison against an unbraced spelling of the same digits fails, and code that
			/// wraps values in braces would double them here.
			/// </summary>
			public const string _DEFINE_ATCenterProxy_MODULE_CLSID_ = "{b0bc6c6f-cd21-43f9-a1c9-66df9e9647cf}";
			public const string _DEFINE_ITC_AccountItem_UUID_ = "75de1cd4-635c-4e91-a52e-7e7eab609a78";
			public const string _DEFINE_ITC_AccountList_UUID_ = "247cac96-4b45-4378-9d00-df7f594eb509";
			public const string _DEFINE_ITC_AccountList_CLSID_ = "dfd0a1ec-c94c-4c93-a5ae-54e3c2ed8bb7";
			public const string _DEFINE_ITC_ItemContent_UUID_ = "4f3ee4e7-1a38-4554-9ce8-2f1e4ad1c0a0";
			public const string _DEFINE_ITC_ManualTrading_UUID_ = "db1a44ea-acd5-4acf-9ce7-cdc63dd3376a";
			/// <summary>
			/// These three names, like _DEFINE_ITC_ATMTradingDataChange further down, end without a
			/// _UUID_, _CLSID_ or _GUID_ suffix. A search for a suffixed form of these names will
			/// not find them.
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
			/// <summary>
			/// This value mixes upper-case groups with a lower-case "c" in the third group, like
			/// the UUID_DEFINE_ entries above.
			/// </summary>
			public const string _DEFINE_ITC_PositionH_UUID_ = "5FE04373-467A-46c0-B56E-BFB63DC61A39";
			public const string _DEFINE_ITC_ManualTradingInfo_UUID_ = "4203e91c-2339-448e-b5e8-2d9aba7bc336";
			public const string _DEFINE_ITC_CommandsFactory_UUID_ = "717a2966-d12e-49c7-97e9-dea14d7be8a5";
			public const string _DEFINE_ITC_Command_UUID_ = "03d82ce6-5617-4c15-8d4e-fba0ff4916b6";
			public const string _DEFINE_ITC_CommandChanged_UUID_ = "56128135-e1f3-44c9-b9c3-b3978984a7b5";
			public const string _DEFINE_ITC_OrderPriceModifyCommand_UUID_ = "f83c759d-f29b-4fd6-9472-2edfee9e1313";
			public const string _DEFINE_ITC_AttachATMStrategyCommand_UUID_ = "25dc09d3-af6c-493c-a50a-5fb106a12498";
			/// <summary>
			/// The ATM strategy entries from here use a _GUID_ suffix.
			/// _DEFINE_ITC_ActiveATMsList_UUID_ and _DEFINE_ITC_ActiveATMsList_CLSID_ in the same
			/// run keep the _UUID_ and _CLSID_ suffixes. The suffix is only part of each name, and
			/// every value in this run keeps the 36-character layout.
			/// </summary>
			public const string _DEFINE_ITC_ATMStrategyItem_GUID_ = "ec794db4-d0f9-49fa-b812-d6ddb1430583";
			public const string _DEFINE_ITC_ATMStrategiesList_GUID_ = "43e10406-7f4e-4d34-afb0-a2b4a9414614";
			public const string _DEFINE_ITC_ATMStrategiesStorage_GUID_ = "4c4aa353-f636-4723-b108-de3eeb8dd958";
			public const string _DEFINE_ITC_ATMStrategyContext_GUID_ = "7431eb3e-5137-459c-a0c1-51a8e439b84e";
			public const string _DEFINE_ITC_ATMActiveStrategy_GUID_ = "8825d70a-70b2-45cd-ae9b-0b6eb0c9350a";
			public const string _DEFINE_ITC_ATM_Level_GUID_ = "f045e365-ba4e-4036-93b0-857961bddaca";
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
			/// The alert entries through _DEFINE_ITC_AlertList_CLSID_ are upper case.
			/// _DEFINE_ITC_AlertItem_UUID_ and _DEFINE_ITC_AlertItem2_UUID_ differ only by a
			/// numeral in their names, yet they hold unrelated values.
			/// </summary>
			public const string _DEFINE_ITC_AlertItem_UUID_ = "01D9B49D-A6FB-407C-98AC-3382A793EF83";
			public const string _DEFINE_ITC_AlertItem2_UUID_ = "AB8CAADE-D4DD-4628-A5E2-0E9ABE7CAEC1";
			public const string _DEFINE_ITC_AlertList_UUID_ = "89A60822-B6E2-4BE7-995E-5DC63B296C8E";
			public const string _DEFINE_ITC_AlertFilter_UUID_ = "5F8AD24D-EDE8-4FC0-B506-3B0C1BB5B201";
			public const string _DEFINE_ITC_AlertList_CLSID_ = "E9106858-9CCC-472B-9F4D-0A4E20329104";
			public const string _DEFINE_ITC_ListLikeAccountFilter_CLSID_ = "6851fec0-0d7d-4d99-999a-0882659672ef";
			public const string _DEFINE_ITC_ListLikeZerrorFilter_CLSID_ = "a23e70bc-be0f-4773-a41e-8b94d8980695";
			/// <summary>
			/// _DEFINE_CC_Server_UUID_ and _DEFINE_CC_Server_CLSID_ share a base name but hold
			/// different strings, so the suffix decides which value a caller gets.
			/// </summary>
			public const string _DEFINE_CC_Server_UUID_ = "8f58ee6e-fb06-499f-82a7-e01eced32fa8";
			public const string _DEFINE_CC_Server_CLSID_ = "578d9cf4-e390-4fd8-a800-0c7c155bdc4d";
			public const string _DEFINE_CC_RT_UUID_ = "45436d2e-3022-4cb4-aac0-6089ea8750a5";
			public const string _DEFINE_CC_CC_UUID_ = "8fe16306-70b2-4ac3-a5fa-7eab66166d73";
			/// <summary>
			/// This value is braced like _DEFINE_ATCenterProxy_MODULE_CLSID_. Those two are the
			/// only 38-character values in the class, and both names contain MODULE.
			/// </summary>
			public const string _DEFINE_CurrencyConverter_MODULE_ = "{06e9201c-4f29-42cf-9851-d53fe9b9f8a6}";
		}
	}
}
