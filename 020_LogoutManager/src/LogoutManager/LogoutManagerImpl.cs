/*
 * Finds every other running process whose executable lies under this program's directory and shuts
 * them down, asking the listed product applications first and then the rest. Logout signals a
 * named event, then asks each main window to close and waits up to ten seconds for the process to
 * exit; it reports false if any process remains. KillAll forcibly ends the same set, and Logon
 * starts a configured program afterwards. An optional IManagerHelper can stop windows being
 * brought to the front while a dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.Diagnostics;
using System.IO;

using System.Threading;

using Timer = System.Timers.Timer;

using ProductPathInfo;

using System.Runtime.InteropServices;


namespace LogoutManager
{
    static class WindowHelper
    {
        const int SW_RESTORE = 9;

        [DllImport("User32.dll")]
        static extern bool SetForegroundWindow(IntPtr handle);

        [DllImport("User32.dll")]
        static extern bool ShowWindow(IntPtr handle, int nCmdShow);

        [DllImport("User32.dll")]
        static extern bool IsIconic(IntPtr handle);

        /// <summary>
        /// Works on the main window handle the process reports; a minimized window is restored
        /// before being made the foreground window.
        /// </summary>
        public static void BringProcessToFront(Process process)
        {
            IntPtr handle = process.MainWindowHandle;
            if (IsIconic(handle))
            {
                ShowWindow(handle, SW_RESTORE);
            }

            SetForegroundWindow(handle);
        }
    }
    class LogoutManagerImpl
    {
        const int MCWaitTimeOut = 10000;
        IManagerHelper _managerHelper;

        /// <summary>
        /// Directory of the running executable, always ending in a separator, so that substring
        /// checks on full file paths match only files inside it.
        /// </summary>
        public string AppPath
        {
            get
            {
                string sDir = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                if (!sDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    sDir += Path.DirectorySeparatorChar;
                return sDir;
            }
        }

        public string LogoutProcess { get; set; }

        //все запущенные процессы мультов 
        //qm и мсп должны глохнуть в первую очередь!!
        string[] apps_for_logout = { "BraraVex",    //first
                                         "QuoteManager", //Second
                                         "MCPortfolio",
                                         "qmExportASCII",
                                         "qmLoadHistory" };            

        /// <summary>
        /// Re-enumerated on every read. A process is kept when it is not this one, its main module
        /// path contains AppPath (so subfolders count too), and that path does not contain feedback
        /// in any letter case. Processes whose main module cannot be read throw; they are logged
        /// and skipped.
        /// </summary>
        public List<Process> AllMCProcesses
        {
            get
            {
                List<Process> allMCProc = new List<Process>();
                string sDir = AppPath;

                foreach (Process p in Process.GetProcesses())
                {
                    try
                    {
                        if (p.Id != Process.GetCurrentProcess().Id)  //Фильтруем сами себя
                            if (p.MainModule.FileName.Contains(sDir))//Фильтруем только MC процессы
                                if (!p.MainModule.FileName.ToLowerInvariant().Contains("feedback")) //Это ф-я приложения мультов
                                    allMCProc.Add(p);
                    }
                    catch (System.NotSupportedException nsex)
                    {
                        Trace.TraceError(nsex.ToString());
                    }
                    catch (System.InvalidOperationException ioex)
                    {
                        Trace.TraceError(ioex.ToString());
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.ToString());
                        //До сюда не сходить… 
                    }
                }
                return allMCProc;
            }
        }

        /// <summary>
        /// Subset of a fresh AllMCProcesses read whose module name matches apps_for_logout, kept in
        /// enumeration order.
        /// </summary>
        public List<Process> AppsForLogout
        {
            get
            {
                List<Process> allMCLogoutProc = new List<Process>();

                foreach (Process p in AllMCProcesses)
                {
                    try
                    {
                        if (NeedLogout(p))
                            allMCLogoutProc.Add(p);
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.ToString());
                        //До сюда не сходить… 
                    }
                }
                return allMCLogoutProc;
            }
        }

        /// <summary>
        /// Substring match, so an entry also matches any longer module name that contains it; an
        /// unreadable module yields false.
        /// </summary>
        bool NeedLogout(Process p)
        {
            bool bResult = false;
            try
            {
                foreach (string sAppName in apps_for_logout)
                {
                    if (p.MainModule.ModuleName.Contains(sAppName))
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                //До сюда не сходить… 
            }

            return bResult;
        }

        internal LogoutManagerImpl(string logoutProcess, IManagerHelper helper = null)
        {
            LogoutProcess = logoutProcess;
            _managerHelper = helper;
        }

        /// <summary>
        /// Starts LogoutProcess directly, without the shell, and only when it is not blank; a start
        /// failure is not caught here.
        /// </summary>
        internal void Logon()
        {
            if (!string.IsNullOrWhiteSpace(LogoutProcess))
            {
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.FileName = LogoutProcess;                
                p.Start();
            }
        }

        internal void KillAll()
        {            
            foreach (Process p in AllMCProcesses)
                try 
                {
                    p.Kill();
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());                    
                }
        }

        /// <summary>
        /// Sets the named manual-reset event, which stays signaled for any waiter. The listed
        /// applications are closed first. Only if all of them exited is AllMCProcesses read again
        /// and closed, so processes that are already gone drop out of the second pass.
        /// </summary>
        internal bool Logout()
        {
            EventWaitHandle waitLogoutManager = new EventWaitHandle(false, EventResetMode.ManualReset, ProductPathInfo.ProductPathInfo.LogoutEventName);
            waitLogoutManager.Set();

            bool bResult = TryClose(AppsForLogout);
            if (bResult)
                bResult = TryClose(AllMCProcesses);
            return bResult;
        }

        /// <summary>
        /// Each process is brought forward unless the helper reports an open dialog, asked to close
        /// its main window, then waited on for MCWaitTimeOut milliseconds. The result turns false
        /// on any timeout or exception and stays false for the rest of the list. The printed value
        /// is this running result, not the result for that one process.
        /// </summary>
        bool TryClose(List<Process> mcProccesses)
        {
            bool bResult = true;
            foreach (Process proc1 in mcProccesses)
            {
                try
                {
                    if (_managerHelper == null || _managerHelper.isBringProcesses)
                        WindowHelper.BringProcessToFront(proc1);

                    if (!proc1.CloseMainWindow())
                    {
                        if (_managerHelper == null || _managerHelper.isBringProcesses)
                            WindowHelper.BringProcessToFront(proc1);
                        //If the close message was not sent, this returns false.
                        //Лучше повторить попытку позже  
                    }
                    Console.Write(string.Format("Try to close {0}:{1} ", proc1.MainModule.ModuleName, proc1.Id));
                    if (!proc1.WaitForExit(MCWaitTimeOut))
                    {
                        bResult = false;
                        //и всё всё всё… на следующем круге
                    }
                    Console.WriteLine(bResult);
                }
                catch (Exception ex)
                {
                    bResult = false;
                    Trace.TraceError(ex.ToString());
                }
            }
            return bResult;
        }
    }
}
