/*
 * Models a percentage operand for robustness settings. It holds one parameter, or one parameter
 * per input, and each parameter shares the same value, '%' unit, range and operations. The operand
 * reports itself as PercentInput as soon as any parameter carries an input other than None.
 */
using ORWizard.Robustness.Enums;
using ORWizard.Robustness.Interface;
using System.Collections.Generic;
using System.Linq;

namespace ORWizard.Robustness.Model.Operand
{
    public class ROperandPercent : ROperandBase
    {
        public override ERobustnessOperand Operand => Params.Any(p => p.Input != ERobustnessInput.None) ? ERobustnessOperand.PercentInput : ERobustnessOperand.Percent;

        public override bool IsAll => false;

        public ROperandPercent(double value, double min, double max, IEnumerable<ERobustnessOperation> operations, IEnumerable<ERobustnessInput> inputs = null)
        {
            var @params = new List<RobustnessBaseParamIn>();
            // A null or empty input list gives a single parameter with no input.
            if (inputs == null || !inputs.Any())
            {
                @params.Add(new RobustnessBaseParamIn(value, "%", min, max, operations));
            }
            else
            {
                foreach (var input in inputs)
                {
                    @params.Add(new RobustnessBaseParamIn(value, "%", min, max, operations, input));
                }
            }
            Params = @params;
        }

        public override IRobustnessOperand Copy()
        {
            // Builds an equal operand from the first parameter's value, range and operations plus
            // every non-None input. ElementAt(0) requires Params to be non-empty.
            return new ROperandPercent((double)Params.ElementAt(0).Value, Params.ElementAt(0).Min, Params.ElementAt(0).Max, Params.ElementAt(0).Operations.Select(o => o.Operation).ToArray(), Params.Where(pI => pI.Input != ERobustnessInput.None).Select(pI => pI.Input).ToList());
        }
    }
}
