/*
 * Holds one user-defined robustness criterion, made of a criterion kind and an operand whose
 * parameters define a target value or range, and checks arrays of computed values against it.
 * Assigning Operand detaches the change handler from the previous operand and its parameters and
 * attaches it to the new ones. Their change notifications are then relayed upward together with a
 * refreshed MiniDescription. GetIsPassedRobustness returns pass or fail and, when asked, fills
 * IsViewFail and ViewFailMessage with the nearest reachable value. Dispose detaches the handlers
 * and disposes the operand when it supports IDisposable.
 */
using ORWizard.Properties;
using ORWizard.Robustness.Enums;
using ORWizard.Robustness.Interface;
using BrineLia;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using VisualLibrary.Converters;

namespace ORWizard.Robustness.Model
{
    public class RobustnessUserCriterion : Notify, IDisposable
    {
        #region Fields

        private string _description;
        private ERobustnessCriterion _criterion;
        private IRobustnessOperand _operand;
        private bool _isSelected;
        private bool _isView;
        private bool _isViewFail;
        private string _viewFailMessage;

        /// <summary>
        /// Set when the instance is created, so items keep their creation order unless CreatedTime
        /// is assigned later.
        /// </summary>
        private DateTime _createdTime = DateTime.Now;
        #endregion

        #region Methods

        /// <summary>
        /// Attaches the relay handler to the operand itself, only when it derives from Notify, and
        /// to every parameter in Params; does nothing when no operand is set.
        /// </summary>
        private void Subscribe()
        {
            if (_operand != null)
            {
                var op = _operand as Notify;
                if (op != null)
                    op.PropertyChanged += RobustnessOperand_PropertyChanged;
                if (_operand != null && _operand.Params != null)
                    foreach (var item in _operand.Params)
                        item.PropertyChanged += RobustnessOperand_PropertyChanged;
            }
        }

        /// <summary>
        /// Counterpart of Subscribe, run before the operand is replaced and on disposal; each
        /// handler is removed only when that object's isPropertyChanged flag is true.
        /// </summary>
        private void Unsubscribe()
        {
            if (_operand != null)
            {
                if (_operand.Params != null)
                    foreach (var item in _operand.Params)
                    {
                        if (item.isPropertyChanged)
                            item.PropertyChanged -= RobustnessOperand_PropertyChanged;
                    }

                var op = _operand as Notify;
                if (op != null)
                    if (op.isPropertyChanged)
                        op.PropertyChanged -= RobustnessOperand_PropertyChanged;
            }
        }

        /// <summary>
        /// Returns true only when values is non-empty, holds no NaN and every value satisfies the
        /// operand. With IsAll the whole array must lie inside SelectedParam's Min..Max; otherwise
        /// each value is compared with SelectedParam.Value using the selected operation. A null,
        /// empty or NaN-containing array fails. When isSetFailView is true, IsViewFail and
        /// ViewFailMessage are updated too; otherwise the method changes no state.
        /// </summary>
        public bool GetIsPassedRobustness(double[] values, bool isSetFailView = false)
        {
            // These stay NaN unless a nearest value inside the parameter's Min..Max is found, and
            // NaN later selects the cannot-be-reached message.
            double almostMinCalcValue = Double.NaN;
            double almostMaxCalcValue = Double.NaN;
            bool res = values != null && values.Any() && values.All(v => !Double.IsNaN(v));

            if (res)
            {
                if (Operand.IsAll)
                {
                    var min = values.Min();
                    var max = values.Max();
                    res = min >= Operand.SelectedParam.Min && max <= Operand.SelectedParam.Max;
                    if (!res && min >= Operand.SelectedParam.Min && max <= Operand.SelectedParam.Max)
                    {
                        almostMinCalcValue = min;
                        almostMaxCalcValue = max;
                    }
                }
                else
                {
                    // The comparison comes from the selected parameter's Operations list at
                    // OperationIndexSelected.
                    var operation = Operand.SelectedParam.Operations[Operand.SelectedParam.OperationIndexSelected].Operation;
                    var ninf = 0.0;
                    switch (operation)
                    {
                        case ERobustnessOperation.Equally:
                            res = values.All(v => v == Operand.SelectedParam.Value);
                            // If every value is the same single number but not the target, that
                            // number is reported as the nearest one.
                            if (!res && values.Distinct().Count() == 1)
                                almostMinCalcValue = values.First();
                            break;
                        case ERobustnessOperation.Less:
                            res = values.All(v => v < Operand.SelectedParam.Value);
                            // For Less the largest value decides. For example, Value 5 with values
                            // {3, 6} fails, ninf is 6, and if 6 lies inside Min..Max the reported
                            // value is 6 plus 1e-9.
                            ninf = values.Max();
                            if (!res && ninf >= Operand.SelectedParam.Min && ninf <= Operand.SelectedParam.Max)
                                almostMinCalcValue = ninf + Math.Pow(10, -9);//Заглушка с порогом
                            break;
                        case ERobustnessOperation.LessEqually:
                            res = values.All(v => v <= Operand.SelectedParam.Value);
                            // Same as Less, but the bound is inclusive, so the largest value is
                            // reported unchanged.
                            ninf = values.Max();
                            if (!res && ninf >= Operand.SelectedParam.Min && ninf <= Operand.SelectedParam.Max)
                                almostMinCalcValue = ninf;
                            break;
                        case ERobustnessOperation.More:
                            res = values.All(v => v > Operand.SelectedParam.Value);
                            // For More the smallest value decides, and it is reported shifted down
                            // by 1e-9 when it lies inside Min..Max.
                            ninf = values.Min();
                            if (!res && ninf >= Operand.SelectedParam.Min && ninf <= Operand.SelectedParam.Max)
                                almostMinCalcValue = ninf - Math.Pow(10, -9);//Заглушка с порогом
                            break;
                        case ERobustnessOperation.MoreEqually:
                            res = values.All(v => v >= Operand.SelectedParam.Value);
                            // For example, Value 5 with values {4, 7} fails on 4, which is
                            // reported unchanged when it lies inside Min..Max.
                            ninf = values.Min();
                            if (!res && ninf >= Operand.SelectedParam.Min && ninf <= Operand.SelectedParam.Max)
                                almostMinCalcValue = ninf;
                            break;
                    }
                }
            }
            // A passing result clears IsViewFail but leaves the last ViewFailMessage in place.
            if (isSetFailView)
            {
                if (!res)
                {
                    IsViewFail = true;

                    // Range criteria format both ends of the nearest range, and single-value
                    // criteria format only the nearest value.
                    if (Double.IsNaN(almostMinCalcValue))
                        ViewFailMessage = Resources.RobustnessCanNotReached;
                    else if (Operand.IsAll)
                        ViewFailMessage = String.Format(Resources.RobustnessNearestRangeValue,
                            almostMinCalcValue.ToString(almostMinCalcValue.GetStringFormatForValues()),
                            almostMaxCalcValue.ToString(almostMaxCalcValue.GetStringFormatForValues()));
                    else
                        ViewFailMessage = String.Format(Resources.RobustnessNearestValue, almostMinCalcValue.GetStringViewFormatValue());
                }
                else IsViewFail = false;
            }
            return res;
        }

        /// <summary>
        /// Forwards only the two operand change names, raised by the operand or its parameters,
        /// under the same names. It then announces MiniDescription because that text is built from
        /// the operand. Other property names are ignored.
        /// </summary>
        private void RobustnessOperand_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var isChanged = false;
            if (e.PropertyName == "OnChangeRobustnessOperand")
            {
                OnPropertyChanged(() => "OnChangeRobustnessOperand");
                isChanged = true;
            }
            else if (e.PropertyName == "OnChangeRobustnessBaseParamIn")
            {
                OnPropertyChanged(() => "OnChangeRobustnessBaseParamIn");
                isChanged = true;
            }
            if (isChanged)
                OnPropertyChanged(() => MiniDescription);
        }

        private static Func<double, bool> ft;

        #endregion

        #region Properities
        /// <summary>
        /// Время создания элемента в коллекции робастности (для сортировки)
        /// </summary>
        public DateTime CreatedTime
        {
            get { return _createdTime; }
            set
            {
                _createdTime = value;
                OnPropertyChanged(() => CreatedTime);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged(() => Description);
            }
        }

        public ERobustnessCriterion Criterion
        {
            get { return _criterion; }
            set
            {
                _criterion = value;
                OnPropertyChanged(() => Criterion);
                // MiniDescription and NameCriterion are both derived from Criterion, so both are
                // re-announced here.
                OnPropertyChanged(() => MiniDescription);
                OnPropertyChanged(() => NameCriterion);
            }
        }

        public string NameCriterion { get { return RobustnessBaseCriterion.NameCriterionOfType(Criterion); } }

        public IRobustnessOperand Operand
        {
            get { return _operand; }
            set
            {
                // Handlers must leave the old operand before it is replaced; otherwise it would
                // keep raising events into this object.
                Unsubscribe();
                _operand = value;
                Subscribe();
                OnPropertyChanged(() => MiniDescription);
                OnPropertyChanged(() => Operand);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        public bool IsView
        {
            get { return _isView; }
            set
            {
                _isView = value;
                OnPropertyChanged(() => IsView);
            }
        }

        /// <summary>
        /// Rebuilt on every read: the criterion name, followed either by every parameter as a name
        /// and value pair, or by the selected operation name, the value and the parameter name,
        /// with an of-input suffix for input parameters. Values are formatted through _dfvConv as
        /// currency for Money operands and as plain numbers otherwise.
        /// </summary>
        public string MiniDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(String.Format("{0} ", NameCriterion));
                if (Operand.IsAll)
                    for (var i = 0; i < Operand.Params.Count(); i++)
                    {
                        var item = Operand.Params.ElementAt(i);
                        sb.Append(String.Format("{0} {1}", item.Name,
                                                           _dfvConv.Convert(item.Value, typeof(double), Operand.Operand == ERobustnessOperand.Money ? "currency" : "number", CultureInfo.CurrentCulture)));
                        // The separator goes only between items, so the text has no trailing
                        // comma.
                        if (i < Operand.Params.Count() - 1) sb.Append(", ");
                    }
                else
                {
                    var p = Operand.SelectedParam;
                    if (p != null)
                    {
                        sb.Append(String.Format("{0} {1} {2}", p.Operations[p.OperationIndexSelected].Name,
                                                       _dfvConv.Convert(p.Value, typeof(double), Operand.Operand == ERobustnessOperand.Money ? "currency" : "number", CultureInfo.CurrentCulture), p.Name));
                        if (p.IsInput) sb.Append(String.Format(" of {0}", p.InputName));
                    }
                }
                return sb.ToString();
            }
        }

        public bool IsViewFail
        {
            get { return _isViewFail; }
            set
            {
                _isViewFail = value;
                OnPropertyChanged(() => IsViewFail);
            }
        }

        public string ViewFailMessage
        {
            get { return _viewFailMessage; }
            set
            {
                _viewFailMessage = value;
                OnPropertyChanged(() => ViewFailMessage);
            }
        }

        /// <summary>
        /// Used by the MiniDescription getter to format parameter values.
        /// </summary>
        private DigitsFormatViewConverter _dfvConv = new DigitsFormatViewConverter();
        #endregion

        /// <summary>
        /// Detaches the handlers before disposing the operand; Operand itself stays assigned
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            Unsubscribe();
            var disp_op = Operand as IDisposable;
            if (disp_op != null) disp_op.Dispose();
        }
    }
}
