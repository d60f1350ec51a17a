/*
 * Tests how the loader turns one symbol and date range into chart queries. The loader is created
 * without running its constructor, and reflection gives it an empty query list and an empty
 * feed-settings list. One feed setting named "Feed" is then added. MakeQueries fills the query
 * list from that setting's split options, and the tests check the portions and the text of the
 * newest query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using HistoryLoaderLib;
using TsBaseEnums;
using Xunit;

namespace HistoryLoader.Tests
{
    /// <summary>
    /// 004's loader: the split of a date range into portions and the query text it sends. The
    /// loader's constructor creates the storage server by CLSID, which Mono can't, so the loader is
    /// made without it and given the two lists that its constructor would make.
    /// </summary>
    public class HistoryLoaderQueryTests
    {
        /// <summary>
        /// Builds the queries for symbol "ES" on feed "Feed" and returns the very list the loader
        /// appended to, so each call starts from an empty list.
        /// </summary>
        private static List<QueryStatus> MakeQueries(HlDataFeedSettings settings, Interval interval)
        {
            // Without the constructor every field is null, so both lists must be set before
            // AddDataFeedSetting or MakeQueries touches them.
            var loader = (HistoryLoaderLib.HistoryLoader)FormatterServices.GetUninitializedObject(typeof(HistoryLoaderLib.HistoryLoader));
            var fields = typeof(HistoryLoaderLib.HistoryLoader);
            var queries = new List<QueryStatus>();
            fields.GetField("m_Queries", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(loader, queries);
            fields.GetField("m_DataFeedSettings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(loader, new HlDataFeedSettingsList());
            loader.AddDataFeedSetting("Feed", settings);
            var symbol = new SymbolToLoad { m_Symbol = new SymbolInfo(42, "ES", 7, "Feed", "CME", TagTsCategories.Futures) };
            loader.MakeQueries(symbol, TagHistoryFields.exportTradeMinute, interval, TagRequestType.Reload);
            // The symbol counts the queries made for it, and that count must agree with what
            // landed in the list.
            Assert.Equal(queries.Count, symbol.QueryCount);
            return queries;
        }

        [Fact]
        public void LongRangeIsSplitIntoPortionsNewestFirstAndEachBecomesAChartQuery()
        {
            // A 25-day range with 10-day portions: portions are cut back from the finish date,
            // 01/26 to 01/16, 01/16 to 01/06, and the 5 days left over become 01/06 to 01/01.
            var queries = MakeQueries(new HlDataFeedSettings { SplitInterval = true, DurationLength = 10 },
                new Interval(new DateTime(2024, 1, 1), new DateTime(2024, 1, 26)));

            Assert.Equal(new[] { "01/16-01/26", "01/06-01/16", "01/01-01/06" },
                queries.Select(q => q.Interval.StartDate.ToString("MM/dd") + "-" + q.Interval.FinishDate.ToString("MM/dd")).ToArray());
            // The first query is the newest portion, so its dates are 01/16/2024 and 01/26/2024,
            // and it carries the symbol's numbers 42 and 7.
            Assert.Equal("ADVISE CHART(BARCHART,1,MINUTE,201) FROM SYMBOL_DATA WHERE 0=\"7\" AND 1016=\"42\" AND 207=\"7\""
                + " AND 1013=\"42\" AND 276=\"01/16/2024\" AND 228=\"01/26/2024\" AND 298=\"\"", queries[0].ToString());
        }

        [Fact]
        public void RangeIsOneQueryWhenSplittingIsOffOrTheRangeFitsOnePortion()
        {
            var range = new Interval(new DateTime(2024, 1, 1), new DateTime(2024, 1, 26));
            // With splitting off the whole range is one query; with 30-day portions the 25-day
            // range fits in one.
            Assert.Single(MakeQueries(new HlDataFeedSettings { SplitInterval = false, DurationLength = 10 }, range));
            Assert.Single(MakeQueries(new HlDataFeedSettings { SplitInterval = true, DurationLength = 30 }, range));
        }
    }
}
