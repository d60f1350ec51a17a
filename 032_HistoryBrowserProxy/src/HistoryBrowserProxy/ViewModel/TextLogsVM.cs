/*
 * Drives a text log viewer with two panes. One pane shows the lines of the selected log groups,
 * the other shows the hits of the selected full-text search. SetHBEnviroment subscribes to the
 * environment, and once it is initialized and filled, CreateLogsDocument rebuilds the LogsTree and
 * the time range and calls ApplyChanges. ApplyChanges and ApplyChangesSearch work out the selected
 * modules, the line filter, the totals and a position buffer, then FillLines and FillLinesSearch
 * page lines through LogsCombinator.GetLines, usually on a new thread, and a random call id lets a
 * newer fill make older ones drop their result. Scroll positions count lines in hundreds, so
 * position 1.0 is 100 lines further on. Column settings and the search panel height are read from
 * the registry in the constructor and written back in Dispose.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using HistoryBrowserProxy.EnumTypes;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Properties;
using HistoryBrowserProxy.ViewElements;
using Microsoft.Win32;
using BrineLia;
using VisualLibrary.SimplesNET;

#endregion

namespace HistoryBrowserProxy.ViewModel
{
    public class TextLogsVM : BaseViewModel, IBaseLogs
    {
        /// <summary>
        /// Registry key for this view's own settings: the environment's registry path plus a "Text"
        /// subkey. Only SearchPanelHeight is stored directly under it.
        /// </summary>
        public static string RegMain
        {
            get { return string.Format(@"{0}\{1}", HBGlobalSettings.RegistryPath, "Text"); }
        }

        /// <summary>
        /// Registry key holding one numbered subkey per column setting, each with Name, IsSelected
        /// and Width values. Dispose writes these subkeys and the constructor reads them back in
        /// numeric order.
        /// </summary>
        public static string RegFields
        {
            get { return string.Format(@"{0}\{1}", RegMain, "Show Fields"); }
        }

        #region Внутренние объекты и методы

        #region Внутренние объекты

        /// <summary>
        /// Selection in the main pane. ApplyChanges(true) clears it, and GoToLine moves it onto the
        /// found line.
        /// </summary>
        private SelectionHelper _selection = new SelectionHelper();

        /// <summary>
        /// Visible height of the main pane in lines. It starts at 1 so that the CountViewLines &gt;
        /// 0 guard in FillLines passes before the view reports its real size.
        /// </summary>
        private int _countViewLines = 1;
        /// <summary>
        /// Total lines that can be shown in the main pane: the sum over the filter when _filterView
        /// is set, otherwise the line count of every selected module. It is decimal, and CountLines
        /// divides it by 100 to get the scroll range.
        /// </summary>
        private decimal _countLinesAll = 1;
        /// <summary>
        /// Cache handed to every GetLines call for the main pane. ApplyChanges replaces it with a
        /// new one, so each rebuild starts from an empty cache.
        /// </summary>
        private FillLinesCache _cache = new FillLinesCache();
        /// <summary>
        /// Line filter for the main pane. Null means no filtering, so every line of the selected
        /// modules is shown. ApplyChanges sets it only when ShowCodesOnly produces code filters.
        /// </summary>
        private LinesBaseFilter[] _filterView;
        /// <summary>
        /// Position buffer for the main pane, built in ApplyChanges from either the selected
        /// modules or _filterView. It stays null when no module is selected.
        /// </summary>
        private FillLinesPositionsBuffer _buffer;
        /// <summary>
        /// Id of the newest main-pane fill. Each FillLines call overwrites it, and a running fill
        /// whose own id no longer matches stops and throws away its lines.
        /// </summary>
        public uint _thisCallId;

        /// <summary>
        /// Default sizes of the search panel and the structure panel. The constructor may replace
        /// the search panel height with a positive value read from the registry.
        /// </summary>
        private double _searchPanelHeight = 300;
        private double _stuctPanelWidth = 300;

        #region Для выделения поиска

        /// <summary>
        /// Selection in the search pane. ApplyChangesSearch(true) clears it, and so does loading a
        /// new, non-additional session.
        /// </summary>
        private SelectionHelper _selectionSearch = new SelectionHelper();

        /// <summary>
        /// Backing text of SearchText. The SelectedSearchInfo setter clears it without going
        /// through SearchText when the selection becomes null.
        /// </summary>
        private string _searchText = string.Empty;

        /// <summary>
        /// Visible height of the search pane in lines. It starts at 1 for the same reason as
        /// _countViewLines.
        /// </summary>
        private int _countViewLinesSearch = 1;
        private decimal _countLinesAllSearch = 1;
        /// <summary>
        /// Cache for the search pane. ApplyChangesSearch leaves it null while there is no search
        /// filter and creates a new one otherwise.
        /// </summary>
        private FillLinesCache _cacheSearch = new FillLinesCache();
        /// <summary>
        /// Filter for the search pane: the hits of the selected search merged with _filterView.
        /// When it is null, FillLinesSearch empties the pane instead of reading lines.
        /// </summary>
        private LinesBaseFilter[] _filterViewSearch;
        /// <summary>
        /// Position buffer for the search pane. It is built only from _filterViewSearch, and only
        /// when modules are selected and a search filter exists.
        /// </summary>
        private FillLinesPositionsBuffer _bufferSearch;

        #endregion

        #endregion

        /// <summary>
        /// While false, LogsTreeViewHelper_PropertyChanged ignores group selection changes.
        /// SelectList clears it while it toggles every group, so both panes are rebuilt once and
        /// not once per group.
        /// </summary>
        private bool _isLogsTreeViewHelperEvent = true;

        #endregion

        #region Конструктор

        /// <summary>
        /// Builds the column settings before anything else. A saved list in the registry is
        /// restored and completed with any missing TextViewType, and a fixed default list of ten
        /// columns is used when nothing usable was saved. SearchesInfo is also created here. The
        /// environment is attached last, because attaching it can build the document at once, and
        /// that needs SettingsView and SearchesInfo.
        /// </summary>
        public TextLogsVM(HBLogEnviroment env)
            : base(null)
        {
            // The saved panel height is applied only when the registry read succeeds and the value
            // is above zero, so a stored 0 or a negative value keeps the default of 300.
            double dVal = SearchPanelHeight;
            if (RegHelpers.ReadRegistryDouble(
                RegMain,
                "SearchPanelHeight",
                ref dVal) && dVal > 0) SearchPanelHeight = dVal;

            // Created before SetHBEnviroment, because CreateLogsDocument walks SearchesInfo for
            // additional sessions and clears it through ResetSearches.
            SearchesInfo = new ObservableCollection<SearchInfo>();

            // Subkey names under RegFields are the column positions written by Dispose. Each must
            // be a whole number for the saved list to be used.
            string[] regKeys = null;
            if (RegHelpers.ReadRegistryKeysBySubPath(
                RegFields,
                ref regKeys) &&
                regKeys != null &&
                regKeys.Any()
                )
            {
                int[] regKeysNums = null;
                // If any subkey name is not a number, int.Parse throws and regKeysNums stays null.
                // The whole saved list is then ignored and the default columns are used.
                try
                {
                    regKeysNums = regKeys
                        .Select(s => int.Parse(s)).ToArray();
                }
                catch (Exception)
                {
                }
                // An empty or unparsed list falls through to the default ten columns in the else
                // branch.
                if (regKeysNums != null && regKeysNums.Any())
                {

                    SettingsView = new ObservableCollection<SelectPropertyHelper>();
                    // Ordered as integers, not as text, so subkeys "10", "2" and "0" are read as
                    // 0, 2, 10 and the columns keep their saved order. An entry is used only when
                    // both its Name and IsSelected values can be read.
                    regKeysNums.OrderBy(i => i).ForEach(
                        i =>
                        {
                            string sVal = "";
                            int iVal = 0;
                            if (RegHelpers.ReadRegistryString(
                                    string.Format(@"{0}\{1}", RegFields, i),
                                    "Name",
                                    ref sVal) &&
                                RegHelpers.ReadRegistryDWORD(
                                    string.Format(@"{0}\{1}", RegFields, i),
                                    "IsSelected",
                                    ref iVal))
                                try
                                {
                                    // dVal is shared with the panel height read and with earlier
                                    // entries, so it is reset to 50 before each Width read. That
                                    // way one column's width does not leak into the next.
                                    dVal = 50;
                                    RegHelpers.ReadRegistryDouble(
                                        string.Format(@"{0}\{1}", RegFields, i),
                                        "Width",
                                        ref dVal);
                                    // The stored Name is turned back into a TextViewType. Any
                                    // exception while converting or adding is swallowed by the
                                    // catch below, and only this entry is lost.
                                    var type = sVal.ToTextViewType();
                                    // If two subkeys name the same column, the first one in
                                    // numeric order wins and later ones are skipped.
                                    if (!SettingsView.Any(p => p.Tag.Equals(type)))
                                    {
                                        // An IsSelected value of 1 marks the column as shown, and
                                        // any other number hides it. The width read just above is
                                        // applied to the new helper.
                                        SettingsView.Add(new SelectPropertyHelper(type.ToView(), type, iVal == 1)
                                        {
                                            Width = dVal,
                                        });
                                    }
                                }
                                catch (Exception)
                                {
                                }
                        });
                    // Appends every TextViewType not restored from the registry, unselected and
                    // with no width set here. Column types missing from an older saved list, or
                    // skipped above, still show up at the end of the list.
                    Enum.GetValues(typeof (TextViewType)).Cast<TextViewType>().ForEach(
                        t =>
                        {
                            if (!SettingsView.Any(p => p.Tag.Equals(t)))
                            {
                                SettingsView.Add(new SelectPropertyHelper(
                                    t.ToView(),
                                    t,
                                    false)
                                    );
                            }
                        });
                }
                else
                {
                    // Default column list used when the saved subkeys cannot be parsed. Date and
                    // Time are created without the third argument, and the other eight pass false
                    // for it.
                    SettingsView = new ObservableCollection<SelectPropertyHelper>
                    {
                        new SelectPropertyHelper(TextViewType.DirName.ToView(), TextViewType.DirName, false),
                        new SelectPropertyHelper(TextViewType.ModName.ToView(), TextViewType.ModName, false),
                        new SelectPropertyHelper(TextViewType.ProcessIdDec.ToView(), TextViewType.ProcessIdDec, false),
                        new SelectPropertyHelper(TextViewType.ProcessIdHex.ToView(), TextViewType.ProcessIdHex, false),
                        new SelectPropertyHelper(TextViewType.ThreadId.ToView(), TextViewType.ThreadId, false),
                        new SelectPropertyHelper(TextViewType.Date.ToView(), TextViewType.Date),
                        new SelectPropertyHelper(TextViewType.Time.ToView(), TextViewType.Time),
                        new SelectPropertyHelper(TextViewType.Code.ToView(), TextViewType.Code, false),
                        new SelectPropertyHelper(TextViewType.NameTypeCode.ToView(), TextViewType.NameTypeCode, false),
                        new SelectPropertyHelper(TextViewType.InterfacesTypeCode.ToView(), TextViewType.InterfacesTypeCode, false),
                    };
                }
            }
            else
            {
                // Same default list, used when RegFields has no subkeys or cannot be read.
                SettingsView = new ObservableCollection<SelectPropertyHelper>
                {
                    new SelectPropertyHelper(TextViewType.DirName.ToView(), TextViewType.DirName, false),
                    new SelectPropertyHelper(TextViewType.ModName.ToView(), TextViewType.ModName, false),
                    new SelectPropertyHelper(TextViewType.ProcessIdDec.ToView(), TextViewType.ProcessIdDec, false),
                    new SelectPropertyHelper(TextViewType.ProcessIdHex.ToView(), TextViewType.ProcessIdHex, false),
                    new SelectPropertyHelper(TextViewType.ThreadId.ToView(), TextViewType.ThreadId, false),
                    new SelectPropertyHelper(TextViewType.Date.ToView(), TextViewType.Date),
                    new SelectPropertyHelper(TextViewType.Time.ToView(), TextViewType.Time),
                    new SelectPropertyHelper(TextViewType.Code.ToView(), TextViewType.Code, false),
                    new SelectPropertyHelper(TextViewType.NameTypeCode.ToView(), TextViewType.NameTypeCode, false),
                    new SelectPropertyHelper(TextViewType.InterfacesTypeCode.ToView(), TextViewType.InterfacesTypeCode, false),
                };
            }

            // Adding columns refreshes the ShowFieldsSelected header text and the SettingsView
            // binding.
            SettingsView.CollectionChanged += SettingsView_CollectionChanged;

            // Subscribes each column present now, so switching a column on or off rebuilds the
            // ShowFieldsSelected text.
            foreach (var setting in SettingsView)
            {
                setting.PropertyChanged += ShowField_PropertyChanged;
            }

            // Attached last: if the environment is already initialized and filled, this call
            // builds the document straight away.
            SetHBEnviroment(env);
        }

        /// <summary>
        /// Swaps the environment the view listens to and does nothing when the same instance is
        /// passed again. The handler is moved from the old environment to the new one. A simulated
        /// IsInitialized change is then replayed, so an environment that is already loaded builds
        /// the document without waiting for its next event. Passing null only detaches the old
        /// environment.
        /// </summary>
        public void SetHBEnviroment(HBLogEnviroment env)
        {
            if (LogEnviroment != env)
            {
                // Detaching first stops the old environment from triggering rebuilds of this view
                // after the swap.
                if (LogEnviroment != null)
                {
                    LogEnviroment.PropertyChanged -= LogEnviroment_PropertyChanged;
                }
                LogEnviroment = env;
                if (LogEnviroment != null)
                {
                    OnPropertyChanged(() => LogEnviroment);
                    LogEnviroment.PropertyChanged += LogEnviroment_PropertyChanged;
                    // Replays an IsInitialized change by hand. The handler then checks
                    // IsInitialized and IsFilled on the new environment and builds the document if
                    // both are true.
                    LogEnviroment_PropertyChanged(
                        LogEnviroment,
                        new PropertyChangedEventArgs(
                            Notify.GetPropertyName(() => LogEnviroment.IsInitialized)));
                }
            }
        }

        #endregion

        #region Слушатели событий

        /// <summary>
        /// Слушает события объекта <see cref="LogEnviroment"/>
        /// </summary>
        /// <param name="sender">Объект <see cref="LogEnviroment"/></param>
        /// <param name="e">Параметры события</param>
        private void LogEnviroment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to changes of IsInitialized, IsFilled and CurrentSessia. The document is
            // rebuilt for the current session only when the environment is both initialized and
            // filled, so any of the three changing can trigger a rebuild once the other conditions
            // hold.
            var env = sender as HBLogEnviroment;
            if (env != null &&
                (
                    e.PropertyName == Notify.GetPropertyName(() => env.IsInitialized) ||
                    e.PropertyName == Notify.GetPropertyName(() => env.IsFilled) ||
                    e.PropertyName == Notify.GetPropertyName(() => env.CurrentSessia)
                )
                )
            {
                // Both flags are needed: before filling, the environment has no directories to
                // list. The rebuild goes through CreateLogsDocument, which moves itself onto
                // syncContext when needed.
                if (env.IsInitialized && env.IsFilled)
                {
                    CreateLogsDocument(env.CurrentSessia);
                }
            }
        }

        /// <summary>
        /// Слушает события объектов модуля журнала в дереве
        /// </summary>
        /// <param name="sender">Объект модуля журнала</param>
        /// <param name="e">Параметры события</param>
        private void LogsTreeViewHelper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When a log group is ticked or unticked, both panes are rebuilt with selections
            // cleared. SelectList turns this off while it changes all groups at once.
            if(_isLogsTreeViewHelperEvent)
            {
                var logTree = sender as LogsTreeViewHelper;
                if (logTree != null &&
                    e.PropertyName == Notify.GetPropertyName(() => logTree.IsSelected)
                    )
                {
                    // Runs before ApplyChangesSearch: clearing SelectedSearchInfo makes the search
                    // rebuild find no hits, so it empties the search pane instead of showing hits
                    // from the old group selection.
                    ResetSearches();
                    ApplyChanges(true);
                    ApplyChangesSearch(true);
                    OnPropertyChanged(() => ViewLogsSelected);
                }
            }
        }

        /// <summary>
        /// Only additions refresh the header text and the binding. Removals and moves raise nothing
        /// here.
        /// </summary>
        private void SettingsView_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                OnPropertyChanged(() => ShowFieldsSelected);
                OnPropertyChanged(() => SettingsView);
            }
        }

        /// <summary>
        /// Слушает события объекта настройки состава 
        /// колонок выводимых в журнал
        /// </summary>
        /// <param name="sender">Объект настройки состава 
        /// колонок выводимых в журнал</param>
        /// <param name="e">Параметры события</param>
        private void ShowField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to IsSelected, so width or other changes of a column do not rebuild the
            // header text.
            var ssh = sender as SelectPropertyHelper;
            if (ssh != null &&
                e.PropertyName == Notify.GetPropertyName(() => ssh.IsSelected)
                )
            {
                OnPropertyChanged(() => ShowFieldsSelected);
            }
        }
        
        #endregion

        #region Вспомогательные методы и свойства

        #region Методы

        /// <summary>
        /// Rebuilds the group tree and the time range from the session's directories. When
        /// syncContext is set and differs from the calling thread's context, the work is re-sent
        /// through it and the caller waits. Groups keep their ticked state by name from the
        /// previous tree. A new session clears search state, while an additional session keeps the
        /// searches but marks them to run again. The method ends with ApplyChanges.
        /// </summary>
        private void CreateLogsDocument(LogsSession sessia)
        {

            if (syncContext != null &&
                syncContext != SynchronizationContext.Current)
                syncContext.Send(
                    __ => CreateLogsDocument(sessia),
                    null);
            else
            {
                //Сброс обработчиков
                #region Сброс обработчиков
                if (LogsTree != null && LogsTree.Any())
                {
                    // Old groups are detached so that they can no longer trigger rebuilds of this
                    // view after the tree is replaced.
                    foreach (var tree in LogsTree)
                    {
                        tree.PropertyChanged -= LogsTreeViewHelper_PropertyChanged;
                    }
                }
                #endregion

                #region Создание новых значений

                // Only leaf directories are kept: those whose children include at least one
                // LogsModule and no LogsDirectory. Directories with null children are dropped.
                // Without an environment the list is empty.
                var logs = new ObservableCollection<LogsTreeViewHelper>();

                //Плоский список папок с логами
                var dirs = LogEnviroment == null
                    ? new LogsDirectory[0]
                    : LogEnviroment.GetFlatListLogsDirectory(sessia)
                                   .Where(r => r.Children != null &&
                                               !r.Children
                                                .Where(m => m is LogsDirectory)
                                                .Any()
                                               &&
                                               r.Children
                                                .Where(m => m is LogsModule)
                                                .Any());
                //Список Названий(первых в пути) папок с модулями журнала
                var dNames = dirs.Select(r => r.Name).Distinct().OrderBy(r => r)
                                 .ToArray();
                // One tree node per distinct directory name, sorted by name. Directories with the
                // same name in different places are merged into one node that covers all of them.
                foreach (var name in dNames)
                {
                    //Список только папок такого имени
                    var ds = dirs.Where(r => r.Name == name);
                    
                    //Объект отображения
                    var tree = new LogsTreeViewHelper(ds);

                    // Colours the node by the first substring, in the order checked, that the
                    // lower-cased name contains. Names that match none keep the helper's own
                    // colour.
                    if(name.ToLowerInvariant().Contains("braravex"))
                    {
                        tree.LogsColor = Colors.LightGreen;   
                    }
                    else if (name.ToLowerInvariant().Contains("tsserver"))
                    {
                        tree.LogsColor = Colors.LightBlue;
                    }
                    else if (name.ToLowerInvariant().Contains("trading"))
                    {
                        tree.LogsColor = Colors.LightCoral;
                    }
                    else if (name.ToLowerInvariant().Contains("atcenterserver"))
                    {
                        tree.LogsColor = Colors.Orange;
                    }
                    else if (name.ToLowerInvariant().Contains("studyserver"))
                    {
                        tree.LogsColor = Colors.MintCream;
                    }
                    // Copies the ticked state from the node of the same name in the previous tree.
                    // Those names also came from a distinct list, so SingleOrDefault finds at most
                    // one match.
                    if(LogsTree != null)
                    {
                        var oldLog = LogsTree.SingleOrDefault(t => t.Name == name);
                        if (oldLog != null)
                        {
                            tree.IsSelected = oldLog.IsSelected;
                        }
                    }

                    // Subscribed only after IsSelected was restored above, so restoring the old
                    // state does not start a rebuild for every node.
                    tree.PropertyChanged += LogsTreeViewHelper_PropertyChanged;

                    logs.Add(tree);
                }

                // LogsTree is replaced as a whole and the change is raised, so the view rebinds to
                // the new collection.
                LogsTree = logs;
                OnPropertyChanged(() => LogsTree);
                OnPropertyChanged(() => ViewLogsSelected);

                //Сброс 
                _filterView = null;
                #endregion

                #region Даты
                // All tree nodes that act as modules. The time range spans the earliest DtStart to
                // the latest DtEnd over every underlying module. When there are no modules, DTMin,
                // DTMax and the slider keep their previous values.
                _modules = LogsTree.SelectMany(r => r.Modules).ToArray();
                if (_modules.Any())
                {
                    DTMin = _modules.Min(m => m.Module.AllModules.Min(am => am.DtStart));
                    DTMax = _modules.Max(m => m.Module.AllModules.Max(am => am.DtEnd));

                    // The slider starts on the last hour, and the same values are saved as the
                    // committed ones so HazChangesList starts false. Example: DTMin 08:00 and
                    // DTMax 12:30 give MaxHours 5, so the higher value is 5 and the lower value is
                    // 4, which makes DTRangeMin 11:30 and DTRangeMax 12:30. A range under one hour
                    // gives MaxHours 1 and a lower value of 0.
                    _dtHigherValueOld = DTHigherValue = MaxHours;
                    _dtLowerValueOld = DTLowerValue = (DTHigherValue - 1) >= 0 ? DTHigherValue - 1 : 0;
                }
                #endregion

                // A new session drops search results, the search selection and the search panel.
                // Clearing _selectedModules forces ApplyChanges to recompute the ticked modules
                // from the new tree.
                if (!sessia.IsAdditionally)
                {
                    _filterViewSearch = null;
                    _selectedModules = null;
                    IsVisibleSearchPanel = false;
                    ResetSearches();
                    SelectionSearch.Clear();
                }
                else
                {
                    // An additional session keeps every search, nested ones included, but marks
                    // each as not searched, so ApplyChangesSearch runs it again before showing
                    // hits.
                    TreeBase.GetFlatList(SearchesInfo).Cast<SearchInfo>().ForEach(
                        s =>
                            {
                                s.IsSearched = false;
                            });
                }

                //Доп. настройка
                ApplyChanges(!sessia.IsAdditionally);
            }
        }

        /// <summary>
        /// Finds the tree node whose underlying modules include the given module, or returns null
        /// for a null module. SaveToFile and CopyToBuffer use it to build the service columns of
        /// each line. It relies on _modules having been set by CreateLogsDocument.
        /// </summary>
        public LogsTreeViewHelper GetViewModule(ILogsModuleExt module)
        {
            if (module == null) return null;
            // SingleOrDefault assumes a module belongs to one node. Nodes are built from distinct
            // directory names, and modules come from those directories.
            return _modules.SingleOrDefault(mv => mv.Module.AllModules.Contains(module));
        }

        /// <summary>
        /// Marks every search in the tree, nested ones included, as not searched and clears the
        /// selected search. Through the SelectedSearchInfo setter, that also clears SearchText.
        /// </summary>
        private void ResetSearches()
        {
            TreeBase.GetFlatList(SearchesInfo).Cast<SearchInfo>().ForEach(s =>
                {
                    s.IsSearched = false;
                });
            // Setting this to null makes the next ApplyChangesSearch find no hits and empty the
            // search pane.
            SelectedSearchInfo = null;
        }

        #endregion

        #endregion

        #region Методы

        #region Общего назначения

        /// <summary>
        /// Применяет изменения представления журов модулей в дереве
        /// </summary>
        public void ApplyChanges(bool isClearSelection)
        {
            // Posts itself to syncContext when called from another thread, without waiting, unlike
            // CreateLogsDocument which uses Send. Pending tree changes are committed, the ticked
            // modules and the optional code filter are worked out, the totals and buffer are
            // rebuilt, and FillLines redraws the main pane.
            if (syncContext != null &&
                syncContext != SynchronizationContext.Current)
                syncContext.Post(
                    __ => ApplyChanges(isClearSelection),
                    null);
            else
            {
                // A false argument keeps the current selection. ApplyChangesCommand and additional
                // sessions use it that way.
                if (isClearSelection) Selection.Clear();
                // Blocks the LinePos and CountViewLines setters from starting fills while the
                // totals change, because setting CountLinesAll re-sets LinePos. Only the single
                // FillLines call at the end runs, and the flag is restored afterwards.
                isDockInit = false;
                #region Применение фильров

                var startTime = DateTime.Now;

                //Есть там изменения
                bool hasChanges = LogsTree != null &&
                                  LogsTree.Any(r => r.HazChanges(true));

                //Проставка свойств отображения модулей и режимов отображения 
                //(свойства уже должны быть проставлены, когда redraw)
                if (hasChanges || _selectedModules == null)
                {
                    // Pending changes on any node are committed first. The ticked modules are
                    // recomputed when something changed or when no list exists yet, and otherwise
                    // the previous list is reused.
                    if (hasChanges)
                    {
                        foreach (var logsModuleView in LogsTree)
                        {
                            logsModuleView.ApplyChanges(true);
                        }
                    }

                    // Only nodes whose IsSelected is true count. False and null, the mixed state,
                    // both leave a node out.
                    _selectedModules = (_modules ?? new LogsTreeViewHelper[0]).Where(m => m.IsSelected != null && m.IsSelected.Value).ToArray();
                }

                // With ShowCodesOnly, each selected module that has a non-empty code map gets one
                // code filter, and modules without codes are left out entirely.
                LinesCodeFilterInfo[] fVals = null;
                if(ShowCodesOnly)
                {
                    // The result is an array even when no module has codes. An empty array still
                    // counts as a filter, so the pane shows nothing and CountLinesAll becomes 0.
                    fVals = _selectedModules.SelectMany(
                        mv =>
                        mv.Module.AllModules.Where(
                            m => m.MapCodes != null && m.MapCodes.Any()).Select(
                            m => new LinesCodeFilterInfo(m))).ToArray();
                }

                if(fVals != null)
                {
                    _filterView = fVals;
                    // Example: two code filters with 120 and 30 indexed lines give CountLinesAll =
                    // 150.
                    CountLinesAll = _filterView.Sum(m => m.IdxLines.Count());
                }
                else
                {
                    _filterView = null;
                    // Without a filter, the total is the line count of every selected node.
                    // Setting CountLinesAll also clamps LinePos to the new scroll range.
                    CountLinesAll = _selectedModules.Sum(m => m.Module.CountAllModulesLines);
                }
                OnPropertyChanged(() => IsFilterAllow);

                //Конструирование и вывод сообщения в строку состояния
                _cache = new FillLinesCache();
                _buffer = null;
                // With no ticked module the buffer stays null. FillLines still reads lines only if
                // _selectedModules exists and the view has height.
                if (_selectedModules != null && _selectedModules.Any())
                {
                    // The buffer is built from the same source that FillLines later reads: the raw
                    // modules when there is no filter, otherwise the filter.
                    if (_filterView == null)
                        _buffer = new FillLinesPositionsBuffer(10,
                                                           _selectedModules.SelectMany(mv => mv.Module.AllModules)
                                                                           .ToArray());
                    else
                        _buffer = new FillLinesPositionsBuffer(10, _filterView);

                }
                // Starts the main fill, on a new thread unless IsFillSync is set. When it
                // finishes, the fill writes its own status text, replacing the one set below.
                FillLines();
                var endTime = DateTime.Now;
                // The elapsed time measured here covers the setup and, when the fill is
                // synchronous, the fill itself.
                StatusBar =
                    string.Format(
                        "Построено за {0} миллисекунд, записей = {1}, всего записей = {2}",
                        (endTime - startTime).TotalMilliseconds,
                        CountViewLines,
                        CountLinesAll);

                #endregion

                // Committing changes clears the pending flags, so the Apply and Cancel commands
                // are re-evaluated.
                OnPropertyChanged(() => HazChangesList);

                // From here on, scrolling or resizing the main pane refills it.
                isDockInit = true;
            }
        }

        /// <summary>
        /// Применяет изменения представления журов модулей в дереве при поиске
        /// </summary>
        public void ApplyChangesSearch(bool isClearSelection)
        {
            // Rebuilds the search pane from the selected search, in the same way as ApplyChanges.
            // It posts itself to syncContext when called from another thread. A selected search
            // that has not run yet is only started here, and the method returns without
            // rebuilding.
            if (syncContext != null &&
                syncContext != SynchronizationContext.Current)
                syncContext.Post(
                    __ => ApplyChangesSearch(isClearSelection),
                    null);
            else
            {
                // isDockInitSearch is cleared so that setting CountLinesAllSearch does not start
                // fills before the final FillLinesSearch call.
                if (isClearSelection) SelectionSearch.Clear();
                isDockInitSearch = false;
                #region Применение фильров

                var startTime = DateTime.Now;

                LinesSearchInfo[] fVals = null;
                // With no selected search there are no hits: the filter becomes null, the total
                // becomes 0 and the pane is emptied.
                if(SelectedSearchInfo != null)
                {
                    // The search is started and the rebuild is left for a later call.
                    // isDockInitSearch stays false until then, so scrolling the search pane does
                    // not refill it meanwhile.
                    if(!SelectedSearchInfo.IsSearched)
                    {
                        SelectedSearchInfo.Search();
                        return;
                    }
                    fVals = SelectedSearchInfo.MapSearch;
                }
                if(fVals != null)
                {
                    // The hits are combined with the main pane's filter. When ShowCodesOnly is
                    // off, _filterView is null and null is passed here. The total is the sum of
                    // the indexed lines over the merged filters.
                    _filterViewSearch = LinesSearchInfo.Merge(true, fVals, _filterView);
                    CountLinesAllSearch = _filterViewSearch.Sum(m => m.IdxLines.Count());
                }
                else
                {
                    _filterViewSearch = null;
                    CountLinesAllSearch = 0;
                }
                OnPropertyChanged(() => IsFilterAllow);

                //Конструирование и вывод сообщения в строку состояния
                _cacheSearch = null;
                _bufferSearch = null;
                // The cache and buffer are created only when there is something to read. Otherwise
                // FillLinesSearch takes its else branch and sets an empty line array.
                if (_selectedModules != null && _selectedModules.Any() && _filterViewSearch != null)
                {
                    _cacheSearch = new FillLinesCache();
                    _bufferSearch = new FillLinesPositionsBuffer(10, _filterViewSearch);
                }
                // Starts the search fill, on a new thread unless IsFillSyncSearch is set. Its own
                // status text replaces the one set below when it finishes.
                FillLinesSearch();
                var endTime = DateTime.Now;
                StatusBarSearch =
                    string.Format(
                        "Построено за {0} миллисекунд, записей = {1}, всего записей = {2}",
                        (endTime - startTime).TotalMilliseconds,
                        CountViewLinesSearch,
                        CountLinesAllSearch);

                #endregion

                OnPropertyChanged(() => HazChangesList);

                isDockInitSearch = true;
            }
        }

        /// <summary>
        /// Заполняет отображемое представление журнала
        /// </summary>
        /// <param name="isAsync">Выполнять ли в другом потоке, или в текущем если
        /// <see cref="IsFillSync"/>
        /// Задается при повторном вызова этого метода, чтобы отменить текущее 
        /// выполнение после запуска иного потока с асинхронным выполнением операции.
        /// </param>
        private void FillLines(bool isAsync = true)
        {
            // Reads one screen of lines from LinePos into LInfoView. It does nothing until modules
            // are selected and the pane has height. Each call draws a new random id into
            // _thisCallId. The isBreak check compares against the id this call drew, so a newer
            // call makes an older running fill stop inside GetLines or discard its lines
            // afterwards. LinePos and CountViewLines are read when the action runs.
            if (_selectedModules != null &&
                CountViewLines > 0)
            {
                //генерация Id
                var localCallId = (_thisCallId = (uint)HBUtility.Rand.Next(0, Int32.MaxValue));
                //Если номер CallId уже измениься, то выполнение прекращается
                Func<bool> isBreak = () => localCallId != _thisCallId;

                //Выполняеммое заполнение, при смене выполнение прекращается
                Action fillAction = () =>
                {
                    //Старт таймера
                    var watch = new Stopwatch();
                    watch.Start();
                    
                    // Without a filter, lines come straight from every underlying module of the
                    // selected nodes.
                    var lines = new LineInfo[0];
                    var info = "";
                    if (_filterView == null)
                    {
                        lines = LogsCombinator.GetLines(LineInfo.FuncCreator,
                                                             CountViewLines,
                                                             LinePos,
                                                             isBreak,
                                                             out info,
                                                             _cache,
                                                             _buffer,
                                                             _selectedModules.SelectMany(mv => mv.Module.AllModules).
                                                                              ToArray());
                    }
                    else
                    {
                        // With a filter, lines are read through _filterView. The module list is
                        // also passed only when IsViewRealLine is on, and null otherwise.
                        lines = LogsCombinator.GetLines(LineInfo.FuncCreator,
                                                             CountViewLines,
                                                             LinePos,
                                                             isBreak,
                                                             out info,
                                                             _cache,
                                                             _buffer,
                                                             IsViewRealLine
                                                                 ? _selectedModules
                                                                     .SelectMany(
                                                                         mv => mv.Module.AllModules)
                                                                     .
                                                                     ToArray()
                                                                 : null,
                                                             _filterView);
                    }

                    watch.Stop();

                    // A fill that was overtaken while it ran leaves LInfoView and the status bar
                    // to the newer fill.
                    if (!isBreak())
                    {
                        StatusBar = string.Format(
                            "Построено за {0} миллисекунд, записей = {1}, всего записей = {2}. {3}", watch.Elapsed.TotalMilliseconds,
                            CountViewLines, CountLinesAll, info);
                        LInfoView = lines;
                    }
                };

                
                // Runs inline when synchronous filling is on or the caller asks for it. GoToLine
                // passes false so that it can read LInfoView right after the call.
                if (IsFillSync || !isAsync)
                {
                    fillAction();
                }
                else
                {
                    // A new thread per call. Fast scrolling can start many threads, and the call
                    // id makes all but the newest drop their results.
                    var t = new Thread(fillAction.Invoke);
                    t.Start();    
                }
            }
        }
        
        /// <summary>
        /// Заполняет отображемое представление журнала для области при поиске
        /// </summary>
        /// <param name="isAsync">Выполнять ли в другом потоке, или в текущем если
        /// <see cref="IsFillSyncSearch"/>
        /// Задается при повторном вызова этого метода, чтобы отменить текущее 
        /// выполнение после запуска иного потока с асинхронным выполнением операции.
        /// </param>
        private void FillLinesSearch(bool isAsync = true)
        {
            // Same as FillLines but for the search pane, reading only through _filterViewSearch.
            // The call id is the public CallIdSearch, which ApplySearchCommand also replaces, so
            // starting a new search makes running search fills drop their lines. When there is no
            // search filter, no modules or no height, the pane is set to an empty array.
            if (_filterViewSearch != null &&
                _selectedModules != null &&
                CountViewLinesSearch > 0)
            {
                //генерация Id
                CallIdSearch = (uint)HBUtility.Rand.Next(0, Int32.MaxValue);
                // The local copy is what isBreak compares against CallIdSearch.
                var localCallId = CallIdSearch;
                //Если номер CallId уже измениься, то выполнение прекращается
                Func<bool> isBreak = () => localCallId != CallIdSearch;

                //Выполняеммое заполнение, при смене выполнение прекращается
                Action fillAction = () =>
                {
                    //Старт таймера
                    var watch = new Stopwatch();
                    watch.Start();

                    var lines = new LineInfo[0];
                    var info = "";
                    // The module list is passed only when IsViewRealLine is on, exactly as in the
                    // filtered branch of FillLines.
                    lines = LogsCombinator.GetLines(LineInfo.FuncCreator,
                                                         CountViewLinesSearch,
                                                         LinePosSearch,
                                                         isBreak,
                                                         out info,
                                                         _cacheSearch,
                                                         _bufferSearch,
                                                         IsViewRealLine
                                                             ? _selectedModules
                                                                 .SelectMany(
                                                                     mv => mv.Module.AllModules)
                                                                 .
                                                                 ToArray()
                                                             : null,
                                                         _filterViewSearch);
                    watch.Stop();

                    if (!isBreak())
                    {
                        StatusBarSearch = string.Format(
                            "Построено за {0} миллисекунд, записей = {1}, всего записей = {2}. {3}", watch.Elapsed.TotalMilliseconds,
                            CountViewLinesSearch, CountLinesAllSearch, info);
                        LInfoViewSearch = lines;
                    }

                };

                // Inline when IsFillSyncSearch is set or the caller passes false, otherwise on a
                // new thread.
                if (IsFillSyncSearch || !isAsync)
                {
                    fillAction();
                }
                else
                {
                    var t = new Thread(fillAction.Invoke);
                    t.Start();  
                }
                
            }
            else
            {
                // Clears the search pane so that hits from an earlier search do not remain on
                // screen.
                LInfoViewSearch = new LineInfo[0];
            }
        }
        #endregion

        #region Команды

        /// <summary>
        /// Отменить изменения
        /// </summary>
        public void CancelChanges()
        {
            // Reverts every group to its committed state, moves the time slider back to the
            // committed values, and reverts each top-level search. Nested searches are not visited
            // here. Ends by refreshing HazChangesList, which the Apply and Cancel commands use to
            // decide whether they are enabled.
            foreach (var logsModuleView in LogsTree)
            {
                logsModuleView.CancelChanges(true);
            }

            // The committed values are the ones stored by CreateLogsDocument.
            DTHigherValue = _dtHigherValueOld;
            DTLowerValue = _dtLowerValueOld;

            // Only direct items of SearchesInfo are reverted.
            foreach (var search in SearchesInfo.Cast<SearchInfo>())
            {
                search.CancelChanges(false);
            }
            OnPropertyChanged(() => HazChangesList);
        }

        /// <summary>
        /// Сохранить видимое представление журнала в файл
        /// </summary>
        public void SaveToFile(Window owner, LinesBaseFilter[] filterView)
        {
            // Asks for a .txt file, then writes lines on a Task in chunks of up to 100. Each line
            // is written as its service columns, built from the current column settings, then a
            // tab, then the message. The filter passed in chooses between the raw selected modules
            // and filtered lines. IsWaitLongOperation is true while the task runs and is reset in
            // finally.
            var sfd = new SaveFileDialog();
            sfd.Filter = "*.txt|*.txt";

            var isS = sfd.ShowDialog(owner);
            if (isS.HasValue && isS.Value)
            {
                // Runs on a Task, so the UI stays responsive. A new cache is used, no position
                // buffer is passed, and the isBreak function always returns false, so the export
                // is never cancelled.
                Action fillAction = () =>
                {
                    IsWaitLongOperation = true;
                    try
                    {
                        using (System.IO.FileStream fs = System.IO.File.Create(sfd.FileName))
                        {
                            using (StreamWriter sw = new StreamWriter(fs))
                            {
                                // The positions below count lines in hundreds, matching LinePos,
                                // so a step of countWrite lines moves lStart by countWrite / 100.
                                FillLinesCache fcache = new FillLinesCache();
                                double lStart = 0;
                                // Example: CountLinesAll 250 gives lCount 2.5. Chunks of 100 lines
                                // start at positions 0 and 1. At position 2 only 0.5 is left, so
                                // countWrite shrinks to 50, and lStart reaches 2.5, which ends the
                                // loop.
                                double lCount = (double)CountLinesAll / 100d;
                                int countWrite = 100;

                                LogsTreeViewHelper[] sModules = _selectedModules;
                                ObservableCollection<SelectPropertyHelper> infos = SettingsView;

                                // The loop runs while unread positions remain. Both bounds are
                                // doubles, so each step adds countWrite / 100.
                                while (lStart < lCount)
                                {
                                    var l = lCount - lStart;
                                    // The chunk shrinks to what is left and never grows again.
                                    // Cutting to int rounds the remainder down.
                                    if (countWrite > (l * 100))
                                    {
                                        countWrite = (int)(l * 100);
                                    }

                                    LineInfo[] res = null;
                                    // With no filter every underlying module is read, and with a
                                    // filter only that filter is used.
                                    if (filterView == null)
                                    {
                                        res = LogsCombinator.GetLines(LineInfo.FuncCreator,
                                                                      countWrite,
                                                                      lStart,
                                                                      () => false,
                                                                      fcache,
                                                                      null,
                                                                      sModules.SelectMany(mv => mv.Module.AllModules).
                                                                          ToArray());
                                    }
                                    else
                                    {
                                        res = LogsCombinator.GetLines(LineInfo.FuncCreator,
                                                                      countWrite,
                                                                      lStart,
                                                                      () => false,
                                                                      fcache,
                                                                      null,
                                                                      null,
                                                                      filterView);
                                    }
                                    foreach (var lineInfo in res)
                                    {
                                        sw.WriteLine(string.Format("{0}\t{1}"
                                                                          , lineInfo.GetServiseLine(
                                                                              GetViewModule(lineInfo.Module),
                                                                              infos),
                                                                          lineInfo.MessageLine)
                                            );
                                    }
                                    // A remainder that rounds down to zero lines would stop lStart
                                    // from moving, so the loop ends here.
                                    if (countWrite < 1)
                                    {
                                        break;
                                    }
                                    // Advances by the number of lines just requested, in hundreds.
                                    // For example, 100 lines move lStart from 1 to 2.
                                    lStart += countWrite / 100d;
                                }
                            }
                        }
                    }
                    finally
                    {
                        IsWaitLongOperation = false;
                    }
                };

                // Started without waiting, and the dialog has already closed. Completion shows
                // only through IsWaitLongOperation going back to false.
                var t = new Task(fillAction);
                t.Start();
            }
        }

        /// <summary>
        /// Скопировать часть журнала в буфер обмена
        /// </summary>
        public void CopyToBuffer(CopyParameters parameters, SelectionHelper selection, LinesBaseFilter[] filterView)
        {
            // Copies either the selected line range or every line to the clipboard, in the same
            // line format as SaveToFile. Selection bounds are positions in hundreds, like LinePos,
            // and the end is included. Example: a selection from 1.20 to 1.24 gives l = round(0.04
            // × 100) + 1 = 5 lines starting at 1.20, after which lStart is 1.25 and the loop ends.
            double lStart = !parameters.IsAll && selection.IsSelection ? Math.Min(selection.LineStart, selection.LineEnd) : 0;
            // Without a selection, or when IsAll is set, the range runs to the end of the log.
            // Example: CountLinesAll 250 gives an end of 2.5.
            double lCount = !parameters.IsAll && selection.IsSelection ? Math.Max(selection.LineStart, selection.LineEnd) : (double)CountLinesAll / 100d;
            int countWrite = 100;

            LogsTreeViewHelper[] sModules = _selectedModules;
            ObservableCollection<SelectPropertyHelper> infos = SettingsView;

            // The start, the end, the module list and the column settings are taken before the
            // Task starts. The loop itself runs on the Task, and the clipboard and error dialog
            // are called through syncContext.
            Action fillAction = () =>
                {
                    IsWaitLongOperation = true;
                    var sb = new StringBuilder();
                    try
                    {
                        FillLinesCache fcache = new FillLinesCache();

                        // The end is included, so the loop also runs when lStart equals lCount.
                        while (lStart <= lCount)
                        {
                            // The count of lines still to copy, with the end included. Rounding to
                            // whole lines absorbs small errors from adding hundredths.
                            int l = (int)Math.Round((lCount - lStart) * 100, 0) + 1;
                            if (countWrite > l)
                            {
                                countWrite = l;
                            }

                            LineInfo[] res = null;
                            if (filterView == null)
                            {
                                res = LogsCombinator.GetLines(LineInfo.FuncCreator,
                                                              countWrite,
                                                              lStart,
                                                              () => false,
                                                              fcache,
                                                              null,
                                                              sModules.SelectMany(mv => mv.Module.AllModules).ToArray());
                            }
                            else
                            {
                                res = LogsCombinator.GetLines(LineInfo.FuncCreator,
                                                              countWrite,
                                                              lStart,
                                                              () => false,
                                                              fcache,
                                                              null,
                                                              null,
                                                              filterView);
                            }
                            foreach (var lineInfo in res)
                            {
                                sb.AppendLine(string.Format("{0}\t{1}"
                                                          , lineInfo.GetServiseLine(GetViewModule(lineInfo.Module), infos)
                                                          , lineInfo.MessageLine)
                                              );
                            }
                            // Stops if the remaining count ever reaches zero lines, because lStart
                            // would no longer move.
                            if (countWrite < 1)
                            {
                                break;
                            }
                            lStart += countWrite / 100d;
                        }
                        // The whole text is built first and then placed on the clipboard in one
                        // call through syncContext, with the worker waiting for it.
                        syncContext.Send(Null => ClipboardUtils.SetTextToClipboard(sb.ToString()), null);

                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading or copying is shown as a message box owned by
                        // the parameter's window, on syncContext.
                        syncContext.Send(Null => MessageBox.Show(
                            parameters.Owner,
                            ex.Message,
                            "Error",
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand,
                            MessageBoxResult.OK), null);
                    }
                    finally
                    {
                        IsWaitLongOperation = false;
                    }
                };

            var t = new Task(fillAction);
            t.Start();
        }

        /// <summary>
        /// Переупаковать текущий журнал в файл выбраный каталог назначения
        /// </summary>
        public void ReSaveToFileFormat(Window owner)
        {
            // Lets the user choose a target directory, starting from the environment's log path.
            // Each selected module is then saved in that format on a Task. The module list is
            // taken before the Task starts, so later selection changes do not affect the running
            // export.
            var path = LogEnviroment.LogsPath;
            var res = VLFileHelper.GetPathDialog(ref path, owner);
            if(res)
            {
                // Uses the selected nodes' own modules rather than their expanded AllModules.
                LogsModule[] modules = _selectedModules.Select(m => m.Module).ToArray();
                Action fillAction = () =>
                    {
                        IsWaitLongOperation = true;
                        try
                        {
                            foreach (var module in modules)
                            {
                                // Saved one module at a time. An exception stops the remaining
                                // modules, and finally still clears the wait flag.
                                LogsCombinator.SaveByFormat(
                                    path,
                                    module,
                                    true);
                            }
                        }
                        finally
                        {
                            IsWaitLongOperation = false;
                        }
                    };
                new Task(fillAction).Start();
            }
        }

        /// <summary>
        /// Сохраняет настройки представления в реестр
        /// </summary>
        public override void Dispose()
        {
            // Saves the search panel height, then rewrites the column settings from scratch. The
            // old subkeys are removed first, so columns that were deleted or reordered leave no
            // stale entries.
            RegHelpers.SaveRegistryDouble(RegMain, "SearchPanelHeight", SearchPanelHeight);
            // Clears RegFields before writing, because the constructor reads every numeric subkey
            // it finds.
            RegHelpers.RemoveRegistryKeys(RegFields, null);
            // Each column is stored under its position index in the list. The constructor sorts
            // those numbers, so the order of columns survives a restart. Tag is cast to
            // TextViewType, and that name is what the constructor converts back.
            SettingsView.ForEach(
                (settingsProp, i) =>
                {
                    RegHelpers.SaveRegistryString(
                        string.Format(@"{0}\{1}", RegFields, i.ToString()),
                        "Name",
                        ((TextViewType)settingsProp.Tag).ToString());
                    RegHelpers.SaveRegistryDWORD(
                        string.Format(@"{0}\{1}", RegFields, i.ToString()),
                        "IsSelected",
                        settingsProp.IsSelected ? 1 : 0);
                    RegHelpers.SaveRegistryDouble(
                        string.Format(@"{0}\{1}", RegFields, i.ToString()),
                        "Width",
                        settingsProp.Width);
                });
        }

        /// <summary>
        /// Ticks or unticks every group at once. A bool parameter is used as is, and a string is
        /// parsed with bool.TryParse, so "True" ticks everything. Any other value, or text that
        /// does not parse, unticks every group. The searches are reset and both panes are rebuilt
        /// once.
        /// </summary>
        private void SelectList(object x)
        {
            // Mutes the per-group handler while the groups change, so each assignment below does
            // not start its own rebuild.
            _isLogsTreeViewHelperEvent = false;
            bool isCheck = false;
            if (x is bool)
            {
                isCheck = (bool)x;
            }
            else if (x is string)
            {
                bool.TryParse((string)x, out isCheck);
            }

            // Assumes LogsTree was built by CreateLogsDocument.
            foreach (var l in LogsTree)
            {
                l.IsSelected = isCheck;
            }
            ResetSearches();
            ApplyChanges(true);
            ApplyChangesSearch(true);
            OnPropertyChanged(() => ViewLogsSelected);
            // Group events are turned back on only after the single rebuild has been started.
            _isLogsTreeViewHelperEvent = true;
        }

        /// <summary>
        /// Scrolls the main pane to the line given by the parameter, which is usually a line taken
        /// from the search pane, and selects it. The line's timestamp gives a starting position.
        /// The code then reads window after window synchronously until it finds a line with the
        /// same module, message, service text (compared case-insensitively) and index within its
        /// module.
        /// </summary>
        private void GoToLine(object x)
        {
            if (x is LineInfo)
            {
                var lInfo = (LineInfo)x;

                // The starting position is looked up with the main pane's filter, so it matches
                // what the main pane shows.
                var pos = LogsCombinator.GetPositionByDateTime(
                    lInfo.ServiceTime,
                    _selectedModules
                        .SelectMany(mv => mv.Module.AllModules)
                        .ToArray(),
                    _filterView);

                LineInfo res = null;
                // Repeats until the line is found. A break below stops the search once the
                // position has had to be clamped.
                while (res == null)
                {
                    if (pos < 0)
                    {
                        // _linePos is written directly instead of through LinePos, so the setter
                        // does not start an asynchronous fill. The synchronous FillLines(false)
                        // below does the read.
                        _linePos = 0;
                    }
                    else if (pos > CountLines)
                    {
                        _linePos = CountLines;
                    }
                    else
                    {
                        // Within range, the position is used as is. Outside it, it is clamped to 0
                        // or to CountLines.
                        _linePos = pos;
                    }

                    OnPropertyChanged(() => LinePos);
                    // Synchronous, so LInfoView already holds the window at _linePos on the next
                    // line.
                    FillLines(false);
                    var ls = LInfoView;

                    // SingleOrDefault expects at most one line in the window to match every field.
                    res = ls.SingleOrDefault(l => object.Equals(l.Module, lInfo.Module) &&
                                                  string.Equals(l.MessageLine, lInfo.MessageLine, StringComparison.InvariantCultureIgnoreCase) &&
                                                  string.Equals(l.ServiceLine, lInfo.ServiceLine, StringComparison.InvariantCultureIgnoreCase) &&
                                                  object.Equals(l.IndexFromModule, lInfo.IndexFromModule));
                    if(res == null)
                    {
                        // If the position had to be clamped, the end or start of the log has been
                        // reached without finding the line, so the search stops. Example: with
                        // CountLines 10 and pos 10.3, _linePos becomes 10, the values differ, and
                        // the loop ends.
                        if(!object.Equals(pos, _linePos))
                        {
                            break;
                        }
                        // Moves ahead by one window less a line, but at least one line, so
                        // neighbouring windows overlap by one line. Example: 50 visible lines give
                        // a step of 0.49.
                        pos += Math.Max(CountViewLines - 1, 1)/100d;
                    }
                }
                // The found line is selected over the full length of its message, keeping the
                // desired horizontal position.
                if (res != null)
                {
                    this.Selection.UpdateChanges(
                        res.LinePosScroll,
                        res.LinePosScroll,
                        0,
                        res.MessageLine.Length,
                        this.Selection.DesiredXPos,
                        true);
                }
            }

        }
        #endregion

        #endregion

        #region Свойства

        #region Основные

        /// <summary>
        /// Объект окружения журнала, задает соответствие представлению документа 
        /// объектам HB
        /// </summary>
        public HBLogEnviroment LogEnviroment { get; private set; }

        /// <summary>
        /// Модули представления в дереве
        /// </summary>
        public ObservableCollection<LogsTreeViewHelper> LogsTree { get; set; }

        /// <summary>
        /// Объекты настройки состава колонок выводимых в журнал
        /// </summary>
        public ObservableCollection<SelectPropertyHelper> SettingsView { get; set; }
        
        /// <summary>
        /// Заголовок для выбранных полей
        /// </summary>
        public string ShowFieldsSelected
        {
            get
            {
                // Example: with Date and Time ticked, the header reads "Date, Time", using each
                // column's Name. With nothing ticked it is an empty string.
                return String.Join(", ",
                              SettingsView.Where(sv => sv.IsSelected).
                                           Select(sv => sv.Name));
}
        }

        /// <summary>
        /// Выделение в представлении текста
        /// </summary>
        public SelectionHelper Selection
        {
            get { return _selection; }
            set
            {
                _selection = value;
                OnPropertyChanged(() => Selection);
                // ActiveSelection follows Selection only while the main pane is the active one.
                if(IsActiveAll)
                {
                    OnPropertyChanged(() => ActiveSelection);
                }
            }
        }

        /// <summary>
        /// Есть ли изменения в представлении
        /// </summary>
        public bool HazChangesList
        {
            get
            {
                var res = false;
                // True when any group has uncommitted changes, when the time slider has moved from
                // its committed values, or when any top-level search has pending changes. The
                // Apply and Cancel commands use it to decide whether they are enabled.
                res = LogsTree != null && LogsTree.Any(r => r.HazChanges(true));

                if (!res)
                {
                    // The backing fields are compared directly against the values saved by
                    // CreateLogsDocument.
                    res = _dtHigherValue != _dtHigherValueOld;
                }
                if (!res)
                {
                    res = _dtLowerValue != _dtLowerValueOld;
                }

                if (!res && SearchesInfo != null)
                {
                    // Only direct items of SearchesInfo are checked. Nested searches are not
                    // visited here.
                    res = SearchesInfo.Cast<SearchInfo>().Any(info => info.HasChangesList);
                }
                
                return res;
            }
        }
        #endregion

        #region Контроллы панельки сверху

        /// <summary>
        /// Список со значениями ищем
        /// </summary>
        private string[] _brokerOrdersId { get; set; }

        /// <summary>
        /// Список со значениями ищем
        /// </summary>
        public IEnumerable<string> BrokerOrdersId
        {
            get { return _brokerOrdersId; }
        }

        private string _selectedBrokerOrderId;
        /// <summary>
        /// Выбранное значение ищем
        /// </summary>
        public string SelectedBrokerOrderId
        {
            get { return _selectedBrokerOrderId; }
            set
            {
                _selectedBrokerOrderId = value;
                OnPropertyChanged(() => SelectedBrokerOrderId);
            }
        }

        #region Основной журнал

        /// <summary>
        /// Список со значениями лога
        /// </summary>
        private int[] _mcOrdersId { get; set; }

        /// <summary>
        /// Список со значениями лога
        /// </summary>
        public IEnumerable<int> MCOrdersId
        {
            get { return _mcOrdersId; }
        }

        private int _selectedMCOrderId;
        /// <summary>
        /// Выбранное значение лога
        /// </summary>
        public int SelectedMCOrderId
        {
            get { return _selectedMCOrderId; }
            set
            {
                _selectedMCOrderId = value;
                OnPropertyChanged(() => SelectedMCOrderId);
            }
        }

        /// <summary>
        /// Модули представления
        /// </summary>
        private LogsTreeViewHelper[] _modules { get; set; }

        /// <summary>
        /// Выделенные модули
        /// </summary>
        private LogsTreeViewHelper[] _selectedModules { get; set; }

        /// <summary>
        /// Видимые в данный момент модули
        /// </summary>
        public IEnumerable<LogsTreeViewHelper> ViewModules
        {
            get
            {
                // The array of ticked nodes used by the last ApplyChanges. It is null until the
                // first rebuild and after a new session clears it.
                return _selectedModules;
            }
        }

        /// <summary>
        /// Видимые в данный момент журналы
        /// </summary>
        public string ViewLogsSelected
        {
            get
            {
                // Groups whose IsSelected is null (the mixed state) are listed as well as the
                // ticked ones. Their own texts are joined with ", ", and the result is empty when
                // nothing qualifies.
                if (LogsTree != null)
                {
                    //Только выбранные
                    var logs = LogsTree.Where(l => l.IsSelected == null ||
                        (l.IsSelected != null &&
                        l.IsSelected.Value));
                    if (logs.Any())
                    {
                        return String.Join(", ", logs.Select(l => l.ViewLogsSelected));
                    }
                }
                return "";
            }
        }
        #endregion

        #region Область показа журнала
        /// <summary>
        /// Максимальная дата
        /// </summary>
        public DateTime DTMax
        {
            get { return _dtMax; }
            set
            {
                _dtMax = value;
                OnPropertyChanged(() => DTMax);
                // MaxHours depends on both ends of the range, so it is raised from both setters.
                OnPropertyChanged(() => MaxHours);
            }
        }
        private DateTime _dtMax;

        /// <summary>
        /// Минимальная дата
        /// </summary>
        public DateTime DTMin
        {
            get { return _dtMin; }
            set
            {
                _dtMin = value;
                OnPropertyChanged(() => DTMin);
                OnPropertyChanged(() => MaxHours);
            }
        }
        private DateTime _dtMin;

        /// <summary>
        /// Нижний предел отображаемого представления по времени
        /// </summary>
        public DateTime DTRangeMin
        {
            get
            {
                // Counts back from DTMax by the hours between the lower slider value and the top.
                // MaxHours is rounded up, so the result can fall before DTMin and is clamped to
                // it. Example: DTMin 08:00, DTMax 12:30, MaxHours 5 and lower value 0 give 07:30,
                // which is shown as 08:00.
                var res = DTMax.AddHours((MaxHours - DTLowerValue) * -1);

                return res < DTMin ? DTMin : res;
            }
        }

        /// <summary>
        /// Верхний предел отображаемого представления по времени
        /// </summary>
        public DateTime DTRangeMax
        {
            get
            {
                // Counts back from DTMax by the hours above the higher slider value, with no
                // clamp. Example: MaxHours 5 and higher value 4 give DTMax minus one hour.
                return DTMax.AddHours((MaxHours - DTHigherValue) * -1);
            }
        }

        /// <summary>
        /// Количество часов видимых в текущий момент времени в указателе
        /// </summary>
        public int RangeHours
        {
            get
            {
                return DTHigherValue - DTLowerValue;
            }
        }

        /// <summary>
        /// Количество часов в индикаторе
        /// </summary>
        public int MaxHours
        {
            get
            {
                // The span is rounded up to whole hours, so a partial hour still gets its own
                // slider step. Example: 4.5 hours gives 5. An empty or reversed range gives 0.
                return DTMax > DTMin
                           ? (int)Math.Ceiling((DTMax - DTMin).TotalHours)
                           : 0;
            }
        }

        /// <summary>
        /// Верхнее значение отображения времени
        /// </summary>
        public int DTHigherValue
        {
            get
            {
                return _dtHigherValue;
            }
            set
            {
                // No clamp against DTLowerValue or MaxHours here. The setter stores the value and
                // raises the range, width and change flags that depend on it.
                _dtHigherValue = value;
                OnPropertyChanged(() => DTHigherValue);
                OnPropertyChanged(() => DTRangeMax);
                OnPropertyChanged(() => RangeHours);
                OnPropertyChanged(() => HazChangesList);
            }
        }
        private int _dtHigherValue;
        /// <summary>
        /// Committed higher slider value, set in CreateLogsDocument. CancelChanges restores it and
        /// HazChangesList compares against it.
        /// </summary>
        private int _dtHigherValueOld;

        /// <summary>
        /// Нижнее значение отображения времени
        /// </summary>
        public int DTLowerValue
        {
            get
            {
                return _dtLowerValue;
            }
            set
            {
                _dtLowerValue = value;
                OnPropertyChanged(() => DTLowerValue);
                OnPropertyChanged(() => DTRangeMin);
                OnPropertyChanged(() => RangeHours);
                OnPropertyChanged(() => HazChangesList);
            }
        }
        private int _dtLowerValue;
        /// <summary>
        /// Committed lower slider value, used the same way as _dtHigherValueOld.
        /// </summary>
        private int _dtLowerValueOld;

        /// <summary>
        /// Отображаемая часть журнала
        /// </summary>
        public LineInfo[] LInfoView
        {
            get { return _lInfoView; }
            private set
            {
                // Fills can assign this from a worker thread, so the assignment goes through
                // ActionSafe before change notifications are raised.
                ActionSafe(() =>
                {
                    _lInfoView = value;
                });
                OnPropertyChanged(() => LInfoView);
                if(IsActiveAll)
                {
                    OnPropertyChanged(() => ActiveLInfoView);
                }
            }
        }
        private LineInfo[] _lInfoView;

        /// <summary>
        /// Высота видимой области журнала в кол. строках
        /// </summary>
        public int CountViewLines
        {
            get { return _countViewLines; }
            set
            {
                _countViewLines = value;
                OnPropertyChanged(() => CountViewLines);
                OnPropertyChanged(() => CountLines);
                // When the view resizes the main pane, it is refilled for the new height, but not
                // while ApplyChanges is rebuilding.
                if(isDockInit)
                {
                    FillLines();
                }
            }
        }

        /// <summary>
        /// Общее количество строк во всех выбранных журналах
        /// </summary>
        public decimal CountLinesAll
        {
            get { return _countLinesAll; }
            set
            {
                _countLinesAll = value;
                OnPropertyChanged(() => CountLinesAll);

                // Re-assigns LinePos to itself so the current position is clamped into the new
                // scroll range. Example: with 50 visible lines, LinePos 99 and a new total of
                // 2000, CountLines becomes 19.5 and LinePos becomes 19.5.
                LinePos = LinePos;

                OnPropertyChanged(() => CountLines);
            }
        }

        /// <summary>
        /// Текущая строка в полном списке строк
        /// </summary>
        public double LinePos
        {
            get { return _linePos; }
            set
            {
                // Clamped to between 0 and CountLines. Example: CountLines 10 and a value of 12
                // store 10, while −1 stores 0.
                if (value < 0)
                {
                    _linePos = 0;
                }
                else if (value > CountLines)
                {
                    _linePos = CountLines;
                }
                else
                {
                    _linePos = value;
                }

                OnPropertyChanged(() => LinePos);

                if(isDockInit)
                {
                    FillLines();
                }
            }
        }
        private double _linePos;

        /// <summary>
        /// True outside ApplyChanges. While it is false, the LinePos and CountViewLines setters do
        /// not start fills.
        /// </summary>
        private bool isDockInit;

        /// <summary>
        /// Производить ли заполнение журнала синхронно.  
        /// </summary>
        public bool IsFillSync
        {
            get { return _isFillSync; }
            set
            {
                _isFillSync = value;
                OnPropertyChanged(() => IsFillSync);
            }
        }
        private bool _isFillSync;
        
        /// <summary>
        /// Количество строчек в перемотке
        /// </summary>
        public double CountLines
        {
            get
            {
                // Scroll range in hundreds of lines: the lines that do not fit on screen, divided
                // by 100 and never below 0. Example: 1050 lines with 50 visible give 10.0, and a
                // total under the visible height gives 0.
                var res = (double)((CountLinesAll - CountViewLines) / 100);
                if (res < 0) res = 0;
                return res;
            }
        }
        #endregion

        #region Статусная строка и прочее

        /// <summary>
        /// Сообщение в строке состояния
        /// </summary>
        public string StatusBar
        {
            get { return _statusBar; }
            set
            {
                _statusBar = value;
                OnPropertyChanged(() => StatusBar);
            }
        }
        private string _statusBar;

        /// <summary>
        /// Показывать ли только строки с кодами
        /// </summary>
        public bool ShowCodesOnly
        {
            get { return _showCodesOnly; }
            set
            {
                _showCodesOnly = value;
                OnPropertyChanged(() => ShowCodesOnly);
                // Switching the mode rebuilds both panes and clears their selections, because the
                // main filter and the merged search filter both change.
                ApplyChanges(true);
                ApplyChangesSearch(true);
            }
        }
        private bool _showCodesOnly;

        /// <summary>
        /// Есть ли включенные фильтры
        /// </summary>
        public bool IsFilterAllow
        {
            get
            {
                // True when either pane currently reads through a filter.
                return _filterView != null || _filterViewSearch != null;
            }
        }

        /// <summary>
        /// Показывать записи как они есть или как они объеденены
        /// в треде с таким же code
        /// </summary>
        public bool IsViewRealLine
        {
            get { return _isViewRealLine; }
            set
            {
                _isViewRealLine = value;
                OnPropertyChanged(() => IsViewRealLine);

                // Both panes are refilled, because filtered reads pass the module list only when
                // this is on.
                FillLines();
                FillLinesSearch();
            }
        }
        private bool _isViewRealLine;

        /// <summary>
        /// Set в этот объект результат <see cref="HBUtility.Rand"/> для текущего запроса.<para/>
        /// По выполнению запроса проверяется его равенство с 
        /// объектом <see cref="CallIdSearch"/> созданным во время запуска фоновой задачи.
        /// Если равны - обновляется представление поиска,
        /// если различаются - значит был запущен новый поиск и 
        /// представление перестали соответсвовать искомой фразе.<para/>
        /// Применять обязательно в методе асинхронного поиска.
        /// </summary>
        public uint CallIdSearch { get; set; }

        /// <summary>
        /// Полная перезагрузка интерфейса
        /// </summary>
        public bool IsWaitLongOperation
        {
            get
            {
                return _isWaitLongOperation;
            }
            set
            {
                _isWaitLongOperation = value;
                OnPropertyChanged(() => IsWaitLongOperation);
                // Set from export Tasks. IsWaitAnyLongOperation is raised along with it, so the
                // combined indicator stays current.
                OnPropertyChanged(() => IsWaitAnyLongOperation);
            }
        }
        private bool _isWaitLongOperation;

        /// <summary>
        /// Показыват ли бегунка ожидания при загрузке поиска
        /// </summary>
        public bool IsWaitSearchOperation
        {
            get
            {
                return _isWaitSearchOperation;
            }
            set
            {
                _isWaitSearchOperation = value;
                OnPropertyChanged(() => IsWaitSearchOperation);
                OnPropertyChanged(() => IsWaitAnyLongOperation);
            }
        }
        private bool _isWaitSearchOperation;
        
        /// <summary>
        /// Реальная перезагрузка интерфейса
        /// </summary>
        public bool IsWaitAnyLongOperation
        {
            get
            {
                // True while an export runs or a search is loading.
                return IsWaitLongOperation || IsWaitSearchOperation;
            }
        }
        #endregion

        #region Контроллы панельки снизу
        #region Свойства для поиска
        /// <summary>
        /// Видимость панели поиска
        /// </summary>
        public bool IsVisibleSearchPanel
        {
            get { return _isVisibleSearchPanel; }
            set
            {
                _isVisibleSearchPanel = value;
                OnPropertyChanged(() => IsVisibleSearchPanel);
                // Hiding the search panel makes the main pane active again, so the active lines
                // and selection switch back to it.
                if(!value)
                {
                    ActiveType = ETextViewActiveType.All;
                }
            }
        }
        private bool _isVisibleSearchPanel;

        /// <summary>
        /// Высота панели поиска
        /// </summary>
        public double SearchPanelHeight
        {
            get { return _searchPanelHeight; }
            set
            {
                _searchPanelHeight = value;
                OnPropertyChanged(() => SearchPanelHeight);
            }
        }
        /// <summary>
        /// Видимость дока структуры окна поиска
        /// </summary>
        public bool IsVisibleStructPanel
        {
            get { return _isVisibleStructPanel; }
            set
            {
                _isVisibleStructPanel = value;
                OnPropertyChanged(() => IsVisibleStructPanel);
            }
        }
        private bool _isVisibleStructPanel;

        /// <summary>
        /// Ширина дока структуры окна поиска
        /// </summary>
        public double StuctPanelWidth
        {
            get { return _stuctPanelWidth; }
            set
            {
                _stuctPanelWidth = value;
                OnPropertyChanged(() => StuctPanelWidth);
            }
        }

        /// <summary>
        /// Список с искомыми объоктами
        /// </summary>
        public ObservableCollection<SearchInfo> SearchesInfo { get; set; }

        private SearchInfo _selectedSearchInfo;
        /// <summary>
        /// Текущий полнотекстовый поиск
        /// </summary>
        public SearchInfo SelectedSearchInfo
        {
            get { return _selectedSearchInfo; }
            set
            {
                _selectedSearchInfo = value;
                // A selected search copies its applied text into SearchText and shows the search
                // panel. Clearing the selection empties the text. The option properties are raised
                // at the end because their getters read from the selected search.
                if (value != null)
                {
                    SearchText = value.ApplyedSearchText;
                    IsVisibleSearchPanel = true;
                }
                else
                {
                    // Writes the field directly, then raises SearchText by hand.
                    if(!string.IsNullOrEmpty(_searchText)) _searchText = "";
                    OnPropertyChanged(() => SearchText);
                }
                OnPropertyChanged(() => SelectedSearchInfo);
                OnPropertyChanged(() => ViewSelectedSearchInfo);

                // IsRegister, IsMatchWhole and IsRegex forward to the selected search, so their
                // bindings must refresh whenever it changes.
                OnPropertyChanged(() => IsRegister);
                OnPropertyChanged(() => IsMatchWhole);
                OnPropertyChanged(() => IsRegex);
            }
        }
        
        /// <summary>
        /// Выделение в представлении текста для поиска
        /// </summary>
        public SelectionHelper SelectionSearch
        {
            get { return _selectionSearch; }
            set
            {
                _selectionSearch = value;
                OnPropertyChanged(() => SelectionSearch);
                if (IsActiveSearch)
                {
                    OnPropertyChanged(() => ActiveSelection);
                }
            }
        }

        /// <summary>
        /// Поисковый запрос
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                OnPropertyChanged(() => SearchText);
            }
        }

        /// <summary>
        /// Учитывать ли регистр
        /// </summary>
        public bool IsRegister
        {
            get
            {
                // While a search is selected, its own option is shown and edited. The local field
                // is also kept, so the last value carries over to the next new search.
                if(SelectedSearchInfo != null)
                {
                    return SelectedSearchInfo.IsRegister;
                }
                return _isRegister;
            }
            set
            {
                if (SelectedSearchInfo != null)
                {
                    SelectedSearchInfo.IsRegister = value;
                }
                // Always stored locally as well, so ApplySearchCommand can copy it into a new
                // SearchInfo.
                _isRegister = value;
                OnPropertyChanged(() => IsRegister);
            }
        }
        private bool _isRegister;

        /// <summary>
        /// Построчное соответствие
        /// </summary>
        public bool IsMatchWhole
        {
            get
            {
                // Forwards to the selected search in the same way as IsRegister.
                if (SelectedSearchInfo != null)
                {
                    return SelectedSearchInfo.IsMatchWhole;
                }
                return _isMatchWhole;
            }
            set
            {
                if (SelectedSearchInfo != null)
                {
                    SelectedSearchInfo.IsMatchWhole = value;
                }
                _isMatchWhole = value;
                OnPropertyChanged(() => IsMatchWhole);
            }
        }
        private bool _isMatchWhole;

        /// <summary>
        /// Регулярное выражение для поиска
        /// </summary>
        public bool IsRegex
        {
            get
            {
                if (SelectedSearchInfo != null)
                {
                    return SelectedSearchInfo.IsRegex;
                }
                return _isRegex;
            }
            set
            {
                if (SelectedSearchInfo != null)
                {
                    SelectedSearchInfo.IsRegex = value;
                }
                _isRegex = value;
                OnPropertyChanged(() => IsRegex);
            }
        }
        private bool _isRegex;

        /// <summary>
        /// Строка для представления выбраного поиска
        /// </summary>
        public string ViewSelectedSearchInfo
        {
            get
            {
                // Resources.NotSearch stands in for the search description when none is selected.
                return SelectedSearchInfo == null
                           ? Resources.NotSearch
                           : SelectedSearchInfo.ViewSearchInfo;
            }
        }

        #endregion

        /// <summary>
        /// Отображаемая часть журнала поиска
        /// </summary>
        public LineInfo[] LInfoViewSearch
        {
            get { return _lInfoViewSearch; }
            private set
            {
                ActionSafe(() =>
                {
                    _lInfoViewSearch = value;
                });
                OnPropertyChanged(() => LInfoViewSearch);
                // ActiveLInfoView follows the search lines only while the search pane is the
                // active one.
                if (IsActiveSearch)
                {
                    OnPropertyChanged(() => ActiveLInfoView);
                }
            }
        }
        private LineInfo[] _lInfoViewSearch;

        /// <summary>
        /// Высота видимой области журнала в кол. строках
        /// </summary>
        public int CountViewLinesSearch
        {
            get { return _countViewLinesSearch; }
            set
            {
                _countViewLinesSearch = value;
                OnPropertyChanged(() => CountViewLinesSearch);
                OnPropertyChanged(() => CountLinesSearch);
                if(isDockInitSearch)
                {
                    FillLinesSearch();
                }
            }
        }

        /// <summary>
        /// Общее количество строк во всех выбранных журналах
        /// </summary>
        public decimal CountLinesAllSearch
        {
            get { return _countLinesAllSearch; }
            set
            {
                _countLinesAllSearch = value;
                OnPropertyChanged(() => CountLinesAllSearch);

                // Re-clamps the search position into the new range, in the same way CountLinesAll
                // does for LinePos.
                LinePosSearch = LinePosSearch;
                OnPropertyChanged(() => CountLinesSearch);
            }
        }

        /// <summary>
        /// Текущая строка в полном списке строк
        /// </summary>
        public double LinePosSearch
        {
            get { return _linePosSearch; }
            set
            {
                // Clamped to between 0 and CountLinesSearch. The search pane is refilled only when
                // isDockInitSearch is set.
                if (value < 0)
                {
                    _linePosSearch = 0;
                }
                else if (value > CountLinesSearch)
                {
                    _linePosSearch = CountLinesSearch;
                }
                else
                {
                    _linePosSearch = value;
                }

                OnPropertyChanged(() => LinePosSearch);

                if(isDockInitSearch)
                {
                    FillLinesSearch();
                }
            }
        }
        private double _linePosSearch;

        /// <summary>
        /// False while ApplyChangesSearch rebuilds the search pane, and also after a rebuild that
        /// only started an unrun search.
        /// </summary>
        private bool isDockInitSearch;

        /// <summary>
        /// Производить ли заполнение журнала синхронно.  
        /// </summary>
        public bool IsFillSyncSearch
        {
            get { return _isFillSyncSearch; }
            set
            {
                _isFillSyncSearch = value;
                OnPropertyChanged(() => IsFillSyncSearch);
            }
        }
        private bool _isFillSyncSearch;

        /// <summary>
        /// Количество строчек в перемотке
        /// </summary>
        public double CountLinesSearch
        {
            get
            {
                // Same formula as CountLines, using the search totals. Example: 80 hits with 30
                // visible lines give 0.5.
                var res = (double)((CountLinesAllSearch - CountViewLinesSearch) / 100);
                if (res < 0) res = 0;
                return res;
            }
        }

        /// <summary>
        /// Сообщение в строке состояния
        /// </summary>
        public string StatusBarSearch
        {
            get { return _statusBarSearch; }
            set
            {
                _statusBarSearch = value;
                OnPropertyChanged(() => StatusBarSearch);
            }
        }
        private string _statusBarSearch;

        /// <summary>
        /// Разделять ли строки на заголовки коллекций и сами строки коллекции
        /// </summary>
        public bool IsLineBreakCollections
        {
            get { return _isLineBreakCollections; }
            set
            {
                _isLineBreakCollections = value;
                OnPropertyChanged(() => IsLineBreakCollections);
            }
        }
        private bool _isLineBreakCollections;

        /// <summary>
        /// Разделять ли строки на заголовки сложных свойств 
        /// и свойства внутри них
        /// </summary>
        public bool IsLineBreakFields
        {
            get { return _isLineBreakFields; }
            set
            {
                _isLineBreakFields = value;
                OnPropertyChanged(() => IsLineBreakFields);
            }
        }
        private bool _isLineBreakFields;

        /// <summary>
        /// Тип активного представления таблицы журнала
        /// </summary>
        public ETextViewActiveType ActiveType
        {
            get { return _activeType; }
            set
            {
                // Notifications are raised only on a real change. Both active flags and both
                // active views depend on this value.
                if (_activeType != value)
                {
                    _activeType = value;
                    OnPropertyChanged(() => ActiveType);
                    OnPropertyChanged(() => IsActiveAll);
                    OnPropertyChanged(() => IsActiveSearch);
                    OnPropertyChanged(() => ActiveLInfoView);
                    OnPropertyChanged(() => ActiveSelection);
                }
            }
        }
        private ETextViewActiveType _activeType;

        /// <summary>
        /// Текущее отображаемое представление журнала
        /// </summary>
        public bool IsActiveAll
        {
            get { return ActiveType == ETextViewActiveType.All; }
            // Only true switches the pane, and false is ignored. Two bound controls can then act
            // as a pair without the one being cleared resetting the type.
            set { if (value) ActiveType = ETextViewActiveType.All; }
        }

        /// <summary>
        /// Текущее отображаемое представление журнала
        /// </summary>
        public bool IsActiveSearch
        {
            get { return ActiveType == ETextViewActiveType.Search; }
            set { 
                // Same rule as IsActiveAll: only true changes the active type.
                if(value) ActiveType = ETextViewActiveType.Search; }
        }

        /// <summary>
        /// Текущее отображаемое выделение текста
        /// </summary>
        public SelectionHelper ActiveSelection
        {
            get
            {
                // Any value other than Search falls back to the main pane's selection.
                switch (ActiveType)
                {
                    case ETextViewActiveType.Search:
                        return SelectionSearch;
                    default:
                        return Selection;
                }
            }
        }

        /// <summary>
        /// Текущее отображаемое представление журнала
        /// </summary>
        public LineInfo[] ActiveLInfoView
        {
            get
            {
                // Any value other than Search falls back to the main pane's lines.
                switch (ActiveType)
                {
                    case ETextViewActiveType.Search:
                        return LInfoViewSearch;
                    default:
                        return LInfoView;
                }
            }
        }
        #endregion
        #endregion

        #endregion

        #region Основные команды

        #region Команды для основного журнала
        /// <summary>
        /// Выделить все журналы при выводе
        /// </summary>
        public ICommand SelectListCommand
        {
            // Each get returns a new command wrapping SelectList, and the command parameter is
            // passed through unchanged.
            get { return new BaseCommand(SelectList); }
        }
        #endregion

        #region Команды для поиска
        /// <summary>
        /// Команда переключения видимости панели поиска
        /// </summary>
        public ICommand ApplySearchCommand
        {
            get
            {
                return new BaseCommand(
                    p =>
                        {
                            // A new search id makes search fills that are still running drop their
                            // results.
                            CallIdSearch = (uint) HBUtility.Rand.Next(0, Int32.MaxValue);

                            // Clears the search wait indicator before anything else runs.
                            IsWaitSearchOperation = false;
                            
                            // Blank text clears the selected search and empties the search pane.
                            // When no search is selected, there is nothing to do.
                            if(string.IsNullOrWhiteSpace(SearchText))
                            {
                                if(SelectedSearchInfo != null)
                                {
                                    SelectedSearchInfo = null;
                                    ApplyChangesSearch(true);
                                }
                                return;
                            }

                            
                            // Any non-blank search opens the search panel.
                            if (!IsVisibleSearchPanel) IsVisibleSearchPanel = true;
                            //Нужен ликлон предыдущего выполняемого(на момент нажатия) поиска
                            bool isCloneCur = true;
                            //Если параметр команды не задан, то true
                            if (p != null)
                            {
                                // The parameter chooses where a new search goes. No parameter
                                // means true, so the search is placed at the top level. Because
                                // bool.TryParse yields false on failure, text that is neither true
                                // nor false makes the search a child of the selected one.
                                bool.TryParse(p.ToString(), out isCloneCur);
                            }

                            var info = SelectedSearchInfo;
                            // The selected search is reused when its applied text already equals
                            // SearchText and it is either top-level or a child request. It is
                            // re-run only if its options have pending changes.
                            if (info != null && 
                                info.ApplyedSearchText.Equals(SearchText) &&
                                    ( !info.HasParent || 
                                    (info.HasParent && !isCloneCur)))
                            {
                                if (info.HasChangesList)
                                {
                                    info.ApplySearchCommand.Execute(null);
                                }
                                return;
                            }

                            // A child request looks for a direct child with the same text and
                            // creates one under the selected search if none exists. Example: with
                            // "error" selected, typing "timeout" with parameter "False" adds
                            // "timeout" under "error".
                            if (info != null && !isCloneCur)
                            {
                                //Ищем среди детей
                                info = info.HasChildren
                                           ? Enumerable.Cast<SearchInfo>(info.Children)
                                                       .SingleOrDefault(
                                                           r => r.ViewNameSearchText.Equals(SearchText))
                                           : null;

                                // A new child takes the current option values. The parent's
                                // pending edits are then reverted, so it keeps its applied
                                // options.
                                if(info == null)
                                {
                                    info = new SearchInfo(this)
                                    {
                                        SearchText = SearchText,
                                        IsRegister = IsRegister,
                                        IsMatchWhole = IsMatchWhole,
                                        IsRegex = IsRegex,
                                    };
                                    SelectedSearchInfo.AddChild(info);
                                    SelectedSearchInfo.CancelChanges(false);
                                }
                            }
                            else
                            {
                                // A top-level request looks among top-level searches with the same
                                // text. A new search is put first in the list, and the selected
                                // search's pending edits are reverted.
                                info = SearchesInfo.SingleOrDefault(
                                    r => r.ViewNameSearchText.Equals(SearchText));

                                if(info == null)
                                {
                                    info = new SearchInfo(this)
                                               {
                                                   SearchText = SearchText,
                                                   IsRegister = IsRegister,
                                                   IsMatchWhole = IsMatchWhole,
                                                   IsRegex = IsRegex,
                                               };
                                    // Inserted at index 0, so the newest top-level search appears
                                    // at the head of the list.
                                    SearchesInfo.Insert(0, info);
                                    if (SelectedSearchInfo != null)
                                    {
                                        SelectedSearchInfo.CancelChanges(false);
                                    }
                                }
                            }
                            // Runs the found or new search through its own command.
                            info.ApplySearchCommand.Execute(null);
                        });
            }
        }
        /// <summary>
        /// Команда скрытия панели поиска
        /// </summary>
        public ICommand HideSearchPanelCommand
        {
            get
            {
                // Enabled only while the search panel is visible.
                return new BaseCommand(
                    () => { IsVisibleSearchPanel = false; },
                    () => IsVisibleSearchPanel);
            }
        }

        /// <summary>
        /// Команда скрытия панели структуры
        /// </summary>
        public ICommand HideStructPanelCommand
        {
            get
            {
                return new BaseCommand(
                    () => { IsVisibleStructPanel = false; },
                    () => IsVisibleStructPanel);
            }
        }

        /// <summary>
        /// Команда перехода на текущий журнал 
        /// </summary>
        public ICommand GoToLineCommand
        {
            // The parameter must be a LineInfo, and GoToLine ignores anything else.
            get { return new BaseCommand(GoToLine); }
        }
        #endregion

        #region Команды общего назначения

        /// <summary>
        /// Команда на копирование части журнала в буфер обмена
        /// </summary>
        public ICommand CopyToBufferCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    // A parameter that is not a CopyParameters is replaced by
                    // default(CopyParameters). The main pane's selection and filter are used.
                    CopyToBuffer(x is CopyParameters
                                     ? (CopyParameters)x
                                     : default(CopyParameters),
                                 Selection,
                                 _filterView);
                });
            }
        }

        public ICommand CopyToBufferSearchCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    // Same as CopyToBufferCommand, but copies from the search pane's selection and
                    // filter.
                    CopyToBuffer(x is CopyParameters
                                     ? (CopyParameters)x
                                     : default(CopyParameters),
                                 SelectionSearch,
                                 _filterViewSearch);
                });
            }
        }

        /// <summary>
        /// Команда на сохранение представления журнала в файл
        /// </summary>
        public ICommand SaveToFileCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    // The parameter becomes the dialog owner, or null if it is not a Window. Lines
                    // are read through the main pane's filter.
                    SaveToFile(x as Window, _filterView);
                });
            }
        }

        public ICommand SaveToFileSearchCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    // Exports the search pane by passing its filter instead of the main one.
                    SaveToFile(x as Window, _filterViewSearch);
                });
            }
        }

        /// <summary>
        /// Переупаковка текущего журнала в файлы для загрузки в базу
        /// </summary>
        public ICommand ReSaveToFileFormatCommand
        {
            // The parameter becomes the owner of the folder dialog, or null if it is not a Window.
            get { return new BaseCommand(x => ReSaveToFileFormat(x as Window)); }
        }

        /// <summary>
        /// Команда на применение/сохранение изменений над отображаемым
        /// журналом в окне
        /// </summary>
        public ICommand ApplyChangesCommand
        {
            get
            {
                return new BaseCommand(
                    () =>
                    {
                        // False keeps both selections while the pending group, range and search
                        // changes are committed and redrawn.
                        ApplyChanges(false);
                        ApplyChangesSearch(false);
                    },
                    () => HazChangesList);
            }
        }

        /// <summary>
        /// Команда на отмену изменений над отображаемым журналом в окне
        /// </summary>
        public ICommand CancelChangesCommand
        {
            // Enabled only when HazChangesList reports something to revert.
            get { return new BaseCommand(() => { CancelChanges(); }, () => HazChangesList); }
        }

        #endregion

        #endregion

    }
}
