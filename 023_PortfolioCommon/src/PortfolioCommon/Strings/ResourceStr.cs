/*
 * Holds the fixed English texts of the progress grid. The column-header group feeds RTProgress,
 * which names and colour-keys columns by these texts.
 */
namespace PortfolioCommon.Strings
{
    /// <summary>The texts of 023's progress grid: its menu, captions and column headers.</summary>
    public static class ResourceStr
    {
        public const string PauseAll = "Pause All";
        public const string ResumeAll = "Resume All";
        public const string CloseAll = "Close All Positions";
        public const string PauseSelected = "Pause Selected";
        public const string ResumeSelected = "Resume Selected";
        public const string CloseSelected = "Close Selected Positions";
        public const string SelectAll = "Select All";
        public const string RTBackTestCaption = "Real-Time Backtest";
        public const string AutoTradingCpation = "Auto Trading";

        /// <summary>
        /// RTProgress.names lists these in the order of ePerformanceDataType, so adding a header
        /// needs the matching enum member at the same position.
        /// </summary>
        public const string Instrument = "Instrument";
        public const string Profile = "Profile";
        public const string Account = "Account";
        public const string Status = "Status";
        /// <summary>
        /// DataCell also shows this as cell text when a row is paused.
        /// </summary>
        public const string Paused = "Paused";
        public const string Position = "Position";
        public const string EntryPrice = "Entry Price";
        public const string OpenPL = "Open P/L";
        public const string NetProfit = "Net Profit";
        public const string Risk = "Risk";
        public const string Close = "Close";
    }
}
