/*
 * Three COM-visible progress dialogs that take an optimization manager object from a native
 * caller, show a WPF progress window modally over the caller's window, and return whether that
 * window ended with a true result. Each Show(long) runs the same sequence: cast the object to
 * IOptimizeManager, build the view with the manager passed by reference, make the native handle
 * the window's owner, pick a start position from the owner's show state, run ShowDialog, then
 * release the COM reference and force a collection. The int overloads widen the handle and
 * forward. Only COMOptProgress keeps something after the dialog closes, the view model's total
 * time estimate, which GetForecastResult reports in seconds; the other two always report -1.
 */
namespace ORWizard
{
    using OptimizeManager.interop;
    using ORWizard.ViewModel;
    using ORWizard.Views;
    using ProductPathInfo;
    using BrineLia;
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Interop;

    /// <summary>
    /// Progress dialog for a plain optimization; besides the dialog result it records the time
    /// estimate that GetForecastResult returns later.
    /// </summary>
    [ComVisible(true), ProgId("ORWizard.COMOptProgress"), Guid("1ef510ca-2119-4934-9688-976d36e4bc87"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class COMOptProgress : IProgressDlg
    {
        /// <summary>
        /// Widens a 32-bit handle and forwards, so both handle sizes take the same path.
        /// </summary>
        public bool Show(int hWndParent, object pOptimizationManager)
        {
            return Show((long)hWndParent, pOptimizationManager);
        }

        /// <summary>
        /// Returns false when the object is not an IOptimizeManager, when ShowDialog returns null,
        /// or when an exception is caught; otherwise it returns ShowDialog's value.
        /// </summary>
        public bool Show(long hWndParent, object pOptimizationManager)
        {
            bool? dialogResult = null;
            // A failed cast leaves the manager null, skips the whole block and leaves dialogResult
            // null, so the call returns false.
            IOptimizeManager inputOptManager = pOptimizationManager as IOptimizeManager;
            if (inputOptManager != null)
            {
                ProgressOptimizeView optimizeView = null;
                // Cleanup shared by the catch and the finally: it releases the COM reference,
                // drops the local references and forces a full collection. The delegate captures
                // the locals, so nulling them here clears the variables the method itself uses.
                System.Action action = delegate
                {
                    COMUtils.ReleaseComRef(inputOptManager);
                    inputOptManager = null;
                    optimizeView = null;
                    GC.Collect();
                    GC.WaitForFullGCComplete();
                };
                try
                {
                    // The manager goes in by reference, so the view receives the variable itself
                    // and not just a copy of its value.
                    optimizeView = new ProgressOptimizeView(ref inputOptManager);
                    // Setting Owner on the interop helper gives the WPF window a native Win32
                    // owner, which a WPF Owner property cannot take.
                    WindowInteropHelper helper = new WindowInteropHelper(optimizeView);
                    helper.Owner = new IntPtr(hWndParent);
                    optimizeView.ShowActivated = true;

                    // Maximized is the default, so a zero or negative handle, which is never
                    // queried, still gets a centered dialog.
                    ShowWindowState showstate = ShowWindowState.Maximized;
                    if (hWndParent > 0)
                    {
                        showstate = UIHelper.GetPlacement((IntPtr)hWndParent).showWindowState;
                    }
                    if (showstate == ShowWindowState.Maximized)
                    {
                        optimizeView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }
                    // A minimized or hidden owner is restored to normal before the modal window
                    // opens. The call is asynchronous and does not wait for the restore.
                    if (showstate == ShowWindowState.Minimized || showstate == ShowWindowState.Hide)
                    {
                        UIHelper.ShowWindowAsync((IntPtr)hWndParent, (int)ShowWindowState.Normal);
                    }
                    // Blocks until the window closes; for a window shown with ShowDialog the
                    // nullable result is only null if no DialogResult was set.
                    dialogResult = optimizeView.ShowDialog(); 
                        
                    // Read only after a normal close. If anything before this line throws, the
                    // field keeps its MinValue marker and GetForecastResult returns -1.
                    ApproximateOptimizationTime = (optimizeView.DataContext as ProgressBaseVM).TotalEstimate;
                }
                catch (Exception ex)
                {
                    // The COM reference is released and memory collected before the message box
                    // opens. That matters most for OutOfMemoryException, which swaps in a resource
                    // text for the exception message.
                    action();
                    Trace.TraceError(string.Format("{0}\r{1}", ex.Message, ex.StackTrace));
                    try
                    {
                        // The message box sits in its own try, so a failure while reporting the
                        // error is swallowed and cannot escape into the COM caller.
                        MessageBox.Show((ex is OutOfMemoryException) ? Properties.Resources.OutOfMemoty : ex.Message
                            , global::ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                    }
                    catch (Exception) { };
                }
                finally
                {
                    // Runs on both the normal and the exception path. After the catch has already
                    // run the cleanup, the captured locals are null here.
                    action();
                }
            }
            if (!dialogResult.HasValue)
            {
                return false;
            }
            return dialogResult.Value;
        }

        /// <summary>
        /// Returns a boxed double: -1 while no estimate has been captured, or the estimate's total
        /// seconds, for example 90.0 for a 1.5-minute TotalEstimate.
        /// </summary>
        public object GetForecastResult()
        {
            if(TimeSpan.MinValue == ApproximateOptimizationTime)
            {
                return -1d;
            }
            return ApproximateOptimizationTime.TotalSeconds;
        }

        /// <summary>
        /// TimeSpan.MinValue marks that no estimate exists yet. It changes only when a ShowDialog
        /// call completes normally.
        /// </summary>
        private TimeSpan ApproximateOptimizationTime = TimeSpan.MinValue;
    }

    /// <summary>
    /// Same flow as COMOptProgress, but with the ProgressWFOView window and no estimate captured
    /// after the dialog.
    /// </summary>
    [ComVisible(true), Guid("9dbdc635-ffdc-4bf5-a17c-a51f1cf9742a"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("ORWizard.COMWFOptProgress")]
    public class COMWFOptProgress : IProgressDlg
    {
        public bool Show(int hWndParent, object pOptimizationManager)
        {
            return Show((long)hWndParent, pOptimizationManager);
        }

        public bool Show(long hWndParent, object pOptimizationManager)
        {
            bool? dialogResult = null;
            IOptimizeManager inputOptManager = pOptimizationManager as IOptimizeManager;
            if (inputOptManager != null)
            {
                ProgressWFOView optimizeView = null;
                System.Action action = delegate
                {
                    COMUtils.ReleaseComRef(inputOptManager);
                    inputOptManager = null;
                    optimizeView = null;
                    GC.Collect();
                    GC.WaitForFullGCComplete();
                };
                try
                {
                    optimizeView = new ProgressWFOView(ref inputOptManager);
                    WindowInteropHelper helper = new WindowInteropHelper(optimizeView);
                    helper.Owner = new IntPtr(hWndParent);
                    optimizeView.ShowActivated = true;

                    ShowWindowState showstate = ShowWindowState.Maximized;
                    if (hWndParent > 0)
                    {
                        showstate = UIHelper.GetPlacement((IntPtr)hWndParent).showWindowState;
                    }
                    if (showstate == ShowWindowState.Maximized)
                    {
                        optimizeView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }
                    if (showstate == ShowWindowState.Minimized || showstate == ShowWindowState.Hide)
                    {
                        UIHelper.ShowWindowAsync((IntPtr)hWndParent, (int)ShowWindowState.Normal);
                    }
                    dialogResult = optimizeView.ShowDialog();
                }
                catch (Exception ex)
                {
                    action();
                    Trace.TraceError(string.Format("{0}\r{1}", ex.Message, ex.StackTrace));
                    try
                    {
                        MessageBox.Show((ex is OutOfMemoryException) ? Properties.Resources.OutOfMemoty : ex.Message
                            , global::ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                    }
                    catch (Exception) { };
                }
                finally
                {
                    action();
                }
            }
            if (!dialogResult.HasValue)
            {
                return false;
            }
            return dialogResult.Value;
        }

        /// <summary>
        /// No estimate is recorded by this class, so the forecast is always -1.
        /// </summary>
        public object GetForecastResult()
        {
            return -1d;
        }
    }
    /// <summary>
    /// Same flow again, with the ProgressMatrixView window; it likewise records no estimate.
    /// </summary>
    [ComVisible(true), Guid("0b0a0165-3567-4815-ac61-535b633e87ea"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("ORWizard.COMMatrixOptProgress")]
    public class COMMatrixOptProgress : IProgressDlg
    {
        public bool Show(int hWndParent, object pOptimizationManager)
        {
            return Show((long)hWndParent, pOptimizationManager);
        }

        public bool Show(long hWndParent, object pOptimizationManager)
        {
            bool? dialogResult = null;
            IOptimizeManager inputOptManager = pOptimizationManager as IOptimizeManager;
            if (inputOptManager != null)
            {
                ProgressMatrixView optimizeView = null;
                System.Action action = delegate
                {
                    COMUtils.ReleaseComRef(inputOptManager);
                    inputOptManager = null;
                    optimizeView = null;
                    GC.Collect();
                    GC.WaitForFullGCComplete();
                };
                try
                {
                    optimizeView = new ProgressMatrixView(ref inputOptManager);
                    WindowInteropHelper helper = new WindowInteropHelper(optimizeView);
                    helper.Owner = new IntPtr(hWndParent);
                    optimizeView.ShowActivated = true;

                    ShowWindowState showstate = ShowWindowState.Maximized;
                    if (hWndParent > 0)
                    {
                        showstate = UIHelper.GetPlacement((IntPtr)hWndParent).showWindowState;
                    }
                    if (showstate == ShowWindowState.Maximized)
                    {
                        optimizeView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }
                    if (showstate == ShowWindowState.Minimized || showstate == ShowWindowState.Hide)
                    {
                        UIHelper.ShowWindowAsync((IntPtr)hWndParent, (int)ShowWindowState.Normal);
                    }
                    dialogResult = optimizeView.ShowDialog();
                }
                catch (Exception ex)
                {
                    action();
                    Trace.TraceError(string.Format("{0}\r{1}", ex.Message, ex.StackTrace));
                    try
                    {
                        MessageBox.Show((ex is OutOfMemoryException) ? Properties.Resources.OutOfMemoty : ex.Message
                            , global::ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                    }
                    catch (Exception) { };
                }
                finally
                {
                    action();
                }
            }
            if (!dialogResult.HasValue)
            {
                return false;
            }
            return dialogResult.Value;
        }

        /// <summary>
        /// Always -1, the same "no estimate" value COMOptProgress uses.
        /// </summary>
        public object GetForecastResult()
        {
            return -1d;
        }
    }
}
