using System;

namespace HistoryBrowserProxy.Model.SettingsForTime
{
    /// <summary>
    /// Information about a running portfolio (strategy portfolio) instance: the same fields as
    /// MCInstance, which it extends.
    /// </summary>
    public class PortfolioInstance : MCInstance
    {
        public PortfolioInstance(DateTime startTime, int processID, string productName)
            : base(startTime, processID, productName)
        {
        }
    }
}
