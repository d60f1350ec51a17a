/*
 * Settings window for the LightningChart 3D view that keeps its size, position and state in the
 * registry. On first placement it works out a DPI-scaled default size, centres it on the primary
 * screen's working area, and lets stored values override that. It recentres if the stored top-left
 * lies on no screen, then applies the result through SetWindowPos. Later legacy size changes push
 * the window up when its bottom edge passes its screen's working area, except for the one that
 * follows a DPI change. OnClosing writes the current values back under the same keys.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using BrineLia;
using BrineLia.SimplesWPF;

namespace ORV.Controls.Chart3D_LightningChart
{
    /// <summary>
    /// Interaction logic for Chart3DLightningChartSettingsWindow.xaml
    /// </summary>
    public partial class Chart3DLightningChartSettingsWindow : PerMonitorDPIWindow
    {
        #region Fields

        /// <summary>
        /// Set by the first call of the size handler, whether it came from Loaded or from a legacy
        /// size change, so the registry restore runs only once.
        /// </summary>
        private bool IsSizeInit;
        /// <summary>
        /// Raised by DPIChanged so that the next legacy size change skips the bottom-edge check and
        /// only clears the flag.
        /// </summary>
        private bool IsDpiChanged;

        #endregion

        public Chart3DLightningChartSettingsWindow()
        {
            this.InitializeComponent();
            BrineLia.SimplesWPF.ButtonsHidder.CreateHidder(this);
            InitHelper();
            Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(System.Drawing.SystemColors.ButtonFace.A, System.Drawing.SystemColors.ButtonFace.R, System.Drawing.SystemColors.ButtonFace.G, System.Drawing.SystemColors.ButtonFace.B));
        }

        private void InitHelper()
        {
            SizeChangedLegacy += Chart3DLightningChartSettingsWindow_SizeChangedLegacy;
            DPIChanged += (object e, EventArgs a) =>
            {
                IsDpiChanged = true;
            };
            // Loaded calls the size handler directly, so the stored placement is applied even if
            // no legacy size change arrives first.
            Loaded += Chart3DLightningChartSettingsWindow_Loaded;
        }

        private void Chart3DLightningChartSettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Chart3DLightningChartSettingsWindow_SizeChangedLegacy(null, null);
        }

        private void Chart3DLightningChartSettingsWindow_SizeChangedLegacy(object sender, EventArgs e)
        {
            if (IsSizeInit == false)
            {
                IsSizeInit = true;
                // A DPI change seen before this first placement is cleared, so it cannot suppress
                // the next edge check.
                IsDpiChanged = false;
                var workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

                // Default width is 650 divided by ScaleFactorBy96DPI, capped at the working-area
                // width; e.g. a factor of 1.25 gives 520.
                var width = 650 / ScaleFactorBy96DPI;
                if (width > workingArea.Width)
                {
                    width = workingArea.Width;
                }
                var newWidth = width;
                // newWidth starts at the capped default and is passed by ref, so
                // ReadRegistryDouble can replace it with a stored width; nothing caps the replaced
                // value.
                RegHelpers.ReadRegistryDouble(Properties.Settings.Default.RegMain, "CH3DSW_Width", ref newWidth);

                var height = 350 / ScaleFactorBy96DPI;
                if (height > workingArea.Height)
                {
                    height = workingArea.Height;
                }
                var newHeight = height;
                RegHelpers.ReadRegistryDouble(Properties.Settings.Default.RegMain, "CH3DSW_Height", ref newHeight);

                // The default top centres the window vertically using the possibly stored height;
                // e.g. a working area at Y=0 and 1040 high with height 350 gives 0 + 520 − 175 =
                // 345.
                var top = workingArea.Y + ((workingArea.Height / 2) - (newHeight / 2));
                RegHelpers.ReadRegistryDouble(Properties.Settings.Default.RegMain, "CH3DSW_Top", ref top);

                var left = workingArea.X + ((workingArea.Width / 2) - (newWidth / 2));
                RegHelpers.ReadRegistryDouble(Properties.Settings.Default.RegMain, "CH3DSW_Left", ref left);

                // If the stored top-left corner lies in no screen's working area, both coordinates
                // fall back to the centred defaults while the stored size is kept.
                if (Screen.AllScreens.Any(s => s.WorkingArea.Contains((int)(left), (int)(top))) == false)
                {
                    top = workingArea.Y + ((workingArea.Height / 2) - (newHeight / 2));
                    left = workingArea.X + ((workingArea.Width / 2) - (newWidth / 2));
                }

                var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
                // Position and size are truncated to integers and applied in one SetWindowPos call
                // with SWP_ASYNCWINDOWPOS.
                SetWindowPos(interopHelper.Handle, IntPtr.Zero, (int)(left), (int)(top), (int)(newWidth), (int)(newHeight), SetWindowPosFlags.SWP_ASYNCWINDOWPOS);

                var windowState = WindowState.Normal.ToString();
                // The stored state string is parsed back into a WindowState only when the read
                // reports success; otherwise the window opens Normal.
                if (RegHelpers.ReadRegistryString(Properties.Settings.Default.RegMain, "CH3DSW_WindowState", ref windowState))
                {
                    WindowState = (WindowState)Enum.Parse(typeof(WindowState), windowState.ToString());
                }
                else
                {
                    WindowState = System.Windows.WindowState.Normal;
                }
            }
            else
            {
                if (IsDpiChanged == false)
                {
                    // Finds the screen whose working area holds the window's top-left corner; if
                    // there is none, nothing is adjusted.
                    var screen = Screen.AllScreens.SingleOrDefault(s => s.WorkingArea.Contains(WindowPosLegacy.Left, WindowPosLegacy.Top));

                    if (screen != null)
                    {
                        // When the bottom edge passes the working-area bottom, only the top moves,
                        // so the bottom aligns with it; e.g. Y=0, height 1040, top 900 and window
                        // height 350 give 1250 > 1040 and a new top of 690.
                        if (WindowPosLegacy.Top + WindowPosLegacy.Height > screen.WorkingArea.Y + screen.WorkingArea.Height)
                        {
                            var top = (screen.WorkingArea.Y + screen.WorkingArea.Height) - WindowPosLegacy.Height;

                            var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
                            SetWindowPos(interopHelper.Handle, IntPtr.Zero, WindowPosLegacy.Left, top, WindowPosLegacy.Width, WindowPosLegacy.Height, SetWindowPosFlags.SWP_ASYNCWINDOWPOS);
                        }
                    }
                }
                else
                {
                    // The size change right after a DPI change is left as it is and only resets
                    // the flag.
                    IsDpiChanged = false;
                }
            }
        }



        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closes with a true result whatever the DataContext holds.
            this.DialogResult = true;
        }

        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var list = sender as System.Windows.Controls.ListBox;
            if (list != null)
            {
                list.Items.Refresh();
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            Chart3DLightningChartVM charter = this.DataContext as Chart3DLightningChartVM;
            if (charter == null)
                return;
            charter.AddORSFile();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Stores the legacy position and size, plus WindowState, as strings under the same
            // keys read at first placement, before the base closing logic runs.
            RegHelpers.SaveRegistryString(Properties.Settings.Default.RegMain, "CH3DSW_Height", WindowPosLegacy.Height.ToString());
            RegHelpers.SaveRegistryString(Properties.Settings.Default.RegMain, "CH3DSW_Width", WindowPosLegacy.Width.ToString());
            RegHelpers.SaveRegistryString(Properties.Settings.Default.RegMain, "CH3DSW_Top", WindowPosLegacy.Top.ToString());
            RegHelpers.SaveRegistryString(Properties.Settings.Default.RegMain, "CH3DSW_Left", WindowPosLegacy.Left.ToString());
            RegHelpers.SaveRegistryString(Properties.Settings.Default.RegMain, "CH3DSW_WindowState", WindowState.ToString());
            base.OnClosing(e);
        }
    }
}
