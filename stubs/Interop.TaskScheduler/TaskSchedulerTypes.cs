// Stand-in for the interop assembly of the Windows Task Scheduler 2.0 type library (taskschd.dll,
// namespace TaskScheduler). Only the members that the code base calls. The enum values are the
// documented constants of that library.
using System;
using System.Collections;

namespace TaskScheduler
{
    /// <summary>
    /// Lacks the idle, registration, boot, logon and session-state-change trigger types that the
    /// real enum has.
    /// </summary>
    public enum _TASK_TRIGGER_TYPE2
    {
        TASK_TRIGGER_EVENT = 0,
        TASK_TRIGGER_TIME = 1,
        TASK_TRIGGER_DAILY = 2,
        TASK_TRIGGER_WEEKLY = 3,
        TASK_TRIGGER_MONTHLY = 4,
        TASK_TRIGGER_MONTHLYDOW = 5
    }

    /// <summary>
    /// Lacks the COM handler, e-mail and show-message action types of the real enum.
    /// </summary>
    public enum _TASK_ACTION_TYPE
    {
        TASK_ACTION_EXEC = 0
    }

    /// <summary>
    /// Lacks the group, service-account and token-or-password logon types of the real enum.
    /// </summary>
    public enum _TASK_LOGON_TYPE
    {
        TASK_LOGON_NONE = 0,
        TASK_LOGON_PASSWORD = 1,
        TASK_LOGON_S4U = 2,
        TASK_LOGON_INTERACTIVE_TOKEN = 3
    }

    public enum _TASK_STATE
    {
        TASK_STATE_UNKNOWN = 0,
        TASK_STATE_DISABLED = 1,
        TASK_STATE_QUEUED = 2,
        TASK_STATE_READY = 3,
        TASK_STATE_RUNNING = 4
    }

    public enum _TASK_INSTANCES_POLICY
    {
        TASK_INSTANCES_PARALLEL = 0,
        TASK_INSTANCES_QUEUE = 1,
        TASK_INSTANCES_IGNORE_NEW = 2,
        TASK_INSTANCES_STOP_EXISTING = 3
    }

    public enum _TASK_RUNLEVEL
    {
        TASK_RUNLEVEL_LUA = 0,
        TASK_RUNLEVEL_HIGHEST = 1
    }

    /// <summary>
    /// Lacks the real enum's disable, no-principal-ACE and ignore-registration-triggers flags.
    /// </summary>
    public enum _TASK_CREATION
    {
        TASK_VALIDATE_ONLY = 1,
        TASK_CREATE = 2,
        TASK_UPDATE = 4,
        TASK_CREATE_OR_UPDATE = 6
    }

    public interface ITaskService
    {
        bool Connected { get; }
        void Connect(object serverName, object user, object domain, object password);
        ITaskFolder GetFolder(string path);
        ITaskDefinition NewTask(uint flags);
    }

    public interface ITaskFolder
    {
        string Name { get; }
        string Path { get; }
        ITaskFolderCollection GetFolders(int flags);
        ITaskFolder CreateFolder(string subFolderName, object sddl);
        void DeleteFolder(string subFolderName, int flags);
        IRegisteredTaskCollection GetTasks(int flags);
        void DeleteTask(string name, int flags);
        IRegisteredTask RegisterTaskDefinition(string path, ITaskDefinition definition, int flags,
            object userId, object password, _TASK_LOGON_TYPE logonType, object sddl);
    }

    public interface ITaskFolderCollection : IEnumerable
    {
        int Count { get; }
    }

    public interface IRegisteredTaskCollection : IEnumerable
    {
        int Count { get; }
    }

    public interface IRegisteredTask
    {
        string Name { get; }
        string Path { get; }
        bool Enabled { get; set; }
        _TASK_STATE State { get; }
        DateTime NextRunTime { get; }
        ITaskDefinition Definition { get; }
    }

    public interface ITaskDefinition
    {
        IRegistrationInfo RegistrationInfo { get; }
        ITaskSettings Settings { get; }
        IPrincipal Principal { get; }
        ITriggerCollection Triggers { get; }
        IActionCollection Actions { get; }
    }

    public interface IRegistrationInfo
    {
        string Description { get; set; }
        string Author { get; set; }
    }

    public interface ITaskSettings
    {
        bool Enabled { get; set; }
        _TASK_INSTANCES_POLICY MultipleInstances { get; set; }
        int Priority { get; set; }
    }

    public interface IPrincipal
    {
        _TASK_RUNLEVEL RunLevel { get; set; }
    }

    public interface ITriggerCollection : IEnumerable
    {
        int Count { get; }
        ITrigger Create(_TASK_TRIGGER_TYPE2 type);
    }

    public interface IActionCollection : IEnumerable
    {
        int Count { get; }
        IAction Create(_TASK_ACTION_TYPE type);
    }

    /// <summary>
    /// Unlike the real ITrigger, it has no Id, EndBoundary, Enabled, Repetition or
    /// ExecutionTimeLimit.
    /// </summary>
    public interface ITrigger
    {
        _TASK_TRIGGER_TYPE2 Type { get; }
        string StartBoundary { get; set; }
    }

    public interface ITimeTrigger : ITrigger
    {
    }

    public interface IDailyTrigger : ITrigger
    {
        short DaysInterval { get; set; }
    }

    public interface IWeeklyTrigger : ITrigger
    {
        short WeeksInterval { get; set; }
        short DaysOfWeek { get; set; }
    }

    public interface IMonthlyTrigger : ITrigger
    {
        short MonthsOfYear { get; set; }
        int DaysOfMonth { get; set; }
        bool RunOnLastDayOfMonth { get; set; }
    }

    public interface IMonthlyDOWTrigger : ITrigger
    {
        short MonthsOfYear { get; set; }
        short WeeksOfMonth { get; set; }
        short DaysOfWeek { get; set; }
    }

    public interface IAction
    {
        _TASK_ACTION_TYPE Type { get; }
    }

    public interface IExecAction : IAction
    {
        string Path { get; set; }
        string Arguments { get; set; }
    }
}
