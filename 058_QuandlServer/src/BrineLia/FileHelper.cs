/*
 * Lists and extracts the contents of a zip archive through the Windows Shell COM objects.
 * OpenZipFileRecurcive walks the archive tree and hands each item, with its path relative to the
 * archive, to a callback; when the callback returns true, the walk goes into that item.
 * GetSourcesRecurcive and Unpack do their work through such callbacks. Each runs the walk on the
 * calling thread when that thread is STA, and otherwise on a new STA background thread that it
 * waits for. ShellFileZipProgress is the optional observer that receives the current paths and
 * decides about cancelling and extracting each file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;


namespace BrineLia
{
    /// <summary>
    /// The walker sets ArhiveRead, DirRead and FileRead as it goes and polls GetIsBreak before each
    /// item. Unpack also asks GetIsFileUnPack about each file path.
    /// </summary>
    public interface IShellFileZipProgress
    {
        Action<IShellFileZipProgress> DirReadChange { get; set; }
        Action<IShellFileZipProgress> FileReadChange { get; set; }
        string ArhiveRead { get; set; }
        string DirRead { get; set; }
        string FileRead { get; set; }
        bool GetIsBreak();
        bool GetIsFileUnPack(string path);
    }
    
    /// <summary>
    /// Setting DirRead or FileRead calls the matching change action at once, on the walking thread,
    /// and that can be a background STA thread.
    /// </summary>
    public class ShellFileZipProgress : IShellFileZipProgress
    {
        private Func<bool> _funcIsBreak { get; set; }
        private Func<string, bool> _funcIsFileUnPack { get; set; }
        public Action<IShellFileZipProgress> DirReadChange { get; set; }
        public Action<IShellFileZipProgress> FileReadChange { get; set; }
        public string ArhiveRead { get; set; }

        private string _dirRead;
        public string DirRead { 
            get { return _dirRead; }
            set {
                _dirRead = value;
                if (DirReadChange != null) DirReadChange(this);
            }
        }

        private string _fileRead;
        public string FileRead {
            get { return _fileRead; }
            set { 
                _fileRead = value;
                if (FileReadChange != null) FileReadChange(this);
            }
        }

        /// <summary>
        /// funcIsBreak is required. funcIsFileUnPack may be null, and then every file is accepted
        /// for extraction.
        /// </summary>
        public ShellFileZipProgress(Func<bool> funcIsBreak, Func<string, bool> funcIsFileUnPack = null) {
            if(funcIsBreak == null) throw new Exception("ShellFileZipProgress funcIsBreak can not be null");

            _funcIsBreak = funcIsBreak;
            _funcIsFileUnPack = funcIsFileUnPack;
        }

        public bool GetIsBreak()
        {
            return _funcIsBreak();
        }
        public bool GetIsFileUnPack(string path) {
            return _funcIsFileUnPack == null ? true : _funcIsFileUnPack(path);
        }
    }

    public static class ShellFileZip
    {
        /// <summary>
        /// With objShell or folder null, it opens zipFile and iterates the root items; if the file
        /// is missing, it does nothing. Otherwise it iterates the children of folder, but only when
        /// folder is a directory, so recursing into a file does nothing. A null funcExecute makes
        /// the call a no-op.
        /// </summary>
        private static void OpenZipFileRecurcive(string zipFile, Func<Shell32.Shell, Shell32.FolderItem, string, bool> funcExecute, 
                                                 IShellFileZipProgress iProgress = null,
                                                 Shell32.Shell objShell = null, Shell32.FolderItem folder = null)
        {   
            if (funcExecute == null) return;

            if (objShell == null || folder == null)
            {
                if (File.Exists(zipFile))
                {
                    if (iProgress != null) iProgress.ArhiveRead = zipFile;

                    objShell = new Shell32.Shell();
                    var directory = objShell.NameSpace(zipFile);

                    foreach (Shell32.FolderItem item in directory.Items())
                    {
                        // Item paths begin with the archive's own path, so cutting zipFile.Length
                        // characters from C:\z.zip\docs\a.txt leaves \docs\a.txt, still with its
                        // leading backslash.
                        string path = item.Path.Substring(zipFile.Length);
                        if (iProgress != null)
                        {
                            // A break only returns from the current level. Each enclosing level
                            // checks GetIsBreak again before its next item, so a break that stays
                            // true unwinds the whole walk.
                            if (iProgress.GetIsBreak()) return;

                            if (item.IsFolder) iProgress.DirRead = path;
                            else iProgress.FileRead = path;
                        }

                        if (funcExecute(objShell, item, path))
                            OpenZipFileRecurcive(zipFile, funcExecute, iProgress, objShell, item);
                    }
                }
            }
            else if (folder.IsFolder)
            {
                var items = folder.GetFolder.Items();
                if (items is Shell32.FolderItems)
                {
                    Shell32.FolderItems folderItems = items;
                    foreach (Shell32.FolderItem item in folderItems)
                    {
                        string path = item.Path.Substring(zipFile.Length);
                        if (iProgress != null)
                        {
                            if (iProgress.GetIsBreak()) return;

                            if (item.IsFolder) iProgress.DirRead = path;
                            else iProgress.FileRead = path;
                        }

                        if (funcExecute(objShell, item, path))
                            OpenZipFileRecurcive(zipFile, funcExecute, iProgress, objShell, item);
                    }
                }
            }
        }

        /// <summary>
        /// Collects relative file and directory paths in walk order. With no pattern, everything
        /// matches. isSearchPatternPath chooses whether the pattern is tested against the relative
        /// path or only against the item name. The callback always returns true, so the walk
        /// descends into every folder, even one that does not match.
        /// </summary>
        public static void GetSourcesRecurcive(string zipFile, out string[] files, out string[] directories, 
                                               string searchPattern = null, bool isSearchPatternPath = true, 
                                               IShellFileZipProgress iProgress = null)
        {
            List<string> lFiles = new List<string>();
            List<string> lDirectories = new List<string>();

            Action act = () =>
            {
                System.Text.RegularExpressions.Regex reg = null;
                if (!string.IsNullOrWhiteSpace(searchPattern))
                    reg = new System.Text.RegularExpressions.Regex(searchPattern.Replace("*", "[\\s\\S]*?").Replace("(", "\\(").Replace(")", "\\)"));

                OpenZipFileRecurcive(zipFile, (Shell32.Shell shell, Shell32.FolderItem item, string path) =>
                {
                    if (reg == null || ((isSearchPatternPath && reg.Match(path).Success) || (!isSearchPatternPath && reg.Match(item.Name).Success)))
                    {
                        if (item.IsFolder) lDirectories.Add(path);
                        else lFiles.Add(path);
                    }
                    return true;
                }, iProgress);
            };

            // Shell32 COM objects need a single-threaded apartment. Join blocks until the walk
            // ends, and an exception from the helper thread is captured and rethrown on the
            // caller's thread.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                act();
            else
            {
                Exception error = null;
                var thread = new Thread(() => { try { act(); } catch (Exception ex) { error = ex; } });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                thread.Join();
                if (error != null)
                    throw error;
            }

            files = lFiles.ToArray();
            directories = lDirectories.ToArray();
        }

        public static string[] GetFilesRecurcive(string zipFile, string searchPattern = null, 
                                                 bool isSearchPatternPath = true, IShellFileZipProgress iProgress = null)
        {
            string[] files, directories;
            GetSourcesRecurcive(zipFile, out files, out directories,searchPattern, isSearchPatternPath, iProgress);
            return files;
        }

        /// <summary>
        /// The matching directories, at any depth, inside directoryPath ("logs" or "\logs"); a null
        /// or empty directoryPath gives every matching directory in the archive.
        /// </summary>
        public static string[] GetDirectoriesRecurcive(string zipFile, string directoryPath,
                                                       string searchPattern = null, bool isSearchPatternPath = true, 
                                                       IShellFileZipProgress iProgress = null )
        {
            string[] files, directories;
            GetSourcesRecurcive(zipFile, out files, out directories, searchPattern, isSearchPatternPath, iProgress);
            // Trimming makes logs and \logs\ give the same prefix \logs\, compared
            // case-insensitively. Because the prefix ends in a backslash, \logs itself is not
            // returned, only the directories below it.
            string dir = (directoryPath ?? string.Empty).Trim('\\');
            return directories.Where(d => dir.Length == 0 || d.StartsWith("\\" + dir + "\\", StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        /// <summary>
        /// Extracts files into destDirectoryName with their relative folder layout and creates
        /// missing folders on the way. When sourcesName is given, only items whose path contains
        /// one of the names at index 0 or 1 are handled, and 1 is the position right after the
        /// leading backslash.
        /// </summary>
        public static void Unpack(string zipFile, string destDirectoryName,
                                                  IShellFileZipProgress iProgress = null, params string[] sourcesName)
        {
            Action act = () =>
            {
                if (!Directory.Exists(destDirectoryName))
                {
                    Directory.CreateDirectory(destDirectoryName);

                    //++++ Прописываем полные права на доступ к каталогу приложения для всех ++++
                    FileHelper.GrantAccess(destDirectoryName);
                }

                // With sourcesName {"data"}, \data\a.csv has "data" at index 1 and is kept.
                // \x\data\a.csv has it at index 3, so it is skipped, and the callback's false
                // result keeps its subtree from being walked.
                OpenZipFileRecurcive(zipFile, (Shell32.Shell shell, Shell32.FolderItem item, string path) =>
                {
                    // если определен перечень из каких объектов осуществлять выборку, то проверяем
                    // прежде всего данный объект, чтобы не осуществлялась дальнейшая рекурсия щучего веления
                    bool isSkepper = sourcesName != null && sourcesName.Length > 0 && !sourcesName.Any(s => path.IndexOf(s) >= 0 && path.IndexOf(s) <= 1);

                    // Выполняем определенное действие над файлом
                    if (!isSkepper && !item.IsFolder)
                    {
                        // A file refused by GetIsFileUnPack is marked as skipped as well.
                        if (iProgress == null || iProgress.GetIsFileUnPack(path))
                        {
                            // D:\out\ joined with \docs\a.txt gives D:\out\docs\a.txt, with
                            // exactly one separator.
                            string pathDestFile = string.Format("{0}\\{1}", destDirectoryName.TrimEnd('\\'),
                                                                 path.TrimStart('\\'));

                            // A file that already exists at the destination is left as it is and
                            // is not extracted again.
                            if (!File.Exists(pathDestFile))
                            {
                                string directoryName = Path.GetDirectoryName(pathDestFile);
                                if (!Directory.Exists(directoryName))
                                {
                                    Directory.CreateDirectory(directoryName);
                                    //++++ Прописываем полные права на доступ к каталогу приложения для всех ++++
                                    FileHelper.GrantAccess(directoryName);
                                }

                                // выполняем распаковку объекта
                                var directory = shell.NameSpace(directoryName);
                                // A failed copy is only traced, so one bad item does not stop the
                                // walk.
                                try
                                {
                                    directory.CopyHere(item, 0x14);
                                }
                                catch (Exception err)
                                {
                                    Trace.TraceError(err.Message);
                                }
                            }
                        }
                        else isSkepper = true;
                    }
                    // A folder that is not skipped returns true and is descended. For a file the
                    // value has no effect, because recursing into a file does nothing.
                    return !isSkepper;
                    // Если данный объект является папкой, то возвращает не активную папку false,
                    // что не позволит осуществить дальнейшую рекурсию для содержимого не активной папки.

                }, iProgress);
            };

            // Uses the same STA handling as GetSourcesRecurcive, and Join makes the call return
            // only after extraction ends.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                act();
            else
            {
                var thread = new Thread(() => act());
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                thread.Join();
            }
        }
    }
}
