// Stand-in for OxyPlot.Wpf's converters between OxyPlot's and WPF's colour types (written from
// their callers in 028 and 035).
using System.Windows.Media;

namespace OxyPlot.Wpf
{
    public static class ConverterExtensions
    {
        public static OxyColor ToOxyColor(this Color color)
        {
            return OxyColor.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static Color ToColor(this OxyColor color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
