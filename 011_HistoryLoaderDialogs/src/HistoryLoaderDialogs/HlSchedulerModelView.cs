/*
 * View model for a window that lists scheduled history-loader tasks held by an HlTaskManager and
 * lets the user add, edit, remove and stop them. After each add, edit or remove, the whole list
 * and its collection view are rebuilt from the manager, and the selection index is carried over
 * where it still fits. A thread-pool loop started in the constructor checks every task about once
 * a second and clears its IsEnabled flag while a named event with the task's key exists. Window
 * size, position and two column widths are read lazily from the registry under RegMain and written
 * back in Dispose, which also ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Data;
using System.Diagnostics;

using BrineLia;

using HistoryLoaderShedulerLib;
using System.Windows.Input;
using System.Windows;
using HistoryLoaderDialogs.Windows;
using HistoryLoaderDialogs.Helpers;
using WPFControls;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace HistoryLoaderDialogs
{
    public class HlSchedulerModelView : BaseViewModel
    {
        #region fields

        /// <summary>
        /// Holds the task definitions; every list rebuild, name check and add/edit/remove call goes
        /// through it.
        /// </summary>
        private HlTaskManager m_tasks;

        /// <summary>
        /// Replaced together with _table_tasks in the TableItems setter, so TasksDataView and
        /// SortCommand always work on the view of the current list.
        /// </summary>
        private CollectionViewSource _collView;
        private HlTaskListItems _table_tasks;

        /// <summary>
        /// Multi-selection mirror filled by the TableTasksSelected setter; the remove and stop
        /// commands act on these items rather than on SelectedTask.
        /// </summary>
        public HlTaskListItems _tableTaskSelected;

        /// <summary>
        /// Index into TasksDataView, so it follows the displayed (sorted) order; -1 means nothing
        /// is selected.
        /// </summary>
        private int _selectedTask = -1;
        /// <summary>
        /// Cancelled in Dispose to end the once-a-second polling loop started in the constructor.
        /// </summary>
        private CancellationTokenSource _cancellationToken = new CancellationTokenSource();
        #endregion

        #region props

        public string Title
        {
            get { return Properties.Resources.TasksManager_History_Loader_Scheduler; }
        }

        /// <summary>
        /// The cast requires the CollectionViewSource to produce a ListCollectionView for the task
        /// list; GetItemAt and IndexOf elsewhere rely on it.
        /// </summary>
        public ListCollectionView TasksDataView
        {
            get { return (ListCollectionView)_collView.View; }
        }

        public HlTaskListItems TableItems
        {
            get { return _table_tasks; }
            // Each assignment builds a fresh CollectionViewSource, and both notifications are
            // raised so bindings pick up the new list and its new view together.
            set
            {
                _table_tasks = value; 

                _collView = new CollectionViewSource();
                _collView.Source = _table_tasks;

                OnPropertyChanged(() => TableItems);
                OnPropertyChanged(() => TasksDataView);
            }
        }
        public int SelectedTask
        {
            get { return _selectedTask; }
            set
            {
                // Returning on an unchanged value avoids raising the three notifications,
                // including those of the derived IsTaskSelected and IsSingleTaskSelected.
                if (_selectedTask == value)
                    return;
                _selectedTask = value;

                OnPropertyChanged(() => SelectedTask);
                OnPropertyChanged(() => IsTaskSelected);
                OnPropertyChanged(() => IsSingleTaskSelected);
            }
        }
        public bool IsTaskSelected
        {
            get { return SelectedTask >= 0; }
        }
        public bool IsSingleTaskSelected
        {
            // An empty multi-selection also counts as single, so with SelectedTask 2 and no items
            // in _tableTaskSelected this returns true.
            get { return ( SelectedTask >= 0 && _tableTaskSelected.Count <= 1 ); }
        }

        /// <summary>
        /// The storage's instruments that the edit-task window offers to add, read when the picker
        /// first lists them.
        /// </summary>
        public Lazy<HistoryLoaderLib.CSymbolList> SymbolList { get; set; }

        /// <summary>
        /// The keys of the manager's current tasks, handed to the edit dialog so it can reject a
        /// duplicate task name.
        /// </summary>
        public string[] UsedNames
        {
            get
            {
                var names = m_tasks.CurrentTasks.Keys.ToArray();
                return names;
            }
        }
        /// <summary>
        /// Created on first use in both getter and setter, so the list is never null after this
        /// property has been touched.
        /// </summary>
        public System.Collections.IList TableTasksSelected
        {
            get
            {
                if (_tableTaskSelected == null)
                    _tableTaskSelected = new HlTaskListItems(null, this);
                return _tableTaskSelected;
            }
            set
            {
                if (_tableTaskSelected == null)
                    _tableTaskSelected = new HlTaskListItems(null, this);
                _tableTaskSelected.Clear();
                if (value != null)
                {
                    // Items that are not HlTaskItem are added as null by the as-cast rather than
                    // skipped.
                    foreach (var s in value)
                        _tableTaskSelected.Add(s as HlTaskItem);
                }
                OnPropertyChanged(() => IsSingleTaskSelected);
            }
        }

        private EventWaitHandleSecurity _EwhSecurity = null;
        /// <summary>
        /// Built once with a single rule giving the Everyone account full control; if building it
        /// throws, the exception is swallowed and null is returned, and the next read tries again.
        /// </summary>
        private EventWaitHandleSecurity EwhSecurity
        {
            get {
                try
                {
                    if ( _EwhSecurity == null )
                    {
                        _EwhSecurity = new EventWaitHandleSecurity();
                        _EwhSecurity.AddAccessRule(
                            new EventWaitHandleAccessRule("Everyone", EventWaitHandleRights.FullControl, AccessControlType.Allow)
                        );
                    }
                }
                catch (System.Exception) { }
                return _EwhSecurity;
            }
        }
        #endregion //props
        
        #region static

        /// <summary>
        /// Used by RunSchedulerCommand to bring an already open Task Scheduler console to the front
        /// instead of starting a second one.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Shared first argument of every registry read and write in this class, so all window
        /// settings are stored under the same name.
        /// </summary>
        public static string RegMain
        {
            get { return "History Loader Scheduler"; }
        }

        private int? _HistoryShed_Height;
        public int HistorySchedHeight
        {
            get
            {
                // The value is read only on first access and then cached; the setter just replaces
                // the cache, and nothing is written until Dispose.
                if (!_HistoryShed_Height.HasValue)
                {
                    // 373 is the fallback passed by ref to ReadRegistryDouble, which may overwrite
                    // it; the result is truncated by the int cast, so a stored 373.9 gives 373.
                    double def = 373;
                    RegHelpers.ReadRegistryDouble(RegMain, "HistorySchedHeight", ref def);
                    _HistoryShed_Height = (int)def;
                }
                return _HistoryShed_Height.Value;
            }
            set { _HistoryShed_Height = value; }
        }

        private int? _HistorySched_Width;
        public int HistorySchedWidth
        {
            get
            {
                if (!_HistorySched_Width.HasValue)
                {
                    double def = 624;
                    RegHelpers.ReadRegistryDouble(RegMain, "HistorySchedWidth", ref def);
                    _HistorySched_Width = (int)def;
                }
                return _HistorySched_Width.Value;
            }
            set { _HistorySched_Width = value; }
        }

        private int? _HistorySched_Top;
        public int HistorySchedTop
        {
            get
            {
                // Both Top and Left are loaded here because the on-screen check needs the pair;
                // the centred default for the primary screen is recomputed on every read.
                var defTopPosition = UIHelper.GetDefaultTopPosition(System.Windows.Forms.Screen.PrimaryScreen, HistorySchedHeight, PositionY.Center);

                if (!_HistorySched_Top.HasValue)
                {
                    double def = defTopPosition;
                    RegHelpers.ReadRegistryDouble(RegMain, "HistorySchedTop", ref def);
                    _HistorySched_Top = (int)def;
                }
                if (!_HistrorySched_Left.HasValue)
                {
                    double def = UIHelper.GetDefaultLeftPosition(System.Windows.Forms.Screen.PrimaryScreen, HistorySchedWidth, PositionX.Center);
                    RegHelpers.ReadRegistryDouble(RegMain, "HistorySchedLeft", ref def);
                    _HistrorySched_Left = (int)def;
                }
                // If the saved corner lies in no screen's working area, only Top falls back to its
                // centred default, e.g. a saved Left of 3000 with a single 1920-wide monitor.
                if (!System.Windows.Forms.Screen.AllScreens.Any(s => s.WorkingArea.Contains(_HistrorySched_Left.Value, _HistorySched_Top.Value)))
                {
                    _HistorySched_Top = (int)defTopPosition;
                }

                return _HistorySched_Top.Value;
            }
            set { _HistorySched_Top = value; }
        }

        private int? _HistrorySched_Left;
        public int HistorySchedLeft
        {
            get
            {
                // Mirrors HistorySchedTop: it loads both coordinates, but on an off-screen point
                // it resets only Left, so each getter corrects just its own value.
                var defLeftPosition = UIHelper.GetDefaultLeftPosition(System.Windows.Forms.Screen.PrimaryScreen, HistorySchedWidth, PositionX.Center);

                if (!_HistorySched_Top.HasValue)
                {
                    double def = UIHelper.GetDefaultTopPosition(System.Windows.Forms.Screen.PrimaryScreen, HistorySchedHeight, PositionY.Center);
                    RegHelpers.ReadRegistryDouble(RegMain, "HistorySchedTop", ref def);
                    _HistorySched_Top = (int)def;
                }
                if (!_HistrorySched_Left.HasValue)
                {
                    double def = defLeftPosition;
                    RegHelpers.ReadRegistryDouble(RegMain, "HistorySchedLeft", ref def);
                    _HistrorySched_Left = (int)def;
                }
                if (!System.Windows.Forms.Screen.AllScreens.Any(s => s.WorkingArea.Contains(_HistrorySched_Left.Value, _HistorySched_Top.Value)))
                {
                    _HistrorySched_Left = (int)defLeftPosition;
                }

                return _HistrorySched_Left.Value;
            }
            set { _HistrorySched_Left = value; }
        }

        /// <summary>
        /// Column widths follow the same lazy read-and-cache pattern, with defaults of 200 for the
        /// name column and 100 for the state column.
        /// </summary>
        private int? _HistorySched_ColWName;
        public int HistorySchedColWName
        {
            get
            {
                if (!_HistorySched_ColWName.HasValue)
                {
                    double def = 200;
                    RegHelpers.ReadRegistryDouble(RegMain, "HistorySchedColWName", ref def);
                    _HistorySched_ColWName = (int)def;
                }
                return _HistorySched_ColWName.Value;
            }
            set { _HistorySched_ColWName = value; }
        }
        private int? _HistorySched_ColWState;
        public int HistorySchedColWState
        {
            get
            {
                if (!_HistorySched_ColWState.HasValue)
                {
                    double def = 100;
                    RegHelpers.ReadRegistryDouble(RegMain, "HistorySchedColWState", ref def);
                    _HistorySched_ColWState = (int)def;
                }
                return _HistorySched_ColWState.Value;
            }
            set { _HistorySched_ColWState = value; }
        }

        #endregion

        #region ctor
        /// <summary>
        /// Builds the list and checks it once on the calling thread before starting the loop, so
        /// the first state is set before the constructor returns.
        /// </summary>
        public HlSchedulerModelView():base(null)
        {
            m_tasks = new HlTaskManager();
            _update_list();

            CheckTasksManipulation();

            //считывание информации о событиях через 1 секунду
            Task.Factory.StartNew(() => 
            {
                // The loop runs on a thread-pool thread, so IsEnabled changes made by
                // CheckTasksManipulation come from outside the UI thread.
                while (!_cancellationToken.IsCancellationRequested)
                {
                    Thread.Sleep(1000);
                    // Checking again after the sleep keeps a Dispose that happens during the
                    // one-second wait from triggering one more pass.
                    if (!_cancellationToken.IsCancellationRequested)
                        CheckTasksManipulation();
                }
            });
        }
        #endregion // ctor   


        #region method

        public void CheckTasksManipulation()
        {
            // ToArray takes a snapshot, so a list rebuilt by _update_list during the pass does not
            // break the enumeration; a null list is treated as empty.
            foreach (var cItem in TableItems != null ? TableItems.ToArray() : new HlTaskItem[0])
            {
                CheckTaskManipulation(cItem);
            }
        }
        /// <summary>
        /// Marks a task disabled only when OpenExisting succeeds, meaning a named event with the
        /// task's key exists; any failure to open it leaves the task enabled.
        /// </summary>
        public bool CheckTaskManipulation(HlTaskItem task)
        {
            bool isEnabled = true;
            try
            {
                try
                {
                    var task_key_event = task.TaskKeyEvent;
                    EventWaitHandle ewh = EventWaitHandle.OpenExisting(task_key_event);
                    // The opened handle is closed at once, so this check does not itself keep the
                    // event alive.
                    ewh.Dispose();
                    isEnabled = false;
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // In finally, IsEnabled is written only when it differs, so unchanged tasks are
                // left untouched on each one-second pass.
                if (task.IsEnabled != isEnabled)
                {
                    task.IsEnabled = isEnabled;
                }
            }
            return isEnabled;
        }

        /// <summary>
        /// An exception from AddTask is reported through Trace.Assert, and the list is then not
        /// rebuilt; the change and remove handlers below let exceptions propagate instead.
        /// </summary>
        public void OnAddTask(HlTaskSettings task)
        {
            try
            {
                m_tasks.AddTask(task);
                _update_list();
            }
            catch (Exception ex)
            {
                // Shows the failure through the assert mechanism and leaves the task list
                // unchanged.
                Trace.Assert(false, ex.Message);
            }
        }
        /// <summary>
        /// oldName identifies the stored task, so a rename in the dialog edits that task instead of
        /// adding a new one.
        /// </summary>
        public void OnChangeTask(string oldName, HlTaskSettings task)
        {
            m_tasks.EditTask(oldName, task);
            _update_list();
        }

        public void OnRemoveTask(string taskName)
        {
            m_tasks.RemoveTask(taskName);
            _update_list();
        }

        /// <summary>
        /// Rebuilds TableItems from the manager's current tasks instead of patching the old list,
        /// which also creates a new collection view.
        /// </summary>
        void _update_list()
        {
            var oldSelect = SelectedTask;
            TableItems = new HlTaskListItems(m_tasks.CurrentTasks, this);
            // The old index is kept if it still fits, otherwise selection goes to 0; for example,
            // index 4 with three tasks left becomes 0, while -1 always stays -1.
            if(TableItems.Count > oldSelect)
                SelectedTask = oldSelect;
            else
                SelectedTask = 0;
        }
        #endregion //method

        #region actions

        public HlTaskSettings GetTask(string name)
        {
            return m_tasks.GetTask(name);
        }

        /// <summary>
        /// The edit dialog is modal; on OK the change is applied through OnChangeTask, which
        /// rebuilds the list.
        /// </summary>
        public void EditTask(Window owner, HlTaskItem taskItem)
        {
            // Tasks whose named event currently exists are shown as disabled and cannot be edited.
            if (taskItem == null || taskItem.IsEnabled == false)
                return;
            
            var selectedTaskItem = TasksDataView.IndexOf(taskItem);

            // 0 is passed as the owner handle when no owner window is given.
            long ownerH = owner != null ? new System.Windows.Interop.WindowInteropHelper(owner).Handle.ToInt64() : 0;
            var editTaskModel = new HlEditTaskModelView(ownerH, taskItem, GetTask(taskItem.TaskName), true) { SymbolList = SymbolList };

            // The model leaves the job's own key out of the names in use, so keeping the name
            // unchanged when editing is not flagged as a duplicate.
            editTaskModel.NamesInUse(UsedNames);
            var editTaskWnd = new Windows.EditTaskWnd(owner);
            editTaskWnd.DataContext = editTaskModel;
            if (editTaskWnd.ShowDialog() == true)
            {
                // PrevTaskName is the name the task had before editing, which OnChangeTask uses to
                // find the stored task.
                OnChangeTask(editTaskModel.PrevTaskName, editTaskModel.Task);
                SelectedTask = _selectedTask;
            }

            // The dialog model is disposed whether the dialog was accepted or cancelled.
            editTaskModel.Dispose();
        }

        /// <summary>
        /// Asks once for confirmation listing every name, then removes each task from the manager
        /// and from the displayed list.
        /// </summary>
        public void RemoveTasks(Window owner, HlTaskItem[] cItems)
        {
            if (cItems == null || !cItems.Any())
                return;

            int prev_index = 0;

            // The question text is followed by a blank line and one "- name" line per task.
            var requestMes = 
                string.Format(
                    "{0}\r\n\r\n{1}"
                    , Properties.Resources.QuestionDeleteTasks
                    , string.Join("\r\n", cItems.Select(s => string.Format("- {0}", s.TaskName)))
                );
            
            var result = CustomMessageBox.Show(
                requestMes, Title
                , CustomMessageBoxButtons.OKCancel, CustomMessageBoxImage.Warning, CustomMessageBoxResult.OK
                , owner, 500, 400
            );
            if (result == CustomMessageBoxResult.OK)
            {
                foreach (var cItem in cItems)
                {
                    OnRemoveTask(cItem.TaskName);
                    prev_index = TableItems.IndexOf(cItem);
                    TableItems.Remove(cItem);
                }
                // Selection is clamped to the last row, e.g. prev_index 5 with three rows left
                // selects 2; with no rows left, selection is not touched.
                if (TableItems.Count > 0)
                    SelectedTask = Math.Min(prev_index, TableItems.Count - 1);
            }
        }

        /// <summary>
        /// After confirmation, requests a stop by creating one temp file per task; no event or
        /// process is contacted directly.
        /// </summary>
        public void StopTasks(Window owner, HlTaskItem[] cItems)
        {
            if (cItems == null || !cItems.Any())
                return;

            var requestMes =
                string.Format(
                    "{0}\r\n\r\n{1}"
                    , Properties.Resources.QuestionStopTasks
                    , string.Join("\r\n", cItems.Select(s => string.Format("- {0}", s.TaskName)))
                );

            var result = CustomMessageBox.Show(
                requestMes, Title
                , CustomMessageBoxButtons.OKCancel, CustomMessageBoxImage.Warning, CustomMessageBoxResult.OK
                , owner, 500, 400
            );
            if (result == CustomMessageBoxResult.OK)
            {
                foreach (var cItem in cItems)
                {
                    // The key is derived from the dialog's class identifier concatenated with the
                    // task name, so each task gets its own file name.
                    var task_key_event_file_name = HlTaskSettingsManager.KeyFromTask(
                        string.Format(
                            "{0}{1}"
                            , GuidsDefinitionsHelper.CLSID_DEFINE_CHistoryLoaderDlg
                            , cItem.TaskName
                        )
                        , true
                    );
                    task_key_event_file_name = Path.Combine(Path.GetTempPath(), task_key_event_file_name);
                    // The path is cut to 256 characters before ".tmp" is added, so the final name
                    // can be up to 260 characters long.
                    if (task_key_event_file_name.Length > 256) //нельзя создавать имена файлов длиннее 256 символов
                        task_key_event_file_name = task_key_event_file_name.Substring(0, 256);
                    task_key_event_file_name = string.Format("{0}.tmp", task_key_event_file_name);
                    // An existing file is deleted first so the create below starts a new one; a
                    // failed delete is ignored, and the create may then fail and be traced.
                    if (File.Exists(task_key_event_file_name))
                    {
                        try
                        {
                            File.Delete(task_key_event_file_name);
                        }catch(System.Exception){}
                    }
                    try
                    {
                        File.Create(task_key_event_file_name);
                    }
                    catch (System.Exception ex)
                    {
                        Trace.TraceError(ex.Message);
                    }
                }
            }
        }

        #endregion

        #region commands

        /// <summary>
        /// Each read returns a new command object; the command parameter is the owner window, and 0
        /// is used as the handle when it is not a Window.
        /// </summary>
        public ICommand AddTaskCommand
        {
            get
            {
                return new BaseCommand(
                    wnd =>
                    {
                        var nt = new HlEditTaskModelView(wnd is Window ? new System.Windows.Interop.WindowInteropHelper(wnd as Window).Handle.ToInt64() : 0) { SymbolList = SymbolList };
                        // The new task starts with a default name the manager reports as free, and
                        // the current names are passed in for the duplicate check.
                        nt.MVTaskName = m_tasks.FreeDefaultTaskName();
                        nt.NamesInUse(UsedNames);
                        var editTaskWnd = new Windows.EditTaskWnd(wnd);
                        editTaskWnd.DataContext = nt;
                        if (editTaskWnd.ShowDialog() == true)
                        {
                            OnAddTask(nt.Task);
                            // The newly added task is selected by taking the last index of the
                            // rebuilt list.
                            SelectedTask = TableItems.Count - 1;
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Edits the row at SelectedTask in view order; the explicit range check still guards the
        /// call when the assert does not stop execution.
        /// </summary>
        public ICommand EditTaskCommand
        {
            get
            {
                return new BaseCommand(
                    wnd =>
                    {
                        var selectedTaskItem = SelectedTask;
                        Trace.Assert(selectedTaskItem >= 0 && selectedTaskItem < TableItems.Count);
                        if (selectedTaskItem >= 0 && selectedTaskItem < TableItems.Count)
                        {
                            // GetItemAt resolves the index through the sorted view, matching what
                            // the user sees in that row.
                            EditTask(wnd as Window, TasksDataView.GetItemAt(selectedTaskItem) as HlTaskItem);
                        }
                    } 
                );
            }
        }

        /// <summary>
        /// Removes only the enabled items of the multi-selection, so tasks whose named event exists
        /// are silently left out.
        /// </summary>
        public ICommand RemoveTaskCommand
        {
            get
            {
                return new BaseCommand(
                    wnd =>
                    {
                        var selectedTaskItem = SelectedTask;
                        Trace.Assert(selectedTaskItem >= 0 && selectedTaskItem < TableItems.Count);

                        List<HlTaskItem> tasks = new List<HlTaskItem>();
                        tasks.AddRange(_tableTaskSelected.Where(i => i.IsEnabled));
                        RemoveTasks(wnd as Window, tasks.ToArray());
                    } 
                );
            }
        }

        /// <summary>
        /// Brings an already open Task Scheduler console to the front, or starts taskschd.msc if
        /// none is found.
        /// </summary>
        public ICommand RunSchedulerCommand
        {
            get
            {
                return new BaseCommand(
                    () =>
                    {
                        try
                        {
                            // Scans all mmc processes, since the console runs inside mmc and is
                            // recognised only by its window title.
                            var procs = Process.GetProcessesByName("mmc");
                            foreach (var proc in procs)
                            {
                                var proc_mw_title = proc.MainWindowTitle.ToLower();
                                // The title is lowercased and compared with the resource string
                                // and with a second fixed lowercase title; the first match is
                                // focused and the command returns.
                                if (proc_mw_title == Properties.Resources.SchedulerModelView__Task_Scheduler_Name_ ||
                                    proc_mw_title == "планировщик заданий"  // на сайте майкрософта по другому написано...
                                    )
                                {
                                    SetForegroundWindow(proc.MainWindowHandle);
                                    return;
                                }
                            }

                            #region run sheduler

                            // Opens the console by its .msc file name in a normal window; any
                            // failure is reported through Trace.Assert.
                            ProcessStartInfo pr_start_info = new ProcessStartInfo();
                            pr_start_info.FileName = "taskschd.msc";
                            pr_start_info.WindowStyle = ProcessWindowStyle.Normal;

                            Process.Start(pr_start_info);
                            #endregion

                        }
                        catch (Exception ex)
                        {
                            Trace.Assert(false, ex.Message);
                        }
                    }
                );
            }
        }

        #endregion //commands

        private string _sortColumn;
        private ListSortDirection _sortDirection;
        /// <summary>
        /// Clicking the current sort column toggles the direction and clicking a new column sorts
        /// it ascending, e.g. Name gives ascending, Name again gives descending, then State gives
        /// ascending.
        /// </summary>
        public ICommand SortCommand
        {
            get
            {
                return new BaseCommand(
                    colName =>
                    {
                        try
                        {
                            var strColName = colName as string;

                            if (_sortColumn == strColName)
                            {
                                // Toggle sorting direction
                                _sortDirection = _sortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                            }
                            else
                            {
                                _sortColumn = strColName;
                                _sortDirection = ListSortDirection.Ascending;
                            }

                            // Only one sort description is kept at a time, so sorting never
                            // combines columns.
                            _collView.View.SortDescriptions.Clear();
                            _collView.View.SortDescriptions.Add(new SortDescription(_sortColumn, _sortDirection));
                        }
                        catch (Exception ex)
                        {
                            Trace.Assert(false, ex.Message);
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Like RemoveTaskCommand, only the enabled items of the multi-selection are passed on,
        /// here to StopTasks.
        /// </summary>
        public ICommand StopTaskCommand
        {
            get
            {
                return new BaseCommand(
                    wnd =>
                    {
                        var selectedTaskItem = SelectedTask;
                        Trace.Assert(selectedTaskItem >= 0 && selectedTaskItem < TableItems.Count);

                        List<HlTaskItem> tasks = new List<HlTaskItem>();
                        tasks.AddRange(_tableTaskSelected.Where(i => i.IsEnabled));
                        StopTasks(wnd as Window, tasks.ToArray() );
                    }
                );
            }
        }

        #region dispose

        private bool _disposed = false;
        /// <summary>
        /// The _disposed flag makes repeat calls do nothing, so the loop is cancelled and the
        /// settings are saved only once.
        /// </summary>
        public override void Dispose()
        {
            if (_disposed)
                return;

            // Cancelling first stops the polling loop before the settings are read and saved.
            _cancellationToken.Cancel();
            _cancellationToken.Dispose();

            try
            {
                // The values are saved through the getters, so Top and Left are checked against
                // the current screens, and any registry error is swallowed.
                RegHelpers.SaveRegistryString(RegMain, "HistorySchedHeight", HistorySchedHeight.ToString());
                RegHelpers.SaveRegistryString(RegMain, "HistorySchedWidth", HistorySchedWidth.ToString());
                RegHelpers.SaveRegistryString(RegMain, "HistorySchedTop", HistorySchedTop.ToString());
                RegHelpers.SaveRegistryString(RegMain, "HistorySchedLeft", HistorySchedLeft.ToString());
                RegHelpers.SaveRegistryString(RegMain, "HistorySchedColWName", HistorySchedColWName.ToString());
                RegHelpers.SaveRegistryString(RegMain, "HistorySchedColWState", HistorySchedColWState.ToString());
            }catch(Exception){}

            _disposed = true;
        }

        #endregion // dispose

    }
}
