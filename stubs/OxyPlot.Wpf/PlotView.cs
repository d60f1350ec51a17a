// Stand-in for OxyPlot.Wpf's PlotView, PngExporter and colour extensions (OxyPlot.Wpf is not served here).
// It hosts an OxyPlot.Core PlotModel in a WPF element and hands mouse input to the model's controller;
// OxyPlot.Core does the model's work, and the served OxyPlot.SkiaSharp draws it (SkiaPlot.cs): the view
// shows that image with the tracker and zoom rectangle over it, and the PNG export is the same drawing.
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
        private BitmapSource m_image;
        private bool m_isPlotDirty = true;
        private TrackerHitResult m_tracker;
        private OxyRect? m_zoomRectangle;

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

        /// <summary>The element the plot is shown in; the PNG export draws the plot of the view that holds it.</summary>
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
        /// <summary>
        /// When no controller is set, this stub creates a PlotController and stores it in the
        /// Controller property, so later reads of Controller return it. OxyPlot.Wpf keeps such a
        /// default controller in a private field and leaves Controller null.
        /// </summary>
        public IPlotController ActualController { get { return Controller ?? (Controller = new PlotController()); } }
        IController IView.ActualController { get { return ActualController; } }
        public OxyRect ClientArea { get { return new OxyRect(0, 0, ActualWidth, ActualHeight); } }

        /// <summary>Updates the model's data and layout and draws it again.</summary>
        public void InvalidatePlot(bool updateData = true)
        {
            PlotModel m = Model;
            if (m != null)
                lock (m.SyncRoot)
                    ((IPlotModel)m).Update(updateData);
            m_isPlotDirty = true;
            Redraw();
        }

        public void ResetAllAxes()
        {
            if (Model != null)
                Model.ResetAllAxes();
            InvalidatePlot(false);
        }

        public void HideTracker() { m_tracker = null; Redraw(); }
        public void HideZoomRectangle() { m_zoomRectangle = null; Redraw(); }
        public void ShowTracker(TrackerHitResult trackerHitResult) { m_tracker = trackerHitResult; Redraw(); }
        public void ShowZoomRectangle(OxyRect rectangle) { m_zoomRectangle = rectangle; Redraw(); }
        public void SetClipboardText(string text) { Clipboard.SetText(text); }

        public void SetCursorType(CursorType cursorType)
        {
            Cursor = cursorType == CursorType.Pan ? Cursors.Hand
                : cursorType == CursorType.ZoomRectangle ? Cursors.SizeNWSE
                : cursorType == CursorType.ZoomHorizontal ? Cursors.SizeWE
                : cursorType == CursorType.ZoomVertical ? Cursors.SizeNS : Cursors.Arrow;
        }

        private void Redraw()
        {
            if (Dispatcher.CheckAccess())
                InvalidateVisual();
            else
                Dispatcher.BeginInvoke(new Action(InvalidateVisual));
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            m_isPlotDirty = true;
        }

        /// <summary>Draws the model (again only when it or the size changed), then the tracker and the zoom rectangle.</summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            PlotModel model = Model;
            if (model == null || ActualWidth < 1 || ActualHeight < 1)
                return;
            if ((m_isPlotDirty || m_image == null) && m_layoutSuspended == 0)
            {
                double scale = VisualTreeHelper.GetDpi(this).DpiScaleX;
                m_image = SkiaPlot.RenderToBitmapSource(model, ActualWidth, ActualHeight, OxyColors.Transparent, scale);
                m_isPlotDirty = false;
            }
            if (m_image != null)
                dc.DrawImage(m_image, new Rect(0, 0, ActualWidth, ActualHeight));
            // The zoom rectangle is drawn here as a fixed translucent yellow box with a black
            // outline. OxyPlot.Wpf shows it through a templated content control set by
            // ZoomRectangleTemplate, which this stub does not have.
            if (m_zoomRectangle.HasValue)
            {
                OxyRect r = m_zoomRectangle.Value;
                dc.DrawRectangle(new SolidColorBrush(Color.FromArgb(64, 255, 255, 0)), new Pen(Brushes.Black, 1), new Rect(r.Left, r.Top, r.Width, r.Height));
            }
            // The tracker is drawn here as plain text in a fixed box beside the point. OxyPlot.Wpf
            // shows a TrackerControl chosen through DefaultTrackerTemplate and TrackerDefinitions,
            // which this stub lacks.
            if (m_tracker != null && !string.IsNullOrEmpty(m_tracker.Text))
            {
                var text = new FormattedText(m_tracker.Text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface("Segoe UI"), 12, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                ScreenPoint p = m_tracker.Position;
                double x = Math.Max(0, Math.Min(p.X + 8, ActualWidth - text.Width - 8));
                double y = Math.Max(0, Math.Min(p.Y - text.Height - 12, ActualHeight - text.Height - 8));
                dc.DrawEllipse(null, new Pen(Brushes.Black, 1), new Point(p.X, p.Y), 3, 3);
                dc.DrawRectangle(new SolidColorBrush(Color.FromArgb(230, 255, 255, 225)), new Pen(Brushes.Black, 1), new Rect(x, y, text.Width + 8, text.Height + 4));
                dc.DrawText(text, new Point(x + 4, y + 2));
            }
        }

        private static OxyModifierKeys Modifiers()
        {
            ModifierKeys m = Keyboard.Modifiers;
            return ((m & ModifierKeys.Control) != 0 ? OxyModifierKeys.Control : OxyModifierKeys.None)
                | ((m & ModifierKeys.Shift) != 0 ? OxyModifierKeys.Shift : OxyModifierKeys.None)
                | ((m & ModifierKeys.Alt) != 0 ? OxyModifierKeys.Alt : OxyModifierKeys.None);
        }

        private ScreenPoint Position(MouseEventArgs e)
        {
            Point p = e.GetPosition(this);
            return new ScreenPoint(p.X, p.Y);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Handled || Model == null)
                return;
            Focus();
            CaptureMouse();
            // XButton1 and XButton2 are passed on as Middle here. OxyPlot.Wpf maps them to
            // OxyMouseButton.XButton1 and XButton2.
            OxyMouseButton b = e.ChangedButton == MouseButton.Left ? OxyMouseButton.Left
                : e.ChangedButton == MouseButton.Right ? OxyMouseButton.Right : OxyMouseButton.Middle;
            e.Handled = ActualController.HandleMouseDown(this, new OxyMouseDownEventArgs
            {
                ChangedButton = b,
                ClickCount = e.ClickCount,
                Position = Position(e),
                ModifierKeys = Modifiers()
            });
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Handled || Model == null)
                return;
            e.Handled = ActualController.HandleMouseMove(this, new OxyMouseEventArgs { Position = Position(e), ModifierKeys = Modifiers() });
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            ReleaseMouseCapture();
            if (e.Handled || Model == null)
                return;
            e.Handled = ActualController.HandleMouseUp(this, new OxyMouseEventArgs { Position = Position(e), ModifierKeys = Modifiers() });
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (!e.Handled && Model != null)
                e.Handled = ActualController.HandleMouseEnter(this, new OxyMouseEventArgs { Position = Position(e), ModifierKeys = Modifiers() });
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (!e.Handled && Model != null)
                e.Handled = ActualController.HandleMouseLeave(this, new OxyMouseEventArgs { Position = Position(e), ModifierKeys = Modifiers() });
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (e.Handled || Model == null)
                return;
            e.Handled = ActualController.HandleMouseWheel(this, new OxyMouseWheelEventArgs { Delta = e.Delta, Position = Position(e), ModifierKeys = Modifiers() });
        }
    }

    /// <summary>Exports a plot to a bitmap: the model of the view whose render canvas is given, drawn at Width x Height.</summary>
    public class PngExporter
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public OxyColor Background { get; set; }
        public double Resolution { get; set; } = 96;

        /// <summary>
        /// This stub takes the view or its render canvas and draws that view's model, falling back
        /// to a screenshot of any other visual. OxyPlot.Wpf's PngExporter takes the IPlotModel
        /// itself in ExportToBitmap and Export.
        /// </summary>
        public BitmapSource ExportToBitmap(Visual visual)
        {
            PlotView view = visual as PlotView ?? (visual as FrameworkElement)?.Parent as PlotView;
            PlotModel model = view?.ActualModel;
            if (model != null)
            {
                BitmapSource image = SkiaPlot.RenderToBitmapSource(model, Math.Max(1, Width), Math.Max(1, Height), Background, Resolution / 96);
                // The export laid the model out at its own size; the view lays it out again at its own.
                view.InvalidatePlot(false);
                return image;
            }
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
