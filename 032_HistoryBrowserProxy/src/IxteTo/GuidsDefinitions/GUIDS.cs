/*
 * COM identifiers kept as string constants. Because they are const, they can be used in attribute
 * arguments such as Guid(...), and changing one breaks matching with anything registered under the
 * old value.
 */
namespace IxteTo.GuidsDefinitions
{
    public static class GUIDS
    {
        public const string HistoryBrowserApplication_CLSID = "b5ecb052-c3ca-4cca-bbad-211ddb1b654f";
        public const string HistoryBrowserProxy_CLSID = "df0da175-4d1c-4444-873f-c06d57c51e3f";
        public const string HistoryBrowserProxy_UUID = "8880d1cb-b701-46c6-9a1f-6fe5fb4d6cea";
        public const string HistoryBrowserCallBack_UUID = "5fc1f540-eda6-4afa-85d2-7597ebea6de8";
        public const string CHistoryOrderDlgImpl_CLSID = "86354b55-cf12-4978-8839-1daaf884c0da";
        public const string CHistorySettingsDlgImpl_CLSID = "64165634-7d61-4749-8442-8a4a98978561";
    }
}
