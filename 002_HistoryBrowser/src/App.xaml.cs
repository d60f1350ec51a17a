/*
 * Decides at startup whether this machine or the command line permits running, then creates a
 * named global event to tell whether this is the first running instance. Only the first instance
 * activates BSClientNET, hosts the HBService WCF endpoint and registers App_Exit, which signals
 * and disposes that event. Unless /nobasestart is given, every permitted instance opens the
 * compare window through HBClient, with a logs path taken from the arguments. Later instances, and
 * runs the host check rejects, shut down when startup finishes.
 */
namespace HistoryBrowser
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;

    using BugSlayerClientNET;

    using HistoryBrowserProxy.Interface;
    using HistoryBrowserProxy.Model_COM;
    using HistoryBrowserProxy.Model;
    using HistoryBrowserProxy;

    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Описываем безопасность EventWaitHandle
        /// </summary>
        private System.Security.AccessControl.EventWaitHandleSecurity _EwhSecurity;

        /// <summary>
        /// Свойство для полного доступа к EventWaitHandle под Everyone
        /// </summary>
        private System.Security.AccessControl.EventWaitHandleSecurity EwhSecurity
        {
            // Built lazily on first read and then cached. Any exception is swallowed, so this can
            // return null, or an object without the Everyone rule if AddAccessRule failed; either
            // result stays cached and is not rebuilt.
            get
            {
                try
                {
                    if (_EwhSecurity == null)
                    {
                        _EwhSecurity = new System.Security.AccessControl.EventWaitHandleSecurity();
                        _EwhSecurity.AddAccessRule(
                            new System.Security.AccessControl.EventWaitHandleAccessRule(
                                "Everyone",
                                System.Security.AccessControl.EventWaitHandleRights.FullControl,
                                System.Security.AccessControl.AccessControlType.Allow));
                    }
                }
                catch (Exception)
                {
                }

                return _EwhSecurity;
            }
        }

        /// <summary>
        /// Объект-событие, который сигнализирует об активности HistoryBrowser
        /// </summary>
        private EventWaitHandle waitHistoryBrowser;

        /// <summary>
        /// Событие запуска приложения
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // With explicit shutdown the process keeps running, and keeps hosting the service,
            // after its windows close, until Shutdown is called.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            bool namedCreated = true;

            // The argument match is case-insensitive and by substring, so any argument containing
            // /ignorehostname skips the host check.
            var isDonotStart = e.Args.Any(a => a.ToLowerInvariant().Contains("/ignorehostname"));
            if (!isDonotStart)
            {
                // Проверяем, что имя машины, где запускается приложение, входит в число известных
                string hostName = Environment.MachineName;
                string req = string.Empty;
                // The length of the machine name selects the pattern set, because the patterns are
                // anchored only at the start. For example, "T05" (length 3) matches ^T\d{2} and
                // "TMW12" (length 5) matches ^TMW\d{2}. Lengths outside 3 to 7 leave req empty, so
                // only the fixed list below can match.
                if (hostName.Length == 3)
                {
                    req = @"^T\d{2}|^efd";
                }
                else if (hostName.Length == 4)
                {
                    req = @"^T\d{2}[a-z\d]+|^TM\d{2}|^TMW\d+";
                }
                else if (hostName.Length == 5)
                {
                    req = @"^TMW\d{2}";
                }
                else if (hostName.Length == 6)
                {
                    req = @"^TMW\d{3}";
                }
                else if (hostName.Length == 7)
                {
                    req = @"^TMW\d{4}|^TBUILD\d+|^TWM\d{4}|^TQA\d{4}";
                }

                if (!string.IsNullOrWhiteSpace(req))
                {
                    var regex = new Regex(req, RegexOptions.IgnoreCase);
                    isDonotStart = regex.Match(hostName).Success;
                }

                // A name that no pattern matches is then compared, ignoring case, against a fixed
                // list of full host names.
                if (!isDonotStart)
                {
                    var knowHostNames = new[] { "TSBUILDSERVER", "TWIN2012R2", "tWIN2012", "tWINDS-2", "vtestxp2", "vtestxp642", "vtest72", "vtest7642", "vtestvista2", "tWS2008r2", "v764rs2", "vm8164", "vtestXP642B" };
                    isDonotStart = knowHostNames.Any(n => string.Equals(n, hostName, StringComparison.InvariantCultureIgnoreCase));
                }
            }

            if (isDonotStart)
            {
                // namedCreated comes back true only for the process that created the event. If
                // creation throws, the run is treated as a later instance.
                try
                {
                    // Создаем событие для оповещения остальных процессов о запущенном HistoryBrowser
                    waitHistoryBrowser = new EventWaitHandle(
                        false,
                        EventResetMode.ManualReset,
                        string.Format(@"Global\{0}", "b5ecb052-c3ca-4cca-bbad-211ddb1b654f"),
                        out namedCreated,
                        EwhSecurity);
                }
                catch (Exception)
                {
                    waitHistoryBrowser = null;
                    namedCreated = false;
                }

                // Only the first instance activates BSClientNET, hooks App_Exit and hosts the
                // service. InitService can itself call Shutdown(1) if hosting fails.
                if (namedCreated)
                {
                    BSClientNET.Activate();
                    Exit += App_Exit;

                    // Стартуем службу
                    InitService();
                }

                try
                {
                    // Открытие окна сравнения или закрытие, если был установлен ключ /nobasestart
                    if (!e.Args.Any(a => a.ToLowerInvariant().Contains("/nobasestart")))
                    {
                        var prms = new ShowParameters
                                       {
                                           ShowType = TypeShow.WIN,
                                           ViewType = TypeView.Compare,
                                           LogsPath = this.getLogsPath(e.Args)
                                       };

                        var client = new HBClient();
                        client.Show(prms, null, true, true);
                    }
                    else if (namedCreated)
                    {
                        var temp = new Window { Opacity = 0, AllowsTransparency = true, WindowStyle = WindowStyle.None, ShowInTaskbar = false };
                        temp.Show();
                        temp.Close();
                    }
                }
                catch (Exception ex)
                {
                    // The catch also covers getLogsPath, whose SingleOrDefault throws when more
                    // than one argument matches.
                    Trace.TraceError("{0}\r{1}", ex.Message, ex.StackTrace);
                }
            }

            // The process stays alive only when the host check passed and this is the first
            // instance.
            if (!(namedCreated && isDonotStart))
            {
                Shutdown();
            }
        }

        /// <summary>
        /// Поиск в переданны аргументов пали
        /// </summary>
        /// <param name="args">Аргументы коммандный строки</param>
        /// <returns>путь (если есть), иначе пусто</returns>
        private string getLogsPath(string[] args)
        {
            // A /path= argument, matched ignoring case, takes priority, and its quote characters
            // are removed. Otherwise the single argument that names an existing directory or file
            // is used. Null args or no match gives null.
            string path = null;
            if (args != null)
            {
                var prePath = args.SingleOrDefault(a => a.StartsWith("/path=", StringComparison.InvariantCultureIgnoreCase));
                if (!string.IsNullOrWhiteSpace(prePath))
                {
                    path = prePath.Substring("/path=".Length).Replace("\"", string.Empty).Replace("'", string.Empty);
                }
                else
                {
                    path = args.SingleOrDefault(a => !string.IsNullOrWhiteSpace(a) && (Directory.Exists(a) || File.Exists(a)));
                }
            }

            return path;
        }

        /// <summary>
        /// Инициализация службы
        /// </summary>
        public void InitService()
        {
            // Makes up to 10 attempts, 500 ms apart, so it gives up after roughly five seconds and
            // shuts down with exit code 1.
            bool start = true;
            int tries = 10;
            while (start && tries > 0)
            {
                try
                {
                    var host = new ServiceHost(typeof(HBService), HBService.Address.Uri);
                    host.AddServiceEndpoint(typeof(IHBService), HBService.Binding, HBService.Address.Uri);
                    host.Open();
                    start = false;
                }
                catch (Exception ex)
                {
                    start = true;
                    Thread.Sleep(500);
                    tries--;
                    Trace.TraceError("{0}\r{1}", ex.Message, ex.StackTrace);
                }
            }

            if (start)
            {
                Shutdown(1);
            }
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
            // Sets the manual-reset event so that waiting processes are released, then disposes
            // it. Skipped when creation failed and the field is null.
            if (waitHistoryBrowser != null && !waitHistoryBrowser.SafeWaitHandle.IsClosed)
            {
                waitHistoryBrowser.Set();
                waitHistoryBrowser.Dispose();
            }
        }
    }
}
