/*
 * Base window for progress views that ties the data context's state to the taskbar. BaseInit gives
 * the view model this window and subscribes to its property changes, so an IsPaused change sets
 * the taskbar state. ProgressBar_ValueChanged also pushes the bar's fraction to the taskbar.
 * Closing first asks the view model to stop; if it refuses, the close is cancelled and the view
 * model stays alive.
 */
using ORWizard.ViewModel;
using BrineLia;
using BrineLia.SimplesWPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shell;

namespace ORWizard.Views
{
    /// <summary>
    /// What the classic, walk-forward and matrix progress windows share: the taskbar progress, the close that
    /// asks the view model to stop, and the handlers their XAML names.
    /// </summary>
    public class ProgressViewBase : Window
    {
        /// <summary>
        /// Called by the derived view after its InitializeComponent: the view model's Window and
        /// PropertyChanged hook must exist before Init runs.
        /// </summary>
        protected void BaseInit()
        {
            ButtonsHidder.CreateHidder(this);
            if (DataContext is BaseViewModel vm)
            {
                vm.Window = this;
                vm.PropertyChanged += vm_PropertyChanged;
            }
        }

        private void vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is ProgressBaseVM vm && e.PropertyName == Notify.GetPropertyName(() => vm.IsPaused))
            {
                // Each state is assigned only when it differs from the current one.
                if (vm.IsPaused && TaskbarItemInfo.ProgressState != TaskbarItemProgressState.Paused)
                    TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Paused;
                else if (!vm.IsPaused && TaskbarItemInfo.ProgressState != TaskbarItemProgressState.Normal)
                    TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DataContext is ProgressBaseVM vm)
            {
                // Brake decides the close. When it returns true, the window link is dropped and
                // the view model disposed; when it returns false, the window stays open.
                if (vm.Brake(this))
                {
                    vm.Window = null;
                    vm.Dispose();
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
            // The taskbar progress is cleared only when the close goes ahead.
            TaskbarItemInfo.ProgressState = TaskbarItemProgressState.None;
            base.OnClosing(e);
        }

        protected void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender is StackPanel sp && sp.ActualWidth > sp.MinWidth)
            {
                // MinWidth only grows, so the panel never shrinks below the widest width it has
                // reached.
                sp.MinWidth = sp.ActualWidth;
            }
        }

        protected void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape goes through Close, so the Brake check in OnClosing still applies.
                Close();
            }
        }

        protected void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sender is ProgressBar pb)
            {
                if (DataContext is ProgressBaseVM context)
                {
                    if (context.IsPaused && TaskbarItemInfo.ProgressState != TaskbarItemProgressState.Paused)
                        TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Paused;
                    else if (!context.IsPaused && TaskbarItemInfo.ProgressState != TaskbarItemProgressState.Normal)
                        TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;
                    // The taskbar takes a fraction from 0 to 1; for example, a Value of 25 with a
                    // Maximum of 100 gives 0.25.
                    TaskbarItemInfo.ProgressValue = pb.Value / pb.Maximum;
                }
            }
        }
    }
}
