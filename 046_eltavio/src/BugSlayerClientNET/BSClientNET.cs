using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace BugSlayerClientNET
{
  /// <summary>
  /// The logging client of a process: Activate sends the process's trace output to its log file
  /// "&lt;Process&gt;_&lt;start time&gt;_&lt;pid&gt;_Trace.txt" in ProductLogPath, ActivateTALog also
  /// turns the trading-activity (TA) log on, and WriteTALog writes a message there as "code-head a;b;c".
  /// </summary>
  public static class BSClientNET
  {
    /// <summary>The TA log code of the link between a command and the command it generated.</summary>
    public const string CommandGenerateCommandCode = "CG";

    static readonly object s_lock = new object();
    static TextWriterTraceListenerExt s_listener;
    static bool s_activated;
    static bool s_mainActivated;

    public static void Activate()
    {
      lock (s_lock)
      {
        if (s_activated)
          return;
        s_activated = true;
        try
        {
          RegistrySettings settings = new RegistrySettings();
          Process process = Process.GetCurrentProcess();
          string directory = ProductPathInfo.ProductPathInfo.ProductLogPath;
          Directory.CreateDirectory(directory);
          string file = Path.Combine(directory, string.Format("{0}_{1:X}_{2}_Trace.txt", process.ProcessName,
            (long)(process.StartTime.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds, process.Id));

          TextWriterTraceListenerExt listener = new TextWriterTraceListenerExt(file, settings.Trace_Print_Native_Format);
          TraceOptions options = TraceOptions.ProcessId;
          if (settings.Trace_Print_Thread_Id) options |= TraceOptions.ThreadId;
          if (settings.Trace_Print_Time_Marker) options |= TraceOptions.DateTime;
          if (settings.Trace_Print_CallStack) options |= TraceOptions.Callstack;
          listener.TraceOutputOptions = options;

          Trace.Listeners.Add(listener);
          Trace.AutoFlush = true;
          s_listener = listener;
        }
        catch (Exception)
        {
          // A process without a writable log folder runs on without a log.
        }
      }
    }

    /// <summary>Activate for a program's main module: its unhandled exceptions are logged too, and shown when "Force Show Errors" is set.</summary>
    public static void ActivateMain()
    {
      Activate();
      lock (s_lock)
      {
        if (s_mainActivated)
          return;
        s_mainActivated = true;
      }
      bool showErrors = new RegistrySettings().Force_Show_Errors;
      AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
      {
        Trace.TraceError("Unhandled exception: {0}", e.ExceptionObject);
        Trace.Flush();
        if (showErrors)
          System.Windows.Forms.MessageBox.Show(e.ExceptionObject.ToString(), "Unhandled exception");
      };
    }

    public static void ActivateTALog()
    {
      Activate();
      if (s_listener != null)
        s_listener.EnableTALog();
    }

    /// <summary>Writes the message under its TA log code; nothing is written while the TA log is off.</summary>
    public static void WriteTALog(string code, object obj)
    {
      TextWriterTraceListenerExt listener = s_listener;
      if (listener != null)
        listener.TraceTradingActivity(code, new TALogObject(obj));
    }

    public static void WriteTALogCommandGenerateCommand(int srcCmdID, int newCmdID)
    {
      WriteTALog(CommandGenerateCommandCode, new eltavio.CommandGenerateCommand(srcCmdID, newCmdID));
    }
  }

  /// <summary>The name under which the dialogs of 047 and 057 activate the same client.</summary>
  public static class BSClient
  {
    public static void Activate()
    {
      BSClientNET.Activate();
    }
  }

  /// <summary>Command ids that are unique in the process, counting up from 1.</summary>
  public static class IDSGeneratorNet
  {
    static int s_lastCmdID;

    public static int nextCmdID()
    {
      return Interlocked.Increment(ref s_lastCmdID);
    }
  }
}
