/*
 * Builds one editable ColumnUISettings for each column type of two grids and keeps a snapshot of
 * every column's foreground and background colour, keyed by the column object. Revert copies the
 * snapshot back. ApplyAndSave takes a new snapshot and then saves the global settings.
 * InitToDefault changes only the columns and not the snapshot, so Revert can still undo it until
 * the next ApplyAndSave.
 */
namespace DormeMex.ViewModel
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Media;
    using BrineLia;
    using BrineLia.GridUISettings;
    using PortfolioCommon;
    using PortfolioCommon.dialogs;

    /// <summary>
    /// What the preferences window edits: the colours of the columns of the real-time backtest and
    /// auto-trading progress grids. An edit goes straight to the column; ApplyAndSave keeps the colours
    /// and saves them, Revert puts back the ones kept last.
    /// </summary>
    public class AppearanceVM : Notify
    {
        /// <summary>
        /// Index 0 holds the foreground and index 1 the background, the same order Keep writes and
        /// Revert reads.
        /// </summary>
        private readonly Dictionary<ColumnUISettings, Color[]> kept = new Dictionary<ColumnUISettings, Color[]>();

        public ObservableCollection<ColumnUISettings> Columns { get; } = new ObservableCollection<ColumnUISettings>();

        public AppearanceVM()
        {
            AddColumns(Strings.ResourceStr.RTBackTestAppearance, GlobalSettings.Instance.RTPerfomance_Grid, RTProgress.RT_Types);
            AddColumns(Strings.ResourceStr.AutoTradingAppearance, GlobalSettings.Instance.RTAutoTrading_Grid, RTProgress.AT_Types);
            // The snapshot is taken only after both grids are added, so that Revert covers every
            // column.
            Keep();
        }

        private void AddColumns(string grid, GridSettingsRegistry settings, RTProgress.ePerformanceDataType[] types)
        {
            foreach (RTProgress.ePerformanceDataType t in types)
                Columns.Add(new ColumnUISettings(grid + ": " + RTProgress.Name(t), RTProgress.Colors(settings, t)));
        }

        private void Keep()
        {
            kept.Clear();
            foreach (ColumnUISettings c in Columns)
                kept[c] = new[] { c.Foreground, c.Background };
        }

        public void ApplyAndSave()
        {
            Keep();
            // Keep runs first, so a later Revert returns to the colours just saved and not to
            // older ones.
            GlobalSettings.Instance.Save();
        }

        public void Revert()
        {
            foreach (KeyValuePair<ColumnUISettings, Color[]> k in kept)
            {
                k.Key.Foreground = k.Value[0];
                k.Key.Background = k.Value[1];
            }
        }

        public void InitToDefault()
        {
            foreach (ColumnUISettings c in Columns)
            {
                // These are the WPF system colours for window text and window background, read at
                // the moment of the reset.
                c.Foreground = SystemColors.WindowTextColor;
                c.Background = SystemColors.WindowColor;
            }
        }
    }
}
