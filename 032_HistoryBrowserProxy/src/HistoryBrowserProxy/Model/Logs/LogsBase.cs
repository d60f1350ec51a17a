/*
 * Gives log sources backed by an existing file or directory a display name taken from the path
 * when they are constructed. A small struct carries the options for copy operations. Subclasses
 * supply their own disposal and their topmost parent.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace HistoryBrowserProxy.Model.Logs
{
    public struct CopyParameters
    {
        public Window Owner { get; set; }
        public bool IsAll { get; set; }
    }

    public abstract class LogsBase : IDisposable
    {
        public abstract LogsBase FirstParent { get; }
        public abstract void Dispose();
        #region Public Properties
        public string Name { get; private set; }
        public string LogsPath { get; private set; }
        #endregion

        #region Constructor
        public LogsBase(string path)
        {
            LogsPath = path;
            if (File.Exists(LogsPath))
            {
                // For a file the name drops folder and extension, e.g. "C:\Logs\app.log" gives
                // "app".
                Name = Path.GetFileNameWithoutExtension(LogsPath);
            }
            else if (Directory.Exists(LogsPath))
            {
                string[] pathPart = LogsPath.Split('\\');
                // Blank segments are skipped so a trailing separator still works, e.g.
                // "C:\Logs\App\" gives "App".
                Name = pathPart.Where(s => !string.IsNullOrWhiteSpace(s)).Last();
            }
            else
            {
                throw new Exception("LogsBase Initialization Error: File or Directory not found");
            }
        }
        #endregion
    }
}
