namespace IxteTo.GuidsDefinitions
{
	/// <summary>
	/// Class, library and interface identifiers for the COM objects this tool talks to.
	/// </summary>
	public static class GUIDS
	{
		/// <summary>
		/// Unlike most entries below, some values keep their braces; use each string as given,
		/// since consumers may depend on that exact form.
		/// </summary>
		public const string CLSID_Backup = "{1f3ac6c8-1cff-4cf8-9024-effb42485b65}";
		public const string CLSID_Restore = "{6228fbff-65d1-4e18-ac8f-509ba12a1e53}";
		// Clsid For OpenLink api
		public const string CLSID_DEFINE_CtsServer = "0e38071e-8307-40c9-a5e7-938dfeaa791c";
		public const string CLSID_DEFINE_CtsExportData = "964d79db-a4d2-42db-9262-a1d80072995c";
		public const string CLSID_DEFINE_CtsImportData = "7fad5da4-cc69-4170-89b6-3fea391bfe60";
		public const string CLSID_DEFINE_CtsEditData = "1a9fc7f7-c345-4195-916c-93c0bf309001";
		public const string CLSID_DEFINE_CtsDeleteData = "bd3dbb67-5ae6-463e-adaf-1e7bfed3cfa7";

		/// <summary>
		/// Class id of the storage server object.
		/// </summary>
		public const string CLSID_DEFINE_CStorageServer = "05555986-a0fa-4220-bc60-bc66ccf7b2ed";

		// tsServer library Guid
		public const string LIBID_DEFINE_tsServer = "{8f4b0abf-9180-492d-b202-ae73bef616b5}";
		// The Guids for RefInterfaces objects

		// The interface itsServer of object tsServer
		public const string UUID_DEFINE_ItsServer = "c44655eb-46a7-4f0b-9442-33519c721de3";

		// The interface itsServerSymbolParam of object tsServer::ts_SymbolInfo
		public const string UUID_DEFINE_ItsServerSymbolParam = "BC5C51D6-F32D-4aef-ADBE-271E17D63AA2";

		// The interface itsServerEx of object tsServer::ts_TradeInfo
		public const string UUID_DEFINE_ItsServerEx = "7b2d955a-c893-4bdb-98b5-87fb081ada36";

		/// <summary>
		/// Storage interface of the tsServer library.
		/// </summary>
		public const string UUID_DEFINE_ItsServerStorage = "1ac7e4b0-b632-4e48-9743-e31973e90617";

		// The interface itsServerMessageQueueInfo of object tsServer::ts_Storage
		public const string UUID_DEFINE_ItsServerMessageQueueInfo = "4d88b82a-bcff-40ba-8a46-89dae4f6a0fb";

		// The interface itsExportDtata of object tsServer
		public const string UUID_DEFINE_ItsExportData = "f70dff5a-bbdb-487a-9311-634c8c8147e9";

		// The interface itsImportDtata of object tsServer
		public const string UUID_DEFINE_ItsImportData = "8021c48e-9467-43bf-b599-52ac99c2786c";

		// The interface itsEditDtata of object tsServer
		public const string UUID_DEFINE_ItsEditData = "1c821314-13c3-4350-9c8e-4552ae5313f8";

		// The interface itsDeleteDtata of object tsServer
		public const string UUID_DEFINE_ItsDeleteData = "c35adb86-8f6f-4463-baa1-c479736cae16";

		// The interface iqmProxyStorage of object qmTradingServerProxy::qmProxyLoaderFactory
		public const string UUID_DEFINE_IqmProxyStorage = "c213df99-6b94-4e2c-9113-8f257291a916";

		// The interface iqmProxyDictionary of object qmTradingServerProxy::qmProxyLoaderFactory
		public const string UUID_DEFINE_IqmProxyDictionary = "b0c07e91-f095-4d41-9c33-eaa0c8d6e16d";

		// The interface itsDataSink of object tsServer::ts_TradeInfo
		public const string UUID_DEFINE_ItsDataSink = "27226bef-5b64-44f2-9373-26cc87ddc761";

		// The interface itsDataSink of object tsServer::ts_Storage
		public const string UUID_DEFINE_ItsDataSink2 = "3bb3bdbd-7468-4224-83dc-71d66b506b75";

		// The interface itsClientInfoSink of object tsServer
		public const string UUID_DEFINE_ItsClientInfoSink = "EA9120B1-6A33-4e0d-8004-06E2A2163D96";

		// The interface itsExpirationRuleSettings of object tsServer::ts_SymbolInfo
		public const string UUID_DEFINE_IqmProxyExpirationRuleSettings = "b61cc2b1-5d67-41dd-9ae3-6cc75a90eab8";

		// The interface itsExpirationDateCalculator of object tsServer::ts_SymbolInfo
		public const string UUID_DEFINE_IqmProxyExpirationDateCalculator = "62221dcc-25aa-498e-bf44-4e8b81e99145";

		// The interface itsStorageSmartNotify of object tsServer::ts_Storage
		public const string UUID_DEFINE_IqmProxyStorageSmartNotify = "90a0d4c0-e7b5-41c5-b6f0-964295609ef4";

		/// <summary>
		/// Portfolio interface of the trading-server proxy.
		/// </summary>
		public const string UUID_DEFINE_IqmProxyPortfolio = "af1e69ab-9ae2-49b3-b524-7c6fb4d36cdb";

		/// <summary>
		/// Storage interface of the proxy.
		/// </summary>
		public const string UUID_DEFINE_IProxyAscStorage = "ceb44dfa-c8cd-48d1-b998-38585ccafd69";
	}
}
