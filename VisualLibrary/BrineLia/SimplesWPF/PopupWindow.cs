/*
 * Builds a borderless, always-on-top window around one element and moves it to a point given in
 * screen pixels. The point and its monitor's working area are converted to WPF units, and the
 * window is then clamped so it stays inside that area.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace BrineLia.SimplesWPF
{
    /// <summary>A borderless window that shows one element and is placed at a screen point.</summary>
    public class PopupWindow : Window
    {
        public PopupWindow(FrameworkElement content, bool showInTaskbar, SizeToContent sizeToContent = SizeToContent.WidthAndHeight)
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = showInTaskbar;
            Topmost = true;
            SizeToContent = sizeToContent;
            // Manual startup location lets the Left and Top set by SetPosition take effect.
            WindowStartupLocation = WindowStartupLocation.Manual;
            Content = content;
        }

        /// <summary>Moves the window to a point given in screen pixels, kept inside that screen's working area.</summary>
        public void SetPosition(System.Drawing.Point position)
        {
            // Until the window has a presentation source, the identity matrix treats pixels as WPF
            // units.
            var toWpf = Matrix.Identity;
            var source = PresentationSource.FromVisual(this);
            if (source?.CompositionTarget != null)
                toWpf = source.CompositionTarget.TransformFromDevice;
            var area = System.Windows.Forms.Screen.FromPoint(position).WorkingArea;
            var topLeft = toWpf.Transform(new Point(area.Left, area.Top));
            var bottomRight = toWpf.Transform(new Point(area.Right, area.Bottom));
            var point = toWpf.Transform(new Point(position.X, position.Y));
            // Before layout ActualWidth is 0, so Width is used; an unset Width is NaN and counts
            // as 0.
            var width = ActualWidth > 0 ? ActualWidth : Width;
            var height = ActualHeight > 0 ? ActualHeight : Height;
            if (double.IsNaN(width)) width = 0;
            if (double.IsNaN(height)) height = 0;
            // Clamps into the area: with an area from 0 to 1920, a width of 300 and a point X of
            // 1800, Left is max(0, min(1800, 1620)) = 1620.
            Left = Math.Max(topLeft.X, Math.Min(point.X, bottomRight.X - width));
            Top = Math.Max(topLeft.Y, Math.Min(point.Y, bottomRight.Y - height));
        }
    }
}
