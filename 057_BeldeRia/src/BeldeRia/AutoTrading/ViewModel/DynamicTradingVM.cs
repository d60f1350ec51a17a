/*
 * Backs a dynamic trading settings tab. Initialize copies values from a COM options object into
 * bindable properties, the UI edits those properties, and SaveSettings writes them back to the
 * same object, so SaveSettings does nothing unless Initialize ran first. One private field, the
 * optimization time type, drives every schedule radio button and the period selector; they all
 * read it and set it. Several values are kept in a converted form, such as inverted flags, cores
 * stored as maximum minus chosen, and a start time stored as seconds after midnight, and
 * Initialize and SaveSettings both convert them. Dispose releases the options and actions
 * references, and after that SaveSettings writes nothing.
 */
using ComAutomationWrappers;
using torlelio.interop;
using BeldeRia.Properties;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.WindowsAPICodePack.Dialogs;
using ProductPathInfo;
using BrineLia;

using System;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Input;

namespace BeldeRia.AutoTrading.ViewModel
{
    public class DynamicTradingVM : Helper.TabItemComAuto
    {
        /// <summary>
        /// Passes a null container and true for the release flag to the main constructor.
        /// </summary>
        public DynamicTradingVM() : this(null, true) { }
        #region Navigation Properties

        /// <summary>
        /// Starts true and has no setter; only Initialize changes it, from the options object's
        /// Authorized value.
        /// </summary>
        private bool _authorized = true;
        public bool Authorized
        {
            get { return _authorized; }
        }

        #endregion
        #region DLL Property
        private bool _enableDT;
        public bool EnableDT
        {
            get { return _enableDT; }
            set { _enableDT = value; 
                OnPropertyChanged(() => EnableDT); }
        }
        #endregion

        #region Property Optimization
        /// <summary>
        /// Remembers the last recurring schedule kind so that choosing recurring again restores it;
        /// until a recurring kind is set it is minutes.
        /// </summary>
        private EnumOptimizationTimeType _lastRecuringPeriod = EnumOptimizationTimeType.eOptTime_Minutes;
        EnumOptimizationTimeType _optimizeTimeType;
        private EnumOptimizationTimeType OptimizeTimeType
        {
            get { return _optimizeTimeType; }
            set
            {
                // Only the four recurring kinds update the memory and Once and Manual do not, so
                // Hours, then Once, then IsRecurring = true brings back Hours.
                if (value == EnumOptimizationTimeType.eOptTime_Minutes
                || value == EnumOptimizationTimeType.eOptTime_Hours
                || value == EnumOptimizationTimeType.eOptTime_Daily
                || value == EnumOptimizationTimeType.eOptTime_Sessionly)
                {
                        _lastRecuringPeriod = value;
                }
                _optimizeTimeType = value;
                // Every flag below is computed from this one field, so each must be raised here; a
                // missing one would leave a stale radio button or period selection.
                OnPropertyChanged(() => IsCheckOneTime);
                OnPropertyChanged(() => IsCheckMinutes);
                OnPropertyChanged(() => IsCheckHours);
                OnPropertyChanged(() => IsCheckDaily);
                OnPropertyChanged(() => IsCheckSessionly);
                OnPropertyChanged(() => IsManualStart);
                OnPropertyChanged(() => IsRecurring);
                OnPropertyChanged(() => SelectedPeriod);
            }
            

        }
        public bool IsManualStart
        {
            get { return OptimizeTimeType == EnumOptimizationTimeType.eOptTime_Manualy; }
            set
            {
                // False is ignored, so unchecking a button never changes the type; only a true
                // from one of these setters does.
                if (value)
                {
                    OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Manualy;
                }
            }

        }

        public bool IsCheckOneTime
        {
            get { return OptimizeTimeType == EnumOptimizationTimeType.eOptTime_Once; }
            set
            {
                if (value) 
                {
                    OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Once;
                }
            }
        }

        public bool IsRecurring
        {
            // True for any of the four recurring kinds, false for Once and Manual.
            get { return IsCheckMinutes || IsCheckHours || IsCheckDaily || IsCheckSessionly; }
            set
            {
                if (value)
                {
                    // Restores the remembered recurring kind rather than a fixed one.
                    OptimizeTimeType = _lastRecuringPeriod;
                }
            }
        }

        public bool IsCheckMinutes
        {
            get { return OptimizeTimeType == EnumOptimizationTimeType.eOptTime_Minutes; }
            set
            {
                if (value)
                {
                    OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Minutes;
                }
            }
        }

        public bool IsCheckHours
        {
            get { return OptimizeTimeType == EnumOptimizationTimeType.eOptTime_Hours; }
            set
            {
                if (value)
                {
                    OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Hours;
                }
            }
        }
        
        public bool IsCheckDaily
        {
            get { return OptimizeTimeType == EnumOptimizationTimeType.eOptTime_Daily; }
            set
            {
                if (value)
                {
                    OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Daily;
                }
            }
        }
      
        public bool IsCheckSessionly
        {
            get { return OptimizeTimeType == EnumOptimizationTimeType.eOptTime_Sessionly; }
            set
            {
                if (value)
                {
                    OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Sessionly;
                }
            }
        }

        public string CustomDateTimeFormat
        {
            // Supplies the current culture's long time pattern as a format string, for example
            // h:mm:ss tt in en-US.
            get { return $"{CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern}"; }
        }

        /// <summary>
        /// Only the time of day matters here and the date part is a fixed base; the first
        /// Initialize adds the stored seconds to midnight, so 3600 becomes 01:00:00.
        /// </summary>
        public DateTime _optimizeTime = new DateTime(2000, 1, 1, 00, 00, 00);
        public DateTime StartTime
        {
            get { return _optimizeTime; }
            set
            {
                _optimizeTime = value;
                OnPropertyChanged(() => StartTime);
            }
        }

        private int _evryXMinutes = 5;
        public int RecurManyXMinutes
        {
            get { return _evryXMinutes; }
            set
            {
                _evryXMinutes = value;
                OnPropertyChanged(() => RecurManyXMinutes);
            }
        }

        /// <summary>
        /// Shared count for every recurring kind: it maps to EveryXMinuteAfter for minutes and
        /// hours, and to OptimizeEveryXUnits for daily and sessionly.
        /// </summary>
        private int _recurDays = 1;
        public int CountRecur
        {
            get { return _recurDays; }
            set
            {
                _recurDays = value;
                OnPropertyChanged(() => CountRecur);
            }
        }
        private int _recurSessions = 1;
        public int CountRecurSess
        {
            get { return _recurSessions; }
            set
            {
                _recurSessions = value;
                OnPropertyChanged(() => CountRecurSess);
            }
        }
        public int SelectedPeriod
        {
            get
            {
                // Maps the recurring kinds to selector indices 0 to 3; Once and Manual also read
                // as 0, the minutes entry.
                switch (OptimizeTimeType)
                {
                    case EnumOptimizationTimeType.eOptTime_Minutes:
                        return 0;
                    case EnumOptimizationTimeType.eOptTime_Hours:
                        return 1;
                    case EnumOptimizationTimeType.eOptTime_Daily:
                        return 2;
                    case EnumOptimizationTimeType.eOptTime_Sessionly:
                        return 3;
                    default:                        
                         return 0;
                }
            }
            set
            {
                // Indices outside 0 to 3 are ignored and leave the type unchanged.
                switch (value)
                {
                    case 0:
                        OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Minutes;
                        break;
                    case 1:
                        OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Hours;
                        break;
                    case 2:
                        OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Daily;
                        break;
                    case 3:
                        OptimizeTimeType = EnumOptimizationTimeType.eOptTime_Sessionly;
                        break;
                }
            }
        }

        private bool _stopOptimizeSessionStart = true;
        public bool StopOptimizeOnSessionStart
        {
            get { return _stopOptimizeSessionStart; }
            set
            {
                _stopOptimizeSessionStart = value;
                OnPropertyChanged(() => StopOptimizeOnSessionStart);
            }
        }

        private bool _confirmation = true;
        public bool AskUserToApply
        {
            get { return _confirmation; }
            set
            {
                _confirmation = value;
                OnPropertyChanged(() => AskUserToApply);
            }
        }

        private bool _applyChecked = true;
        public bool ApplyInputsIfBetter
        {
            get { return _applyChecked; }
            set
            {
                _applyChecked = value;
                OnPropertyChanged(() => ApplyInputsIfBetter);
            }
        }

        /// <summary>
        /// Kept as decimal for the UI; Initialize and SaveSettings convert it to and from the
        /// double in the options object.
        /// </summary>
        private decimal _percentCheck = 1M;
        public decimal CheckPercentCriteria
        {
            get { return _percentCheck; }
            set
            {
                _percentCheck = value;
                OnPropertyChanged(() => CheckPercentCriteria);
            }
        }

        private bool _saveResults = true;
        public bool SaveResults
        {
            get { return _saveResults; }
            set
            {
                _saveResults = value;
                OnPropertyChanged(() => SaveResults);
            }
        }

        private uint _maxCPUUse = 1;
        public uint MaxCPUUse
        {
            get { return _maxCPUUse; }
            set
            {
                _maxCPUUse = value;
                OnPropertyChanged(() => MaxCPUUse);
            }
        }

        /// <summary>
        /// Chosen core count; the options object stores MaxCPUUse minus this value instead, see
        /// Initialize and SaveSettings.
        /// </summary>
        private uint _currentCPUUse = 1;
        public uint CurrentCPUUse
        {
            get { return _currentCPUUse; }
            set
            {
                // Before the new value is considered, the currently held value is pulled into the
                // range 1 to MaxCPUUse, which matters after MaxCPUUse has been lowered below it.
                if (_currentCPUUse > MaxCPUUse)
                    _currentCPUUse = MaxCPUUse;
                else if (_currentCPUUse < 1)
                    _currentCPUUse = 1;

                // Asks for confirmation only when moving up to all cores from fewer, with more
                // than one core present: with 8 cores, going from 4 to 8 asks, going to 6 does
                // not, and answering No keeps 4.
                bool askToUseAllCores = _currentCPUUse < MaxCPUUse && value == MaxCPUUse && MaxCPUUse > 1;
                if (!askToUseAllCores
                    || WPFControls.CustomMessageBoxResult.Yes == WPFControls.CustomMessageBox.Show(TPOResource.DynamicTradingVM_CurrentCPUUse_TODO__trying_to_use_max_cores_number, ProductPathInfo.ProductPathInfo.ProductName, WPFControls.CustomMessageBoxButtons.YesNo, WPFControls.CustomMessageBoxImage.Question, WPFControls.CustomMessageBoxResult.Yes))
                    _currentCPUUse = value;

                // Raised even when the value was refused, so the bound control reads again and
                // shows the value actually kept.
                OnPropertyChanged(() => CurrentCPUUse);
            }
        }

        private int _MaxXHours = 8;
        public int MaxXHours
        {
            get { return _MaxXHours; }
            set
            {
                _MaxXHours = value;
                OnPropertyChanged(() => MaxXHours);
            }
        }

        private bool _applyOnStop;
        public bool ApplyInputsIfStop
        {
            get { return _applyOnStop; }
            set
            {
                _applyOnStop = value;
                OnPropertyChanged(() => ApplyInputsIfStop);
            }
        }
        #endregion

        /// <summary>
        /// Read-only to the UI; only Initialize sets it, from ManyTimesOptimizationEnable.
        /// </summary>
        bool _useManyTimesGlobal = false;
        public bool ManyTimesGlobalOption { get { return _useManyTimesGlobal; } }

        private bool _isDefault = false;
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                _isDefault = value;
                OnPropertyChanged(() => IsDefault);
            }
        }

        /// <summary>
        /// Default report folder under the user's Documents folder; Initialize replaces it with the
        /// path from the options object.
        /// </summary>
        private string _reportPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SelfAdaptiveTradingReports";

        public string ReportPath
        {
            get { return _reportPath; }
            set
            {
                _reportPath = value;
                OnPropertyChanged(() => ReportPath);
            }
        }

        public DynamicTradingVM(ComAutomationWrappers.ContainerWrapper container, bool isContainerRelease = false) : base(container, isContainerRelease)
        {
        }
        /// <summary>
        /// COM references supplied by Initialize and held until Dispose releases them; SaveSettings
        /// writes through the options reference.
        /// </summary>
        torlelio.interop.IDynamicTradingOptions m_DynTrOptions = null;
        torlelio.interop.IDynamicTradingActions m_DynTrActions = null;
        /// <summary>
        /// The ref parameters are only read; the caller's variables are not changed.
        /// </summary>
        public void Initialize(ref torlelio.interop.IDynamicTradingOptions _DynTrOptions, ref torlelio.interop.IDynamicTradingActions _DynTrActions)
        {
            m_DynTrOptions = _DynTrOptions;
            m_DynTrActions = _DynTrActions;

            // Any positive value counts as authorized.
            _authorized = _DynTrOptions.Authorized > 0 ? true : false;
            OnPropertyChanged(() => Authorized);

            // Enabled only when the stored flag is positive and the user is authorized.
            EnableDT = _DynTrOptions.DTEnable > 0 && _authorized;

            // The type is set first, through the setter, so the recurring memory and all radio
            // flags update before the switch below picks which stored fields apply.
            OptimizeTimeType = _DynTrOptions.OptimizationTimeType;
            // Each kind loads only the fields it uses; sessionly skips the start time and Manual
            // loads none of them.
            switch (OptimizeTimeType)
            {
                case EnumOptimizationTimeType.eOptTime_Once:
                    // OptimizationTime is seconds after midnight, so 52215 gives 14:30:15.
                    StartTime = _optimizeTime.AddSeconds(_DynTrOptions.OptimizationTime);
                    break;
                case EnumOptimizationTimeType.eOptTime_Minutes:
                case EnumOptimizationTimeType.eOptTime_Hours:
                    CountRecur = _DynTrOptions.EveryXMinuteAfter;
                    StartTime = _optimizeTime.AddSeconds(_DynTrOptions.OptimizationTime);
                    break;
                case EnumOptimizationTimeType.eOptTime_Daily:
                    CountRecur = _DynTrOptions.OptimizeEveryXUnits;
                    StartTime = _optimizeTime.AddSeconds(_DynTrOptions.OptimizationTime);
                    break;
                case EnumOptimizationTimeType.eOptTime_Sessionly:
                    CountRecur = _DynTrOptions.OptimizeEveryXUnits;
                    StopOptimizeOnSessionStart = _DynTrOptions.StopOptimizeOnSessionStart > 0;
                    break;
            }

            AskUserToApply = _DynTrOptions.ConfirmInputsApply > 0;
            // Inverted flag: ApplyAuto 0 means the better-inputs option is on, and SaveSettings
            // writes the same inversion back.
            ApplyInputsIfBetter = _DynTrOptions.ApplyAuto == 0;
            CheckPercentCriteria = (decimal)_DynTrOptions.ApplyAutoCheckCriteria;
            SaveResults = _DynTrOptions.SaveOptimizationResults > 0;

            MaxCPUUse = (uint)_DynTrOptions.MaxCores;
            // The stored value is maximum minus chosen, so MaxCores 8 and UseCores 2 give 6 chosen
            // cores; MaxCPUUse is set first so the setter compares against the new maximum.
            CurrentCPUUse = MaxCPUUse - (uint)_DynTrOptions.UseCores;
            MaxXHours = _DynTrOptions.MaxOptimizationTimeHours;
            ApplyInputsIfStop = _DynTrOptions.ApplyInputsIfMaxTime > 0;

            // Any failure to create the folder is swallowed; ReportPath is still taken from the
            // options object either way.
            try
            {

                Directory.CreateDirectory(_DynTrOptions.ReportsPath);
            }
            catch (Exception)
            {

            }

            ReportPath = _DynTrOptions.ReportsPath;

            _useManyTimesGlobal = _DynTrOptions.ManyTimesOptimizationEnable > 0;
        }

        public override bool HazErrors
        {
            get
            {
                // Never reports errors; nothing here is validated.
                return false;
            }
        }

        public override string Title
        {
            get { return GeneralResource.TitleDynamicTrading; }
        }

        /// <summary>
        /// Nothing to undo: edits live only in this view model until SaveSettings copies them to
        /// the options object.
        /// </summary>
        public override void RevertSettings()
        {
        }

        public ICommand OptSettingsCommand
        {
            get
            {
                // A new command is built on each get; its parameter is a UI element whose window
                // handle is cast through int to uint and passed to the optimization settings
                // action.
                return new BaseCommand(x =>
                {
                    UIHelper.GetHwndFromUI(x as System.Windows.UIElement, out System.IntPtr hWnd);
                    this.m_DynTrActions.DoCallOptimizationSettings((uint)(int)hWnd);
                }, null);
            }
        }

        public ICommand SelectReportFilePathCommand
        {
            get
            {
                return new BaseCommand(win =>
                {
                    // Uses the common folder picker where the platform supports it and the Windows
                    // Forms folder browser otherwise; ReportPath changes only when the user
                    // confirms.
                    string initialPath = ReportPath;
                    bool isOk = false;
                    if (CommonFileDialog.IsPlatformSupported)
                    {
                        CommonOpenFileDialog commonFD = new CommonOpenFileDialog()
                        {
                            IsFolderPicker = true
                        };
                        // A blank current path is not offered as a start folder.
                        if (!String.IsNullOrWhiteSpace(initialPath))
                        {
                            commonFD.InitialDirectory = initialPath;
                            commonFD.DefaultDirectory = initialPath;
                        }

                        if (commonFD.ShowDialog(win as System.Windows.Window) == CommonFileDialogResult.Ok)
                        {
                            initialPath = commonFD.FileName;
                            isOk = true;
                        }
                        else
                            initialPath = String.Empty;
                    }
                    else
                    {
                        System.Windows.Forms.FolderBrowserDialog fldBrowser = new System.Windows.Forms.FolderBrowserDialog();
                        fldBrowser.SelectedPath = initialPath;
                        if (fldBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            initialPath = fldBrowser.SelectedPath;
                            isOk = true;
                        }
                        else
                            initialPath = String.Empty;
                    }

                    // Cancel leaves ReportPath untouched; the emptied initialPath is not used.
                    if (isOk)
                        ReportPath = initialPath;
                });
            }
        }

        public override void SaveSettings(System.IntPtr hwnd)
        {
            // Writes nothing until Initialize has supplied the options object, or after Dispose.
            if (m_DynTrOptions != null)
            {
                m_DynTrOptions.DTEnable = EnableDT ? 1 : 0;
                m_DynTrOptions.OptimizationTimeType = OptimizeTimeType;
                // Mirrors Initialize: each kind writes only its own fields and leaves the others
                // in the options object as they were.
                switch (m_DynTrOptions.OptimizationTimeType)
                {
                    case EnumOptimizationTimeType.eOptTime_Once:
                        // Stores the time of day as seconds after midnight and drops the date
                        // part, so 14:30:15 gives 14*3600 + 30*60 + 15 = 52215.
                        m_DynTrOptions.OptimizationTime = StartTime.Hour * 60 * 60 + StartTime.Minute * 60 + StartTime.Second;
                        break;
                    case EnumOptimizationTimeType.eOptTime_Minutes:
                    case EnumOptimizationTimeType.eOptTime_Hours:
                        m_DynTrOptions.OptimizationTime = StartTime.Hour * 60 * 60 + StartTime.Minute * 60 + StartTime.Second;
                        m_DynTrOptions.EveryXMinuteAfter = CountRecur;
                        break;
                    case EnumOptimizationTimeType.eOptTime_Daily:
                        m_DynTrOptions.OptimizationTime = StartTime.Hour * 60 * 60 + StartTime.Minute * 60 + StartTime.Second;
                        m_DynTrOptions.OptimizeEveryXUnits = CountRecur;
                        break;
                    case EnumOptimizationTimeType.eOptTime_Sessionly:
                        m_DynTrOptions.StopOptimizeOnSessionStart = StopOptimizeOnSessionStart ? 1 : 0;
                        m_DynTrOptions.OptimizeEveryXUnits = CountRecur;
                        break;
                }

                m_DynTrOptions.ConfirmInputsApply = AskUserToApply ? 1 : 0;
                m_DynTrOptions.ApplyAuto = ApplyInputsIfBetter ? 0 : 1;
                m_DynTrOptions.ApplyAutoCheckCriteria = (double)CheckPercentCriteria;
                m_DynTrOptions.SaveOptimizationResults = SaveResults ? 1 : 0;
                // Converts back to maximum minus chosen, so 8 maximum and 6 chosen store 2.
                m_DynTrOptions.UseCores = (int)(MaxCPUUse - CurrentCPUUse);
                m_DynTrOptions.MaxOptimizationTimeHours = MaxXHours;
                m_DynTrOptions.ApplyInputsIfMaxTime = ApplyInputsIfStop ? 1 : 0;
                try
                {

                    // The stored path changes only if the folder exists after the creation
                    // attempt; on any exception the previous path stays in the options object.
                    Directory.CreateDirectory(ReportPath);
                    if (Directory.Exists(ReportPath))
                        m_DynTrOptions.ReportsPath = ReportPath;
                }
                catch (Exception)
                {

                }
            }
        }

        public override void Dispose()
        {
            // Releases both COM references and clears the fields, so later SaveSettings calls
            // write nothing.
            COMUtils.ReleaseComRef(m_DynTrOptions);
            m_DynTrOptions = null;
            COMUtils.ReleaseComRef(m_DynTrActions);
            m_DynTrActions = null;
        }
    }
}
