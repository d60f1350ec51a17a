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

        public ObservableCollection<Input> Inputs { get; } = new ObservableCollection<Input>();
        public OptimizeWFO WFO { get; } = new OptimizeWFO();
        public OptimizeCriterionVM Criterion { get; } = new OptimizeCriterionVM();

        public bool DynamicTrading { get; set; }
        public IDynamicTradingActions DynamicTradingActions { get; set; }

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
            set { _isSelectMatrix = value; OnPropertyChanged(() => IsSelectMatrix); OnPropertyChanged(() => isEnableRun); }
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
            Criterion.Init(iOptManager as IOptCriteries);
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

        private void Run(Window window)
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
                    WFO.SaveToContainer();
                Criterion.SaveToContainer();
            }
            catch (Exception ex)
            {
                Trace.TraceError("{0}\r{1}", ex.Message, ex.StackTrace);
                return;
            }
            Close(window, true);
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
            _optManager = null;
            DynamicTradingActions = null;
            base.Dispose();
        }
    }
}
