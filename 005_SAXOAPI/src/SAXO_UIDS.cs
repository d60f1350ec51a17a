/// <summary>
/// Holds GUID strings as compile-time constants: one for a type library, a long group for declared
/// data, order, event and interface types, and two for classes. Because they are const, they can be
/// used directly as attribute arguments, such as a Guid attribute on the matching type. Each value
/// is a hyphenated 8-4-4-4-12 hex string without braces, the form that System.Guid parsing and the
/// Guid attribute accept.
/// </summary>
class SAXO_UIDS
{
    /* typelib GUIDs */
    public const string UUID_DEFINE_TypeLib = "2269c74b-680b-43a1-9ebc-d700322cc0a3";

    /* declaration GUIDs */
    public const string UUID_DEFINE_SAXODOMData = "2b8cd074-c259-4017-b9c2-fa942ffcbced";
    /// <summary>
    /// Order-related declarations follow: type, state, time-in-force, parameters, base data and
    /// collection settings each get their own GUID.
    /// </summary>
    public const string UUID_DEFINE_SAXOOrderType = "f743498a-231e-4093-87d4-2d681d239abe";
    public const string UUID_DEFINE_SAXOOrderState = "d7dfd867-6165-4bf5-b151-f57f37bdb73f";
    public const string UUID_DEFINE_SAXOOrderTIF = "2cc556b9-bba4-44bf-b7ea-6963e9254c2e";
    public const string UUID_DEFINE_SAXOOrderAddParams = "19cdd274-a237-44f1-b088-5ce553a43ece";
    public const string UUID_DEFINE_SAXOOrderParams = "e786feaa-2381-4272-ad55-085c6bb25365";
    public const string UUID_DEFINE_SAXOOrderBaseData = "14dd4352-6856-4f49-9eae-b1a98f13bf01";
    public const string UUID_DEFINE_SAXOOrderCollType = "d16829fa-63e4-42ac-a85a-4501fd4811fe";
    public const string UUID_DEFINE_SAXOOrderCollParams = "16780554-af79-46ba-aac8-acfed63476b5";
    /// <summary>
    /// Connection, history and real-time data declarations come next, each with its own distinct
    /// GUID.
    /// </summary>
    public const string UUID_DEFINE_SAXOConnectParams = "938c7a1e-327f-4638-bfdd-795f596e57f0";
    public const string UUID_DEFINE_SAXOHistoryType = "0b92a34f-56cb-4568-87c6-0f479968fd33";
    public const string UUID_DEFINE_SAXOHistoryRequestParams = "c881621f-dd11-4cfe-b1f2-4b547a4777b7";
    public const string UUID_DEFINE_SAXORTData = "8769d544-b9fe-4197-bcf0-7ffc9734dbbd";
    public const string UUID_DEFINE_SAXODataInfo = "34455608-5a78-47ff-bf43-15e5c56ad6b2";
    public const string UUID_DEFINE_SAXOTickData = "f4cd28d8-7ba7-4e76-92d8-39bf12341b5d";
    /// <summary>
    /// Trade, bar, contract, subscription and replay declarations; every entry in this class is a
    /// separate string, so no two declarations share an identity.
    /// </summary>
    public const string UUID_DEFINE_SAXOTradeType = "466000db-a9d0-4e6a-ac62-c998398dfc75";
    public const string UUID_DEFINE_SAXOBarData = "0267d1a4-9088-446d-8789-15069523c109";
    public const string UUID_DEFINE_SAXOContractType = "aeb8d1b2-9248-49e5-848e-1157500ee6b2";
    public const string UUID_DEFINE_SAXOContractData = "0f5f095e-edd5-468b-8dd7-c7bab6b90089";
    public const string UUID_DEFINE_SAXOSubscrType = "8b0a0147-d288-4408-a65f-f206c2a45573";
    public const string UUID_DEFINE_SAXOReplayType = "b1d5a499-9e1f-4d24-8c8a-046aeeda2a0e";
    /// <summary>
    /// Event payload declarations for order state, fills, confirmations and average position
    /// changes.
    /// </summary>
    public const string UUID_DEFINE_SAXOOrderStateEvent = "7dfe3472-3da2-49d6-b5b8-25d31530f43c";
    public const string UUID_DEFINE_SAXOOrderFill = "c264c79f-790d-4b9e-9a35-18153c55aa50";
    public const string UUID_DEFINE_SAXOOrderFilledEvent = "8052403f-a7f1-4a5f-afbe-2a17ff8b5216";
    public const string UUID_DEFINE_SAXOOrderConfirmedEvent = "52897960-eb55-4bf9-b0e3-dbb1cfa9be97";
    public const string UUID_DEFINE_SAXOAvgPositionChangedEvent = "e41ecac1-c14c-4b81-ba6c-1fea393f711a";
    /// <summary>
    /// Identifiers for an interface and its event counterpart, kept apart from the data-type GUIDs
    /// above.
    /// </summary>
    public const string UUID_DEFINE_API4Interface = "6aa763d4-c484-4116-8e61-80e262ac01ec";
    public const string UUID_DEFINE_API4Events = "8c6041ba-d5af-4e3e-88bf-59e48274ca7f";

    /* class GUIDs */
    public const string CLSID_DEFINE_APIClass = "fac3d442-9515-4675-8cdd-b4a5f3fe390d";
    /// <summary>
    /// A second class identifier, distinct from the first, so the two classes can be registered and
    /// created separately.
    /// </summary>
    public const string CLSID_DEFINE_API20Class = "186fc2ac-c87a-4655-9376-5c0a9227051f";
}
