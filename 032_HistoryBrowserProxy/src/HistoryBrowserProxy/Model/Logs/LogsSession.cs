/*
 * Represents one log session, either the active one or a dated non-active one such as a backup,
 * over a tree of LogsDirectory nodes whose children include log modules. Until IsFilled is set,
 * the directory and module queries return nothing, so DateStart and DateEnd report
 * DateTime.MinValue. For the active session only, CheckIsHasChanged compares a stored file count
 * and the modules' own change checks against disk. Dispose tears down the directory tree and
 * deletes a backup session's directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HistoryBrowserProxy.Interface;
using BrineLia;

namespace HistoryBrowserProxy.Model.Logs
{
  public class LogsSession : IDisposable
  {
    public ESessionType SessionType { get; private set; }
    public LogsDirectory LogsDir { get; private set; }
    public DateTime SessionDate { get; private set; }

    /// <summary>
    /// Earliest module start over the filled tree; DateTime.MinValue when there are no modules.
    /// </summary>
    public DateTime DateStart
    {
      get { 
        var lst = GetFlatListLogsModule();

        return lst.Any() ? lst.Min(m => m.DtStart) : DateTime.MinValue;
      }
    }

    /// <summary>
    /// Latest module end over the filled tree, with the same MinValue fallback.
    /// </summary>
    public DateTime DateEnd
    {
      get 
      {
        var lst = GetFlatListLogsModule();

        return lst.Any() ? lst.Max(m => m.DtEnd) : DateTime.MinValue;
      }
    }

    public string Name
    {
      get 
      {
        // Non-active sessions show their type plus the date as day-month-year and hour-minute
        // joined by dashes; the active one shows only its type.
        return  SessionType != ESessionType.Active ? 
                string.Format("{0} {1}", SessionType.ToString(), SessionDate.ToString("dd-MM-yyyy HH-mm")) : 
                SessionType.ToString();
      }
    }

    string _backupFilePath;
    public string BackupFilePath 
    {
      get { return _backupFilePath; }
      private set { _backupFilePath = value; }
    }

    bool _isUnpackedBackup;

    /// <summary> Признак распакованно ли архивированное. </summary>
    public bool IsUnpackedBackup 
    { 
      // The active session always counts as unpacked; the stored flag applies only to other types.
      get { return SessionType == ESessionType.Active ? true : _isUnpackedBackup; }
      set { _isUnpackedBackup = value; }
    }

    bool _isFilled;
    /// <summary> Признак того, что объект заполнен данными (единожды заполняется). </summary>
    public bool IsFilled 
    { 
      get { return _isFilled; }
      set {
            // Any set while the flag is already true, even to false, marks the session as
            // refilled; IsAdditionally is never cleared here.
            if (_isFilled && !IsAdditionally)
              IsAdditionally = true;

            _isFilled = value;
          } 
    }

    bool _isAdditionally;
    /// <summary> Признак того, что объект заполняется после закрытия на то же время (необходимо заново полностью рассчитать). </summary>
    public bool IsAdditionally 
    { 
      get { return _isAdditionally; }
      set { _isAdditionally = value; }
    }

    int _countActiveFiles;
    /// <summary> Количество файлов, которые были в DataDriver. </summary>
    public int CountActiveFiles 
    { 
      get { return _countActiveFiles; }
      set { _countActiveFiles = value; }
    }
    
    /// <summary>The product that wrote the session's logs, read from its sys_info.txt.</summary>
    public string OwnerApp
    {
      // The detection flag from DetectProduct is discarded; only the returned name is exposed, or
      // null without a directory.
      get { bool isDetected; return LogsDir != null ? HBLogEnviroment.DetectProduct(LogsDir.LogsPath, out isDetected) : null; }
    }

    /// <summary>The version line ("Version=") of the session's newest sys_info.txt; null without one.</summary>
    public string AppVersion
    {
      get
      {
        if (LogsDir == null) return null;
        // Searches the session folder recursively and picks the newest sys_info.txt by creation
        // time; from its first line containing the marker, the text after the first "Version=" is
        // returned, so "App Version=x" gives "x".
        var info = FileHelper.GetFilesRecurcive(LogsDir.LogsPath, "sys_info.txt")
                             .OrderByDescending(f => new System.IO.FileInfo(f).CreationTime).FirstOrDefault();
        var line = info == null ? null : System.IO.File.ReadAllLines(info).FirstOrDefault(l => l.Contains("Version="));
        return line == null ? null : line.Substring(line.IndexOf("Version=") + "Version=".Length);
      }
    }

    /// <summary> Окружение. RO. </summary>
    public HBLogEnviroment Enviroment { get; private set; }


    public LogsSession(HBLogEnviroment enviroment, ESessionType sessionType, 
                        LogsDirectory logsDir, DateTime sessionDate,
                        string backupFilePath = null)
    {
      Enviroment  = enviroment;
      SessionType = sessionType;
      LogsDir     = logsDir;
      SessionDate = sessionDate;

      BackupFilePath  = backupFilePath;

      // Links the directory tree back to this session.
      if (LogsDir != null)
        LogsDir.Session = this;
    }
    
    public IEnumerable<ILogsModuleExt> GetFlatListLogsModule()
    {
      // Only children implementing ILogsModuleExt count, each contributing every module in
      // AllModules; the result is materialized so repeated enumeration does not walk the tree
      // again.
      return GetFlatListLogsDirectory().Where(r => r.Children != null &&
                                                  r.Children.Where(m => m is ILogsModuleExt).Any()).
                                        SelectMany(r => r.Children.Where(m => m is ILogsModuleExt).
                                                                  SelectMany(m => ((ILogsModuleExt)m).AllModules)).ToArray();
    }
    
    public IEnumerable<LogsDirectory> GetFlatListLogsDirectory()
    {
      // An unfilled session exposes no directories, which empties every query built on this one.
      if (IsFilled)
        return LogsDirectory.GetFlatList(LogsDir).ToArray();

      return new LogsDirectory[] { };
    }

    /// <summary> Проверить, что объект имел какие-либо изменения (если сессия после уже зафиксирована). </summary>
    public bool CheckIsHasChanged()
    {
      bool res = false;
      if (SessionType == ESessionType.Active)
      {
        // Compares the file count recorded for the active session with the current recursive
        // count; only when they match are the LogsModule children asked one by one. Non-active
        // sessions always report false.
        res = CountActiveFiles != FileHelper.GetFilesRecurcive(LogsDir.LogsPath).Length;
        if (!res)
        {
          var lst = LogsDirectory.GetFlatList(LogsDir).Where(d => d.Children != null).
                                                      SelectMany(d => d.Children.Where(r => r is LogsModule)).Cast<LogsModule>();
          
          if (lst.Any())
            res = lst.Any(m => m.CheckIsHasChanged());
        }     
      }
      
      return  res;
    }

    public void Dispose()
    {
      // The path is read before LogsDir is disposed; a backup session's directory is then deleted
      // recursively, and a null or nonexistent path is skipped.
      var path = LogsDir != null ? LogsDir.LogsPath : null;
      if (LogsDir != null)
        LogsDir.Dispose();
      
      if (SessionType == ESessionType.Backup)
      {
        if (System.IO.Directory.Exists(path))
          System.IO.Directory.Delete(path, true);
      }
    }
    
    public override string ToString()
    {
      return Name;
    }
  }
}
