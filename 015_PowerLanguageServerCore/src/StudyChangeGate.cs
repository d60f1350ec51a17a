using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PowerLanguage.Common;

namespace PowerLanguage.ServerCore
{
    /// <summary>
    /// Watches the studies' source folder, so a study file written or changed outside the server
    /// (e.g. in another editor) is taken into the storage: a new file through the add callback, a
    /// changed one through the flush callback. While the server writes the files itself
    /// (LockForStorageModel .. UnlockForStorageModel) the watcher's events are ignored.
    /// </summary>
    internal sealed class StudyChangeGate : IDisposable
    {
        private StudyCallback m_add;
        private StudyCallback m_flush;
        private FileSystemWatcher m_watcher;
        private int m_locks;

        public void SetAddStudiesCallback(StudyCallback _callback)
        {
            m_add = _callback;
        }

        public void SetFlushStudiesCallback(StudyCallback _callback)
        {
            m_flush = _callback;
        }

        /// <summary>
        /// Takes in the files changed while the server was not running, then starts watching.
        /// </summary>
        public void Initialize(ICollection<IStudy> _studies)
        {
            foreach (IStudy study in new List<IStudy>(_studies))
                if (File.Exists(study.FileName))
                    _notify(m_flush, study.FileName);

            m_watcher = new FileSystemWatcher(Utils.TechSrcFilesDataPath);
            m_watcher.Created += (_s, _e) => _on_file(m_add, _e.FullPath);
            m_watcher.Changed += (_s, _e) => _on_file(m_flush, _e.FullPath);
            m_watcher.Renamed += (_s, _e) => _on_file(m_add, _e.FullPath);
            m_watcher.EnableRaisingEvents = true;
        }

        public void LockForStorageModel()
        {
            Interlocked.Increment(ref m_locks);
        }

        public void UnlockForStorageModel()
        {
            Interlocked.Decrement(ref m_locks);
        }

        /// <summary>
        /// The watcher reports after the fact: a file that is gone by then (the server deleted the
        /// study meanwhile) is not taken in, or the study would come back empty.
        /// </summary>
        private void _on_file(StudyCallback _callback, string _path)
        {
            if (0 < m_locks || !File.Exists(_path))
                return;
            _notify(_callback, _path);
        }

        private static void _notify(StudyCallback _callback, string _path)
        {
            StudyID id;
            StudyLanguage lang;
            if (_callback != null && StudyID.TryParseFromFile(_path, out id, out lang))
                _callback(id, lang, _path);
        }

        public void Dispose()
        {
            if (m_watcher != null)
            {
                m_watcher.EnableRaisingEvents = false;
                m_watcher.Dispose();
                m_watcher = null;
            }
        }
    }
}
