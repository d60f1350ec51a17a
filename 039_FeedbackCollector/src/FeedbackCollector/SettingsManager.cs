using FeedbackCollector.EnumTypes;
using FeedbackCollector.Interfaces;
using FeedbackCollector.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FeedbackCollector
{
    public static class SettingsManager
    {
        /// <summary>
        /// Builds the tree of the given files and folders under parent (a new root when null). A folder
        /// gives one PathFiles node per folder, its subfolders included, that holds files with the
        /// wanted extensions. A user's stop ends the walk with ProgressStoppedException.
        /// </summary>
        public static SettingsInfoCollect InfoCollect(SettingsInfoCollect parent, List<HelperFiles> files,
            TypeSettings typeSettings, IProgressProcess progressProcess = null)
        {
            var root = parent ?? new SettingsInfoCollect(null, TypeData.Settings, typeSettings.ToString());
            foreach (var helper in files)
            {
                if (progressProcess != null)
                {
                    if (progressProcess.IsStopped)
                        throw new ProgressStoppedException("Collecting stopped by the user");
                    progressProcess.SetProgress(helper.Path);
                }
                if (helper.TypeFiles == TypeFiles.File)
                {
                    new SettingsInfoCollect(root, TypeData.File, Path.GetFileName(helper.Path), helper.Path);
                    continue;
                }
                var folders = new[] { helper.Path }.Concat(Directory.GetDirectories(helper.Path, "*", SearchOption.AllDirectories));
                foreach (var folder in folders)
                {
                    var found = Directory.GetFiles(folder).Where(f => helper.Extensions == null
                        || helper.Extensions.Any(e => string.Equals(Path.GetExtension(f).TrimStart('.'), e, System.StringComparison.OrdinalIgnoreCase))).ToList();
                    if (found.Count == 0)
                        continue;
                    var node = new SettingsInfoCollect(root, TypeData.PathFiles, folder);
                    foreach (var f in found)
                        new SettingsInfoCollect(node, TypeData.File, Path.GetFileName(f), f);
                }
            }
            return root;
        }
    }
}
