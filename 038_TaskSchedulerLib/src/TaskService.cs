/*
 * Bridges ITaskScheduler objects and the Windows Task Scheduler COM API. The constructor connects
 * once. GetFolderService resolves a folder under a product root and an optional module subfolder,
 * walking the path one segment at a time, and every operation goes through it. Registered tasks
 * are read into ITaskScheduler objects made by the caller, using only their first trigger and
 * first action. Saving writes a new definition with one exec action. Deletion removes tasks and
 * folders and then prunes parents left empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;


using TaskScheduler;
using TaskSchedulerLib.Interfaces;
using TaskSchedulerLib.EnumTypes;
using TaskSchedulerLib.Model;


namespace TaskSchedulerLib
{
    public class TaskService
    {
        /// <summary>
        /// Built once per type from ProductPathInfo.ProductName as a single backslash-prefixed
        /// segment, and shared by every instance.
        /// </summary>
        static string FolderServiceRoot = string.Format(@"\{0}", ProductPathInfo.ProductPathInfo.ProductName);

        string ModuleName { get; set; }

        /// <summary>
        /// A non-blank module name gives Root\Module, otherwise the root itself; for example,
        /// product P and module M give \P\M.
        /// </summary>
        string FolderService
        {
            get
            {
                if (isFolderService)
                {
                    return string.Format(@"{0}\{1}", FolderServiceRoot, ModuleName);
                }
                else
                {
                    return FolderServiceRoot;
                }
            }
        }

        bool isFolderService
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ModuleName);
            }
        }

        /// <summary>
        /// Stays null if creating the COM object throws, and is assigned but unconnected if only
        /// Connect throws; IsJobScheduler records which happened.
        /// </summary>
        ITaskService scheduler { get; set; }

        public bool IsJobScheduler { get; set; }

        public TaskService(string moduleName)
        {
            ModuleName = moduleName;
            Init();
        }

        /// <summary>
        /// IsJobScheduler is set true before Connect and reset to false in either catch, so
        /// failures go to Trace and never leave the constructor.
        /// </summary>
        void Init()
        {
            try
            {
                scheduler = new TaskScheduler.TaskScheduler();
                IsJobScheduler = true;

                Trace.TraceInformation("Connect to Scheduler");
                try
                {
                    // All four arguments are null, so the connection targets the local machine
                    // under the current account.
                    scheduler.Connect(null, null, null, null);
                }
                catch (Exception ex)
                {
                    Trace.TraceError(string.Format("{0}\r{1}", ex.Message, ex.StackTrace));
                    IsJobScheduler = false;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(string.Format("{0}\r{1}", ex.Message, ex.StackTrace));
                IsJobScheduler = false;
            }
        }

        public ITaskFolder GetFolderService(bool isAutoCreate)
        {
            return GetFolderService(FolderService, isAutoCreate);
        }

        /// <summary>
        /// Starts at the root folder and, for each non-blank segment, looks for a direct child with
        /// exactly that name. A missing segment is created only when isAutoCreate is true;
        /// otherwise, or if creation throws, the result is null. A blank path returns the root. For
        /// example, \P\M splits into "", "P" and "M", and the empty first segment is skipped.
        /// </summary>
        ITaskFolder GetFolderService(string sPath, bool isAutoCreate)
        {
            ITaskFolder res = scheduler.GetFolder("");

            if (!string.IsNullOrWhiteSpace(sPath))
            {
                var pathNames = sPath.Split('\\');
                foreach (string pathName in pathNames)
                {
                    if (!string.IsNullOrWhiteSpace(pathName))
                    {
                        var tasksedrvices = res.GetFolders(0);
                        bool isFind = false;
                        foreach (ITaskFolder tf in tasksedrvices)
                        {
                            if (tf.Name == pathName)
                            {
                                res = tf;
                                isFind = true;
                                break;
                            }
                        }

                        if (!isFind && isAutoCreate != false)
                        {
                            try
                            {
                                // Missing.Value leaves the optional security descriptor argument
                                // unset.
                                res = res.CreateFolder(pathName, Missing.Value);
                            }
                            catch(Exception ex)
                            {
                                Trace.TraceError(string.Format("{0}\r{1}", ex.Message, ex.StackTrace));
                                res = null;
                                break;
                            }
                        }
                        else if (!isFind)
                        {
                            res = null;
                            break;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Reads the module folder without creating it, so a missing folder yields an empty list.
        /// </summary>
        public IEnumerable<ITaskScheduler> GetTasks(Func<ITaskScheduler> taskCreator)
        {
            return GetTasks(GetFolderService(false), taskCreator);
        }

        /// <summary>
        /// taskCreator supplies a fresh object for each registered task, so the caller picks the
        /// concrete type. Only tasks directly in this folder are listed, not those in subfolders.
        /// </summary>
        public IEnumerable<ITaskScheduler> GetTasks(ITaskFolder folder, Func<ITaskScheduler> taskCreator)
        {
            List<ITaskScheduler> listRes = new List<ITaskScheduler>();

            if (folder != null)
            {
                var coltasks = folder.GetTasks(0);
                foreach (IRegisteredTask task in coltasks)
                {
                    listRes.Add(GetTask(task, taskCreator));
                }
            }

            return listRes;
        }

        /// <summary>
        /// Checks every task in the module folder by exact name. If several match, the last one
        /// wins; null is returned when none match or the folder is missing.
        /// </summary>
        public ITaskScheduler GetTask(string Name, Func<ITaskScheduler> taskCreator)
        {
            ITaskScheduler res = null;

            ITaskFolder folder = GetFolderService(false);
            if (folder != null)
            {
                var coltasks = folder.GetTasks(0);
                foreach (IRegisteredTask task in coltasks)
                {
                    if (task.Name == Name)
                    {
                        res = GetTask(task, taskCreator);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Copies the name and enabled flag, then maps only the first trigger and the first action.
        /// Fields with no matching trigger or action keep whatever taskCreator set.
        /// </summary>
        ITaskScheduler GetTask(IRegisteredTask rTask, Func<ITaskScheduler> taskCreator)
        {
            ITaskScheduler task = null;
            if (rTask != null)
            {
                task = taskCreator();
                task.Name = rTask.Name;
                task.IsEnabled = rTask.Enabled;

                List<ITrigger> lTrigger = new List<ITrigger>();
                // The COM collections are copied into lists only so that FirstOrDefault can take
                // the first item, or null when the collection is empty.
                foreach (ITrigger trigger in rTask.Definition.Triggers)
                {
                    lTrigger.Add(trigger);
                }
                this.AppendTriggerToTask(task, lTrigger.FirstOrDefault());

                List<IAction> lAction = new List<IAction>();
                foreach (IAction action in rTask.Definition.Actions)
                {
                    lAction.Add(action);
                }
                this.AppendActionToTask(task, lAction.FirstOrDefault());

            }
            return task;
        }

        /// <summary>
        /// Only exec actions are mapped; any other action type leaves ExecutionPath and
        /// ExecutionArguments untouched.
        /// </summary>
        void AppendActionToTask(ITaskScheduler task, IAction action)
        {
            if (action != null)
            {
                switch (action.Type)
                {
                    case _TASK_ACTION_TYPE.TASK_ACTION_EXEC:
                        IExecAction execAction = action as IExecAction;
                        task.ExecutionPath = execAction.Path;
                        task.ExecutionArguments = execAction.Arguments;
                        break;
                }
            }
        }

        /// <summary>
        /// Each branch parses StartBoundary with TryParse; a string that fails to parse leaves
        /// DateTime.MinValue. Rebuilding the value drops milliseconds. Unrecognized trigger types
        /// change nothing.
        /// </summary>
        void AppendTriggerToTask(ITaskScheduler task, ITrigger trigger)
        {
            if (trigger != null)
            {
                switch (trigger.Type)
                {
                    case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME:
                        ITimeTrigger timeTrigger = trigger as ITimeTrigger;

                        task.TypeScheduler = TypeScheduler.OneTime;

                        DateTime dtStartbound = DateTime.MinValue;
                        DateTime.TryParse(timeTrigger.StartBoundary, out dtStartbound);
                        task.StartTime = new DateTime(dtStartbound.Year, dtStartbound.Month, dtStartbound.Day, dtStartbound.Hour, dtStartbound.Minute, dtStartbound.Second, 0);

                        // One-time triggers carry no interval, so CountRecur is fixed at 1.
                        task.CountRecur = 1;

                        break;
                    case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY:
                        IDailyTrigger dailyTrigger = trigger as IDailyTrigger;

                        task.TypeScheduler = TypeScheduler.Daily;

                        DateTime dtDailyTrigger = DateTime.MinValue;
                        DateTime.TryParse(dailyTrigger.StartBoundary, out dtDailyTrigger);
                        task.StartTime = new DateTime(dtDailyTrigger.Year, dtDailyTrigger.Month, dtDailyTrigger.Day, dtDailyTrigger.Hour, dtDailyTrigger.Minute, dtDailyTrigger.Second, 0);

                        task.CountRecur = dailyTrigger.DaysInterval;

                        break;
                    // The weekly interval becomes CountRecur, and the DaysOfWeek mask is unpacked
                    // into DaySelect items. The list is assigned through Model.Task because
                    // ITaskScheduler exposes it read-only.
                    case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY:
                        IWeeklyTrigger weeklyTrigger = trigger as IWeeklyTrigger;

                        task.TypeScheduler = TypeScheduler.Weekly;

                        DateTime dtWeeklyTrigger = DateTime.MinValue;
                        DateTime.TryParse(weeklyTrigger.StartBoundary, out dtWeeklyTrigger);
                        task.StartTime = new DateTime(dtWeeklyTrigger.Year, dtWeeklyTrigger.Month, dtWeeklyTrigger.Day, dtWeeklyTrigger.Hour, dtWeeklyTrigger.Minute, dtWeeklyTrigger.Second, 0);

                        task.CountRecur = weeklyTrigger.WeeksInterval;

                        (task as Model.Task).DaysSelect = Model.DaySelect.GetDaysSelect(weeklyTrigger.DaysOfWeek);

                        break;
                    case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY:
                        IMonthlyTrigger monthlyTrigger = trigger as IMonthlyTrigger;

                        task.TypeScheduler = TypeScheduler.Monthly;

                        // Days marks the day-of-month form; this branch does not set CountRecur,
                        // so it keeps the value from taskCreator.
                        task.TypeMonthScheduler = TypeMonthScheduler.Days;

                        DateTime dtMonthlyTrigger = DateTime.MinValue;
                        DateTime.TryParse(monthlyTrigger.StartBoundary, out dtMonthlyTrigger);
                        task.StartTime = new DateTime(dtMonthlyTrigger.Year, dtMonthlyTrigger.Month, dtMonthlyTrigger.Day, dtMonthlyTrigger.Hour, dtMonthlyTrigger.Minute, dtMonthlyTrigger.Second, 0);

                        (task as Model.Task).MonthSelect = Model.MonthSelect.GetMonthsSelect(monthlyTrigger.MonthsOfYear);

                        (task as Model.Task).DaysNumSelect = Model.DayNumSelect.GetDaysNumSelect(monthlyTrigger.DaysOfMonth);

                        break;
                    case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW:
                        IMonthlyDOWTrigger monthlyDOWTrigger = trigger as IMonthlyDOWTrigger;

                        task.TypeScheduler = TypeScheduler.Monthly;

                        // On marks the nth-weekday form; WeeksOfMonth is unpacked by
                        // DaysOnWeekSelect and DaysOfWeek by DaySelect.
                        task.TypeMonthScheduler = TypeMonthScheduler.On;

                        DateTime dtMonthlyDOWTrigger = DateTime.MinValue;
                        DateTime.TryParse(monthlyDOWTrigger.StartBoundary, out dtMonthlyDOWTrigger);
                        task.StartTime = new DateTime(dtMonthlyDOWTrigger.Year, dtMonthlyDOWTrigger.Month, dtMonthlyDOWTrigger.Day, dtMonthlyDOWTrigger.Hour, dtMonthlyDOWTrigger.Minute, dtMonthlyDOWTrigger.Second, 0);

                        task.CountRecur = 1;

                        (task as Model.Task).MonthSelect = Model.MonthSelect.GetMonthsSelect(monthlyDOWTrigger.MonthsOfYear);

                        (task as Model.Task).DaysOnWeekSelect = Model.DaysOnWeekSelect.GetDaysOnWeekSelect(monthlyDOWTrigger.WeeksOfMonth);

                        (task as Model.Task).DaysSelect = Model.DaySelect.GetDaysSelect(monthlyDOWTrigger.DaysOfWeek);

                        break;
                }
            }
        }


        /// <summary>
        /// Returns the text before the last backslash: \P\M gives \P, while \P gives the empty
        /// string, which GetFolderService treats as the root. Null or blank input is returned
        /// unchanged.
        /// </summary>
        string GetParentPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return path;
            }

            return path.LastIndexOf("\\") > 0 ? path.Substring(0, path.LastIndexOf("\\")) : "";
        }


        /// <summary>
        /// Clears the module folder, or with isAllTasksProduct the whole product root. It works
        /// depth first: nested folders and their tasks go first, then the folder's own tasks, then
        /// the folder itself is deleted from its parent. Each folder is therefore empty when its
        /// parent deletes it.
        /// </summary>
        public void RemoveAll(bool isAllTasksProduct = false)
        {
            ITaskFolder folder = GetFolderService(isAllTasksProduct ? FolderServiceRoot : FolderService, false);
            if (folder != null)
            {
                RemoveAllInFolder(folder);
                RemoveTasksInFolder(folder, null);

                ITaskFolder parent = GetFolderService(this.GetParentPath(folder.Path), false);
                if (parent != null)
                {
                    parent.DeleteFolder(folder.Name, 0);
                }
            }
        }

        /// <summary>
        /// Deletes the named task without creating the folder; a missing folder means nothing is
        /// deleted. It then prunes the folder and any ancestors left empty.
        /// </summary>
        public void RemoveTask(string name)
        {
            ITaskFolder folder = GetFolderService(false);

            RemoveTasksInFolder(folder, new List<string> { name });

            ClearIsMissing(folder);
        }

        /// <summary>
        /// Moves upward: a folder other than the root \ that has no tasks and no subfolders is
        /// deleted from its parent, and the parent is then checked the same way. This can remove
        /// the product root once it is empty.
        /// </summary>
        public void ClearIsMissing(ITaskFolder folder)
        {
            if (folder != null && folder.Path != @"\" && folder.GetTasks(0).Count == 0 && folder.GetFolders(0).Count == 0)
            {
                ITaskFolder parent = GetFolderService(this.GetParentPath(folder.Path), false);
                if (parent != null)
                {
                    parent.DeleteFolder(folder.Name, 0);
                    ClearIsMissing(parent);
                }
            }
        }

        /// <summary>
        /// Recursion empties and removes grandchildren first, then the child's tasks, then the
        /// child folder. Tasks directly in the starting folder are left for the caller.
        /// </summary>
        void RemoveAllInFolder(ITaskFolder folder)
        {
            if (folder != null)
            {
                var folders = folder.GetFolders(0);
                foreach (ITaskFolder iFolder in folders)
                {
                    this.RemoveAllInFolder(iFolder);
                    RemoveTasksInFolder(iFolder, null);

                    folder.DeleteFolder(iFolder.Name, 0);
                }
            }
        }

        /// <summary>
        /// A null names list deletes every task in the folder; otherwise only tasks whose names
        /// appear in it are deleted.
        /// </summary>
        void RemoveTasksInFolder(ITaskFolder folder, IEnumerable<string> names = null)
        {
            if (folder != null)
            {
                var tasks = folder.GetTasks(0);
                foreach (IRegisteredTask iTask in tasks)
                {
                    if (names == null || (names != null && names.Contains(iTask.Name)))
                    {
                        folder.DeleteTask(iTask.Name, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Saves into the module folder, creating the path if needed. If the folder cannot be
        /// resolved, the method returns without saving.
        /// </summary>
        public void SaveTask(ITaskScheduler task)
        {
            ITaskFolder folder = GetFolderService(true);
            if (folder == null) { return; }

            // Deleting the same-named task first makes a re-save replace the old definition.
            RemoveTasksInFolder(folder, new List<string> { task.Name });

            // Starts from an empty definition that gets at most one trigger, chosen by
            // TypeScheduler, and one exec action.
            TaskScheduler.ITaskDefinition newTask = scheduler.NewTask(0);


            newTask.Settings.Enabled = task.IsEnabled;

            switch (task.TypeScheduler)
            {
                case TypeScheduler.OneTime:

                    ITimeTrigger timeTrigger = (ITimeTrigger)newTask.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME);
                    // StartBoundary uses the sortable "s" format, with no offset and no
                    // milliseconds, which the read path parses back with TryParse.
                    timeTrigger.StartBoundary = new DateTime(task.StartTime.Year, task.StartTime.Month, task.StartTime.Day, task.StartTime.Hour, task.StartTime.Minute, task.StartTime.Second, 0).ToString("s");

                    break;
                case TypeScheduler.Daily:

                    IDailyTrigger dailyTrigger = (IDailyTrigger)newTask.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY);
                    dailyTrigger.StartBoundary = new DateTime(task.StartTime.Year, task.StartTime.Month, task.StartTime.Day, task.StartTime.Hour, task.StartTime.Minute, task.StartTime.Second, 0).ToString("s");
                    // Intervals above 365 are capped, so a CountRecur of 400 is saved as 365.
                    dailyTrigger.DaysInterval = task.CountRecur < 366 ? task.CountRecur : (short)365;
                    break;
                case TypeScheduler.Weekly:

                    IWeeklyTrigger weeklyTrigger = (IWeeklyTrigger)newTask.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY);
                    weeklyTrigger.StartBoundary = new DateTime(task.StartTime.Year, task.StartTime.Month, task.StartTime.Day, task.StartTime.Hour, task.StartTime.Minute, task.StartTime.Second, 0).ToString("s");
                    // IsWeeklyNotCountRecur forces an interval of 1; otherwise CountRecur is
                    // capped at 52, so 60 becomes 52.
                    weeklyTrigger.WeeksInterval = task.IsWeeklyNotCountRecur ? (short)(1) : (task.CountRecur < 53 ? task.CountRecur : (short)52);
                    weeklyTrigger.DaysOfWeek = DaySelect.GetDaysOfWeek(task.DaysSelect);
                    break;
                case TypeScheduler.Monthly:

                    // Days writes month and day-of-month masks; On writes months, week positions
                    // and weekdays. Any other TypeMonthScheduler adds no trigger.
                    switch (task.TypeMonthScheduler)
                    {
                        case TypeMonthScheduler.Days:

                            IMonthlyTrigger monthlyTrigger = (IMonthlyTrigger)newTask.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY);
                            monthlyTrigger.StartBoundary = new DateTime(task.StartTime.Year, task.StartTime.Month, task.StartTime.Day, task.StartTime.Hour, task.StartTime.Minute, task.StartTime.Second, 0).ToString("s");

                            monthlyTrigger.MonthsOfYear = MonthSelect.GetMonthsOfYear(task.MonthSelect);
                            monthlyTrigger.DaysOfMonth = DayNumSelect.GetDaysOfMonth(task.DaysNumSelect);

                            break;
                        case TypeMonthScheduler.On:

                            IMonthlyDOWTrigger monthlyDOWTrigger = (IMonthlyDOWTrigger)newTask.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW);
                            monthlyDOWTrigger.StartBoundary = new DateTime(task.StartTime.Year, task.StartTime.Month, task.StartTime.Day, task.StartTime.Hour, task.StartTime.Minute, task.StartTime.Second, 0).ToString("s");

                            monthlyDOWTrigger.MonthsOfYear = MonthSelect.GetMonthsOfYear(task.MonthSelect);
                            // This call packs week positions (First = 1 up to Fourth = 8), not
                            // weekdays, into WeeksOfMonth.
                            monthlyDOWTrigger.WeeksOfMonth = DaysOnWeekSelect.GetDaysOfWeek(task.DaysOnWeekSelect);
                            monthlyDOWTrigger.DaysOfWeek = DaySelect.GetDaysOfWeek(task.DaysSelect);

                            break;
                    }
                    break;
            }

            // Every saved task gets a single exec action that runs ExecutionPath with
            // ExecutionArguments as given.
            TaskScheduler.IExecAction action = (TaskScheduler.IExecAction)newTask.Actions.Create(_TASK_ACTION_TYPE.TASK_ACTION_EXEC);
            action.Path = task.ExecutionPath;
            action.Arguments = task.ExecutionArguments;

            // Registers the definition under task.Name with the interactive-token logon type and
            // no user or password.
            folder.RegisterTaskDefinition(task.Name, newTask, 6, null, null, _TASK_LOGON_TYPE.TASK_LOGON_INTERACTIVE_TOKEN, "");
        }


    }
}
