/* HBLogEnviroment.cs
 * 
 * Class contains method to fill one log files hierarhy
 * 
 */
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Model_COM;
using BrineLia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Windows.Input;
using System.Text;
using System.Text.RegularExpressions;

namespace HistoryBrowserProxy.Model
{
    /// <summary>
    /// Simbol or file enviroment
    /// </summary>
    public class HBLogEnviroment : Notify, IDisposable, IReadProgress
    {
        /// <summary>
        /// Six numeric groups, each followed by any one character because the dot is unescaped,
        /// with " - " between the third and fourth groups and "_logs" at the end. DetectAllSessions
        /// reads groups 3, 2 and 1 as year, month and day and groups 4, 5 and 6 as hour, minute and
        /// second. The regex can match anywhere in a path.
        /// </summary>
        private static String patFileBackup = @"(\d+).(\d+).(\d+) - (\d+).(\d+).(\d+)_logs";

        #region .ctors

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="logsPath">Path to 'Logs' directory or *_logs.zip file</param>
        public HBLogEnviroment(string logsPath, TypeEnviromentData  enviromentDataType)
        {
            //strore data type
            this.EnviromentDataType = enviromentDataType;

            //instanciation of Unpack ShellFileZipec object
            this._shellProgress = new ShellFileZipProgress(
                getIsBreak: () => this.GetIsBreak(),
                getAddModule: path => 
                {
                    // Filter the unpack helper applies to archive entries. Outside Codes mode
                    // GetIsAddModule accepts every path; in Codes mode it keeps only known code
                    // modules.
                    bool result = GetIsAddModule(path);

                    // In Codes mode the filter also keeps sys_info.txt and any entry whose path
                    // matches the backup-name pattern, so those entries are still unpacked even
                    // though they are not code modules.
                    if (!result && this.EnviromentDataType == TypeEnviromentData.Codes)
                    {
                        result = path.Contains("sys_info.txt") || this._regFileBackup.Match(path).Success;
                    }                    

                    return result;
                    
                });

            //if LogsPath is zip file
            if (System.IO.File.Exists(logsPath))
            {
                //and is arhive 
                if (Path.GetExtension(logsPath).ToLowerInvariant() == ".zip")
                {
                    //is directory :)
                    this._isDirectory = true;

                    //store path for arhivator
                    this._logsArhivePath = logsPath;

                    //temp path to store all arhive data into unpacked form
                    logsPath = FileHelper.Combine(this.GlobalSettings.TempPath, Path.GetRandomFileName());

                    //create temp directory
                    Directory.CreateDirectory(logsPath);

                    //set directory to full write
                    FileHelper.GrantAccess(logsPath, isRecurcive: true);
                }
                else this._isDirectory = false;
            }
            else 
            {
                // A path that is neither an existing file nor an existing directory aborts
                // construction. An existing file that is not a .zip leaves _isDirectory false,
                // which puts FillEnviroment into single-file mode.
                if (Directory.Exists(logsPath)) this._isDirectory = true;
                else throw new Exception("LogsBase Initialization Error: File or Directory not found");
            }

            //store data
            this.LogsPath = logsPath;

            //detect product
            bool isDetectedProduct;
            // Detection runs on the final LogsPath. For a .zip that is the freshly created temp
            // directory, not the archive itself.
            this.ProductLog = DetectProduct(this.LogsPath, out isDetectedProduct);
            this.IsDetectedProduct = isDetectedProduct;

            //create empty list
            this.Sessions = new List<LogsSession>();

            //subscribe to filling unless event
            this.Subscribe();

            // The polling thread is started after Sessions is created and Subscribe has queued the
            // first fill. The loop only ends once Dispose clears _jobChanges. By default this is a
            // foreground thread.
            var job = new Thread(() => this.CheckJobChanges());
            job.Start();
        }

        #endregion

        #region Data

        /// <summary>
        /// Current logs enviorement type
        /// </summary>
        public TypeEnviromentData EnviromentDataType { get; private set; }

        /// <summary>
        /// Shared singleton; supplies the temp path, the polling interval, the auto-reload switch
        /// and debug output.
        /// </summary>
        public HBGlobalSettings GlobalSettings { get { return HBGlobalSettings.Instance; } }

        /// <summary>
        /// Its IsJobFollow flag is one of the two conditions GetIsBreak checks.
        /// </summary>
        private HBLogManager _logManager { get { return HBLogManager.Instance; } }

        private string _logsPath;
        /// <summary>
        /// Path to 'Logs' directory or arhive file, for Title elements
        /// </summary>
        public string LogsPath
        {
            get { return _logsPath; }
            private set { _logsPath = value; }
        }

        /// <summary>
        /// Title of History Browser window
        /// </summary>
        public string Title { get { return !IsArhive ? LogsPath : _logsArhivePath; } }

        /// <summary>
        /// Sessions
        /// </summary>
        public List<LogsSession> Sessions { get; private set; }
        /// <summary>
        /// Ascending by SessionDate. The active session is stamped with DateTime.Now when sessions
        /// are detected, so it sorts after any backup whose name holds an earlier time.
        /// </summary>
        public IEnumerable<LogsSession> SessionsOrder { get { return Sessions.OrderBy(s => s.SessionDate); } }

        //current logs session
        private LogsSession _currentSessia;
        /// <summary>
        /// In Codes mode only this session is unpacked and walked. FillEnviroment sets it to the
        /// first detected session, which is always the active one.
        /// </summary>
        public LogsSession CurrentSessia { get { return _currentSessia; } set { _currentSessia = value; this.OnPropertyChanged(() => CurrentSessia); } }

        /// <summary>
        /// The session chooser is only needed when at least one backup session exists besides the
        /// active one.
        /// </summary>
        public bool IsVisibleSessions { get { return this.Sessions.Count > 1; } }

        /// <summary>
        /// Flag to show all log data structure has initialized
        /// </summary>
        private object _synkInst = new object();
        /// <summary>
        /// Acts as a "no fill running" flag. FillEnviroment clears it on entry and restores it on
        /// exit. FillChanged and the polling loop act only while it is true.
        /// </summary>
        private bool _isInitialized = true;
        public bool IsInitialized
        {
            get { return _isInitialized; }
            set { _isInitialized = value; this.OnPropertyChanged(() => IsInitialized); }
        }

        /// <summary>
        /// Flag to show all log data structure has filled
        /// </summary>
        private object _synkFill = new object();
        /// <summary>
        /// Written once at the end of each fill pass. It is false if the pass was interrupted or
        /// any session walk reported a break, and it stays false until a later pass completes.
        /// </summary>
        private bool _isFilled;
        public bool IsFilled
        {
            get { return _isFilled; }
            private set { _isFilled = value; this.OnPropertyChanged(() => IsFilled); }
        }

        /// <summary>
        /// Flag to detect data any enviroment
        /// </summary>
        public bool? IsDataAny
        {
            get
            {
                bool? result = null;

                // Returns null while a fill is running or the last fill did not complete.
                // Otherwise it returns true only if some directory in some session's tree has a
                // LogsModule child. The Any call means every session is searched, not just the
                // filled ones.
                if (this.IsInitialized && this.IsFilled)
                {
                    result = this.Sessions.Any(s => HistoryBrowserProxy.Model.Logs.LogsDirectory.GetFlatList(s.LogsDir).Any(d => (d.Children != null) && (d.Children.Any(m => m is LogsModule))));
                }

                return result;
            }
        }

        /// <summary>
        /// True only when the constructor received a .zip. In that case LogsPath is the temp
        /// directory that Dispose deletes.
        /// </summary>
        private bool IsArhive { get { return !String.IsNullOrWhiteSpace(_logsArhivePath); } }

        /// <summary>
        /// False only for a single non-zip file passed to the constructor.
        /// </summary>
        private bool _isDirectory = true;
        /// <summary>
        /// Starts at 1 rather than 0 so the percentage has a real denominator before any counting.
        /// DirProc also maps a zero count to 100%.
        /// </summary>
        private int _countDirs = 1;
        public int CountDirs
        {
            get { return _countDirs; }
            set { _countDirs = value; this.OnPropertyChanged(() => this.CountDirs); }
        }

        private int _idxDir;
        public int IdxDir
        {
            get { return _idxDir; }
            set 
            {
                // DirProc is derived from IdxDir, so both notifications are raised to keep the
                // displayed percentage current.
                _idxDir = value; 
                this.OnPropertyChanged(() => this.IdxDir);
                this.OnPropertyChanged(() => this.DirProc);
            }
        }

        /// <summary>
        /// Matched as substrings against the directory path with LogsPath removed. A matching
        /// directory is not walked, but its contents are still added to the progress indices.
        /// </summary>
        private String[] StopReadDirs = new String[] { "_Dump", "Backup", "Cache", "HistoryBrowser" };

        private string _dirRead = "";
        public string DirRead
        {
            get { return _dirRead; }
            set { _dirRead = value; this.OnPropertyChanged(() => this.DirRead); }
        }

        private int _countFiles = 1;
        public int CountFiles
        {
            get { return _countFiles; }
            set { _countFiles = value; this.OnPropertyChanged(() => this.CountFiles); }
        }

        private int _idxFile;
        public int IdxFile
        {
            get { return _idxFile; }
            set 
            { 
                _idxFile = value; 
                this.OnPropertyChanged(() => this.IdxFile);
                this.OnPropertyChanged(() => this.FileProc);
            }
        }

        /// <summary>
        /// Unlike StopReadDirs, these are matched against the full file path, not a path relative
        /// to LogsPath.
        /// </summary>
        String[] StopReadFiles = new String[] { "sys_info.txt" , "HistoryBrowser" };

        private string _fileRead = "";
        public string FileRead
        {
            get { return _fileRead; }
            set { _fileRead = value; this.OnPropertyChanged(() => this.FileRead); }
        }

        public String DirProc
        {
            get
            {
                // Percentage of directories processed, rounded to two decimals. For example,
                // IdxDir 3 and CountDirs 7 give 3/7*100 = 42.857…, shown as "42.86%". A CountDirs
                // of 0 or less shows "100%".
                return String.Format("{0}%", 
                    CountDirs > 0 ? 
                    Math.Round((double)IdxDir / (double)CountDirs * 100.0, 2) :
                    100.0
                    );
            }
        }

        public String FileProc
        {
            get
            {
                // Same calculation for files. For example, IdxFile 5 of CountFiles 20 gives "25%".
                return String.Format("{0}%", 
                    CountFiles > 0 ?
                    Math.Round((double)IdxFile / (double)CountFiles * 100.0, 2) :
                    100.0
                    );
            }
        }

        /// <summary>
        /// Set by CheckIsHasChanged and cleared by FillChanged just before a fill thread starts, so
        /// the polling loop does not queue the same change twice.
        /// </summary>
        public Boolean HasChanged
        {
            get { return _hasChanged; }
            set { _hasChanged = value; this.OnPropertyChanged(() => this.HasChanged); }
        }
        private bool _hasChanged = false;

        /// <summary>
        /// Stays MinValue until the first fill pass finishes. After that it is updated at the end
        /// of every pass that got past the entry guard, including interrupted ones.
        /// </summary>
        private DateTime _lastTimeLoaded = DateTime.MinValue;
        /// <summary>
        /// The mark of the last time down Logs directory
        /// </summary>
        public DateTime LastTimeLoaded
        {
            get { return _lastTimeLoaded; }
            private set { _lastTimeLoaded = value; this.OnPropertyChanged(() => this.LastTimeLoaded); }
        }

        /// <summary>
        /// True while Subscribe has been called more often than UnSubscribe has removed. When it
        /// turns false, GetIsBreak stops running work.
        /// </summary>
        public bool IsFollowSubscribers { get { return this._isJob; } }

        #region Unpacking Vars

        /// <summary>
        /// Subscriber count protected by _synkInst. It never goes below zero, because UnSubscribe
        /// clamps it.
        /// </summary>
        int _countSubscribers;
        bool _isJob;
        /// <summary>
        /// Run flag for the polling loop. CheckJobChanges sets it, and Dispose clears it.
        /// </summary>
        bool _jobChanges;
        /// <summary>
        /// Set after the main archive has been fully unpacked without a break, so later fills skip
        /// the unpack. An interrupted unpack is redone on the next pass.
        /// </summary>
        bool _isUnpackingArhive;

        string _logsArhivePath;

        /// <summary>
        /// Ensures the debug code-module report is built only after the first successful fill.
        /// </summary>
        bool _isFirstFill = true;

        /// <summary>
        /// One progress object is shared by every unpack call. It gives the helper the break check
        /// and entry filter, and it raises the DirReadChange/FileReadChange events that drive the
        /// counters.
        /// </summary>
        ShellFileZipProgress _shellProgress;

        /// <summary>
        /// Instance copy of the backup-name regex, used only by the archive entry filter.
        /// </summary>
        Regex _regFileBackup = new Regex(patFileBackup);

        #endregion

        public String ProductLog { get; private set; }

        public Boolean IsDetectedProduct { get; private set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Cycle that check is log enviorement directory has changed
        /// </summary>
        private void CheckJobChanges()
        {
            bool isInitialized = false;

            // The first check is due one CheckChangesTime (milliseconds) after the thread starts.
            DateTime waitNext = DateTime.Now.AddMilliseconds(this.GlobalSettings.CheckChangesTime);

            bool isWork;
            lock (this._synkInst) isWork = this._jobChanges;

            // If _jobChanges is already set, another loop is running for this instance and this
            // thread exits at once.
            if (!isWork)
            {
                lock (this._synkInst) isWork = this._jobChanges = true;
            }
            else return;

            // The loop wakes every second but only works once the deadline passes. Because the
            // stop flag is re-read only inside that block, Dispose can take up to one interval
            // plus a second to end the loop.
            while (isWork)
            {
                if (waitNext <= DateTime.Now)
                {
                    //check necessery to check properties
                    lock (this._synkFill) isInitialized = this.IsInitialized;

                    // Re-read the stop flag on each due check. If it is false, the loop ends after
                    // this iteration.
                    lock (this._synkInst) isWork = this._jobChanges;

                    // Changes are checked only when no fill is running and the last fill
                    // completed. After an interrupted fill, automatic refresh stops until
                    // FillChanged is called directly.
                    if (isInitialized && this.IsFilled)
                    {
                        //check is has changed logs directory
                        if (!HasChanged) CheckIsHasChanged();

                        // With auto-load off, HasChanged stays true and the check above is skipped
                        // on later ticks. The flag then waits for a manual reload.
                        if (HasChanged && GlobalSettings.IsLoadAutoChanges)
                        {
                            //start filling log directory
                            FillChanged();
                        }
                    }
                    // The next deadline is measured from the end of this check, not from the
                    // previous deadline.
                    waitNext = DateTime.Now.AddMilliseconds(GlobalSettings.CheckChangesTime);
                }

                Thread.Sleep(1000);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Check is any active session has changed
        /// </summary>
        /// <returns>True if log enviroment has changed</returns>
        public bool CheckIsHasChanged()
        {
            bool result = false;

            // A null or empty session list counts as changed, so the first fill always runs.
            if (this.Sessions != null && this.Sessions.Any())
            {
                // Only active sessions in directory or archive mode are checked; backup sessions
                // come from fixed archives. In single-file mode the result stays false.
                if (this._isDirectory)
                {
                    foreach (LogsSession objSession in this.Sessions.Where(s => s.SessionType == ESessionType.Active))
                    {
                        result = objSession.CheckIsHasChanged();
                        // Stops at the first active session that reports a change.
                        if (result) break;
                    }
                }
            }
            else result = true;

            // Notifies only on an actual change, to avoid redundant UI updates from the polling
            // thread.
            if (this.HasChanged != result) this.HasChanged = result;

            return result;
        }

        /// <summary>
        /// Start filling log enviroment in background
        /// </summary>
        public void FillChanged()
        {
            bool isInitialized = false;
            lock (this._synkFill) isInitialized = this.IsInitialized;

            // Ignored while a fill is running. FillEnviroment repeats the check under the lock, so
            // two requests racing past this point still produce only one fill.
            if (isInitialized)
            {
                this.HasChanged = false;

                var job = new Thread(() => this.FillEnviroment());
                // The fill thread runs in a single-threaded apartment; unpacking and all module
                // parsing happen on it.
                job.SetApartmentState(ApartmentState.STA);
                job.Start();
            }
        }

        public void Subscribe()
        {
            lock (this._synkInst)
            {
                if (!this._isJob)
                {
                    this._isJob = true;
                }
                // Every call adds one subscriber, and UnSubscribe must balance it. The first call,
                // from the constructor, also turns on _isJob, so GetIsBreak allows work.
                this._countSubscribers += 1;
            }

            // A new subscriber starts a fill only if none has completed yet.
            if (!this.IsFilled)
            {
                this.FillChanged();
            }
        }

        public void UnSubscribe(bool isAll = true)
        {
            lock (this._synkInst)
            {
                // isAll true always removes one. isAll false removes one only when more than one
                // remains, so it can never drop the last subscriber. For example, with a count of
                // 1, UnSubscribe(false) leaves 1, while UnSubscribe() leaves 0 and turns _isJob
                // off.
                if (isAll || (!isAll && (this._countSubscribers > 1))) this._countSubscribers -= 1;
                // With no subscribers left, _isJob goes false. GetIsBreak then returns true and
                // any running fill or unpack stops at its next check.
                if ((this._countSubscribers <= 0) && this._isJob)
                {
                    this._countSubscribers = 0;
                    this._isJob = false;
                }
            }
        }

        private void FillEnviroment()
        {
            // This is the real gate against concurrent fills. The flag is taken atomically, and a
            // second thread that finds it already cleared returns without touching counters.
            lock (this._synkFill) { if (this.IsInitialized) { this.IsInitialized = false; } else return; }

            //reset counters
            IdxDir = 1;
            // Counters start at 1 so single-file mode, which sets both counts to 1, reports 1/1 =
            // 100%.
            IdxFile = 1;

            var logsPath = LogsPath;
            if (!this._isDirectory)
            {
                // A single file is handled through its parent directory. Only that one file is
                // turned into a module below.
                logsPath = Path.GetDirectoryName(LogsPath);

                //reset counters
                this.CountDirs = 1;
                this.CountFiles = 1;
            }
            else if (IsArhive && !this._isUnpackingArhive)
            {
                string[] dirs;
                string[] files;

                //get counters
                ShellFileZip.GetSourcesRecurcive(this._logsArhivePath, out files, out dirs, isSafety: true, getObj: this._shellProgress);

                //store counters
                this.CountDirs = dirs.Length;
                // The counts come from the same filtered listing the unpack uses, so the indices
                // advanced by the events should end at these totals.
                this.CountFiles = files.Length;

                IdxDir = 0;
                this._shellProgress.DirReadChange += this.OnUnpackingDirectory;
                IdxFile = 0;
                // Indices are zeroed before the handlers are attached. Each unpacked directory or
                // file then advances its index by one.
                this._shellProgress.FileReadChange += this.OnUnpackingFile;

                //unpack full arhive
                ShellFileZip.Unpack(this._logsArhivePath, logsPath, this._shellProgress);

                this._shellProgress.DirReadChange -= this.OnUnpackingDirectory;
                // Detaching matters because the same handlers are attached again later in this
                // pass. Without it they would fire twice per entry.
                this._shellProgress.FileReadChange -= this.OnUnpackingFile;

                // The archive is marked unpacked only if the break check did not fire during the
                // unpack.
                if (!this.GetIsBreak()) this._isUnpackingArhive = true;
            }

            //check is job
            if (!this.GetIsBreak())
            {
                //diplay last time log directory visited
                this.DirRead = string.Format("Directory: \"{0}\"", logsPath);

                //detect sessions
                if ((this.Sessions == null) || !this.Sessions.Any())
                {
                    // Sessions are detected once, while the list is empty. Later passes reuse the
                    // same session objects and their trees.
                    this.Sessions.AddRange(this.DetectAllSessions(logsPath));
                    this.OnPropertyChanged(() => this.Sessions);
                    this.OnPropertyChanged(() => this.SessionsOrder);
                    this.OnPropertyChanged(() => this.IsVisibleSessions);
                    // DetectAllSessions always adds the active session first, so First() picks it
                    // and cannot fail.
                    CurrentSessia = Sessions.First();
                }

                bool isResult = true;
                bool isResultRecurcive;

                // Single-file mode: modules already in the tree are reparsed only when they report
                // a change. The file is added only when the tree has none and it passes the Codes
                // filter.
                if (!this._isDirectory)
                {
                    //add files at 'LogsBase' root
                    IEnumerable<LogsModule> modules = LogsDirectory.GetFlatList(CurrentSessia.LogsDir)
                        .Where(d => d.Children != null)
                        .SelectMany(d => d.Children.Where(r => r is LogsModule))
                        .Cast<LogsModule>();

                    if (modules.Any())
                    {
                        foreach (LogsModule module in modules)
                        {
                            if (module.CheckIsHasChanged())
                                module.FillModule(this);
                        }
                    } else if (File.Exists(this.LogsPath) && this.GetIsAddModule(this.LogsPath))
                    {
                        this.CurrentSessia.LogsDir.AddModule(this.LogsPath, this);
                    }
                    // The session is marked filled even when no module was added or the filter
                    // rejected the file.
                    this.CurrentSessia.IsFilled = true;
                }
                else
                {
                    //reset counters
                    this.IdxDir = 0;
                    this.IdxFile = 0;
                    this.CountDirs = 0;
                    // Totals are rebuilt from zero on every pass and summed over the sessions that
                    // will be read.
                    this.CountFiles = 0;

                    //result of reading
                    string[] dirs;
                    string[] files;

                    //get full counter
                    foreach (LogsSession objSession in this.Sessions)
                    {
                        //for EnviromentDataType.All all
                        //for EnviromentDataType.Codes only CurrentSession
                        if (this.EnviromentDataType == TypeEnviromentData.Codes && objSession != this.CurrentSessia) continue;

                        // Stops counting once the break check fires. The read loop below then
                        // marks the pass as failed.
                        if (this.GetIsBreak()) break;                           

                        if (!objSession.IsUnpackedBackup)
                        {
                            //unpack directory structure and get counters
                            ShellFileZip.GetSourcesRecurcive(objSession.BackupFilePath, out files, out dirs, isSafety: true, getObj: this._shellProgress);

                            // Entries of a still-packed backup are counted twice: once by the
                            // unpack events and once by the recursive walk. For example, 4
                            // directories and 10 files add 8 and 20.
                            this.CountDirs += dirs.Length * 2;
                            this.CountFiles += files.Length * 2;
                        }
                        else
                        {                        
                            //get counters
                            this.CountDirs += FileHelper.GetDirectoryesRecurcive(objSession.LogsDir.LogsPath).Length;
                            // Already-unpacked sessions are only walked, so their entries count
                            // once.
                            this.CountFiles += FileHelper.GetFilesRecurcive(objSession.LogsDir.LogsPath).Length;
                        }
                    }

                    this._shellProgress.DirReadChange += this.OnUnpackingDirectory;
                    // Attached for the backup unpacks in the loop below and detached after it.
                    this._shellProgress.FileReadChange += this.OnUnpackingFile;

                    //read all sessions
                    foreach (LogsSession objSession in this.Sessions)
                    {
                        //for EnviromentDataType.All all
                        //for EnviromentDataType.Codes only CurrentSession
                        if (this.EnviromentDataType == TypeEnviromentData.Codes && objSession != this.CurrentSessia) continue;

                        if (this.GetIsBreak())
                        {
                            // A break before a session is read fails the whole pass. Sessions
                            // already read keep their own IsFilled.
                            isResult = false;
                            break;
                        }

                        //unpack bacup
                        if (!objSession.IsUnpackedBackup)
                        {
                            //use International Shell Unpacking helper
                            ShellFileZip.Unpack(objSession.BackupFilePath, objSession.LogsDir.LogsPath, getObj: this._shellProgress);

                            // As with the main archive, a backup is marked unpacked only if the
                            // unpack was not interrupted. Otherwise the pass stops as failed.
                            if (!this.GetIsBreak()) objSession.IsUnpackedBackup = true;
                            else
                            {
                                isResult = false;
                                break;
                            }
                        }

                        //get counters
                        objSession.CountActiveFiles = FileHelper.GetFilesRecurcive(objSession.LogsDir.LogsPath).Length;

                        //process directory structure of release logs
                        FillEnviromentRecurcive(objSession.LogsDir, out isResultRecurcive);
                        // One failed session walk makes the whole pass unfilled, while each
                        // session records its own outcome.
                        if (!isResultRecurcive) isResult = isResultRecurcive; 
                        objSession.IsFilled = isResultRecurcive;
                    }

                    this._shellProgress.DirReadChange -= this.OnUnpackingDirectory;
                    this._shellProgress.FileReadChange -= this.OnUnpackingFile;
                }

                //store result of filling
                IsFilled = isResult;

                //prepare codes table
                if (IsFilled && this._isFirstFill)
                {
                    // The report below is attempted only once per instance, after the first
                    // successful pass.
                    this._isFirstFill = false;

                    // In debug builds of settings, outside Codes mode, it lists the distinct names
                    // of modules that have code maps but are missing from TalogCodes.Modules. Each
                    // name is quoted and comma-separated, then sent to the debug text with a
                    // header.
                    if (this.GlobalSettings.IsDebug && this.EnviromentDataType != TypeEnviromentData.Codes)
                    {
                        //prepare to save global settings strings about codes table
                        var arrModule = this.Sessions.SelectMany(s => 
                            this.GetFlatListLogsModule(s).Where(m => (m.MapCodes != null) && m.MapCodes.Any())
                            .Select(m => m.ModuleName)).Distinct().ToArray<string>();

                        var strCodes = new StringBuilder();

                        foreach (var strM in arrModule)
                        {
                            if (!talog_record_type.TalogCodes.Modules.Contains(strM))
                            {
                                if (strCodes.Length > 0) strCodes.Append(",\r\n");
                                strCodes.Append(String.Format("\"{0}\"", strM));
                            }
                        }

                        if (strCodes.Length > 0)
                        {
                            strCodes.Insert(0, "Warning! History Browser Global Settings must contain the following code module names!\r\n" +
                                "Please append to static member HBGlobalSettings.cs => string[] CodeModuleNames\r\n");
                            this.GlobalSettings.AppendDebugText(strCodes.ToString());
                        }
                    }
                }
            }

            // Restored under the lock even after an interruption, so FillChanged and the polling
            // loop can start a new pass.
            lock (this._synkFill)
            {
                this.IsInitialized = true;
            }
            //store time
            this.LastTimeLoaded = DateTime.Now;
        }

        private void FillEnviromentRecurcive(LogsDirectory dir, out bool result)
        {
            // result reports whether the walk finished without the break check firing. Each
            // recursive call overwrites it with its own outcome.
            result = true;

            if (this.GetIsBreak())
            {
                result = false;
                return;
            }

            if (dir != null)
            {
                //fill all child directories
                String[] dirs = null;
                try
                {
                    // An unreadable directory is logged through Trace and treated as having no
                    // subdirectories. Its files are still attempted below.
                    dirs = Directory.GetDirectories(dir.LogsPath);
                }
                catch (Exception ex) { Trace.TraceError(ex.Message); }

                if (dirs != null && dirs.Any())
                {
                    foreach (String strDir in dirs)
                    {
                        if (this.GetIsBreak()) 
                        {
                            result = false;
                            return;
                        }

                        // The index advances before the stop-list test, so skipped directories
                        // still count themselves.
                        this.IdxDir += 1;
                        this.DirRead = string.Format("Directory: \"{0}\"", strDir);

                        //stop reading directory
                        if (!StopReadDirs.Any(stop => strDir.Replace(this.LogsPath, "").Contains(stop)))
                        {
                            //use exists or add new
                            LogsDirectory dirM = dir.Children != null ?
                                dir.Children.SingleOrDefault(d => d.LogsPath == strDir) as LogsDirectory :
                                null;

                            // An existing child with the same path is reused and walked again, so
                            // repeated passes update the tree instead of duplicating it.
                            // SingleOrDefault throws if two children share a path.
                            if (dirM == null) dirM = dir.AddDirectory(strDir);

                            //process children
                            this.FillEnviromentRecurcive(dirM, out result);
                        }
                        else
                        {
                            // Adds the skipped subtree's counts so the progress indices stay in
                            // step with totals that included them.
                            this.IdxDir += FileHelper.GetDirectoryesRecurcive(strDir).Length;
                            this.IdxFile += FileHelper.GetFilesRecurcive(strDir).Length;
                        }
                    }
                }

                //find only text module files
                String[] files = null;
                try
                {
                    // Same error handling as the subdirectory listing: a failure is logged and the
                    // directory contributes no files.
                    files = Directory.GetFiles(dir.LogsPath);
                }
                catch (Exception ex) { Trace.TraceError(ex.Message); }

                if (files != null && files.Any())
                {
                    foreach (String strFile in files)
                    {
                        if (this.GetIsBreak()) 
                        { 
                            result = false;
                            // Unlike the directory loop, a break here ends only the file loop;
                            // result still returns false.
                            break;
                        }

                        // Counted before any filter, matching totals that include every file in
                        // the tree.
                        this.IdxFile += 1;
                        this.FileRead = string.Format("File: \"{0}\"", Path.GetFileName(strFile));

                        //stop reading directory
                        if (!StopReadFiles.Any(stop => strFile.Contains(stop)))
                        {
                            //file conditions
                            if (Path.GetExtension(strFile).ToLowerInvariant() == ".txt" && new FileInfo(strFile).Length > 0)
                            {
                                // A new path becomes a module only if it passes the Codes filter.
                                // A path already in the tree is reparsed only when the module
                                // reports a change. Only non-empty files with a .txt extension,
                                // compared case-insensitively, get this far, so an empty file is
                                // picked up on a later pass once it has content.
                                if (dir.Children == null || !dir.Children.Any(m => m.LogsPath.Equals(strFile))) 
                                {
                                    //check module no contained in Logs Directory
                                    if (!this.GetIsAddModule(strFile)) continue;

                                    dir.AddModule(strFile, this);
                                }
                                else
                                {
                                    //check has changed
                                    LogsModule module = dir.Children.Single(m => m.LogsPath.Equals(strFile)) as LogsModule;

                                    if (module.CheckIsHasChanged()) module.FillModule(this);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get flat list of directory with full deep child
        /// </summary>
        /// <returns>Array of directories</returns>
        public IEnumerable<LogsDirectory> GetFlatListLogsDirectory(LogsSession sessia)
        {
            // A null session falls back to every filled session.
            if (sessia != null) return sessia.GetFlatListLogsDirectory();
            else return this.GetFlatListLogsDirectory();
        }

        /// <summary>
        /// Get flat list of directory with full deep child
        /// </summary>
        /// <returns>Array of directories</returns>
        public IEnumerable<LogsDirectory> GetFlatListLogsDirectory()
        {
            // Only sessions whose fill completed contribute. The result is a materialised array,
            // so later tree changes do not show up in it.
            if (this.Sessions != null && this.Sessions.Any(s => s.IsFilled))
            {
                return //return result
                    this.Sessions.Where(s => s.IsFilled).SelectMany(s => LogsDirectory.GetFlatList(s.LogsDir)).ToArray<LogsDirectory>();
            }
            else return new LogsDirectory[0];
        }

        /// <summary>
        /// Get flat list of child module getting by main root collection recurcive
        /// </summary>
        /// <returns>Array of modules</returns>
        public IEnumerable<ILogsModuleExt> GetFlatListLogsModule(LogsSession sessia)
        {
            // Unlike the directory overload, a null session yields an empty result instead of all
            // sessions.
            if (sessia != null) return sessia.GetFlatListLogsModule();
            else return new ILogsModuleExt[0];
        }

        /// <summary>
        /// Get flat list of child module getting by main root collection recurcive
        /// </summary>
        /// <returns>Array of modules</returns>
        public IEnumerable<ILogsModuleExt> GetFlatListLogsModule()
        {
            // Each module child is expanded through AllModules, so a module that groups others
            // contributes every module it holds.
            return this.GetFlatListLogsDirectory()
                .Where(r => (r.Children != null) && (r.Children.Any(m => m is ILogsModuleExt)))
                .SelectMany(r => r.Children.Where(m => (m is ILogsModuleExt)).SelectMany(m => ((ILogsModuleExt)m).AllModules)).ToArray<ILogsModuleExt>();
        }

        /// <summary>
        /// Check can break reading job
        /// </summary>
        /// <returns>True if break parsing</returns>
        public bool GetIsBreak()
        {
            // Checked by every fill loop, and by the unpack helper through the progress object.
            // Work stops when the log manager stops following or the last subscriber leaves.
            return !this._logManager.IsJobFollow || !this.IsFollowSubscribers;
        }

        /// <summary>
        /// Check adding modules
        /// </summary>
        /// <param name="path">Path to module file</param>
        /// <returns>True if module can add</returns>
        private bool GetIsAddModule(String path)
        {
            // Outside Codes mode every file is accepted. In Codes mode only files whose module
            // name, as derived by LogsModule.GetModuleName, is in TalogCodes.Modules are accepted.
            return this.EnviromentDataType != TypeEnviromentData.Codes
                || talog_record_type.TalogCodes.Modules.Contains(Model.Logs.LogsModule.GetModuleName(path));
        }

        /// <summary>
        /// Detect product
        /// </summary>
        /// <param name="path">Logs or directory path</param>
        /// <param name="isDetected">output detect result</param>
        /// <returns></returns>
        public static String DetectProduct(String path, out Boolean isDetected)
        {
            // Falls back to the default product name, with isDetected false, when no sys_info.txt
            // under the path has the marker line.
            String result = ProductPathInfo.ProductPathInfo.ProductName;
            isDetected = false;

            //read sorted by desc sys_info.txt files
            String[] arrF = FileHelper.GetFilesRecurcive(path, "sys_info.txt");
            if (arrF.Any())
            {
                // The newest file by creation time is searched first, so the most recent
                // sys_info.txt decides the name.
                arrF = arrF.Select(s => new KeyValuePair<string, DateTime>(s, new FileInfo(s).CreationTime)).OrderByDescending(o => o.Value).Select(s => s.Key).ToArray<string>();

                //get product name from file
                foreach (String strPath in arrF)
                {
                    // Read errors are not caught here; from the constructor they abort
                    // construction.
                    var arrStr = File.ReadAllLines(strPath);

                    var resStr = arrStr.Where(s => s.Contains("MCProduct=BraraVex")).FirstOrDefault();
                    if (!String.IsNullOrWhiteSpace(resStr))
                    {
                        isDetected = true;
                        // Takes the text after the length of "MCProduct=" from the start of the
                        // matched line. For a line of "MCProduct=" followed by a name, the result
                        // is just the name.
                        result = resStr.Substring("MCProduct=".Length);
                        break;
                    }
                } 
            }

            return result;
        }

        private LogsSession[] DetectAllSessions(string pathLogs)
        {
            List<LogsSession> sessions = new List<LogsSession>();

            // The active session always exists and is added first, wrapping the logs path itself.
            var session = new LogsSession(this, ESessionType.Active, new LogsDirectory(pathLogs), DateTime.Now);
            sessions.Add(session);

            if (this._isDirectory)
            {
                // Backup archives are searched only in directory or archive mode, across the whole
                // tree.
                String[] zips = FileHelper.GetFilesRecurcive(pathLogs, "*_logs.zip");
                Regex reg = new Regex(patFileBackup);
                Match m = null;

                foreach (var objZip in zips)
                {
                    m = reg.Match(objZip);
                    // An archive becomes a session only if its path matches the backup pattern and
                    // its listing is non-empty. int.Parse or the DateTime constructor throw if a
                    // group is out of range, for example a month of 13.
                    if (m.Success && ShellFileZip.GetFilesRecurcive(objZip, null, true, null).Length > 0)
                    {
                        // Each backup gets its own empty temp directory. Its content is unpacked
                        // there later by FillEnviroment.
                        pathLogs = FileHelper.Combine(this.GlobalSettings.TempPath, Path.GetRandomFileName());
                        Directory.CreateDirectory(pathLogs);
                        FileHelper.GrantAccess(pathLogs, isRecurcive: true);
                        session = new LogsSession(
                            this, 
                            ESessionType.Backup, 
                            new LogsDirectory(pathLogs), 
                            new DateTime(
                                int.Parse(m.Groups[3].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value),
                                int.Parse(m.Groups[4].Value), int.Parse(m.Groups[5].Value), int.Parse(m.Groups[6].Value)), 
                            objZip);
                        sessions.Add(session);
                    }
                }
            }

            return sessions.ToArray();
        }

        /// <summary>
        /// Event action on unpacking directory
        /// </summary>
        /// <param name="objProgress">Progress object</param>
        private void OnUnpackingDirectory(IShellFileZipProgress objProgress)
        {
            // Runs once per unpacked directory; shows the archive and directory and advances the
            // directory index.
            this.DirRead = string.Format("Unpacking Arhive: \"{0}\"\r\nDirectory: \"{1}\"", objProgress.ArhiveRead, objProgress.DirRead);
            this.IdxDir += 1;
        }

        /// <summary>
        /// Event action on unpacking file
        /// </summary>
        /// <param name="objProgress">Progress object</param>
        private void OnUnpackingFile(IShellFileZipProgress objProgress)
        {
            // Runs once per unpacked file; shows the file name and advances the file index.
            this.FileRead = string.Format("Unpacking File: \"{0}\"", Path.GetFileName(objProgress.FileRead));
            this.IdxFile += 1;
        }

        /// <summary>
        /// Command to handle full refreshing of log enviroment, bind to the update button
        /// </summary>
        public ICommand CheckHasChangedCommand { get { return new BaseCommand(x => this.FillChanged()); } }

        public void Dispose()
        {
            // Signals the polling loop to stop. It exits at its next due check, not immediately.
            this._jobChanges = false;

            if (this.Sessions != null)
            {
                foreach (var objSession in this.Sessions)
                {
                    // Each session is disposed in turn before the main temp directory is deleted.
                    objSession.Dispose();
                }
            }

            //unpacked arhive directory must delete safety!
            if (IsArhive)
            {
                // In archive mode LogsPath is the temp directory created by the constructor, so
                // deleting it recursively removes the whole unpacked copy.
                Directory.Delete(this.LogsPath, true);
            }
        }
        #endregion
    }
}
