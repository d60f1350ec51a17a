/*
 * Holds the color, a numeric style code and a size for an arrow; new instances start with style 10
 * and size 0.
 */
using System;
using System.Drawing;

namespace PowerLanguage.Common
{
    [Serializable]
    public class ArrowStyle
    {
        public ArrowStyle(Color _Color)
        {
            Color = _Color;
            Style = 10;
            Size = 0;
        }

        public Color Color { get; set; }
        public int Style { get; set; }
        public int Size { get; set; }
    }
}
