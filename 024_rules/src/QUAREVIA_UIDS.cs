/// <summary>
/// Holds a fixed set of GUID strings as compile-time constants, with no methods or state; 30 names
/// carry the UUID_DEFINE prefix and the last 2 carry CLSID_DEFINE. Because each is const, its value
/// is copied into every place that reads it when that code is compiled, so an edit here takes
/// effect only in code that is rebuilt. Every value shares the 8-4-4-4-12 hex layout, which is the
/// form Guid parsing reads.
/// </summary>
internal class QUAREVIA_UIDS
{
	public const string UUID_DEFINE_TypeLib = "5df41a18-45c2-48f2-8ada-a71cbd387989";

	/// <summary>
	/// Hex letters here are upper case while most entries use lower case. GUID text is read without
	/// regard to case, so the casing carries no meaning, but comparing these strings directly
	/// rather than as Guid values would need a case-insensitive comparison.
	/// </summary>
	public const string UUID_DEFINE_TraderTypeLib = "F67075C5-3F99-427e-9A5E-A625B89604D0";

	public const string UUID_DEFINE_CQGDOMData = "a5554beb-f70f-4e98-a591-c5a8e030d60c";

	public const string UUID_DEFINE_QUAREVIAOrderType = "317280dc-c1d3-41ed-a42d-b3e880c01d28";

	public const string UUID_DEFINE_QUAREVIAOrderState = "cf21e50c-0d09-4665-a1a5-1daf62857d60";

	public const string UUID_DEFINE_QUAREVIAOrderTIF = "67f011b7-85cd-49a8-8786-a43a8080a868";

	public const string UUID_DEFINE_QUAREVIAOrderAddParams = "d1093e20-95e1-43c4-83ac-345101ec4c60";

	public const string UUID_DEFINE_QUAREVIAOrderParams = "d7690fe6-5398-4cec-bf52-30f02f259908";

	public const string UUID_DEFINE_QUAREVIAOrderBaseData = "c8958351-e5ae-4828-b8ab-d468dac867c3";

	public const string UUID_DEFINE_QUAREVIAOrderCollType = "b83ebd6e-4fcc-4d7d-bd51-98d2d7fc8bf7";

	public const string UUID_DEFINE_QUAREVIAOrderCollParams = "21cbac6e-001c-46cd-babd-10bb00fc721b";

	public const string UUID_DEFINE_QUAREVIAConnectParams = "9e82f58a-09c3-4ec6-b732-e983a4afaedf";

	public const string UUID_DEFINE_QUAREVIAHistoryType = "b2ffdca8-9f40-4588-a4e7-fc5ded25b9a6";

	public const string UUID_DEFINE_QUAREVIAHistoryRequestParams = "481abe42-d3cb-448b-b93c-9bd7ba236b91";

	public const string UUID_DEFINE_CQGRTData = "2549ce1a-4657-41ce-9351-976285211259";

	public const string UUID_DEFINE_QUAREVIADataInfo = "5cd87a23-e93c-4853-9ad8-cb2a883b00bf";

	public const string UUID_DEFINE_QUAREVIATickData = "50d8f3a9-033c-448c-ac85-202ad682fa50";

	public const string UUID_DEFINE_QUAREVIATradeType = "F642DFCF-9D2D-4e39-A6CA-3407393C4CC6";

	public const string UUID_DEFINE_QUAREVIABarData = "2c0f1e03-0f5c-473f-a3cd-4a671d8cae6f";

	public const string UUID_DEFINE_QUAREVIAContractType = "7e161566-f46d-4641-b58b-f1194d0d8501";

	public const string UUID_DEFINE_QUAREVIAContractData = "9ecb3edb-f95e-47da-976f-ce7115abfebb";

	public const string UUID_DEFINE_QUAREVIASubscrType = "b1bdacc8-287a-48d4-915b-8d08856059a9";

	public const string UUID_DEFINE_QUAREVIAReplayType = "c45b37c3-9fe4-485d-a5f0-1578cf6a55ee";

	public const string UUID_DEFINE_QUAREVIAOrderStateEvent = "e6b9f332-3402-4dcc-99e9-5d34b74f3c19";

	public const string UUID_DEFINE_QUAREVIAOrderFill = "fc326844-b758-44a3-8ea2-5d2015ec3980";

	public const string UUID_DEFINE_QUAREVIAOrderFilledEvent = "c2b4d121-a44c-4e0f-90a8-5fa5d1c177e6";

	public const string UUID_DEFINE_QUAREVIAOrderConfirmedEvent = "4abfeab3-3c08-401c-9b60-9033ec06d5a8";

	public const string UUID_DEFINE_QUAREVIAAvgPositionChangedEvent = "5f38a684-c5c0-4ded-8d0e-86317d9d4062";

	public const string UUID_DEFINE_API4Interface = "9ed96bee-64b1-4eb7-9831-adc84727bf50";

	public const string UUID_DEFINE_API4Events = "68917c11-2e3b-43ed-9eab-81784e13b257";

	/// <summary>
	/// The two CLSID_DEFINE entries have the same layout as the rest, and nothing in this class
	/// links either of them to any UUID_DEFINE entry.
	/// </summary>
	public const string CLSID_DEFINE_APIClass = "c32bf3bc-e768-4915-bb64-d84f717f0337";

	public const string CLSID_DEFINE_TraderAPIClass = "1D6AB6F1-93EE-47e0-80F8-5E4E1B5FEFE0";
}
