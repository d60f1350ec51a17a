using System;
using System.Windows;
using Microsoft.VisualBasic.ApplicationServices;

namespace FeedBack
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public class WpfApp : Application
    {
        public void InitializeComponent()
        {
            this.StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
            this.Resources.Add("model", new FeedbackWindowViewModel());
        }

        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            base.OnStartup(e);
            // Old data is cleared before the screenshot so the new capture is not deleted.
            FeedbackCollector.FeedbackCollector.ClearDirectory();
            FeedbackCollector.FeedbackCollector.DoScreenShot();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            FeedbackCollector.FeedbackCollector.ClearDirectory();
            base.OnExit(e);
        }
    }

    public class VBSingleInstanceApplicationWrapper : WindowsFormsApplicationBase
    {
        private WpfApp app;

        public VBSingleInstanceApplicationWrapper()
        {
            // A second launch then raises OnStartupNextInstance here instead of starting another
            // app.
            IsSingleInstance = true;
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            app = new WpfApp();
            app.InitializeComponent();
            app.Run();
            // app.Run blocks until the WPF app exits; returning false then keeps the Visual Basic
            // framework from starting its own main form or message loop.
            return false;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            // MainWindow stays null until the startup window has been created.
            if (System.Windows.Application.Current.MainWindow != null)
            {
                (System.Windows.Application.Current.MainWindow as MainWindow).BringToForeground();
            }
        }
    }


    public class MutexSingleInstanceApplicationWrapper
    {
        private WpfApp app;
        private System.Threading.EventWaitHandle eventWaitHandle;
        private System.Threading.Mutex mutex;
        private bool isPrimaryInstance;

        public MutexSingleInstanceApplicationWrapper()
        {
            // Determine if this is the primary instance of the application.
            // To do this, first we create/open a system mutex.
            string applicationIdentifier =
                System.Windows.Forms.Application.ExecutablePath.Replace("\\", "_").Replace(":", "_");

            // EventWaitHandle used to bring the main window to the foreground if a new instance 
            // tries to start. Since this varible captures state (if a new instance tries to start
            // we need to bring main window to foreground), it needs to be up above the event
            // handler declaration.
            string eventIdentifier = applicationIdentifier + @"{421FB089-F1AD-4E0A-8297-88750C69721E}";

            // Create/open mutex.
            string mutexIdentifier = applicationIdentifier + @"{2920B554-F190-4E0D-BCE4-C41CF7D4EBD9}";
            // This instance owns the mutex from creation, and isPrimaryInstance is true only when
            // this call created it. The name comes from the executable path, with backslashes
            // replaced because kernel object names treat them as separators, so copies in
            // different folders run independently.
            mutex = new System.Threading.Mutex(true, mutexIdentifier, out isPrimaryInstance);
            // With AutoReset, each Set from a later instance wakes the listener once.
            eventWaitHandle = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset, eventIdentifier);

            // GC.KeepAlive is just telling the compiler that the garbage collector shouldn't
            // clean up the object we place in the variable named mutex. If we don't tell the 
            // compiler to keep the object alive; the compiler thinks the mutex won't be used 
            // later, and will release it prematurely.
            GC.KeepAlive(mutex);
        }

        public void Run()
        {
            if (isPrimaryInstance)
            {
                app = new WpfApp();
                app.InitializeComponent();

                // The listener must start before app.Run, which blocks until exit, and after app is
                // set, as a signal may already be waiting for it.
                StartListenBringToForegroundEvent();
                app.Run();
            }
            else
            {
                // A later instance only signals the first one and ends without showing any UI.
                SendBringToForegroundEvent();
            }
        }

        private void StartListenBringToForegroundEvent()
        {
            // Create an unnamed thread that will block on eventWaitHandle.WaitOne().
            // Once it receives the signal, it will do its thing and then resume waiting.
            System.Threading.Thread bringToForegroundThread =
                new System.Threading.Thread(() =>
                {
                    // Wait for signal recieved from another instance.
                    while (eventWaitHandle.WaitOne())
                    {
                        // Do UI work on the UI thread. Note that the context of the UI thread is
                        // captured by Dispatcher.
                        app.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            BringToForeground();
                        }));
                    }
                });
            // A background thread never keeps the process alive after the window closes, even
            // though it waits forever.
            bringToForegroundThread.IsBackground = true;
            bringToForegroundThread.Start();
        }

        private void SendBringToForegroundEvent()
        {
            eventWaitHandle.Set();
        }

        private void BringToForeground()
        {
            if (app.MainWindow != null)
            {
                (app.MainWindow as MainWindow).BringToForeground();
            }
        }
    }
}
