/*
 * Edits the optimisation criterion held by an IOptCriteries object. Init copies the criterion
 * names, selected index, direction, category and custom function text from it, and SaveToContainer
 * writes them back. Setting CustomFunction asks the same object to verify the text and stores any
 * failure message in CustomError; together with IsCustom, that message drives HasErrors. Init must
 * run first, because verification and saving are both skipped while the reference is null. Dispose
 * drops the reference, so a later save does nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using BrineLia;
using OptimizeManager.interop;

namespace ORWizard.ViewModel.SubViewModel
{
    /// <summary>
    /// The optimisation criterion: a standard criterion from the host's list, maximised or minimised, or a custom
    /// fitness function that the host checks before it is taken.
    /// </summary>
    public class OptimizeCriterionVM : BaseViewModel
    {
        /// <summary>
        /// Null until Init receives a non-null object, and null again after Dispose.
        /// </summary>
        private IOptCriteries _criteria;
        private int _selectedIndex;
        private bool _isMaximize = true;
        private bool _isCustom;
        private string _customFunction;
        private string _customError;

        public List<string> CriteriaNames { get; } = new List<string>();

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; OnPropertyChanged(() => SelectedIndex); }
        }

        public bool IsMaximize
        {
            get { return _isMaximize; }
            set { _isMaximize = value; OnPropertyChanged(() => IsMaximize); }
        }

        public bool IsCustom
        {
            get { return _isCustom; }
            // HasErrors depends on IsCustom, so it is raised here too. Switching to a standard
            // criterion ends the error state without clearing CustomError.
            set { _isCustom = value; OnPropertyChanged(() => IsCustom); OnPropertyChanged(() => HasErrors); }
        }

        public string CustomFunction
        {
            get { return _customFunction; }
            set
            {
                _customFunction = value;
                string error = null;
                // A null text is checked as an empty string. A failed check that returns no
                // message still gets a non-empty error, so HasErrors turns true. A passed check
                // leaves error null and clears the previous message.
                if (_criteria != null && !_criteria.VerifyCFF(value ?? string.Empty, out error) && string.IsNullOrEmpty(error))
                    error = "?";
                CustomError = error;
                OnPropertyChanged(() => CustomFunction);
            }
        }

        public string CustomError
        {
            get { return _customError; }
            private set { _customError = value; OnPropertyChanged(() => CustomError); OnPropertyChanged(() => HasErrors); }
        }

        public bool HasErrors => IsCustom && !string.IsNullOrEmpty(CustomError);

        public void Init(IOptCriteries criteria)
        {
            _criteria = criteria;
            if (criteria == null)
                return;
            for (uint i = 0; i < criteria.CriteriaCount; i++)
                CriteriaNames.Add(criteria.GetCriterionName(i));
            ECriterionFunctorType functor;
            SelectedIndex = (int)criteria.GetCurrentOptCriterion(out functor);
            // Any functor other than eCFT_Greater is shown as minimise.
            IsMaximize = functor == ECriterionFunctorType.eCFT_Greater;
            IsCustom = criteria.CriteriaCategory == ECriterionCategory.eCC_Custom;
            // Sets the field rather than the property, so the stored function is loaded without
            // running verification and CustomError keeps its previous value.
            _customFunction = criteria.CFF;
        }

        public void SaveToContainer()
        {
            if (_criteria == null)
                return;
            _criteria.CriteriaCategory = IsCustom ? ECriterionCategory.eCC_Custom : ECriterionCategory.eCC_Standard;
            // The function text is written only in custom mode, so the host's stored function is
            // left alone when a standard criterion is saved.
            if (IsCustom)
                _criteria.CFF = CustomFunction;
            // A negative index, such as -1 when the list has no selection, becomes 0 before the
            // cast to uint.
            _criteria.SetCurrentOptCriterion((uint)Math.Max(0, SelectedIndex),
                IsMaximize ? ECriterionFunctorType.eCFT_Greater : ECriterionFunctorType.eCFT_Less);
        }

        public override void Dispose()
        {
            _criteria = null;
            base.Dispose();
        }
    }
}
