/*
 * Edits the host's genetic-algorithm settings through a selector that the optimisation manager may
 * expose. Init casts the manager to that selector. Load reads the current algorithm's properties
 * object into local fields and then announces that every property changed. Switching the algorithm
 * or the custom-parameters flag reloads them. Each parameter setter keeps its value locally and
 * writes it straight to the properties object, so the host holds edits as they are made.
 * FlushAndVerify then asks the host to accept them and keeps its message in Error. Without a
 * selector, parameter setters only keep their values locally, and the algorithm and custom
 * switches do nothing.
 */
using BrineLia;
using OptimizationAlgoritms.interop;
using OptimizeManager.interop;

namespace ORWizard.ViewModel.SubViewModel
{
    /// <summary>
    /// The genetic algorithm's properties as the host's optimisation manager keeps them
    /// (IGAOptAlgorithmPropertiesSelector): the algorithm (basic or incremental) and its parameters,
    /// written to the host's properties object as they are edited; the host's optimal parameters
    /// unless custom ones are chosen.
    /// </summary>
    public class GAPropertiesVM : BaseViewModel
    {
        /// <summary>
        /// This is null when the manager does not offer genetic settings. Every host call below
        /// goes through it or _props with a null check.
        /// </summary>
        private IGAOptAlgorithmPropertiesSelector _selector;
        /// <summary>
        /// The current algorithm's properties object, replaced on each Load, so setters write to
        /// whichever algorithm was selected at that time.
        /// </summary>
        private IGeneticAlgorithmProperties _props;
        /// <summary>
        /// The upper bound for OffspringNumber, read once in Init. A value of 0 means no bound is
        /// applied.
        /// </summary>
        private uint _maxOffspringNumber;
        private uint _populationSize, _generationCount, _minGenerationCount, _offspringNumber;
        private double _crossOverProbability, _mutationProbability, _convergenceRate;
        private EGeneticAlgorithmConvergenceType _convergenceType;
        private EReplacementScheme _replacementScheme;
        private bool _enableElitism;
        private string _error;

        public EGAAlorithmType[] Algorithms { get; } = { EGAAlorithmType.GA_TypeBasic, EGAAlorithmType.GA_TypeIncremental };
        public EGeneticAlgorithmConvergenceType[] ConvergenceTypes { get; } = { EGeneticAlgorithmConvergenceType.eGACT_GenerationCount, EGeneticAlgorithmConvergenceType.eGACT_Convergence };
        public EReplacementScheme[] ReplacementSchemes { get; } = { EReplacementScheme.eRS_ReplaceParent, EReplacementScheme.eRS_ReplaceRandom, EReplacementScheme.eRS_ReplaceWorst, EReplacementScheme.eRS_ReplaceBest };

        public bool IsAvailable => _selector != null;

        public void Init(IOptimizeManager manager)
        {
            _selector = manager as IGAOptAlgorithmPropertiesSelector;
            if (_selector != null)
                _maxOffspringNumber = manager.MaxOffspringNumber;
            // Load runs even without a selector: it leaves _props null and still refreshes the
            // whole view.
            Load();
        }

        /// <summary>Reads the current algorithm's parameters from its properties object.</summary>
        private void Load()
        {
            // A missing selector, or a properties object that is not genetic, leaves _props null,
            // and the fields keep their last values.
            _props = _selector?.GetAlgorithmProperties(_selector.CurrentAlgorithm) as IGeneticAlgorithmProperties;
            // The basic and incremental algorithms expose separate interfaces. Each branch reads
            // the shared parameters plus its own: elitism for basic, replacement scheme and
            // offspring number for incremental.
            if (_props is ISimpleGAProperties simple)
            {
                _populationSize = simple.GetPopulationSize();
                _crossOverProbability = simple.GetCrossOverProbability();
                _mutationProbability = simple.GetMutationProbability();
                _convergenceType = simple.GetConvergenceType();
                _generationCount = simple.GetGenerationCount();
                _minGenerationCount = simple.GetMinGenerationCount();
                _convergenceRate = simple.GetConvergenceRate();
                _enableElitism = simple.GetEnableElitism();
            }
            else if (_props is IIncrementaGAProperties incremental)
            {
                _populationSize = incremental.GetPopulationSize();
                _crossOverProbability = incremental.GetCrossOverProbability();
                _mutationProbability = incremental.GetMutationProbability();
                _convergenceType = incremental.GetConvergenceType();
                _generationCount = incremental.GetGenerationCount();
                _minGenerationCount = incremental.GetMinGenerationCount();
                _convergenceRate = incremental.GetConvergenceRate();
                _replacementScheme = incremental.GetReplacementScheme();
                _offspringNumber = incremental.GetOffspringNumber();
            }
            // An empty property name tells bindings that every property may have changed, so one
            // call refreshes the whole view after a reload.
            OnPropertyChanged(string.Empty);
        }

        public EGAAlorithmType CurrentAlgorithm
        {
            // Without a selector, the view shows the basic algorithm.
            get { return _selector?.CurrentAlgorithm ?? EGAAlorithmType.GA_TypeBasic; }
            set
            {
                if (_selector == null)
                    return;
                _selector.CurrentAlgorithm = value;
                // Reloading is needed because the new algorithm has its own properties object and
                // values; without it, setters would still write to the previous one.
                Load();
            }
        }

        public bool IsIncremental => CurrentAlgorithm == EGAAlorithmType.GA_TypeIncremental;

        /// <summary>Off: the host works out the parameters itself (they are read again).</summary>
        public bool IsCustomParams
        {
            get { return _selector != null && _selector.IsCustomParams; }
            set
            {
                if (_selector == null)
                    return;
                _selector.IsCustomParams = value;
                string error = null;
                // Turning custom parameters off makes the host calculate them. On failure its
                // message goes to Error, which is otherwise left as it was. Either way the values
                // are read again.
                if (!value && !_selector.CalculateOptimalParams(out error))
                    Error = error;
                Load();
            }
        }

        public uint PopulationSize
        {
            get { return _populationSize; }
            // Setters neither validate nor compare values: each value reaches the host at once,
            // and a refusal only surfaces in FlushAndVerify.
            set { _populationSize = value; _props?.SetPopulationSize(value, 0); OnPropertyChanged(() => PopulationSize); }
        }

        public double CrossOverProbability
        {
            get { return _crossOverProbability; }
            set { _crossOverProbability = value; _props?.SetCrossOverProbability(value); OnPropertyChanged(() => CrossOverProbability); }
        }

        public double MutationProbability
        {
            get { return _mutationProbability; }
            set { _mutationProbability = value; _props?.SetMutationProbability(value); OnPropertyChanged(() => MutationProbability); }
        }

        public EGeneticAlgorithmConvergenceType ConvergenceType
        {
            get { return _convergenceType; }
            set { _convergenceType = value; _props?.SetConvergenceType(value); OnPropertyChanged(() => ConvergenceType); }
        }

        public uint GenerationCount
        {
            get { return _generationCount; }
            set { _generationCount = value; _props?.SetGenerationCount(value); OnPropertyChanged(() => GenerationCount); }
        }

        public uint MinGenerationCount
        {
            get { return _minGenerationCount; }
            set { _minGenerationCount = value; _props?.SetMinGenerationCount(value); OnPropertyChanged(() => MinGenerationCount); }
        }

        public double ConvergenceRate
        {
            get { return _convergenceRate; }
            set { _convergenceRate = value; _props?.SetConvergenceRate(value); OnPropertyChanged(() => ConvergenceRate); }
        }

        /// <summary>The basic algorithm only.</summary>
        public bool EnableElitism
        {
            get { return _enableElitism; }
            // On the incremental algorithm's object this cast gives null, so only the local field
            // and notification change.
            set { _enableElitism = value; (_props as ISimpleGAProperties)?.SetEnableElitism(value); OnPropertyChanged(() => EnableElitism); }
        }

        /// <summary>The incremental algorithm only.</summary>
        public EReplacementScheme ReplacementScheme
        {
            get { return _replacementScheme; }
            set { _replacementScheme = value; (_props as IIncrementaGAProperties)?.SetReplacementScheme(value); OnPropertyChanged(() => ReplacementScheme); }
        }

        /// <summary>The incremental algorithm only; at most the manager's MaxOffspringNumber.</summary>
        public uint OffspringNumber
        {
            get { return _offspringNumber; }
            set
            {
                // With a bound of 50, setting 80 stores and sends 50, while setting 30 keeps 30.
                // With a bound of 0, any value passes.
                _offspringNumber = _maxOffspringNumber > 0 && value > _maxOffspringNumber ? _maxOffspringNumber : value;
                (_props as IIncrementaGAProperties)?.SetOffspringNumber(_offspringNumber);
                // The notification follows the clamp, so a bound view shows the clamped number
                // rather than the one typed.
                OnPropertyChanged(() => OffspringNumber);
            }
        }

        public string Error
        {
            get { return _error; }
            private set { _error = value; OnPropertyChanged(() => Error); }
        }

        /// <summary>Hands the parameters to the host; false (with the host's message in Error) when it refuses them.</summary>
        public bool FlushAndVerify()
        {
            string error = null;
            // A missing selector counts as success, so the wizard's Save is not blocked when
            // genetic settings are unavailable.
            bool ok = _selector == null || _selector.FlushAndVerifyParams(out error);
            // Success clears any earlier message, including one left by the optimal-parameter
            // calculation.
            Error = ok ? null : error;
            return ok;
        }

        public override void Dispose()
        {
            // Only the references are dropped. Any later setter call then changes local fields
            // alone.
            _props = null;
            _selector = null;
            base.Dispose();
        }
    }
}
