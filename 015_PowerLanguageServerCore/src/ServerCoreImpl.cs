/*
 * Keeps the server's in-memory set of studies, saves it as a gzip-compressed binary cache, and
 * drives compilation and change notification over it. TechStorage holds every study by ID, plus a
 * separate dirty set of studies whose sources still need flushing. PersistManager loads that
 * storage at start-up from the cache file or its backup, and writes it back from a 30-second timer
 * whenever a change has marked it pending. The add, change and delete paths lock the storage,
 * update it, then mark persistence pending and notify subscribers. CompileStudies flushes dirty
 * studies, compiles, records the new assembly path and raises query, change and compile events.
 * One shared instance is handed out by Acquire and shut down when the last Release brings the
 * counter to zero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using PowerLanguage.Common;
using IxteTo.ActiveObject;



namespace PowerLanguage.ServerCore
{
    /// <summary>
    /// there is only one reason for not to be threadsafe implementation of this class: efficiency
    /// <br/>invoke it inside activeObject
    /// </summary>
    internal sealed partial class ServerCoreImpl
    {
        #region Implementation

        /// <summary>
        /// GetObjectData writes only the study table, so after deserialization the dirty set is
        /// just the empty dictionary from its initializer until MarkDirtyTechs fills it.
        /// </summary>
        [Serializable]
        private class TechStorage : System.Runtime.Serialization.ISerializable
        {
            /// <summary>
            /// Stored under the "version" key with each serialized storage.
            /// </summary>
            const int cur_version = 1;

            /// <summary>
            /// Every known study keyed by its ID; Change copies into the stored instance with
            /// Assign rather than replacing it, so the same IStudy objects stay in this table.
            /// </summary>
            readonly Dictionary<StudyID, IStudy> m_techniques = new Dictionary<StudyID, IStudy>();
            /// <summary>
            /// Subset of m_techniques whose sources must be flushed at the next compile. It is not
            /// readonly because mark_dirty swaps in a new dictionary instead of clearing this one,
            /// and it is never serialized.
            /// </summary>
            Dictionary<StudyID, IStudy>          m_dirty_techs = new Dictionary<StudyID, IStudy>();

            #region Public interface

            public TechStorage ()
            {
            }


            /// <summary>
            /// Serialization constructor
            /// </summary>
            TechStorage (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                int cur_serializer_version = info.GetInt32("version");
                // Restores the full study table; the caller must mark studies dirty after loading,
                // as the server constructor does with MarkDirtyTechs.
                m_techniques = (Dictionary<StudyID, IStudy>)info.GetValue("m_techniques", typeof(Dictionary<StudyID, IStudy>));
            }

            /// <summary>
            /// return not controlled collection
            /// </summary>
            public ICollection<IStudy> Techniques
            {
                get
                {
                    lock(this)
                    {
                        // Hands out the dictionary's live value collection, so an enumeration sees
                        // later adds and deletes; the server's Techniques property copies it into
                        // an array under a lock on this storage.
                        return m_techniques.Values;
                    }
                }
            }

            /// <summary>
            /// Looks up each requested ID and skips those not stored, so the result can be shorter
            /// than _ids; e.g. IDs {A, B, C} with only A and C stored give a two-element array in
            /// request order.
            /// </summary>
            public IStudy[] GetTechniques(ICollection<StudyID> _ids)
            {
                lock (this)
                {
                    List<IStudy> result = new List<IStudy>(_ids.Count);
                    foreach (StudyID id in _ids)
                    {
                        IStudy temp;
                        if (m_techniques.TryGetValue(id, out temp)) result.Add(temp);
                    }
                    return result.ToArray();
                }
            }

            /// <summary>
            /// Writes each study's name followed by the names it references, indented four spaces,
            /// to StudyCombiner.txt under the temporary folder, replacing any earlier listing. Read
            /// calls it inside its try block right after a cache is deserialized.
            /// </summary>
            public void dumpAllTechs()
            {
                String folderPath = Path.GetTempPath() + @"PowerLanguage\";
                // Without its folder the dump threw, and the cache that was just read was then
                // replaced by the older backup copy.
                Directory.CreateDirectory(folderPath);
                StreamWriter s = new StreamWriter(folderPath + "StudyCombiner.txt");
                foreach (KeyValuePair<StudyID, IStudy> pair in m_techniques)
                {
                    s.WriteLine(String.Format("Study: {0}", pair.Value.Name));
                    foreach (string referenced in pair.Value.References)
                        s.WriteLine(String.Format("    Refed Study: {0}", referenced));
                }
                s.Flush();
                s.Close();
            }


            /// <summary>
            /// Dictionary.Add throws ArgumentException when the ID is already stored, which is why
            /// AddStudies runs preassert first; a new study always enters the dirty set so its
            /// sources are flushed at the next compile.
            /// </summary>
            public void Add(IStudy _tech)
            {
                lock(this)
                {
                    m_techniques.Add(_tech.ID, _tech);
                    _mark_dirty(_tech);
                }
            }

            public void Change(IStudy _tech)
            {
                Change(_tech, true);
            }

            /// <summary>
            /// The indexer throws KeyNotFoundException for an unknown ID. The stored instance takes
            /// the incoming state through Assign, so references already held to it stay current;
            /// the public overload always passes true, making the study dirty.
            /// </summary>
            void Change(IStudy _tech, bool _m_dirty)
            {
                lock(this)
                {
                    IStudy temp = m_techniques[_tech.ID];
                    temp.Assign(_tech);
                    if (_m_dirty)
                    {
                        _mark_dirty(temp);
                    }
                }
            }

            /// <summary>
            /// Removing from both tables keeps a deleted study out of the next flush;
            /// Dictionary.Remove returns false without throwing when the ID is absent.
            /// </summary>
            public void Delete(IStudy _tech)
            {
                lock(this)
                {
                    m_techniques.Remove(_tech.ID);
                    m_dirty_techs.Remove(_tech.ID);
                }
            }

            internal bool IsExist(StudyID _id)
            {
                lock(this)
                {
                    return m_techniques.ContainsKey(_id);
                }
            }

            public bool IsExist(IStudy _tech)
            {
                return IsExist(_tech.ID);
            }

            /// <summary>
            /// Puts every stored study into the dirty set whatever its Compiled flag, so the next
            /// compile flushes all sources; used after loading and when the compile parameters ask
            /// for CompileAll.
            /// </summary>
            public void MarkDirtyTechs()
            {
                lock(this)
                {
                    mark_dirty(m_techniques, true);
                }
            }

            /// <summary>
            /// Rebuilds the dirty set from itself, keeping only studies whose Compiled flag is
            /// false; e.g. dirty {A compiled, B not compiled} becomes {B}.
            /// </summary>
            public void ResetDirtyTechs()
            {
                lock (this)
                {
                    mark_dirty(m_dirty_techs);
                }
            }

            /// <summary>
            /// Builds a fresh dictionary instead of filtering in place, which lets ResetDirtyTechs
            /// pass m_dirty_techs itself: the old dictionary is still enumerated through the
            /// parameter while the field already points at the new one. With _force true every
            /// study is taken.
            /// </summary>
            void mark_dirty(Dictionary<StudyID, IStudy> _dirty_techs, bool _force = false)
            {
                m_dirty_techs = new Dictionary<StudyID, IStudy>(_dirty_techs.Count);
                foreach (IStudy temp in _dirty_techs.Values)
                {
                    if (!temp.Compiled || _force) m_dirty_techs.Add(temp.ID, temp);
                }
            }
            /// <summary>
            /// Returns a copy, so a caller can enumerate it while ResetDirtyTechs or Add change the
            /// dirty set.
            /// </summary>
            public ICollection<IStudy> DirtyTech
            {
                get
                {
                    lock(this)
                    {
                        return new List<IStudy>(m_dirty_techs.Values);
                    }
                }
            }

            #endregion

            #region Helper methods

            /// <summary>
            /// Keeps an existing entry instead of throwing on a repeated ID; callers already hold
            /// the lock on this storage.
            /// </summary>
            void _mark_dirty(IStudy _tech)
            {
                if (!m_dirty_techs.ContainsKey(_tech.ID))
                {
                    m_dirty_techs.Add(_tech.ID, _tech);
                }
            }

            #endregion

            #region Helper properties

            /// <summary>
            /// An unknown ID throws KeyNotFoundException. This indexer takes no lock itself;
            /// CompileStudies reads it while holding its own lock on the storage.
            /// </summary>
            public IStudy this[StudyID ID]
            {
                get
                {
                    return m_techniques[ID];
                }
            }

            #endregion

            #region ISerializable Members

            /// <summary>
            /// Only the version and the study table are written; the dirty set is left out, so a
            /// reloaded storage starts with nothing dirty.
            /// </summary>
            void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                info.AddValue("version",cur_version);
                info.AddValue("m_techniques", m_techniques);
            }

            #endregion
        }

        #region Dispose study explorer helpers

        private sealed partial class StudyChangeAnswer : MarshalByRefObjectInfiniteLifeTime, IAnswer4StudyChangeRequest
        {
            /// <summary>
            /// Permit and Decline append without checking for repeats, so an ID named by several
            /// handlers appears once per call.
            /// </summary>
            readonly List<StudyID> m_permitted = new List<StudyID>();
            readonly List<StudyID> m_declined = new List<StudyID>();

            public StudyChangeAnswer()
            {
            }

            #region IAnswer4StudyChangeRequest Members

            public void Permit(StudyID[] ids)
            {
                m_permitted.AddRange(ids);
            }

            public void Decline(StudyID[] ids)
            {
                m_declined.AddRange(ids);
            }

            #endregion
        }

        #region Persist manager impl
        /// <summary>
        /// Owns the on-disk cache. A 30-second timer writes m_content only when MarkPersistPending
        /// was called since the last timed write, while FlushPersistence writes at once; both reach
        /// _flush, where a CompareExchange flag lets only one write run at a time.
        /// </summary>
        private sealed class PersistManager : IDisposable
        {
            #region impl

            /// <summary>
            /// Set by MarkPersistPending from any thread and cleared by the timer callback before
            /// it writes; volatile so the timer thread reads the latest value.
            /// </summary>
            private volatile bool m_persist_pending;
            /// <summary>
            /// Replaced by Read when a cache loads, and set to null by Dispose, which also uses it
            /// as its disposed marker.
            /// </summary>
            private PersistentContent m_content = new PersistentContent();
            /// <summary>
            /// 0 when no flush runs, 1 while one does; a _flush that finds 1 returns without
            /// writing instead of waiting.
            /// </summary>
            private int m_copy_atom = 0;
            readonly Timer m_flusher;
            readonly AssembliesPool m_pool;

            #region Public interface
            public PersistManager(AssembliesPool pool)
            {
                m_pool = pool;
                // First tick after 30000 ms and every 30000 ms after that; the callback is the
                // object-taking _flush overload, which checks m_persist_pending.
                m_flusher = new Timer(_flush, null, 30000, 30000);
            }


            /// <summary>
            /// Writes at once whatever the pending flag says, unless a timer-driven write is
            /// already under way, in which case it returns without writing.
            /// </summary>
            public void FlushPersistence()
            {
                _flush();
            }

            /// <summary>
            /// Tries the main cache first and the backup only if that read fails. If neither file
            /// can be opened and deserialized, m_content keeps the empty PersistentContent created
            /// with the manager, so the server starts with no studies and default compile
            /// parameters.
            /// </summary>
            public PersistentContent LoadContent()
            {
                if (!Read(cacheFileName)) Read(cacheBakName);
                return m_content;
            }

            bool Read(string filePath)
            {
                try
                {
                    // FileMode.Open throws when the file is missing; the catch below turns that
                    // into false so LoadContent moves on to the backup.
                    using (FileStream s = File.Open(filePath, FileMode.Open))
                    {
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        // Type resolution during Deserialize goes through a StudyDataBinder built
                        // from the content, storage, compile-parameter and dictionary types that a
                        // cache holds.
                        bf.Binder = new StudyDataBinder(typeof(PersistentContent), typeof(TechStorage), typeof(StudiesCompileParams),
                            typeof(StudiesCompileMode), typeof(Dictionary<StudyID, IStudy>), typeof(KeyValuePair<StudyID, IStudy>));
                        // The file is gzip-compressed to match OpenWriteOnFile, so it is read
                        // through GZipInputStream before deserializing.
                        m_content = (PersistentContent)bf.Deserialize(new ICSharpCode.SharpZipLib.GZip.GZipInputStream(s));
                        if (m_content != null)
                        m_content.Storage.dumpAllTechs();
                        return true;
                    }
                }
                catch (Exception e)
                {
                    // Any failure, whether a missing file, a corrupt one or the dump after it, is
                    // logged and reported as false.
                    Trace.TraceError(@"Exception is occurred, during reading file {0} : {1}", filePath, e);
                }
                return false;
            }
            #endregion

            /// <summary>
            /// Only sets the flag; the write happens on the next timer tick, or earlier through
            /// FlushPersistence as Shutdown calls it.
            /// </summary>
            public void MarkPersistPending()
            {
                m_persist_pending = true;
            }

            #region Helper properties

            /// <summary>
            /// Backup that _flush refreshes from the main cache before each write and that
            /// LoadContent reads when the main file fails.
            /// </summary>
            private static string cacheBakName
            {
                get
                {
                    return Utils.CommonAppDataPath + @"CopyCache.tss";
                }
            }

            private static string cacheFileName
            {
                get
                {
                    return Utils.CommonAppDataPath + @"Cache.tss";
                }
            }
            
            /// <summary>
            /// Disposing the returned GZipOutputStream, as _flush does with its using block,
            /// finishes the gzip data.
            /// </summary>
            private static Stream OpenWriteOnFile(string filePath)
            {
                return new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(Utils.CreateFileStreamForEveryone(filePath));
            }

            #endregion

            #region Helper methods

            /// <summary>
            /// Copies the current cache to the backup before overwriting it, so a write that fails
            /// partway still leaves the previous contents in CopyCache.tss for LoadContent. A
            /// failed copy, such as on a first run with no cache yet, is only logged and the write
            /// goes ahead.
            /// </summary>
            private void _flush()
            {
                // Only the caller that flips m_copy_atom from 0 to 1 proceeds. The if covers the
                // whole try/finally, so a caller that loses also skips the reset in finally and
                // cannot clear another caller's flag.
                if (Interlocked.CompareExchange(ref m_copy_atom, 1, 0) == 0)
                try
                {
                    try
                    {
                        new FileInfo(cacheFileName).CopyTo(cacheBakName, true);
                    }
                    catch(Exception e)
                    {
                        Trace.TraceError(e.ToString());
                    }


                    using (Stream s = OpenWriteOnFile(cacheFileName))
                    {
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        // Locking the content and then the storage keeps AddStudies,
                        // DeleteStudies, CompileStudies and the storage's own methods, which lock
                        // the same storage object, from changing the study table mid-write; the
                        // assembly path is taken from the pool just before writing.
                        lock(m_content)
                        lock(m_content.Storage)
                        {
                            m_content.LastAssemblyPath = m_pool.CurrentAssembly;
                            bf.Serialize(s, m_content);
                        }
                    }
                }
                catch (System.Runtime.Serialization.SerializationException ex)
                {
                    // Only serialization errors are caught here; other exceptions, such as from
                    // opening the file, leave the method once finally has cleared the flag.
                    Trace.TraceError(ex.ToString());
                }
                finally
                {
                    // Cleared even when the write threw, so later flushes can run.
                    Interlocked.Exchange(ref m_copy_atom, 0);
                }
            }

            #endregion

            #region IDisposable members

            /// <summary>
            /// Stops the timer and waits for any running callback before clearing m_content, so a
            /// tick in progress does not find null content; a second call returns at the first
            /// check.
            /// </summary>
            public void Dispose()
            {
                //something like 'is it already disposed?'
                if (ReferenceEquals(null, m_content)) return;

                //stop the 'clock' ...
                ManualResetEvent done_flushing = new ManualResetEvent(false);
                // Timer.Dispose(WaitHandle) signals the event once pending callbacks have
                // completed, and returns false if the timer was already disposed, in which case
                // there is nothing to wait for.
                if (m_flusher.Dispose(done_flushing)) done_flushing.WaitOne();

                m_content = null;

                GC.SuppressFinalize(this);
            }

            #endregion

            #region Timer

            /// <summary>
            /// Saves the content into the file if it is necessary
            /// </summary>
            void _flush(object state)
            {                
                // A tick with nothing pending does nothing; clearing the flag before writing means
                // a change marked during the write brings another write on a later tick.
                if (!m_persist_pending) return;

                m_persist_pending = false;
                _flush();
            }

            #endregion

            #endregion

            /// <summary>
            /// Root object of the cache file: the study storage, the path of the last compiled
            /// assembly and, from version 2 on, the last compile parameters.
            /// </summary>
            [Serializable]
            internal class PersistentContent : System.Runtime.Serialization.ISerializable
            {
                /// <summary>
                /// Version 2 added CompileStudiesParams; the reading constructor uses the stored
                /// number to decide whether that entry exists.
                /// </summary>
                private const int cur_version = 2;
                
                public PersistentContent()
                {
                }

                readonly TechStorage m_storage = new TechStorage();
                readonly StudiesCompileParams m_comp_params = new StudiesCompileParams();
                
                /// <summary>
                /// For a version 1 file m_comp_params keeps its newly constructed default, since
                /// the entry is read only when the stored version is 2 or more.
                /// </summary>
                PersistentContent(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    int cur_serializer_version = info.GetInt32("version");
                    m_storage = (TechStorage)info.GetValue("m_storage", typeof (TechStorage));
                    LastAssemblyPath = info.GetString("LastAssemblyPath");

                    if (2 <= cur_serializer_version)
                        m_comp_params = (StudiesCompileParams)info.GetValue("CompileStudiesParams", typeof (StudiesCompileParams));
                }

                public TechStorage Storage
                {
                    get
                    {
                        return m_storage;
                    }
                }

                /// <summary>
                /// @version = 1
                /// </summary>
                public string LastAssemblyPath{get;set;}

                /// <summary>
                /// @version = 2
                /// </summary>
                public StudiesCompileParams LastCompileParams
                {
                    get
                    {
                        return m_comp_params;
                    }
                }
                #region ISerializable Members

                /// <summary>
                /// Writes the version 2 layout; the key names must match those the reading
                /// constructor looks up.
                /// </summary>
                void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    info.AddValue("version", cur_version);
                    info.AddValue("m_storage", m_storage);
                    info.AddValue("LastAssemblyPath", LastAssemblyPath);

                    //@version = 2
                    info.AddValue("CompileStudiesParams", m_comp_params);
                }

                #endregion
            }
        }
        #endregion
        #endregion
        #endregion

        #region Fields

        private readonly PersistManager m_persist_manager;
        private readonly AssembliesPool m_assemblies_pool;
        /// <summary>
        /// The four handler chains are replaced atomically by the Add/Remove methods below and read
        /// by the _force_on_* dispatchers.
        /// </summary>
        private TStudyChanged m_study_changed_event;
        private TQueryStudiesForChange m_query_changing_event;
        private TCompileEvent m_study_compiled_event;
        private TOnOutput m_on_output_event;

        /// <summary>
        /// Same instance as the loaded PersistentContent's Storage, so changes made here are what
        /// PersistManager writes; it is also the lock object for multi-step updates.
        /// </summary>
        private readonly TechStorage m_storage;

        /// <summary>
        /// ScheduleCompile hands _try_synchronize to this object through DoAsync; Shutdown disposes
        /// it first.
        /// </summary>
        private readonly ActiveObjectOnThread m_active_object = new ActiveObjectOnThread();
        /// <summary>
        /// Parameters of the last compile, loaded from the cache and replaced whenever
        /// CompileStudies gets non-null parameters; scheduled compiles reuse them.
        /// </summary>
        private StudiesCompileParams m_cur_compile_params;

        private readonly StudyChangeGate m_change_gate;

        /// <summary>
        /// Set true at the end of every CompileStudies call and read through IsCompileNeeded.
        /// </summary>
        private volatile bool compile_needed;
        /// <summary>
        /// Set by ScheduleCompile and cleared at the start of CompileStudies, so several schedules
        /// before a compile starts lead to one compile; later queued _try_synchronize calls find
        /// false and return.
        /// </summary>
        private volatile bool compile_reqired;
        /// <summary>
        /// True only while the constructor initializes the change gate; ScheduleCompile ignores
        /// requests during that time.
        /// </summary>
        private volatile bool compile_inited;
        /// <summary>
        /// Makes a repeated Shutdown return without disposing anything twice.
        /// </summary>
        volatile bool disposed;

        #endregion

        #region Public interface

        ServerCoreImpl()
        {
            //BugSlayer - client connection availability
            BugSlayerClientNET.BSClientNET.Activate();
            
            m_assemblies_pool = new AssembliesPool();
            // The pool is created first because PersistManager keeps it and reads CurrentAssembly
            // on every flush.
            m_persist_manager = new PersistManager(m_assemblies_pool);

            PersistManager.PersistentContent content = m_persist_manager.LoadContent();
            //storage
            m_storage = content.Storage;
            m_cur_compile_params = content.LastCompileParams;

            //assemblies_pool
            m_assemblies_pool.CurrentAssembly = content.LastAssemblyPath;

            // The cache holds no dirty set, so every study is marked dirty here and the first
            // compile flushes all sources.
            m_storage.MarkDirtyTechs();

            Utils.SyncProject(Techniques);
            m_change_gate = new StudyChangeGate();
            // Both callbacks are set before Initialize so they are in place while it runs.
            m_change_gate.SetAddStudiesCallback(new StudyCallback(AddStudies));
            m_change_gate.SetFlushStudiesCallback(new StudyCallback(_flush_files));
            try
            {
                // compile_inited stays true during Initialize so any ScheduleCompile reached from
                // it returns early; finally clears it even if Initialize throws.
                compile_inited = true;
                m_change_gate.Initialize(m_storage.Techniques);
            }
            finally
            {
                compile_inited = false;
            }
            StudyFactory.FlushTemplates();
        }
        #region Subscribe

        /// <summary>
        /// Adds without a lock: combine with the current chain and publish with CompareExchange,
        /// retrying when another thread replaced the chain in between. E.g. if a concurrent remove
        /// lands after prev is read, CompareExchange returns the newer chain, it differs from
        /// result, and the loop recombines from it. The other Add/Remove methods below follow the
        /// same pattern.
        /// </summary>
        public void AddStudyChangedHandler(TStudyChanged _deleg)
        {
            TStudyChanged prev = m_study_changed_event;
            TStudyChanged result;
            do
            {
                result = prev;
                TStudyChanged tmp = (TStudyChanged)System.Delegate.Combine(result, _deleg);
                prev = System.Threading.Interlocked.CompareExchange(ref m_study_changed_event, tmp, result);
            }
            while ((object)prev != (object)result);
        }

        /// <summary>
        /// Delegate.Remove drops the last occurrence of _deleg and leaves the chain as it is when
        /// _deleg is absent; removing the only handler leaves null, which the dispatchers check
        /// for.
        /// </summary>
        public void RemoveStudyChangedHandler(TStudyChanged _deleg)
        {
            TStudyChanged prev = m_study_changed_event;
            TStudyChanged result;
            do
            {
                result = prev;
                TStudyChanged tmp = (TStudyChanged)System.Delegate.Remove(result, _deleg);
                prev = System.Threading.Interlocked.CompareExchange(ref m_study_changed_event, tmp, result);
            }
            while ((object)prev != (object)result);
        }

        /// <summary>
        /// Query handlers are asked before deletions and after compiles, and answer through the
        /// StudyChangeAnswer they receive.
        /// </summary>
        public void AddQueryStudiesHandler ( TQueryStudiesForChange _deleg)
        {
            TQueryStudiesForChange prev = m_query_changing_event;
            TQueryStudiesForChange result;
            do
            {
                result = prev;
                TQueryStudiesForChange tmp = (TQueryStudiesForChange)System.Delegate.Combine(result, _deleg);
                prev = System.Threading.Interlocked.CompareExchange(ref m_query_changing_event, tmp, result);
            }
            while ((object)prev != (object)result);
        }

        public void RemoveQueryStudiesHandler(TQueryStudiesForChange _deleg)
        {
            TQueryStudiesForChange prev = m_query_changing_event;
            TQueryStudiesForChange result;
            do
            {
                result = prev;
                TQueryStudiesForChange tmp = (TQueryStudiesForChange)System.Delegate.Remove(result, _deleg);
                prev = System.Threading.Interlocked.CompareExchange(ref m_query_changing_event, tmp, result);
            }
            while ((object)prev != (object)result);
        }

        /// <summary>
        /// Compile handlers receive the compiler's information and assembly result from each
        /// CompileStudies that gets past its query step.
        /// </summary>
        public void AddCompileHandler ( TCompileEvent _deleg)
        {
            TCompileEvent prev = m_study_compiled_event;
            TCompileEvent result;
            do
            {
                result = prev;
                TCompileEvent tmp = (TCompileEvent)System.Delegate.Combine(result, _deleg);
                prev = System.Threading.Interlocked.CompareExchange(ref m_study_compiled_event, tmp, result);
            }
            while ((object)prev != (object)result);
        }

        public void RemoveCompileHandler(TCompileEvent _deleg)
        {
            TCompileEvent prev = m_study_compiled_event;
            TCompileEvent result;
            do
            {
                result = prev;
                TCompileEvent tmp = (TCompileEvent)System.Delegate.Remove(result, _deleg);
                prev = System.Threading.Interlocked.CompareExchange(ref m_study_compiled_event, tmp, result);
            }
            while ((object)prev != (object)result);
        }

        /// <summary>
        /// Output handlers receive whatever string arrays RaiseOutput is given.
        /// </summary>
        public void AddOutputHandler ( TOnOutput _deleg)
        {
            TOnOutput prev = m_on_output_event;
            TOnOutput result;
            do
            {
                result = prev;
                TOnOutput tmp = (TOnOutput)System.Delegate.Combine(result, _deleg);
                prev = System.Threading.Interlocked.CompareExchange(ref m_on_output_event, tmp, result);
            }
            while ((object)prev != (object)result);
        }

        public void RemoveOutputHandler(TOnOutput _deleg)
        {
            TOnOutput prev = m_on_output_event;
            TOnOutput result;
            do
            {
                result = prev;
                TOnOutput tmp = (TOnOutput)System.Delegate.Remove(result, _deleg);
                prev = System.Threading.Interlocked.CompareExchange(ref m_on_output_event, tmp, result);
            }
            while ((object)prev != (object)result);
        }

        #endregion

        /// <summary>
        /// Calls only the given handler, not the subscribed chain, passing a snapshot array of all
        /// studies with ESCA_NONE.
        /// </summary>
        public void InvokeStudyChangedHandler ( TStudyChanged _deleg)
        {
            _deleg(Techniques, EStudyChangeAttributes.ESCA_NONE);
        }

        /// <summary>
        /// Copies the live value collection into a new array under the storage lock, giving callers
        /// a snapshot that later additions and deletions leave untouched.
        /// </summary>
        private IStudy[] Techniques
        {
            get
            {
                lock (m_storage)
                {
                    TechStorage contractulaize = m_storage;
                    ICollection<IStudy> source = contractulaize.Techniques;
                    IStudy[] result = new IStudy[source.Count];
                    source.CopyTo(result, 0);
                    return result;
                }
            }
        }

        public string GetCurrentAssemblyPath()
        {
            return m_assemblies_pool.CurrentAssembly;
        }

        /// <summary>
        /// Validation and insertion run under one storage lock, so no study can appear between
        /// preassert and Add; a study that is already stored stops the whole batch before any of it
        /// is added.
        /// </summary>
        public void AddStudies(IStudy[] _studies)
        {
            //'lock this' leads to deadlock
            lock (m_storage)
            {
                preassert(_studies);
                foreach (IStudy _tech in _studies)
                {
                    _tech.Change();
                    m_storage.Add(_tech);
                }
            }
            // Events, the file flush and project sync run after the lock is released; _on_changed
            // also marks the cache for the next timed write.
            _on_changed(_studies, EStudyChangeAttributes.ESCA_NONE);
            // An empty array flushes nothing but still takes and releases the gate's storage-model
            // lock.
            _flush_files(new IStudy[0]);
            Utils.SyncProject(Techniques);
        }

        /// <summary>
        /// Holds the gate's storage-model lock while each study writes its changes into one shared
        /// StudiesSourcesFiles, and releases it in finally even when a FlushChanges call throws.
        /// </summary>
        void _flush_files(IStudy[] studies)
        {
            m_change_gate.LockForStorageModel();
            try
            {
                StudiesSourcesFiles files = new StudiesSourcesFiles();
                foreach (IStudy s in studies)
                {
                    s.FlushChanges(files);
                }
            }
            finally
            {
                m_change_gate.UnlockForStorageModel();
            }
        }

        /// <summary>
        /// Steps run in this order: collect the stored studies, ask query handlers, delete each
        /// study, remove them from storage, then notify and sync. A refusal throws
        /// StudyInvalidOperationException and leaves everything in place; IDs not stored are
        /// skipped by GetTechniques, so they are neither asked about nor reported.
        /// </summary>
        public void DeleteStudies(StudyID[] _studies)
        {
            IStudy[] del_techs;
            lock (m_storage)
            {
                del_techs = m_storage.GetTechniques(_studies);
            }
            _force_on_query_changing(del_techs, EStudyChangeAttributes.ESCA_DELETE);

            // Each study's own Delete runs outside the storage lock and before its removal from
            // storage.
            foreach (IStudy t in del_techs)
            {
                t.Delete();
            }
            lock (m_storage)
            {
                foreach (IStudy t in del_techs)
                {
                    m_storage.Delete(t);
                }
            }
            _on_changed(del_techs, EStudyChangeAttributes.ESCA_DELETE);
            Utils.SyncProject(Techniques);
        }

        /// <summary>
        /// Takes the path with the file flush, unlike ApplyStudiesChange called with _nonotify
        /// true.
        /// </summary>
        public void ChangeStudies(IStudy[] _studies)
        {
            ApplyStudiesChange(_studies, false);
        }

        /// <summary>
        /// Each study goes through Change(_nonotify) and is then copied into the stored instance
        /// with its ID, which must exist or the storage indexer throws; the stored copy becomes
        /// dirty either way. Subscribers are always notified with ESCA_RECREATE_GRAPH_OBJECTS; only
        /// the file flush depends on _nonotify.
        /// </summary>
        public void ApplyStudiesChange(IStudy[] _studies, bool _nonotify)
        {
            lock (m_storage)
            {
                foreach (IStudy _tech in _studies)
                {
                    _tech.Change(_nonotify);
                    m_storage.Change(_tech);
                }
            }
            _on_changed(_studies, EStudyChangeAttributes.ESCA_RECREATE_GRAPH_OBJECTS);
            if (!_nonotify)
            _flush_files(_studies);
        }

        /// <summary>
        /// dispaches every handler (with synchronisation) in subscribe queue
        /// </summary>
        private void _on_changed(IStudy[] _studies , EStudyChangeAttributes _attr)
        {
            // Marking persistence first puts the cache on the next tick even when no handler is
            // subscribed.
            m_persist_manager.MarkPersistPending();
            _force_on_events(_studies, _attr);
        }

        /// <summary>
        /// MethodImplOptions.Synchronized locks this instance, and the other three dispatchers
        /// share that lock, so no two of them run at once; handlers are called in subscription
        /// order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        void _force_on_events(IStudy[] _studies, EStudyChangeAttributes _attr)
        {
            if (ReferenceEquals(m_study_changed_event, null)) return;
            foreach (System.Delegate _delegate in m_study_changed_event.GetInvocationList())
            {
                TStudyChanged deleg = (TStudyChanged)_delegate;
                try
                {
                    deleg(_studies,_attr);
                }
                catch (Exception e)/*force invocation of all object regardless of those exceptions*/
                {
                    Trace.TraceError(e.ToString());
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        void _force_on_compile(AssemblyCompileResults _info, AssemblyCompileResults _result)
        {
            if (ReferenceEquals(m_study_compiled_event, null)) return;
            foreach (System.Delegate _delegate in m_study_compiled_event.GetInvocationList())
            {
                TCompileEvent deleg = (TCompileEvent)_delegate;
                try
                {
                    deleg(_info, _result);
                }
                catch (Exception e)/*force invocation of all object regardless of those exceptions*/
                {
                    Trace.TraceError(e.ToString());
                }
            }
        }

        /// <summary>
        /// Every handler gets the same ID array and the same StudyChangeAnswer, so permits and
        /// declines build up across handlers before approval is checked once at the end; a handler
        /// exception goes to Trace.Assert rather than the error log. With no handlers the change
        /// goes ahead without asking.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void _force_on_query_changing(ICollection<IStudy> _studies, EStudyChangeAttributes _attr)
        {
            if (ReferenceEquals(m_query_changing_event, null)) return;
            StudyChangeAnswer permission = new StudyChangeAnswer();


            Func<IStudy, StudyID> studyIdSelector = _study => _study.ID; //Analysis disable once ConvertClosureToMethodGroup
            StudyID[] studies = _studies.Select(studyIdSelector).ToArray();
            foreach (Delegate _delegate in m_query_changing_event.GetInvocationList())
            {
                TQueryStudiesForChange deleg = (TQueryStudiesForChange)_delegate;
                try
                {
                    deleg(studies, _attr, permission);
                }
                catch (Exception e) //force invocation of all object regardless of those exceptions
                {
                    Trace.Assert(false, e.ToString());
                }
            }
            // The exception abandons the caller's work: DeleteStudies deletes nothing, and
            // CompileStudies skips its change and compile events and shows the refused IDs.
            if (!permission.IsApproved())
            {
                throw new StudyInvalidOperationException(permission.GetDecisions(), EStudyChangeAttributes.ESCA_DELETE);
            }
        }

        /// <summary>
        /// throws an exception if any of Techniques are already exist in ServerCoreImpl
        /// </summary>
        private void preassert ( IEnumerable<IStudy> _techniques)
        {
            // Checks only against stored studies, not for repeated IDs within the argument.
            foreach (IStudy _tech in _techniques)
            {
                if (m_storage.IsExist(_tech))
                    throw new StudyAlreadyExistException(_tech);
            }
        }

        /// <summary>
        /// Under the storage lock it applies CompileAll marking, flushes dirty sources, stops the
        /// pool, compiles every stored study, marks studies with errors as not compiled, switches
        /// the pool to the new assembly and filters the dirty set. Events follow outside the lock.
        /// Exceptions end in a message box or an assertion, so the result is null when compilation
        /// never produced one.
        /// </summary>
        public AssemblyCompileResults CompileStudies(StudiesCompileParams _params)
        {
            Trace.TraceInformation("BEGIN COMPILATION");
            // Cleared before compiling, so a ScheduleCompile arriving during this compile sets it
            // again and brings another run.
            compile_reqired = false;
            // Null keeps the previous parameters.
            if (_params != null) m_cur_compile_params = _params.Clone();
            AssemblyCompileResults compiled_assembly = null;
            AssemblyCompileResults compile_information = null;
            ICollection<IStudy> changed_techs = null;
            List<IStudy> failed_on_compile = new List<IStudy>();
            try
            {
                StudiesSourcesFiles files;
                lock (m_storage)
                {
                    files = new StudiesSourcesFiles();
                    if (m_cur_compile_params.CompileAll) m_storage.MarkDirtyTechs();
                    // Sources are flushed before the compiler reads them; the returned list, the
                    // studies that were dirty, is what query handlers are asked about later.
                    changed_techs = _flush_dirty_techs(files);
                    m_assemblies_pool.Stop();

                    Trace.TraceInformation("CSCompiler.Compile BEG");
                    compiled_assembly = CSCompiler.Compile(m_cur_compile_params, m_storage.Techniques, ref compile_information);
                    Trace.TraceInformation("CSCompiler.Compile END", compiled_assembly.Success, compiled_assembly);
                    //prepare failed on compile.
                    if (compiled_assembly.CommonError)
                    {
                        // A common error counts every stored study as failed.
                        failed_on_compile.AddRange(m_storage.Techniques);
                    }
                    else
                    {
                        // Each error's study is looked up and listed only if it was compiled
                        // before, and only a non-warning error clears Compiled; e.g. a warning on
                        // a compiled study lists it but leaves it compiled.
                        foreach (CompileStudyError error in compiled_assembly.Errors)
                        {
                            IStudy match = m_storage[error.Study];
                            if (match.Compiled) failed_on_compile.Add(match);
                            if (!error.IsWarning) match.Compiled = false;
                        }
                    }
                    Trace.TraceInformation("Files count of compiled = " + failed_on_compile.Count);
                    // The pool moves to the new assembly path whether or not compilation
                    // succeeded.
                    m_assemblies_pool.CurrentAssembly = compiled_assembly.AssemblyPath;
                    // Filters the dirty set again using the Compiled flags as they stand after
                    // error processing.
                    _reset_compiled();
                }
                //idea: fatality in notification doesnt affect on others
                Trace.TraceInformation("ForceOnChange: ");
                // Query handlers see the studies that were dirty; a refusal throws and skips the
                // two events below.
                _force_on_query_changing(changed_techs, EStudyChangeAttributes.ESCA_RECREATE_GRAPH_OBJECTS);
                Trace.TraceInformation("ForceOnChange, failed on compile?: ");
                // Change handlers get a snapshot of every stored study, not only the dirty ones.
                _on_changed(new List<IStudy>(m_storage.Techniques).ToArray(), EStudyChangeAttributes.ESCA_RECREATE_GRAPH_OBJECTS);
                Trace.TraceInformation("ForceOnCompile: ");
                _force_on_compile(compile_information, compiled_assembly);
            }
            catch (StudyInvalidOperationException e)
            {
                // Builds one line per refused ID, a blank line, then the support text, and shows
                // it in a message box.
                string mesg = string.Empty;
                foreach (StudyID id in e.IDs) 
                    mesg += id + Environment.NewLine;
                mesg += Environment.NewLine;
                mesg += SupportMessages.DisposeErrorAcquire();

                ProductPathInfo.ProductPathInfo.MessageBox(mesg);
            }
            catch (Exception e)
            {
                // Any other failure goes to Trace.Assert, and compiled_assembly keeps whatever
                // value it had, possibly null.
                Trace.Assert(false, "Error in compilation. " + e.Message);
            }
            Trace.TraceInformation("compiled_assembly path:" + compiled_assembly);
            // compile_needed becomes true after every call, whether or not it succeeded.
            SetCompileNeeded(true);

            return compiled_assembly;
        }

        private ICollection<IStudy> _flush_dirty_techs(StudiesSourcesFiles files)
        {
            // The dirty set is copied first, so ResetDirtyTechs can rebuild it while the returned
            // copy still lists every study that was flushed.
            ICollection<IStudy> changed_techs = m_storage.DirtyTech;
            // m_change_gate is null until the constructor creates it; these checks let flushing
            // run without a gate.
            if (m_change_gate != null) m_change_gate.LockForStorageModel();
            try
            {
                foreach (IStudy _tech in changed_techs)
                {
                    _tech.FlushChanges(files);
                }
                m_storage.ResetDirtyTechs();
            }
            finally
            {
                if (m_change_gate != null) m_change_gate.UnlockForStorageModel();
            }
            return changed_techs;
        }

        private void _reset_compiled()
        {
            if (m_change_gate != null) m_change_gate.LockForStorageModel();
            try
            {
                m_storage.ResetDirtyTechs();
            }
            finally
            {
                if (m_change_gate != null) m_change_gate.UnlockForStorageModel();
            }
        }

        /// <summary>
        /// create study if it not exist.
        /// </summary>
        private void AssemblyChanged(StudyID _id, StudyLanguage _language, string _path)
        {
            // A known ID is treated as an edit of that study's file; UpdateStorageW decides
            // whether the text is taken in.
            if (m_storage.IsExist(_id))
            {
                UpdateStorageW(_id , _language, _path);
                return;
            }
            // The server deletes a study's file before the study: a file gone now belonged to a study deleted
            // since the watcher's event, which must not come back empty.
            if (!File.Exists(_path))
                return;
            try
            {
                // Functions are created through CreateF with a double return type and other
                // studies through Create, both from the factory for the reported language; the
                // file text becomes the study text before it is added.
                IStudy result = _id.IsFunction
                              ? StudyFactory.Get(_language).CreateF(_id, true, typeof(double))
                              : StudyFactory.Get(_language).Create(_id);
                string fileContent = Utils.ReadFile(_path);
                result.Text = fileContent;
                // AddStudies throws if the ID was stored in the meantime; the catch below only
                // logs that, and ScheduleCompile is then skipped.
                AddStudies(new[] { result });
                ScheduleCompile();
            }
            catch (Exception ex)
            {
                Trace.TraceWarning(ex.ToString());
            }
        }

        public bool IsCompileNeeded()
        {
            return compile_needed;
        }

        private void SetCompileNeeded(bool _value)
        {
            compile_needed = _value;
        }

        /// <summary>
        /// Ignored while the constructor initializes the gate; otherwise it sets compile_reqired
        /// and queues _try_synchronize, which compiles only if the flag is still set when it runs.
        /// </summary>
        internal void ScheduleCompile()
        {
            if (compile_inited) return;
            compile_reqired = true;
            m_active_object.DoAsync(_try_synchronize);
        }

        private void UpdateStorageW(StudyID _id, StudyLanguage _language, string _path)
        {
            try
            {
                IStudy result = m_storage[_id];
                // A file for this ID in a different language is ignored.
                if (result.Language != _language) return;
                // A file written before the study's last edit in the server holds an older text: the
                // watcher reports late, also for the server's own earlier write, and taking that in
                // would undo the edit. This mirrors FlushChanges, which writes the study only over a
                // file older than its edit.
                if (File.GetLastWriteTimeUtc(_path) < result.LastModify) return;

                string file_content = Utils.ReadFile(_path);
                // Only text that differs is applied, so rereading an unchanged file brings no
                // change event or compile.
                if (result.Text != file_content)
                {
                    result.Text = file_content;
                    // ChangeStudies copies the text into the stored study, marks it dirty,
                    // notifies subscribers and passes it to _flush_files.
                    ChangeStudies(new[] { result });
                    ScheduleCompile();
                }
            }
            catch (Exception ex)
            {
                // Read errors are logged and this file event is dropped.
                Trace.TraceWarning(ex.ToString());
            }
        }

        /// <summary>
        /// Shares the instance lock with the other dispatchers, so output arrays reach handlers one
        /// call at a time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void _force_on_output(String[] dataStr)
        {
            if (ReferenceEquals(m_on_output_event, null)) return;
            foreach (Delegate _delegate in m_on_output_event.GetInvocationList())
            {
                TOnOutput deleg = (TOnOutput)_delegate;
                try
                {
                    deleg(dataStr);
                }
                catch (Exception e)/*force invocation of all object regardless of those exceptions*/
                {
                    Trace.TraceError(e.ToString());
                }
            }
        }

        public void RaiseOutput(String[] dataStr)
        {
            _force_on_output(dataStr);
        }

        /// <summary>
        /// Steps run in this order: the active object that runs scheduled compiles is disposed
        /// first, then the gate and the pool are stopped, the cache is written once more whatever
        /// the pending flag says, and only then are the pool and persist manager disposed. The
        /// disposed flag makes later calls return at once.
        /// </summary>
        public void Shutdown()
        {
            if (disposed) return;
            disposed = true;
            m_active_object.Dispose();
            m_change_gate.Dispose();
            m_assemblies_pool.Stop();
            m_persist_manager.FlushPersistence();
            m_assemblies_pool.Dispose();
            m_persist_manager.Dispose();
        }
        #endregion

        #region Singletone

        /// <summary>
        /// Counted singleton: the first call builds the instance, which loads the cache, and every
        /// call adds one to s_counter under the type lock.
        /// </summary>
        public static ServerCoreImpl Acquire()
        {
            lock (typeof(ServerCoreImpl))
            {
                if (ReferenceEquals(null, s_instance))
                {
                    s_instance = new ServerCoreImpl();
                }
                ++s_counter;
                return s_instance;
            }
        }

        /// <summary>
        /// Nulls the caller's reference before taking the lock. The call that brings the count to
        /// zero shuts the instance down and clears it, so a later Acquire builds a new one and
        /// reloads the cache; each Acquire is matched by one Release.
        /// </summary>
        public static void Release(ref ServerCoreImpl @this)
        {

            @this = null;

            lock (typeof(ServerCoreImpl))
            {
                if (--s_counter == 0)
                {
                    s_instance.Shutdown();
                    s_instance = null;
                }
            }
        }

        #endregion

        #region Singletone: implementation
        /// <summary>
        /// The shared instance, or null while no caller holds it.
        /// </summary>
        private static ServerCoreImpl s_instance;
        private static volatile int s_counter;

        #endregion

        /// <summary>
        /// Runs through the active object after ScheduleCompile. It returns at once when a compile
        /// already ran since scheduling, and drops any exception so a later schedule can try again.
        /// </summary>
        private void _try_synchronize()
        {
            try
            {
                if (!compile_reqired) return;
                CompileStudies(m_cur_compile_params);
            }
            catch
            {
                //Пофигу ошибки, слишком жесткое требование вместе..!! Ждем следующую синхронизацию..!!
            }
        }
    }
}
