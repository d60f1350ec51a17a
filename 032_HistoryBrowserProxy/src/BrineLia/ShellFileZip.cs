using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

using Shell32;
using System.Diagnostics;


namespace BrineLia
{
    /// <summary>
    /// проекция съюза
    /// </summary>
    public class ShellFileZipProgress : IShellFileZipProgress
    {
        /// <summary>
        /// прочитанная папка архива
        /// </summary> 
        private string _dirRead;
        /// <summary>
        /// прочитанный файл архива
        /// </summary>
        private string _fileRead;

        /// <summary>
        /// должен вернуть true если требуется прерывание
        /// </summary>
        private Func<bool> _funcIsBreak
        {
            get;
            set;
        }

        /// <summary>
        /// для проверки архивируемых файлов, по умолчанию  все 
        /// </summary>
        private Func<string, bool> _funcIsFileUnPack{
            get;
            set;
        }
        /// <summary>
        /// прочитанный катаог
        /// </summary>
        public string ArhiveRead { get; set; }

        /// <summary>
        /// прочитанный каталог
        /// </summary>
        public string DirRead
        {
            get
            {
                return _dirRead;
            }
            set
            {
                _dirRead = value;
                // The handler runs at once, on whichever thread is walking the archive, which may
                // be a dedicated STA thread.
                if (DirReadChange != null)
                    DirReadChange(this);
            }
        }
        /// <summary>
        /// прочитанный файл
        /// </summary>
        public string FileRead
        {
            get
            {
                return _fileRead;
            }
            set
            {
                _fileRead = value;
                if (FileReadChange != null)
                    FileReadChange(this);
            }
        }

        /// <summary>
        /// вызывается при считывании нового каталога
        /// </summary>
        public Action<IShellFileZipProgress> DirReadChange { get; set; }

        /// <summary>
        /// вызывается при считывании нового файла
        /// </summary>
        public Action<IShellFileZipProgress> FileReadChange { get; set; }

        /// <summary>
        /// Создать проекцию
        /// </summary>
        /// <param name="funcIsBreak">
        /// если возвращается true то прокрутка прерывается 
        /// в случае противоположном значении не вызывается
        /// </param>
        public ShellFileZipProgress(Func<bool> getIsBreak, Func<string, bool> getAddModule = null)
        {
            // GetIsBreak calls the break check without a null test, so a missing check is rejected
            // here with a plain Exception.
            if (getIsBreak == null)
                throw new Exception("ShellFileZipProgress funcIsBreak can not be null");
            _funcIsBreak = getIsBreak;
            _funcIsFileUnPack = getAddModule;
        }


        /// <summary>
        /// вызывается при необходимости проверить необходимо ли прекратить считывание
        /// </summary>
        /// <returns>true если необходимо</returns>
        public bool GetIsBreak()
        {
            return _funcIsBreak();
        }


        /// <summary>
        /// для проверки архивируемых файлов, по умолчанию  все 
        /// </summary>
        public bool GetIsFileUnPack(string path)
        {
            // With no file filter, every file in the archive passes.
            return _funcIsFileUnPack == null || _funcIsFileUnPack(path);
        }
    }


    /// <summary>
    /// Упаковка распоковка
    /// </summary>
    public static class ShellFileZip
    {


        /// <summary>
        /// получить папки и файлы архива
        /// </summary>
        /// <param name="zipFile">файл архива</param>
        /// <param name="funcExecute">культура файлов и папок</param>
        /// <param name="iProgress">для отслеживания хода работы </param>
        /// <param name="objShell">реальный ока</param>
        /// <param name="folder">реальная папка</param>
        private static void OpenZipFileRecurcive(
            string zipFile,
            Func<Shell, FolderItem, string, bool> funcExecute,
            IShellFileZipProgress iProgress = null,
            Shell objShell = null, FolderItem folder = null)
        {

            // With no callback there is nothing to do, so the walk returns without opening the
            // archive.
            if (funcExecute == null)
                return;
            string path;
            //если первый уровень файла не найден
            if (objShell == null || folder == null)
            {
                //если файл найден то открываем
                if (File.Exists(zipFile))
                {
                    // The archive name is reported only once, at the top level.
                    if (iProgress != null)
                        iProgress.ArhiveRead = zipFile;
                    // One Shell object is made at the top level and passed down, so every nested
                    // level reuses it.
                    objShell = new Shell();
                    Folder shell32folder = objShell.NameSpace(zipFile);
                    //перебор с 1ого уровня
                    foreach (FolderItem item in shell32folder.Items())
                    {
                        // The item path begins with the archive path, so cutting off its length
                        // leaves the inner path with a leading backslash, e.g.
                        // "C:\a.zip\logs\x.txt" gives "\logs\x.txt".
                        path = item.Path.Substring(zipFile.Length);
                        if (iProgress != null)
                        {
                            // A break returns from this level only; the parent loop checks again
                            // before its next item, so a check that stays true unwinds the whole
                            // walk.
                            if (iProgress.GetIsBreak())
                                return;
                            if (item.IsFolder)
                                iProgress.DirRead = path;
                            else
                                iProgress.FileRead = path;
                        }
                        // The callback's result decides whether to descend; for a file the nested
                        // call does nothing because the item is not a folder.
                        if (funcExecute(objShell, item, path))
                            OpenZipFileRecurcive(zipFile, funcExecute, iProgress, objShell, item);

                    }
                }
            }
            //открываем  существующий уровень
            else
            {
                if (folder.IsFolder)
                {
                    var folderValue = folder.GetFolder.Items();
                    // Only a FolderItems result is enumerated; any other result leaves this level
                    // empty.
                    if (folderValue is FolderItems)
                    {
                        foreach (FolderItem item in folderValue)
                        {
                            path = item.Path.Substring(zipFile.Length);

                            if (iProgress != null)
                            {
                                if (iProgress.GetIsBreak())
                                    return;
                                if (item.IsFolder)
                                    iProgress.DirRead = path;
                                else
                                    iProgress.FileRead = path;
                            }
                            if (funcExecute(objShell, item, path))
                                OpenZipFileRecurcive(zipFile, funcExecute, iProgress, objShell, item);

                        }
                    }
                }
            }
        }





        /// <summary>
        /// Извлечь все файлы и папки в  определнном порядке
        /// </summary>
        /// <param name="zipFile">архив</param>
        /// <param name="files">файлы</param>
        /// <param name="directories">папки</param>
        /// <param name="iProgress">для отслеживания хода работы </param>
        public static void GetSourcesRecurcive(string zipFile, out string[] files, out string[] directories,
            string searchPattern = null, bool isSearchPatternPath = true, IShellFileZipProgress getObj = null, bool isSafety = false)
        {
            IShellFileZipProgress iProgress = getObj;

            List<string> lFiles = new List<string>();
            List<string> lDirectories = new List<string>();

            Action act = () =>
            {
                Regex reg = null;
                if (!string.IsNullOrWhiteSpace(searchPattern))
                {

                    // Only "*" is turned into a lazy match of any characters, newlines included,
                    // and parentheses are escaped; other characters keep their regex meaning. The
                    // regex is not anchored, so "log*" matches "\old\log1.txt".
                    reg = new Regex(
                        searchPattern
                        .Replace("*", @"[\s\S]*?")
                        .Replace(@"(", @"\(")
                        .Replace(@")", @"\)")
                    );
                }
                OpenZipFileRecurcive(zipFile, (shell, item, path) =>
                {
                    // isSearchPatternPath picks whether the pattern is tested on the inner path or
                    // only on the item name.
                    if (reg == null || (isSearchPatternPath && reg.Match(path).Success) || (!isSearchPatternPath && reg.Match(item.Name).Success))
                    {

                        if (item.IsFolder)
                            lDirectories.Add(path);
                        else
                            lFiles.Add(path);
                    }
                    // Always true, so every folder is descended whether or not it matched.
                    return true;
                }, iProgress);

            };
            if (isSafety)
            {
                // A safe walk traces an unreadable archive and gives what was listed up to there.
                var inner = act;
                act = () =>
                {
                    try { inner(); }
                    catch (Exception ex) { Trace.TraceError(ex.Message); }
                };
            }
            // The shell objects are used from a single-threaded apartment; from any other thread
            // the work runs on a new STA thread and the caller blocks until it ends.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                act();
            else
            {
                Exception error = null;
                Thread thr = new Thread(() => { try { act(); } catch (Exception ex) { error = ex; } });
                thr.SetApartmentState(ApartmentState.STA);
                // A background thread does not keep the process alive on exit.
                thr.IsBackground = true;
                thr.Start();
                thr.Join();
                if (error != null)
                    throw error;
            }
            // The lists are read only after the walk, and Join keeps the worker and the caller
            // from touching them at once.
            files = lFiles.ToArray();
            directories = lDirectories.ToArray();
        }

        /// <summary>
        /// Извлечь все файлы в архиве
        /// </summary>
        /// <param name="zipFile">архив</param>
        /// <param name="iProgress">для отслеживания хода работы </param>
        public static string[] GetFilesRecurcive(string zipFile, string searchPattern = null,
            bool isSearchPatternPath = true, IShellFileZipProgress iProgress = null)
        {
            string[] dirs;
            string[] files;
            // Directories are collected as well and discarded.
            ShellFileZip.GetSourcesRecurcive(zipFile, out files, out dirs, searchPattern, isSearchPatternPath, iProgress);
            return files;
        }


        /// <summary>
        /// Извлечь все папки в архиве
        /// </summary>
        /// <param name="zipFile">архив</param>
        /// <param name="directoryPath">folder in the archive ("logs" or "\logs") whose folders, at any depth, are returned; null or empty gives all</param>
        /// <param name="iProgress">для отслеживания хода работы </param>
        public static string[] GetDirectoriesRecurcive(string zipFile, string directoryPath, string searchPattern = null,
            bool isSearchPatternPath = true, IShellFileZipProgress iProgress = null)
        {
            string[] dirs;
            string[] files;
            ShellFileZip.GetSourcesRecurcive(zipFile, out files, out dirs, searchPattern, isSearchPatternPath, iProgress);
            string dir = (directoryPath ?? string.Empty).Trim('\\');
            return dirs.Where(d => dir.Length == 0 || d.StartsWith("\\" + dir + "\\", StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        /// <summary> 
        /// Распаковать архив
        /// </summary> 
        /// <param name="zipFile">архив  название</param>
        /// <param name="destDirectoryName">папка сохранения</param>
        /// <param name="sourcesName">исходные для распоковки папки и файлы , без них распаковывается полностью</param>
        /// <param name="iProgress">для отслеживания хода работы </param>
        public static void Unpack(string zipFile, string destDirectoryName,
            IShellFileZipProgress getObj = null,
            params string[] sourcesName)
        {
            IShellFileZipProgress iProgress = getObj;
            Action act = () =>
            {

                // Access is granted only to a directory this call creates.
                if (!Directory.Exists(destDirectoryName))
                {
                    Directory.CreateDirectory(destDirectoryName);
                    FileHelper.GrantAccess(destDirectoryName, true);
                }
                OpenZipFileRecurcive(zipFile, (shell, item, path) =>
                {
                    // A null or empty list of source names unpacks the whole archive.
                    bool issearchSkip = sourcesName != null && sourcesName.Length > 0 &&
                        !sourcesName.Any(s => { int index = path.IndexOf(s); return index >= 0 && index <= 1; });
                    if (!issearchSkip && !item.IsFolder)
                    {
                        // A file rejected by the progress filter also counts as skipped.
                        if (iProgress == null || iProgress.GetIsFileUnPack(path))
                        {
                            // Joined with exactly one separator: "D:\out\" and "\logs\a.txt" give
                            // "D:\out\logs\a.txt".
                            string destFile = Path.Combine(destDirectoryName.TrimEnd('\\'), path.TrimStart('\\'));
                            // A file already present at the destination is never overwritten.
                            if (!File.Exists(destFile))
                            {
                                string destDir = Path.GetDirectoryName(destFile);
                                if (!Directory.Exists(destDir))
                                {
                                    Directory.CreateDirectory(destDir);
                                    FileHelper.GrantAccess(destDir, true);
                                }
                                Folder destinationFolder = shell.NameSpace(destDir);
                                // A failed copy is only traced; the walk goes on with the next
                                // item.
                                try
                                {
                                    destinationFolder.CopyHere(item, 20);
                                }
                                catch (Exception ex)
                                {
                                    Trace.TraceError(ex.Message);
                                }
                            }
                        }
                        else
                            issearchSkip = true;

                    }
                    // Folders are descended unless the source-name test skipped them.
                    return (!issearchSkip);
                }, iProgress); 
            };

            // Same STA rule as in GetSourcesRecurcive.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                act();
            else
            {
                Thread thr = new Thread(() => { act(); });
                thr.SetApartmentState(ApartmentState.STA);
                thr.IsBackground = true;
                thr.Start();
                thr.Join();
                return;
            }
        }
    }
}
