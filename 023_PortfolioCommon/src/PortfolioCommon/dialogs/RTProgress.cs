/*
 * Defines the progress grid's columns and turns each strategy's symbols into rows of live values.
 * RT_Types and AT_Types choose which columns a strategy shows, and names maps each column to its
 * header text and settings key. StrategyData builds, for every symbol, one PerformanceCellData per
 * column whose getter reads the symbol on demand. GridControls later gives each of these a cell,
 * and EnsureUpdated pushes fresh values into those cells when the symbol reports a change.
 * StrategyDataAT differs only in caption and in reading broker rather than backtest performance.
 */
using System;
using System.Collections.Generic;
using BrineLia.GridUISettings;
using PMAdapterInterface.portfolio;
using PortfolioCommon.Strings;
using SimplesNET.GridUISettings;

namespace PortfolioCommon.dialogs
{
    /// <summary>The columns of the RT/AT progress grid.</summary>
    public static class RTProgress
    {
        /// <summary>
        /// names is indexed by (int) of these members, so their order must match it exactly.
        /// </summary>
        public enum ePerformanceDataType
        {
            eInstrument, eProfile, eAccount, eStatus, ePaused, ePosition, eEntryPrice, eOpenPL, eNetProfit, eRisk, eClose
        }

        /// <summary>Real-time backtest: the strategy's symbols with their backtest performance.</summary>
        public static readonly ePerformanceDataType[] RT_Types =
        {
            ePerformanceDataType.eInstrument, ePerformanceDataType.ePaused, ePerformanceDataType.ePosition, ePerformanceDataType.eEntryPrice,
            ePerformanceDataType.eOpenPL, ePerformanceDataType.eNetProfit, ePerformanceDataType.eClose
        };

        /// <summary>Auto-trading adds the profile, account, status and risk of each symbol.</summary>
        public static readonly ePerformanceDataType[] AT_Types =
        {
            ePerformanceDataType.eInstrument, ePerformanceDataType.eProfile, ePerformanceDataType.eAccount, ePerformanceDataType.eStatus,
            ePerformanceDataType.ePaused, ePerformanceDataType.ePosition, ePerformanceDataType.eEntryPrice, ePerformanceDataType.eOpenPL,
            ePerformanceDataType.eNetProfit, ePerformanceDataType.eRisk, ePerformanceDataType.eClose
        };

        private static readonly string[] names =
        {
            ResourceStr.Instrument, ResourceStr.Profile, ResourceStr.Account, ResourceStr.Status, ResourceStr.Paused, ResourceStr.Position,
            ResourceStr.EntryPrice, ResourceStr.OpenPL, ResourceStr.NetProfit, ResourceStr.Risk, ResourceStr.Close
        };

        /// <summary>
        /// A value outside the enum's range throws IndexOutOfRangeException.
        /// </summary>
        public static string Name(ePerformanceDataType type) { return names[(int)type]; }

        /// <summary>The colours of a column in a grid's settings: black on white until they are changed.</summary>
        public static GridColumnSettingsRegistry Colors(GridSettingsRegistry settings, ePerformanceDataType type)
        {
            // The column's settings are found by its header text, so changing a text in
            // ResourceStr changes which stored colours are used.
            return settings.Column(Name(type), 0x000000, 0xFFFFFF);
        }
    }

    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second) { First = first; Second = second; }
        public TFirst First { get; private set; }
        public TSecond Second { get; private set; }
    }

    /// <summary>A column's width, as the progress grid keeps it in the registry.</summary>
    public class ColWidth
    {
        public int Column { get; set; }
        public int Width { get; set; }
    }

    public class ColSettings
    {
        /// <summary>
        /// The parameterless constructor lets serializers such as XmlSerializer create the object
        /// before filling Cols.
        /// </summary>
        public ColSettings() { }
        public ColSettings(List<ColWidth> cols) { Cols = cols; }
        public List<ColWidth> Cols { get; set; }
    }

    /// <summary>One value of the grid: read from the strategy when asked, shown in the cell it is given.</summary>
    public class PerformanceCellData
    {
        /// <summary>
        /// Called on every GetValue; nothing is cached, so each read reflects the strategy's state
        /// at that moment.
        /// </summary>
        private readonly Func<object> m_getter;

        public PerformanceCellData(Func<object> getter, GridColumnSettingsRegistry colors)
        {
            m_getter = getter;
            Colors = colors;
        }

        public GridColumnSettingsRegistry Colors { get; private set; }
        /// <summary>
        /// Set by GridControls.CreateDataCell; null until the grid has built this value's cell.
        /// </summary>
        public SourceGrid.Cells.Cell Cell { get; set; }
        public object GetValue() { return m_getter(); }

        public void UpdateCellValue()
        {
            // Before the cell exists an update is dropped; the cell still starts with the current
            // value because CreateDataCell reads it.
            if (Cell != null)
                Cell.Value = GetValue();
        }
    }

    /// <summary>A strategy of the progress grid: one row per symbol, one value per column.</summary>
    public interface IStrategyData
    {
        string Caption { get; }
        int Rows { get; }
        int Cols { get; }
        RTProgress.ePerformanceDataType[] PerformanceData { get; }
        PerformanceCellData this[int row, RTProgress.ePerformanceDataType type] { get; }
        IStrategyAT RawItem(int row);
        void EnsureUpdated(int row);
        void SetGridInterval(int from, int to);
    }

    /// <summary>A real-time backtest strategy: its symbols' backtest performance.</summary>
    public class StrategyData : IStrategyData
    {
        protected readonly IPortfolioStrategyAT m_strategy;
        private readonly IPortfolioProperties m_properties;
        /// <summary>
        /// One dictionary per symbol, at the same index as in ps.Strategies, keyed only by the
        /// types in PerformanceData; asking for another type throws KeyNotFoundException.
        /// </summary>
        private readonly List<Dictionary<RTProgress.ePerformanceDataType, PerformanceCellData>> m_cells = new List<Dictionary<RTProgress.ePerformanceDataType, PerformanceCellData>>();
        private int m_grid_from, m_grid_to;

        public StrategyData(IPortfolioStrategyAT ps, IPortfolioProperties props, GridSettingsRegistry settings)
            : this(ps, props, settings, RTProgress.RT_Types)
        {
        }

        protected StrategyData(IPortfolioStrategyAT ps, IPortfolioProperties props, GridSettingsRegistry settings, RTProgress.ePerformanceDataType[] types)
        {
            m_strategy = ps;
            m_properties = props;
            PerformanceData = types;
            // Rows are fixed here: Rows counts m_cells, so a symbol added to ps.Strategies later
            // gets no row.
            for (int row = 0; row < ps.Strategies.Count; row++)
            {
                var cells = new Dictionary<RTProgress.ePerformanceDataType, PerformanceCellData>();
                IStrategyAT item = ps.Strategies[row];
                foreach (RTProgress.ePerformanceDataType type in types)
                {
                    // A fresh local per iteration gives each getter its own column, just as item
                    // gives it its own symbol.
                    RTProgress.ePerformanceDataType t = type;
                    cells[t] = new PerformanceCellData(() => Value(item, t), RTProgress.Colors(settings, t));
                }
                m_cells.Add(cells);
            }
        }

        public virtual string Caption { get { return m_strategy.Name; } }
        public int Rows { get { return m_cells.Count; } }
        public int Cols { get { return PerformanceData.Length; } }
        public RTProgress.ePerformanceDataType[] PerformanceData { get; private set; }
        public PerformanceCellData this[int row, RTProgress.ePerformanceDataType type] { get { return m_cells[row][type]; } }
        /// <summary>
        /// Reads the live list of symbols, not a copy taken at construction.
        /// </summary>
        public IStrategyAT RawItem(int row) { return m_strategy.Strategies[row]; }

        /// <summary>Asks the symbol for new values and, when it has some, shows them.</summary>
        public void EnsureUpdated(int row)
        {
            // Update reports whether there are new values; only then is every cell of the row
            // re-read, each calling Value and Performance again.
            if (RawItem(row).Update())
                foreach (PerformanceCellData cell in m_cells[row].Values)
                    cell.UpdateCellValue();
        }

        /// <summary>The grid rows [from, to) that show this strategy's symbols.</summary>
        public void SetGridInterval(int from, int to)
        {
            m_grid_from = from;
            m_grid_to = to;
        }

        protected virtual StrategyATPerformance Performance(IStrategyAT item) { return item.BackTestPerformance; }

        /// <summary>Money values carry the portfolio currency's sign.</summary>
        private object Value(IStrategyAT item, RTProgress.ePerformanceDataType type)
        {
            // Fetched for every column, including those that don't use it, such as eInstrument.
            StrategyATPerformance p = Performance(item);
            switch (type)
            {
                case RTProgress.ePerformanceDataType.eInstrument: return item.Instrument;
                case RTProgress.ePerformanceDataType.eProfile: return item.Profile;
                case RTProgress.ePerformanceDataType.eAccount: return item.Account;
                case RTProgress.ePerformanceDataType.eStatus: return item.Status;
                case RTProgress.ePerformanceDataType.ePaused: return item.Control.Pause;
                case RTProgress.ePerformanceDataType.ePosition: return p.Position;
                case RTProgress.ePerformanceDataType.eEntryPrice: return p.EntryPrice;
                // Returned as text, so DataCell's double formatting doesn't apply; e.g. a sign of
                // "$" and 1234.5 give "$1,234.50" in en-US.
                case RTProgress.ePerformanceDataType.eOpenPL: return m_properties.Currency.ValueSign + p.OpenPL.ToString("N2");
                case RTProgress.ePerformanceDataType.eNetProfit: return m_properties.Currency.ValueSign + p.NetProfit.ToString("N2");
                case RTProgress.ePerformanceDataType.eRisk: return p.Risk;
                // True for any non-zero position, long or short; DataCell shows the Close word
                // only then.
                case RTProgress.ePerformanceDataType.eClose: return p.Position != 0;
                // Every enum member has a case, so only a value cast from outside the enum gets
                // here.
                default: throw new ArgumentOutOfRangeException("type");
            }
        }
    }

    /// <summary>An auto-trading strategy: its symbols' broker performance, with profile and account.</summary>
    public class StrategyDataAT : StrategyData
    {
        public StrategyDataAT(IPortfolioStrategyAT ps, IPortfolioProperties props, GridSettingsRegistry settings)
            : base(ps, props, settings, RTProgress.AT_Types)
        {
        }

        /// <summary>
        /// E.g. "Name (Profile, Account)" built from the strategy's own profile and account.
        /// </summary>
        public override string Caption { get { return m_strategy.Name + " (" + m_strategy.Profile + ", " + m_strategy.Account + ")"; } }

        /// <summary>
        /// Broker-side results replace the backtest figures the base class reads.
        /// </summary>
        protected override StrategyATPerformance Performance(IStrategyAT item) { return item.ATPerformance; }
    }
}
