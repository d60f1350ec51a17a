/*
 * Runs instant history downloads. AddTask reads the selected symbols from a COM table and lets the
 * user edit the task in a dialog. It then starts a HistoryLoader, which ReloadData sets up and
 * runs on a background task. Each running loader stays in m_LoadTaskList, guarded by _synkObj,
 * until OnComplete removes it or ReloadData throws. LoadSymbols, StopLoad and DoStorageNotify
 * reach the running loaders through that list, and Dispose tears down the loaders, the notify
 * reference and the files under SerializationDir.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using HistoryLoaderLib;
using HistoryLoaderShedulerLib;
using Microsoft.Win32;
using BrineLia;
using ProductPathInfo;
using fbStorage.interop;
using TsBaseEnums;
using TsEnums;
using HistoryLoaderDialogs.Properties;

namespace HistoryLoaderDialogs
{
  public class HlInstantDownloader : IDisposable
  {
    /// <summary>
    /// The last loader ID handed out; AddTask increments it before use, so the first loader gets 1.
    /// </summary>
    private int m_TaskID;

    public static string RegMain
    {
      get { return "History Loader Scheduler"; }
    }

    public static string SerializationPath
    {
      get { return ProductPathInfo.ProductPathInfo.HistoryLoaderSchedulerPath; }
    }

    /// <summary>
    /// The folder part of SerializationPath; StopLoad writes tmp.bin there, and Dispose deletes
    /// tmp.bin and SymbolsInUse.bin from it.
    /// </summary>
    public static string SerializationDir
    {
      get { return Path.GetDirectoryName(SerializationPath); }
    }

    /// <summary>
    /// The loaders running now; every change to it is made under _synkObj.
    /// </summary>
    private List<HistoryLoader> m_LoadTaskList = new List<HistoryLoader>();

    public IEnumerable<SymbolToLoad> LoadSymbols
    {
      get
      {
        IEnumerable<SymbolToLoad> symbols = null;
        lock (_synkObj)
        {
          // Each enumeration copies the symbols while the lock is held, so a reader that keeps
          // this sequence (the edit window's SymbolsInUse) sees the loads running at that time.
          symbols = m_LoadTaskList.SelectMany((t) => t.SymbolsToLoad).ToList();
        }

        foreach (SymbolToLoad symbol in symbols)
          yield return symbol;
      }
    }

    private IqmStorage m_Storage;

    private IqmStorageNotify m_Notify;
    public CStorageNotifySink m_Sink;
    /// <summary>
    /// The mask passed to AdviseNotify; the parameterless constructor sets it to nmHistory, and the
    /// other constructor chains to that one.
    /// </summary>
    private TagNotifymask m_Mask;
    private bool isDisposed;
    /// <summary>
    /// A named mutex, so every process that opens the same name shares it; Dispose holds it while
    /// deleting the serialization files.
    /// </summary>
    private Mutex mtx = new Mutex(false, "HL_Process_Sync");
    private object _synkObj = new object();
    public HlInstantDownloader()
    {
      m_Mask = TagNotifymask.nmHistory;
    }

    public HlInstantDownloader(ref object storage, bool needStorageNotifier = true)
      : this()
    {
      SetStorage(ref storage, needStorageNotifier);
    }

    public void SetStorage(ref object storage, bool needStorageNotifier = true)
    {
      // A storage that does not implement IqmStorage leaves m_Storage null, and
      // CreateStorageListener then returns without advising.
      m_Storage = storage as IqmStorage;
      if (needStorageNotifier)
      {
        CreateStorageListener(m_Storage);
      }
    }

    private void CreateStorageListener(IqmStorage stor)
    {
      if (stor == null) return;
      m_Sink = new CStorageNotifySink();
      // The sink keeps a reference back to this instance, so its DataChanged calls reach
      // DoStorageNotify.
      m_Sink.AdviseDownLoader(this);
      m_Notify = stor as IqmStorageNotify;
      // Notification is advised only when the storage also implements IqmStorageNotify; otherwise
      // the sink stays unregistered.
      if (m_Notify != null)
      {
        m_Notify.AdviseNotify((uint)m_Mask, m_Sink);      
      }
    }

    /// <summary>
    /// Builds the report file, the load interval and the symbol list for one loader, then starts
    /// its load.
    /// </summary>
    private void ReloadData(HistoryLoader m_Loader, HlTaskSettings m_Task)
    {
      /*
       * this function calls from context of another, non COM thread
       */
      Interval interval = new Interval();
      //reporting file
      string path = HLUtils.GetLogsPath();
      string fileFmt = "{0}{1}_{2}";
      string taskName = m_Loader.Name;
      //for for just loader from synchronizer 
      string taskIxForSync = m_Task.FirstRun == DateTime.MinValue ? m_Loader.ID.ToString() : "";
      DateTime date = DateTime.Now;
      string repFile = Path.Combine(path,
                                    String.Format(fileFmt, taskName, taskIxForSync, date.ToString("dd.MM.yyyy HH.mm.ss")));
      // The path is cut to 256 characters before ".txt" is added, so the final path can be up to
      // 260 characters long.
      if (repFile.Length > 256) repFile = repFile.Substring(0, 256);
      repFile = String.Format("{0}.txt", repFile);
      lock (_synkObj)
      {
        // Adding the loader before the load starts lets LoadSymbols, StopLoad and DoStorageNotify
        // reach it right away.
        m_LoadTaskList.Add(m_Loader);
      }
      StreamWriter reportFile = null;
      // If the report file can't be created, the error is traced and the setup still goes on
      // without setting a reporter here.
      try
      {
        reportFile = new StreamWriter(repFile);
        reportFile.AutoFlush = true;
        reportFile.WriteLine(ProductPathInfo.ProductPathInfo.ProductName);
        reportFile.WriteLine(ProductPathInfo.ProductPathInfo.ProductVersion);
        reportFile.WriteLine(Resources.RepString_ReportTitle);
        reportFile.WriteLine();
        reportFile.WriteLine(Resources.RepString_TaskStarted, DateTime.Now);
        m_Loader.SetReporter(reportFile, true);
      }
      catch (Exception exc)
      {
        Trace.TraceError(exc.Message);
        Trace.Assert(false, "Can not create report file");
      }

      // Interval types other than the two below keep the Interval built by its default
      // constructor.
      switch (m_Task.IntervalType)
      {
        case HlIntervalType.itInterval:
          interval = m_Task.Interval;
          if (m_Task.FixedEndOfInterval)
          {
            interval.FinishDate = DateTime.Now;
          }
          break;
        case HlIntervalType.itTimesBack:
          if (m_Task.FixedFromTime)
          {
            interval.FinishDate = DateTime.Today;
          }
          else
          {
            interval.FinishDate = m_Task.FromTime;
          }
          // Example: a finish date D with tbWeeks and CountTimes 2 gives a start 14 days before D,
          // and the line below moves it to 13 days before D.
          switch (m_Task.TimesBack)
          {
            case HlTimesBack.tbDays:
              interval.StartDate = interval.FinishDate.AddDays(-m_Task.CountTimes);
              break;

            case HlTimesBack.tbWeeks:
              interval.StartDate = interval.FinishDate.AddDays(-(m_Task.CountTimes*7));
              break;

            case HlTimesBack.tbMonthes:
              interval.StartDate = interval.FinishDate.AddMonths(-m_Task.CountTimes);
              break;
          }
          interval.StartDate = interval.StartDate.AddDays(1); // it is not obvious however if you don't do so then you will get one day more
          break;

      }

      m_Loader.WriteLineToReport("", new object[] {});
      m_Loader.WriteLineToReport(Resources.RepString_InstrumentsList, new object[] {});
      m_Loader.WriteLineToReport("", new object[] {});

      // Copy data feeds settings
      foreach (var feedSetting in m_Task.DataFeedsSettings)
      {
        m_Loader.AddDataFeedSetting(feedSetting.Key, feedSetting.Value);
      }

      foreach (var symbolItem in m_Task.Instruments)
      {
        // Each instrument's request type: if its old data is not erased, only new data is loaded;
        // if it is erased, EraceOnlyRequest gives a full reload and otherwise a backup reload.
        m_Loader.AddSymbol(symbolItem.Name,
          symbolItem.DataFeedName,
          symbolItem.ExchangeName,
          symbolItem.Category,
          (TagHistoryFields) symbolItem.Fields,
          interval.StartDate,
          interval.FinishDate,
          symbolItem.EraceOldData
            ? (symbolItem.EraceOnlyRequest ? TagRequestType.rqFullReload : TagRequestType.rqBackupReload)
            : TagRequestType.rqLoadNewData);
      }

      if (m_Task.EraseOldData)
      {
        //for erase history we should make database backup before start
        m_Loader.RaiseAllSymbolsStatus(HlStatus.hlsBackup);

        HLUtils.MakeDataBaseBackup(reportFile);
      }

      m_Loader.RaiseAllSymbolsStatus(HlStatus.hlsWaitForStart);
      m_Loader.ReloadData();
    }

    /// <summary>
    /// The storage tells of a change under the advised mask: an instrument that was deleted stops
    /// loading in every running download.
    /// </summary>
    public void DoStorageNotify(uint Mask, int ValueID)
    {
      // Example: a mask with neither bit set returns here at once.
      if ((Mask & (uint)(TagNotifymask.DeletePortfolio | TagNotifymask.DeleteCf)) == 0)
        return;
      HistoryLoader[] tasks;
      lock (_synkObj)
      {
        // A copy is taken under the lock and StopLoad runs outside it, so a loader that finishes
        // meanwhile can leave the list without waiting.
        tasks = m_LoadTaskList.ToArray();
      }
      foreach (HistoryLoader loader in tasks)
        loader.StopLoad(ValueID);
    }

    private bool isSymbolInUse(int id)
    {
      return LoadSymbols.ToArray().Any(s => s.SymbolID == id);
    }

    public void AddTask(long parent, object selectedSymbols, ref object listener)
    {
      HlTaskSettings m_Task = new HlTaskSettings(Resources.TitleDownloader);
      m_Task.FromTime = DateTime.Now;

      //fill selected symbols here
      ItsTable table = (ItsTable)selectedSymbols;
      table.First();
      const bool useSymbolInterval = false;
      while (table.Eof != 1)
      {
        int symbolId = table[1016].AsLong;
        string name = table[31].AsString;
        string dataFeed = table[208].AsString;
        string exch = table[17].AsString;
        TagTsCategories cat = (TagTsCategories) table[190].AsLong;
        Interval i = new Interval(DateTime.Now, DateTime.Now);
        // A symbol that a running loader already has is left out, so one symbol is not loaded
        // twice at the same time.
        if (!isSymbolInUse(symbolId))
        {
          m_Task.Instruments.Add(new InstrumentForLoad(name, dataFeed, exch, cat, 0, i, useSymbolInterval, false));
        }
        table.Next();
      }
      COMUtils.ReleaseComRef(table);
      table = null;
      //settings for Loader
      var model = new HlEditTaskModelView(parent, null, m_Task, false)
                  {ShowSchedulerSettings = false, SymbolsInUse = LoadSymbols};
      var wnd = new Windows.EditTaskWnd(parent) {DataContext = model};
      wnd.SchedulerControl.tabControl.Items.RemoveAt(2); //remove schedule tab
      // Nothing starts unless the dialog returns true; on cancel m_TaskID is left unchanged.
      if (wnd.ShowDialog() == true)
      {
        HistoryLoader loader = new HistoryLoader(++m_TaskID, m_Task.TaskName);
        loader.AdviseListener(ref listener);
        loader.OnAbort += OnAbort;
        loader.OnComplete += OnComplete;
        // ReloadData runs on a thread-pool task, so AddTask returns as soon as the load is
        // started.
        new Task(() =>
        {
          try
          {
            ReloadData(loader, m_Task);
          }
          catch (Exception exc)
          {
            Trace.TraceError(exc.Message);
            // A loader whose setup throws is taken out of the list, so IsInProgress and
            // LoadSymbols stop counting it.
            lock (_synkObj)
            {
              m_LoadTaskList.Remove(loader);
            }
          }
        }).Start();
      }
    }

    public bool IsInProgress()
    {
      return m_LoadTaskList.Count > 0;
    }

    public void StopLoad(object selectedSymbols)
    {
      Trace.TraceInformation(" => StopLoad");

      if (!Directory.Exists(SerializationDir))
      {
        Directory.CreateDirectory(SerializationDir);
        FileHelper.GrantAccess(SerializationDir, true, false, false);
      }
      try
      {
        List<int> ids = new List<int>();
        HistoryLoader[] tasks = null;
        lock (_synkObj)
        {
          //make copy of list for prevent collection modification
          tasks = m_LoadTaskList.ToArray();
        }
        // With a null selectedSymbols no load is stopped and tmp.bin is not written.
        if (selectedSymbols != null)
        {
          // store serialize info
          ItsTable table = selectedSymbols as ItsTable;
          table.First();
          while (table.Eof != 1)
          {
            int symbolId = table[1016].AsLong;
            Trace.TraceInformation(string.Format("StopLoad symbolId: {0}", symbolId));
            ids.Add(symbolId);
            // Each selected ID is stopped in every running loader, whichever one holds it.
            foreach (HistoryLoader loader in tasks)
            {
              loader.StopLoad(symbolId);
            }
            try
            {
              if (table.Eof != 1)
              {
                table.Next();
              }
            }
            catch (Exception exc)
            {
              Trace.TraceError(exc.Message);
            }
          }
          COMUtils.ReleaseComRef(table);
          table = null;
        }
        // tmp.bin is overwritten with the stopped IDs joined by CR LF; for IDs 5 and 9 it holds 5,
        // a line break, then 9.
        if (ids.Any())
        {
          using (FileStream tmp =
            File.Open(SerializationDir + "\\tmp.bin", FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
          {
            using (StreamWriter writer = new StreamWriter(tmp))
            {
              writer.Write(string.Join("\r\n", ids));
            }
          }
        }
      }
      catch (Exception exc)
      {
        // Errors inside the try are traced and not rethrown.
        Trace.TraceError(exc.Message);
      }

      Trace.TraceInformation(" <= StopLoad");
    }


    public void OnComplete(object sender)
    {
      HistoryLoader loader = sender as HistoryLoader;
      if (loader != null)
      {
        // The listener is released first, then the report and the list are updated under the lock,
        // and the loader is disposed after the lock is released.
        loader.UnadviseListener();
        lock (_synkObj)
        {
          loader.WriteLineToReport("", new object[] {});
          loader.WriteLineToReport(Resources.RepString_TaskFinished, DateTime.Now);
          m_LoadTaskList.Remove(loader);
          string information = String.Format(" {0}\n\t{1}", ProductPathInfo.ProductPathInfo.ProductName,
                                    Resources.TitleDownloader);
          string message = String.Format(Resources.MCString_TaskFinished, loader.Name, DateTime.Now);
          message = String.Format("{0}\n\n{1}", message, "Click this message to open log file");
     
        }
        loader.Dispose();
      }
    }

    public void OnAbort(object sender)
    {
      HistoryLoader loader = sender as HistoryLoader;
    }

    public void Dispose()
    {
      // A second call returns here, so the mutex is waited on and closed only once.
      if (isDisposed)
      {
        return;
      }
      isDisposed = true;
      lock (_synkObj)
      {
        foreach (HistoryLoader loader in m_LoadTaskList)
        {
          loader.Dispose();
        }
        m_LoadTaskList.Clear();
      }
      if (m_Notify != null)
      {
        COMUtils.ReleaseComRef(m_Notify);
      }
      // WaitOne blocks until no other holder of the named mutex keeps it; File.Delete does not
      // fail when a file is missing.
      mtx.WaitOne();
      try
      {
        string symbolspath = String.Format(@"{0}\{1}", SerializationDir, "SymbolsInUse.bin");
        File.Delete(symbolspath);

        string alltemppath = String.Format(@"{0}\{1}", SerializationDir, "tmp.bin");
        File.Delete(alltemppath);
      }
      finally
      {
        // The mutex is released even if a delete throws, then closed, so this instance can't use
        // it again.
        mtx.ReleaseMutex();
        mtx.Close();
      }
    }
  }
}
