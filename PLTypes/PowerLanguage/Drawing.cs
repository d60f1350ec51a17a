using System;
using System.Drawing;

namespace PowerLanguage
{
    /// <summary>A point on the chart: a bar time and a price.</summary>
    public struct ChartPoint
    {
        public ChartPoint(DateTime time, double price)
        {
            Time = time;
            Price = price;
        }

        public DateTime Time;
        public double Price;
    }

    public enum ETextStyleH { Left, Right, Center }
    public enum ETextStyleV { Above, Below, Center }

    /// <summary>A drawing that a study put on the chart.</summary>
    public interface IDrawObject
    {
        void Delete();
    }

    public interface ITrendLineObject : IDrawObject
    {
        bool ExtRight { get; set; }
        bool ExtLeft { get; set; }
        Color Color { get; set; }
        int Size { get; set; }
    }

    public interface ITextObject : IDrawObject
    {
        ChartPoint Location { get; set; }
        ETextStyleH HStyle { get; set; }
        ETextStyleV VStyle { get; set; }
        Color Color { get; set; }
        void SetFont(FontStyle style, bool value);
    }

    public interface ITrendLineContainer
    {
        ITrendLineObject Create(ChartPoint begin, ChartPoint end);
    }

    public interface ITextContainer
    {
        ITextObject Create(ChartPoint location, string text);
    }

    /// <summary>The chart's registry of custom drawings, which add-ins draw through.</summary>
    public interface IChartCustomDrawRegistrator
    {
    }
}
