/*
 * Base of robustness operands: subclasses set Params and supply Operand, IsAll and Copy, while the
 * base tracks the selected parameter by index and raises change notifications whenever that index
 * is set.
 */
using System.Collections.Generic;
using System.Linq;
using BrineLia;
using ORWizard.Robustness.Enums;
using ORWizard.Robustness.Interface;

namespace ORWizard.Robustness.Model
{
    /// <summary>
    /// Base of the operands: holds the parameters and the index of the selected one.
    /// </summary>
    public abstract class ROperandBase : Notify, IRobustnessOperand
    {
        private int _indexParam;

        public abstract ERobustnessOperand Operand { get; }
        public abstract bool IsAll { get; }
        public IEnumerable<RobustnessBaseParamIn> Params { get; protected set; }

        public int IndexParam
        {
            get { return _indexParam; }
            set
            {
                _indexParam = value;
                OnPropertyChanged(() => SelectedParam);
                OnPropertyChanged("OnChangeRobustnessOperand");
            }
        }

        /// <summary>
        /// ElementAtOrDefault gives null when Params is null or the index is out of range.
        /// </summary>
        public RobustnessBaseParamIn SelectedParam => Params?.ElementAtOrDefault(_indexParam);

        public abstract IRobustnessOperand Copy();
    }
}
