/*
 * Composites an exported plot image with added WPF elements into one bitmap. Each flush builds a
 * new Canvas of Width × Height, puts the stretched image first and then each mark in the order
 * added, so later marks draw on top. It then runs layout and renders the canvas. The PNG method
 * encodes that bitmap to a file.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace OxyPlotExtensions.Model
{
    /// <summary>
    /// Draws marks (WPF elements placed with Canvas.Left/Top/Right/Bottom) over an exported plot image,
    /// for the clipboard or a PNG file.
    /// </summary>
    public class WaterMark2BitMap
    {
        private readonly List<UIElement> m_marks = new List<UIElement>();

        public int Width { get; set; }
        public int Height { get; set; }
        public double Resolution { get; set; } = 96;

        public void AddWaterMark(UIElement mark)
        {
            m_marks.Add(mark);
        }

        /// <summary>The image with the marks drawn over it.</summary>
        public BitmapSource FlushWaterMarks2BitMapSource(BitmapSource image)
        {
            // Width and Height must be set before flushing, since they size the canvas, the image
            // and the bitmap alike.
            var canvas = new Canvas { Width = Width, Height = Height };
            canvas.Children.Add(new Image { Source = image, Width = Width, Height = Height });
            foreach (var mark in m_marks)
                canvas.Children.Add(mark);
            var size = new Size(Width, Height);
            // A canvas never attached to a window gets no layout pass, so Measure and Arrange run
            // by hand; without them the marks would have no positions.
            canvas.Measure(size);
            canvas.Arrange(new Rect(size));
            canvas.UpdateLayout();
            // Resolution is the DPI of both axes. At the default of 96, one unit is one pixel; at
            // 192, a 400-unit canvas needs 800 pixels, so only its top-left quarter fits.
            var target = new RenderTargetBitmap(Width, Height, Resolution, Resolution, PixelFormats.Pbgra32);
            target.Render(canvas);
            return target;
        }

        public void FlushWaterMarks2PNGFile(BitmapSource image, string fileName)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(FlushWaterMarks2BitMapSource(image)));
            using (var stream = File.Create(fileName))
                encoder.Save(stream);
        }
    }
}
