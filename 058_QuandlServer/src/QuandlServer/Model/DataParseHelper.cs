using QuandlServerProxy;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuandlServer.Model
{
    /// <summary>
    /// Turns the rows of a dataset into daily bars. The columns are found by their names, which
    /// differ between databases: the close may be "Close", "Last", "Settle" or "Value", the volume
    /// "Volume" or "Total Volume". A bar without open, high or low takes the close for them.
    /// </summary>
    public class DataParseHelper
    {
        private readonly int m_date, m_open, m_high, m_low, m_close, m_volume, m_openInterest;

        public DataParseHelper(string[] columnNames)
        {
            var names = (columnNames ?? new string[0]).Select(n => (n ?? string.Empty).Trim().ToLowerInvariant()).ToList();
            Func<string[], int> find = candidates => candidates.Select(c => names.IndexOf(c)).Where(i => i >= 0).DefaultIfEmpty(-1).First();
            m_date = find(new[] { "date", "trade date" });
            m_open = find(new[] { "open" });
            m_high = find(new[] { "high" });
            m_low = find(new[] { "low" });
            m_close = find(new[] { "close", "last", "settle", "value" });
            m_volume = find(new[] { "volume", "total volume" });
            m_openInterest = find(new[] { "open interest", "prev. day open interest", "previous day open interest" });
        }

        /// <summary>The bars of the rows dated from <paramref name="from"/> to <paramref name="to"/> (whole days), oldest first.</summary>
        public HBar[] GetHBars(object[][] data, DateTime from, DateTime to, out bool hasError, out string error)
        {
            hasError = false;
            error = string.Empty;

            if (m_date < 0 || m_close < 0)
            {
                hasError = true;
                error = "The data has no date or no close column";
                return new HBar[0];
            }

            var bars = new List<HBar>();
            foreach (var row in data ?? new object[0][])
            {
                DateTime date;
                double? close = Number(row, m_close);
                if (row == null || row.Length <= m_date || !DateTime.TryParse(Convert.ToString(row[m_date], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out date) || close == null)
                    continue;
                if (date.Date < from.Date || date.Date > to.Date)
                    continue;

                double c = close.Value;
                bars.Add(new HBar(date.Date, Number(row, m_open) ?? c, Number(row, m_high) ?? c, Number(row, m_low) ?? c, c,
                    0, 0, Number(row, m_volume) ?? 0, 0, 0, 0, Number(row, m_openInterest) ?? 0));
            }

            return bars.OrderBy(b => b.TimeStamp).ToArray();
        }

        private static double? Number(object[] row, int index)
        {
            if (index < 0 || row == null || index >= row.Length || row[index] == null)
                return null;
            double value;
            return double.TryParse(Convert.ToString(row[index], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                ? value : (double?)null;
        }
    }
}
