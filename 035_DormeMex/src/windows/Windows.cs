/*
 * Defines the dockable windows of the main form; each is a DockContentSpec that takes what it
 * needs from the MainForm in its constructor. The tree window hosts the strategy tree and its text
 * editor. The data range and portfolio settings windows copy values from the portfolio manager's
 * settings objects into controls and write them back only when SaveData runs. The progress and
 * performance graph windows follow the environment's RT mode on and off notifications, building or
 * starting their content when a mode starts and removing or stopping it when it ends; both drop
 * these subscriptions on dispose. The remaining windows only set their caption.
 */
using System;
using System.Windows.Forms;
using DormeMex.Controls;
using DormeMex.Strings;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;

namespace DormeMex.windows
{
    /// <summary>The strategy tree window.</summary>
    public class TreeWindow : DockContentSpec
    {
        public TreeWindow(MainForm _mainForm)
        {
            Text = "Strategies";
            Tree = new TreeViewDragDrop { Dock = DockStyle.Fill };
            Editor = new PortfolioNodeTextBox(Tree) { PortfolioManager = _mainForm.PortfolioManager };
            Tree.NodeControls.Add(Editor);
            Controls.Add(Tree);
            // Index 0 puts the tree at the front of the z-order, so its Fill docking takes the
            // space left by other docked controls.
            Controls.SetChildIndex(Tree, 0);
        }

        public TreeViewDragDrop Tree { get; private set; }
        public PortfolioNodeTextBox Editor { get; private set; }
    }

    /// <summary>
    /// The data range of the portfolio's symbols: bars back from now, or a date range, and whether the
    /// data is reloaded. Saved into the portfolio's symbol settings.
    /// </summary>
    public class DataRangeWindow : DockContentSpec
    {
        /// <summary>
        /// The shared symbol settings object; it is written only in SaveData and
        /// ClearReloadInterval.
        /// </summary>
        private readonly ISymbolsProperties settings;
        private readonly RadioButton back = new RadioButton { Text = ResourceStr.BarsBackInterval, Checked = true, AutoSize = true };
        /// <summary>
        /// NumericUpDown throws when Value falls outside Minimum..Maximum, so LoadData raises a
        /// stored count below 1 to 1.
        /// </summary>
        private readonly NumericUpDown count = new NumericUpDown { Minimum = 1, Maximum = 10000000 };
        private readonly RadioButton range = new RadioButton { Text = "Date Range", AutoSize = true };
        private readonly DateTimePicker from = new DateTimePicker();
        private readonly DateTimePicker to = new DateTimePicker();

        public DataRangeWindow(MainForm _mainForm)
        {
            Text = "Data Range";
            settings = _mainForm.PortfolioManager.SymbolsCommonSettings;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            p.Controls.AddRange(new Control[] { back, count, range, from, to });
            Controls.Add(p);
            LoadData();
        }

        public void LoadData()
        {
            // The radio buttons are set as opposites, so any interval type other than Back shows
            // as a date range.
            back.Checked = settings.IntervalType == IntervalType.Back;
            range.Checked = !back.Checked;
            count.Value = Math.Max(1, settings.BackInterval.Count);
            from.Value = Clamp(settings.DateInterval.From);
            to.Value = Clamp(settings.DateInterval.To);
        }

        /// <summary>
        /// DateTimePicker throws when Value is outside MinimumDateTime..MaximumDateTime, so a
        /// stored date such as DateTime.MinValue is moved to the nearest allowed bound.
        /// </summary>
        private static DateTime Clamp(DateTime _d)
        {
            return _d < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : _d > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : _d;
        }

        public void SaveData()
        {
            settings.IntervalType = back.Checked ? IntervalType.Back : IntervalType.Date;
            // The interval is read, its Count changed and the whole value assigned back. If
            // SBackInterval is a struct, the getter returns a copy, and only this assignment
            // stores the new count.
            SBackInterval b = settings.BackInterval;
            b.Count = (int)count.Value;
            settings.BackInterval = b;
            // Both dates are saved even when bars back is chosen.
            settings.DateInterval = new SDateInterval(from.Value, to.Value);
        }

        /// <summary>Real time needs data up to now: bars back, or a date range that reaches today.</summary>
        public bool CanStartRT
        {
            // Compares dates only, so a range ending at any time today counts. It reads the
            // controls, not the settings, so unsaved edits are reflected.
            get { return back.Checked || to.Value.Date >= DateTime.Today; }
        }

        public void ClearReloadInterval()
        {
            // Only the reload type changes; the data range itself stays.
            settings.ReloadIntervalType = ReloadType.Disable;
        }

        /// <summary>Fails when the date range ends before it starts.</summary>
        public void Verify()
        {
            // Reversed dates matter only while the date range is chosen; with bars back the
            // pickers are ignored. Equal dates pass.
            if (range.Checked && to.Value < from.Value)
                throw new VerifyingException("The date range ends before it starts.");
        }
    }

    /// <summary>The portfolio's money settings: initial capital, position size and report currency.</summary>
    public class PortfolioSettingsWindow : DockContentSpec
    {
        private readonly IPortfolioProperties properties;
        private readonly NumericUpDown capital = new NumericUpDown { Maximum = decimal.MaxValue, DecimalPlaces = 2 };
        /// <summary>
        /// Position size is limited to 0..100 with two decimals; the constructor caps a stored
        /// value above 100 so setting Value does not throw.
        /// </summary>
        private readonly NumericUpDown position = new NumericUpDown { Maximum = 100, DecimalPlaces = 2 };
        private readonly CurrencyComboBox currency = new CurrencyComboBox();

        public PortfolioSettingsWindow(MainForm _mainForm)
        {
            Text = "Portfolio Settings";
            properties = _mainForm.PortfolioManager.PortfolioProperties;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            p.Controls.AddRange(new Control[] { capital, position, currency });
            Controls.Add(p);
            // The combo box is initialised with the properties and the environment before Load
            // fills its selection.
            currency.Init(properties, _mainForm.Environment);
            capital.Value = (decimal)properties.InitialCapital;
            position.Value = (decimal)Math.Min(100, properties.PositionSize);
            currency.Load();
        }

        /// <summary>
        /// Every field is written back. The currency is saved only when an item is selected, so an
        /// empty combo box leaves the stored currency unchanged.
        /// </summary>
        public void SaveData()
        {
            properties.InitialCapital = (double)capital.Value;
            properties.PositionSize = (double)position.Value;
            if (currency.SelectedItem != null)
                currency.Save();
        }
    }

    /// <summary>
    /// Progress of real time and auto-trading: 023's progress grid of the running strategies, made when
    /// the mode starts and let go when it ends.
    /// </summary>
    public class RTProgressWindow : DockContentSpec
    {
        private readonly MainForm mainForm;
        /// <summary>
        /// Null while neither RT nor AT runs; it is made in OnSwitchRTModeOn and disposed in
        /// OnSwitchRTModeOff.
        /// </summary>
        private PortfolioCommon.dialogs.RTProgressCtrl progress;

        public RTProgressWindow(MainForm _mainForm)
        {
            mainForm = _mainForm;
            Text = ResourceStr.RTProgressMenu;
            mainForm.Environment.ChangesNotifier.Subscribe(ChangesCategory.SwitchRTmodeOn, OnSwitchRTModeOn);
            mainForm.Environment.ChangesNotifier.Subscribe(ChangesCategory.SwitchRTmodeOff, OnSwitchRTModeOff);
            // A window made while a mode is already running would miss the start notification, so
            // it builds the grid at once.
            if (mainForm.Environment.IsCurrentModeATorRT)
                OnSwitchRTModeOn(null);
        }

        public PortfolioCommon.dialogs.RTProgressCtrl Progress { get { return progress; } }

        private void OnSwitchRTModeOn(object data)
        {
            // Clears any earlier grid first, so a second start notification replaces the grid
            // instead of adding another control.
            OnSwitchRTModeOff(null);
            progress = new PortfolioCommon.dialogs.RTProgressCtrl(mainForm.Environment.CurrentMode, mainForm.PortfolioManager) { Dock = DockStyle.Fill };
            Controls.Add(progress);
            // Index 0 brings the grid to the front of the z-order, so its Fill docking takes the
            // space left by other docked controls.
            Controls.SetChildIndex(progress, 0);
        }

        private void OnSwitchRTModeOff(object data)
        {
            // Does nothing when no grid exists, so it can run on every start, stop and dispose.
            if (progress == null)
                return;
            Controls.Remove(progress);
            progress.Dispose();
            progress = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes before removing the grid, so no notification can rebuild it during
                // disposal.
                mainForm.Environment.ChangesNotifier.UnSubscribe(ChangesCategory.SwitchRTmodeOn, OnSwitchRTModeOn);
                mainForm.Environment.ChangesNotifier.UnSubscribe(ChangesCategory.SwitchRTmodeOff, OnSwitchRTModeOff);
                OnSwitchRTModeOff(null);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Auto-trading optimisation.</summary>
    public class ATOPT : DockContentSpec
    {
        public ATOPT() { Text = ResourceStr.ATProgressMenu; }
    }

    /// <summary>The real-time performance graph.</summary>
    public class RTGraphForm : DockContentSpec
    {
        public RTGraphForm() { Text = Properties.Resources.RTGraphForm_InitializeComponent_Performance_Graph; }
    }

    /// <summary>
    /// The portfolio performance graph: the WPF chart, filled while RT or AT runs. The chart is made
    /// when the window is first shown (Mono has no WPF to make it at start).
    /// </summary>
    public class GraphWnd : DockContentSpec
    {
        private readonly MainForm mainForm;
        private Control chart;
        /// <summary>
        /// Set once chart creation fails for lack of WPF, so later visibility changes make no
        /// second attempt and add no second label.
        /// </summary>
        private bool noWpf;

        public GraphWnd(MainForm _mainForm)
        {
            mainForm = _mainForm;
            Text = Properties.Resources.RTGraphForm_InitializeComponent_Performance_Graph;
            mainForm.Environment.ChangesNotifier.Subscribe(ChangesCategory.SwitchRTmodeOn, OnSwitchRTModeOn);
            mainForm.Environment.ChangesNotifier.Subscribe(ChangesCategory.SwitchRTmodeOff, OnSwitchRTModeOff);
        }

        /// <summary>
        /// The chart is made the first time the window becomes visible; once chart is set, later
        /// visibility changes do nothing.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && chart == null && !noWpf)
            {
                try
                {
                    CreateChart();
                }
                catch (Exception x) when (x is System.IO.FileNotFoundException || x is TypeLoadException)
                {
                    // No WPF (Mono): the window says so instead of taking the program down.
                    noWpf = true;
                    Controls.Add(new Label { Text = "The performance chart needs WPF, which this runtime lacks.", Dock = DockStyle.Fill });
                }
            }
        }

        private void CreateChart()
        {
            var c = new Chart2DWinFormsProxyControl { Dock = DockStyle.Fill };
            Controls.Add(c);
            chart = c;
            // If a mode is already running when the chart first appears, it starts at once,
            // because the earlier start notification found no chart.
            if (mainForm.Environment.IsCurrentModeATorRT)
                StartChart();
        }

        private void OnSwitchRTModeOn(object data)
        {
            // Before the window has been shown chart is null, so mode changes are ignored until
            // CreateChart runs.
            if (chart != null)
                StartChart();
        }

        private void OnSwitchRTModeOff(object data)
        {
            if (chart != null)
                StopChart();
        }

        private void StopChart()
        {
            ((Chart2DWinFormsProxyControl)chart).Context.StopRT();
        }

        private void StartChart()
        {
            // Starts the chart with the portfolio manager, a new set of performance lines and the
            // portfolio currency's ValueSign.
            var manager = mainForm.PortfolioManager;
            ((Chart2DWinFormsProxyControl)chart).Context.StartRT(manager, new PortfolioCommon.dialogs.controls.PerformanceLines(),
                manager.PortfolioProperties.Currency.ValueSign);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the subscriptions are removed here; the chart is a child control, so
                // base.Dispose disposes it with the other controls.
                mainForm.Environment.ChangesNotifier.UnSubscribe(ChangesCategory.SwitchRTmodeOn, OnSwitchRTModeOn);
                mainForm.Environment.ChangesNotifier.UnSubscribe(ChangesCategory.SwitchRTmodeOff, OnSwitchRTModeOff);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The line settings of the performance graph.</summary>
    public class RTGraphPropertiesWindow : DockContentSpec
    {
        public RTGraphPropertiesWindow() { Text = Properties.Resources.Tools; }
    }

    /// <summary>Details of the current auto-trading strategy.</summary>
    public class StrategyDetails : DockContentSpec
    {
        public StrategyDetails() { Text = "Strategy Details"; }
    }
}
