/*
 * Gathers the product configuration files and folders that exist on disk into a
 * SettingsInfoCollect tree and copies every file entry in that tree into a chosen folder. Collect
 * checks each fixed candidate with File.Exists or Directory.Exists, adds those present as file or
 * folder entries, and hands the list to SettingsManager.InfoCollect. CollectAndSave calls Collect,
 * then for each file picks a destination directory that mirrors the tail of its parent folder's
 * path, moving on to another directory while a same-named file is already there. Copy failures are
 * collected into the error text instead of stopping the remaining copies.
 */
using FeedbackCollector.EnumTypes;
using FeedbackCollector.Interfaces;
using FeedbackCollector.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FeedbackCollector.Settings
{
    public class Settings_MCFiles : SettingsBase
    {
        public Settings_MCFiles(string name) : base(TypeSettings.MCFiles, name)
        {

        }

        /// <summary>
        /// Candidates missing at call time are silently left out, so the list may be empty. The
        /// method returns null when the built tree has no entry of type File, so a tree holding
        /// only non-file entries yields nothing to save.
        /// </summary>
        public override SettingsInfoCollect Collect(List<SettingsInfoCollect> userSettings, IProgressProcess progressProcess)
        {
            List<HelperFiles> list = new List<HelperFiles>();
            if(File.Exists(ProductPathInfo.ProductPathInfo.HotKeysFilePath))
            {
                list.Add(new HelperFiles(TypeFiles.File, ProductPathInfo.ProductPathInfo.HotKeysFilePath));
            }

            string atmFilePath = Path.Combine(ProductPathInfo.ProductPathInfo.TradingCenterATMPath, "atm_strategies");
            if(File.Exists(atmFilePath))
            {
                list.Add(new HelperFiles(TypeFiles.File, atmFilePath));
            }

            //  Robustness Data
            if(File.Exists(ProductPathInfo.ProductPathInfo.DataCollectSettingsFilePath))
            {
                list.Add(new HelperFiles(TypeFiles.File, ProductPathInfo.ProductPathInfo.DataCollectSettingsFilePath));
            }

            if(Directory.Exists(ProductPathInfo.ProductPathInfo.RobustnessDataPath))
            {
                // Folder entries use TypeFiles.Path and, for some folders, an extension list that
                // is passed to HelperFiles ("json" here, "txt" for the loader logs).
                list.Add(new HelperFiles(TypeFiles.Path, ProductPathInfo.ProductPathInfo.RobustnessDataPath, new[] {"json"}));
            }

            if(Directory.Exists(ProductPathInfo.ProductPathInfo.CASDataPath))
            {
                list.Add(new HelperFiles(TypeFiles.Path, ProductPathInfo.ProductPathInfo.CASDataPath, new[] {"json"}));
            }

            string criterions = Path.Combine(ProductPathInfo.ProductPathInfo.ProductApplicationDataPath, "RobustnessUserCriterions.json");
            if(File.Exists(criterions))
            {
                list.Add(new HelperFiles(TypeFiles.File, criterions));
            }

            if(File.Exists(ProductPathInfo.ProductPathInfo.ASCIIExportSchedulerPath))
            {
                list.Add(new HelperFiles(TypeFiles.File, ProductPathInfo.ProductPathInfo.ASCIIExportSchedulerPath));
            }

            if(File.Exists(ProductPathInfo.ProductPathInfo.PortfolioGDBFilePath))
            {
                list.Add(new HelperFiles(TypeFiles.File, ProductPathInfo.ProductPathInfo.PortfolioGDBFilePath));
            }

            if(File.Exists(ProductPathInfo.ProductPathInfo.UnicodeDictionaryFilePath))
            {
                list.Add(new HelperFiles(TypeFiles.File, ProductPathInfo.ProductPathInfo.UnicodeDictionaryFilePath));
            }

            // This folder lies under the user's Personal (Documents) folder and is the only folder
            // added without an extension list.
            string historyPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TradingTechnologies");
            if(Directory.Exists(historyPath))
            {
                list.Add(new HelperFiles(TypeFiles.Path, historyPath));
            }

            if(File.Exists(ProductPathInfo.ProductPathInfo.HistoryLoaderSchedulerPath))
            {
                list.Add(new HelperFiles(TypeFiles.File, ProductPathInfo.ProductPathInfo.HistoryLoaderSchedulerPath));
            }

            if(Directory.Exists(ProductPathInfo.ProductPathInfo.HistoryLoaderLogsPath))
            {
                list.Add(new HelperFiles(TypeFiles.Path, ProductPathInfo.ProductPathInfo.HistoryLoaderLogsPath, new string[]{"txt" }));
            }


            SettingsInfoCollect info = SettingsManager.InfoCollect(null, list, TypeSettings, progressProcess: progressProcess);

            if(info.GetAllList().Any(s => s.TypeData == TypeData.File))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns true when every copy succeeded, including when Collect found nothing, and error
        /// is then empty.
        /// </summary>
        public override bool CollectAndSave(string path, List<SettingsInfoCollect> userSettings, IProgressProcess ProgressProcess, out string error)
        {
            bool result = true;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            SettingsInfoCollect info = Collect(userSettings, ProgressProcess);
            if(info != null)
            {
                var allInfoList = info.GetAllList();
                foreach(SettingsInfoCollect i in allInfoList)
                {
                    if(i.TypeData == TypeData.File)
                    {
                        string directory = "";
                        string newFilePath = Path.Combine(directory, Path.GetFileName(i.Value.ToString()));

                        //  Copy folder structure relatively product folder
                        int count = 0;
                        // Each pass rebuilds directory from path and tries a deeper slice of the
                        // parent folder's path until no file of this name exists there. For a
                        // parent named "C:\A\B\C\", the non-empty segments reversed are C, B, A,
                        // C:, so the passes give path\C, then path\B\C, then path\A\B\C. The bound
                        // dirSplit.Length - 2 keeps the outermost segment, here the drive, out of
                        // the result. Later passes reuse the deepest slice with a numeric suffix
                        // appended.
                        do
                        {
                            directory = path;
                            if(i.ParentInfo != null && i.ParentInfo.TypeData == TypeData.PathFiles)
                            {
                                string[] subdirs = i.ParentInfo.Name.Split('\\');
                                var dirSplit = subdirs.Where(s => !string.IsNullOrWhiteSpace(s)).Reverse().ToArray();
                                for(int j = Math.Min(count, dirSplit.Length - 2);j >= 0;j--)
                                {
                                    if(!string.IsNullOrWhiteSpace(dirSplit[j]))
                                    {
                                        directory = Path.Combine(directory, dirSplit[j]);
                                    }
                                }
                                if(count > dirSplit.Length - 2)
                                {
                                    directory = string.Format("{0}_{1}", directory, count - dirSplit.Length - 2);
                                }
                            }
                            else
                            {
                                // Files without a folder parent go to path\Temp_0, path\Temp_1 and
                                // so on, taking the first where the name is free.
                                directory = Path.Combine(directory, string.Format("Temp_{0}", count));
                            }
                            newFilePath = Path.Combine(directory, Path.GetFileName(i.Value.ToString()));
                            count++;
                        }
                        while(File.Exists(newFilePath));

                        // Directory creation and the copy share one try, so a failure in either is
                        // recorded against this file and the loop moves on to the next.
                        try
                        {
                            if(!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }
                            File.Copy(i.Value.ToString(), newFilePath, true);
                        }
                        catch(Exception ex)
                        {
                            // Each message is kept both in the returned error text, one line per
                            // failure, and in the trace.
                            sb.AppendLine(ex.Message);
                            System.Diagnostics.Trace.TraceError("Copy file settings exception:\n" + ex.Message);
                            result = false;
                        }
                    }
                }

            }
            error = sb.ToString();
            return result;
        }


    }
}
