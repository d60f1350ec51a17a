/*
 * Hosts a 3D chart whose series come from the view model and adds a flat, adjustable water plane
 * to them. On Loaded, InitControl reads the renderer and error settings from the registry, styles
 * the view and attaches the mouse, camera and error handlers. Each time the data context is set,
 * CreateChart disposes the old series, has the view model build new ones, and lays the water plane
 * over the current axis ranges. Mouse handlers write coordinates into LabelPositions and detect
 * right-clicks on the axes for the view model's axis menu. ChartError walks through the untried
 * renderer device types and disposes the control when none is left, and Dispose detaches
 * everything and disposes the chart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using VisualLibrary;
using Arction.Wpf.Charting;
using Arction.Wpf.Charting.Axes;
using Arction.Wpf.Charting.Titles;
using Arction.Wpf.Charting.Series3D;
using Arction.Wpf.Charting.Views.View3D;
using Arction.Wpf.Charting.Views;
using BrineLia;
using System.IO;
using System.Threading;
using System.Windows.Threading;

namespace ORV.Controls.Chart3D_LightningChart
{
    /// <summary>
    /// Interaction logic for Chartd3DLightningChartControl.xaml
    /// </summary>
    public partial class Chartd3DLightningChartControl : UserControl, IDisposable
    {
        /// <summary>
        /// Text of the coordinates under the mouse, written by chartControl_MouseMove and
        /// item_MouseTraceCellChanged and cleared when nothing is under the cursor. It is backed by
        /// a dependency property, so bindings see each change.
        /// </summary>
        public string LabelPositions
        {
            get { return (string)GetValue(LabelPositionsProperty); }
            set { SetValue(LabelPositionsProperty, value); }
        }
        /// <summary>
        /// Registered with String.Empty as the default, so the label starts blank rather than null.
        /// </summary>
        public static readonly DependencyProperty LabelPositionsProperty =
            DependencyProperty.Register("LabelPositions", typeof(string), typeof(Chartd3DLightningChartControl), new UIPropertyMetadata(String.Empty));

        #region Variables
        /// <summary>
        /// Null whenever DataContext is not a Chart3DLightningChartVM, which is why most handlers
        /// check it before use.
        /// </summary>
        public Chart3DLightningChartVM VMContext
        {
            get
            {
                return DataContext as Chart3DLightningChartVM;
            }
        }
        /// <summary>
        /// Captured in the constructor so that background threads can Send or Post work back to the
        /// UI thread that owns the WPF objects.
        /// </summary>
        protected SynchronizationContext syncContext { get; set; }
        /// <summary>
        /// Recreated by AddWave on every CreateChart and stays null until the first one. It is
        /// excluded when the mouse handlers toggle series interaction.
        /// </summary>
        public Arction.Wpf.Charting.Series3D.SurfaceMeshSeries3D m_waterSurface { get; set; }
        /// <summary>
        /// Set at the start of InitControl so a repeated Loaded event does not attach the handlers
        /// twice. Because it is set first, an initialization that throws part-way is not retried.
        /// </summary>
        bool isInit;
        /// <summary>
        /// View model state from the last CreateChart. It is compared with the new state so the
        /// hollow-data check only runs when the state changes.
        /// </summary>
        private Chart3DState _lastState;
        /// <summary>
        /// Supplies PixelSize, which scales the mouse position before the axis hit tests in
        /// chartControl_PreviewMouseDown.
        /// </summary>
        DawHelper helper = new DawHelper();
        /// <summary>
        /// Cleared either when the hollow-data message is shown or on the first showing of the 3D
        /// tab, so the tab-shown check in ORVViewModel_PropertyChanged fires at most once.
        /// </summary>
        public bool _isFirstView = true;

        /// <summary>
        /// Records which renderer device types have been tried (true). All four start false;
        /// InitControl marks the configured one, and each engine-init failure in
        /// chartControl_ChartError marks one more until all are true.
        /// </summary>
        private Dictionary<RendererDeviceType, bool> _modeRenderes = new Dictionary<RendererDeviceType, bool>()
            {{RendererDeviceType.HardwareOnlyD9, false}, {RendererDeviceType.HardwareOnlyD11, false}, {RendererDeviceType.SoftwareOnlyD11, false}, {RendererDeviceType.SoftwareOnlyD9, false}};
        #endregion

        #region Построение интерфейса и инициализация
        /// <summary>
        /// Subscribes to Loaded for the one-time setup and to DataContextChanged for building the
        /// chart, so CreateChart can run before InitControl if the data context is set first.
        /// </summary>
        public Chartd3DLightningChartControl()
        {
            InitializeComponent();

            this.Loaded += Chartd3DLightningChartControl_Loaded;
            this.DataContextChanged += Chartd3DLightningChartControl_DataContextChanged;

            // Ensures the creating thread has a DispatcherSynchronizationContext, so syncContext
            // marshals onto this thread's dispatcher even when the current context is missing or
            // of another kind.
            if ((SynchronizationContext.Current == null) || !(SynchronizationContext.Current is DispatcherSynchronizationContext))
            {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
            }
            syncContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Вызывается при когда контрол полностью загружен. 
        /// В данном методе нужно выполнять те действия, для которых необходим готовый контрол. В конструкторе или класса Loaded обычно использовать этот метод.
        /// </summary>
        void InitControl()
        {
            if (isInit)
                return;

            isInit = true;

            // Each key has a default that is used when the registry value is missing and is
            // written back when the stored value is invalid.
            var typeAccelerationRegKey = "TypeOfAccelerationDX";
            var typeAcceleration = "Hardware";
            var versionDXRegKey = "TypeOfDirectXVersion";
            var versionDX = "9";
            var throwExceptionRegKey = "ThrowException3DChart";
            var throwException = "False";

            //Type Acceleration
            RegHelpers.ReadRegistryString(Chart3DLightningChartVM.RegMain, typeAccelerationRegKey, ref typeAcceleration, typeAcceleration);
            // The value is compared trimmed and case-insensitively; anything other than hardware
            // or software is replaced by Hardware and saved, so the next start reads a valid
            // value.
            if ((typeAcceleration.ToLowerInvariant().Trim() != "hardware") && (typeAcceleration.ToLowerInvariant().Trim() != "software"))
            {
                typeAcceleration = "Hardware";
                RegHelpers.SaveRegistryString(Chart3DLightningChartVM.RegMain, typeAccelerationRegKey, typeAcceleration);
            }
            //Version DirectX
            RegHelpers.ReadRegistryString(Chart3DLightningChartVM.RegMain, versionDXRegKey, ref versionDX, versionDX);
            // Only the trimmed strings "9" and "11" are accepted; anything else is reset to "9"
            // and saved.
            if ((versionDX.Trim() != "9") && (versionDX.Trim() != "11"))
            {
                versionDX = "9";
                RegHelpers.SaveRegistryString(Chart3DLightningChartVM.RegMain, versionDXRegKey, versionDX);
            }
            //Throw Exception to Thread
            RegHelpers.ReadRegistryString(Chart3DLightningChartVM.RegMain, throwExceptionRegKey, ref throwException, throwException);
            // Accepts true or false in any case; any other text is reset to False and saved.
            if ((throwException.Trim().ToLowerInvariant() != "false") && (throwException.Trim().ToLowerInvariant() != "true"))
            {
                throwException = "False";
                RegHelpers.SaveRegistryString(Chart3DLightningChartVM.RegMain, throwExceptionRegKey, throwException);
            }

            // Combines the two settings into one device type, for example Software with 11 gives
            // SoftwareOnlyD11, and Hardware with 9 gives HardwareOnlyD9.
            if (typeAcceleration.ToLowerInvariant().Trim() == "hardware")
            {
                if (versionDX.Trim() == "9")
                    chartControl.ChartRenderOptions.DeviceType = RendererDeviceType.HardwareOnlyD9;
                else
                    chartControl.ChartRenderOptions.DeviceType = RendererDeviceType.HardwareOnlyD11;
            }
            else
            {
                if (versionDX.Trim() == "9")
                    chartControl.ChartRenderOptions.DeviceType = RendererDeviceType.SoftwareOnlyD9;
                else
                    chartControl.ChartRenderOptions.DeviceType = RendererDeviceType.SoftwareOnlyD11;
            }
            // Marks the configured device as tried so the fallback in chartControl_ChartError
            // moves on to the other types instead of retrying it.
            if (_modeRenderes.Keys.Contains(chartControl.ChartRenderOptions.DeviceType))
                _modeRenderes[chartControl.ChartRenderOptions.DeviceType] = true;
            else
                _modeRenderes.Add(chartControl.ChartRenderOptions.DeviceType, true);


            // Chart exceptions are only thrown when the registry says so; otherwise failures are
            // reported through ChartError, which is attached right after.
            if (throwException.Trim().ToLowerInvariant() == "true")
                chartControl.Options.ThrowChartExceptions = true;
            chartControl.ChartError += new LightningChartUltimate.ChartErrorHandler(chartControl_ChartError);

            chartControl.Title.Visible = false;
            // The right button is given no camera action because right-clicks on the axes open the
            // axis menu in chartControl_PreviewMouseDown.
            chartControl.View3D.ZoomPanOptions.RightMouseButtonAction = MouseButtonAction3D.None;
            chartControl.View3D.ZoomPanOptions.RotationSensitivity = 0.5d;
            chartControl.View3D.LegendBox.Visible = false;
            chartControl.ColorTheme = ColorTheme.LightGray;

            // All walls are made invisible with transparent materials, leaving only the frame box
            // and the axes as the visible outline.
            foreach (WallBase wallbase in chartControl.View3D.GetWalls())
            {
                wallbase.Material.AmbientColor = System.Windows.Media.Colors.Transparent;
                wallbase.Material.DiffuseColor = System.Windows.Media.Colors.Transparent;
                wallbase.Material.EmissiveColor = System.Windows.Media.Colors.Transparent;
                wallbase.Material.SpecularColor = System.Windows.Media.Colors.Transparent;
                wallbase.SetGridStripColor1(System.Windows.Media.Colors.Black);
                wallbase.AutoHide = false;
                wallbase.Visible = false;
            }

            chartControl.View3D.FrameBox.Style = Arction.Wpf.Charting.Views.View3D.FrameBox.FrameBoxStyle.GridToParallelepipedBlock;
            chartControl.View3D.FrameBox.LineColor = System.Drawing.Color.Gray;
            chartControl.View3D.Camera.MinimumViewDistance = 1d;

            chartControl.View3D.ClipContents = true;

            // Axis dragging, scaling, scrolling and highlighting are turned off. Since
            // AutoFormatLabels is false, every value label goes through axis_FormatValueLabel.
            foreach (Axis3DBase axisBase in chartControl.View3D.GetAxes())
            {
                axisBase.MinorGrid.Visible = false;
                axisBase.MajorGrid.Color = System.Windows.Media.Colors.Black;
                axisBase.AxisThickness = 0.1d;
                axisBase.AxisColor = System.Windows.Media.Colors.Gray;
                axisBase.LabelsColor = System.Windows.Media.Colors.Black;
                axisBase.MouseDragSnapToDiv = false;
                axisBase.MouseScaling = false;
                axisBase.MouseScrolling = false;
                axisBase.MouseHighlight = MouseOverHighlight.None;
                axisBase.MouseInteraction = false;
                axisBase.Title.MouseInteraction = false;
                axisBase.AutoFormatLabels = false;
                axisBase.FormatValueLabel += new Arction.Wpf.Charting.Axes.AxisBase.FormatValueLabelEventHandler(axis_FormatValueLabel);

                // Title hover shows or hides ToolTipAxes.
                axisBase.Title.MouseOverOn += new MouseEventHandler(Axis_MouseOverOn);
                axisBase.Title.MouseOverOff += new MouseEventHandler(Axis_MouseOverOff);
            }
            // Mouse interaction is switched back on only for the three primary axis titles after
            // the loop, so their hover events can fire while the axes themselves stay inert.
            chartControl.View3D.XAxisPrimary3D.Title.MouseInteraction = true;
            chartControl.View3D.ZAxisPrimary3D.Title.MouseInteraction = true;
            chartControl.View3D.YAxisPrimary3D.Title.MouseInteraction = true;

            // Every camera change repositions the axes through AxisLocations.
            chartControl.View3D.CameraViewChanged += View3D_CameraViewChanged;


            // Only a solid background color can be copied into the chart background; any other
            // brush, or no brush, falls back to white for both the color and the gradient color.
            if (Background is SolidColorBrush)
            {
                var color = ((SolidColorBrush)Background).Color;
                chartControl.ChartBackground.Color = color;
                chartControl.ChartBackground.GradientColor = color;
            }
            else
            {
                chartControl.ChartBackground.Color = System.Windows.Media.Colors.White;
                chartControl.ChartBackground.GradientColor = System.Windows.Media.Colors.White;
            }

            chartControl.MouseMove += new MouseEventHandler(chartControl_MouseMove);
            chartControl.PreviewMouseDown += new MouseButtonEventHandler(chartControl_PreviewMouseDown);
            chartControl.PreviewMouseUp += new MouseButtonEventHandler(chartControl_PreviewMouseUp);

            // The global mouse hook only runs while the axis context menu is open; Opened starts
            // it and Closed stops it.
            MouseHook.MouseAction += MouseHook_MouseAction;
            ContextMenuAxes.Opened += ContextMenuAxes_Opened;
            ContextMenuAxes.Closed += ContextMenuAxes_Closed;
        }

        /// <summary>
        /// Сохранить 3D график как изображение в формате PNG
        /// </summary>
        /// <param name="fileName"></param>
        public void SaveAsPng(string fileName)
        {
            // Writes the chart image straight to the given file through the chart's own
            // SaveToFile.
            chartControl.SaveToFile(fileName);
        }

        /// <summary>
        /// Скопировать 3D график в буфер обмена в формате PNG
        /// </summary>
        public void Copy2ClipboardAsPNG()
        {
            // Uses the BitmapSource built by makeImgeSource.
            Clipboard.SetImage(makeImgeSource());
        }

        /// <summary>
        /// Метод возвращает BitmapSource для 3D хартов
        /// </summary>
        /// <returns></returns>
        public BitmapSource makeImgeSource()
        {
            // The chart writes its image into a new memory stream. The position is rewound to 0
            // before EndInit so the BitmapImage decodes from the start of the data instead of from
            // its end.
            BitmapImage myImage = new BitmapImage();
            myImage.BeginInit();
            myImage.StreamSource = new System.IO.MemoryStream();
            chartControl.SaveToStream(myImage.StreamSource);
            myImage.StreamSource.Position = 0;
            myImage.EndInit();
            return myImage;
        }
        #endregion

        /// <summary>
        /// Does nothing when the data context is not the expected view model. Within one
        /// BeginUpdate and EndUpdate batch it tears down the old series, lets the view model create
        /// new ones on View3D and adds the water plane, and then decides whether to show the
        /// hollow-data message.
        /// </summary>
        private void CreateChart()
        {
            if (VMContext != null)
            {
                chartControl.BeginUpdate();

                // The trace handler is removed before each series is disposed. The previous water
                // plane is in this collection too, so it is disposed here as well.
                foreach (SurfaceMeshSeries3D item in chartControl.View3D.SurfaceMeshSeries3D)
                {
                    item.MouseTraceCellChanged -= item_MouseTraceCellChanged;
                    item.Dispose();
                }
                foreach (PointLineSeries3D item in chartControl.View3D.PointLineSeries3D)
                {
                    item.Dispose();
                }
                chartControl.View3D.SurfaceMeshSeries3D.Clear();
                chartControl.View3D.PointLineSeries3D.Clear();
                // The view model populates View3D; the surfaces it adds are then hooked for cell
                // tracing in the next loop.
                VMContext.CreateSeries(chartControl.View3D);
                foreach (SurfaceMeshSeries3D item in chartControl.View3D.SurfaceMeshSeries3D)
                {
                    item.MouseTraceCellChanged += item_MouseTraceCellChanged;
                }
                // Must follow CreateSeries because AddWave reads the axis ranges to size the plane
                // and the slider. It runs after the trace subscriptions, so the water plane gets
                // no trace handler.
                AddWave();
                chartControl.EndUpdate();
                // On the first build _lastState is null, so the check always runs; later it runs
                // only when CompareFromMessage reports a change in state.
                if (_lastState == null || !_lastState.CompareFromMessage(VMContext.State))
                    CheckShowMessageHollowData();
                _lastState = VMContext.State;
            }
        }
        
        /// <summary>
        /// Runs only when settings are hidden, the message has not been disabled, and the 3D chart
        /// is the active mode or tab (or there is no main view model). It waits on a background
        /// thread until the window is loaded, then shows the message on the UI thread if any
        /// surface has hollow data with a result type other than GA.
        /// </summary>
        public void CheckShowMessageHollowData()
        {
            if (VMContext == null)
                return;
            if (!VMContext.IsShowSettings && !VMContext.IsDisabledMessage3DHollowData)
                if (VMContext.OrvVM == null || VMContext.OrvVM.Mode == MainWindowMode.Chart3D || VMContext.OrvVM.Is3DTabShown)
                {
                    //Так как при первичном создании 2D Chart2D ещё отсутствуют все ссылки на Окно, в которое будет показано сообщения (диалоговое окно). 
                    //Приходится опрашивать окно на его состояние загрузки.
                    var wnd = Window.GetWindow(this);
                    // No window means the control is not in a visual tree yet, so nothing is
                    // shown.
                    if (wnd != null)
                    {
                        // Read on the UI thread. If the window is already loaded, the wait loop is
                        // skipped and the message check is posted immediately.
                        Boolean windowIsLoaded = wnd.IsLoaded;
                        new Thread(() =>
                        {
                            while (!windowIsLoaded) //Произодим ожидание полной загрузки окна.
                            {
                                Thread.Sleep(200);
                                // Send blocks until the UI thread has read IsLoaded, because the
                                // window may only be touched from its own thread. The poll repeats
                                // every 200 ms.
                                syncContext.Send(_ =>
                                {
                                    windowIsLoaded = wnd.IsLoaded;
                                }, null);
                            }
                            // Post queues the final check asynchronously, so the surfaces are
                            // examined on the UI thread as they are when it runs.
                            syncContext.Post(_ =>
                            {
                                if (VMContext.Surfaces.Any(d => d.StateSettings.ResultTypeData != OResultData.ResultCompleteType.GA && d.StateSettings.IsContainsHollow))
                                {
                                    // Prevents the first-showing handler in
                                    // ORVViewModel_PropertyChanged from starting another check
                                    // after this message.
                                    _isFirstView = false;

                                    var message = WPFControls.CustomMessageBox.Show(
                                    string.Format(ORV.Properties.Resources.MessageGraphHollow, "3D"),
                                    VMContext.OrvVM.Title,
                                    WPFControls.CustomMessageBoxButtons.OKNotAsk,
                                    WPFControls.CustomMessageBoxImage.Information,
                                    WPFControls.CustomMessageBoxResult.OK,
                                    wnd);
                                    // Choosing OKNotAsk stores the opt-out on the view model, and
                                    // the guard at the top of this method then skips every later
                                    // check.
                                    if (message == WPFControls.CustomMessageBoxResult.OKNotAsk)
                                    {
                                        VMContext.IsDisabledMessage3DHollowData = true;
                                    }
                                }
                            }, null);
                        }).Start();
                    }
                }
        }

        /// <summary>
        /// Builds a 2×2 surface whose corners span the X and Z axis ranges, and places it at a
        /// height inside the Y range taken from VMContext.WaterZProc as a percentage. Requires a
        /// non-null VMContext, which CreateChart guarantees.
        /// </summary>
        private void AddWave()
        {

            m_waterSurface = new Arction.Wpf.Charting.Series3D.SurfaceMeshSeries3D(chartControl.View3D, Axis3DBinding.Primary, Axis3DBinding.Primary, Axis3DBinding.Primary);
            chartControl.View3D.SurfaceMeshSeries3D.Add(m_waterSurface);
            m_waterSurface.Title.Text = "Water";
            m_waterSurface.WireframeType = SurfaceWireframeType3D.None;
            m_waterSurface.ContourLineType = ContourLineType3D.None;
            m_waterSurface.FadeAway = 0d;
            m_waterSurface.Material.SpecularPower = 25f;
            m_waterSurface.ToneColor = System.Windows.Media.Color.FromArgb(50, 70, 175, 255);

            // With the visibility flag off, the Fill is None and the plane is drawn without fill.
            m_waterSurface.Fill = (VMContext != null && VMContext.IsWaterLevelVisisble) ? SurfaceFillStyle.BottomColors : SurfaceFillStyle.None;

            // Two by two nodes are enough for a flat rectangle; the four assignments below put
            // them at the corners of the X by Z rectangle.
            m_waterSurface.SetSize(2, 2);

            m_waterSurface.Data[0, 0].X = chartControl.View3D.XAxisPrimary3D.Minimum;
            m_waterSurface.Data[0, 0].Z = chartControl.View3D.ZAxisPrimary3D.Minimum;
            m_waterSurface.Data[0, 0].Y = 0d;

            m_waterSurface.Data[0, 1].X = chartControl.View3D.XAxisPrimary3D.Minimum;
            m_waterSurface.Data[0, 1].Z = chartControl.View3D.ZAxisPrimary3D.Maximum;
            m_waterSurface.Data[0, 1].Y = 0d;

            m_waterSurface.Data[1, 0].X = chartControl.View3D.XAxisPrimary3D.Maximum;
            m_waterSurface.Data[1, 0].Z = chartControl.View3D.ZAxisPrimary3D.Minimum;
            m_waterSurface.Data[1, 0].Y = 0d;

            m_waterSurface.Data[1, 1].X = chartControl.View3D.XAxisPrimary3D.Maximum;
            m_waterSurface.Data[1, 1].Z = chartControl.View3D.ZAxisPrimary3D.Maximum;
            m_waterSurface.Data[1, 1].Y = 0d;

            // The slider range is the Y axis range shrunk by 0.001 at each end.
            double minValue = chartControl.View3D.YAxisPrimary3D.Minimum + .001d;
            double maxValue = chartControl.View3D.YAxisPrimary3D.Maximum - .001d;

            // Maps the percentage into the shrunk range. For example, with Y from 0 to 100 and
            // WaterZProc 25: min 0.001, max 99.999, so the level is 25·99.998/100 + 0.001 =
            // 25.0005.
            double waterPeriod = (VMContext.WaterZProc * (maxValue - minValue) / 100) + minValue;

            // Minimum and Maximum are set before Value so WPF does not coerce the new value into
            // the previous range. The level is applied through InitialValue, while the node Y
            // values stay 0.
            waterSlide.Minimum = minValue;
            waterSlide.Maximum = maxValue;
            m_waterSurface.InitialValue = waterPeriod;
            waterSlide.Value = waterPeriod;
        }

        private string axis_FormatValueLabel(object sender, Arction.Wpf.Charting.Axes.FormatValueLabelEventArgs e)
        {
            // The format string comes from StringHelpers.GetStringFormatForValues for the label's
            // own value, with 0 and 16 passed as its other arguments.
            return e.Value.ToString(BrineLia.StringHelpers.GetStringFormatForValues(e.Value, 0, 16));
        }

        #region Ошибки

        /// <summary>
        /// Every error is traced. Only ChartEngineInitializationFailed triggers the renderer
        /// fallback, where each call uses up one untried device type.
        /// </summary>
        private void chartControl_ChartError(ErrorType errorType, string errorDescription, string details, LightningChartUltimate chart, object source, DateTime timeStamp)
        {
            System.Diagnostics.Trace.TraceError(string.Format("{0} - \"{1}\", ({2})", errorType, errorDescription, details));

            #region В случае если тип ошибки - отсутствие поддержки 3D акселератора
            if (errorType == ErrorType.ChartEngineInitializationFailed)
            {
                var engineInitResults = chart.GetLastEngineInitResults();
                // Logs one line for each recorded init attempt, joining its exception messages
                // with "; " when there are any.
                foreach (var item in engineInitResults)
                {
                    var descriptionException = new StringBuilder();
                    if (item.Exceptions != null)
                    {
                        foreach (var exception in item.Exceptions)
                        {
                            descriptionException.Append(string.Format("{0}; ", exception.Message));
                        }
                    }
                    System.Diagnostics.Trace.TraceInformation(string.Format("{0} - {1}, Success={2}, Description={3}", item.DateTime, item.DeviceType, item.Success, descriptionException.ToString().Trim()));
                }

                // When every device type has been tried, the chart is disposed and removed from
                // gridBase, leaving the control empty instead of retrying.
                if (_modeRenderes.Values.All(v => v == true))
                {
                    System.Diagnostics.Trace.TraceError("All mode render create failed. 3D chart will to disposed.");
                    Dispose();
                    gridBase.Children.Clear();
                    return;
                }

                // Picks the first untried entry the enumeration yields and switches the chart to
                // it. The break stops the loop after one successful switch, so only one new type
                // is tried per error.
                foreach (var mode in _modeRenderes)
                {
                    if (!mode.Value)
                    {
                        // Marked before the switch, so a type whose assignment throws still counts
                        // as tried and is not picked again.
                        _modeRenderes[mode.Key] = true;
                        try
                        {
                            System.Diagnostics.Trace.TraceInformation(string.Format("Mode activated: {0}",mode.Key.ToString()));
                            chartControl.ChartRenderOptions.DeviceType = mode.Key;
                            break;
                        }
                        catch (Exception ex)
                        {
                            // An exception from the assignment is only traced, and the loop goes
                            // on to the next untried type.
                            System.Diagnostics.Trace.TraceInformation(string.Format("{0}: \r{1}", ex.Message, ex.StackTrace));
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Управление легендой

        private void ContextMenuAxes_Closed(object sender, EventArgs e)
        {
            MouseHook.stop();
        }

        private void ContextMenuAxes_Opened(object sender, EventArgs e)
        {
            MouseHook.Start(true);
        }

        /// <summary>
        /// The hook reports clicks anywhere. Closing goes through the view model flag rather than
        /// the menu itself, and only when the menu is open and the mouse is not over it.
        /// </summary>
        private void MouseHook_MouseAction(object sender, MouseHookEventArgs e)
        {
            //если произошел клик левой или правой кнопкой вне контестного меню, то закрыть меню
            if (e.Msg == 0x0201 || e.Msg == 0x0204) //WM_LBUTTONDOWN=0x0201 or WM_RBUTTONDOWN=0x0204
            {
                if (!ContextMenuAxes.IsMouseOver && VMContext != null && VMContext.IsOpenMenuAxis)
                    VMContext.IsOpenMenuAxis = false;
            }
        }

        /// <summary>
        /// Escape closes an open axis menu through the view model flag and is marked handled so it
        /// goes no further.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (ContextMenuAxes.IsOpen && e.Key == Key.Escape)
            {
                if (VMContext != null && VMContext.IsOpenMenuAxis)
                    VMContext.IsOpenMenuAxis = false;

                e.Handled = true;
            }
        }
        #endregion

        #region Обработчики контрола
        /// <summary>
        /// Initialization errors are traced and swallowed so the load does not fail. Because isInit
        /// is already set, a failed InitControl is not attempted again.
        /// </summary>
        private void Chartd3DLightningChartControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                InitControl();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(string.Format("{0}, {1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Passes the new camera straight to AxisLocations.
        /// </summary>
        void View3D_CameraViewChanged(Camera3D newCameraViewPoint, View3D view, Arction.Wpf.Charting.LightningChartUltimate chart)
        {
            AxisLocations(newCameraViewPoint, view, chart);
        }

        /// <summary>
        /// AxisLocationsOnCameraChanged
        /// </summary>
        /// <param name="newCameraViewPoint"></param>
        /// <param name="view"></param>
        /// <param name="chart"></param>
        void AxisLocations(Camera3D newCameraViewPoint, View3D view, LightningChartUltimate chart)
        {
            chart.BeginUpdate();
            double rotationX = newCameraViewPoint.RotationX;
            double rotationY = newCameraViewPoint.RotationY;
            double rotationZ = newCameraViewPoint.RotationZ; //не используется
            bool topFrame = false;
            bool isNegative = false;

            // Exactly 90 or -90 for RotationY falls into the else branches, since the tests are
            // strict.
            if (rotationX > 0.0)
            {
                topFrame = true;
                if (rotationY < 90 && rotationY > -90)
                {
                    view.XAxisPrimary3D.Location = AxisXLocation3D.NegativeYZ;
                }
                else
                {
                    view.XAxisPrimary3D.Location = AxisXLocation3D.PositiveYZ;
                }
            }
            else
            {
                if (rotationY < 90 && rotationY > -90)
                {
                    view.XAxisPrimary3D.Location = AxisXLocation3D.NegativeYPositiveZ;
                }
                else
                {
                    view.XAxisPrimary3D.Location = AxisXLocation3D.PositiveYNegativeZ;
                }
            } //end of X axis.

            // For example, RotationY = 100 lands in the (90, 135] band and gives
            // PositiveXNegativeZ, while RotationY = -30 lands in the last band and also gives
            // PositiveXNegativeZ.
            if (Math.Abs(rotationY) > 135)
            {
                view.YAxisPrimary3D.Location = rotationY >= 0.0 ? AxisYLocation3D.PositiveXPositiveZ : AxisYLocation3D.NegativeXPositiveZ;
            }
            else if (Math.Abs(rotationY) > 90)
            {
                view.YAxisPrimary3D.Location = rotationY >= 0.0 ? AxisYLocation3D.PositiveXNegativeZ : AxisYLocation3D.NegativeXNegativeZ;
            }
            else if (Math.Abs(rotationY) > 45)
            {
                view.YAxisPrimary3D.Location = rotationY >= 0.0 ? AxisYLocation3D.NegativeXPositiveZ : AxisYLocation3D.PositiveXPositiveZ;
            }
            else
            {
                view.YAxisPrimary3D.Location = rotationY >= 0.0 ? AxisYLocation3D.NegativeXNegativeZ : AxisYLocation3D.PositiveXNegativeZ;
            } //end of Y axis

            // The two corners listed here decide which X side the Z axis takes. For example, with
            // RotationX 20 and RotationY -30 the axes end up at NegativeYZ, PositiveXNegativeZ and
            // NegativeYNegativeX.
            isNegative = view.YAxisPrimary3D.Location == AxisYLocation3D.NegativeXPositiveZ || view.YAxisPrimary3D.Location == AxisYLocation3D.PositiveXNegativeZ;

            if (topFrame)
            {
                view.ZAxisPrimary3D.Location = isNegative ? AxisZLocation3D.NegativeYNegativeX : AxisZLocation3D.NegativeYPositiveX;
            }
            else
            {
                view.ZAxisPrimary3D.Location = isNegative ? AxisZLocation3D.PositiveYNegativeX : AxisZLocation3D.PositiveYPositiveX;
            } //end of Z axis
            chart.EndUpdate();
        }

        /// <summary>
        /// Moves the PropertyChanged subscriptions from the old view model and its OrvVM to the new
        /// one, then rebuilds the chart. Both view models must have a non-null OrvVM here. A null
        /// new context leaves the chart as it is.
        /// </summary>
        void Chartd3DLightningChartControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {       
            var oldDContext = e.OldValue as Chart3DLightningChartVM;
            if (oldDContext != null)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method.
                oldDContext.OrvVM.PropertyChanged -= new PropertyChangedEventHandler(ORVViewModel_PropertyChanged);
                oldDContext.PropertyChanged -= new PropertyChangedEventHandler(dContext_PropertyChanged);
            }
            var dContext = e.NewValue as Chart3DLightningChartVM;
            if (dContext != null)
            {
                dContext.PropertyChanged += new PropertyChangedEventHandler(dContext_PropertyChanged);
                dContext.OrvVM.PropertyChanged += new PropertyChangedEventHandler(ORVViewModel_PropertyChanged);

                CreateChart();
                
            }
        }

        /// <summary>
        /// Ignored until AddWave has created the plane. It converts the slider value back into the
        /// percentage stored in WaterZProc; for example, with min 0.001, max 99.999 and value 50 it
        /// gives 49.999·100/99.998 ≈ 50.0.
        /// </summary>
        private void waterSlide_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (m_waterSurface != null)
            {
                chartControl.BeginUpdate();
                VMContext.WaterZProc = ((e.NewValue - waterSlide.Minimum) * 100) / (waterSlide.Maximum - waterSlide.Minimum);
                m_waterSurface.InitialValue = e.NewValue;
                chartControl.EndUpdate();
            }
        }

        /// <summary>
        /// Reacts only to the first time Is3DTabShown becomes true while _isFirstView is set. The
        /// flag is cleared before the thread starts, so repeated notifications start no more
        /// threads. After a 100 ms pause the check is posted back to the UI thread.
        /// </summary>
        private void ORVViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ORVViewModel vm = sender as ORVViewModel;
            var propName = Notify.GetPropertyName(() => vm.Is3DTabShown);
            if (vm != null && _isFirstView && e.PropertyName == propName 
                && vm.Is3DTabShown)
            {
                _isFirstView = false;
                new Thread(new ThreadStart(() => {
                    Thread.Sleep(100);
                    syncContext.Post(_ =>
                    {
                        CheckShowMessageHollowData();
                    }, null);
                })).Start();
            }
        }

        /// <summary>
        /// Routes by property name. DataCollection or "Model" rebuilds the chart.
        /// "CheckShowMessageHollowData" is used as a request to run that check.
        /// IsWaterLevelVisisble switches the plane's fill, which relies on m_waterSurface having
        /// been created by an earlier CreateChart.
        /// </summary>
        private void dContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Chart3DLightningChartVM dContext = sender as Chart3DLightningChartVM;

            var nameDataCollection = Notify.GetPropertyName(() => dContext.DataCollection);
            if (e.PropertyName == nameDataCollection ||
                e.PropertyName == "Model")
            {
                CreateChart();
            }
            else 
                if (e.PropertyName == "CheckShowMessageHollowData")
                {
                    CheckShowMessageHollowData();
                }
            else
            {
                var nameWaterLevelVisisble = Notify.GetPropertyName(() => dContext.IsWaterLevelVisisble);
                if (e.PropertyName == nameWaterLevelVisisble)
                {
                    chartControl.BeginUpdate();
                    m_waterSurface.Fill = (dContext != null && dContext.IsWaterLevelVisisble) ? SurfaceFillStyle.BottomColors : SurfaceFillStyle.None;
                    chartControl.EndUpdate();
                }
            }
        }
        #endregion

        #region Действия с мышкой

        /// <summary>
        /// Handles only point-line series: the point at LastMouseHitTestIndex is shown as X, Z, Y
        /// values labelled with the axis titles. An empty hit clears the label, and other hit
        /// objects leave it for item_MouseTraceCellChanged.
        /// </summary>
        private void chartControl_MouseMove(object sender, MouseEventArgs e)
        {
            chartControl.BeginUpdate();

            var activeMouseOverObject = chartControl.GetActiveMouseOverObject();
            if (activeMouseOverObject != null)
            {
                var pointLineSeries = activeMouseOverObject as PointLineSeries3D;
                if (pointLineSeries != null)
                {
                    var point = pointLineSeries.Points[pointLineSeries.LastMouseHitTestIndex];
                    LabelPositions = String.Format("{0}: {1}, {2}: {3}, {4}: {5}",
                                chartControl.View3D.XAxisPrimary3D.Title.Text, point.X,
                                chartControl.View3D.ZAxisPrimary3D.Title.Text, point.Z,
                                chartControl.View3D.YAxisPrimary3D.Title.Text, point.Y);

                }
            }
            else
                LabelPositions = "";
            chartControl.EndUpdate();
        }

        /// <summary>
        /// Reports the values of the surface cell now under the mouse, in the same X, Z, Y order
        /// and format as chartControl_MouseMove.
        /// </summary>
        void item_MouseTraceCellChanged(object sender, MouseTraceCellChangedEventArgs e)
        {
            if (e.Series != null)
            {
                LabelPositions = String.Format("{0}: {1}, {2}: {3}, {4}: {5}",
                                chartControl.View3D.XAxisPrimary3D.Title.Text, e.Series.GetDataXValue(e.NewColumn, e.NewRow),
                                chartControl.View3D.ZAxisPrimary3D.Title.Text, e.Series.GetDataZValue(e.NewColumn, e.NewRow),
                                chartControl.View3D.YAxisPrimary3D.Title.Text, e.Series.GetDataYValue(e.NewColumn, e.NewRow));
            }
        }

        /// <summary>
        /// While the axis menu is open, the release is swallowed. Otherwise it restores mouse
        /// interaction on every data series except the water plane, undoing what PreviewMouseDown
        /// switched off.
        /// </summary>
        private void chartControl_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (VMContext != null && VMContext.IsOpenMenuAxis)
            {
                e.Handled = true;
                return;
            }
            chartControl.BeginUpdate();
            foreach (SurfaceMeshSeries3D item in chartControl.View3D.SurfaceMeshSeries3D)
            {
                if (item != m_waterSurface)
                    item.MouseInteraction = true;
            }
            foreach (PointLineSeries3D item in chartControl.View3D.PointLineSeries3D)
            {
                item.MouseInteraction = true;
            }
            chartControl.EndUpdate();
        }

        /// <summary>
        /// Closes the axis tooltip and any open menu first, so IsOpenMenuAxis later reflects only
        /// this click. A right-click is hit-tested against the three primary axes and their titles:
        /// X or Z flags an input change with that axis title, and Y flags a function change.
        /// </summary>
        private void chartControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ToolTipAxes.IsOpen)
                ToolTipAxes.IsOpen = false;
            if (VMContext != null)
            {
                if (VMContext.IsOpenMenuAxis)
                    VMContext.IsOpenMenuAxis = false;
                if (e.RightButton == MouseButtonState.Pressed)
                {
                    Point position = e.GetPosition(chartControl);
                    // The position is divided by helper.PixelSize before the integer hit tests
                    // below.
                    Point mousePos = new Point(position.X / helper.PixelSize, position.Y / helper.PixelSize);

                    var axis3D = new List<Axis3DBase>() { chartControl.View3D.XAxisPrimary3D, chartControl.View3D.ZAxisPrimary3D, chartControl.View3D.YAxisPrimary3D };
                    foreach (Axis3DBase item in axis3D)
                    {
                        // Each axis has mouse interaction only for its own hit test and is
                        // switched back off right after, keeping the setting from InitControl.
                        item.MouseInteraction = true;
                        if (item is AxisX3D || item is AxisZ3D)
                        {
                            if (item.IsMouseOver((int)mousePos.X, (int)mousePos.Y, false) ||
                                item.Title.IsMouseOver((int)mousePos.X, (int)mousePos.Y, false))
                            {
                                VMContext.SelectedInputNamesMenu = item.Title.Text;
                                VMContext.IsContextChangeInput = true;
                                e.Handled = true;
                            }
                        }
                        else
                            if (item is AxisY3D)
                            {
                                if (item.IsMouseOver((int)mousePos.X, (int)mousePos.Y, false) ||
                                    item.Title.IsMouseOver((int)mousePos.X, (int)mousePos.Y, false))
                                {
                                    VMContext.IsContextChangeFunc = true;
                                    e.Handled = true;
                                }
                            }
                        item.MouseInteraction = false;
                        // The loop stops as soon as the view model reports the menu open, so one
                        // click selects at most one axis.
                        if (VMContext.IsOpenMenuAxis)
                            break;
                    }
                    // When a menu was opened, series interaction is left unchanged, because the
                    // matching mouse-up is swallowed and would not restore it.
                    if (VMContext.IsOpenMenuAxis)
                        return;
                }
            }
            // Data series, except the water plane, lose mouse interaction for the duration of the
            // press; chartControl_PreviewMouseUp turns it back on.
            chartControl.BeginUpdate();
            foreach (SurfaceMeshSeries3D item in chartControl.View3D.SurfaceMeshSeries3D)
            {
                if (item != m_waterSurface)
                    item.MouseInteraction = false;
            }
            foreach (PointLineSeries3D item in chartControl.View3D.PointLineSeries3D)
            {
                item.MouseInteraction = false;
            }
            chartControl.EndUpdate();
        }

        private void Axis_MouseOverOff(object sender, MouseEventArgs e)
        {
            if (ToolTipAxes.IsOpen)
                ToolTipAxes.IsOpen = false;
        }

        private void Axis_MouseOverOn(object sender, MouseEventArgs e)
        {
            // The tooltip is not shown over an axis title while the axis menu is open.
            if (!VMContext.IsOpenMenuAxis)
                ToolTipAxes.IsOpen = true;
        }
        #endregion

        /// <summary>
        /// Detaches the view model, disposes it and clears DataContext, then removes every handler
        /// and disposes all series and the chart. It is also called from chartControl_ChartError
        /// when every renderer has failed.
        /// </summary>
        public void Dispose()
        {
            if (VMContext != null)
            {
                VMContext.OrvVM.PropertyChanged -= new PropertyChangedEventHandler(ORVViewModel_PropertyChanged);
                VMContext.PropertyChanged -= new PropertyChangedEventHandler(dContext_PropertyChanged);
                VMContext.Dispose();
                // DataContextChanged is still attached at this point, so clearing the context runs
                // that handler once more with the old view model and a null new one.
                this.DataContext = null;
            }

            this.Loaded -= Chartd3DLightningChartControl_Loaded;
            foreach (Axis3DBase axisBase in chartControl.View3D.GetAxes())
            {
                axisBase.FormatValueLabel -= new Arction.Wpf.Charting.Axes.AxisBase.FormatValueLabelEventHandler(axis_FormatValueLabel);

                axisBase.Title.MouseOverOn -= Axis_MouseOverOn;
                axisBase.Title.MouseOverOff -= Axis_MouseOverOff;
            }

            this.DataContextChanged -= Chartd3DLightningChartControl_DataContextChanged;
            chartControl.MouseMove -= chartControl_MouseMove;
            chartControl.PreviewMouseDown -= chartControl_PreviewMouseDown;
            chartControl.PreviewMouseUp -= chartControl_PreviewMouseUp;
            chartControl.ChartError -= new LightningChartUltimate.ChartErrorHandler(chartControl_ChartError);

            MouseHook.MouseAction -= MouseHook_MouseAction;
            ContextMenuAxes.Opened -= ContextMenuAxes_Opened;
            ContextMenuAxes.Closed -= ContextMenuAxes_Closed;

            chartControl.BeginUpdate();
            foreach (SurfaceMeshSeries3D item in chartControl.View3D.SurfaceMeshSeries3D)
            {
                item.MouseTraceCellChanged -= item_MouseTraceCellChanged;
                item.Dispose();
            }
            foreach (PointLineSeries3D item in chartControl.View3D.PointLineSeries3D)
            {
                item.Dispose();
            }
            chartControl.View3D.SurfaceMeshSeries3D.Clear();
            chartControl.View3D.PointLineSeries3D.Clear();
            chartControl.EndUpdate();
            chartControl.Dispose();
            // After this the field is null, so the chart can no longer be reached through this
            // control.
            chartControl = null;
        }
    }
}
