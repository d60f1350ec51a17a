/*
 * A license-list control whose column header is kept separate from the list lvLicenses and follows
 * its scrolling. On first load, a background task polls the view model every 200 ms through the UI
 * synchronization context until loading is done. It then either starts the new-license payment
 * flow or simply unlocks commands. During layout the list's inner ScrollViewer is found once, and
 * value-change hooks copy its horizontal offset and widths onto the header. Once item containers
 * are generated, the selected license is scrolled into view one time.
 */
using System;
using System.Linq;
using System;
using System.Windows;
using BeldeRia;
using System.Windows.Controls;
using BeldeRia.Properties;
using BrineLia.SimplesWPF;
using System.Threading.Tasks;
using System.Threading;
using System.ComponentModel;

namespace BeldeRia.WELVIVIK.LicenseManager.ViewElements
{
    /// <summary>
    /// Логика взаимодействия для LicenseManagerControl.xaml
    /// </summary>
    public partial class LicenseManagerControl : UserControl
    {
        /// <summary>
        /// Null until the list template has produced its ScrollViewer; LayoutUpdated fills it, and
        /// every width and offset handler reads it.
        /// </summary>
        private ScrollViewer _scrollViewer;
        /// <summary>
        /// Captured in the constructor on the UI thread; the polling task uses it to read
        /// DataContext and run view-model actions on that thread.
        /// </summary>
        private SynchronizationContext _syncContext { get; set; }

        public LicenseManagerControl()
        {
            InitializeComponent();

            _syncContext = BrineLia.BaseViewModel.GetSynchronizationContext();

            LayoutUpdated += LicenseManagerControl_LayoutUpdated;
            Loaded += LicenseManagerControl_Loaded;
            
            lvLicenses.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
        }

        private void LicenseManagerControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means only one polling task is started per control, even if Loaded is
            // raised again after reparenting.
            Loaded -= LicenseManagerControl_Loaded;

            Task t = new Task(() =>
            {
                // Ends only when the view model is disposed or once loading finishes. While
                // DataContext is not a LicenseManagerVM, or the model is still loading, it keeps
                // polling indefinitely.
                while (true)
                {
                    ViewModel.LicenseManagerVM vmContext = null;

                    // Send blocks until the delegate has run on the UI thread, so vmContext is set
                    // before the checks below.
                    _syncContext.Send((__) => 
                    {
                        vmContext = VMContext;
                    }, null);

                    if (vmContext != null)
                    {
                        // Returning here ends the task without setting IsLockCommands to false.
                        if (vmContext.IsDisposed) { return; }
                        if (!vmContext.IsAwaitLoadState && vmContext.Licenses != null)
                        {
                            if (vmContext.IsNewUserAndLicense)
                            {
                                // Read as (no active license and LogonStatus is AmbiguousLicense,
                                // NoLicenses or LicExpired) or IsStartAutoPayLicense. Example: one
                                // active license with status NoLicenses fails the first part, so
                                // payment starts only if IsStartAutoPayLicense is true.
                                if (!vmContext.Licenses.Any(l => l.IsActive) && (vmContext.LogonStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_AmbiguousLicense
                                     || vmContext.LogonStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_NoLicenses || vmContext.LogonStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_LicExpired) || vmContext.IsStartAutoPayLicense)
                                {
                                    // Set from the background thread, followed by a 500 ms pause
                                    // before the UI-thread step.
                                    vmContext.IsCancelPayOut = true;
                                    Thread.Sleep(500);
                                    _syncContext.Send((__) =>
                                    {
                                        vmContext.IsPayLicense = true;
                                        // Commands are unlocked and IsPayLicense is set before
                                        // NewLicenseCommand executes, in that order, on the UI
                                        // thread.
                                        vmContext.IsLockCommands = false; 
                                        vmContext.NewLicenseCommand.Execute(Window.GetWindow(this));
                                    }, null);
                                    break;
                                }
                            }

                            // Reached when the payment branch is not taken, including for users
                            // who are not new; this only unlocks commands.
                            vmContext.IsLockCommands = false;

                            break;
                        }
                    }
                    Thread.Sleep(200);
                }
            });
            t.Start();
        }
        
        /// <summary>
        /// LayoutUpdated fires on every layout pass. The first pass that finds the ScrollViewer
        /// attaches the hooks, and the next pass unsubscribes. If no ScrollViewer is ever found,
        /// the search repeats on each pass.
        /// </summary>
        private void LicenseManagerControl_LayoutUpdated(object sender, EventArgs e)
        {
            if (_scrollViewer == null)
            {
                _scrollViewer = (ScrollViewer)lvLicenses.Descendants<ScrollViewer>().FirstOrDefault();

                if (_scrollViewer != null)
                {
                    DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(ScrollViewer.HorizontalOffsetProperty, typeof(ScrollViewer));
                    dpd.AddValueChanged(_scrollViewer, HorizontalOffsetPropertyChanged);

                    dpd = DependencyPropertyDescriptor.FromProperty(ScrollViewer.ActualWidthProperty, typeof(FrameworkElement));
                    // The cast in ContentActualWidthPropertyChanged relies on Content being a
                    // FrameworkElement; this hook tracks the content's width, not the viewer's.
                    dpd.AddValueChanged(_scrollViewer.Content, ContentActualWidthPropertyChanged);

                    dpd = DependencyPropertyDescriptor.FromProperty(ScrollViewer.ActualWidthProperty, typeof(ScrollViewer));
                    dpd.AddValueChanged(_scrollViewer, _scrollViewerActualWidthPropertyChanged);

                    dpd = DependencyPropertyDescriptor.FromProperty(ScrollViewer.ViewportWidthProperty, typeof(ScrollViewer));
                    dpd.AddValueChanged(_scrollViewer, _scrollViewerViewportWidthProperty);
                }
            }
            else
            {
                LayoutUpdated -= LicenseManagerControl_LayoutUpdated;
            }
        }

        private void _scrollViewerViewportWidthProperty(object sender, EventArgs e)
        {
            if (!Double.IsNaN(_scrollViewer.ViewportWidth) && !Double.IsNaN(lvLicenses.ActualWidth))
            {
                // The gap between the viewer's width and its viewport is the space taken by the
                // vertical scrollbar. The header spacer gets that width so the columns line up;
                // for example, 500 - 483 gives 17. Math.Abs keeps the width from going negative.
                brdHeaderVScroll.Width = Math.Abs(_scrollViewer.ActualWidth - _scrollViewer.ViewportWidth);
            }
        }

        private void _scrollViewerActualWidthPropertyChanged(object sender, EventArgs e)
        {
            if (!Double.IsNaN(_scrollViewer.ViewportWidth) && !Double.IsNaN(lvLicenses.ActualWidth))
            {
                // Same computation, triggered when the viewer's own width changes rather than its
                // viewport.
                brdHeaderVScroll.Width = Math.Abs(_scrollViewer.ActualWidth - _scrollViewer.ViewportWidth);
            }
        }

        private void ContentActualWidthPropertyChanged(object sender, EventArgs e)
        {
            // The header grid follows the full content width, so the header spans as far as the
            // rows when they scroll horizontally.
            HeaderGrid.Width = ((FrameworkElement)_scrollViewer.Content).ActualWidth;
        }

        private void HorizontalOffsetPropertyChanged(object sender, EventArgs e)
        {
            // The header viewer follows the list's horizontal offset, so column titles scroll with
            // the rows.
            HeaderViewer.ScrollToHorizontalOffset(_scrollViewer.HorizontalOffset);
        }

        public ViewModel.LicenseManagerVM VMContext
        {
            get { return DataContext as ViewModel.LicenseManagerVM; }
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (lvLicenses.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated && VMContext != null)
            {
                // Removed on the first generated pass that has a view model, so later
                // regenerations do not scroll again.
                lvLicenses.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;

                ViewModel.LicenseVM license = VMContext.Licenses.FirstOrDefault(l => l.IsSelected);
                if (license != null)
                {
                    DependencyObject container = lvLicenses.ItemContainerGenerator.ContainerFromItem(license);
                    // If no license has IsSelected, or its container is not a FrameworkElement,
                    // nothing is scrolled.
                    if (container is FrameworkElement) (container as FrameworkElement).BringIntoView();
                }
            }
        }
    }
}
