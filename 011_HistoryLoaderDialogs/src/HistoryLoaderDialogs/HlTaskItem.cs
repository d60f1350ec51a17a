/*
 * Represents one scheduled task as a row in the scheduler list, with notifying properties for its
 * name, active flag, enabled flag and edit flag. State is a display string derived from IsEnabled
 * and Active, so both of those setters also raise a notification for State. TaskKey and
 * TaskKeyEvent are recomputed from TaskName through HlTaskSettingsManager.KeyFromTask on every
 * read. The three commands pass the window and this item to the owning HlSchedulerModelView.
 * HlTaskListItems builds one item per entry of a settings dictionary.
 */
namespace HistoryLoaderDialogs
{
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Input;

    using HistoryLoaderShedulerLib;
    using BrineLia;

    [ComVisible(false)]
    public class HlTaskItem : Notify
    {
        #region Public Pproperties

        /// <summary>
        /// The owning view model, which the commands forward to. When it is null, every command
        /// does nothing.
        /// </summary>
        public HlSchedulerModelView SchedulerMV
        {
            get;
            private set;
        }
        #endregion

        #region Public Pproperties

        public string TaskName
        {
            get { return _name; }
            set
            {
                // No equality guard, so every assignment notifies; TaskKey and TaskKeyEvent change
                // with the name but are not announced.
                _name = value;
                OnPropertyChanged(() => TaskName);
            }
        }

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                OnPropertyChanged(() => Active);
                // State depends on this flag, so its text must be refreshed here.
                OnPropertyChanged(() => State);
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged(() => IsEnabled);
                // IsEnabled also decides State, so its text is refreshed here as well.
                OnPropertyChanged(() => State);
            }
        }

        public bool IsEdit
        {
            get { return _isEdit; }
            set
            {
                _isEdit = value;
                OnPropertyChanged(() => IsEdit);
            }
        }


        public string TaskKey
        {
            get 
            {
                // Built from the current TaskName on each read, so renaming the task changes the
                // key.
                return HlTaskSettingsManager.KeyFromTask(TaskName, false, false);
            }
        }

        public string TaskKeyEvent
        {
            get 
            {
                // Differs from TaskKey by the CLSID prefix in front of the name and by both flags
                // being true.
                return HlTaskSettingsManager.KeyFromTask(HistoryLoaderDialogs.Helpers.GuidsDefinitionsHelper.CLSID_DEFINE_CHistoryLoaderDlg + TaskName, true, true);
            }
        }

        public string State
        {
            get
            {
                // IsEnabled true and Active false gives StateInactive, and both true gives
                // StateActive. IsEnabled false gives StateRunned whatever Active is.
                if (IsEnabled)
                {
                    if (!Active)
                        return Properties.Resources.StateInactive;
                    return Properties.Resources.StateActive;
                }
                return Properties.Resources.StateRunned;
            }
        }

        #endregion

        #region Private fields
        
        private string _name;
        private bool _active;
        private bool _isEdit;
        #endregion

        /// <summary>
        /// Defaults to true, so a new item shows Active or Inactive until something disables it.
        /// </summary>
        bool _isEnabled = true;

        /// <summary>
        /// Переопределённый конструктор
        /// </summary>
        /// <param name="schedulerMV"></param>
        public HlTaskItem(HlSchedulerModelView schedulerMV)
        {
            SchedulerMV = schedulerMV;
        }

        /// <summary>
        /// Переопределённый конструктор
        /// </summary>
        /// <param name="schedulerMV"></param>
        /// <param name="name"></param>
        /// <param name="active"></param>
        public HlTaskItem(HlSchedulerModelView schedulerMV, string name, bool active) : this(schedulerMV)
        {
            TaskName = name;
            // Assigned through the setters, so notifications fire; Active also raises State.
            Active = active;
        }

        #region Commands

        public ICommand EditTaskCommand
        {
            get
            {
                // A new command is built on each read. The command parameter is cast to Window,
                // and any other object arrives as null.
                return new BaseCommand(
                    wnd =>
                    {
                        if (SchedulerMV != null)
                            SchedulerMV.EditTask(wnd as Window, this);
                    }, null);
            }
        }

        public ICommand RemoveTaskCommand
        {
            get
            {
                return new BaseCommand(
                    wnd =>
                    {
                        if (SchedulerMV != null)
                            SchedulerMV.RemoveTasks(wnd as Window, new HlTaskItem[]{ this });
                    }, null);
            }
        }

        public ICommand StopTaskCommand
        {
            get
            {
                return new BaseCommand(
                    wnd =>
                    {
                        if (SchedulerMV != null)
                            SchedulerMV.StopTasks(wnd as Window, new HlTaskItem[] { this });
                    }, null);
            }
        }
        #endregion
    }

    public sealed class HlTaskListItems : ObservableCollection<HlTaskItem>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public HlTaskListItems(System.Collections.Generic.Dictionary<string, HlTaskSettings> tasks, HlSchedulerModelView schedulerMV)
        {
            // A null dictionary yields an empty collection.
            if (tasks == null)
                return;

            // Dictionary keys are ignored and only TaskName and Active are copied; IsEnabled keeps
            // its default of true.
            foreach (var task in tasks)
                Add(new HlTaskItem(schedulerMV, task.Value.TaskName, task.Value.Active));
        }

    }
}
