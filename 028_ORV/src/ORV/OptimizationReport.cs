/*
 * Exposes a COM-visible entry point that builds a view model from an optimizer results object. It
 * shows that model in a WPF window owned by the caller's native window handle. The window is
 * either shown modelessly and handed to WindowMessages.DoWhileExit, or shown as a modal dialog.
 * Afterward the COM reference is released and a full collection is requested, on both the success
 * and failure paths. DoEvents and ExitFrame together run the dispatcher's pending work once.
 */
using System;
using System.Runtime.InteropServices;
using OptimizeManager;
using OptimizeManager.interop;
using ORVProxyInterface.Interop;
using System.Windows;
using System.Windows.Interop;
using System.Diagnostics;
using System.Windows.Threading;
using ORV.Properties;
using ProductPathInfo;
using BrineLia.SimplesWPF;

namespace ORV
{
    [ProgId("ORVisualizerLibrary.ORVisualizerLibrary.1")]
    [Guid("6cb592e2-137c-4b32-af9f-ed4fa8f2de4e")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class OptimizationReport : IOptimizationReport
    {
        public void ShowReport(object pObject, int hWnd, int isRealModal, string report_file_path)
        {
            // The explicit cast throws if pObject does not implement the interface. A null pObject
            // casts to null, and the method then does nothing.
            IOptimizationResultsHelper helper = (IOptimizationResultsHelper)pObject;
            if (helper != null)
            {
                Trace.TraceInformation("ShowReport: Init model");
                // A null model ends the call without creating a window.
                ORVViewModel model = ORVViewModel.FromStrategyOptimizerResults(ref helper, report_file_path, false);
                if (model == null)
                {
                    return;
                }
                Trace.TraceInformation("ShowReport: Model created");
                Trace.TraceInformation("ShowReport: Init Window");
                ORVWindow window = null;

                // Shared cleanup releases the COM reference, drops the local references and
                // requests a full garbage collection.
                Action ReleaseCOMObject = delegate
                {
                    Utils.ReleaseComRef( helper);
                    helper = null;
                    window = null;
                    GC.Collect();
                    GC.WaitForFullGCComplete();
                };
                try
                {
                    window = new ORVWindow(model);
                    Trace.TraceInformation("ShowReport: Window created");
                    WindowInteropHelper wndHlpr = new WindowInteropHelper(window);
                    // Setting the native handle as Owner ties the WPF window to the host's window.
                    wndHlpr.Owner = new IntPtr(hWnd);
                    window.ShowActivated = true;
                    Trace.TraceInformation("ShowReport: Show Dialog");
                    // Zero shows the window and then calls WindowMessages.DoWhileExit with it. Any
                    // other value blocks in ShowDialog until the window closes.
                    if (isRealModal == 0)
                    {
                        window.Show();
                        WindowMessages.DoWhileExit(window);
                    }
                    else
                    {
                        window.ShowDialog();
                    }

                }
                catch (Exception e)
                {
                    // On failure the cleanup runs before the message box, and the finally block
                    // runs it a second time.
                    ReleaseCOMObject();
                    Trace.TraceError(string.Format("{0}\r{1}", e.Message, e.StackTrace));
                    // Errors raised while showing the message box are discarded, so the finally
                    // block still runs.
                    try
                    {
                        // OutOfMemoryException shows a resource string instead of its own message.
                        // The caption falls back to the product name when model is null.
                        MessageBox.Show(e is OutOfMemoryException ? Resources.OutOfMemoty : e.Message,
                    (model != null ? model.Title : ProductPathInfo.ProductPathInfo.ProductName),
                       MessageBoxButton.OK,
                       MessageBoxImage.Hand,
                       MessageBoxResult.OK);
                    }
                    catch (Exception)
                    { }
                }
                finally
                {
                    ReleaseCOMObject();
                }
            }
        }

        public  void DoEvents()
        {
            // Queues ExitFrame at Background priority and then pushes a nested frame. Work queued
            // at higher priority runs first, then ExitFrame clears Continue and PushFrame returns.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        public object ExitFrame(object f)
        {
            ((DispatcherFrame)f).Continue = false;
            return null;
        }
        /// <summary>
        /// Close does nothing.
        /// </summary>
        public void Close()
        { }
    }
}
