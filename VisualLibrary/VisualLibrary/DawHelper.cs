using System.Windows.Forms;

namespace VisualLibrary
{
    /// <summary>DPI awareness helper: the size of one device pixel in WPF units (96 per inch).</summary>
    public class DawHelper
    {
        public DawHelper()
        {
            using (var control = new Control())
            using (var graphics = control.CreateGraphics())
            {
                DpiX = graphics.DpiX;
                DpiY = graphics.DpiY;
            }
        }

        public double DpiX { get; }
        public double DpiY { get; }

        /// <summary>96 / DPI: one device pixel in WPF units.</summary>
        public double PixelSize => DpiX > 0 ? 96.0 / DpiX : 1.0;

        /// <summary>DPI / 96: device pixels per WPF unit.</summary>
        public double ScaleFactor => DpiX > 0 ? DpiX / 96.0 : 1.0;
    }
}
