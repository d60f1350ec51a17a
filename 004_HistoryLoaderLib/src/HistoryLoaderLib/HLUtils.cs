/*
 * Static helpers for the loader. They resolve and create the logs folder from registry values, and
 * run an external backup utility, reporting the backup file path. They also build per-data-feed
 * settings by combining the active data feed list from storage with registry values, and write
 * some of those values back. Registry keys hang under RegMain or HistoryLoader.RegSettings.
 */
using System;
using System.Diagnostics;
using System.IO;
using ProductPathInfo;
using BrineLia;
using fbStorage.interop;
using HistoryLoaderLib.Properties;
     
namespace HistoryLoaderLib
{
    public class HLUtils
    {
        public static string RegMain { get { return "History Loader Scheduler"; } }

        /// <summary>
        /// Reads HistoryLoader_LogsDir1 and falls back to the default logs path. Because
        /// nApplyChanges stays 0, the correction block runs on every call. The path is written
        /// under HistoryLoader_LogsDir, a different value name from the one read.
        /// </summary>
        public static string GetLogsPath()
        {
            string path = "";
            int nApplyChanges = 0;
            RegHelpers.ReadRegistryString(RegMain, "HistoryLoader_LogsDir1", ref path, ProductPathInfo.ProductPathInfo.HistoryLoaderDefaultLogsPath);
            if (nApplyChanges == 0)
            {
                path = path.Replace("Sсheduler", "Scheduler");
                RegHelpers.SaveRegistryDWORD(RegMain, "HistoryLoader_Flag", 1);
                RegHelpers.SaveRegistryString(RegMain, "HistoryLoader_LogsDir", path);
            }

            // A missing folder is created and given access through FileHelper before the path is
            // returned.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                FileHelper.GrantAccess(path, true);
            }
            return path;
        }

        /// <summary>
        /// Builds a folder named Backup under the logs path. The file name carries a bracketed
        /// day.month.year_hour.minute.second prefix. The external utility runs synchronously, and a
        /// non-zero exit code throws before the file path is reported to sw.
        /// </summary>
        public static string MakeDataBaseBackup(StreamWriter sw)
        {
            string path = string.Format("{0}{1}", ProductPathInfo.ProductPathInfo.HistoryLoaderLogsPath, "Backup");
            string backupFile = string.Format("{0}\\[{1}]{2}", path, DateTime.Now.ToString("dd.MM.yyyy_HH.mm.ss"), "DatabasesBackup.mcsettings");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                FileHelper.GrantAccess(path, true);
            }

            string backupBinPath = string.Format("{0}{1}", ProductPathInfo.ProductPathInfo.ProductPath, "UserDataBackup.exe");
            string backupSyncArgs = string.Format("/ignoreall /types:\"2;3\" /path:\"{0}\"", backupFile);

            Process backupUtil = new Process {StartInfo = new ProcessStartInfo(backupBinPath, backupSyncArgs)};
            backupUtil.Start();
            // Blocks until the utility exits. ExitCode can only be read after exit.
            backupUtil.WaitForExit();
            sw.WriteLine();
            int exitCode = backupUtil.ExitCode;
            if(exitCode != 0) 
                throw new Exception("Error during creating databases backup");
            sw.WriteLine(Resources.RepString_DBBackupFile,
                backupFile);
            return backupFile;
        }  

        /// <summary>
        /// Clears settings first, so the caller gets an empty dictionary when the request or table
        /// cannot be created. The storage request asks for active data feeds with application id 0.
        /// For each feed, values are read from a registry key named after the feed.
        /// </summary>
        public static void LoadDataFeedSettings(ref HlDataFeedSettingsList settings)
        {
            IqmStorage qmStorage = new CqmStorage();
            ItsRequest qmReq = new udfcom.interop.CRequest() as ItsRequest;
            settings.Clear();
            if(qmReq != null)
            {
                qmReq[(int)TsEnums.TagTsFieldID.ApplicationID] = 0;
                qmReq.ActiveOnly = 1;

                ItsTable tsTable = qmStorage.SelectDataFeed2(qmReq);
                
                if(tsTable != null)
                {
                    if(tsTable.RecordCount == 0)
                        Trace.TraceError("DataFeed list is empty");

                    for(tsTable.First(); tsTable.Eof == 0; tsTable.Next())
                    {                               
                        tsTable[(int)TsEnums.TagTsFieldID.DataFeed].AsLong.ToString();
                        string dfName = tsTable[(int)TsEnums.TagTsFieldID.DataFeedName].AsString;
                        HlDataFeedSettings dfSettings = new HlDataFeedSettings();
                        
                        int val = 0;String keyName = HistoryLoader.RegSettings + "\\" + dfName;
                        // Each val is preset before its read: 0 for TimeZone, 0 for SplitInterval
                        // and 1 for PortionLength. These match the class defaults.
                        RegHelpers.ReadRegistryDWORD(keyName, "TimeZone", ref val); dfSettings.TimeZone = (TsBaseEnums.TimeZoneTypes)val;
                        
                        val = 0;RegHelpers.ReadRegistryDWORD(keyName, "SplitInterval", ref val); dfSettings.SplitInterval = Convert.ToBoolean(val);
                        val =  1;RegHelpers.ReadRegistryDWORD(keyName, "PortionLength", ref val); dfSettings.DurationLength = Convert.ToInt32(val);
                        // When a data feed name repeats, the first row wins.
                        if(!settings.ContainsKey(dfName))
                            settings.Add(dfName, dfSettings);
                    }
                    COMUtils.ReleaseComRef(tsTable);
                }
                else
                {
                    Trace.TraceError("Table is null");
                }
            }
            else
            {
                Trace.TraceWarning("Request wasn't created");
            }
            // The request and storage objects are released on every non-throwing path, including
            // when the table was null.
            COMUtils.ReleaseComRef(qmReq);
            COMUtils.ReleaseComRef(qmStorage);
        }	

        /// <summary>
        /// Does nothing unless useAsDefault is true. Only SplitInterval (as 0 or 1) and
        /// DurationLength (under PortionLength) are written; TimeZone is never saved.
        /// </summary>
        public static void SaveDataFeedsSettings(HlDataFeedSettingsList settings, bool useAsDefault = false)
        {
            if (!useAsDefault)return;
            foreach (var item in settings)
            {
                String keyName = HistoryLoader.RegSettings + @"\" + item.Key;
                RegHelpers.SaveRegistryDWORD(keyName, "SplitInterval",
                                                                 Convert.ToInt32(item.Value.SplitInterval));
                RegHelpers.SaveRegistryDWORD(keyName, "PortionLength",
                                                                 item.Value.DurationLength);
            }
        }
    }
}
