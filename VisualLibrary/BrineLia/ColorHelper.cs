using System;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace BrineLia
{
    /// <summary>How the alpha byte of a colour number is read and written.</summary>
    public enum AlphaType
    {
        /// <summary>The alpha byte is kept in the number.</summary>
        Alpha,
        /// <summary>The number holds no alpha (its top byte is 0); the colour is opaque.</summary>
        Alpha0,
        /// <summary>The number holds no alpha; the colour is opaque.</summary>
        NoAlpha,
        /// <summary>The colour is opaque and its number carries alpha 0xFF.</summary>
        Opaque,
        /// <summary>Any alpha is ignored: opaque when read, 0 when written.</summary>
        Ignore,
    }

    /// <summary>The byte order of a colour number.</summary>
    public enum ARGBScheme
    {
        /// <summary>0xAARRGGBB, as Color.ToArgb.</summary>
        ARGB,
        /// <summary>0xAABBGGRR, as a Win32 COLORREF.</summary>
        ABGR,
        /// <summary>R, G, B, A in memory order: the same number as ABGR.</summary>
        RGBA,
    }

    public static class ColorHelper
    {
        public static Color IntToMediaColor(int value, AlphaType alphaType = AlphaType.NoAlpha, ARGBScheme scheme = ARGBScheme.ABGR)
        {
            var u = unchecked((uint)value);
            byte a = (byte)(u >> 24), b1 = (byte)(u >> 16), b2 = (byte)(u >> 8), b3 = (byte)u;
            if (alphaType != AlphaType.Alpha) a = 255;
            return scheme == ARGBScheme.ARGB
                ? Color.FromArgb(a, b1, b2, b3)
                : Color.FromArgb(a, b3, b2, b1);
        }

        public static int MediaColorToInt(this Color color, AlphaType alphaType = AlphaType.NoAlpha, ARGBScheme scheme = ARGBScheme.ABGR)
        {
            uint a;
            switch (alphaType)
            {
                case AlphaType.Alpha: a = color.A; break;
                case AlphaType.Opaque: a = 255; break;
                default: a = 0; break;
            }
            var u = scheme == ARGBScheme.ARGB
                ? (a << 24) | ((uint)color.R << 16) | ((uint)color.G << 8) | color.B
                : (a << 24) | ((uint)color.B << 16) | ((uint)color.G << 8) | color.R;
            return unchecked((int)u);
        }

        public static Color UpdateColorAlpha(Color color, byte alpha)
        {
            return Color.FromArgb(alpha, color.R, color.G, color.B);
        }

        /// <summary>Reads a colour from its parts as text: "R;G;B", "A;R;G;B", or one colour name or #number.</summary>
        public static bool GetColorByStringArray(string[] parts, ref Color color)
        {
            if (parts == null) return false;
            try
            {
                var values = parts.Select(p => p.Trim()).Where(p => p.Length > 0).ToArray();
                if (values.Length == 1)
                {
                    color = (Color)ColorConverter.ConvertFromString(values[0]);
                    return true;
                }
                var bytes = values.Select(v => byte.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                if (bytes.Length == 3)
                {
                    color = Color.FromRgb(bytes[0], bytes[1], bytes[2]);
                    return true;
                }
                if (bytes.Length == 4)
                {
                    color = Color.FromArgb(bytes[0], bytes[1], bytes[2], bytes[3]);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>Stops spread evenly from 0 to 1 over the colours.</summary>
        public static GradientStopCollection GetGradientStopCollection(Color[] colors)
        {
            var stops = new GradientStopCollection();
            for (var i = 0; i < colors.Length; i++)
                stops.Add(new GradientStop(colors[i], colors.Length == 1 ? 0 : (double)i / (colors.Length - 1)));
            return stops;
        }

        /// <summary>The colour at 'offset' (0..1) along the gradient.</summary>
        public static Color GetRelativeColor(double offset, GradientStopCollection stops)
        {
            var ordered = stops.OrderBy(s => s.Offset).ToArray();
            if (ordered.Length == 0) return Colors.Transparent;
            if (offset <= ordered[0].Offset) return ordered[0].Color;
            for (var i = 1; i < ordered.Length; i++)
            {
                var left = ordered[i - 1];
                var right = ordered[i];
                if (offset <= right.Offset)
                {
                    var t = right.Offset == left.Offset ? 0 : (offset - left.Offset) / (right.Offset - left.Offset);
                    return Color.FromArgb(
                        (byte)(left.Color.A + (right.Color.A - left.Color.A) * t),
                        (byte)(left.Color.R + (right.Color.R - left.Color.R) * t),
                        (byte)(left.Color.G + (right.Color.G - left.Color.G) * t),
                        (byte)(left.Color.B + (right.Color.B - left.Color.B) * t));
                }
            }
            return ordered[ordered.Length - 1].Color;
        }

        public static System.Drawing.Brush ToDrawingBrush(this Color color)
        {
            return new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        public static System.Drawing.Brush ToBrush(this System.Drawing.Color color)
        {
            return new System.Drawing.SolidBrush(color);
        }
    }
}
