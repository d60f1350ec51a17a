/*
 * Holds the edits of one history-loading task for a WPF window. The constructor copies an
 * HlTaskSettings into bindable properties: instruments, per-feed settings, data range and schedule
 * check lists. The window's bindings and commands then change those properties, and Apply runs
 * Validate and then ApplyToTask to write them back into the same Task object. The caller supplies
 * the other tasks' names through NamesInUse and the busy symbols through SymbolsInUse; until then
 * the duplicate checks find nothing. The nested HlFieldItem rows read the owner's current
 * selection, so the list must set SymbolsSelected for the data-kind check boxes to act.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ASCIIExportSchedulerDialogs.Models;
using ASCIIExportSchedulerLib;
using BrineLia;
using HistoryLoaderLib;
using HistoryLoaderShedulerLib;
using TaskSchedulerLib.EnumTypes;
using TaskSchedulerLib.Interfaces;
using TsBaseEnums;
using WPFControls;

namespace HistoryLoaderDialogs
{
    /// <summary>
    /// The model of the edit-task window: the instruments and the data kinds to load, the data
    /// range, the data feeds' settings and (for a scheduled task) the schedule. The edits stay here
    /// until CheckApply accepts them and writes them into Task.
    /// </summary>
    public class HlEditTaskModelView : BaseViewModel
    {
        /// <summary>
        /// Null when a new task is being added; MVTitle then says "add" and IsRunned is always
        /// false.
        /// </summary>
        private readonly HlTaskItem _taskItem;
        /// <summary>
        /// Stays empty until NamesInUse is called, so Validate's duplicate-name check can't fail
        /// before that.
        /// </summary>
        private string[] _namesInUse = new string[0];
        /// <summary>
        /// Null until the list binds its selection; SelectedSymbols reads null as no selection.
        /// </summary>
        private IList _symbolsSelected;
        private bool _wasChanged;

        #region ctor

        /// <summary>
        /// A new scheduled task.
        /// </summary>
        public HlEditTaskModelView(long parent)
            : this(parent, null, new HlTaskSettings(""), true)
        {
        }

        /// <summary>
        /// The values are copied one by one, so Task itself is untouched until ApplyToTask runs.
        /// </summary>
        public HlEditTaskModelView(long parent, HlTaskItem taskItem, HlTaskSettings task, bool callFromScheduler)
            : base(parent)
        {
            _taskItem = taskItem;
            Task = task;
            // Kept as loaded so NamesInUse can leave the task's own name out even after MVTaskName
            // is edited.
            PrevTaskName = task.TaskName;
            CallFromScheduler = callFromScheduler;
            // Starts equal to CallFromScheduler but can be set from outside; it alone decides
            // whether Validate checks the schedule lists and ApplyToTask writes the schedule.
            ShowSchedulerSettings = callFromScheduler;

            MVTaskName = task.TaskName;
            Symbols = new HlSymbolListItems();
            foreach (var instrument in task.Instruments)
                Symbols.Add(new HlSymbolItem(instrument));
            // Fields is used as a bit mask, so each TagHistoryFields value except All becomes one
            // check box tested as a bit.
            FieldItems = Enum.GetValues(typeof(TagHistoryFields)).Cast<TagHistoryFields>()
                .Where(f => f != TagHistoryFields.All).Select(f => new HlFieldItem(this, f)).ToList();
            DataFeeds = new HlDataFeedListItems();
            // One row per distinct feed among the task's instruments, with its saved settings when
            // DataFeedsSettings has them and the item's defaults otherwise; a saved feed with no
            // instrument gets no row, and ApplyToTask then drops it.
            foreach (var feed in task.Instruments.Select(i => i.DataFeedName).Distinct())
            {
                HlDataFeedSettings settings;
                DataFeeds.Add(task.DataFeedsSettings.TryGetValue(feed, out settings)
                    ? new HlDataFeedItem(feed, settings) : new HlDataFeedItem(feed));
            }

            IsTimesBack = task.IntervalType == HlIntervalType.TimesBack;
            CountTimes = task.CountTimes;
            // Nothing is shown as DaysBack so that the combo, which offers only the three
            // TimesBackValues, has a selection.
            TimesBack = task.TimesBack == HlTimesBack.Nothing ? HlTimesBack.DaysBack : task.TimesBack;
            FromTime = task.FromTime;
            FixedFromTime = task.FixedFromTime;
            StartDate = task.Interval.StartDate;
            FinishDate = task.Interval.FinishDate;
            FixedEndOfInterval = task.FixedEndOfInterval;
            TimeZone = task.TimeZone;
            EraseOldData = task.EraseOldData;
            EraceOnlyRequest = task.EraceOnlyRequest;

            // A plain numeric cast; ApplyToTask casts back the same way, so TypeScheduler and
            // TaskPeriodTypes must keep the same values.
            TypeScheduler = (TypeScheduler)task.PeriodType;
            // Every option other than DayOfWeek is shown as Days.
            TypeMonthScheduler = task.MonthDaysOption == eMonthlyDaysOption.DayOfWeek ? TypeMonthScheduler.On : TypeMonthScheduler.Days;
            StartTime = task.FirstRun;
            // A stored RecurEvery of 0 or less is shown as 1.
            CountRecur = Math.Max(1, task.RecurEvery);
            IsEnableScheduler = task.IsEnabled;
            IsSynchronizeTimeZone = task.SynchronizeTimeZones;
            // A monthly task keeps its weekdays in DaysOfWeekForMonth, other types in DaysOfWeek;
            // both feed the one DaysSelect list, and ApplyToTask splits them again by type.
            var days = TypeScheduler == TypeScheduler.Monthly ? task.DaysOfWeekForMonth : task.DaysOfWeek;
            // The casts through short assume each UI enum shares its numeric values with the
            // matching task enum.
            DaysSelect = Enum.GetValues(typeof(TypeDays)).Cast<TypeDays>()
                .Select(d => new DaySelectNotify(d, days.Contains((eDaysOfWeek)(short)d))).ToList<IDaySelect>();
            MonthSelect = Enum.GetValues(typeof(TypeMonth)).Cast<TypeMonth>()
                .Select(m => new MonthSelectNotify(m, task.Months.Contains((eMonths)(short)m))).ToList<IMonthSelect>();
            // Day rows are matched through ToDayOfMonth, because the task stores day numbers and
            // -1, not the enum's bit values.
            DaysNumSelect = Enum.GetValues(typeof(TypeDaysNum)).Cast<TypeDaysNum>()
                .Select(d => new DayNumSelectNotify(d, task.DaysOfMonth.Contains(ToDayOfMonth(d)))).ToList<IDayNumSelect>();
            // Last is not offered as a week-of-month choice.
            DaysOnWeekSelect = Enum.GetValues(typeof(TypeDaysOnWeek)).Cast<TypeDaysOnWeek>().Where(w => w != TypeDaysOnWeek.Last)
                .Select(w => new DaysOnWeekSelectNotify(w, task.WeeklyBasisDays.Contains((eCountByWeeks)(short)w))).ToList<IDaysOnWeekSelect>();

            // Attached only after every value is loaded, so loading marks nothing; the WasChanged
            // name is skipped so that setting it, even to false, doesn't set it back to true.
            PropertyChanged += (s, e) => { if (e.PropertyName != "WasChanged") WasChanged = true; };
            WasChanged = false;
        }

        #endregion ctor

        #region task

        /// <summary>
        /// The settings being edited; CheckApply writes the accepted edits into this object.
        /// </summary>
        public HlTaskSettings Task { get; private set; }

        /// <summary>
        /// The name the task had when loaded.
        /// </summary>
        public string PrevTaskName { get; private set; }

        public bool CallFromScheduler { get; private set; }

        public bool ShowSchedulerSettings { get; set; }

        /// <summary>
        /// The symbols that other downloads are loading now; a task can't load them again.
        /// </summary>
        public IEnumerable<SymbolToLoad> SymbolsInUse { get; set; }

        /// <summary>
        /// The task is running now (its list item is shown as not enabled) and can't be changed.
        /// </summary>
        public bool IsRunned
        {
            get { return _taskItem != null && !_taskItem.IsEnabled; }
        }

        public string MVTitle
        {
            get
            {
                // Outside the scheduler the window is the plain downloader, whatever the task.
                if (!CallFromScheduler)
                    return Properties.Resources.TitleDownloader;
                return _taskItem == null ? Properties.Resources.EditTaskModelView_MVTitle_Add_Task_
                    : Properties.Resources.EditTaskModelView_MVTitle_Edit_Task_;
            }
        }

        private string _taskName;
        public string MVTaskName
        {
            get { return _taskName; }
            set { _taskName = value; OnPropertyChanged(() => MVTaskName); }
        }

        /// <summary>
        /// The names (or keys) of the saved tasks. The edited task's own key is left out, so that
        /// the task can be saved under its own name.
        /// </summary>
        public void NamesInUse(string[] names)
        {
            // Names are compared by their KeyFromTask keys, as in Validate, so two names with the
            // same key count as one.
            var ownKey = HlTaskSettingsManager.KeyFromTask(PrevTaskName, false, false);
            // A null array is read as no names.
            _namesInUse = (names ?? new string[0]).Where(n => HlTaskSettingsManager.KeyFromTask(n, false, false) != ownKey).ToArray();
            OnPropertyChanged(() => TaskNamesExisting);
        }

        public IEnumerable<string> TaskNamesExisting
        {
            get { return _namesInUse; }
        }

        public bool WasChanged
        {
            get { return _wasChanged; }
            // Private set, but the nested HlFieldItem can still set it.
            private set { _wasChanged = value; OnPropertyChanged(() => WasChanged); }
        }

        /// <summary>
        /// For the caller after it saves or reloads, so the window stops reporting unsaved edits.
        /// </summary>
        public void ResetWasChanged()
        {
            WasChanged = false;
        }

        #endregion task

        #region instruments

        public HlSymbolListItems Symbols { get; private set; }

        /// <summary>
        /// The selected rows of the instrument list (the list's own SelectedItems).
        /// </summary>
        public IList SymbolsSelected
        {
            get { return _symbolsSelected; }
            // Both IsSymbolsSelected and each field check box depend on the selection, so each new
            // selection refreshes them.
            set { _symbolsSelected = value; OnChangeSymbolsSelected(); }
        }

        private IEnumerable<HlSymbolItem> SelectedSymbols
        {
            // OfType skips any selected entry that isn't an HlSymbolItem.
            get { return _symbolsSelected == null ? Enumerable.Empty<HlSymbolItem>() : _symbolsSelected.OfType<HlSymbolItem>(); }
        }

        public bool IsSymbolsSelected
        {
            get { return SelectedSymbols.Any(); }
        }

        /// <summary>
        /// One check box per data kind; it shows and sets the kind on the selected instruments.
        /// </summary>
        public List<HlFieldItem> FieldItems { get; private set; }

        public void OnChangeSymbolsSelected()
        {
            OnPropertyChanged(() => IsSymbolsSelected);
            foreach (var item in FieldItems)
                item.Refresh();
        }

        public ICommand RemoveSymbolsCommand
        {
            get
            {
                return new BaseCommand(() =>
                {
                    // Copied first, because removing rows can change the list's selection while it
                    // is being enumerated.
                    foreach (var symbol in SelectedSymbols.ToArray())
                        Symbols.Remove(symbol);
                    // Set by hand: removing from Symbols raises no PropertyChanged on this model,
                    // so the handler in the constructor doesn't see it. It is set even when
                    // nothing was selected.
                    WasChanged = true;
                });
            }
        }

        /// <summary>
        /// The storage's instruments (004's list, as the loader reads it) that the add-instrument
        /// button offers, read when the picker first lists them; without it the button is off.
        /// </summary>
        public Lazy<CSymbolList> SymbolList { get; set; }

        /// <summary>
        /// The instruments of SymbolList that the task doesn't load yet.
        /// </summary>
        public IEnumerable<SymbolInfo> AvailableSymbols
        {
            get
            {
                // Reading Value loads the lazy list on first use; each candidate is turned into an
                // HlSymbolItem and looked up in Symbols, the same test AddSymbols uses to skip
                // duplicates.
                return SymbolList == null ? Enumerable.Empty<SymbolInfo>()
                    : SymbolList.Value.Symbols.Where(s => !Symbols.Contains(ToSymbolItem(s))).ToArray();
            }
        }

        private static HlSymbolItem ToSymbolItem(SymbolInfo symbol)
        {
            // The category is passed as its enum name string.
            return new HlSymbolItem(symbol.SymbolName, symbol.DataFeedName, symbol.ExchangeName, symbol.Category.ToString());
        }

        /// <summary>
        /// Adds the instruments with no data kind yet (the check boxes of the selected rows set
        /// them), and a row for each data feed that isn't listed.
        /// </summary>
        public void AddSymbols(IEnumerable<SymbolInfo> symbols)
        {
            // Instruments already in the task are skipped, so adding the same pick twice changes
            // nothing.
            foreach (var item in symbols.Select(ToSymbolItem).Where(i => !Symbols.Contains(i)))
            {
                Symbols.Add(item);
                // A new feed gets a row with the item's default settings, and ApplyToTask saves
                // them for it.
                if (!DataFeeds.Any(f => f.DataFeedName == item.SymbolDataFeed))
                    DataFeeds.Add(new HlDataFeedItem(item.SymbolDataFeed));
                // Marked only when at least one instrument was really added.
                WasChanged = true;
            }
        }

        /// <summary>
        /// Opens the picker over AvailableSymbols; the parameter is the owner window.
        /// </summary>
        public ICommand AddSymbolsCommand
        {
            // The command is off while SymbolList is null; the picker shares this model, so it
            // lists AvailableSymbols and its OK calls AddSymbols.
            get { return new BaseCommand(wnd => new Windows.SymbolPickerWnd(wnd) { DataContext = this }.ShowDialog(), () => SymbolList != null); }
        }

        public HlDataFeedListItems DataFeeds { get; private set; }

        private bool _useAsDefault;
        /// <summary>
        /// The data feeds' split settings are also saved as the defaults.
        /// </summary>
        public bool UseAsDefault
        {
            get { return _useAsDefault; }
            set { _useAsDefault = value; OnPropertyChanged(() => UseAsDefault); }
        }

        #endregion instruments

        #region data range

        private bool _isTimesBack;
        public bool IsTimesBack
        {
            get { return _isTimesBack; }
            // IsInterval is derived, so its binding is told too.
            set { _isTimesBack = value; OnPropertyChanged(() => IsTimesBack); OnPropertyChanged(() => IsInterval); }
        }

        public bool IsInterval
        {
            get { return !IsTimesBack; }
            // The two radio buttons share this one field.
            set { IsTimesBack = !value; }
        }

        private int _countTimes;
        public int CountTimes
        {
            get { return _countTimes; }
            set { _countTimes = value; OnPropertyChanged(() => CountTimes); }
        }

        public HlTimesBack[] TimesBackValues
        {
            // Only these three are offered; Nothing is mapped to DaysBack on load.
            get { return new[] { HlTimesBack.DaysBack, HlTimesBack.WeeksBack, HlTimesBack.MonthsBack }; }
        }

        private HlTimesBack _timesBack;
        public HlTimesBack TimesBack
        {
            get { return _timesBack; }
            set { _timesBack = value; OnPropertyChanged(() => TimesBack); }
        }

        private DateTime? _fromTime;
        public DateTime? FromTime
        {
            get { return _fromTime; }
            set { _fromTime = value; OnPropertyChanged(() => FromTime); }
        }

        private bool _fixedFromTime;
        public bool FixedFromTime
        {
            get { return _fixedFromTime; }
            set { _fixedFromTime = value; OnPropertyChanged(() => FixedFromTime); }
        }

        private DateTime? _startDate;
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { _startDate = value; OnPropertyChanged(() => StartDate); }
        }

        private DateTime? _finishDate;
        public DateTime? FinishDate
        {
            get { return _finishDate; }
            set { _finishDate = value; OnPropertyChanged(() => FinishDate); }
        }

        private bool _fixedEndOfInterval;
        public bool FixedEndOfInterval
        {
            get { return _fixedEndOfInterval; }
            set { _fixedEndOfInterval = value; OnPropertyChanged(() => FixedEndOfInterval); }
        }

        public TimeZoneTypes[] TimeZones
        {
            // Every TimeZoneTypes value is offered.
            get { return (TimeZoneTypes[])Enum.GetValues(typeof(TimeZoneTypes)); }
        }

        private TimeZoneTypes _timeZone;
        public TimeZoneTypes TimeZone
        {
            get { return _timeZone; }
            set { _timeZone = value; OnPropertyChanged(() => TimeZone); }
        }

        private bool _eraseOldData;
        public bool EraseOldData
        {
            get { return _eraseOldData; }
            set { _eraseOldData = value; OnPropertyChanged(() => EraseOldData); }
        }

        private bool _eraceOnlyRequest;
        public bool EraceOnlyRequest
        {
            get { return _eraceOnlyRequest; }
            set { _eraceOnlyRequest = value; OnPropertyChanged(() => EraceOnlyRequest); }
        }

        #endregion data range

        #region schedule

        private TypeScheduler _typeScheduler;
        public TypeScheduler TypeScheduler
        {
            get { return _typeScheduler; }
            set { _typeScheduler = value; OnPropertyChanged(() => TypeScheduler); }
        }

        private TypeMonthScheduler _typeMonthScheduler;
        public TypeMonthScheduler TypeMonthScheduler
        {
            get { return _typeMonthScheduler; }
            set { _typeMonthScheduler = value; OnPropertyChanged(() => TypeMonthScheduler); }
        }

        private DateTime _startTime;
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; OnPropertyChanged(() => StartTime); }
        }

        private int _countRecur;
        public int CountRecur
        {
            get { return _countRecur; }
            set { _countRecur = value; OnPropertyChanged(() => CountRecur); }
        }

        private bool _isEnableScheduler;
        public bool IsEnableScheduler
        {
            get { return _isEnableScheduler; }
            set { _isEnableScheduler = value; OnPropertyChanged(() => IsEnableScheduler); }
        }

        private bool _isSynchronizeTimeZone;
        public bool IsSynchronizeTimeZone
        {
            get { return _isSynchronizeTimeZone; }
            set { _isSynchronizeTimeZone = value; OnPropertyChanged(() => IsSynchronizeTimeZone); }
        }

        public List<IDaySelect> DaysSelect { get; private set; }
        public List<IMonthSelect> MonthSelect { get; private set; }
        public List<IDayNumSelect> DaysNumSelect { get; private set; }
        public List<IDaysOnWeekSelect> DaysOnWeekSelect { get; private set; }

        /// <summary>
        /// The schedule's "last day of the month" is -1 in the task and TypeDaysNum.Last here; day n
        /// is bit n-1.
        /// </summary>
        private static int ToDayOfMonth(TypeDaysNum day)
        {
            // Last has no bit position; the task stores it as -1.
            if (day == TypeDaysNum.Last)
                return -1;
            // Counts up to the bit that matches the value: a value of 8 is 1 << 3, so n ends at 4.
            int n = 1;
            while ((1 << (n - 1)) != (int)day)
                n++;
            return n;
        }

        #endregion schedule

        #region apply

        /// <summary>
        /// Checks the edits; a rejected edit is told to the user and nothing is written. Accepted
        /// edits are written into Task.
        /// </summary>
        public bool CheckApply(Window owner)
        {
            // Validate and the write happen inside Apply; only the message box is added here.
            string error = Apply();
            if (error != null)
            {
                // The box's title follows MVTitle; a null owner is passed on as is.
                CustomMessageBox.Show(error, MVTitle, CustomMessageBoxButtons.OK, CustomMessageBoxImage.Warning,
                    CustomMessageBoxResult.OK, owner);
                return false;
            }
            return true;
        }

        /// <summary>
        /// CheckApply without the window: the reason the edits are rejected, or null once they are
        /// written into Task.
        /// </summary>
        public string Apply()
        {
            // A rejected edit returns before anything is written, so Task keeps its old values.
            string error = Validate();
            if (error != null)
                return error;

            ApplyToTask();
            // The defaults are saved from Task.DataFeedsSettings, which ApplyToTask has just
            // rebuilt from the rows.
            if (UseAsDefault)
            {
                var settings = new HlDataFeedSettingsList();
                foreach (var feed in Task.DataFeedsSettings)
                    settings.Add(feed.Key, feed.Value);
                HLUtils.SaveDataFeedsSettings(settings, true);
            }
            // Once the edits are written, the window has nothing unsaved.
            WasChanged = false;
            return null;
        }

        /// <summary>
        /// The first reason the edits can't be saved, or null.
        /// </summary>
        public string Validate()
        {
            // The checks run in order and the first failure is returned; a running task is refused
            // before anything else.
            if (IsRunned)
                return Properties.Resources.EditTaskModelView_Error_Runned;
            if (string.IsNullOrWhiteSpace(MVTaskName))
                return Properties.Resources.EditTaskModelView_ApplyCommand_Name_Empty_;
            // Compared by key, so a name that differs from another only in ways KeyFromTask drops
            // is still taken.
            var key = HlTaskSettingsManager.KeyFromTask(MVTaskName, false, false);
            if (_namesInUse.Any(n => HlTaskSettingsManager.KeyFromTask(n, false, false) == key))
                return Properties.Resources.EditTaskModelView_ApplyCommand_Name_Used_;
            if (!Symbols.Any())
                return Properties.Resources.EditTaskModelView_ApplyCommand_SymbolList_Empty_;
            // AddSymbols adds instruments with Fields 0, so each new instrument needs at least one
            // data kind before saving.
            if (Symbols.Any(s => s.Fields == 0))
                return Properties.Resources.EditTaskModelView_ApplyCommand_No_Quotes_;
            // An instrument is busy only when name, feed, exchange and category all match an entry
            // of SymbolsInUse.
            if (SymbolsInUse != null && Symbols.Any(s => SymbolsInUse.ToArray().Any(u => u.SymbolName == s.SymbolName &&
                u.DataFeedName == s.SymbolDataFeed && u.Exchange == s.SymbolExchange && u.Category == s.CategoryEx)))
                return Properties.Resources.ErrorAddSymbolsAlreadyInUse;
            // The dates are checked only in interval mode; in times-back mode they may be empty.
            if (IsInterval)
            {
                if (!StartDate.HasValue)
                    return Properties.Resources.EditTaskModelView_CannotSave_CheckDT_Start_Time_not_specified_;
                // A fixed end lets the finish date be empty, and then start and finish aren't
                // compared.
                if (!FinishDate.HasValue && !FixedEndOfInterval)
                    return Properties.Resources.EditTaskModelView_CannotSave_CheckDT_Finish_Time_not_specified_;
                if (!FixedEndOfInterval && StartDate > FinishDate)
                    return Properties.Resources.TasksManager_try_add_to_scheduler_End_Before_Start_;
            }
            // Without scheduler settings, the schedule lists aren't checked, however they are set.
            if (ShowSchedulerSettings)
            {
                // Only weekly and monthly schedules need a list; other types pass.
                if (TypeScheduler == TypeScheduler.Weekly && !DaysSelect.Any(d => d.IsSelect))
                    return Properties.Resources.EditTaskModelView_CannotSave_CheckEmptyLists_Weekly_Empty_;
                if (TypeScheduler == TypeScheduler.Monthly)
                {
                    if (!MonthSelect.Any(m => m.IsSelect))
                        return Properties.Resources.EditTaskModelView_CannotSave_CheckEmptyLists_Months_Empty_;
                    if (TypeMonthScheduler == TypeMonthScheduler.Days && !DaysNumSelect.Any(d => d.IsSelect))
                        return Properties.Resources.EditTaskModelView_CannotSave_CheckEmptyLists_Days_Empty_;
                    // "On" needs both a weekday and a week of the month; either missing gives the
                    // weekly message.
                    if (TypeMonthScheduler == TypeMonthScheduler.On &&
                        (!DaysSelect.Any(d => d.IsSelect) || !DaysOnWeekSelect.Any(w => w.IsSelect)))
                        return Properties.Resources.EditTaskModelView_CannotSave_CheckEmptyLists_Weekly_Empty_;
                }
            }
            return null;
        }

        private void ApplyToTask()
        {
            Task.TaskName = MVTaskName;
            // Each instrument gets the start and finish dates, or the moment of applying when one
            // is null, also in times-back mode.
            Task.Instruments = Symbols.Select(s => new InstrumentForLoad(s.SymbolName, s.SymbolDataFeed, s.SymbolExchange,
                s.CategoryEx, s.Fields, new Interval(StartDate ?? DateTime.Now, FinishDate ?? DateTime.Now), EraseOldData, EraceOnlyRequest)).ToList();
            // One entry per feed row, keyed by feed name; the row's time zone is cast to
            // TimeZoneTypes.
            Task.DataFeedsSettings = DataFeeds.ToDictionary(f => f.DataFeedName, f => new HlDataFeedSettings
            {
                TimeZone = (TimeZoneTypes)f.DataFeedTimeZone,
                SplitInterval = f.DataFeedSplitInterval,
                DurationLength = f.DataFeedDurationLength
            });

            Task.IntervalType = IsTimesBack ? HlIntervalType.TimesBack : HlIntervalType.Interval;
            Task.CountTimes = CountTimes;
            Task.TimesBack = TimesBack;
            // An empty FromTime is stored as the moment of applying.
            Task.FromTime = FromTime ?? DateTime.Now;
            Task.FixedFromTime = FixedFromTime;
            Task.Interval = new Interval(StartDate ?? DateTime.Now, FinishDate ?? DateTime.Now);
            Task.FixedEndOfInterval = FixedEndOfInterval;
            Task.TimeZone = TimeZone;
            Task.EraseOldData = EraseOldData;
            Task.EraceOnlyRequest = EraceOnlyRequest;

            // Without scheduler settings the schedule fields of Task keep their loaded values.
            if (!ShowSchedulerSettings)
                return;
            Task.PeriodType = (TaskPeriodTypes)TypeScheduler;
            Task.MonthDaysOption = TypeMonthScheduler == TypeMonthScheduler.On ? eMonthlyDaysOption.DayOfWeek : eMonthlyDaysOption.Day;
            Task.FirstRun = StartTime;
            Task.RecurEvery = CountRecur;
            Task.IsEnabled = IsEnableScheduler;
            Task.SynchronizeTimeZones = IsSynchronizeTimeZone;
            // One set of selected weekdays goes to the list that matches the type, and the other
            // list is cleared: a monthly task with Monday checked gets DaysOfWeek empty and
            // DaysOfWeekForMonth {Monday}.
            var days = new HashSet<eDaysOfWeek>(DaysSelect.Where(d => d.IsSelect).Select(d => (eDaysOfWeek)(short)d.TypeDays));
            Task.DaysOfWeek = TypeScheduler == TypeScheduler.Monthly ? new HashSet<eDaysOfWeek>() : days;
            Task.DaysOfWeekForMonth = TypeScheduler == TypeScheduler.Monthly ? days : new HashSet<eDaysOfWeek>();
            // Months, day numbers and weeks of the month are written whatever the type, so a
            // weekly task still stores them.
            Task.Months = new HashSet<eMonths>(MonthSelect.Where(m => m.IsSelect).Select(m => (eMonths)(short)m.TypeMonth));
            // Rows go back through ToDayOfMonth, so Last is stored as -1 and the row whose value
            // is 8 as day 4.
            Task.DaysOfMonth = new HashSet<int>(DaysNumSelect.Where(d => d.IsSelect).Select(d => ToDayOfMonth(d.TypeDaysNum)));
            Task.WeeklyBasisDays = new HashSet<eCountByWeeks>(DaysOnWeekSelect.Where(w => w.IsSelect).Select(w => (eCountByWeeks)(short)w.TypeDaysOnWeek));
        }

        public ICommand ApplyCommand
        {
            get
            {
                // The window closes with a true result only when the edits were accepted; if the
                // parameter isn't a Window, the edits are still applied but nothing closes.
                return new BaseCommand(wnd =>
                {
                    var window = wnd as Window;
                    if (CheckApply(window) && window != null)
                        window.DialogResult = true;
                });
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                // Closes without Apply, so Task keeps its values; the edits stay only in this
                // model.
                return new BaseCommand(wnd =>
                {
                    var window = wnd as Window;
                    if (window != null)
                        window.Close();
                });
            }
        }

        #endregion apply

        /// <summary>
        /// One data kind of the selected instruments, as a check box.
        /// </summary>
        public class HlFieldItem : Notify
        {
            /// <summary>
            /// The owner gives the current selection and takes the WasChanged mark.
            /// </summary>
            private readonly HlEditTaskModelView _owner;

            public HlFieldItem(HlEditTaskModelView owner, TagHistoryFields field)
            {
                _owner = owner;
                Field = field;
            }

            public TagHistoryFields Field { get; private set; }

            public string Name
            {
                // The check box shows the enum name as its text.
                get { return Field.ToString(); }
            }

            /// <summary>
            /// Set when every selected instrument loads this kind.
            /// </summary>
            public bool IsSelect
            {
                get
                {
                    // Read once into an array; with nothing selected the box is shown unchecked.
                    var symbols = _owner.SelectedSymbols.ToArray();
                    // With Fields 5 (bits 1 and 4) a kind of value 4 is set and a kind of value 2
                    // is not; one selected row without the bit clears the box.
                    return symbols.Any() && symbols.All(s => (s.Fields & (long)Field) != 0);
                }
                set
                {
                    // Checking ORs the kind's bit into each selected row and unchecking clears it,
                    // so Fields 5 unchecked for 4 becomes 1; rows not selected keep theirs.
                    foreach (var symbol in _owner.SelectedSymbols)
                        symbol.Fields = value ? symbol.Fields | (long)Field : symbol.Fields & ~(long)Field;
                    // Rereads the state, since after the change every selected row agrees.
                    Refresh();
                    // Changing a row's Fields raises nothing on the owner, so it is marked here.
                    _owner.WasChanged = true;
                }
            }

            public void Refresh()
            {
                // Raised by the owner for every box whenever the selection changes.
                OnPropertyChanged(() => IsSelect);
            }
        }
    }
}
