// Stand-in for the Task Scheduler service behind the TaskScheduler coclass: a folder tree of
// registered tasks kept in memory for the life of the process (one tree for every instance, as
// the machine has one service). It computes each task's next run time from its first trigger.
// It starts no program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    public class TaskSchedulerClass : ITaskService
    {
        /// <summary>
        /// Tasks and folders live only in this static tree and vanish when the process ends, unlike
        /// the real service, which keeps them on the machine.
        /// </summary>
        private static readonly TaskFolder Root = new TaskFolder(null, "");

        public bool Connected { get; private set; }

        /// <summary>
        /// All four arguments are ignored and the call always succeeds, unlike the real Connect,
        /// which uses them to reach a server and log on.
        /// </summary>
        public void Connect(object serverName, object user, object domain, object password)
        {
            Connected = true;
        }

        public ITaskFolder GetFolder(string path)
        {
            CheckConnected();
            ITaskFolder folder = Root;
            foreach (var name in (path ?? "").Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                folder = ((TaskFolder)folder).Find(name);
                if (folder == null)
                    throw new System.IO.FileNotFoundException("The folder does not exist", path);
            }
            return folder;
        }

        public ITaskDefinition NewTask(uint flags)
        {
            CheckConnected();
            return new TaskDefinition();
        }

        private void CheckConnected()
        {
            if (!Connected)
                throw new COMException("The Task Scheduler service is not connected", unchecked((int)0x80070005));
        }
    }

    /// <summary>
    /// The coclass under its type-library name.
    /// </summary>
    public class TaskScheduler : TaskSchedulerClass
    {
    }

    internal class Collection<T> : ITaskFolderCollection, IRegisteredTaskCollection
    {
        private readonly List<T> _items;
        public Collection(IEnumerable<T> items) { _items = items.ToList(); }
        public int Count { get { return _items.Count; } }
        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }

    internal class TaskFolder : ITaskFolder
    {
        private readonly TaskFolder _parent;
        private readonly List<TaskFolder> _folders = new List<TaskFolder>();
        private readonly List<RegisteredTask> _tasks = new List<RegisteredTask>();

        public TaskFolder(TaskFolder parent, string name)
        {
            _parent = parent;
            Name = name;
        }

        public string Name { get; private set; }

        public string Path
        {
            get { return _parent == null ? "\\" : (_parent._parent == null ? "" : _parent.Path) + "\\" + Name; }
        }

        internal TaskFolder Find(string name)
        {
            lock (_folders)
                return _folders.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public ITaskFolderCollection GetFolders(int flags)
        {
            lock (_folders)
                return new Collection<TaskFolder>(_folders);
        }

        public ITaskFolder CreateFolder(string subFolderName, object sddl)
        {
            lock (_folders)
            {
                if (Find(subFolderName) != null)
                    throw new COMException("Cannot create a file when that file already exists", unchecked((int)0x800700B7));
                var folder = new TaskFolder(this, subFolderName);
                _folders.Add(folder);
                return folder;
            }
        }

        public void DeleteFolder(string subFolderName, int flags)
        {
            lock (_folders)
            {
                var folder = Find(subFolderName);
                if (folder == null)
                    throw new System.IO.FileNotFoundException("The folder does not exist", subFolderName);
                if (folder._folders.Any() || folder._tasks.Any())
                    throw new COMException("The directory is not empty", unchecked((int)0x80070091));
                _folders.Remove(folder);
            }
        }

        public IRegisteredTaskCollection GetTasks(int flags)
        {
            lock (_tasks)
                return new Collection<RegisteredTask>(_tasks);
        }

        public void DeleteTask(string name, int flags)
        {
            lock (_tasks)
            {
                if (_tasks.RemoveAll(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)) == 0)
                    throw new System.IO.FileNotFoundException("The task does not exist", name);
            }
        }

        /// <summary>
        /// The userId, password, logonType and sddl arguments are ignored here, while the real
        /// service uses them for the task's account and access rights.
        /// </summary>
        public IRegisteredTask RegisterTaskDefinition(string path, ITaskDefinition definition, int flags,
            object userId, object password, _TASK_LOGON_TYPE logonType, object sddl)
        {
            lock (_tasks)
            {
                var existing = _tasks.FirstOrDefault(t => string.Equals(t.Name, path, StringComparison.OrdinalIgnoreCase));
                if (existing != null && (flags & (int)_TASK_CREATION.TASK_UPDATE) == 0)
                    throw new COMException("Cannot create a file when that file already exists", unchecked((int)0x800700B7));
                if (existing == null && (flags & (int)_TASK_CREATION.TASK_CREATE) == 0)
                    throw new System.IO.FileNotFoundException("The task does not exist", path);
                foreach (ITrigger trigger in definition.Triggers)
                    if (!DateTime.TryParse(trigger.StartBoundary, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                        throw new COMException("The task XML contains a value which is incorrectly formatted", unchecked((int)0x80041318));
                if ((flags & (int)_TASK_CREATION.TASK_VALIDATE_ONLY) != 0)
                    return null;
                _tasks.Remove(existing);
                // The registered task keeps the very definition object passed in, so later edits
                // to that object change the registered task, unlike the real service, which
                // registers a copy.
                var task = new RegisteredTask(this, path, (TaskDefinition)definition);
                _tasks.Add(task);
                return task;
            }
        }
    }

    internal class RegisteredTask : IRegisteredTask
    {
        private readonly TaskFolder _folder;

        public RegisteredTask(TaskFolder folder, string name, TaskDefinition definition)
        {
            _folder = folder;
            Name = name;
            Definition = definition;
        }

        public string Name { get; private set; }
        public string Path { get { return (_folder.Path == "\\" ? "" : _folder.Path) + "\\" + Name; } }
        public ITaskDefinition Definition { get; private set; }

        public bool Enabled
        {
            get { return Definition.Settings.Enabled; }
            set { Definition.Settings.Enabled = value; }
        }

        /// <summary>
        /// Never Running or Queued, because this stub starts no program, unlike the real service.
        /// </summary>
        public _TASK_STATE State
        {
            get { return Enabled ? _TASK_STATE.TASK_STATE_READY : _TASK_STATE.TASK_STATE_DISABLED; }
        }

        /// <summary>
        /// The first time at or after now that the first trigger fires; MinValue when it never does
        /// again or the task is disabled.
        /// </summary>
        public DateTime NextRunTime
        {
            get
            {
                // Only the first trigger counts here, while the real service gives the earliest
                // next run of all triggers.
                var trigger = Definition.Triggers.Cast<Trigger>().FirstOrDefault();
                if (!Enabled || trigger == null)
                    return DateTime.MinValue;
                return trigger.NextRun(DateTime.Now);
            }
        }
    }

    internal class TaskDefinition : ITaskDefinition, IRegistrationInfo, ITaskSettings, IPrincipal
    {
        public TaskDefinition()
        {
            Enabled = true;
            Priority = 7;
            MultipleInstances = _TASK_INSTANCES_POLICY.TASK_INSTANCES_IGNORE_NEW;
            Triggers = new TriggerCollection();
            Actions = new ActionCollection();
        }

        public IRegistrationInfo RegistrationInfo { get { return this; } }
        public ITaskSettings Settings { get { return this; } }
        public IPrincipal Principal { get { return this; } }
        public ITriggerCollection Triggers { get; private set; }
        public IActionCollection Actions { get; private set; }

        public string Description { get; set; }
        public string Author { get; set; }
        public bool Enabled { get; set; }
        public _TASK_INSTANCES_POLICY MultipleInstances { get; set; }
        public int Priority { get; set; }
        public _TASK_RUNLEVEL RunLevel { get; set; }
    }

    internal class TriggerCollection : List<ITrigger>, ITriggerCollection
    {
        public ITrigger Create(_TASK_TRIGGER_TYPE2 type)
        {
            var trigger = new Trigger(type);
            Add(trigger);
            return trigger;
        }
    }

    internal class ActionCollection : List<IAction>, IActionCollection
    {
        /// <summary>
        /// The type is ignored and an exec action is always made, unlike the real Create, which
        /// makes an action of the requested type.
        /// </summary>
        public IAction Create(_TASK_ACTION_TYPE type)
        {
            var action = new ExecAction();
            Add(action);
            return action;
        }
    }

    internal class ExecAction : IExecAction
    {
        public _TASK_ACTION_TYPE Type { get { return _TASK_ACTION_TYPE.TASK_ACTION_EXEC; } }
        public string Path { get; set; }
        public string Arguments { get; set; }
    }

    /// <summary>
    /// One trigger of any type; the type decides which of the day, week and month masks apply.
    /// </summary>
    internal class Trigger : ITimeTrigger, IDailyTrigger, IWeeklyTrigger, IMonthlyTrigger, IMonthlyDOWTrigger
    {
        public Trigger(_TASK_TRIGGER_TYPE2 type)
        {
            Type = type;
            DaysInterval = 1;
            WeeksInterval = 1;
        }

        public _TASK_TRIGGER_TYPE2 Type { get; private set; }
        public string StartBoundary { get; set; }
        public short DaysInterval { get; set; }
        public short WeeksInterval { get; set; }
        public short DaysOfWeek { get; set; }
        public short MonthsOfYear { get; set; }
        public int DaysOfMonth { get; set; }
        public bool RunOnLastDayOfMonth { get; set; }
        public short WeeksOfMonth { get; set; }

        /// <summary>
        /// Walks the days from the start boundary (at its time of day) up to ten years on.
        /// </summary>
        public DateTime NextRun(DateTime now)
        {
            DateTime start;
            if (!DateTime.TryParse(StartBoundary, CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                return DateTime.MinValue;
            if (Type == _TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME)
                return start >= now ? start : DateTime.MinValue;
            // The search stops ten years after the start boundary, a limit the real service does
            // not have.
            for (var day = start; day <= start.AddYears(10); day = day.AddDays(1))
                if (day >= now && Fires(start, day))
                    return day;
            return DateTime.MinValue;
        }

        private bool Fires(DateTime start, DateTime day)
        {
            int days = (day.Date - start.Date).Days;
            switch (Type)
            {
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY:
                    return days % Math.Max((short)1, DaysInterval) == 0;
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY:
                    int weeks = (days + (int)start.DayOfWeek) / 7;
                    return weeks % Math.Max((short)1, WeeksInterval) == 0 && HasDayOfWeek(day);
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY:
                    bool last = RunOnLastDayOfMonth && day.Day == DateTime.DaysInMonth(day.Year, day.Month);
                    return HasMonth(day) && (last || (DaysOfMonth & (1 << (day.Day - 1))) != 0);
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW:
                    return HasMonth(day) && HasDayOfWeek(day) && (WeeksOfMonth & (1 << ((day.Day - 1) / 7))) != 0;
            }
            return false;
        }

        private bool HasDayOfWeek(DateTime day)
        {
            return (DaysOfWeek & (1 << (int)day.DayOfWeek)) != 0;
        }

        private bool HasMonth(DateTime day)
        {
            return (MonthsOfYear & (1 << (day.Month - 1))) != 0;
        }
    }
}
