/*
 * COM entry points that open the optimization wizard and the comparison dialog used for applying
 * optimized inputs. Both wizard methods follow one pattern: cast the COM object to
 * IOptimizeManager, build an OptimizeStepView owned by the caller's native window, run it modally,
 * then release the COM references and force a collection. The dynamic-trading variant also hands
 * the view an actions object and reports a failed or cancelled wizard as a COMException carrying
 * E_FAIL instead of a bool. The comparison dialog stores its dialog and the UI thread's
 * TaskScheduler in fields. That lets DeactivateApplyInputsDlg, called while the dialog is open,
 * post a close back to the UI thread, which makes the pending Show call return false.
 */
namespace ORWizard
{
    using OptimizeManager.interop;
    using ORWizard.Helper;
    using ORWizard.ViewElements;
    using ORWizard.ViewModel;
    using ORWizard.Views;
    using ProductPathInfo;
    using BrineLia;
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using WPFControls;

    [ComVisible(true), ProgId("ORWizard.COMWizard"), Guid("d5fc84fc-5b2f-44bc-a340-ebd3ac5ce6d9"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class COMWizard : IOptimizationWizard
    {
        /// <summary>
        /// The open comparison dialog. It is set only while ShowApplyingOptimizeComparison waits in
        /// ShowModal, so SetDlgResultTask finds null when no dialog is open.
        /// </summary>
        private CustomMessageBox m_ApplyInputsDlg = null;
        /// <summary>
        /// Scheduler of the thread that last showed the comparison dialog. It stays set after the
        /// dialog closes and stays null until the first dialog is shown.
        /// </summary>
        private TaskScheduler m_UI_scheduler = null;

        public bool ShowOptimizationWizard(int _hwnd, object pOptimizationManager, int currency_code)
        {
            
            
            return ShowOptimizationWizard((long)_hwnd, pOptimizationManager, currency_code);
        }

        /// <summary>
        /// Returns the dialog's true/false result, or false when the object is not an
        /// IOptimizeManager or when an exception was caught and shown in a message box.
        /// </summary>
        public bool ShowOptimizationWizard(long _hwnd, object pOptimizationManager, int currency_code)
        {
            bool? dialogResult = null;
            IOptimizeManager inputOptManager = pOptimizationManager as IOptimizeManager;
            if (inputOptManager != null)
            {
                OptimizeStepView optimizeView = null;
                System.Action action = delegate
                {
                    optimizeView = null;
                    COMUtils.ReleaseComRef(inputOptManager);
                    inputOptManager = null;
                    GC.Collect();
                    GC.WaitForFullGCComplete();
                };
                try
                {
                    // Writes the currency into the process-wide settings before the view is built.
                    // Nothing here resets it, so the value stays after the call.
                    GlobalSettings.Instance.CurrencyCode = currency_code;
                    // Kept off the taskbar, so the wizard appears only as a window owned by the
                    // caller.
                    optimizeView = new OptimizeStepView(ref inputOptManager)
                    {
                        ShowInTaskbar = false
                    };
                    optimizeView.ShowActivated = true;
                    UIHelper.SetWindowOwner(optimizeView, _hwnd, true);

                    // A zero or negative handle is never queried and keeps the Maximized default,
                    // so the wizard opens centered on the screen.
                    ShowWindowState showstate = ShowWindowState.Maximized;
                    if (_hwnd > 0)
                    {
                        showstate = UIHelper.GetPlacement((IntPtr)_hwnd).showWindowState;
                    }
                    if (showstate == ShowWindowState.Maximized)
                    {
                        optimizeView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }
                    // A minimized or hidden owner is asked, asynchronously, to return to normal so
                    // the modal wizard has a visible owner.
                    if (showstate == ShowWindowState.Minimized || showstate == ShowWindowState.Hide)
                    {
                        UIHelper.ShowWindowAsync((IntPtr)_hwnd, (int)ShowWindowState.Normal);
                    }
                    dialogResult = optimizeView.ShowDialog();
                }
                catch (Exception ex)
                {
                    // Releases the manager before the error box blocks; the finally below then
                    // runs the same cleanup on the already-nulled locals.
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

        public void ShowDTOptimizeWizard(int _hwnd, object pOptimizationManager, object pDTActions)
        {
            ShowDTOptimizeWizard((long)_hwnd, pOptimizationManager, pDTActions);
        }

        /// <summary>
        /// Reports failure by throwing instead of returning. A non-IOptimizeManager object, a
        /// cancelled wizard, or a caught exception all end in the COMException below.
        /// </summary>
        public void ShowDTOptimizeWizard(long _hwnd, object pOptimizationManager, object pDTActions)
        {
            bool? dialogResult = null;
            IOptimizeManager inputOptManager = pOptimizationManager as IOptimizeManager;
            // May be null if the object lacks IDynamicTradingActions; the wizard still opens, and
            // the null is what reaches SetDynamicTradingFlag.
            IDynamicTradingActions DTActions = pDTActions as IDynamicTradingActions;
            if (inputOptManager != null)
            {
                OptimizeStepView optimizeView = null;
                // Besides the manager, this cleanup also releases the dynamic-trading actions
                // object, since the method owns both references.
                System.Action action = delegate
                {
                    optimizeView = null;
                    COMUtils.ReleaseComRef(inputOptManager);
                    inputOptManager = null;
                    COMUtils.ReleaseComRef(DTActions);
                    DTActions = null;
                    GC.Collect();
                    GC.WaitForFullGCComplete();
                };
                try
                {
                    optimizeView = new OptimizeStepView(ref inputOptManager)
                    {
                        ShowInTaskbar = false
                    };
                    optimizeView.ShowActivated = true;
                    UIHelper.SetWindowOwner(optimizeView, _hwnd, true);

                    ShowWindowState showstate = ShowWindowState.Maximized;
                    if (_hwnd > 0)
                    {
                        showstate = UIHelper.GetPlacement((IntPtr)_hwnd).showWindowState;
                    }
                    if (showstate == ShowWindowState.Maximized)
                    {
                        optimizeView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }
                    if (showstate == ShowWindowState.Minimized || showstate == ShowWindowState.Hide)
                    {
                        UIHelper.ShowWindowAsync((IntPtr)_hwnd, (int)ShowWindowState.Normal);
                    }
                    // The actions are handed over after the window setup and before ShowDialog, so
                    // they are in place when the wizard starts.
                    optimizeView.SetDynamicTradingFlag(ref DTActions);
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
            // Covers null as well as false. The caller sees HRESULT E_FAIL (0x80004005, which is
            // -2147467259 as an int) through COM interop.
            if (!dialogResult.HasValue || !dialogResult.Value)
            {
                long E_FAIL = unchecked((long)0x80004005);
                throw new System.Runtime.InteropServices.COMException("", (int)E_FAIL);
            }
        }
       
        /// <summary>
        /// Shows the comparison view for the given id and rows. It returns true only when the user
        /// picks Apply; a close forced by SetDlgResultTask, a cancel, or an exception gives false.
        /// </summary>
        public bool ShowApplyingOptimizeComparison(long hwnd, string id, string[] arr)
        {
            try
            {
                OptimizeComparsionVM vm = new OptimizeComparsionVM(arr);
                OptimizeComparisonControl window = new OptimizeComparisonControl()
                {
                    DataContext = vm,
                };
                // The dialog is stored in the field before it is shown, so a deactivate request
                // arriving during ShowModal can find it and close it.
                m_ApplyInputsDlg = CustomMessageBox.Create(string.Empty, string.Format(Properties.Resources.DynamicTradingOptimizationResults
                                                            , id ),
                                                                                            CustomMessageBoxButtons.ApplyCancel
                                                                                            , CustomMessageBoxImage.None
                                                                                            , CustomMessageBoxResult.Apply, null, hwnd
                                                                                            , 800, 373, 600, 373, SizeToContent.WidthAndHeight
                                                                                            , CustomMessageBoxCustomViewPosition.StretchOnly
                                                                                            , (FrameworkElement)window, 500, null, null, null, null, null, null, null, false, false);
                // Captured on the calling thread before ShowModal blocks.
                // FromCurrentSynchronizationContext throws when that thread has no synchronization
                // context, which lands in the catch below.
                m_UI_scheduler = TaskScheduler.FromCurrentSynchronizationContext();
                var res = CustomMessageBox.ShowModal(m_ApplyInputsDlg, false);
                vm.Dispose();
                
                m_ApplyInputsDlg = null;

                // SetDlgResultTask forces the No result, so a deactivated dialog compares unequal
                // to Apply here.
                return res == CustomMessageBoxResult.Apply;
            }
            catch (Exception ex)
            {
                Trace.TraceError(string.Format("{0}", ex.Message));
            }
            return false;
        }

        /// <summary>
        /// Must run on the dialog's thread, which is why DeactivateApplyInputsDlg schedules it.
        /// Forcing the No result before Close makes the waiting ShowModal return No instead of
        /// Apply; it does nothing when no dialog is open.
        /// </summary>
        public void SetDlgResultTask()
        {
            try
            {
                if (m_ApplyInputsDlg != null)
                {
                    m_ApplyInputsDlg.Result = CustomMessageBoxResult.No;
                    m_ApplyInputsDlg.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(string.Format("{0}", ex.Message));
            }

        }

        public bool ShowDTApplyInputsDlg(int _hwnd, string applyInputsParams) 
        {            
            return ShowDTApplyInputsDlg((long)_hwnd, applyInputsParams);
        }


        /// <summary>
        /// Splits on semicolons: the first field is the id and the rest become the rows. For
        /// example "A7;x;y" gives id "A7" and rows x and y, while an empty string gives an empty id
        /// and no rows.
        /// </summary>
        public bool ShowDTApplyInputsDlg(long _hwnd, string applyInputsParams)
        {
            var item = applyInputsParams.Split(';');
            var arr = item.Skip(1).ToArray();
            var id = item[0];
            return ShowApplyingOptimizeComparison(_hwnd, id, arr);           
        }

        /// <summary>
        /// Can be called from any thread: the close is wrapped in a Task and started on the
        /// scheduler saved by the dialog, so SetDlgResultTask runs on the UI thread.
        /// </summary>
        public void DeactivateApplyInputsDlg()
        {            
            try
            {
                System.Action act = null;
                if (act == null)
                {
                    act = new System.Action(() => { SetDlgResultTask(); });
                }
                var task = new Task(act);
                // Before any dialog has been shown the scheduler is null; Task.Start then throws
                // ArgumentNullException, which is only logged.
                task.Start(m_UI_scheduler);
            }
            catch (Exception ex)
            {
                Trace.TraceError(string.Format("{0}", ex.Message));
            }
        }

    }

}
