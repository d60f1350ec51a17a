/*
 * Keeps the scheduler's history-download tasks in memory, keyed by task name with spaces removed,
 * and persists them as a binary-serialized dictionary at a product-specific path. Save, both Load
 * overloads and the report writer run under one named mutex built from the product name, so
 * separate processes of the same product take turns on the file. Save writes the dictionary, or
 * deletes the file when there are no tasks, and then rewrites a plain-text report of the tasks in
 * the logs folder. Load either replaces the whole set or merges a file into it, and a nested
 * binder limits which types deserialization may create.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using HistoryLoaderSchedulerLib.Properties;
using HistoryLoaderLib;
using ProductPathInfo;
using BrineLia;
using System.Diagnostics;
using System.Text.RegularExpressions;
using ASCIIExportSchedulerLib;
using TsBaseEnums;

namespace HistoryLoaderShedulerLib
{
    /// <summary>
    /// Callers add, edit and look up tasks by name; each of these turns the name into a key with
    /// KeyFromTask in non-event mode, so names that differ only by spaces, such as "A B" and "AB",
    /// address the same entry.
    /// </summary>
    public class HlTaskSettingsManager
    {
        public HlTaskSettingsManager()
        {
            CurrentTasks = new Dictionary<string, HlTaskSettings>();
        }

        /// <summary>
        /// Starts empty. Load() can replace this dictionary with the one read from disk; Load(path,
        /// ...) edits it in place.
        /// </summary>
        public Dictionary<string, HlTaskSettings> CurrentTasks { get; private set; }

        private void Add(string key, HlTaskSettings task)
        {
            CurrentTasks.Add(key, task);
        }

        public void AddTask(HlTaskSettings task)
        {
            // Removing first makes AddTask overwrite a task of the same key instead of letting
            // Dictionary.Add throw on a duplicate.
            string key = KeyFromTask(task, false, false);
            Remove(key);
            Add(key, task);
        }

        public void Remove(string key)
        {
            // A missing key is a no-op, so removing an unknown task never throws.
            if (CurrentTasks.ContainsKey(key))
                CurrentTasks.Remove(key);
        }

        public void RemoveTask(string taskName)
        {
            Remove(KeyFromTask(taskName, false, false));
        }

        public void EditTask(string prevTaskName, HlTaskSettings task)
        {
            // The old key is removed before the new one is added, so renaming "Old Task" to "New
            // Task" moves the entry. If the new key already belongs to another task, Add throws
            // ArgumentException after the old entry is already gone.
            Remove(KeyFromTask(prevTaskName, false, false));
            Add(KeyFromTask(task, false, false), task);
        }

        public bool Contains(string taskName)
        {
            return CurrentTasks.ContainsKey(KeyFromTask(taskName, false, false));
        }

        public HlTaskSettings GetTask(string taskName)
        {
            // The indexer throws KeyNotFoundException for an unknown name; call Contains first
            // when the task may be absent.
            return CurrentTasks[KeyFromTask(taskName, false, false)];
        }

        public static string KeyFromTask(string taskName, bool isEvent, bool isEventGlobal = false)
        {
            // Only spaces are removed in plain mode, so "My Task #1" becomes the key "MyTask#1".
            string str = taskName.Replace(" ", "");

            if (isEvent)
            {
                // Event mode also drops every character that is not a letter or a digit:
                // "MyTask#1" becomes "MyTask1".
                str = Regex.Replace(str, @"[^\p{L}0-9]", "");
                // The prefix is added after the regex, so its backslash survives, giving
                // "Global\MyTask1".
                if (isEventGlobal)
                {
                    str = string.Format("Global\\{0}", str);
                }
                // The cut to 260 characters happens after the prefix is added, so the prefix
                // counts toward the limit.
                if (str.Length > 260)
                {
                    str = str.Substring(0, 260);
                }
            }

            return str;
        }

        public static string KeyFromTask(HlTaskSettings task, bool isEvent, bool isEventGlobal)
        {
            return KeyFromTask(task.TaskName, isEvent, isEventGlobal);
        }

        public static string SerializationPath
        {
            // The same file path is used by Save and by the parameterless Load.
            get { return ProductPathInfo.ProductPathInfo.HistoryLoaderSchedulerPath; }
        }

        public static string SerializationDir
        {
            get
            {
                return Path.GetDirectoryName(SerializationPath);
            }
        }

        public void Save()
        {
            // Every method that touches the file builds the mutex from this same name pattern,
            // which is what makes them wait for one another across processes.
            var mutex = new Mutex(false, String.Format("HL_TaskSettings_Sync_{0}",ProductPathInfo.ProductPathInfo.ProductName));
            Trace.TraceInformation("\t => [DEBUG INFO] Try to capture the mutex");
            mutex.WaitOne();
            Trace.TraceInformation("\t => [DEBUG INFO] Mutex was captured");
            try
            {
                Trace.TraceInformation("\t => SettingsManager::Save()");
                // The directory is created and given access rights only on first use; an existing
                // directory is left as it is.
                if (!Directory.Exists(SerializationDir))
                {
                    Directory.CreateDirectory(SerializationDir);
                    FileHelper.GrantAccess(SerializationDir, true, false, false);
                }
                // A non-empty set overwrites the file with FileMode.Create. An empty set deletes
                // the file instead, so a later Load() finds no file and keeps its current tasks.
                if (CurrentTasks.Any())
                    using (Stream stream = File.Open(SerializationPath, FileMode.Create))
                    {
                        BinaryFormatter bin = new BinaryFormatter();
                        bin.Serialize(stream, CurrentTasks);
                        stream.Close();
                    }
                else
                    File.Delete(SerializationPath);
            } catch (Exception error)
            {
                // Failures are reported through an assertion rather than rethrown, so execution
                // continues to SaveReport and the mutex release.
                Trace.Assert(false, "Save exception throw: " + error.Message);
            }
            // The report is written while the mutex is still held and from the same CurrentTasks
            // that was just saved.
            SaveReport();
            Trace.TraceInformation("\t <= [DEBUG INFO] Try to release mutex");
            mutex.ReleaseMutex();
            Trace.TraceInformation("\t <= SettingsManager::Save()");
        }

        public bool Load(string serializationPath, out string error, bool isClear = false, bool isChangesMatches = true)
        {
            var mutex = new Mutex(false, String.Format("HL_TaskSettings_Sync_{0}", ProductPathInfo.ProductPathInfo.ProductName));
            mutex.WaitOne();
            Trace.TraceInformation("\t => SettingsManager::Load(params)");
            bool isSuccessful = false;
            try
            {
                Trace.TraceInformation("Load File with params");
                // A missing file is reported with its own message and false. The mutex is released
                // here because this early return skips the release at the end of the method.
                if (!File.Exists(serializationPath))
                {
                    error = "File not exists";
                    mutex.ReleaseMutex();
                    return false;
                }
                else
                {
                    using (Stream stream = File.Open(serializationPath, FileMode.Open))
                    {
                        try
                        {
                            if (CurrentTasks == null)
                            {
                                CurrentTasks = new Dictionary<string, HlTaskSettings>();
                            }

                            // With isClear set the file's tasks replace the current ones;
                            // otherwise they are merged into what is already loaded.
                            if (isClear)
                            {
                                CurrentTasks.Clear();
                            }

                            var bin = new BinaryFormatter();
                            // The binder refuses any type not on its list, so an unexpected type
                            // ends deserialization with a SerializationException that reaches the
                            // general catch below.
                            bin.Binder = new TasksFileBinder();
                            var readTasks = (Dictionary<string, HlTaskSettings>)bin.Deserialize(stream);

                            if (readTasks != null && readTasks.Any())
                            {
                                foreach (var each in readTasks)
                                {
                                    var continueProc = true;

                                    // On a key clash, isChangesMatches decides which copy wins:
                                    // true replaces the loaded task with the file's task, false
                                    // keeps the loaded one and skips the file's.
                                    if (CurrentTasks.ContainsKey(each.Key))
                                    {
                                        if (isChangesMatches)
                                        {
                                            CurrentTasks.Remove(each.Key);
                                        }
                                        else
                                        {
                                            continueProc = false;
                                        }
                                    }

                                    if (continueProc)
                                    {
                                        CurrentTasks.Add(each.Key, each.Value);
                                    }
                                }
                            }

                            stream.Close();

                            isSuccessful = true;
                            // An empty error string together with a true result marks success.
                            error = string.Empty;
                        }
                        catch(Exception installException)
                        {
                            stream.Close();
                            error = installException.Message;
                            // The inner catch records the message and rethrows, so the outer
                            // handlers still decide the result, and the general handler asserts.
                            throw;
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException error1)
            {
                error = error1.Message;
            }
            catch (FileNotFoundException error1)
            {
                error = error1.Message;
            }
            catch (Exception error1)
            {
                error = error1.Message;
                // Directory and file-not-found errors only set the error text, while every other
                // exception also raises an assertion; in each case the method returns false.
                Trace.Assert(false, "Load exception throw: " + error1.Message);
            }
            Trace.TraceInformation("\t <= SettingsManager::Load(params)");
            mutex.ReleaseMutex();
            return isSuccessful;
        }

        public void Load()
        {
            Trace.TraceInformation("\t => SettingsManager::Load()");
            var mutex = new Mutex(false, String.Format("HL_TaskSettings_Sync_{0}",ProductPathInfo.ProductPathInfo.ProductName));
            try
            {
                Trace.TraceInformation("\t => [DEBUG INFO] Try to capture the mutex");
                mutex.WaitOne();
                Trace.TraceInformation("\t => [DEBUG INFO] Mutex was captured");
                Trace.TraceInformation("Load File without params");
                // When no file exists, the current tasks stay as they are and the mutex is
                // released before the early return.
                if (!File.Exists(SerializationPath))
                {
                    mutex.ReleaseMutex();
                    return;
                }
                using (Stream stream = File.Open(SerializationPath, FileMode.Open))
                {
                    try
                    {
                        BinaryFormatter bin = new BinaryFormatter();
                        bin.Binder = new TasksFileBinder();
                        // Unlike the merging overload, this replaces the whole dictionary with the
                        // one read from the file.
                        CurrentTasks = (Dictionary<string, HlTaskSettings>) bin.Deserialize(stream);
                    } catch (Exception)
                    {
                        // A failed deserialization is swallowed here, leaving CurrentTasks as it
                        // was before the call.
                        stream.Close();
                    }
                    stream.Close();
                }
            }
            catch (DirectoryNotFoundException)
            {
                Trace.TraceError("Tasks directory not found");
            }
            catch (FileNotFoundException)
            {
                Trace.TraceError("Tasks file not found");
            } catch (Exception error)
            {
                Trace.Assert(false, "Load exception throw:" + error.Message);
            }
            Trace.TraceInformation("\t <= [DEBUG INFO] Try to release mutex");
            mutex.ReleaseMutex();
            Trace.TraceInformation("\t <= SettingsManager::Load()");
        }

        private void SaveReport()
        {
            // The report goes to the logs folder under the file name taken from the resources, and
            // is overwritten on each save.
            string logsPath = HLUtils.GetLogsPath();
            string str = Resources.RepString_ScheduledTasksFileName;
            str = logsPath + "\\" + str;
            try
            {
                using (StreamWriter streamWriter = new StreamWriter(str))
                {
                    streamWriter.AutoFlush = true;
                    streamWriter.WriteLine(ProductPathInfo.ProductPathInfo.ProductName);
                    streamWriter.WriteLine("Historical Data Download");
                    streamWriter.WriteLine();
                    // The header lines are written in both cases; after them comes either the
                    // no-tasks message or a heading followed by the ToString text of each task, in
                    // the dictionary's order.
                    if (CurrentTasks.Count == 0)
                    {
                        streamWriter.WriteLine(Resources.RepString_NoScheduledTasks);
                        streamWriter.Close();
                    }
                    else
                    {
                        streamWriter.WriteLine(Resources.RepString_ScheduledTasks);
                        streamWriter.WriteLine();
                        foreach (HlTaskSettings currentTask in CurrentTasks.Values)
                            streamWriter.Write(currentTask.ToString());
                        streamWriter.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Report failures are only traced, so they never stop Save.
                Trace.TraceError(ex.Message);
            }
        }

        /// <summary>
        /// Binds only the types that Save writes into a tasks file; any other type is refused with a
        /// SerializationException.
        /// </summary>
        private sealed class TasksFileBinder : SerializationBinder
        {
            /// <summary>
            /// Lists the task and data-feed settings types, their collections and enums, and the
            /// primitive types that these contain.
            /// </summary>
            private static readonly Type[] s_types =
            {
                typeof(Dictionary<string, HlTaskSettings>), typeof(KeyValuePair<string, HlTaskSettings>), typeof(HlTaskSettings),
                typeof(List<InstrumentForLoad>), typeof(InstrumentForLoad), typeof(TagTsCategories), typeof(Interval),
                typeof(Dictionary<string, HlDataFeedSettings>), typeof(KeyValuePair<string, HlDataFeedSettings>),
                typeof(HlDataFeedSettings), typeof(TimeZoneTypes), typeof(TaskPeriodTypes), typeof(eMonthlyDaysOption),
                typeof(HashSet<eDaysOfWeek>), typeof(eDaysOfWeek), typeof(HashSet<eMonths>), typeof(eMonths),
                typeof(HashSet<int>), typeof(HashSet<eCountByWeeks>), typeof(eCountByWeeks),
                typeof(HlIntervalType), typeof(HlTimesBack), typeof(string), typeof(int)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // throwOnError is false, so a name that cannot be resolved gives null and falls
                // through to the SerializationException.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && (s_types.Contains(type) || IsKeyComparer(type)))
                    return type;
                throw new SerializationException("Unexpected type in tasks file: " + typeName);
            }

            /// <summary>
            /// The runtime's own equality comparer, which a dictionary or set of the keys above writes.
            /// </summary>
            private static bool IsKeyComparer(Type type)
            {
                // Accepts a generic type from the core runtime library whose first type argument
                // is on the list and which derives from EqualityComparer of that argument, such as
                // the default comparer that a Dictionary keyed by string writes along with its
                // entries.
                return type.IsGenericType && type.Assembly == typeof(object).Assembly && s_types.Contains(type.GetGenericArguments()[0])
                    && typeof(EqualityComparer<>).MakeGenericType(type.GetGenericArguments()[0]).IsAssignableFrom(type);
            }
        }
    }
}
