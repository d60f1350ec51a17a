/*
 * Serializable data contract for one robustness operand: its operand kind, an array of serialized
 * parameter inputs, an integer parameter index and an all-flag, each exposed to the data contract
 * serializer.
 */
using ORWizard.Robustness.Enums;
using System.Runtime.Serialization;

namespace ORWizard.Robustness.Model.SerializeModel
{
    [DataContract()]
    public class RobustnessOperandSerialize
    {
        #region Properties
        [DataMember()]
        public ERobustnessOperand Operand { get; set; }

        [DataMember()]
        public RobustnessBaseParamInSerialize[] Params { get; set; }

        [DataMember()]
        public int indexParam { get; set; }

        [DataMember()]
        public bool IsAll { get; set; }
        #endregion
    }
}
