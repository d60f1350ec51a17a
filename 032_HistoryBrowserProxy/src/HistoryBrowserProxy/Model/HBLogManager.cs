/*
 * Keeps a single process-wide manager that opens log-browser windows, shares log environments
 * between them and decides when the application shuts down. Show resolves a log path, subscribes
 * an environment through SubscribeEnviroment, counts the window and registers the owner process
 * id. CheckParametersApp starts the background JobFollow loop, which asks CheckJobFollow every
 * five seconds whether any counted window is open or any followed process is alive. When neither
 * holds, a final check and Application.Current.Shutdown run on the captured synchronization
 * context. Singleton creation, the window count, the followed ids and the running flag all share
 * one static lock.
 */
using HistoryBrowserProxy.Model_COM;
using HistoryBrowserProxy.View;
using ProductPathInfo;
using BrineLia;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;

using System.Threading;
using System.Windows.Interop;

using BrineLia.SimplesWPF;
using System.ComponentModel;
using System.Windows.Threading;


namespace HistoryBrowserProxy.Model
{
  public class HBLogManager: Notify, IDisposable
  {
    /// <summary>
    /// Static lock shared by singleton creation and by every access to the window count, the
    /// followed process list and the follow flag.
    /// </summary>
    private static object _syncEnviroment = new object();
    private static HBLogManager _logManager;

    /// <summary>
    /// Number of open non-Subscription windows; raised before a window is built, lowered on its
    /// Closing event or on any failure path, and while above zero it keeps the application alive.
    /// </summary>
    private int _countOpenedWindows;
    /// <summary>
    /// True while a JobFollow loop is running; set and cleared under the lock so at most one loop
    /// runs at a time.
    /// </summary>
    private bool _isJobFollow;
    /// <summary>
    /// Context captured in the constructor; the shutdown check is posted back to it.
    /// </summary>
    private SynchronizationContext _syncContext { get; set; }

    /// <summary>
    /// Owner process ids the application stays alive for; ids whose process has ended are pruned by
    /// CheckJobFollow.
    /// </summary>
    private List<long> _followProcesses { get; set; }
    private List<HBLogEnviroment> HBEnviroments { get; set; }

    public HBGlobalSettings GlobalSettings
    {
      get { return HBGlobalSettings.Instance; }
    }

    public static HBLogManager Instance
    {
      get
      {
        // Double-checked creation: the outer test skips the lock once the instance exists.
        if (_logManager == null)
        {
          lock (_syncEnviroment)
          {
            if (_logManager == null)
              _logManager = new HBLogManager();
          }
        }
        return _logManager;
      }
    }

    public bool IsJobFollow
    {
      get { return _isJobFollow; }
    }

    private HBLogManager()
    {
      // Installs a Dispatcher-based context when the thread has none, so _syncContext is never
      // null and posted work runs on this thread's Dispatcher.
      if (SynchronizationContext.Current == null)
        SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
      _syncContext = SynchronizationContext.Current;

      _followProcesses = new List<long>();
      HBEnviroments = new List<HBLogEnviroment>();

      // Requires Application.Current to exist when the singleton is first used; on exit the
      // environments and global settings are disposed.
      Application.Current.Exit += Application_Exit;

      var gl = GlobalSettings;
    }

    /// <summary>
    /// Registers a positive owner process id once and starts a follow thread, which returns at once
    /// if a loop is already running. With isAwaitFollow the caller blocks, polling every 100 ms,
    /// until some loop has set the flag.
    /// </summary>
    public void CheckParametersApp(ShowParameters parameters, bool isAwaitFollow)
    {
      if (parameters.OwnerProcessId > 0)
      {
        lock (_syncEnviroment)
        {
          if (!_followProcesses.Contains(parameters.OwnerProcessId))
            _followProcesses.Add(parameters.OwnerProcessId);
        }
      }

      new Thread(() => JobFollow()).Start();
      if (isAwaitFollow)
      {
        while (!IsJobFollow)
        {
          Thread.Sleep(100);
        }
      }
    }

    /// <summary>
    /// Stops following the owner id and releases the environment for the parameters' log path,
    /// disposing it when no follow subscribers remain; the lookup matches on path only, not data
    /// type.
    /// </summary>
    public void UnCheckParametersApp(ShowParameters parameters)
    {
      if (parameters.OwnerProcessId > 0)
      {
        lock (_syncEnviroment)
        {
          if (_followProcesses.Contains(parameters.OwnerProcessId))
            _followProcesses.Remove(parameters.OwnerProcessId);
        }
      }

      var enviroment = HBEnviroments.SingleOrDefault(i => i.LogsPath == parameters.LogsPath);
      if (enviroment != null)
      {
        UnSubscribeEnviroment(enviroment, true, true);
      }
    }

    /// <summary>
    /// The count is raised before the follow loop starts, so its first check already sees a pending
    /// window and does not shut the application down.
    /// </summary>
    public void Show(ShowParameters parameters, IHBCallBack callback)
    {
      if (parameters.ViewType != TypeView.Subscribtion)
      {
        lock (_syncEnviroment)
          _countOpenedWindows++;
      }
      
      // Subscription requests without an owner process start the follow loop without waiting for
      // it.
      CheckParametersApp(parameters, parameters.ViewType != TypeView.Subscribtion || parameters.OwnerProcessId > 0);
      
      HBLogEnviroment enviroment = null;

      string logPath = string.Empty;
      // A path is accepted only if it exists now as a directory or a file; otherwise, with
      // auto-load enabled, the product's log directory is used, and if neither applies logPath
      // stays empty and the view receives a null environment.
      if (!string.IsNullOrWhiteSpace(parameters.LogsPath) &&
          (Directory.Exists(parameters.LogsPath) || File.Exists(parameters.LogsPath)))
      {
        logPath = parameters.LogsPath;
      }
      else
      {
        // If the specified directory does not exist or cannot read, 
        // then we display the logs of the current product.
        if (GlobalSettings.IsAutoLoadCurrentProduct)
        {
          if (Directory.Exists(ProductPathInfo.ProductPathInfo.ProductLogPath))
          {
            logPath = ProductPathInfo.ProductPathInfo.ProductLogPath;
          }
        }
      }

      string errorMessage = "";
      if (!string.IsNullOrWhiteSpace(logPath))
      {
        // On failure the window is never created, so the count raised above is lowered again.
        if (!SubscribeEnviroment(logPath, TypeEnviromentData.Sessions, out enviroment, out errorMessage))
        {
          MessageBox.Show(errorMessage, "Error", 
                              MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
          if (parameters.ViewType != TypeView.Subscribtion)
          {
            lock (_syncEnviroment)
              _countOpenedWindows--;
          }
          return;
        }
      }

      // Subscription requests open no window; every other view type builds one here.
      if (parameters.ViewType != TypeView.Subscribtion)
      {
        Window wndHB = null;
        try
        {
          // A construction failure is only traced; wndHB stays null and the else branch below
          // gives the count back.
          wndHB = new HistoryBrowserView(enviroment, parameters, callback);
        }
        catch (Exception exc)
        {
          Trace.TraceError("Error Create HistoryBrowserView: {0}", exc.Message);
        }

        // The lambda captures the callback parameter itself, so if the ping fails before the
        // Showed check below, that check sees null and skips the call.
        if (callback != null)
        {
          new Thread(() =>
          {
            try
            {
              callback.Ping();
            }
            catch
            {
              callback = null;
            }
          }).Start();
        }
     
        if (wndHB != null)
        {
          var wih = new WindowInteropHelper(wndHB);
          // EnsureHandle creates the native window before Show, so the handle can receive a native
          // owner and be reported through Showed.
          var hwnd = wih.Handle == IntPtr.Zero ? wih.EnsureHandle() : wih.Handle;

          // Each shown window lowers the count once, as it starts closing.
          wndHB.Closing += (object sender, CancelEventArgs e) =>
          {
            lock (_syncEnviroment)
              _countOpenedWindows--;
          };

          // A dialog with an owner handle is owned by that native window, centred on it and kept
          // off the taskbar.
          if (parameters.ViewType == TypeView.Dialog && parameters.Owner > 0)
          {
            wih.Owner = new IntPtr(parameters.Owner);
            wndHB.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            wndHB.ShowInTaskbar = false;
          }
          else
          {
            wndHB.WindowStartupLocation = WindowStartupLocation.CenterScreen;
          }
          wndHB.Show();

          if (callback != null)
          {
            new Thread(() =>
            {
              try
              {
                callback.Showed(hwnd.ToInt64());
              }
              catch
              {
                callback = null;
              }
            }).Start();
          }
        }
        else
        {
          lock (_syncEnviroment)
            _countOpenedWindows--;
        }
      }
      else
      {
        // No window will use the environment, so the subscription taken above is given back with
        // UnSubscribe(false).
        if (enviroment != null)
          enviroment.UnSubscribe(false);
      }
    }

    /// <summary>
    /// Reuses the environment with the same path and data type, calling Subscribe on it, or
    /// constructs and registers a new one; a constructor exception becomes the error text and a
    /// false result. Each success also records the path in GlobalSettings. A null, blank or
    /// nonexistent path yields a null env and a "not found" message.
    /// </summary>
    public bool SubscribeEnviroment(string logPath, TypeEnviromentData enviromentDataType, out HBLogEnviroment env, out string error)
    {
      error = "";
      if (!string.IsNullOrWhiteSpace(logPath))
      {
        if (Directory.Exists(logPath) || File.Exists(logPath))
        {
          env = HBEnviroments.SingleOrDefault(i => i.LogsPath == logPath && i.EnviromentDataType == enviromentDataType);
          if (env == null)
          {
            try
            {
              env = new HBLogEnviroment(logPath, enviromentDataType);
              HBEnviroments.Add(env);
            }
            catch(Exception exc)
            {
              error = exc.Message;
              return false;
            }
          }
          else
          {
            env.Subscribe();
          }

          GlobalSettings.AppendLogs(logPath);
          return true;
        }
      }

      env = null;
      error = string.Format("Path \"{0}\" not found.", logPath);
      return false;
    }

    /// <summary>
    /// Passes isAll to the environment's UnSubscribe; only when isRemove is set and no follow
    /// subscribers remain is it disposed and dropped from the shared list. Null is ignored.
    /// </summary>
    public void UnSubscribeEnviroment(HBLogEnviroment env, bool isRemove = false, bool isAll = true)
    {
      if (env != null)
      {
        env.UnSubscribe(isAll);
        if (isRemove && !env.IsFollowSubscribers)
        {
          env.Dispose();
          HBEnviroments.Remove(env);
        }
      }
    }

    /// <summary>
    /// Only the thread that flips _isJobFollow from false to true runs the loop; later callers
    /// return at once.
    /// </summary>
    private void JobFollow()
    {
      if (!_isJobFollow)
      {
        lock (_syncEnviroment)
        {
          if (!_isJobFollow)
          {
            _isJobFollow = true;
          }
          else
            return;
        }
      }
      else
        return;

      bool isReturn;
      do
      {
        // The check is repeated on the UI thread before shutting down, so a window opened in
        // between keeps the application alive. The loop ends after the first failed check; if the
        // posted check then finds work, following is started again.
        if (isReturn = !CheckJobFollow())
        {
          _syncContext.Post((__) =>
              {
                if (!CheckJobFollow())
                {
                  lock (_syncEnviroment)
                    _isJobFollow = false;

                  // Shutdown raises Application.Exit, whose handler disposes the environments and
                  // settings.
                  Application.Current.Shutdown();
                }
                else
                {
                  lock (_syncEnviroment)
                    _isJobFollow = false;
                  new Thread(() => JobFollow()).Start();
                }
              }, null);
        }
        else
          Thread.Sleep(5000);
      }
      while (!isReturn);

    }

    /// <summary>
    /// Copies the ids and the count under the lock, then scans running processes outside it and
    /// removes ids that have ended. Example: count 0 and ids {100, 200} with only 200 running
    /// removes 100 and returns true; with neither running it returns false.
    /// </summary>
    private bool CheckJobFollow()
    {
      long[] proc = null;
      int count = 0;
      lock (_syncEnviroment)
      {
        proc = _followProcesses.ToArray();
        count = _countOpenedWindows;

      }
      var res = false;
      if (proc.Length > 0)
      {
        var lstActiveProcess = Process.GetProcesses();
        foreach (var p in proc)
        {
          if (!lstActiveProcess.Any(i => i.Id == p))
          {
            lock (_syncEnviroment)
              _followProcesses.Remove(p);
          }
          else
          {
            res = true;
          }
        }
      }

      return count > 0 || res;
    }

    private void Application_Exit(object sender, ExitEventArgs e)
    {
      Dispose();
      GlobalSettings.Dispose();
    }

    /// <summary>
    /// Disposes and removes environments one at a time from the front until the list is empty; the
    /// manager's list stays usable afterwards.
    /// </summary>
    public void Dispose()
    {  
      if (HBEnviroments != null)
      {
        while (HBEnviroments.Any())
        {
          var e = HBEnviroments.First();
          e.Dispose();
          HBEnviroments.Remove(e);
        }
      }
    }
  }
}
