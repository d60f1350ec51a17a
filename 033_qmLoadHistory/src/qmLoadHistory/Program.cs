/*
 * Runs one scheduled history-loading task named by the first command-line argument. Main looks the
 * task up, checks the server mode, a running backup or restore and a second copy of the same task,
 * builds the date interval, feeds the task's instruments to a HistoryLoader, and blocks until the
 * loader reports completion or the logout event fires; it then updates the task's schedule and
 * finishes the log report. While loading, per-symbol updates from the loader's COM listener go to
 * another process through an 8-byte shared memory region and two named semaphores, with every
 * write under the _synq_QM lock. File watchers react to outside requests: a new QMFileData file
 * replays all stored records, a created stop file makes the program list the ids still loading in
 * tmp.bin, and a change to tmp.bin stops loading for the ids listed there. Dispose releases the
 * loader, watchers, semaphores and task event from Main's finally block.
 */
using BugSlayerClientNET;
using HistoryLoaderDialogs;
using HistoryLoaderDialogs.Helpers;
using HistoryLoaderLib;
using HistoryLoaderShedulerLib;
using MessageCenterNet.Enum;
using MessageCenterNet.Model;
using ProductPathInfo;
using qmLoadHistory.Properties;
using BrineLia;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TsBaseEnums;
using ASCIIExportSchedulerLib;
using tsServer.interop;
namespace qmLoadHistory
{
	internal class Program
	{
		/// <summary>
		/// COM sink registered with the loader through AdviseListener; each DataChanged2 call
		/// carries a symbol id and its bar count.
		/// </summary>
		private class CListener : ItsDataSink2
		{
			public void DataChanged2(object Data)
			{
				// Data is expected as an int array of at least two elements: index 0 is the symbol
				// id, index 1 the bar count.
				int[] array = Data as int[];
				int num = array[0];
				int num2 = array[1];
				lock (_synq_QM)
				{
					// The first report for an id stores its count, and later reports overwrite it
					// unless the stored value is -4, which then sticks. Example: id 7 holds -4 and
					// count 120 arrives, so the entry stays -4 and -4 is forwarded.
					if (!ActualSymbolInfo.ContainsKey(num))
					{
						ActualSymbolInfo.Add(num, num2);
					}
					else if (ActualSymbolInfo[num] != -4)
					{
						ActualSymbolInfo[num] = num2;
					}
					// InfomQM takes the same lock again; a C# lock is reentrant on one thread, so
					// this does not block, and the dictionary update and the shared-memory write
					// form one step.
					InfomQM(num, ActualSymbolInfo[num]);
				}
			}
		}

		/// <summary>
		/// Same file name that the watcher and WatcherTaskStopLoad use as a literal inside
		/// SerializationDir.
		/// </summary>
		private const string TempFile = "tmp.bin";

		/// <summary>
		/// Stop-request file for this task in the temp folder; its path is built in Main and
		/// watched by watcherTaskStopLoad.
		/// </summary>
		private static string _fileTaskStopLoad;

		/// <summary>
		/// Released after each record is written so the reading process knows a record is ready.
		/// </summary>
		private static Semaphore semNeedRead;

		/// <summary>
		/// Released by the other process when the region may be written; every write waits on it
		/// first.
		/// </summary>
		private static Semaphore semCanWrite;

		private static FileSystemWatcher watcher;

		private static FileSystemWatcher watcherQMFileData;

		private static FileSystemWatcher watcherTaskStopLoad;

		private static HistoryLoader Loader;

		private static string LogFile;

		/// <summary>
		/// Creation of this temp file triggers QMDataCreated to resend every stored record; its
		/// base name matches the memory mapping name.
		/// </summary>
		private static string QMFileData = Path.Combine(Path.GetTempPath(), string.Format("HL_DATA_REGION_{0}.tmp", ProductPathInfo.ProductPathInfo.ProductName));

		/// <summary>
		/// Auto-reset event set by JobComplete; Main waits on it together with the logout event.
		/// </summary>
		private static AutoResetEvent Finish = new AutoResetEvent(false);

		private static Dictionary<int, List<SymbolToLoad>> m_SymbolsInUse = new Dictionary<int, List<SymbolToLoad>>();

		/// <summary>
		/// Held as object because AdviseListener takes it by ref.
		/// </summary>
		private static object m_Listener = new CListener();

		/// <summary>
		/// Byte length of one shared record: two 4-byte ints, the id at offset 0 and the bar count
		/// at offset 4.
		/// </summary>
		private static long dataSize = 8L;

		/// <summary>
		/// Last bar count per symbol id, filled by CListener and replayed by QMDataCreated; guarded
		/// by _synq_QM.
		/// </summary>
		private static Dictionary<int, int> ActualSymbolInfo = new Dictionary<int, int>();

		/// <summary>
		/// Guards every dictionary access and every shared-memory write, so records from the
		/// listener and from QMDataCreated never interleave in the 8-byte region.
		/// </summary>
		private static object _synq_QM = new object();

		private static string SerializationPath
		{
			get
			{
				return ProductPathInfo.ProductPathInfo.HistoryLoaderSchedulerPath;
			}
		}

		private static string SerializationDir
		{
			get
			{
				return Path.GetDirectoryName(SerializationPath);
			}
		}

		/// <summary>
		/// Builds once a descriptor that grants Everyone full control, used for the named events;
		/// if building fails the exception is swallowed and null can be returned.
		/// </summary>
		private static EventWaitHandleSecurity EwhSecurity
		{
			get
			{
				try
				{
					if (_EwhSecurity == null)
					{
						_EwhSecurity = new EventWaitHandleSecurity();
						_EwhSecurity.AddAccessRule(new EventWaitHandleAccessRule("Everyone", EventWaitHandleRights.FullControl, AccessControlType.Allow));
					}
				}
				catch (System.Exception)
				{
				}
				return _EwhSecurity;
			}
		}

		private static EventWaitHandleSecurity _EwhSecurity;

		private static EventWaitHandle _waitTask;

		private static void Main(string[] args)
		{
			BSClientNET.Activate();
			Trace.TraceInformation("[DEBUG INFO] Check command line arguments");
			// Without a task name there is nothing to run, so the user gets a message and the
			// process exits.
			if (args.Count() == 0)
			{
				MessageBox.Show(global::qmLoadHistory.Properties.Resource.ResExportFailed);
				return;
			}
			string text = args[0];
			// The stop-file name is a key made from the dialog class id plus the task name, cut to
			// 256 characters before the .tmp suffix is added.
			_fileTaskStopLoad = Path.Combine(Path.GetTempPath(), HlTaskSettingsManager.KeyFromTask(GuidsDefinitionsHelper.CLSID_DEFINE_CHistoryLoaderDlg + text, true, false));
			if (_fileTaskStopLoad.Length > 256)
			{
				_fileTaskStopLoad = _fileTaskStopLoad.Substring(0, 256);
			}
			_fileTaskStopLoad = string.Format("{0}.tmp", _fileTaskStopLoad);
			bool createdNew = false;
			// Named manual-reset event keyed to this task; createdNew is false when another
			// process already holds it, and Main then reports the task as already running.
			_waitTask = new EventWaitHandle(false, EventResetMode.ManualReset, HlTaskSettingsManager.KeyFromTask(GuidsDefinitionsHelper.CLSID_DEFINE_CHistoryLoaderDlg + text, true, true), out createdNew, EwhSecurity);
			try
			{
				Trace.TraceInformation("[DEBUG INFO] Start of scheduler task");
				Trace.TraceInformation("Taskname: {0}", new object[]
				{
					text
				});
				HlTaskManager hlTaskManager = new HlTaskManager();
				Trace.TraceInformation("[DEBUG INFO] Search task");
				string message = string.Format(" {0}\n\t{1}", ProductPathInfo.ProductPathInfo.ProductName, global::qmLoadHistory.Properties.Resource.MCString_Scheduler);
				// A missing or null task is only reported to the message center; no log file is
				// created for it.
				if (!hlTaskManager.CurrentTasks.ContainsKey(text) || hlTaskManager.CurrentTasks[text] == null)
				{
					string messageBody = string.Format(global::qmLoadHistory.Properties.Resource.ResTaskNotFound, text);
					MessageCenterClient.SendMessage(MessageType.Error, message, messageBody, null, null, true);
				}
				else
				{
					Trace.TraceInformation("[DEBUG INFO] Task found");
					// CreateReporter returns null when the log cannot be opened; the first
					// WriteLine then throws and the outer catch ends the run.
					StreamWriter streamWriter = CreateReporter(text);
					try
					{
						streamWriter.WriteLine(ProductPathInfo.ProductPathInfo.ProductName);
						streamWriter.WriteLine(ProductPathInfo.ProductPathInfo.ProductVersion);
						streamWriter.WriteLine(global::qmLoadHistory.Properties.Resource.MCString_Scheduler);
						streamWriter.WriteLine();
						var task = hlTaskManager.CurrentTasks[text];
						if (createdNew)
						{
							// The task goes on only when the Mode value read from the registry
							// equals this preset; any other value is reported as the server being
							// unable to work.
							int value = 268435456;
							RegHelpers.ReadRegistryDWORD("", "Mode", ref value);
							if (value != 268435456)
							{
								Trace.TraceInformation("Task aborted. tsServer is not in Online Mode with ");
								streamWriter.WriteLine(global::qmLoadHistory.Properties.Resource.RepString_CanNotWork);
								MessageCenterClient.SendMessage(MessageType.Error, message, global::qmLoadHistory.Properties.Resource.RepString_CanNotWork, "explorer.exe", LogFile, true);
							}
							else
							{
								string appLaunced = "";
								if (!CheckAvaibleStart(out appLaunced))
								{
									string messageBody2 = string.Format(global::qmLoadHistory.Properties.Resource.ErrorMsgAppLaunched, appLaunced);
									Trace.TraceInformation(messageBody2);
									streamWriter.WriteLine(messageBody2);
									MessageCenterClient.SendMessage(MessageType.Error, message, messageBody2, "explorer.exe", LogFile, true);
								}
								else
								{
									Trace.TraceInformation("[DEBUG INFO] Create read semaphore");
									// Created here, both semaphores start at count 0 with a
									// maximum of 1, so writes and reads alternate one record at a
									// time.
									semNeedRead = new Semaphore(0, 1, string.Format("HL_SEM_NEED_READ_{0}", ProductPathInfo.ProductPathInfo.ProductName));
									Trace.TraceInformation("[DEBUG INFO] Create write semaphore");
									semCanWrite = new Semaphore(0, 1, string.Format("HL_SEM_CAN_WRITE_{0}", ProductPathInfo.ProductPathInfo.ProductName));
									Trace.TraceInformation("[DEBUG INFO] Create file watcher");
									// FileSystemWatcher needs an existing directory, so the folder
									// is created before the watcher.
									if (!Directory.Exists(SerializationDir))
									{
										Directory.CreateDirectory(SerializationDir);
										FileHelper.GrantAccess(SerializationDir, true, false, false);
									}
									Trace.TraceInformation(string.Format("[DEBUG INFO] Create callbacks for file watcher: \"{0}\"", Path.Combine(SerializationDir, "tmp.bin")));
									watcher = new FileSystemWatcher(SerializationDir, "tmp.bin");
									watcher.IncludeSubdirectories = false;
									watcher.EnableRaisingEvents = true;
									// Changed and Created both lead to FileChanged, so one write
									// of tmp.bin can raise the handler more than once.
									watcher.Changed += FileChanged;
									watcher.Created += FileChanged;
									Trace.TraceInformation(string.Format("[DEBUG INFO] Create callbacks for file watcher: \"{0}\"", QMFileData));
									watcherQMFileData = new FileSystemWatcher(Path.GetDirectoryName(QMFileData), Path.GetFileName(QMFileData));
									watcherQMFileData.IncludeSubdirectories = false;
									watcherQMFileData.EnableRaisingEvents = true;
									watcherQMFileData.Created += QMDataCreated;
									// A created stop file starts a chain:
									// WatcherTaskStopLoad_Created writes tmp.bin, and FileChanged
									// reads it back to stop loading.
									watcherTaskStopLoad = new FileSystemWatcher(Path.GetDirectoryName(_fileTaskStopLoad), Path.GetFileName(_fileTaskStopLoad));
									watcherTaskStopLoad.IncludeSubdirectories = false;
									watcherTaskStopLoad.EnableRaisingEvents = true;
									watcherTaskStopLoad.Created += WatcherTaskStopLoad_Created;
									HistoryLoaderLib.Interval interval = task.Interval;
									switch (task.IntervalType)
									{
										case HlIntervalType.FIXED:
											{
												interval = task.Interval;
												Trace.TraceInformation("[DEBUG INFO] Fixed End of interval");
												// FIXED keeps the stored interval and only moves its
												// end to the current time when FixedEndOfInterval is
												// set.
												if (task.FixedEndOfInterval)
												{
													interval.FinishDate = DateTime.Now;
												}
												break;
											}
										case HlIntervalType.AUTO:
											{
												// AUTO counts back from an end point: now when
												// FixedFromTime is set, otherwise the task's
												// FromTime.
												if (task.FixedFromTime)
												{
													Trace.TraceInformation("[DEBUG INFO] From date is fixed");
													interval.FinishDate = DateTime.Now;
												}
												else
												{
													interval.FinishDate = task.FromTime;
												}
												// Start is the end minus CountTimes days, weeks (7
												// days each) or calendar months; any other TimesBack
												// leaves the start as stored.
												switch (task.TimesBack)
												{
													case HlTimesBack.DAYS:
														interval.StartDate = interval.FinishDate.AddDays((double)(0 - task.CountTimes));
														break;
													case HlTimesBack.WEEKS:
														interval.StartDate = interval.FinishDate.AddDays((double)(0 - task.CountTimes * 7));
														break;
													case HlTimesBack.MONTHS:
														interval.StartDate = interval.FinishDate.AddMonths(0 - task.CountTimes);
														break;
												}
												// interval2 receives the start moved one day later.
												// Example: end on day 30, DAYS with CountTimes 7
												// gives day 23, shifted to day 24.
												HistoryLoaderLib.Interval interval2 = interval;
												DateTime startDate = interval.StartDate;
												interval2.StartDate = startDate.AddDays(1.0);
												break;
											}
									}
									Trace.TraceInformation("[DEBUG INFO] Create history loader");
									try
									{
										Loader = new HistoryLoader(0, text);
										// Either failed check throws into the local catch, which
										// logs and returns; the enclosing finally blocks still
										// close the log and call Dispose.
										if (!Loader.IsAutorized && !Loader.IsOffline)
										{
											string text2 = string.Format("{0}\r\n{1}", Resource.RepString_NotAutorized, Loader.AuCodeMessage).Trim();
											streamWriter.WriteLine(text2);
											MessageCenterClient.SendMessage(MessageType.Error, message, text2, "explorer.exe", LogFile, true);
											throw new System.Exception("Task aborted. tsServer is not authorized.");
										}
										if (!Loader.IsFeatureSupport)
										{
											streamWriter.WriteLine(Resource.RepString_NotSupportFeature);
											MessageCenterClient.SendMessage(MessageType.Error, message, Resource.RepString_NotSupportFeature, "explorer.exe", LogFile, true);
											throw new System.Exception("Task aborted. Feature not supported.");
										}
									}
									catch (System.Exception ex)
									{
										Trace.TraceError(ex.Message);
										return;
									}
									// These header lines are written before SetReporter hands the
									// same writer to the loader.
									streamWriter.WriteLine(Resource.RepString_TaskStartedAt, DateTime.Now);
									streamWriter.WriteLine();
									Trace.TraceInformation("[DEBUG INFO] Task interval: {0} - {1}", new object[]
									{
										interval.StartDate,
										interval.FinishDate
									});
									Loader.SetReporter(streamWriter);
									streamWriter.WriteLine(Resource.RepString_InstrumentsList);
									streamWriter.WriteLine();
									Trace.TraceInformation("[DEBUG INFO] Create callbacks for HistoryLoader");
									Loader.OnComplete += JobComplete;
									Loader.OnSymbolLoaded += SymbolComplete;
									Trace.TraceInformation("[DEBUG INFO] Advise listener to history loader");
									// CListener is registered before ReloadData starts loading, so
									// symbol updates from the run reach DataChanged2.
									Loader.AdviseListener(ref m_Listener);
									foreach (KeyValuePair<string, HlDataFeedSettings> dataFeedsSetting in task.DataFeedsSettings)
									{
										Loader.AddDataFeedSetting(dataFeedsSetting.Key, dataFeedsSetting.Value);
									}
									// Instruments are checked against locally saved feed settings;
									// one whose feed is absent is written to the log and skipped.
									HlDataFeedSettingsList settings = new HlDataFeedSettingsList();
									HLUtils.LoadDataFeedSettings(ref settings);
									Trace.TraceInformation("[DEBUG INFO] Adding symbols to loader");
									foreach (HistoryLoaderShedulerLib.InstrumentForLoad instrument in task.Instruments)
									{
										if (settings.ContainsKey(instrument.DataFeedName))
										{
											// Request type: no erase gives FireAndForget, erase
											// with EraceOnlyRequest gives LoadPeriodic, erase
											// without it gives LoadManual.
											Loader.AddSymbol(instrument.Name, instrument.DataFeedName, instrument.ExchangeName, instrument.Category, (TagHistoryFields)instrument.Fields, interval.StartDate, interval.FinishDate, (task.EraseOldData ? (task.EraceOnlyRequest ? TagRequestType.tshrt_HistoryRequest_LoadPeriodic : TagRequestType.tshrt_HistoryRequest_LoadManual) : TagRequestType.tshrt_HistoryRequest_FireAndForget));
										}
										else
										{
											streamWriter.WriteLine(Resource.RepString_CantLoadSymbol, instrument.Name, instrument.DataFeedName);
											streamWriter.WriteLine();
										}
									}
									// With erase on, all symbols are marked ERASE and a database
									// backup is made before loading begins.
									if (task.EraseOldData)
									{
										Loader.RaiseAllSymbolsStatus(HlStatus.ERASE);
										HLUtils.MakeDataBaseBackup(streamWriter);
									}
									Trace.TraceInformation("[DEBUG INFO] Starting load data");
									Loader.RaiseAllSymbolsStatus(HlStatus.ADDING);
									Loader.ReloadData();
									EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, ProductPathInfo.ProductPathInfo.LogoutEventName);
									Trace.TraceInformation("[DEBUG INFO] Wait FINISH event");
									// WaitAny returns 0 when JobComplete set Finish and 1 when the
									// logout event fired; both lead to the same bookkeeping below.
									int num = WaitHandle.WaitAny(new WaitHandle[]
									{
										Finish,
										eventWaitHandle
									});
									Trace.TraceInformation("[DEBUG INFO] Load complete {0}", new object[]
									{
										num
									});
									// A repeating task records NextRun as its last run, a one-time
									// task is disabled, and EditTask stores the change.
									if (task.PeriodType != TaskPeriodTypes.ONLY_ONE)
									{
										task.LastTimeRun = task.NextRun;
									}
									else
									{
										task.IsEnabled = false;
									}
									hlTaskManager.EditTask(task.TaskName, task);
									streamWriter.WriteLine();
									streamWriter.WriteLine(Resource.RepString_TaskFinished, DateTime.Now);
									streamWriter.WriteLine();
									if (task.PeriodType != TaskPeriodTypes.ONLY_ONE)
									{
										streamWriter.WriteLine(Resource.RepString_NextRun, task.NextRun);
									}
									string messageBody3 = string.Format(global::qmLoadHistory.Properties.Resource.MCString_TaskFinished, task.TaskName, DateTime.Now);
									messageBody3 = string.Format("{0}\n\n{1}", messageBody3, "Click this message to open log file");
									MessageCenterClient.SendMessage(MessageType.Warning, message, messageBody3, "explorer.exe", LogFile, true);
								}
							}
						}
						else
						{
							// Reached when the per-task event already existed.
							string messageBody4 = string.Format(global::qmLoadHistory.Properties.Resource.RepString_AppRunned, task.TaskName);
							streamWriter.WriteLine(messageBody4);
							MessageCenterClient.SendMessage(MessageType.Error, message, messageBody4, "explorer.exe", LogFile, true);
						}
					}
					finally
					{
						if (streamWriter != null)
						{
							((IDisposable)streamWriter).Dispose();
						}
					}
				}
			}
			catch (System.Exception ex2)
			{
				Trace.TraceError(ex2.Message);
			}
			finally
			{
				Dispose();
			}
		}

		/// <summary>
		/// Releases each static resource and nulls its field, so a repeated call does nothing and
		/// the watcher handlers see a null Loader and return.
		/// </summary>
		private static void Dispose()
		{
			if (Loader != null)
			{
				Loader.Dispose();
				Loader = null;
			}
			if (_waitTask != null)
			{
				_waitTask.Dispose();
				_waitTask = null;
			}
			if (watcher != null)
			{
				watcher.Dispose();
				watcher = null;
			}
			if (watcherQMFileData != null)
			{
				watcherQMFileData.Dispose();
				watcherQMFileData = null;
			}
			if (watcherTaskStopLoad != null)
			{
				watcherTaskStopLoad.Dispose();
				watcherTaskStopLoad = null;
			}
			if (semCanWrite != null)
			{
				semCanWrite.Dispose();
				semCanWrite = null;
			}
			if (semNeedRead != null)
			{
				semNeedRead.Dispose();
				semNeedRead = null;
			}
		}

		private static StreamWriter CreateReporter(string name)
		{
			Trace.TraceInformation("[DEBUG INFO] Create Reporter");
			string logsPath = HLUtils.GetLogsPath();
			// Log name is the task name plus a timestamp using dots instead of colons so it is
			// valid as a file name.
			LogFile = string.Format("{0}_{1}.txt", name, DateTime.Now.ToString("dd.MM.yyyy HH.mm.ss"));
			LogFile = logsPath + "\\" + LogFile;
			Trace.TraceInformation("[DEBUG INFO] Report filename {0}", new object[]
			{
				LogFile
			});
			StreamWriter result = null;
			try
			{
				result = new StreamWriter(LogFile);
				result.AutoFlush = true;
			}
			catch (System.Exception ex)
			{
				Trace.TraceError(ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Writes one record to the shared region: waits on semCanWrite, writes the id at offset 0
		/// and the count at offset 4, then releases semNeedRead. The wait has no timeout, so
		/// _synq_QM stays held until the other process signals; a missing mapping throws and only
		/// logs a warning.
		/// </summary>
		public static void InfomQM(int sId, int sBarsCount)
		{
			Trace.TraceInformation("[DEBUG INFO] InformQM() <==");
			lock (_synq_QM)
			{
				try
				{
					using (MemoryMappedFile memoryMappedFile = MemoryMappedFile.OpenExisting(string.Format("HL_DATA_REGION_{0}", ProductPathInfo.ProductPathInfo.ProductName), MemoryMappedFileRights.Write))
					{
						using (MemoryMappedViewAccessor memoryMappedViewAccessor = memoryMappedFile.CreateViewAccessor(0L, dataSize))
						{
							Trace.TraceInformation("[DEBUG INFO] Waiting semaphore signal from QM");
							semCanWrite.WaitOne();
							Trace.TraceInformation("[DEBUG INFO] Writing data to memory");
							long num = 0L;
							num = 0L;
							memoryMappedViewAccessor.Write(num, sId);
							num += 4L;
							memoryMappedViewAccessor.Write(num, sBarsCount);
							Trace.TraceInformation("[DEBUG INFO] Send signal to QM to read data");
							semNeedRead.Release();
						}
					}
					Trace.TraceInformation("[DEBUG INFO] Delete Writer");
				}
				catch (System.Exception ex)
				{
					Trace.TraceWarning("[DEBUG INFO] Can't write to shared memory!!! May be Quote Manager not running");
					Trace.TraceWarning(ex.Message);
				}
			}
			Trace.TraceInformation("[DEBUG INFO] InformQM() ==>");
		}

		/// <summary>
		/// Probes the global backup and restore events: an event that already exists or cannot be
		/// created counts as that tool running. Returns true only when neither is; each probe
		/// handle is closed at once.
		/// </summary>
		private static bool CheckAvaibleStart(out string appLaunced)
		{
			bool createdNew = true;
			appLaunced = "";
			try
			{
				Trace.TraceInformation("Check is closed backup");
				EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, string.Format("Global\\{0}", GuidsDefinitionsHelper.CLSID_Backup), out createdNew, EwhSecurity);
				eventWaitHandle.Close();
				eventWaitHandle.Dispose();
			}
			catch (System.Exception)
			{
				createdNew = false;
			}
			Trace.TraceInformation(createdNew ? "Backup closed" : "Backup launched");
			if (!createdNew)
			{
				appLaunced = global::qmLoadHistory.Properties.Resource.Backup;
			}
			else
			{
				try
				{
					Trace.TraceInformation("Check is closed restore");
					EventWaitHandle eventWaitHandle2 = new EventWaitHandle(false, EventResetMode.ManualReset, string.Format("Global\\{0}", GuidsDefinitionsHelper.CLSID_Restore), out createdNew, EwhSecurity);
					eventWaitHandle2.Close();
					eventWaitHandle2.Dispose();
				}
				catch (System.Exception)
				{
					createdNew = false;
				}
				Trace.TraceInformation(createdNew ? "Restore closed" : "Restore launched");
				if (!createdNew)
				{
					appLaunced = global::qmLoadHistory.Properties.Resource.Restore;
				}
			}
			return createdNew;
		}

		/// <summary>
		/// Bound to Loader.OnComplete; setting Finish releases Main's wait.
		/// </summary>
		public static void JobComplete(object sender)
		{
			Trace.TraceInformation("[DEBUG INFO] Job complete() <==");
			HistoryLoader historyLoader = sender as HistoryLoader;
			Trace.TraceInformation("[DEBUG INFO] Job complete() ==>");
			Finish.Set();
		}

		public static void SymbolComplete(string SymbolName, string DataFeed, string ExchangeName, string Category, int TimeElapsed, int DataLoaded)
		{
		}

		/// <summary>
		/// Replays every stored record on a new Task so the watcher's thread is not held by
		/// semaphore waits; each record follows the same handshake as InfomQM.
		/// </summary>
		private static void QMDataCreated(object sender, FileSystemEventArgs e)
		{
			new Task(delegate
			{
				Trace.TraceInformation("[DEBUG INFO] QMDataCreated() <==");
				lock (_synq_QM)
				{
					try
					{
						using (MemoryMappedFile memoryMappedFile = MemoryMappedFile.OpenExisting(string.Format("HL_DATA_REGION_{0}", ProductPathInfo.ProductPathInfo.ProductName), MemoryMappedFileRights.Write))
						{
							using (MemoryMappedViewAccessor memoryMappedViewAccessor = memoryMappedFile.CreateViewAccessor(0L, dataSize))
							{
								// Keys are copied first. DataChanged2 takes _synq_QM before
								// touching the dictionary, so it cannot change while this loop
								// runs.
								int[] array = ActualSymbolInfo.Keys.ToArray();
								foreach (int num in array)
								{
									Trace.TraceInformation("[DEBUG INFO] Access to shared memory successed");
									Trace.TraceInformation("[DEBUG INFO] Waiting semaphore signal from QM");
									semCanWrite.WaitOne();
									Trace.TraceInformation("[DEBUG INFO] Signal recieved.");
									Trace.TraceInformation("[DEBUG INFO] Writing data to memory");
									long num2 = 0L;
									num2 = 0L;
									memoryMappedViewAccessor.Write(num2, num);
									num2 += 4L;
									memoryMappedViewAccessor.Write(num2, ActualSymbolInfo[num]);
									Trace.TraceInformation("[DEBUG INFO] Send signal to QM to read data");
									semNeedRead.Release();
									memoryMappedViewAccessor.Flush();
								}
							}
						}
						Trace.TraceInformation("[DEBUG INFO] Delete Writer");
					}
					catch (System.Exception ex)
					{
						Trace.TraceWarning("[DEBUG INFO] Can't write to shared memory!!! May be Quote Manager not running");
						Trace.TraceWarning(ex.Message);
					}
				}
				Trace.TraceInformation("[DEBUG INFO] QMDataCreated() ==>");
			}).Start();
		}

		private static void FileChanged(object sender, FileSystemEventArgs e)
		{
			if (Loader == null || !Loader.InProcess())
			{
				return;
			}
			List<int> list = new List<int>();
			try
			{
				// FileShare.ReadWrite lets the read proceed while another writer still holds
				// tmp.bin open.
				using (FileStream stream = File.Open(e.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					using (StreamReader streamReader = new StreamReader(stream))
					{
						while (!streamReader.EndOfStream)
						{
							string text = streamReader.ReadLine();
							int result = 0;
							if (int.TryParse(text, out result))
							{
								list.Add(result);
							}
							else
							{
								global::System.Diagnostics.Trace.TraceError(string.Format("Can't convert \"{0}\" to Int32", text));
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				global::System.Diagnostics.Trace.TraceError(ex.Message);
			}
			foreach (int item in list)
			{
				Loader.StopLoad(item);
			}
		}

		/// <summary>
		/// Acts only while loading and when the stop file still exists, then deletes it so a later
		/// request can create it again.
		/// </summary>
		private static void WatcherTaskStopLoad_Created(object sender, FileSystemEventArgs e)
		{
			if (Loader == null || !Loader.InProcess() || string.IsNullOrWhiteSpace(_fileTaskStopLoad) || !File.Exists(_fileTaskStopLoad))
			{
				return;
			}
			try
			{
				File.Delete(_fileTaskStopLoad);
			}
			catch (System.Exception)
			{
			}
			int[] symbolsIdLoad = Loader.SymbolsIdLoad;
			try
			{
				// FileMode.Create truncates tmp.bin, and the ids still loading are written one per
				// line, which raises FileChanged to stop them.
				using (FileStream stream = File.Open(Path.Combine(SerializationDir, "tmp.bin"), FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
				{
					using (StreamWriter streamWriter = new StreamWriter(stream))
					{
						streamWriter.Write(string.Join("\r\n", symbolsIdLoad));
					}
				}
			}
			catch (System.Exception ex)
			{
				Trace.TraceError(ex.Message);
			}
		}
	}
}
