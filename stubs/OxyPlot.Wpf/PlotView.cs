// Stand-in for OxyPlot.Wpf's PlotView, PngExporter and colour extensions (OxyPlot.Wpf is not served here).
// It hosts an OxyPlot.Core PlotModel in a WPF Canvas and hands input to the model's controller;
// OxyPlot.Core does the model's work. Drawing the model is not rebuilt.
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    public partial class PlotView : ContentControl, IPlotView
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(PlotModel), typeof(PlotView), new PropertyMetadata(null, OnModelChanged));
        public static readonly DependencyProperty ControllerProperty =
            DependencyProperty.Register("Controller", typeof(IPlotController), typeof(PlotView));

        private readonly Canvas m_canvas = new Canvas();
        private PlotModel m_attached;

        public PlotView()
        {
            Content = m_canvas;
            Focusable = true;
        }

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public IPlotController Controller
        {
            get { return (IPlotController)GetValue(ControllerProperty); }
            set { SetValue(ControllerProperty, value); }
        }

        /// <summary>The canvas the plot is drawn on.</summary>
        public Canvas RenderCanvas { get { return m_canvas; } }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PlotView v = (PlotView)d;
            lock (v)
            {
                if (v.m_attached != null)
                    ((IPlotModel)v.m_attached).AttachPlotView(null);
                v.m_attached = e.NewValue as PlotModel;
                if (v.m_attached != null)
                    ((IPlotModel)v.m_attached).AttachPlotView(v);
            }
            v.InvalidatePlot(true);
        }

        public PlotModel ActualModel { get { return Model; } }
        Model IView.ActualModel { get { return Model; } }
        public IPlotController ActualController { get { return Controller ?? (Controller = new PlotController()); } }
        IController IView.ActualController { get { return ActualController; } }
        public OxyRect ClientArea { get { return new OxyRect(0, 0, ActualWidth, ActualHeight); } }

        /// <summary>Updates the model's data and layout.</summary>
        public void InvalidatePlot(bool updateData = true)
        {
            PlotModel m = Model;
            if (m != null)
                ((IPlotModel)m).Update(updateData);
            InvalidateVisual();
        }

        public void ResetAllAxes()
        {
            if (Model != null)
                Model.ResetAllAxes();
            InvalidatePlot(false);
        }

        public void HideTracker() { }
        public void HideZoomRectangle() { }
        public void ShowTracker(TrackerHitResult trackerHitResult) { }
        public void ShowZoomRectangle(OxyRect rectangle) { }
        public void SetClipboardText(string text) { Clipboard.SetText(text); }
        public void SetCursorType(CursorType cursorType) { }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Handled || Model == null)
                return;
            Point p = e.GetPosition(this);
            OxyMouseButton b = e.ChangedButton == MouseButton.Left ? OxyMouseButton.Left
                : e.ChangedButton == MouseButton.Right ? OxyMouseButton.Right : OxyMouseButton.Middle;
            e.Handled = ActualController.HandleMouseDown(this, new OxyMouseDownEventArgs
            {
                ChangedButton = b,
                ClickCount = e.ClickCount,
                Position = new ScreenPoint(p.X, p.Y),
                ModifierKeys = OxyModifierKeys.None
            });
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (e.Handled || Model == null)
                return;
            Point p = e.GetPosition(this);
            e.Handled = ActualController.HandleMouseWheel(this, new OxyMouseWheelEventArgs { Delta = e.Delta, Position = new ScreenPoint(p.X, p.Y) });
        }
    }

    /// <summary>Exports a plot (its render canvas) to a bitmap.</summary>
    public class PngExporter
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public OxyColor Background { get; set; }
        public double Resolution { get; set; } = 96;

        public BitmapSource ExportToBitmap(Visual visual)
        {
            var bmp = new RenderTargetBitmap(Math.Max(1, Width), Math.Max(1, Height), Resolution, Resolution, PixelFormats.Pbgra32);
            bmp.Render(visual);
            return bmp;
        }

        public void Export(Visual visual, Stream stream)
        {
            var enc = new PngBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(ExportToBitmap(visual)));
            enc.Save(stream);
        }
    }

    public static class ConverterExtensions
    {
        public static OxyColor ToOxyColor(this Color color) { return OxyColor.FromArgb(color.A, color.R, color.G, color.B); }
        public static Color ToColor(this OxyColor color) { return Color.FromArgb(color.A, color.R, color.G, color.B); }
    }
}
