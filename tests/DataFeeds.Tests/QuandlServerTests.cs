/*
 * The parsing steps the Quandl server passes its answers through are checked one at a time: a
 * dataset JSON answer is turned into daily bars for a date range and packed for the sink, a
 * downloaded symbol list zip is searched and unpacked, and symbols are mapped to symbol info by
 * exchange settings. The zip helpers also list an archive's folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BrineLia;
using IxteTo.DataFeeds;
using Newtonsoft.Json;
using QuandlServer.Model;
using QuandlServer.Model.Http;
using QuandlServer.Model.Json;
using QuandlServerProxy;
using Xunit;

namespace DataFeeds.Tests
{
    // The server core (QuandlServerCoreImpl) holds its WPF progress window in a field, so Mono
    // can't load it; these tests go through the pieces it hands the answers to, in its order.
    public class QuandlServerTests
    {
        [Fact]
        public void HistoryAnswerBecomesPackedDailyBarsOfTheRequestedRange()
        {
            const string answer = "{\"dataset_data\":{\"column_names\":[\"Date\",\"Open\",\"High\",\"Low\",\"Close\",\"Volume\"]," +
                "\"data\":[[\"2018-03-26\",168.07,173.1,166.44,172.77,36272617.0],[\"2018-03-27\",173.68,175.15,166.92,168.34,38962839.0],[\"2018-03-28\",1,1,1,1,1]]}}";

            // GetTradeHistory, GetHT, LoadHistoryData: JSON -> bars of the range -> packed for the sink.
            Data_json data = JsonConvert.DeserializeObject<DataSet_json>(answer, Converter.Settings).DatasetData;
            // The range runs from 2018-03-01 to 2018-03-27, so the third row (2018-03-28) falls
            // outside it and is dropped, leaving two bars.
            HBar[] bars = new DataParseHelper(data.ColumnNames).GetHBars(data.Data, new DateTime(2018, 3, 1), new DateTime(2018, 3, 27), out bool hasError, out string error);
            Assert.False(hasError, error);
            // Packing and unpacking the bars lets the later asserts check that the protobuf round
            // trip keeps every field.
            bars = Packer.ProtoUnPack<HBar>(Packer.ProtoPack(bars));

            Assert.Equal(new[] { new DateTime(2018, 3, 26), new DateTime(2018, 3, 27) }, bars.Select(b => b.TimeStamp));
            Assert.Equal(new HBar(new DateTime(2018, 3, 27), 173.68, 175.15, 166.92, 168.34, 38962839.0), bars[1]);
            // An empty array round-trips to an empty array rather than failing.
            Assert.Empty(Packer.ProtoUnPack<HBar>(Packer.ProtoPack(new HBar[0])));
        }

        [Fact]
        public void BarsTakeTheCloseColumnByItsDatabaseNameAndFillMissingPrices()
        {
            // There are no Open, High, Low or Close columns, only Settle, so Settle serves as the
            // close and fills the other prices.
            var parser = new DataParseHelper(new[] { "Date", "Settle", "Volume" });
            // The rows are given newest first and the second has a null volume. The bars come back
            // oldest first, with Open 10.0 then 10.5, and the 2020-01-03 bar carries volume 7.
            var bars = parser.GetHBars(new[] { new object[] { "2020-01-03", 10.5, 7 }, new object[] { "2020-01-02", 10.0, null } },
                new DateTime(2020, 1, 1), new DateTime(2020, 1, 31), out bool hasError, out _);
            Assert.False(hasError);
            Assert.Equal(new[] { 10.0, 10.5 }, bars.Select(b => b.Open));
            Assert.Equal(7.0, bars[1].TotalVolume);

            // A Date and Rate column set with no rows must be reported through hasError, not by an
            // exception.
            new DataParseHelper(new[] { "Date", "Rate" }).GetHBars(new object[0][], DateTime.MinValue, DateTime.MaxValue, out hasError, out string error);
            Assert.True(hasError, error);
        }

        [Fact]
        public void SymbolListZipGivesItsCsvAndSymbolsTakeTheirExchangeSettings()
        {
            // A unique folder per run keeps parallel or repeated runs apart.
            string dir = Path.Combine(Path.GetTempPath(), "quandl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string zip = Path.Combine(dir, "WIKI.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("WIKI_metadata.csv").Open()))
                writer.Write("code,name,description,refreshed_at,from_date,to_date\nAAPL,Apple,Daily,2018-03-27,1980-12-12,2018-03-27\n");

            // LoadSymbols: find the CSV in the downloaded zip and unpack it.
            string[] csv = ShellFileZip.GetFilesRecurcive(zip, "*.csv");
            // Entry paths come back relative to the archive root with a leading backslash.
            Assert.Equal(new[] { "\\WIKI_metadata.csv" }, csv);
            string target = Path.Combine(dir, "out") + Path.DirectorySeparatorChar;
            ShellFileZip.Unpack(zip, target, null, csv[0]);
            // The leading backslash is trimmed so that the entry path joins under the target
            // folder.
            Assert.StartsWith("code,name", File.ReadAllText(FileHelper.Combine(target, csv[0].TrimStart('\\'))));

            var symbol = new Symbol_json { DatabaseCode = "WIKI", DatasetCode = "AAPL", Name = "Apple" };
            // The settings name "wiki" matches database code "WIKI", so the category becomes index
            // and the point value 2.
            var info = QuandlUtils.ToSymbolInfoHelper(symbol, new List<ExchangeSettings> { new ExchangeSettings("wiki", SymbolCategory.eSC_INDEX, PriceScaleCodes.BASECODE_C, 2, 1) });
            Assert.Equal((SymbolCategory.eSC_INDEX, 2.0, "AAPL", "WIKI"), (info.Category, info.PointValue, info.Name, info.Exchange));
            // With no matching exchange settings, the category falls back to stock.
            Assert.Equal(SymbolCategory.eSC_STOCK, QuandlUtils.ToSymbolInfoHelper(symbol, new List<ExchangeSettings>()).Category);
        }

        [Fact]
        public void ArchiveFoldersAreListedOnlyInsideTheFolderAsked()
        {
            string zip = Path.Combine(Path.GetTempPath(), "quandl-" + Guid.NewGuid().ToString("N") + ".zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                foreach (var entry in new[] { "db/a/b/x.csv", "db/c/x.csv", "other/d/x.csv" })
                    archive.CreateEntry(entry);
            try
            {
                // Only file entries exist, yet the folders in between (db\a) are listed too.
                // Folders under "other" and "db" itself are not listed.
                Assert.Equal(new[] { "\\db\\a", "\\db\\a\\b", "\\db\\c" }, ShellFileZip.GetDirectoriesRecurcive(zip, "db").OrderBy(d => d).ToArray());
            }
            finally
            {
                File.Delete(zip);
            }
        }
    }
}
