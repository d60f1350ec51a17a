/*
 * Hosts the results window: a table view, a 2D chart and, when the LightningChart licence
 * activates, a 3D chart, each fed from part of an ORVViewModel set as DataContext. InitHelper
 * parks the window off-screen until Loaded forces a first size pass. That pass restores bounds and
 * window state from the registry and only then reveals the table. Later size passes pull the
 * bottom edge back inside the current screen. OnClosing writes bounds, state and table layout back
 * to the same registry key, then disposes the table, the 3D chart and the model.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using ORV.Controls;
using ORV.Controls.Chart3D_LightningChart;
using ProductPathInfo;
using BrineLia;
using BrineLia.SimplesWPF;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace ORV
{
    public partial class ORVWindow : PerMonitorDPIWindow
    {
        /// <summary>
        /// Null whenever DataContext is not an ORVViewModel, which is why each use is guarded.
        /// </summary>
        private ORVViewModel _model => base.DataContext as ORVViewModel;

        /// <summary>
        /// Set by the first size pass, so saved bounds are restored only once.
        /// </summary>
        private bool IsSizeInit = false;

        /// <summary>
        /// Set by DPIChanged; it makes the next size pass skip its bottom-edge check and clear the
        /// flag.
        /// </summary>
        private bool IsDpiChanged = false;


        /// <summary>
        /// DataContext is null here, so InitHelper subscribes nothing and the window keeps its
        /// default position.
        /// </summary>
        private ORVWindow()
        {
            InitHelper();
        }

        public ORVWindow(ORVViewModel model)
        {
            try
            {
                Trace.TraceInformation("ORVWindow: InitializeComponent");
                InitializeComponent();
                // DataContext must be set before InitHelper, which reads it through _model to
                // decide whether to hook the sizing handlers.
                DataContext = model;
                InitHelper();
                ButtonsHidder.CreateHidder(this);
                this.ucChartTb.DataContext = model.SpreadsheetDataContext;
                this.ucChartTb.Loaded += ucChartTb_Loaded;
                this.ucChartTb.grid.GridKeyDown += grid_GridKeyDown;
                this.ucChart2d.DataContext = model.Chart2DContext;
                // Kept hidden until the first size pass has placed the window.
                ucChartTb.Visibility = Visibility.Hidden;

                LicenseLigtningChart.Instance.Activate();
                if (!LicenseLigtningChart.Instance.IsError)
                {
                    var ucChart3dLigtningChart = new Chartd3DLightningChartControl() { Name = "ucChart3dLightningChart" };
                    ucChart3dLigtningChart.DataContext = model.Chart3DLightningChartContext;
                    if (!model.IsFakeWnd)
                    {
                        // Unless this is the model's fake window, the 3D control is first shown in
                        // a 1x1 window far off-screen and closed at once. Closing is hooked after
                        // Show and before Close, so its handler runs for exactly this close and
                        // detaches the control, which is then placed in ucChart3d.
                        Window fakeWnd = new Window() {
                            Width = 1, 
                            Height = 1,
                            ShowInTaskbar = false,
                            Top = -9999999,
                            Left = -99999999,
                            Content = ucChart3dLigtningChart
                        };
                        fakeWnd.Show();
                        fakeWnd.Closing += fakeWnd_Closing;
                        fakeWnd.Close();
                    }
                    ucChart3d.Content = ucChart3dLigtningChart;
                }
                else
                {
                    // Without a licence, the 3D view and the toolbar buttons that act on it are
                    // collapsed. The older 3D button appears unless the product name contains the
                    // given phrase.
                    this.ucChart3d.Visibility = Visibility.Collapsed;
                    this.tBtnShowWaterLevel.Visibility = Visibility.Collapsed;
                    this.tBtnShowGrid.Visibility = Visibility.Collapsed;
                    this.tBtnShowGrid.Visibility = Visibility.Collapsed;
                    this.BtnAddSurface.Visibility = Visibility.Collapsed;
                    if (!ProductPathInfo.ProductPathInfo.ProductName.ToLowerInvariant().Contains("optimization result visualizer"))
                    {
                        BtnShow3DOld.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception e) { Trace.TraceError("{0}\r{1}", e.Message, e.StackTrace); }
        }

        private void fakeWnd_Closing(object sender, CancelEventArgs e)
        {
            // A WPF element can have only one parent, so the chart is removed from the closing
            // window before the constructor reuses it. The handler also unsubscribes itself.
            var wnd = sender as Window;
            if (wnd != null)
            {
                wnd.Content = null; // Reinitialize content of chart 3d window for third running ORV
                wnd.Closing -= fakeWnd_Closing;
            }
        }

        private void grid_GridKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Keys come from the hosted WinForms grid; a key it already handled is left alone.
            if (e.Handled)
            {
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                Window.GetWindow(this).Close();
                e.Handled = true;
                return;
            }
            if (e.Control && e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                // Ctrl+Tab moves to the next results tab and hands focus from the grid back to
                // this window.
                tabResults.SelectedIndex++;
                e.Handled = true;
                this.Focus();
                return;
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // When focus lands on the window itself, or on the null call from the first size pass,
            // a worker thread waits 100 ms. It then posts back to the UI context captured here to
            // move focus to the next element.
            if (e == null || e.NewFocus == null || e.NewFocus == this)
            {
                SynchronizationContext sync = SynchronizationContext.Current;
                new Thread(() =>
                {
                    Thread.Sleep(100);
                    sync.Post(__ =>
                    {
                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }, null);
                }).Start();
            }
        }

        private void InitHelper()
        {
            // For a real window with a model, moves it far off-screen so it is not seen before the
            // first size pass sets its bounds.
            if (_model != null && !_model.IsFakeWnd)
            {
                Left = -9999999;
                Top = -9999999;
                this.SizeChangedLegacy += ORVWindow_SizeChangedLegacy;
                this.DPIChanged += ORVWindow_DPIChanged;
                this.Loaded += ORVWindow_Loaded;
            }
        }

        private void ORVWindow_DPIChanged(object sender, EventArgs e)
        {
            IsDpiChanged = true;
        }

        private void ORVWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes itself so the forced size pass runs only on the first load.
            Loaded -= ORVWindow_Loaded;
            ORVWindow_SizeChangedLegacy(null, null);
        }

        private void ORVWindow_SizeChangedLegacy(object sender, EventArgs e)
        {
            if (_model != null && !_model.IsFakeWnd)
            {
                // Example: with ScaleFactorBy96DPI 1.25 on a 1920x1040 working area, the defaults
                // are 800 x 640, centred at left 560 and top 200. Each default is passed by ref to
                // ReadRegistryDouble, which may replace it with a saved value.
                if (!IsSizeInit)
                {
                    //Set default once
                    IsSizeInit = true;
                    IsDpiChanged = false;

                    System.Drawing.Rectangle workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                    var width_default = (1000 / ScaleFactorBy96DPI) > workingArea.Width ? workingArea.Width : (1000 / ScaleFactorBy96DPI);
                    double width = width_default;
                    RegHelpers.ReadRegistryDouble(ORV.Properties.Settings.Default.RegMain, "ORVW_Width", ref width);
                    var height_default = (800 / ScaleFactorBy96DPI) > workingArea.Height ? workingArea.Height : (800 / ScaleFactorBy96DPI);
                    double height = height_default;
                    RegHelpers.ReadRegistryDouble(ORV.Properties.Settings.Default.RegMain, "ORVW_Height", ref height);
                    double top = workingArea.Y + (workingArea.Height / 2d - height / 2);
                    RegHelpers.ReadRegistryDouble(ORV.Properties.Settings.Default.RegMain, "ORVW_Top", ref top);
                    double left = workingArea.X + (workingArea.Width / 2d - width / 2);
                    RegHelpers.ReadRegistryDouble(ORV.Properties.Settings.Default.RegMain, "ORVW_Left", ref left);
                    // If the saved top-left corner lies on no connected screen, the window keeps
                    // the restored size but is recentred on the primary screen.
                    if (!System.Windows.Forms.Screen.AllScreens.Any(s => s.WorkingArea.Contains((int)left, (int)top)))
                    {
                        top = workingArea.Y + (workingArea.Height / 2d - height / 2);
                        left = workingArea.X + (workingArea.Width / 2d - width / 2);
                    }
                    var hwnd = new WindowInteropHelper(this).Handle;
                    SetWindowPos(hwnd, IntPtr.Zero, (int)left, (int)top, (int)width, (int)height, SetWindowPosFlags.SWP_ASYNCWINDOWPOS);
                    string wndState = System.Windows.WindowState.Normal.ToString();
                    // A saved state string is parsed back with Enum.Parse, which throws on a name
                    // that is not a WindowState member.
                    if (RegHelpers.ReadRegistryString(ORV.Properties.Settings.Default.RegMain, "ORVW_WindowState", ref wndState))
                    {
                        this.WindowState = (WindowState)Enum.Parse(typeof(WindowState), wndState.ToString());
                    }
                    else
                    {
                        this.WindowState = WindowState.Normal;
                    }
                    // Only now, with bounds applied, is the table shown and focus moved into the
                    // window.
                    ucChartTb.Visibility = Visibility.Visible;
                    this.OnGotKeyboardFocus(null);
                }
                else
                {
                    // Check position
                    if (!IsDpiChanged)
                    {
                        // Finds the screen holding the window's top-left corner. If the window's
                        // bottom passes that screen's working area, the window moves up at the
                        // same size. Example: work area Y 0 and height 1040, window top 600 and
                        // height 600 give bottom 1200, so top becomes 440.
                        var screen = System.Windows.Forms.Screen.AllScreens
                            .SingleOrDefault(s => s.WorkingArea.Contains(WindowPosLegacy.Left, WindowPosLegacy.Top));
                        if (screen != null)
                        {
                            if ((WindowPosLegacy.Top + WindowPosLegacy.Height) > ((screen.WorkingArea.Y + screen.WorkingArea.Height)))
                            {
                                // To down
                                System.Drawing.Rectangle workingArea = screen.WorkingArea;
                                int top = workingArea.Y + screen.WorkingArea.Height - WindowPosLegacy.Height;
                                var hwnd = new WindowInteropHelper(this).Handle;
                                SetWindowPos(hwnd, IntPtr.Zero, WindowPosLegacy.Left, top, WindowPosLegacy.Width, WindowPosLegacy.Height, SetWindowPosFlags.SWP_ASYNCWINDOWPOS);
                            }
                        }
                    }
                    else
                    {
                        // After a DPI change the next size pass only clears the flag, so just that
                        // one pass is ignored.
                        IsDpiChanged = false;
                    }
                }
            }
        }

        private void ucChartTb_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once: loads the saved columns, filters and sorting into the table without
            // saving any of them.
            ucChartTb.Loaded -= ucChartTb_Loaded;

            ApplySettings(false, false, false, true);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            DPIChanged -= ORVWindow_DPIChanged;
            SizeChangedLegacy -= ORVWindow_SizeChangedLegacy;

            if (_model != null && !_model.IsFakeWnd)
            {
                // Bounds come from WindowPosLegacy and are stored as strings under the keys the
                // first size pass reads back.
                RegHelpers.SaveRegistryString(ORV.Properties.Settings.Default.RegMain, "ORVW_Height", WindowPosLegacy.Height.ToString());
                RegHelpers.SaveRegistryString(ORV.Properties.Settings.Default.RegMain, "ORVW_Width", WindowPosLegacy.Width.ToString());
                RegHelpers.SaveRegistryString(ORV.Properties.Settings.Default.RegMain, "ORVW_Top", WindowPosLegacy.Top.ToString());
                RegHelpers.SaveRegistryString(ORV.Properties.Settings.Default.RegMain, "ORVW_Left", WindowPosLegacy.Left.ToString());
                RegHelpers.SaveRegistryString(ORV.Properties.Settings.Default.RegMain, "ORVW_WindowState", this.WindowState.ToString());
            }

            if (ucChartTb != null)
            {
                ucChartTb.grid.GridKeyDown -= grid_GridKeyDown;
                var dc_table = ucChartTb.DataContext as TableViewDataContext;
                if (dc_table != null && dc_table.TableInfoObj != null)
                {
                    // Column order is synced from display indexes before the layout is saved.
                    dc_table.TableInfoObj.ReorderColumnsByIndexes();
                    dc_table.TableInfoObj.SaveFromRegistry(Path.Combine(ORV.Properties.Settings.Default.RegMain, ORV.Properties.Settings.Default.RegTableInfo));
                }
                ucChartTb.Dispose();
            }

            // The 3D control exists only when the licence activated, so it is disposed only then.
            if (!LicenseLigtningChart.Instance.IsError) // Check License
            {
                if (ucChart3d.Content is Chartd3DLightningChartControl ucChart3dLigtningChart)
                {
                    ucChart3dLigtningChart.Dispose();
                    ucChart3d.Content = null;
                }
            }

            if (_model != null)
            {
                // The model is disposed after every control that uses it and before
                // base.OnClosing.
                _model.Dispose();
            }
            base.OnClosing(e);
        }

        public void ShowTableSettingsDialog(int selectedTab)
        {
            var dc_table = ucChartTb.DataContext as TableViewDataContext;
            if (dc_table != null && dc_table.TableInfoObj != null)
            {
                dc_table.TableInfoObj.ReorderColumnsByIndexes();
                dc_table.TableInfoObj.ReorderColumnsByFilterIndexes();
                // The dialog edits a copy, so cancelling leaves the current settings untouched,
                // and selectedTab picks its opening page. On OK the edited object replaces the
                // original, and the dialog's default flags choose which parts ApplySettings saves.
                var vm = new Controls.TableSettingsVM(dc_table.Headers, dc_table.TableInfoObj.Copy()) { TabSelectedIndex = selectedTab };
                var win = new TableControlSettingsWindow() { DataContext = vm };
                win.Owner = this;
                if (win.ShowDialog() != true)
                {
                    return;
                }

                dc_table.TableInfoObj = vm.TableInfoObj;
                ApplySettings(win.VMContext.IsDefaultView, win.VMContext.IsDefaultSorting, win.VMContext.IsDefaultFilters, false);
            }
        }

        public void ApplySettings(bool isSaveView, bool isSaveSorting, bool isSaveFilters, bool isLoad)
        {
            Trace.TraceInformation("ORVWindow: ApplySettings");
            // Expects the table's DataContext to be a TableViewDataContext with TableInfoObj set,
            // since the final save dereferences both without a check. isLoad is passed to each
            // apply step.
            ucChartTb.ApplyShownColumns(isLoad);
            ucChartTb.ApplyFilters(isLoad);
            ucChartTb.ApplySortHeaders(isLoad);
            if (isSaveSorting)
            {
                ucChartTb.CheckSortHeadersDefaultIsRemove();
            }

            (ucChartTb.DataContext as TableViewDataContext).TableInfoObj.SaveFromRegistry(Path.Combine(ORV.Properties.Settings.Default.RegMain, ORV.Properties.Settings.Default.RegTableInfo),
                isSaveView, isSaveSorting, isSaveFilters);
        }

        #region Private methods

        private void Show3DChartSettings()
        {
        }

        #endregion
        #region Event handlers
        private void Show3D_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var model = base.DataContext as ORVViewModel;
            if (model == null)
            {
                return;
            }
            // The model's report goes to a temp file whose quoted path is passed to the separate
            // 3D viewer in the application folder. The viewer runs on its own and is not awaited.
            var format_report = Utils.TempFileName;
            model.SaveAsFormatReport(format_report);
            string path = AppDomain.CurrentDomain.BaseDirectory + "\\OR3DVisualizer.exe";
            var proc = new Process() { StartInfo = { FileName = path, Arguments = $"\"{format_report}\"" } };
            proc.Start();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void OnApplyRow(object sender, int selected_row)
        {
            // A negative index means no row is selected.
            if (selected_row < 0)
                return;

            var dc = (ORVViewModel)this.DataContext;

            // The grid index is a display position. Mapping it through the bound DataRow gives the
            // row's index in the underlying table, which differs once the view is sorted or
            // filtered.
            var item = ((DataRowView)((System.Windows.Forms.DataGridView)this.ucChartTb.grid.CustomDgv).Rows[selected_row].DataBoundItem).Row;
            var index_row = (ucChartTb.DataContext as TableViewDataContext).View.Table.Rows.IndexOf(item);

            var ch = ucChart2d.DataContext as Chart2DViewModel;
            if (ch != null)
            {
                // The 2D chart is fixed to the row before the model applies it.
                ch.FixInputRow(index_row);
            }

            dc.ApplyRow(index_row, this);
        }

        /// <summary>A table settings button: the dialog opens at the page its Tag names (columns, sorting, filters).</summary>
        private void TableSettings_Click(object sender, RoutedEventArgs e)
        {
            tabResults.SelectedIndex = 0;
            ShowTableSettingsDialog(Convert.ToInt32(((FrameworkElement)sender).Tag));
        }

        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            // The same check runs on both load and resize of a toolbar.
            Utils._overflow_check(sender);
        }

        private void ToolBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Utils._overflow_check(sender);
        }

        #endregion

    }
}
