using System.Collections.Generic;
using ORWizard.Robustness.Enums;
using ORWizard.Robustness.Model;

namespace ORWizard.Robustness.Interface
{
    /// <summary>
    /// The operand of a robustness criterion: its parameters, the one selected, and whether the criterion
    /// checks all of them (a range) rather than one comparison.
    /// </summary>
    public interface IRobustnessOperand
    {
        ERobustnessOperand Operand { get; }
        bool IsAll { get; }
        IEnumerable<RobustnessBaseParamIn> Params { get; }
        RobustnessBaseParamIn SelectedParam { get; }
        IRobustnessOperand Copy();
    }
}
