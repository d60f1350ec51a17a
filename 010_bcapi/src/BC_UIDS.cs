/// <summary>
/// GUID strings for the COM type library, interfaces, event sources and class; changing any of them
/// breaks registered clients built against the old identifiers.
/// </summary>
internal class BC_UIDS {
    public const string UUID_DEFINE_TypeLib = "f16384cd-403f-4252-af1f-3e06ec4f98ad";
    public const string UUID_DEFINE_BCContractData = "77F1F6C0-5CD9-45CB-B373-2D2CC373E074";
    public const string UUID_DEFINE_BCRTData = "fc2f5894-50e6-4a84-8482-326cb8367113";
    public const string UUID_DEFINE_BC_APIInterface = "e8b54857-4a7a-4eb7-b6b6-da46c7ca6ae2";
    public const string UUID_DEFINE_BC_APIEvents = "a1c41b21-75e9-429d-bd3b-62ddd0f0bf0e";
    public const string UUID_DEFINE_BC_APIHTEvents = "ad99bc1f-c099-4982-acae-540c4c8a1612";
    public const string UUID_DEFINE_BC_APIHTEvents2 = "76f5d54f-de89-4d82-a6ec-a7fd37ea0ace";
    public const string UUID_DEFINE_BC_APIClass = "f75e5507-68d2-48f5-856f-414ef4c82dc8";
}
