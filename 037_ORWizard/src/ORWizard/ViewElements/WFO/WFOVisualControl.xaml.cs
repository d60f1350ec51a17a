/*
 * Draws a walk-forward chart on CanvasWfo as one horizontal row per run, each split into a green
 * in-sample segment and a light-blue out-of-sample segment, with the out-of-sample part moving
 * right by one segment width per run. Every dependency property change, the Loaded event and
 * SizeChanged all call OnRenderWFO, which clears the canvas and rebuilds every shape from the
 * current property values and canvas size. OnRenderWFO first fits the geometry in a loop that can
 * change how many rows are drawn. It then places the bars and optional braces with labels for the
 * run count, the full window and the OOS span, built by GetFigureElement and sized with
 * MeasureTextSize.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ORWizard.ViewElements.WFO
{
    public partial class WFOVisualControl : UserControl
    {
        #region FIELDS
        /// <summary>
        /// Its PixelSize is multiplied into every stroke thickness drawn here, for bars, dots and
        /// braces alike.
        /// </summary>
        VisualLibrary.DawHelper dpiHelper = new VisualLibrary.DawHelper();
        /// <summary>
        /// Margin in pixels taken from each side of the canvas, and again above and below the bar
        /// area inside the chart height.
        /// </summary>
        int indent = 10;
        /// <summary>
        /// Extra left offset added to indent for the first unanchored run and for the shared start
        /// of all anchored runs.
        /// </summary>
        int leftIdent = 2;
        
        Brush bGrid = new SolidColorBrush(Colors.Blue);
        /// <summary>
        /// Fill and stroke of the in-sample segments; bOOS below does the same for out-of-sample
        /// segments.
        /// </summary>
        Brush bIS = new SolidColorBrush(Colors.Green);
        Brush bOOS = new SolidColorBrush(Colors.LightBlue);
        
        private List<Line> linesTime = new List<Line>();
        #endregion

        #region Constructor
        public WFOVisualControl()
        {
            InitializeComponent();
            this.Loaded += WFOVisualControl_Loaded;
            this.SizeChanged += WFOVisualControl_SizeChanged;
        }
        #endregion

        /// <summary>
        /// Returns early when Runs is not positive or OOS is outside 1..99, and then leaves the
        /// canvas as it was. OOS is a percentage of one run window, so both segments need a
        /// positive share.
        /// </summary>
        private void OnRenderWFO()
        {
            try
            {
                if (Runs <= 0 || OOS <= 0 || OOS >= 100)
                    return;

                // Without break logic, more runs than MaxViewRuns means only MaxViewRuns rows are
                // drawn and the run-count label is forced on. With break logic the count starts at
                // 1 and the fitting loop below grows it.
                bool isLogicTotalRuns = !IsBreakLogic && Runs > MaxViewRuns;
                int viewRuns = isLogicTotalRuns ? MaxViewRuns : (IsBreakLogic ? 1 : Runs);
                
				CanvasWfo.Children.Clear();

                double szWidth = CanvasWfo.ActualWidth - indent * 2;
                double szHeight = CanvasWfo.ActualHeight - indent * 2;
                
                TextBlock tbTotalRuns = new TextBlock()
                {
                    Text = String.Format("{0}", Runs),
                    Foreground = new SolidColorBrush(Colors.Black),
                    FontSize = 12d
                };                
                // Measured before layout because its width plus 20 is the left strip reserved for
                // the run-count brace and text.
                Size szTotalRuns = MeasureTextSize(tbTotalRuns.Text, tbTotalRuns.FontFamily, tbTotalRuns.FontStyle, tbTotalRuns.FontWeight, tbTotalRuns.FontStretch, tbTotalRuns.FontSize);
                
                if (szWidth > 0d && szHeight > 0d)
                {
                    double offsetBlockTop = 0d;
                    double widthFullPartEx = 0d;
                    double heightFulPart = 0d;
                    double szChartHeight = 0d;
                    double rssIS = 0d;
                    double rssOOS = 0d;
                    double blockHeight = 0d;
                    double viewChartStartTop = 0d;

                    // Without break logic one pass is enough. With break logic viewRuns grows by
                    // one per pass while both segments stay at least 1 px wide and bars stay
                    // taller than 5 px, or until it reaches Runs. At the first failing pass it
                    // steps back one row, switches to total-runs mode and recomputes once with the
                    // label strip reserved, then stops.
                    do
                    {
                        widthFullPartEx = IsViewTotalRuns || isLogicTotalRuns ? szTotalRuns.Width + 20d : 0d;
                        // A 30 px band above and below the chart is kept for the total OOS braces
                        // and their labels.
                        heightFulPart = IsViewTotalOOS ? 30d : 0d;

                        double szChartWidth = szWidth - widthFullPartEx;
                        szChartHeight = szHeight - heightFulPart * 2;

                        // One run window is 100 parts and each further run adds OOS parts.
                        // Example: OOS 20, 5 runs, chart width 360 gives allParts 180, rsO 200,
                        // rssIS 160 and rssOOS 40. Runs start 40 px apart, so the last ends at
                        // 4*40 + 200 = 360.
                        double allParts = (OOS * viewRuns) + (100 - OOS);
                        
                        double rsO = szChartWidth / allParts * 100;
                        rssIS = rsO / 100 * (100 - OOS);
                        rssOOS = rsO / 100 * OOS;

                        //Считаем высоту полосок, с учетом всех оффсетов
                        blockHeight = (szChartHeight - indent * 2) / viewRuns;
                        // A short canvas minus both margins can make the row height negative.
                        if (blockHeight < 0d)
                            blockHeight = 0d;
                        
                        if (blockHeight > 0d)
                        {
                            // HeightBlockProc is the percent of each row the bar fills, and the
                            // rest becomes offsetBlockTop, the gap between rows. Outside 1..99 no
                            // gap is taken here.
                            if (HeightBlockProc > 0 && HeightBlockProc < 100)
                            {
                                offsetBlockTop = blockHeight - blockHeight / 100 * HeightBlockProc; //Считаем сколько прибавить к оффсету для ровного отображения графика (иначе он получается скособоченным вверх и с двумя зонами снизу

                                blockHeight = blockHeight - offsetBlockTop; //Отрезаем граффик сверху на сколько бы добавили к оффсету

                                if (offsetBlockTop < 1d) //Страховка для 1 прогона
                                {
                                    offsetBlockTop = 1d;
                                    blockHeight--;
                                }
                            }
                        }

                        // Moves the bar's fractional part into the gap so bars get whole-pixel
                        // heights, then floors the gap. Example: a 20 px row at 99% gives gap 0.2,
                        // raised to 1 with the bar cut to 18.8. Here the bar becomes 18 and the
                        // gap 1.8, floored to 1.
                        offsetBlockTop = offsetBlockTop + (blockHeight - Math.Floor(blockHeight)); //и страховка при рисовании графика пересчинкой прогонов
                        blockHeight = blockHeight - (blockHeight - Math.Floor(blockHeight)); //и страховка при рисовании графика пересчинкой прогонов

                        offsetBlockTop = Math.Floor(offsetBlockTop); //и страховка при рисовании графика пересчинкой прогонов

                        // Centres the stack vertically by splitting the height left over after all
                        // rows and both margins evenly above and below.
                        viewChartStartTop = (szChartHeight - ((blockHeight + offsetBlockTop) * viewRuns + indent * 2)) / 2;

                        if (!IsBreakLogic || viewRuns >= Runs)
                            break;

                        if (!isLogicTotalRuns && rssIS >= 1d && rssOOS >= 1d && blockHeight > 5)
                            viewRuns++;
                        else if (isLogicTotalRuns)
                            break;
                        else
                        {
                            // Reached only once, because setting total-runs mode makes the next
                            // pass stop after recomputing with one row fewer.
                            isLogicTotalRuns = true;
                            viewRuns--;
                        }
                    }
                    while (true);

                    double runPosY = -1;
                    double runPosX = -1;
                    
                    long xFigure = -1;
                    long yFigure = -1;

                    //WFO Total Runs
                    if (IsViewTotalRuns || isLogicTotalRuns)
                    {
                        int arrH = 10;
                        // A brace as tall as the bar area, rotated to stand upright just right of
                        // the run-count text. The text is centred on the chart height.
                        Path arrText = GetFigureElement(arrH, Math.Floor(szChartHeight - (indent * 2)), 1 * dpiHelper.PixelSize, -90);
                        Canvas.SetLeft(arrText, widthFullPartEx - arrH + 2);
                        Canvas.SetTop(arrText, indent + heightFulPart);
                        CanvasWfo.Children.Add(arrText);

                        double textY = heightFulPart + szChartHeight / 2d - (szTotalRuns.Height / 2);
                        Canvas.SetLeft(tbTotalRuns, 0);
                        Canvas.SetTop(tbTotalRuns, textY);
                        CanvasWfo.Children.Add(tbTotalRuns);                        
                    }
                    
                    // Keeps the base in-sample width, because anchored mode overwrites rssIS on
                    // every row.
                    double posSS = rssIS;

                    List<RunPos> blocks = new List<RunPos>();

                    // Each row sits blockHeight + offsetBlockTop below the previous one, and half
                    // a gap also goes above the first row. Unanchored runs step right by rssOOS.
                    // Anchored runs share one start, and their in-sample width grows by rssOOS per
                    // run instead, so the out-of-sample segment still steps right.
                    for (int r = 0; r < viewRuns; r++)
                    {
                        if (runPosY < 0d)
                            runPosY = indent + viewChartStartTop;
                        else
                            runPosY += blockHeight + offsetBlockTop / 2;
                        runPosY += offsetBlockTop / 2;

                        yFigure = (long)Math.Floor(runPosY + heightFulPart);

                        if (runPosX < 0d)
                            runPosX = IsAnchored ? 0 : indent + leftIdent;
                        else
                            runPosX += rssOOS;

                        if (IsAnchored)
                            rssIS = posSS + runPosX;
                        
                        xFigure = (long)Math.Floor((IsAnchored ? indent + leftIdent : runPosX) + widthFullPartEx);

                        // Widths are rounded up so adjacent shapes meet on whole pixels.
                        var strockIs = Math.Ceiling(rssIS);
                        var strockOOS = Math.Ceiling(rssOOS);

                        // The last entry in blocks is the previous row's right edge. If rounding
                        // leaves this row's in-sample end left of it, the in-sample segment widens
                        // and the out-of-sample segment narrows by the gap. This row's
                        // out-of-sample part then starts exactly where the previous one ended.
                        if (blocks.Any())
                        {
                            var tmp = (long)(blocks.Last().XPos - xFigure - strockIs);
                            if (tmp > 0)
                            {
                                strockIs += tmp;
                                strockOOS -= tmp;
                            }
                        }

                        var fullThick = Math.Ceiling(blockHeight);
                        var posXOOS = Math.Round(xFigure + strockIs, 0);

                        // When rows are omitted, the three rows around index (viewRuns - 1) / 2
                        // become black dots instead of bars. Example: 35 drawn rows gives middle
                        // 17, so rows 16, 17 and 18 are dots.
                        if (viewRuns < Runs && r >= (((viewRuns - 1) / 2) - 1) && r <= (((viewRuns - 1) / 2) + 1))
                        {
                            Ellipse point = new Ellipse()
                            {
                                Stroke = Brushes.Black,
                                StrokeThickness = 1 * dpiHelper.PixelSize,
                                Width = fullThick,
                                Height = fullThick,
                                Fill = Brushes.Black,
                                SnapsToDevicePixels = true
                            };
                            Canvas.SetLeft(point, xFigure);
                            Canvas.SetTop(point, yFigure);
                            CanvasWfo.Children.Add(point);
                        }
                        else
                        {
                            Rectangle IS = new Rectangle()
                            {
                                Stroke = bIS,
                                StrokeThickness = 1 * dpiHelper.PixelSize,
                                Width = strockIs,
                                Height = fullThick,
                                Fill = bIS,
                                SnapsToDevicePixels = true
                            };
                            Canvas.SetLeft(IS, xFigure);
                            Canvas.SetTop(IS, yFigure);

                            Rectangle OOS = new Rectangle()
                            {
                                Stroke = bOOS,
                                StrokeThickness = 1 * dpiHelper.PixelSize,
                                Width = strockOOS,
                                Height = fullThick,
                                Fill = bOOS,
                                SnapsToDevicePixels = true
                            };

                            Canvas.SetLeft(OOS, posXOOS);
                            Canvas.SetTop(OOS, yFigure);

                            // The out-of-sample rectangle is added first so the in-sample one,
                            // added after, draws over it where they touch.
                            CanvasWfo.Children.Add(OOS);
                            CanvasWfo.Children.Add(IS);
                        }

                        // Records both edges of the row; the right edge is what the next row
                        // aligns to above.
                        blocks.Add(new RunPos() { Index = r, IsLeft = true, XPos = xFigure, YPos = yFigure });
                        blocks.Add(new RunPos() { Index = r, IsLeft = false, XPos = (long)(posXOOS + strockOOS), YPos = yFigure });
                        
                        //WFO total OOS top
                        if (IsViewTotalOOS && r == 0)
                        {
                            // The brace takes 25% of the 30 px band, and the label font is the
                            // rest divided by 1.6, giving 7.5 px and about 14.06.
                            double hFigureOOSTotalTop = heightFulPart / 100 * 25;

                            // Above the first row, a brace spanning one full run window (rssIS +
                            // rssOOS) is labelled 100%, with the label centred over the brace.
                            Path arrTextOOSTopFull = GetFigureElement(hFigureOOSTotalTop, rssIS + rssOOS, 1 * dpiHelper.PixelSize, 0);
                            Canvas.SetLeft(arrTextOOSTopFull, xFigure);
                            Canvas.SetTop(arrTextOOSTopFull, Math.Floor(heightFulPart - hFigureOOSTotalTop + 2));
                            CanvasWfo.Children.Add(arrTextOOSTopFull);

                            Label lblAllOOSFull = new Label()
                            {
                                Content = "100%",
                                Foreground = new SolidColorBrush(Colors.Black),
                                FontSize = (heightFulPart - hFigureOOSTotalTop) / 1.6
                            };
                            lblAllOOSFull.Measure(new Size(double.MaxValue, double.MaxValue));

                            var tmpOffsetXold = IsAnchored ? indent + leftIdent : runPosX;
                            var posOffset = tmpOffsetXold + widthFullPartEx - lblAllOOSFull.DesiredSize.Width / 2 + (rssIS + rssOOS) / 2;

                            Canvas.SetLeft(lblAllOOSFull, posOffset);
                            Canvas.SetTop(lblAllOOSFull, 0);
                            CanvasWfo.Children.Add(lblAllOOSFull);
                        }

                        //WFO total OOS bottom
                        if (IsViewTotalOOS && r == viewRuns - 1)
                        {
                            double hFigureOOSTotalDown = heightFulPart / 100 * 25;

                            // Under the last row, an upside-down brace spans only its
                            // out-of-sample segment, which starts rssIS right of that row's start.
                            // It is labelled with the OOS percentage.
                            Path arrTextOOSTopFull = GetFigureElement(hFigureOOSTotalDown, rssOOS, 1 * dpiHelper.PixelSize, 180);
                            Canvas.SetLeft(arrTextOOSTopFull, Math.Floor(IsAnchored ? rssIS + widthFullPartEx+indent+leftIdent : rssIS + widthFullPartEx + runPosX));
                            Canvas.SetTop(arrTextOOSTopFull, Math.Floor(szChartHeight + heightFulPart - 2));
                            CanvasWfo.Children.Add(arrTextOOSTopFull);

                            Label lblAllOOSFull = new Label()
                            {
                                Content = String.Format("{0}%", OOS),
                                Foreground = new SolidColorBrush(Colors.Black),
                                FontSize = (heightFulPart - hFigureOOSTotalDown) / 1.6
                            };
                            lblAllOOSFull.Measure(new Size(double.MaxValue, double.MaxValue));

                            var tmpOffsetXold = IsAnchored ? rssIS + widthFullPartEx+indent+leftIdent : rssIS + widthFullPartEx + runPosX;
                            var posOffset = tmpOffsetXold - lblAllOOSFull.DesiredSize.Width / 2 + rssOOS / 2;

                            Canvas.SetLeft(lblAllOOSFull, Math.Floor(posOffset));
                            Canvas.SetTop(lblAllOOSFull, Math.Floor(szChartHeight + heightFulPart + hFigureOOSTotalDown - 2));
                            CanvasWfo.Children.Add(lblAllOOSFull);
                        }
                    }
                }
            }
            catch (Exception){ }
        }

        #region Helpers
        /// <summary>
        /// Builds a brace of the given width and height. It curves up from the bottom-left corner
        /// to about half height, runs level to a notch left of centre and peaks at the top centre.
        /// It then mirrors down to the bottom-right corner, and angle rotates it as a layout
        /// transform so the rotated size affects placement.
        /// </summary>
        private Path GetFigureElement(double height, double width, double strokeThickness, double angle)
        {
            Path arrText;
            // A fixed '.' decimal separator keeps the path markup readable by Geometry.Parse under
            // any culture; a ',' would be read as a coordinate separator.
            NumberFormatInfo ni = new NumberFormatInfo();
            ni.NumberDecimalSeparator = ".";

            // The notch sits 5 px each side of centre, or 20% of the half width when the half
            // width is 5 px or less.
            arrText = new Path()
            {
                Data = Geometry.Parse(
                    String.Format("M 0,{0} C 0,{0} 0,{1} {2},{1} L {2},{1} {3},{1} L {3},{1} {4},0 {5},{1} L {5},{1} {6},{1} C {6},{1} {7},{1} {7},{0} H{7}",
                    height.ToString(ni),
                    (height / 1.9).ToString(ni),
                    (width / 52).ToString(ni),
                    (width / 2 > 5 ? (width / 2 - 5) : (width / 2 - (width / 2) / 100 * 20)).ToString(ni),
                    (width / 2).ToString(ni),
                    (width / 2 > 5 ? (width / 2 + 5) : (width / 2 + (width / 2) / 100 * 20)).ToString(ni),
                    (width / 52 * 51).ToString(ni),
                    width.ToString(ni)
                )),
                LayoutTransform = new RotateTransform(angle),
                UseLayoutRounding = false,
                Stroke = Brushes.Black,
                StrokeThickness = strokeThickness,
                SnapsToDevicePixels = true
            };
            return arrText;
        }

        /// <summary>
        /// Returns the unwrapped size of the text in the given font, laid out left to right in the
        /// current culture.
        /// </summary>
        public static Size MeasureTextSize(String text, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double fontSize)
        {
            FormattedText ft = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize, Brushes.Black);
            return new Size(ft.Width, ft.Height);
        }
        #endregion

        #region DependencyProperty

        /// <summary>
        /// One edge of a drawn row in whole pixels; the render pass reads back XPos of the most
        /// recent entry.
        /// </summary>
        private struct RunPos
        {
            public int Index { get; set; }
            public long XPos { get; set; }
            public long YPos { get; set; }
            public bool IsLeft { get; set; }
        }

        /// <summary>
        /// Total number of runs, default 5. Every property below also uses RenderPropertyChanged,
        /// so setting any of them redraws at once.
        /// </summary>
        public int Runs
        {
            get { return (int)GetValue(RunsProperty); }
            set { SetValue(RunsProperty, value); }
        }
        public static readonly DependencyProperty RunsProperty =
            DependencyProperty.Register("Runs", typeof(int), typeof(WFOVisualControl), new UIPropertyMetadata(5, RenderPropertyChanged));

        /// <summary>
        /// Cap on drawn rows when IsBreakLogic is off, default 35.
        /// </summary>
        public int MaxViewRuns
        {
            get { return (int)GetValue(MaxViewRunsProperty); }
            set { SetValue(MaxViewRunsProperty, value); }
        }
        public static readonly DependencyProperty MaxViewRunsProperty =
            DependencyProperty.Register("MaxViewRuns", typeof(int), typeof(WFOVisualControl), new UIPropertyMetadata(35, RenderPropertyChanged));

        /// <summary>
        /// When true (the default), the drawn row count is found by growing it until bars get too
        /// small, instead of by MaxViewRuns.
        /// </summary>
        public bool IsBreakLogic
        {
            get { return (bool)GetValue(IsBreakLogicProperty); }
            set { SetValue(IsBreakLogicProperty, value); }
        }
        public static readonly DependencyProperty IsBreakLogicProperty =
            DependencyProperty.Register("IsBreakLogic", typeof(bool), typeof(WFOVisualControl), new UIPropertyMetadata(true, RenderPropertyChanged));

        /// <summary>
        /// Out-of-sample share of one run window in percent, default 20; values outside 1..99 stop
        /// rendering.
        /// </summary>
        public int OOS
        {
            get { return (int)GetValue(OOSProperty); }
            set { SetValue(OOSProperty, value); }
        }
        public static readonly DependencyProperty OOSProperty =
            DependencyProperty.Register("OOS", typeof(int), typeof(WFOVisualControl), new UIPropertyMetadata(20, RenderPropertyChanged));

        /// <summary>
        /// When true, every run starts at the same left edge and its in-sample part lengthens run
        /// by run.
        /// </summary>
        public bool IsAnchored
        {
            get { return (bool)GetValue(IsAnchoredProperty); }
            set { SetValue(IsAnchoredProperty, value); }
        }
        public static readonly DependencyProperty IsAnchoredProperty =
            DependencyProperty.Register("IsAnchored", typeof(bool), typeof(WFOVisualControl), new UIPropertyMetadata(false, RenderPropertyChanged));

        /// <summary>
        /// Shows the upright brace and run-count text at the left; it is also forced on whenever
        /// rows are omitted.
        /// </summary>
        public bool IsViewTotalRuns
        {
            get { return (bool)GetValue(IsViewTotalRunsProperty); }
            set { SetValue(IsViewTotalRunsProperty, value); }
        }
        public static readonly DependencyProperty IsViewTotalRunsProperty =
            DependencyProperty.Register("IsViewTotalRuns", typeof(bool), typeof(WFOVisualControl), new UIPropertyMetadata(false, RenderPropertyChanged));

        /// <summary>
        /// Reserves the 30 px bands above and below for the 100% and OOS% braces.
        /// </summary>
        public bool IsViewTotalOOS
        {
            get { return (bool)GetValue(IsViewTotalOOSProperty); }
            set { SetValue(IsViewTotalOOSProperty, value); }
        }
        public static readonly DependencyProperty IsViewTotalOOSProperty =
            DependencyProperty.Register("IsViewTotalOOS", typeof(bool), typeof(WFOVisualControl), new UIPropertyMetadata(false, RenderPropertyChanged));

        /// <summary>
        /// Percent of each row height filled by its bar, default 99.
        /// </summary>
        public int HeightBlockProc
        {
            get { return (int)GetValue(HeightBlockProcProperty); }
            set { SetValue(HeightBlockProcProperty, value); }
        }
        public static readonly DependencyProperty HeightBlockProcProperty =
            DependencyProperty.Register("HeightBlockProc", typeof(int), typeof(WFOVisualControl), new UIPropertyMetadata(99, RenderPropertyChanged));

        /// <summary>
        /// Shared change callback that redraws the control owning the changed property.
        /// </summary>
        private static void RenderPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj is WFOVisualControl wFOVisualControl)
            {
               wFOVisualControl.OnRenderWFO();
            }
        }
        #endregion
        public delegate void CanvasPreviewMouseWheel(MouseWheelEventArgs e);
        public event CanvasPreviewMouseWheel onMouseWheel;

        #region Event

        /// <summary>
        /// Redraws because every position is derived from the canvas's actual size.
        /// </summary>
        private void WFOVisualControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            OnRenderWFO();
        }

        private void WFOVisualControl_Loaded(object sender, RoutedEventArgs e)
        {
            OnRenderWFO();
        }

        /// <summary>
        /// Passes preview mouse wheel events to onMouseWheel subscribers, if any.
        /// </summary>
        private void Control_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (onMouseWheel != null)
                onMouseWheel(e);
        }


        #endregion
    }
}
