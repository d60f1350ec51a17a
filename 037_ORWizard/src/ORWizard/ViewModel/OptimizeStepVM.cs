using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BrineLia;
using OptimizeManager.interop;
using ORWizard.Model;
using ORWizard.ViewModel.SubViewModel;

namespace ORWizard.ViewModel
{
    /// <summary>
    /// The optimisation wizard's steps: 0 chooses the optimisation type, 1 the inputs and their ranges, 2 the
    /// method and the criterion. Run writes the choices back to the host's optimisation manager and closes the
    /// wizard with a true result; Cancel closes it with false.
    /// </summary>
    public class OptimizeStepVM : BaseViewModel
    {
        public const int LastStep = 2;

        private IOptimizeManager _optManager;
        private int _step;
        private bool _isSelectOptimize = true;
        private bool _isSelectWFO;
        private bool _isSelectMatrix;
        private bool _isGenetic;
        private bool _dynamicTrading;
        private string _forecastTime;

        public ObservableCollection<Input> Inputs { get; } = new ObservableCollection<Input>();
        public OptimizeWFO WFO { get; } = new OptimizeWFO();
        public OptimizeCriterionVM Criterion { get; } = new OptimizeCriterionVM();
        public GAPropertiesVM GA { get; } = new GAPropertiesVM();
        public RobustnessVM Robustness { get; } = new RobustnessVM();

        public bool DynamicTrading
        {
            get { return _dynamicTrading; }
            set { _dynamicTrading = value; OnPropertyChanged(() => DynamicTrading); }
        }

        public IDynamicTradingActions DynamicTradingActions { get; set; }

        /// <summary>The run's expected length as the host forecasts it for dynamic trading (empty before, or when it gives none).</summary>
        public string ForecastTime
        {
            get { return _forecastTime; }
            private set { _forecastTime = value; OnPropertyChanged(() => ForecastTime); }
        }

        public ICommand ForecastCommand { get; }

        public ICommand NextCommand { get; }
        public ICommand BackCommand { get; }
        public ICommand RunCommand { get; }
        public ICommand CancelCommand { get; }

        public OptimizeStepVM()
        {
            NextCommand = new BaseCommand(() => Step++, () => IsNextStep);
            BackCommand = new BaseCommand(() => Step--, () => Step > 0);
            RunCommand = new BaseCommand(o => Run(o as Window), () => isEnableRun);
            CancelCommand = new BaseCommand(o => Close(o as Window, false));
            ForecastCommand = new BaseCommand(o => Forecast(o as Window), () => DynamicTradingActions != null);
        }

        public int Step
        {
            get { return _step; }
            set
            {
                _step = Math.Max(0, Math.Min(LastStep, value));
                OnPropertyChanged(() => Step);
                OnPropertyChanged(() => IsNextStep);
                OnPropertyChanged(() => isEnableRun);
            }
        }

        public bool IsNextStep => Step < LastStep;

        /// <summary>
        /// Run is offered on the last step, once no input, walk-forward setting or criterion holds an error.
        /// </summary>
        public bool isEnableRun => Step == LastStep && !Inputs.Any(i => i.GetHasErrors())
                                   && (IsSelectOptimize || !WFO.GetHasErrors()) && !Criterion.HasErrors;

        public bool IsSelectOptimize
        {
            get { return _isSelectOptimize; }
            set { _isSelectOptimize = value; OnPropertyChanged(() => IsSelectOptimize); OnPropertyChanged(() => isEnableRun); }
        }

        public bool IsSelectWFO
        {
            get { return _isSelectWFO; }
            set { _isSelectWFO = value; OnPropertyChanged(() => IsSelectWFO); OnPropertyChanged(() => isEnableRun); }
        }

        public bool IsSelectMatrix
        {
            get { return _isSelectMatrix; }
            set { _isSelectMatrix = value; WFO.IsMO = value; OnPropertyChanged(() => IsSelectMatrix); OnPropertyChanged(() => isEnableRun); }
        }

        public bool IsGenetic
        {
            get { return _isGenetic; }
            set { _isGenetic = value; OnPropertyChanged(() => IsGenetic); }
        }

        /// <summary>
        /// The number of cases the chosen ranges give (the product of the inputs' step counts).
        /// </summary>
        public decimal Combinations => Inputs.Where(i => i.IsRange).Aggregate(1m, (n, i) => n * Math.Max(1, i.StepCount));

        /// <summary>
        /// Design-time start: no manager, nothing to read.
        /// </summary>
        public void Init()
        {
        }

        public void Init(ref IOptimizeManager iOptManager)
        {
            _optManager = iOptManager;
            var algProps = iOptManager as IOptAlgorithmProps;
            if (algProps != null)
            {
                IsSelectWFO = algProps.OptimizationType == EOptimizationType.eOT_WalkForward;
                IsSelectMatrix = algProps.OptimizationType == EOptimizationType.eOT_Matrix;
                IsSelectOptimize = !IsSelectWFO && !IsSelectMatrix;
                IsGenetic = algProps.OptAlgorithmGroup == EAlgorithmGroup.AG_Genetic;
            }
            LoadInputs(iOptManager.SignalContainerOpt as IOptimizableSignalContainer);
            WFO.Init(ref iOptManager);
            Robustness.Settings = WFO.RobustnessSettings;
            Criterion.Init(iOptManager as IOptCriteries);
            GA.Init(iOptManager);
        }

        /// <summary>
        /// One Input a signal input that supports optimisation, with its current value and range as the host keeps them.
        /// </summary>
        private void LoadInputs(IOptimizableSignalContainer signals)
        {
            if (signals == null)
                return;
            for (uint s = 0; s < signals.SignalCount; s++)
            {
                IOptimazableInputContainer inputs = signals.get_SignalInputs(s);
                for (uint i = 0; i < inputs.InputCount; i++)
                {
                    if (inputs[i] == 0)
                        continue;
                    string start, stop, step;
                    inputs.GetInputValues(i, out start, out stop, out step);
                    double current = ToDouble(inputs.get_LocalCurrentValue(i));
                    bool isFloating = inputs.get_InputValueType(i) != 0;
                    var input = new Input(signals[s], inputs.get_InputName(i), current, ToDouble(start), ToDouble(stop),
                        ToDouble(step), inputs.get_IsInputOptimizable(i) != 0, isFloating, !isFloating, ref inputs, i);
                    input.PropertyChanged += (o, e) => { OnPropertyChanged(() => Combinations); OnPropertyChanged(() => isEnableRun); };
                    Inputs.Add(input);
                }
            }
        }

        private static double ToDouble(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out result) ||
                   double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// Writes the choices to the host's objects; false when that fails or the host refuses the genetic
        /// algorithm's parameters (their message is shown in the view).
        /// </summary>
        private bool Save()
        {
            try
            {
                foreach (var input in Inputs)
                    input.SaveToContainer(true);
                var algProps = _optManager as IOptAlgorithmProps;
                if (algProps != null)
                {
                    algProps.OptimizationType = IsSelectWFO ? EOptimizationType.eOT_WalkForward
                        : IsSelectMatrix ? EOptimizationType.eOT_Matrix : EOptimizationType.eOT_Classic;
                    algProps.OptAlgorithmGroup = IsGenetic ? EAlgorithmGroup.AG_Genetic : EAlgorithmGroup.AG_Brutforce;
                }
                if (!IsSelectOptimize)
                {
                    WFO.RobustnessSettings = Robustness.Settings;
                    WFO.SaveToContainer();
                }
                Criterion.SaveToContainer();
                return !IsGenetic || GA.FlushAndVerify();
            }
            catch (Exception ex)
            {
                Trace.TraceError("{0}\r{1}", ex.Message, ex.StackTrace);
                return false;
            }
        }

        private void Run(Window window)
        {
            if (Save())
                Close(window, true);
        }

        /// <summary>
        /// Dynamic trading: the host forecasts the run with the choices made so far (its window owned by the
        /// wizard's) and gives back its length in seconds, negative for none.
        /// </summary>
        private void Forecast(Window window)
        {
            if (DynamicTradingActions == null || !Save())
                return;
            IntPtr hwnd = window == null ? IntPtr.Zero : new System.Windows.Interop.WindowInteropHelper(window).Handle;
            int seconds = DynamicTradingActions.ForecastOptimizationTime((ulong)hwnd.ToInt64());
            ForecastTime = seconds < 0 ? string.Empty : TimeSpan.FromSeconds(seconds).ToString();
        }

        private static void Close(Window window, bool result)
        {
            if (window == null)
                return;
            window.DialogResult = result;
        }

        public override void Dispose()
        {
            foreach (var input in Inputs)
                input.Dispose();
            Inputs.Clear();
            WFO.Dispose();
            Criterion.Dispose();
            GA.Dispose();
            Robustness.Dispose();
            _optManager = null;
            DynamicTradingActions = null;
            base.Dispose();
        }
    }
}
