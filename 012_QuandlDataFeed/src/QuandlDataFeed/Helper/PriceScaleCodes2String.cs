using IxteTo.DataFeeds;

namespace QuandlDataFeed.Helper
{
    /// <summary>The name a price scale code shows in the exchange settings' list.</summary>
    public static class PriceScaleCodes2String
    {
        public static string ToString(PriceScaleCodes code)
        {
            return code.ToString();
        }
    }
}
