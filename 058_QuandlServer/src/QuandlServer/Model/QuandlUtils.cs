using IxteTo.DataFeeds;
using QuandlServer.Model.Json;
using QuandlServerProxy;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuandlServer.Model
{
    public static class QuandlUtils
    {
        /// <summary>
        /// The symbol info the feed hands on for a dataset: the dataset code is the symbol, the
        /// database code its exchange, and category and price scale come from that exchange's
        /// settings (the defaults for an exchange without settings). Only daily bars are served.
        /// </summary>
        public static SymbolInfoHelper ToSymbolInfoHelper(Symbol_json symbol, IEnumerable<ExchangeSettings> exchanges)
        {
            ExchangeSettings settings = (exchanges == null ? null : exchanges.FirstOrDefault(s => string.Equals(s.Exchange, symbol.DatabaseCode, StringComparison.InvariantCultureIgnoreCase)))
                ?? ExchangeSettings.Default;

            return new SymbolInfoHelper(symbol.DatasetCode, settings.Category, symbol.DatasetCode, symbol.Name ?? string.Empty,
                symbol.DatabaseCode, symbol.OldestAvailableDate.Ticks, 0, string.Empty,
                settings.PriceScale, settings.PointValue, settings.MinMovement, new[] { Resolution.eR_DAY });
        }
    }
}
