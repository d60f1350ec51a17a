/// <summary>
/// Holds a fixed set of GUID strings in the standard 8-4-4-4-12 hexadecimal form as compile-time
/// constants, one per named data type, event, interface or class, so other code can refer to each
/// identifier by name rather than repeating the literal. The class has no state or behaviour of its
/// own and is visible only within its assembly.
/// </summary>
internal class TORLAFEN_UIDS
{
  /// <summary>
  /// Because these are const fields, the compiler copies each value into every place that uses it,
  /// so changing a value only takes effect where that code is rebuilt.
  /// </summary>
  public const string UUID_DEFINE_TypeLib = "73dc4726-cf4f-449e-9cb3-73740cf1f487";
  public const string UUID_DEFINE_OECDOMData = "63bd63bb-4017-4b93-804e-daf5947c5ba8";
  public const string UUID_DEFINE_TORLAFENOrderType = "1ff4e485-bac8-4728-a50f-4f285c123a71";
  public const string UUID_DEFINE_TORLAFENOrderState = "6638b7ac-fb25-4671-9156-da2c2419c3a1";
  public const string UUID_DEFINE_TORLAFENOrderTIF = "2e88bb6e-739f-4dd9-9b9b-8a7e7ab3f119";
  public const string UUID_DEFINE_TORLAFENOrderAddParams = "35cdbc9f-9708-4289-8b63-fce617a09985";
  public const string UUID_DEFINE_TORLAFENOrderParams = "36987dce-519e-456f-9956-83b7b8875a17";
  public const string UUID_DEFINE_TORLAFENOrderBaseData = "8a4c24c5-c6af-427d-accf-b471facbad9b";
  public const string UUID_DEFINE_TORLAFENOrderCollType = "0c4eebed-1358-4971-8a77-8164cf7781f3";
  public const string UUID_DEFINE_TORLAFENOrderCollParams = "f77cd820-f27d-4a71-b0f5-e084eb166d6f";
  public const string UUID_DEFINE_TORLAFENConnectParams = "5b27f623-6880-4f92-9642-1dbf5f0f220b";
  public const string UUID_DEFINE_TORLAFENHistoryType = "684b0c40-52c2-4dd7-963c-d63e9509aa0a";
  public const string UUID_DEFINE_TORLAFENHistoryRequestParams = "9525f1cc-5342-4ef0-b189-75ab319ee44e";
  public const string UUID_DEFINE_OECRTData = "375e893a-d8e4-4537-ac61-38ea67ccc30d";
  public const string UUID_DEFINE_TORLAFENDataInfo = "77d8427c-bc47-47dc-95fb-5b83ec56d829";
  public const string UUID_DEFINE_TORLAFENTickData = "f373dd02-8de8-479f-b37a-b934e83c8e6c";
  /// <summary>
  /// This value uses uppercase hex digits where the others use lowercase; System.Guid parsing
  /// ignores case, but plain string comparison against another constant would not.
  /// </summary>
  public const string UUID_DEFINE_TORLAFENTradeType = "397DA4E0-E19F-4b09-8F23-E48CD9E8F547";
  public const string UUID_DEFINE_TORLAFENBarData = "0f80c3ab-2d5c-4028-9430-ab819b34f3ca";
  public const string UUID_DEFINE_TORLAFENContractType = "d31b756d-f5ec-406b-99d8-e6d8110f13ca";
  public const string UUID_DEFINE_TORLAFENContractData = "875078f4-698c-479e-b99b-207616531f82";
  public const string UUID_DEFINE_TORLAFENSubscrType = "3e4d9481-c0e5-40b7-b046-259a8339b2b1";
  public const string UUID_DEFINE_TORLAFENReplayType = "597342a6-e3f2-4ca3-bd1c-fb5270d6d648";
  public const string UUID_DEFINE_TORLAFENOrderStateEvent = "eb78d347-328f-4dcb-81ec-570a65cb521d";
  public const string UUID_DEFINE_TORLAFENOrderFill = "1f55fee9-8dd4-411e-a0ab-98b9bfc84a1d";
  public const string UUID_DEFINE_TORLAFENOrderFilledEvent = "d0a75ac5-2bf2-405e-83b5-6504a59e08f4";
  public const string UUID_DEFINE_TORLAFENOrderConfirmedEvent = "5bcb6b97-8880-4a8f-a66b-00a587077074";
  public const string UUID_DEFINE_TORLAFENAvgPositionChangedEvent = "4ad00841-a8e2-4ec7-978b-7c156b7bbf96";
  /// <summary>
  /// The interface and events identifiers sit next to each other and are read as a pair by their
  /// names.
  /// </summary>
  public const string UUID_DEFINE_API4Interface = "69057eaa-7f66-4f32-b21d-ede883209628";
  public const string UUID_DEFINE_API4Events = "fe844d6f-a61a-4edd-92a0-722c12fc1ba7";
  /// <summary>
  /// This is the only constant with the CLSID_DEFINE_ prefix; every other constant here uses
  /// UUID_DEFINE_.
  /// </summary>
  public const string CLSID_DEFINE_APIClass = "2e1a622d-2366-4490-8d19-0bea9cdfc9e5";
}
