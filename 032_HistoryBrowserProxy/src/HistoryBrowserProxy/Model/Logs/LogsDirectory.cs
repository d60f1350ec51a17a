using System.Collections.Generic;
using System.Linq;
using HistoryBrowserProxy.Interface;

namespace HistoryBrowserProxy.Model.Logs
{
    /// <summary>
    /// A folder of logs in a session: its sub-folders and its log modules, in the order found.
    /// </summary>
    public class LogsDirectory : LogsBase
    {
        private LogsSession _session;
        private readonly object _sync = new object();

        public LogsDirectory Parent { get; private set; }

        /// <summary>Sub-folders and modules; null until the first one is added.</summary>
        public List<LogsBase> Children { get; private set; }

        /// <summary>The session is set on the root folder; the others reach it through their parent.</summary>
        public LogsSession Session
        {
            get { return Parent != null ? Parent.Session : _session; }
            set { _session = value; }
        }

        public override LogsBase FirstParent
        {
            get { return Parent == null ? this : Parent.FirstParent; }
        }

        public LogsDirectory(string path, LogsDirectory parent = null) : base(path)
        {
            Parent = parent;
        }

        private T AddChild<T>(T child) where T : LogsBase
        {
            lock (_sync)
            {
                if (Children == null) Children = new List<LogsBase>();
                Children.Add(child);
            }
            return child;
        }

        public LogsDirectory AddDirectory(string path)
        {
            return AddChild(new LogsDirectory(path, this));
        }

        /// <summary>Indexes the log file (and its zipped archives) and adds it to this folder.</summary>
        public LogsModule AddModule(string path, IReadProgress readProgress)
        {
            return AddChild(new LogsModule(path, readProgress, this));
        }

        /// <summary>Takes a child out of this folder (a log that no longer exists).</summary>
        public bool Remove(LogsBase child)
        {
            lock (_sync)
                return Children != null && Children.Remove(child);
        }

        /// <summary>The folder and all its sub-folders, depth first.</summary>
        public static IEnumerable<LogsDirectory> GetFlatList(LogsDirectory dir)
        {
            if (dir == null) return new LogsDirectory[0];
            var result = new List<LogsDirectory> { dir };
            if (dir.Children != null)
                foreach (var sub in dir.Children.OfType<LogsDirectory>().ToArray())
                    result.AddRange(GetFlatList(sub));
            return result;
        }

        public override void Dispose()
        {
            if (Children != null)
                foreach (var child in Children.ToArray())
                    child.Dispose();
        }
    }
}
