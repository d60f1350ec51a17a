/*
 * Holds one lazily created, process-wide set of settings for the history browser, seeded from
 * registry values under the "History Browser" key and exposed as change-notifying properties. The
 * private constructor reads each value, prepares the debug log file and temp folder, and builds
 * the recent-logs list. AppendDebugText and AppendLogs serialize their work with static locks.
 * Dispose writes part of the state back to the registry, so it should be called once at shutdown.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using BrineLia;

namespace HistoryBrowserProxy.Model
{
    public class HBGlobalSettings : Notify, IDisposable
    {   
        public static string RegistryPath = "History Browser";

        private static object _syncInstance = new object();
        static HBGlobalSettings _globalSettings;
        public static HBGlobalSettings Instance 
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each building an
                // instance.
                if (_globalSettings == null)
                    lock (_syncInstance)
                        if (_globalSettings == null)
                            _globalSettings = new HBGlobalSettings();

                return _globalSettings;
            }
        }

        private long _maxSearchSymbols = 99999;
        public long MaxSearchSymbols { get { return _maxSearchSymbols; } set { _maxSearchSymbols = value; OnPropertyChanged(() => MaxSearchSymbols); } }
        
        private long _maxSearchLines = 9999;
        public long MaxSearchLines { get { return _maxSearchLines; } set { _maxSearchLines = value; OnPropertyChanged(() => MaxSearchLines); } }

        private bool _isDebug;
        public bool IsDebug { get { return _isDebug; } set { _isDebug = value; OnPropertyChanged(() => IsDebug); } }

        /// <summary>
        /// Default debug log path under the product log folder; the constructor replaces it if the
        /// registry has a DebugPath.
        /// </summary>
        private string _debugOutPut = FileHelper.Combine(ProductPathInfo.ProductPathInfo.ProductLogPath, RegistryPath, "Debug.log");
        private string DebugOutPut { get { return _debugOutPut; } set { _debugOutPut = value; OnPropertyChanged(() => DebugOutPut); } }

        private static object SyncDebugOutPut = new object();
        private bool _isFirstAppendDebugText = true;
        private bool _isLoadAutoChanges;
        public bool IsLoadAutoChanges { get { return _isLoadAutoChanges; } set { _isLoadAutoChanges = value; OnPropertyChanged(() => IsLoadAutoChanges); } }

        private bool _isAutoLoadCurrentProduct;
        public bool IsAutoLoadCurrentProduct { get { return _isAutoLoadCurrentProduct; } set { _isAutoLoadCurrentProduct = value; OnPropertyChanged(() => IsAutoLoadCurrentProduct); } }

        private static object SyncRecentList = new object();
        public ObservableCollection<string> LRecentLogs { get; private set; }

        /// <summary>
        /// Interval in milliseconds; the registry stores it in seconds.
        /// </summary>
        private int _checkChangesTime = 10000;
        public int CheckChangesTime { get { return _checkChangesTime; } set { _checkChangesTime = value; OnPropertyChanged(() => CheckChangesTime); } }

        private string _tempPath = Path.GetTempPath();
        public string TempPath { get { return _tempPath; } set { _tempPath = value; OnPropertyChanged(() => TempPath); } }

        private HBGlobalSettings()
        {
            string isLoadAutoChanges = "false";
            // Only "true" in any case, or "1", turns the flag on; any other stored text leaves it
            // false.
            if (RegHelpers.ReadRegistryString(RegistryPath, "IsLoadAutoChanges", ref isLoadAutoChanges, isLoadAutoChanges, bSingleQuotesOn: false))
            {
                if (isLoadAutoChanges.ToLowerInvariant() == "true" || isLoadAutoChanges == "1")
                    IsLoadAutoChanges = true;
            }

            string isAutoLoadCurrentProduct = "false";
            if (RegHelpers.ReadRegistryString(RegistryPath, "IsAutoLoadCurrentProduct", ref isAutoLoadCurrentProduct, isAutoLoadCurrentProduct, bSingleQuotesOn: false))
            {
                if (isAutoLoadCurrentProduct.ToLowerInvariant() == "true" || isAutoLoadCurrentProduct == "1")
                    IsAutoLoadCurrentProduct = true;
            }
                

            string isDebug = "false";
            if (RegHelpers.ReadRegistryString(RegistryPath, "Debug", ref isDebug))
            {
                if (isDebug.ToLowerInvariant() == "true" || isDebug == "1")
                    IsDebug = true;
            }

            // Starts from the default path, so a missing DebugPath value keeps the default.
            string debugOutPut = _debugOutPut;
            RegHelpers.ReadRegistryString(RegistryPath, "DebugPath", ref debugOutPut);

            try
            {
                if (!string.IsNullOrEmpty(debugOutPut) && !Directory.Exists(Path.GetDirectoryName(debugOutPut)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(debugOutPut));
                    FileHelper.GrantAccess(Path.GetDirectoryName(debugOutPut));
                }

                // The previous log is removed at every start; a new empty file is created only
                // when debugging is on, so the log holds only this run's output.
                if (File.Exists(debugOutPut))
                    File.Delete(debugOutPut);
                if (IsDebug)
                {
                    using (var stream = File.Create(debugOutPut))
                    {}
                    FileHelper.GrantAccess(debugOutPut);
                }
                // Assigning only when the value differs avoids a needless change notification.
                if (DebugOutPut != debugOutPut)
                    DebugOutPut = debugOutPut;
            }
            catch(Exception ex)
            {}

            string tempPath = _tempPath;
            RegHelpers.ReadRegistryString(RegistryPath, "TempPath", ref tempPath);

            try
            {
                if (!string.IsNullOrEmpty(tempPath) && !Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                    FileHelper.GrantAccess(tempPath);
                }

                if (TempPath != tempPath)
                    TempPath = tempPath;
            }
            catch(Exception ex)
            {}

            // Runs after IsDebug and DebugOutPut are resolved, so any report lands in the
            // configured log file.
            if (IsDebug)
                CheckOrdersViewRelease();

            int checkChangesTime = 10;
            if (RegHelpers.ReadRegistryDWORD(RegistryPath, "SecondsByCheckChanges", ref checkChangesTime))
            {
                // Values below 1 keep the 10000 ms default; for example, 5 becomes 5000 ms.
                if (checkChangesTime >= 1)
                    CheckChangesTime = checkChangesTime * 1000;
            }

            string[] result = null;
            RegHelpers.ReadRegistryStringCollection(RegistryPath, "RecentLogs", ref result, new string[] { ProductPathInfo.ProductPathInfo.ProductLogPath.TrimEnd('\\') });

            if (result != null && result.Any())
            {
                // Keeps only paths that still exist, strips trailing backslashes and removes
                // duplicates, so "dir\" and "dir" collapse to one entry.
                result = result.Where(v=> File.Exists(v) || Directory.Exists(v)).Select(v=> v.TrimEnd('\\')).Distinct().ToArray();
            }

            // Falls back to the product log folder when no stored path survives the filter.
            if (result != null && result.Any())
                LRecentLogs = new ObservableCollection<string>(result);
            else
                LRecentLogs = new ObservableCollection<string>(new string[] { ProductPathInfo.ProductPathInfo.ProductLogPath.TrimEnd('\\') });
        }

        /// <summary>
        /// For every record code that has a non-blank history order group, checks by name that its
        /// type implements IViewHistoryOrder, and writes one combined debug message naming each
        /// type that does not.
        /// </summary>
        private void CheckOrdersViewRelease()
        {
            StringBuilder sb = new StringBuilder();

            foreach (var code in talog_record_type.TalogCodes.Codes)
            {
                if (!string.IsNullOrWhiteSpace(talog_record_type.TalogCodes.GroupHistoryOrderByCode(code)))
                {
                    var t = talog_record_type.TalogCodes.TypeByCode(code);
                    if (t.GetInterface("IViewHistoryOrder") == null)
                    {
                        sb.AppendLine(string.Format("{0} does not inherit interface IViewHistoryOrder", t.FullName));
                    }
                }
            }

            if (sb.Length > 0)
            {
                AppendDebugText(string.Format("{0}\r\nAdd partial classes with inheritance to \\Components\\unicomp\\HistoryLogBrowser\\HistoryBrowserProxy\\Model\\HistoryOrder\\TaLogExtHistoryOrder.cs", sb.ToString()));
            }
        }

        public void AppendDebugText(string text)
        {
            if (IsDebug)
            {
                lock (SyncDebugOutPut)
                {
                    try
                    {
                        // The first write of this instance goes straight into the file that was
                        // freshly created at startup; each later write is preceded by a line
                        // break, so entries end up separated without a leading blank line.
                        if (_isFirstAppendDebugText)
                        {
                            _isFirstAppendDebugText = false;
                        }
                        else
                        {
                            File.AppendAllText(DebugOutPut, "\r\n", Encoding.UTF8);
                        }
                        
                        File.AppendAllText(DebugOutPut, text, Encoding.UTF8);
                    }
                    catch(Exception ex)
                    {}
                }
            }   
        }

        /// <summary>
        /// Keeps the list in most-recent-first order: a new path is inserted at the front, and an
        /// existing path is moved to the front. Blank input is ignored.
        /// </summary>
        public void AppendLogs(string logPath)
        {
            lock (SyncRecentList)
            {
                if (!string.IsNullOrWhiteSpace(logPath))
                {
                    logPath = logPath.TrimEnd('\\');

                    if (!LRecentLogs.Contains(logPath))
                        LRecentLogs.Insert(0, logPath);
                    else
                    {
                        int index = LRecentLogs.IndexOf(logPath);
                        // An entry already at index 0 is left alone, which avoids remove and
                        // insert notifications.
                        if (index > 0)
                        {
                            LRecentLogs.Remove(logPath);
                            LRecentLogs.Insert(0, logPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only these four values are written back; Debug, DebugPath and SecondsByCheckChanges keep
        /// whatever the registry already holds.
        /// </summary>
        public void Dispose()
        {
            RegHelpers.SaveRegistryString(RegistryPath, "IsLoadAutoChanges", IsLoadAutoChanges.ToString());
            RegHelpers.SaveRegistryString(RegistryPath, "IsAutoLoadCurrentProduct", IsAutoLoadCurrentProduct.ToString());

            RegHelpers.SaveRegistryStringCollection(RegistryPath, "RecentLogs", LRecentLogs.ToArray());

            RegHelpers.SaveRegistryString(RegistryPath, "TempPath", TempPath);
        }
    }
}
