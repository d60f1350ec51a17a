/*
 * Display settings for a connection line: visibility, a dash style kept as an int, a width, and
 * separate colors for profitable and unprofitable cases. SetDefault gives a visible dotted line of
 * width 2, green and red.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PowerLanguage.Common
{
    [Serializable]
    public class ConnectionLineStyle
    {
        public bool Visible { get; set; }
        public int Style { get; set; }
        public int Size { get; set; }
        public Color ProfitableLineColor { get; set; }
        public Color UnprofitableLineColor { get; set; }

        public void SetDefault()
        {
            Visible = true;
            Style = Convert.ToInt32(DashStyle.Dot);
            Size = 2;
            ProfitableLineColor = Color.Green;
            UnprofitableLineColor = Color.Red;
        }
    }
}
