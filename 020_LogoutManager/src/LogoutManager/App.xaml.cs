/*
 * Makes the program single-instance through a named manual-reset event whose name is the product's
 * logout event name plus a fixed suffix. The process that creates the event shows the logout
 * window. Any later process hands focus to the running instance and shuts itself down. On exit,
 * the first instance sets the event and disposes it.
 */
using System;
using System.Windows;

using System.Security.AccessControl;
using System.Threading;

using BrineLia;
using BugSlayerClientNET;

using LogoutManager.ViewModel;

namespace LogoutManager {
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    public partial class App : Application
    {
        EventWaitHandleSecurity _EwhSecurity = null;
        /// <summary>
        /// Built lazily on first read, with one rule granting full control to the Everyone group.
        /// If building it throws, the error is swallowed and the getter returns whatever is stored,
        /// which may be null.
        /// </summary>
        EventWaitHandleSecurity EwhSecurity
        {
            get
            {
                try
                {
                    if (_EwhSecurity == null)
                    {                        
                        _EwhSecurity = new EventWaitHandleSecurity();
                        _EwhSecurity.AddAccessRule(
                            new EventWaitHandleAccessRule("Everyone", EventWaitHandleRights.FullControl, AccessControlType.Allow));
                    }
                }
                catch (Exception)
                {
                }
                return _EwhSecurity;
            }
        }
        
        EventWaitHandle waitManager;
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            BugSlayerClientNET.BSClientNET.ActivateMain();
            this.Exit += new ExitEventHandler(App_Exit);

            string sWaitName = string.Format("{0}{1}", ProductPathInfo.ProductPathInfo.LogoutEventName, "LManager");
            bool bShutdown = false;
            bool createNew = true;

            try
            {
                // createNew comes back false when another process already holds this name; a throw
                // is treated the same way.
                waitManager = new EventWaitHandle(false, EventResetMode.ManualReset, sWaitName, out createNew, EwhSecurity);
            }
            catch (Exception)
            {
                createNew = false;
            }

            if (createNew)
            { // ждём сигнала на выход
                // The first command-line argument, if there is one, becomes the program the view
                // model starts after a successful logout; with no arguments it gets null.
                LogoutManagerVM lmvm = new LogoutManagerVM(e.Args.Length >= 1 ? e.Args[0] : null);

                View.LogoutManagerView LMv = new View.LogoutManagerView() { DataContext = lmvm };                
                LMv.Show();
            }
            else
            {// активируем первый процесс LogoutManager
                HelperProcess.ActivateProcess(HelperProcess.GetMineProcess());
                bShutdown = true;
            }

            if (bShutdown)
                Shutdown();
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
            if (waitManager != null && !waitManager.SafeWaitHandle.IsClosed)
            {
                waitManager.Set();
                waitManager.Dispose();
            }
        }
    }
}
