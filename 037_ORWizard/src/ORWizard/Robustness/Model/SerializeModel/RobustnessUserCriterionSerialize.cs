using System.Runtime.Serialization;
using ORWizard.Robustness.Enums;

namespace ORWizard.Robustness.Model.SerializeModel
{
    /// <summary>
    /// Data-contract form of a robustness criterion: what it checks and its operand.
    /// </summary>
    [DataContract()]
    public class RobustnessUserCriterionSerialize
    {
        [DataMember()]
        public ERobustnessCriterion Criterion { get; set; }

        [DataMember()]
        public RobustnessOperandSerialize Operand { get; set; }
    }
}
