/*
 * Edits a list of robustness criteria and converts it to and from one JSON string. The Settings
 * getter maps each RobustnessUserCriterion to its serialize form and writes the array as UTF-8
 * with DataContractJsonSerializer. The setter disposes and clears the current criteria, parses the
 * text, and builds a ROperandPercent for each stored item. Text that fails to parse is kept
 * unchanged and returned by the getter while the list stays empty. The add and remove commands
 * change the same collection, and every criterion that leaves it is disposed.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Input;
using BrineLia;
using ORWizard.Robustness.Enums;
using ORWizard.Robustness.Model;
using ORWizard.Robustness.Model.Operand;
using ORWizard.Robustness.Model.SerializeModel;

namespace ORWizard.ViewModel.SubViewModel
{
    /// <summary>
    /// The robustness criteria of a walk-forward or matrix optimisation. They travel to and from the
    /// host's optimizer as its RobustnessSettings text: the criteria in their data-contract JSON form.
    /// </summary>
    public class RobustnessVM : BaseViewModel
    {
        /// <summary>
        /// The default operation list. It is used for new criteria and for stored parameters that
        /// carry no operations of their own.
        /// </summary>
        private static readonly ERobustnessOperation[] Operations =
        {
            ERobustnessOperation.MoreEqually, ERobustnessOperation.More, ERobustnessOperation.LessEqually,
            ERobustnessOperation.Less, ERobustnessOperation.Equally
        };

        /// <summary>A host text that is not such JSON, handed back unchanged while no criterion is added.</summary>
        private string _foreignSettings;

        public RobustnessVM()
        {
            // A new criterion starts as NetProfit with a percent operand of 50 in the range 0 to
            // 100.
            AddCommand = new BaseCommand(() => Criteria.Add(new RobustnessUserCriterion
            {
                Operand = new ROperandPercent(50, 0, 100, Operations),
                Criterion = ERobustnessCriterion.NetProfit
            }));
            RemoveCommand = new BaseCommand(o =>
            {
                var criterion = o as RobustnessUserCriterion;
                // Disposes only when the item was really in the list; any other parameter, or an
                // item already removed, does nothing.
                if (criterion != null && Criteria.Remove(criterion))
                    criterion.Dispose();
            });
        }

        public ObservableCollection<RobustnessUserCriterion> Criteria { get; } = new ObservableCollection<RobustnessUserCriterion>();
        public ERobustnessCriterion[] CriterionTypes { get; } = (ERobustnessCriterion[])Enum.GetValues(typeof(ERobustnessCriterion));
        public ICommand AddCommand { get; }
        public ICommand RemoveCommand { get; }

        /// <summary>The criteria as the host keeps them; a text that is not such JSON gives no criteria.</summary>
        public string Settings
        {
            get
            {
                // Unparsed host text comes back unchanged only while the list is empty. Once a
                // criterion is added, the getter writes JSON and that text is lost.
                if (Criteria.Count == 0 && _foreignSettings != null)
                    return _foreignSettings;
                // indexParam is read only from ROperandBase operands; any other operand stores 0.
                var items = Criteria.Select(c => new RobustnessUserCriterionSerialize
                {
                    Criterion = c.Criterion,
                    Operand = new RobustnessOperandSerialize
                    {
                        Operand = c.Operand.Operand,
                        IsAll = c.Operand.IsAll,
                        indexParam = (c.Operand as ROperandBase)?.IndexParam ?? 0,
                        Params = c.Operand.Params.Select(p => new RobustnessBaseParamInSerialize
                        {
                            Value = p.Value,
                            Name = p.Name,
                            Min = p.Min,
                            Max = p.Max,
                            Operations = p.Operations.Select(op => op.Operation).ToArray(),
                            OperationIndexSelected = p.OperationIndexSelected,
                            Input = p.Input
                        }).ToArray()
                    }
                }).ToArray();
                using (var stream = new MemoryStream())
                {
                    new DataContractJsonSerializer(typeof(RobustnessUserCriterionSerialize[])).WriteObject(stream, items);
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            set
            {
                // Old criteria are disposed before the list is cleared, because Clear alone would
                // not release them.
                foreach (var c in Criteria)
                    c.Dispose();
                Criteria.Clear();
                // Reset here so that only a failed parse of this value keeps foreign text.
                _foreignSettings = null;
                RobustnessUserCriterionSerialize[] items;
                try
                {
                    using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(value ?? string.Empty)))
                        items = (RobustnessUserCriterionSerialize[])new DataContractJsonSerializer(typeof(RobustnessUserCriterionSerialize[])).ReadObject(stream);
                }
                catch (Exception)
                {
                    // Any exception while parsing keeps the raw value and leaves the list empty.
                    _foreignSettings = value;
                    return;
                }
                // Items whose operand has no parameters are skipped, because the operand is built
                // from the first parameter. A null array counts as no items.
                foreach (var item in (items ?? new RobustnessUserCriterionSerialize[0]).Where(i => i?.Operand?.Params != null && i.Operand.Params.Length > 0))
                {
                    var first = item.Operand.Params[0];
                    // Range, value and operations come from the first parameter, falling back to
                    // the default operations. Every parameter's Input other than None is passed as
                    // a list.
                    var operand = new ROperandPercent(first.Value, first.Min, first.Max, first.Operations ?? Operations,
                        item.Operand.Params.Select(p => p.Input).Where(i => i != ERobustnessInput.None).ToList());
                    // Values are copied pairwise up to the shorter of the stored and built
                    // parameter counts. For example, three stored and two built copies two.
                    for (int i = 0; i < item.Operand.Params.Length && i < operand.Params.Count(); i++)
                    {
                        operand.Params.ElementAt(i).Value = item.Operand.Params[i].Value;
                        operand.Params.ElementAt(i).OperationIndexSelected = item.Operand.Params[i].OperationIndexSelected;
                    }
                    // IndexParam is restored after the parameter values.
                    operand.IndexParam = item.Operand.indexParam;
                    Criteria.Add(new RobustnessUserCriterion { Operand = operand, Criterion = item.Criterion });
                }
            }
        }

        public override void Dispose()
        {
            foreach (var c in Criteria)
                c.Dispose();
            Criteria.Clear();
            base.Dispose();
        }
    }
}
