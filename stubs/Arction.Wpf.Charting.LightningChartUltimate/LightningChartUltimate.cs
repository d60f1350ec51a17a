// Stand-in for Arction's LightningChart WPF control (a commercial 3D renderer that no registry
// serves). Only the types and members that 028's 3D view calls, written from those calls: they keep
// the values given and draw nothing. 028 shows the control only when its chart licence activates,
// which it never does here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using Arction.Wpf.Charting.Titles;
using Arction.Wpf.Charting.Views.View3D;

namespace Arction.Wpf.Charting
{
    public enum RendererDeviceType { Auto, HardwareOnlyD9, HardwareOnlyD11, SoftwareOnlyD9, SoftwareOnlyD11 }
    public enum ErrorType { Unknown, ChartEngineInitializationFailed }
    public enum ColorTheme { Dark, LightGray, White }
    public enum Axis3DBinding { Primary, Secondary }
    public enum MouseOverHighlight { None, Simple, Blink }
    public enum PaletteType { Uniform, Gradient }
    public enum SurfaceFillStyle { None, FromSurfacePoints, PalettedByY, PalettedByValue, BottomColors, Toned }
    public enum PointShape3D { Box, Sphere, Ellipsoid, Cylinder }

    public class ChartRenderOptions
    {
        public RendererDeviceType DeviceType { get; set; }
    }

    public class ChartOptions
    {
        public bool ThrowChartExceptions { get; set; }
    }

    public class Fill
    {
        public Color Color { get; set; }
        public Color GradientColor { get; set; }
    }

    /// <summary>What the chart reports of one start of its engine.</summary>
    public class EngineInitResult
    {
        public DateTime DateTime { get; set; }
        public RendererDeviceType DeviceType { get; set; }
        public bool Success { get; set; }
        public List<Exception> Exceptions { get; set; }
    }

    public partial class LightningChartUltimate : UserControl, IDisposable
    {
        public delegate void ChartErrorHandler(ErrorType errorType, string errorDescription, string details,
            LightningChartUltimate chart, object source, DateTime timeStamp);

        public event ChartErrorHandler ChartError;

        public ChartRenderOptions ChartRenderOptions { get; } = new ChartRenderOptions();
        public ChartOptions Options { get; } = new ChartOptions();
        public ChartTitle Title { get; } = new ChartTitle();
        public View3D View3D { get; } = new View3D();
        public ColorTheme ColorTheme { get; set; }
        public Fill ChartBackground { get; } = new Fill();

        private int _updates;

        public void BeginUpdate() { _updates++; }
        /// <summary>
        /// The count is kept but changes nothing here, since the stub draws nothing, whereas
        /// LightningChart holds back rendering between BeginUpdate and the matching EndUpdate.
        /// </summary>
        public void EndUpdate() { if (_updates > 0) _updates--; }

        /// <summary>
        /// Always gives a new empty list, as no engine is started here, whereas LightningChart
        /// reports its attempts to start the renderer.
        /// </summary>
        public List<EngineInitResult> GetLastEngineInitResults() { return new List<EngineInitResult>(); }

        /// <summary>The object under the mouse; nothing is drawn, so there is none.</summary>
        public object GetActiveMouseOverObject() { return null; }

        /// <summary>Nothing is drawn, so there is no image to write: the stand-in reports that.</summary>
        public void SaveToFile(string fileName) { throw new NotSupportedException("The chart stand-in draws nothing."); }
        public void SaveToStream(Stream stream) { throw new NotSupportedException("The chart stand-in draws nothing."); }

        /// <summary>
        /// Only drops the ChartError handlers, whereas LightningChart's Dispose also frees the
        /// control's rendering resources.
        /// </summary>
        public void Dispose()
        {
            ChartError = null;
        }
    }

    public class Material3D
    {
        public Color AmbientColor { get; set; }
        public Color DiffuseColor { get; set; }
        public Color EmissiveColor { get; set; }
        public Color SpecularColor { get; set; }
        public float SpecularPower { get; set; }
    }

    public class PaletteStep
    {
        public double MaxValue { get; set; }
        public Color Color { get; set; }
    }

    public class ValueRangePalette
    {
        public PaletteType Type { get; set; }
        public double MinValue { get; set; }
        public List<PaletteStep> Steps { get; } = new List<PaletteStep>
        {
            new PaletteStep { Color = Colors.Blue }, new PaletteStep { Color = Colors.Green },
            new PaletteStep { Color = Colors.Yellow }, new PaletteStep { Color = Colors.Red },
        };
    }

    public class LineStyle
    {
        public Color Color { get; set; }
        public double Width { get; set; }
    }

    public struct SeriesPoint3D
    {
        public SeriesPoint3D(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public double X;
        public double Y;
        public double Z;
    }

    public struct SurfacePoint
    {
        public double X;
        public double Y;
        public double Z;
        public double Value;
        public object Tag;
    }
}

namespace Arction.Wpf.Charting.Titles
{
    public class ChartTitle
    {
        public bool Visible { get; set; } = true;
        public string Text { get; set; }
    }

    public class AxisTitle
    {
        public string Text { get; set; }
        public bool MouseInteraction { get; set; }
        public event System.Windows.Input.MouseEventHandler MouseOverOn;
        public event System.Windows.Input.MouseEventHandler MouseOverOff;

        /// <summary>Whether the point is over the title; nothing is drawn, so never.</summary>
        public bool IsMouseOver(int x, int y, bool useDpiAwareCoordinates) { return false; }

        internal void Clear()
        {
            MouseOverOn = null;
            MouseOverOff = null;
        }
    }
}

namespace Arction.Wpf.Charting.Axes
{
    public class FormatValueLabelEventArgs : EventArgs
    {
        public double Value { get; set; }
    }

    public class GridOptions
    {
        public bool Visible { get; set; } = true;
        public Color Color { get; set; }
    }

    public abstract class AxisBase
    {
        public delegate string FormatValueLabelEventHandler(object sender, FormatValueLabelEventArgs e);
        public event FormatValueLabelEventHandler FormatValueLabel;

        public AxisTitle Title { get; } = new AxisTitle();
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 10;
        public GridOptions MinorGrid { get; } = new GridOptions();
        public GridOptions MajorGrid { get; } = new GridOptions();
        public double AxisThickness { get; set; }
        public Color AxisColor { get; set; }
        public Color LabelsColor { get; set; }
        public bool MouseDragSnapToDiv { get; set; }
        public bool MouseScaling { get; set; }
        public bool MouseScrolling { get; set; }
        public MouseOverHighlight MouseHighlight { get; set; }
        public bool MouseInteraction { get; set; }
        public bool AutoFormatLabels { get; set; } = true;

        public void SetRange(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>Whether the point is over the axis; nothing is drawn, so never.</summary>
        public bool IsMouseOver(int x, int y, bool useDpiAwareCoordinates) { return false; }

        /// <summary>The label of a value: the handler's text, else the value.</summary>
        public string FormatValue(double value)
        {
            var h = FormatValueLabel;
            return h != null ? h(this, new FormatValueLabelEventArgs { Value = value }) : value.ToString();
        }
    }

    public enum AxisXLocation3D { NegativeYZ, PositiveYZ, NegativeYPositiveZ, PositiveYNegativeZ }
    public enum AxisYLocation3D { NegativeXNegativeZ, NegativeXPositiveZ, PositiveXNegativeZ, PositiveXPositiveZ }
    public enum AxisZLocation3D { NegativeYNegativeX, NegativeYPositiveX, PositiveYNegativeX, PositiveYPositiveX }

    public abstract class Axis3DBase : AxisBase
    {
    }

    public class AxisX3D : Axis3DBase
    {
        public AxisXLocation3D Location { get; set; }
    }

    public class AxisY3D : Axis3DBase
    {
        public AxisYLocation3D Location { get; set; }
    }

    public class AxisZ3D : Axis3DBase
    {
        public AxisZLocation3D Location { get; set; }
    }
}

namespace Arction.Wpf.Charting.Views
{
    public abstract class ViewBase
    {
    }
}

namespace Arction.Wpf.Charting.Views.View3D
{
    using Arction.Wpf.Charting.Axes;
    using Arction.Wpf.Charting.Series3D;

    public enum MouseButtonAction3D { None, Rotate, Pan, Zoom }

    public class ZoomPanOptions3D
    {
        public MouseButtonAction3D RightMouseButtonAction { get; set; }
        public double RotationSensitivity { get; set; } = 1;
    }

    public class LegendBox3D
    {
        public bool Visible { get; set; } = true;
    }

    public class FrameBox
    {
        public enum FrameBoxStyle { Off, AllEdges, GridToParallelepipedBlock }

        public FrameBoxStyle Style { get; set; }
        public System.Drawing.Color LineColor { get; set; }
    }

    public class Camera3D
    {
        public double MinimumViewDistance { get; set; }
        public double RotationX { get; set; }
        public double RotationY { get; set; }
        public double RotationZ { get; set; }
        public double ViewDistance { get; set; } = 100;
    }

    public class WallBase
    {
        public Material3D Material { get; } = new Material3D();
        public bool AutoHide { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Color GridStripColor1 { get; private set; }

        public void SetGridStripColor1(Color color) { GridStripColor1 = color; }
    }

    public class View3D : Arction.Wpf.Charting.Views.ViewBase
    {
        public delegate void CameraViewChangedHandler(Camera3D newCameraViewPoint, View3D view, LightningChartUltimate chart);

        public event CameraViewChangedHandler CameraViewChanged;

        private readonly WallBase[] _walls = { new WallBase(), new WallBase(), new WallBase(), new WallBase(), new WallBase(), new WallBase() };

        public AxisX3D XAxisPrimary3D { get; } = new AxisX3D();
        public AxisY3D YAxisPrimary3D { get; } = new AxisY3D();
        public AxisZ3D ZAxisPrimary3D { get; } = new AxisZ3D();
        public List<SurfaceMeshSeries3D> SurfaceMeshSeries3D { get; } = new List<SurfaceMeshSeries3D>();
        public List<SurfaceGridSeries3D> SurfaceGridSeries3D { get; } = new List<SurfaceGridSeries3D>();
        public List<PointLineSeries3D> PointLineSeries3D { get; } = new List<PointLineSeries3D>();
        public ZoomPanOptions3D ZoomPanOptions { get; } = new ZoomPanOptions3D();
        public LegendBox3D LegendBox { get; } = new LegendBox3D();
        public FrameBox FrameBox { get; } = new FrameBox();
        public Camera3D Camera { get; } = new Camera3D();
        public bool ClipContents { get; set; }

        public Axis3DBase[] GetAxes() { return new Axis3DBase[] { XAxisPrimary3D, YAxisPrimary3D, ZAxisPrimary3D }; }
        public WallBase[] GetWalls() { return _walls; }

        /// <summary>Tells the handlers that the camera moved (the stand-in's camera moves only when set).</summary>
        public void OnCameraViewChanged(LightningChartUltimate chart)
        {
            CameraViewChanged?.Invoke(Camera, this, chart);
        }
    }
}

namespace Arction.Wpf.Charting.Series3D
{
    using Arction.Wpf.Charting.Views.View3D;

    public enum ContourLineType3D { None, FastColorZones, FastPalettedByY, ColorLine }
    public enum SurfaceWireframeType3D { None, Wireframe, WireframePalettedByY, Dots }
    public enum SurfaceRenderingOrder { Opaque, Transparent }

    public abstract class SeriesBase3D : IDisposable
    {
        protected SeriesBase3D(View3D owner)
        {
            Owner = owner;
        }

        public View3D Owner { get; }
        public bool MouseInteraction { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Material3D Material { get; } = new Material3D();
        public Arction.Wpf.Charting.Titles.ChartTitle Title { get; } = new Arction.Wpf.Charting.Titles.ChartTitle();
        public MouseOverHighlight MouseHighlight { get; set; }

        public virtual void Dispose()
        {
        }
    }

    public class MouseTraceCellChangedEventArgs : EventArgs
    {
        public SurfaceSeries3DBase Series { get; set; }
        public int NewColumn { get; set; }
        public int NewRow { get; set; }
    }

    public abstract class SurfaceSeries3DBase : SeriesBase3D
    {
        private SurfacePoint[,] _data = new SurfacePoint[0, 0];

        protected SurfaceSeries3DBase(View3D owner) : base(owner) { }

        public event EventHandler<MouseTraceCellChangedEventArgs> MouseTraceCellChanged;

        public SurfacePoint[,] Data => _data;
        public int SizeX => _data.GetLength(0);
        public int SizeZ => _data.GetLength(1);
        public ValueRangePalette ContourPalette { get; } = new ValueRangePalette();
        public ContourLineType3D ContourLineType { get; set; }
        public SurfaceWireframeType3D WireframeType { get; set; }
        public SurfaceFillStyle Fill { get; set; } = SurfaceFillStyle.PalettedByY;
        public SurfaceRenderingOrder RenderingOrder { get; set; }
        public Color ToneColor { get; set; }
        public Color BaseColor { get; set; }
        public double FadeAway { get; set; }
        public double InitialValue { get; set; }

        public void SetSize(int sizeX, int sizeZ)
        {
            _data = new SurfacePoint[sizeX, sizeZ];
        }

        public double GetDataXValue(int column, int row) { return _data[column, row].X; }
        public double GetDataYValue(int column, int row) { return _data[column, row].Y; }
        public double GetDataZValue(int column, int row) { return _data[column, row].Z; }

        internal void ClearHandlers() { MouseTraceCellChanged = null; }
    }

    /// <summary>A surface of points that may lie anywhere; a new one holds the 2 x 2 points of a plane.</summary>
    public class SurfaceMeshSeries3D : SurfaceSeries3DBase
    {
        public SurfaceMeshSeries3D(View3D owner, Axis3DBinding xAxis, Axis3DBinding yAxis, Axis3DBinding zAxis)
            : base(owner)
        {
            SetSize(2, 2);
        }
    }

    public class SurfaceGridSeries3D : SurfaceSeries3DBase
    {
        public SurfaceGridSeries3D(View3D owner, Axis3DBinding xAxis, Axis3DBinding yAxis, Axis3DBinding zAxis)
            : base(owner) { }
    }

    public class PointStyle3D
    {
        public PointShape3D Shape3D { get; set; }
        public Size3D Size3D { get; } = new Size3D();
    }

    public class Size3D
    {
        public double Width { get; private set; }
        public double Height { get; private set; }
        public double Depth { get; private set; }

        public void SetValues(double width, double height, double depth)
        {
            Width = width; Height = height; Depth = depth;
        }
    }

    public class PointLineSeries3D : SeriesBase3D
    {
        private SeriesPoint3D[] _points = new SeriesPoint3D[0];

        public PointLineSeries3D(View3D owner, Axis3DBinding xAxis, Axis3DBinding yAxis, Axis3DBinding zAxis)
            : base(owner) { }

        public SeriesPoint3D[] Points => _points;
        public PointStyle3D PointStyle { get; } = new PointStyle3D();
        public LineStyle LineStyle { get; } = new LineStyle();
        public bool LineVisible { get; set; } = true;
        public bool PointsVisible { get; set; } = true;
        /// <summary>
        /// Fixed at -1 in this stub, as no hit test ever runs, whereas LightningChart sets it to
        /// the point found under the mouse.
        /// </summary>
        public int LastMouseHitTestIndex { get; } = -1;

        /// <summary>
        /// The invalidate argument is ignored here, whereas in LightningChart passing true asks the
        /// chart to redraw with the new points.
        /// </summary>
        public void AddPoints(SeriesPoint3D[] points, bool invalidate)
        {
            var all = new SeriesPoint3D[_points.Length + points.Length];
            _points.CopyTo(all, 0);
            points.CopyTo(all, _points.Length);
            _points = all;
        }

        public void Clear()
        {
            _points = new SeriesPoint3D[0];
        }
    }
}

namespace Arction.Wpf.Charting.Series { internal static class NamespaceMarker { } }
namespace Arction.Wpf.Charting.SeriesXY { internal static class NamespaceMarker { } }
namespace Arction.Wpf.Charting.Markers { internal static class NamespaceMarker { } }
namespace Arction.Wpf.Charting.Annotations { internal static class NamespaceMarker { } }
namespace Arction.Wpf.Charting.Views.ViewLinearGauge { internal static class NamespaceMarker { } }
