/*
 * Keeps history-loading jobs in step between a saved settings store and the Windows Task
 * Scheduler. Each public change goes first to the settings manager, then to the scheduler, and
 * then the settings are saved, so the saved copy carries the Active and NextRun values that
 * registration writes back. Registration builds a task with one trigger, filled from the job's
 * period settings as bitmasks, and one action that starts qmLoadHistory.exe. After construction
 * and after each successful load, CheckTasks aligns the jobs with what the scheduler holds.
 */
using System;
using System.Collections.Generic;
using TaskScheduler;
using WPFControls;
using ASCIIExportSchedulerLib;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using HistoryLoaderShedulerLib;
using TaskSchedulerLib;
using DEFINES = HistoryLoaderDialogs.Helpers.GuidsDefinitionsHelper;

namespace HistoryLoaderDialogs
{
    public class HlTaskManager
    {
        #region fields
        /// <summary>
        /// Created and connected lazily through SchedulerInstance, and used only to build new task
        /// definitions.
        /// </summary>
        private ITaskService _scheduler;
        /// <summary>
        /// Holds the job dictionary that CurrentTasks exposes.
        /// </summary>
        HlTaskSettingsManager m_settings = new HlTaskSettingsManager();
        /// <summary>
        /// Folder lookups for registering, deleting and listing tasks all go through this object,
        /// while task definitions come from SchedulerInstance.
        /// </summary>
        TaskService tService = new TaskService(String.Empty);
        #endregion fields

        #region properties
        public Dictionary<String, HlTaskSettings> CurrentTasks { get { return m_settings.CurrentTasks; } }
        #endregion properties

        #region constructor
        public HlTaskManager()
        {
            // Loading must come before CheckTasks, which walks the loaded jobs, so constructing
            // this class queries the scheduler at once.
            m_settings.Load();
            CheckTasks();
        }
        #endregion constructor

        #region methods

        #region public
        public bool LoadCheck(string serializationPath, out string error,
            bool isClear = false, bool isChangeMatches = true)
        {
            // error receives the load message from the settings manager; scheduler state is
            // rechecked only when the load succeeds.
            var result = m_settings.Load(serializationPath, out error, isClear, isChangeMatches);
            if (result)
            {
                CheckTasks();
            }
            return result;
        }

        public void AddTask(HlTaskSettings taskSettings)
        {
            m_settings.AddTask(taskSettings);
            // Registration failures are shown in a message box rather than thrown, so the job is
            // still saved, with Active false once registration had begun.
            TryAddToScheduler(taskSettings);
            m_settings.Save();
        }

        public void EditTask(string oldName, HlTaskSettings taskSettings)
        {
            m_settings.EditTask(oldName, taskSettings);
            // Registration replaces a task of the same name, so the old scheduler task is deleted
            // only when the name changes; otherwise it would stay behind under the old name.
            if (oldName != taskSettings.TaskName)
            {
                RemoveFromScheduler(oldName);
            }
            
            TryAddToScheduler(taskSettings);
            m_settings.Save();
        }

        public void RemoveTask(string taskName)
        {
            m_settings.RemoveTask(taskName);
            // Scheduler deletion errors are swallowed, so the job leaves the saved settings even
            // if its scheduler task remains.
            RemoveFromScheduler(taskName);
            m_settings.Save();
        }

        public HlTaskSettings GetTask(string taskName)
        {
            return m_settings.GetTask(taskName);
        }

        /// <summary>
        /// The name a new job is offered. The search starts at the current job count: with 3 jobs
        /// it tries index 3, then 4, and so on, until the space-less form of the name is not a
        /// job's key. The name returned keeps the spaces.
        /// </summary>
        public string FreeDefaultTaskName()
        {
            ushort i = (ushort)CurrentTasks.Count;
            while (CurrentTasks.ContainsKey(string.Format(Properties.Resources.SchedulerModelView__DefTaskName.Replace(" ", ""), i)))
                i++;
            return string.Format(Properties.Resources.SchedulerModelView__DefTaskName, i);
        }
        #endregion public

        private void RemoveFromScheduler(String name)
        {
            // Windows below major version 6 lacks the Task Scheduler 2.0 interfaces, so nothing is
            // done there.
            if (Environment.OSVersion.Version.Major < 6) { return; }

            // Any failure here, including a task that does not exist, is ignored.
            try
            {
                ITaskFolder folder = tService.GetFolderService(false);
                if (folder != null)
                    folder.DeleteTask(name, 0);

                tService.ClearIsMissing(folder);
            }
            catch (Exception) {; }
        }

        private bool TryAddToScheduler(HlTaskSettings taskSettings)
        {
            // On these systems it returns false without touching the job's Active flag.
            if (Environment.OSVersion.Version.Major < 6)
            {
                return false;
            }

            try
            {
                // Cleared first so that any exception below leaves the job marked inactive; it is
                // set from the registered state only at the end.
                taskSettings.Active = false;
                ITaskService service = SchedulerInstance;
                ITaskFolder tFolder = tService.GetFolderService(true);
                ITaskDefinition tDef = service.NewTask(0);
                tDef.RegistrationInfo.Description = Properties.Resources.TasksManager_Scheduler_Description_;
                tDef.RegistrationInfo.Author = Properties.Resources.TasksManager_History_Loader_Scheduler;
                // A run that starts while another is still going waits in a queue instead of
                // running alongside it.
                tDef.Settings.MultipleInstances = _TASK_INSTANCES_POLICY.TASK_INSTANCES_QUEUE;
                tDef.Settings.Enabled = taskSettings.IsEnabled;
                tDef.Settings.Priority = 6;
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    WindowsPrincipal principal = new WindowsPrincipal(identity);
                    // The highest run level is requested only when the current user is an
                    // administrator or power user; otherwise the default level stays.
                    if (principal.IsInRole(WindowsBuiltInRole.Administrator) || principal.IsInRole(WindowsBuiltInRole.PowerUser))
                    {
                        tDef.Principal.RunLevel = _TASK_RUNLEVEL.TASK_RUNLEVEL_HIGHEST;
                    }
                }

                ITriggerCollection taskTriggers = tDef.Triggers;
                // The trigger type is fixed by Create, and FillTrigger casts to the interface
                // matching it, so both must be chosen from the same settings.
                ITrigger tTrigger = taskTriggers.Create(ToSchedulerTriggerType(taskSettings.PeriodType, taskSettings.MonthDaysOption));
                // The "s" format gives the sortable yyyy-MM-ddTHH:mm:ss text, with no time zone,
                // that StartBoundary accepts.
                tTrigger.StartBoundary = taskSettings.FirstRun.ToString("s");
                // May throw TaskAddException when a day, week or month set is empty; it is caught
                // below and shown as a warning, and nothing is registered.
                FillTrigger(ref tTrigger, taskSettings);

                IExecAction tAction = (IExecAction)tDef.Actions.Create(_TASK_ACTION_TYPE.TASK_ACTION_EXEC);
                string loc = Assembly.GetExecutingAssembly().Location;
                // The loader executable is looked for in the same folder as this assembly.
                string str = Path.GetDirectoryName(loc) + "\\qmLoadHistory.exe";
                
                tAction.Path = str;
                // The command line is the job's key text, so a change to KeyFromTask changes what
                // scheduled runs receive.
                tAction.Arguments = HlTaskSettingsManager.KeyFromTask(taskSettings, false, false);
                // Create-or-update replaces any task of the same name, which EditTask relies on
                // when the name is unchanged; the interactive-token logon runs the task only while
                // that user is logged on.
                IRegisteredTask tReg = tFolder.RegisterTaskDefinition(
                    taskSettings.TaskName, tDef,
                    (int)_TASK_CREATION.TASK_CREATE_OR_UPDATE,null,null,
                    _TASK_LOGON_TYPE.TASK_LOGON_INTERACTIVE_TOKEN, "");

                // Any state other than disabled, such as ready or running, counts as active.
                taskSettings.Active = tReg.State != _TASK_STATE.TASK_STATE_DISABLED ? true : false;
                taskSettings.NextRun = tReg.NextRunTime;
                return true;
            }
            catch (TaskAddException aException)
            {
                ShowError(aException.Message, "Task can't be activated", CustomMessageBoxImage.Warning);
            }
            catch (COMException comException)
            {
                ShowError(comException.Message, "COM Error", CustomMessageBoxImage.Error);
            }
            catch (IOException ioException)
            {
                ShowError(ioException.Message, "Input/Output Exception", CustomMessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                ShowError(ex.Message, "Scheduler API Exception", CustomMessageBoxImage.Error);
            }
            return false;
        }

        /// <summary>
        /// Kept apart from TryAddToScheduler so that registering a task touches no window class
        /// unless there is an error to show.
        /// </summary>
        private static void ShowError(string message, string caption, CustomMessageBoxImage image)
        {
            CustomMessageBox.Show(message, caption, CustomMessageBoxButtons.OK, image, CustomMessageBoxResult.OK);
        }

        /// <summary>
        /// Monthly jobs split by their days option into a day-of-month or a weekday-of-month
        /// trigger; an unmatched period or option falls back to a one-time trigger.
        /// </summary>
        private _TASK_TRIGGER_TYPE2 ToSchedulerTriggerType(TaskPeriodTypes type, eMonthlyDaysOption monthOption)
        {
            switch (type)
            {
                case TaskPeriodTypes.Once:
                    return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME;
                case TaskPeriodTypes.Daily:
                    return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY;
                case TaskPeriodTypes.Weekly:
                    return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY;
                case TaskPeriodTypes.Monthly:
                    switch (monthOption)
                    {
                        case eMonthlyDaysOption.Day:
                            return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY;
                        case eMonthlyDaysOption.DayOfWeek:
                            return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW;
                    }
                    break;
            }
            return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME;
        }

        /// <summary>
        /// The cast in each case matches the type ToSchedulerTriggerType chose from the same
        /// settings; a Monthly job with another days option is left unfilled, just as it got a
        /// one-time trigger.
        /// </summary>
        private void FillTrigger(ref ITrigger trigger, HlTaskSettings taskSettings)
        {
            switch (taskSettings.PeriodType)
            {
                case TaskPeriodTypes.Once:
                    break;
                case TaskPeriodTypes.Daily:
                    ((IDailyTrigger)trigger).DaysInterval = (short)taskSettings.RecurEvery;
                    break;
                case TaskPeriodTypes.Weekly:
                    ((IWeeklyTrigger)trigger).WeeksInterval = 1;
                    short weeksOfMonth = 0;
                    foreach (eDaysOfWeek day in taskSettings.DaysOfWeek)
                    {
                        // Weekday values are combined with OR into the scheduler's day mask, so
                        // repeated days add nothing.
                        weeksOfMonth |= (short)day;
                    }
                    if (weeksOfMonth == 0)
                    {
                        throw new TaskAddException("TODO: empty DaysOfWeek for weekly task");
                    }
                    ((IWeeklyTrigger)trigger).DaysOfWeek = weeksOfMonth;
                    break;
                case TaskPeriodTypes.Monthly:
                    // Month flags are OR-ed into one mask the same way, and both monthly options
                    // use it.
                    short monthOfYear = 0;
                    foreach(eMonths month in taskSettings.Months)
                    {
                        monthOfYear |= (short)month;
                    }
                    switch (taskSettings.MonthDaysOption)
                    {
                        case eMonthlyDaysOption.Day:
                            if (monthOfYear == 0)
                            {
                                throw new TaskAddException("TODO: empty MonthOfYear for monthly task");
                            }
                            ((IMonthlyTrigger)trigger).MonthsOfYear = monthOfYear;
                            int daysOfMonth = 0;
                            bool lastDay = false;
                            foreach (int day in taskSettings.DaysOfMonth)
                            {
                                // The value -1 marks the last day of the month and is kept in its
                                // own flag, not in the mask.
                                if (day == -1)
                                {
                                    lastDay = true;
                                    continue;
                                }
                                // Day n sets bit n-1: days 1 and 15 set bits 0 and 14, giving a
                                // mask of 16385.
                                daysOfMonth |= (1 << (day - 1));
                            }
                            // A job with only the last-day marker passes: its mask is 0 and
                            // RunOnLastDayOfMonth carries the schedule.
                            if (daysOfMonth == 0 && !lastDay)
                            {
                                throw new TaskAddException("TODO: empty DaysOfMonth for Monthly task");
                            }
                            ((IMonthlyTrigger)trigger).DaysOfMonth = daysOfMonth;
                            ((IMonthlyTrigger)trigger).RunOnLastDayOfMonth = lastDay;
                            break;
                        case eMonthlyDaysOption.DayOfWeek:
                            if (monthOfYear == 0)
                            {
                                throw new TaskAddException("TODO: empty MonthOfYear for monthly task");
                            }
                            ((IMonthlyDOWTrigger)trigger).MonthsOfYear = monthOfYear;
                            short daysOfWeek = 0;
                            foreach (eDaysOfWeek day in taskSettings.DaysOfWeekForMonth)
                            {
                                daysOfWeek |= (short)day;
                            }
                            if (daysOfWeek == 0)
                            {
                                throw new TaskAddException("TODO: empty DaysOfWeek for monthly task");
                            }
                            ((IMonthlyDOWTrigger)trigger).DaysOfWeek = daysOfWeek;

                            // Week-of-month flags choose which occurrences of the chosen weekdays
                            // in each month count.
                            short weeksOfMonth1 = 0;
                            foreach (eCountByWeeks week in taskSettings.WeeklyBasisDays)
                            {
                                weeksOfMonth1 |= (short)week;
                            }
                            if (weeksOfMonth1 == 0)
                            {
                                throw new TaskAddException("TODO: empty WeeksOfMonth for monthly task");
                            }
                            ((IMonthlyDOWTrigger)trigger).WeeksOfMonth = weeksOfMonth1;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Aligns Active and NextRun with the scheduler, but never sets Active to true; the
        /// argument 1 includes hidden tasks in the listing.
        /// </summary>
        private void CheckTasks()
        {
            Dictionary<string, bool> data = new Dictionary<string, bool>();
            Dictionary<string, DateTime> dateTimeDetails = new Dictionary<string,DateTime>();

            ITaskFolder tf = tService.GetFolderService(false);
            if (tf != null)
            {
                foreach (IRegisteredTask t in tf.GetTasks(1))
                {
                    // Each task's enabled state and next run time are recorded under its name.
                    data.Add(t.Name, t.State != _TASK_STATE.TASK_STATE_DISABLED);
                    dateTimeDetails.Add(t.Name, t.NextRunTime);
                }
            }

            foreach (var pair in m_settings.CurrentTasks)
            {
                if (pair.Value.Active)
                {
                    // A job marked active is turned off when no scheduler task has its name or
                    // that task is disabled.
                    if (!data.ContainsKey(pair.Value.TaskName))
                    {
                        pair.Value.Active = false;
                        continue;
                        
                    }
                    if (data.ContainsKey(pair.Value.TaskName) &&
                        data[pair.Value.TaskName] != true)
                    {
                        pair.Value.Active = false;
                    }
                }

                // The next run time is copied for every job with a matching task, active or not.
                if (dateTimeDetails.ContainsKey(pair.Value.TaskName)) {
                    pair.Value.NextRun = dateTimeDetails[pair.Value.TaskName];
                }

            }
        }

        #region Property
        /// <summary>
        /// Creates the scheduler object on first use and connects it whenever it is not connected;
        /// null arguments connect to the local computer as the current user.
        /// </summary>
        private ITaskService SchedulerInstance
        {
            get
            {
                if (_scheduler == null) {
                    _scheduler = new TaskSchedulerClass();
                }

                if (!_scheduler.Connected)
                {
                    _scheduler.Connect(null, null, null, null);
                }
                return _scheduler;
            }
        }
        #endregion Property

        #endregion methods
    }
}
