/*
 * Holds an operand parameter's state as plain data-contract members for saving and loading.
 */
using System.Runtime.Serialization;
using ORWizard.Robustness.Enums;

namespace ORWizard.Robustness.Model.SerializeModel
{
    /// <summary>
    /// Data-contract form of an operand's parameter.
    /// </summary>
    [DataContract()]
    public class RobustnessBaseParamInSerialize
    {
        [DataMember()]
        public double Value { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public double Min { get; set; }

        [DataMember()]
        public double Max { get; set; }

        /// <summary>
        /// The operations are kept as raw enum values rather than display items.
        /// OperationIndexSelected indexes into this array in its stored order.
        /// </summary>
        [DataMember()]
        public ERobustnessOperation[] Operations { get; set; }

        [DataMember()]
        public int OperationIndexSelected { get; set; }

        [DataMember()]
        public ERobustnessInput Input { get; set; }
    }
}
