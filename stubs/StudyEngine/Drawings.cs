// Stand-in for the chart that studies draw on: it keeps the trend lines and texts a study creates
// until the study deletes them; nothing is rendered.
using System.Collections.Generic;
using System.Drawing;
using PowerLanguage;

namespace StudyEngine
{
    internal sealed class Drawings : ITrendLineContainer, ITextContainer
    {
        public readonly List<IDrawObject> Objects = new List<IDrawObject>();

        public ITrendLineObject Create(ChartPoint begin, ChartPoint end)
        {
            return add(new TrendLine(this) { Begin = begin, End = end });
        }

        public ITextObject Create(ChartPoint location, string text)
        {
            return add(new TextLabel(this) { Location = location, Text = text });
        }

        private T add<T>(T o) where T : IDrawObject
        {
            Objects.Add(o);
            return o;
        }

        private abstract class DrawObject : IDrawObject
        {
            private readonly Drawings m_owner;

            protected DrawObject(Drawings owner) { m_owner = owner; }

            public void Delete() { m_owner.Objects.Remove(this); }
            public Color Color { get; set; }
        }

        private sealed class TrendLine : DrawObject, ITrendLineObject
        {
            public TrendLine(Drawings owner) : base(owner) { }
            public ChartPoint Begin { get; set; }
            public ChartPoint End { get; set; }
            public bool ExtRight { get; set; }
            public bool ExtLeft { get; set; }
            public int Size { get; set; }
        }

        private sealed class TextLabel : DrawObject, ITextObject
        {
            public TextLabel(Drawings owner) : base(owner) { }
            public ChartPoint Location { get; set; }
            public string Text { get; set; }
            public ETextStyleH HStyle { get; set; }
            public ETextStyleV VStyle { get; set; }
            public FontStyle FontStyle { get; private set; }
            public void SetFont(FontStyle style, bool value) { FontStyle = value ? FontStyle | style : FontStyle & ~style; }
        }
    }
}
