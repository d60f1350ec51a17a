using BrineLia;
using OptimizeManager.interop;
using System;
using System.Windows;
using System.Windows.Threading;
using WPFControls;

namespace ORWizard.ViewModel
{
    /// <summary>
    /// Base of the progress dialogs' view models: polls the host's optimisation manager for its
    /// progress and closes the window with a true result when the last case is done.
    /// </summary>
    public abstract class ProgressBaseVM : BaseViewModel
    {
        protected IOptimizeManager OptManager;
        private DispatcherTimer _timer;

        private double _progress, _maximum = 1;
        private TimeSpan _elapsed, _estimated;
        private string _currentValue = string.Empty, _caption = string.Empty;
        private bool _isPaused, _isFinished;

        /// <summary>Design-time start: nothing to poll.</summary>
        public void Init()
        {
        }

        public void Init(ref IOptimizeManager iOptManager)
        {
            OptManager = iOptManager;
            Update();
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            _timer.Tick += (s, e) => Update();
            _timer.Start();
        }

        /// <summary>Reads the progress from the manager; returns true once the run is complete.</summary>
        protected abstract bool ReadProgress();

        /// <summary>The question asked before the run is broken off.</summary>
        protected abstract string BreakMessage { get; }

        /// <summary>
        /// A run found complete before the window is shown (the first read, made from the view's
        /// constructor) keeps the timer going, so the window closes itself at the first tick after
        /// it is shown.
        /// </summary>
        private void Update()
        {
            if (OptManager == null)
                return;
            if (!IsFinished && ReadProgress())
                IsFinished = true;
            if (IsFinished && (Window == null || Window.IsVisible))
            {
                _timer?.Stop();
                if (Window != null)
                    Window.DialogResult = true;
            }
        }

        /// <summary>Takes the counters and times of one run from the host's progress object.</summary>
        protected bool ReadRun(IProgressInfo info)
        {
            if (info == null)
                return false;
            Maximum = Math.Max(1, (double)info.TotalCaseCount);
            Progress = info.CurrentCase;
            ElapsedTime = ToTimeSpan(info.ElapsedTime);
            EstimatedTime = ToTimeSpan(info.EstimatedTime);
            object value = info.CurrentValue;
            CurrentValue = value == null ? string.Empty : Convert.ToString(value);
            return info.TotalCaseCount > 0 && info.CurrentCase >= info.TotalCaseCount;
        }

        /// <summary>A VARIANT time: a DATE, a number of seconds, or text.</summary>
        public static TimeSpan ToTimeSpan(object value)
        {
            if (value is DateTime dt)
                return dt - DateTime.FromOADate(0);
            if (value is TimeSpan ts)
                return ts;
            if (value is string s)
                return TimeSpan.TryParse(s, out ts) ? ts : TimeSpan.Zero;
            if (value is IConvertible)
                return TimeSpan.FromSeconds(Convert.ToDouble(value));
            return TimeSpan.Zero;
        }

        /// <summary>
        /// Asked when the window closes: a finished run closes at once, a running one only when
        /// the user confirms the break.
        /// </summary>
        public bool Brake(Window window)
        {
            if (IsFinished || OptManager == null)
                return true;
            var res = CustomMessageBox.Show(BreakMessage, global::ProductPathInfo.ProductPathInfo.ProductName,
                CustomMessageBoxButtons.YesNo, CustomMessageBoxImage.Question, CustomMessageBoxResult.No, window);
            if (res != CustomMessageBoxResult.Yes)
                return false;
            _timer?.Stop();
            return true;
        }

        public override void Dispose()
        {
            _timer?.Stop();
            _timer = null;
            OptManager = null;
            base.Dispose();
        }

        public double Progress
        {
            get { return _progress; }
            set { _progress = value; OnPropertyChanged(() => Progress); }
        }

        public double Maximum
        {
            get { return _maximum; }
            set { _maximum = value; OnPropertyChanged(() => Maximum); }
        }

        public TimeSpan ElapsedTime
        {
            get { return _elapsed; }
            set { _elapsed = value; OnPropertyChanged(() => ElapsedTime); OnPropertyChanged(() => TotalEstimate); }
        }

        public TimeSpan EstimatedTime
        {
            get { return _estimated; }
            set { _estimated = value; OnPropertyChanged(() => EstimatedTime); OnPropertyChanged(() => TotalEstimate); }
        }

        /// <summary>The whole run's expected length: the time spent plus the time still expected.</summary>
        public TimeSpan TotalEstimate
        {
            get { return ElapsedTime + EstimatedTime; }
        }

        public string CurrentValue
        {
            get { return _currentValue; }
            set { _currentValue = value; OnPropertyChanged(() => CurrentValue); }
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; OnPropertyChanged(() => Caption); }
        }

        public bool IsPaused
        {
            get { return _isPaused; }
            set { _isPaused = value; OnPropertyChanged(() => IsPaused); }
        }

        public bool IsFinished
        {
            get { return _isFinished; }
            private set { _isFinished = value; OnPropertyChanged(() => IsFinished); }
        }
    }

    /// <summary>Progress of a classic optimisation: the manager's own progress object.</summary>
    public class ProgressOptimizeVM : ProgressBaseVM
    {
        protected override string BreakMessage => Properties.Resources.MsgBreakOptimization;

        protected override bool ReadProgress()
        {
            return ReadRun(OptManager as IProgressInfo);
        }
    }

    /// <summary>Progress of a walk-forward optimisation: the current run out of all runs.</summary>
    public class ProgressWFOVM : ProgressBaseVM
    {
        private uint _runCount, _currentRun;

        protected override string BreakMessage => Properties.Resources.MsgBreakWFA;

        protected override bool ReadProgress()
        {
            var info = OptManager as IWFProgressInfo;
            if (info == null)
                return false;
            RunCount = info.RunCount;
            CurrentRun = info.CurrentRun;
            bool runDone = ReadRun(info.RunProgressInfo);
            return runDone && RunCount > 0 && CurrentRun + 1 >= RunCount;
        }

        public uint RunCount
        {
            get { return _runCount; }
            set { _runCount = value; OnPropertyChanged(() => RunCount); }
        }

        public uint CurrentRun
        {
            get { return _currentRun; }
            set { _currentRun = value; OnPropertyChanged(() => CurrentRun); }
        }
    }

    /// <summary>
    /// Progress of a matrix optimisation: the walk-forward run along both axes of the matrix
    /// (number of runs, out-of-sample size), and the progress of that run.
    /// </summary>
    public class ProgressMatrixVM : ProgressBaseVM
    {
        private uint _runsCount, _oosCount, _runsIndex, _oosIndex;

        protected override string BreakMessage => Properties.Resources.MsgBreakMO;

        protected override bool ReadProgress()
        {
            var mo = OptManager as IMOProgressInfo;
            if (mo == null)
                return false;
            mo.GetWFRunCount(out uint runs, out uint oos);
            mo.GetCurrentWFRun(out uint runIdx, out uint oosIdx);
            RunsCount = runs;
            OOSCount = oos;
            RunsIndex = runIdx;
            OOSIndex = oosIdx;
            bool runDone = ReadRun(OptManager as IProgressInfo);
            return runDone && runs > 0 && oos > 0 && runIdx + 1 >= runs && oosIdx + 1 >= oos;
        }

        public uint RunsCount
        {
            get { return _runsCount; }
            set { _runsCount = value; OnPropertyChanged(() => RunsCount); }
        }

        public uint OOSCount
        {
            get { return _oosCount; }
            set { _oosCount = value; OnPropertyChanged(() => OOSCount); }
        }

        public uint RunsIndex
        {
            get { return _runsIndex; }
            set { _runsIndex = value; OnPropertyChanged(() => RunsIndex); }
        }

        public uint OOSIndex
        {
            get { return _oosIndex; }
            set { _oosIndex = value; OnPropertyChanged(() => OOSIndex); }
        }
    }
}
