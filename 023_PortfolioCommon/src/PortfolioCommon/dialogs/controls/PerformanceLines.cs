/*
 * Describes how each line of the performance graph is drawn and where its values come from.
 * PerformanceLines keeps one LineProperties per PerformanceValue and supplies each value's label
 * and a getter that reads it from a bar's performance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PortfolioCommon.dialogs.controls
{
    /// <summary>How one line of the performance graph is drawn.</summary>
    [Serializable]
    public class LineProperties
    {
        public enum LineStyle { SOLID, DASH, DOTTED, DASH_DOT, DASH_DOT_DOT }

        public LineProperties(Color _color) { Color = _color; }

        public Color Color { get; set; }
        /// <summary>
        /// New lines are one unit wide and visible.
        /// </summary>
        public int Width { get; set; } = 1;
        public LineStyle Style { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// The performance graph's line settings: one LineProperties per value of a bar's performance.
    /// Kept with the real-time window settings.
    /// </summary>
    [Serializable]
    public class PerformanceLines
    {
        public enum PerformanceValue { ClosedEquity, OpenProfit, RiskCapital }

        /// <summary>
        /// Every PerformanceValue has an entry, so the indexer finds each defined value.
        /// </summary>
        public readonly Dictionary<PerformanceValue, LineProperties> Lines = new Dictionary<PerformanceValue, LineProperties>
        {
            { PerformanceValue.ClosedEquity, new LineProperties(Color.Blue) },
            { PerformanceValue.OpenProfit, new LineProperties(Color.Green) },
            { PerformanceValue.RiskCapital, new LineProperties(Color.Red) },
        };

        public LineProperties this[PerformanceValue _value] { get { return Lines[_value]; } }

        public static string PerformanceValue2string(PerformanceValue _value)
        {
            switch (_value)
            {
                case PerformanceValue.ClosedEquity: return "Closed Equity";
                case PerformanceValue.OpenProfit: return "Open Profit";
                // RiskCapital and any value outside the enum fall through to this label.
                default: return "Risk Capital";
            }
        }

        /// <summary>Reads the value from a bar's performance.</summary>
        public static TPerformanceGetter Getter(PerformanceValue _value)
        {
            switch (_value)
            {
                case PerformanceValue.ClosedEquity: return p => p.ClosedEquity;
                case PerformanceValue.OpenProfit: return p => p.OpenProfit;
                // Like the label, any value other than the two above reads RiskCapital.
                default: return p => p.RiskCapital;
            }
        }
    }
}
