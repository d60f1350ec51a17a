/*
 * Converts an exchange settings row to the list indexes its view binds to and back. The category
 * round-trips through its display name, price scale index 0 maps to BASECODE_A, and the exchange
 * name and point value of 10 come back unchanged.
 */
using IxteTo.DataFeeds;
using QuandlDataFeed.ViewModel;
using QuandlServerProxy;
using Xunit;

namespace DataFeeds.Tests
{
    public class QuandlSettingsTests
    {
        [Fact]
        public void ExchangeRowMapsItsListIndexesToCategoryAndPriceScale()
        {
            var row = new ExchangeSettingsVM(new ExchangeSettings("WIKI", SymbolCategory.eSC_FOREX, PriceScaleCodes.BASECODE_C, 10, 1));
            Assert.Equal("Forex", row.Categories[row.SelectedIndexCategory]);

            row.SelectedIndexCategory = System.Array.IndexOf(row.Categories, "Indices");
            row.SelectedIndexPriceScale = 0;
            ExchangeSettings back = row.ToExchangeSettings();
            Assert.Equal((SymbolCategory.eSC_INDEX, PriceScaleCodes.BASECODE_A, 10.0, "WIKI"), (back.Category, back.PriceScale, back.PointValue, back.Exchange));
        }
    }
}
