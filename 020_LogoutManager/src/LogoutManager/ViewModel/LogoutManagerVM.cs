/*
 * Runs the logout in the background and reports progress to the window. On creation it starts one
 * task that refreshes the process list every second. A second task repeats Logout, followed by
 * Logon on success, until a pass succeeds or the job stops. Both tasks watch _isJob, which Dispose
 * or the end of the work clears. Close requests from the window and the finished work both pass
 * through CheckCloseApp.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using System.Diagnostics;

using BrineLia;
using WPFControls;
using ProductPathInfo;

namespace LogoutManager.ViewModel
{
    public class LogoutManagerVM : BaseViewModel, IManagerHelper
    {        
        LogoutManagerImpl _manager;

        private List<Process> _actualProcList = new List<Process>();
        /// <summary>
        /// Set from the worker tasks; each set raises a change notification.
        /// </summary>
        public List<Process> CurrentMCProcesses
        {
            get { return _actualProcList; }
            set
            {
                _actualProcList = value;
                OnPropertyChanged(() => CurrentMCProcesses);
            }
        }

        private bool _isJob = true;
        public bool IsJob { get { return _isJob;} }

        public string Title
        {
            get
            {
                return string.Format("{0} {1}", ProductPathInfo.ProductPathInfo.ProductName, Properties.Resources.LogoutManager);
            }
        }

        public LogoutManagerVM(string logoutProcess) : base(null)
        {
            _manager = new LogoutManagerImpl(logoutProcess, this);

            // Runs at least once, then refreshes every second until _isJob is cleared.
            var pr = new System.Threading.Tasks.Task(()=>
            {
                do {
                    CurrentMCProcesses = _manager.AllMCProcesses;
                    System.Threading.Thread.Sleep(1000);
                } while (_isJob);
            });
            pr.Start();
            
            var t = new System.Threading.Tasks.Task(() =>
            {
                bool bResult = true;
                CurrentMCProcesses = _manager.AllMCProcesses;
                // A failed Logout means some process outlived its wait, so the whole pass is tried
                // again. Logon runs only after a pass succeeds while the job has not been stopped.
                do
                {
                    bResult = _manager.Logout();
                    if (bResult && IsJob)
                        _manager.Logon();
                } while (!bResult && IsJob);

                // After the loop the job is marked done, and CheckCloseApp runs synchronously
                // through syncContext. Because IsJob is now false, it closes an open question box
                // or else the main window.
                _isJob = false;
                syncContext.Send(new System.Threading.SendOrPostCallback((__) =>
                {
                    CheckCloseApp(System.Windows.Application.Current.MainWindow, false);
                }), null);
            });

            t.Start();
        }

        public ICommand TerminateAll { get
        {
            return new BaseCommand((x) =>
            {
                _isMsgBoxActive = true;
                                    
                CustomMessageBoxResult CMBReslt =
                WPFControls.CustomMessageBox.Show(
                    Properties.Resources.QuestionForcingTermination,
                    ProductPathInfo.ProductPathInfo.ProductName,
                    CustomMessageBoxButtons.YesNo,
                    CustomMessageBoxImage.Warning,
                    CustomMessageBoxResult.Yes,
                    x as Window);

                if (CMBReslt == CustomMessageBoxResult.Yes)
                    _manager.KillAll();

                _isMsgBoxActive = false;
            });
        } }

        WPFControls.CustomMessageBox _wndCMBActive = null;

        bool _isMsgBoxActive = false;
        /// <summary>
        /// False while one of this model's message boxes is open, so TryClose does not bring other
        /// windows up over the dialog.
        /// </summary>
        public bool isBringProcesses { get { return _isMsgBoxActive == false; } }

        /// <summary>
        /// While the job runs and no question box is open, it asks the user. A Yes, or the job
        /// finishing during the question, returns true, and when the window is not already closing
        /// it also closes wnd; it returns false if wnd is null. If a box is already open, it
        /// returns false. Once the job is over, an open box is closed and false is returned;
        /// otherwise, when not already closing, wnd is closed and true is returned.
        /// </summary>
        public bool CheckCloseApp(Window wnd, bool isClosing)
        {                
            if (IsJob)
            {
                if (_wndCMBActive == null)
                {
                    _isMsgBoxActive = true;

                    _wndCMBActive = CustomMessageBox.Create(Properties.Resources.QuestionExit, 
                                ProductPathInfo.ProductPathInfo.ProductName, 
                                CustomMessageBoxButtons.YesNo,
                                CustomMessageBoxImage.Question,
                                CustomMessageBoxResult.Yes,
                                 wnd, 500, 400);
                    CustomMessageBoxResult resultCMB = CustomMessageBox.ShowModal(_wndCMBActive, true);
                    _isMsgBoxActive = false;
                    _wndCMBActive = null;
                    if (!IsJob || resultCMB == CustomMessageBoxResult.Yes)
                    {
                        if (!isClosing)
                        {
                            if (wnd != null)
                                wnd.Close();
                            else return false;                            
                        }
                        return true;
                    }
                }                
                return false;
            }
            else
            {
                if (_wndCMBActive != null)
                    _wndCMBActive.Close();
                else if (!isClosing && wnd!= null)
                {
                    wnd.Close();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only clears _isJob. The loops notice at their next check, so the logout loop may still
        /// finish its current pass.
        /// </summary>
        public override void Dispose()
        {
            _isJob = false;
        }
    }
}
