/*
 * Runs the application as a single-instance host that is told apart by a global named event: only
 * the process that creates it activates error reporting, opens the WCF service and stays alive.
 * Every launch either shows a hidden window (the first instance with /nobasestart) or builds
 * ShowParameters from /spid:, /sid: and /opid: and passes them to FTOClient.Show. A second global
 * startup event is set when startup ends. Later instances then shut down. The service host and the
 * instance event are released on exit or when FTOManager raises shutdown.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.AccessControl;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Media.Animation;
using FTOProxy;
using FTOProxy.Interface;
using FTOProxy.Model;

#endregion

namespace FTOrderMon {
  /// <summary>
  ///   Interaction logic for App.xaml
  /// </summary>

  public partial class App : Application {
    /// <summary>
    /// Both global event names are built from this value, so every instance must share it.
    /// </summary>
    private const string FTOAPP_ID = "8869ed2d-4766-4b93-afa5-e732e235d061";

    private EventWaitHandleSecurity _EwhSecurity;
    private EventWaitHandle waitFTO;
    private ServiceHost host;


    /// <summary>
    /// Grants Everyone full control so that processes of other users can open the Global events. If
    /// building the rule throws, whatever was cached is returned, which may be null.
    /// </summary>
    private EventWaitHandleSecurity EwhSecurity {
      get {
        try {
          if (_EwhSecurity == null) {
            _EwhSecurity = new EventWaitHandleSecurity();
            _EwhSecurity.AddAccessRule(
              new EventWaitHandleAccessRule("Everyone", EventWaitHandleRights.FullControl, AccessControlType.Allow));
          }
          return _EwhSecurity;
        } catch (Exception) {
          return _EwhSecurity;
        }
      }
    }

    private void Application_Startup(object sender, StartupEventArgs e) {
      bool createdNew = true;
      // ManualReset means that once this event is set it stays signaled for any later waiter.
      EventWaitHandle waitStart = new EventWaitHandle(false, EventResetMode.ManualReset,
                                                      string.Format(@"Global\startup{0}", FTOAPP_ID), out createdNew,
                                                      EwhSecurity);

      ShutdownMode = ShutdownMode.OnExplicitShutdown;
      createdNew = true;

      try {
        // createdNew is false when another process already holds this event. A failure to create
        // it is also treated as not being the first instance.
        waitFTO = new EventWaitHandle(false, EventResetMode.ManualReset, string.Format(@"Global\{0}", FTOAPP_ID),
                                      out createdNew, EwhSecurity);
      } catch (Exception) {
        waitFTO = null;
        createdNew = false;
      }

      if (createdNew) {
        // Start the global error reporting.
        BugSlayerClientNET.BSClientNET.Activate();

        Exit += App_Exit;

        //setup listening thread
        InitService();
      }


      try {
        //parse command-line
        if (e.Args.Any(a => a.ToLowerInvariant().Contains("/nobasestart"))) {
          if (createdNew) {
            Window window = new Window {
              Opacity = 0.0,
              AllowsTransparency = true,
              WindowStyle = WindowStyle.None,
              ShowInTaskbar = false
            };
            window.Show();
            window.Close();
          }
        } else {
          // initialize the interface display based on the arguments.
          var spid = 0L;
          var sid = 0L;
          var opid = 0L;
          foreach (var arg in e.Args) {
            // Each switch keeps only its first nonzero value. For example, /spid:"42" has its
            // quotes trimmed and parses to 42.
            if (spid == 0 && parse_for_long(arg, "/spid:", ref spid)) continue;
            if (sid == 0 && parse_for_long(arg, "/sid:", ref sid)) continue;
            if (opid == 0 && parse_for_long(arg, "/opid:", ref opid)) continue;
          }

          // Setup interface display information.

          var sp = new ShowParameters {
            ShowType = (spid > 0 && sid > 0)
                         ? FTOProxy.EnumsType.ETypeShow.Strategy
                         : FTOProxy.EnumsType.ETypeShow.Main,
            ViewType = FTOProxy.EnumsType.ETypeView.Window,
            StrategyProcessId = spid,
            StrategyId = sid,
            OwnerProcessId = opid
          };

          // The Strategy view is chosen only when both spid and sid are positive, so /spid:5 alone
          // opens Main.
          var ftoc = new FTOClient();
          ftoc.Show(sp, null, true, true);
        }
      }
      catch (Exception se) {
        System.Diagnostics.Trace.TraceError("{0}\r{1}", se.Message, se.StackTrace);
      }

      // Signaled on every path, including for an instance that is about to shut down.
      waitStart.Set();
      waitStart.Dispose();

      // ShutdownMode is OnExplicitShutdown, so without this call a second instance would keep
      // running.
      if (!createdNew)
        Shutdown();

      return;
    }

    /// <summary>
    /// The prefix match ignores case. It returns false when the prefix is absent or the rest is not
    /// a number, and TryParse then leaves value at 0.
    /// </summary>
    private static bool parse_for_long(string _arg, string c_cmd_name, ref long value) {
      if (_arg.StartsWith(c_cmd_name, StringComparison.InvariantCultureIgnoreCase))
        return long.TryParse(_arg.Substring(c_cmd_name.Length).Trim('"'), out value);
      return false;
    }


    public void InitService() {
      var retry = true;
      var count = 10;
      // Makes up to 10 attempts 500 ms apart, about 5 seconds in all, and then exits with code 1.
      while (retry && count > 0) {
        try {
          host = new ServiceHost(typeof (FTOService), new[] {FTOService.Address.Uri});
          host.AddServiceEndpoint(typeof(IFTOService), FTOService.Binding, FTOService.Address.Uri);
          host.Open();
          retry = false;
          
          // Bind to exit event.
          FTOManager.Instance.OnApplicationShutDown += App_ShutDown;
        }
        catch (Exception e) {
          retry = true;
          Thread.Sleep(500);
          --count;

          System.Diagnostics.Trace.TraceError("{0}\r{1}", e.Message, e.StackTrace);
        }
      }

      if (retry) {
        // could not start service
        Shutdown(1);
      }
    }

    /// <summary>
    /// Releases the host and the instance event, then ends the process with Kill instead of a
    /// normal Shutdown.
    /// </summary>
    private void App_ShutDown() {
      if (host != null) {
        host.Close();
        host = null;
      }
      if (waitFTO != null && !waitFTO.SafeWaitHandle.IsClosed) {
        // Setting the event before disposing it signals any waiter that this instance is leaving.
        waitFTO.Set();
        waitFTO.Dispose();
      }

      System.Diagnostics.Process.GetCurrentProcess().Kill();
    }

    /// <summary>
    /// The same cleanup runs on a normal exit. Setting host to null keeps a repeated call from
    /// closing it twice.
    /// </summary>
    private void App_Exit(object sender, ExitEventArgs e) {
      if (host != null) {
        host.Close();
        host = null;
      }
      if (waitFTO != null && !waitFTO.SafeWaitHandle.IsClosed) {
        waitFTO.Set();
        waitFTO.Dispose();
      }
    }
  }
}
