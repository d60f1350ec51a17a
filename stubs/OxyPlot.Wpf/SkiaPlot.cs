// Part of the OxyPlot.Wpf stand-in: draws a PlotModel with the served OxyPlot.SkiaSharp render context
// into a bitmap, for the plot view and for the PNG export.
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using OxyPlot.SkiaSharp;
using SkiaSharp;

namespace OxyPlot.Wpf
{
    internal static class SkiaPlot
    {
        /// <summary>
        /// The model laid out and drawn in width x height device-independent units, on the background
        /// (then the model's own background, if it has one), at scale pixels per unit.
        /// </summary>
        public static SKBitmap Render(IPlotModel model, double width, double height, OxyColor background, double scale)
        {
            var bitmap = new SKBitmap(new SKImageInfo(Math.Max(1, (int)Math.Round(width * scale)), Math.Max(1, (int)Math.Round(height * scale)),
                SKColorType.Bgra8888, SKAlphaType.Premul));
            using (var canvas = new SKCanvas(bitmap))
            using (var rc = new SkiaRenderContext { RenderTarget = RenderTarget.PixelGraphic, SkCanvas = canvas, DpiScale = (float)scale })
            {
                canvas.Clear(new SKColor(background.R, background.G, background.B, background.A));
                lock ((model as Model)?.SyncRoot ?? model)
                    model.Render(rc, new OxyRect(0, 0, width, height));
                canvas.Flush();
            }
            return bitmap;
        }

        public static BitmapSource RenderToBitmapSource(IPlotModel model, double width, double height, OxyColor background, double scale)
        {
            using (SKBitmap bitmap = Render(model, width, height, background, scale))
            {
                BitmapSource image = BitmapSource.Create(bitmap.Width, bitmap.Height, 96 * scale, 96 * scale, PixelFormats.Pbgra32, null,
                    bitmap.GetPixels(), bitmap.ByteCount, bitmap.RowBytes);
                image.Freeze();
                return image;
            }
        }
    }
}
