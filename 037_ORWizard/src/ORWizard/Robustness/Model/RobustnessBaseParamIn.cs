/*
 * Models an operand's parameter: a value with bounds, a name, the comparisons it allows and an
 * optional input it is taken from. Each allowed comparison is wrapped in an item that supplies its
 * symbol for display. The parameter keeps the chosen comparison as an index into that list.
 * Changing the value or the selection raises the property's own notification and then a shared
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using BrineLia;
using ORWizard.Robustness.Enums;

namespace ORWizard.Robustness.Model
{
    /// <summary>
    /// One comparison a parameter allows, with its text.
    /// </summary>
    public class RobustnessOperationItem
    {
        public RobustnessOperationItem(ERobustnessOperation operation)
        {
            Operation = operation;
        }

        public ERobustnessOperation Operation { get; private set; }

        public string Name
        {
            get
            {
                switch (Operation)
                {
                    case ERobustnessOperation.Less: return "<";
                    case ERobustnessOperation.LessEqually: return "<=";
                    case ERobustnessOperation.More: return ">";
                    case ERobustnessOperation.MoreEqually: return ">=";
                    // Every operation value not listed above shows as "=".
                    default: return "=";
                }
            }
        }
    }

    /// <summary>
    /// A parameter of an operand: its value within Min..Max, its unit name, the comparisons it allows with
    /// the one selected, and the input it is taken of. A change is announced as "OnChangeRobustnessBaseParamIn".
    /// </summary>
    public class RobustnessBaseParamIn : Notify
    {
        private double _value;
        /// <summary>
        /// This is an index into Operations. It starts at 0 and is stored as given, without a check
        /// against the list's length.
        /// </summary>
        private int _operationIndexSelected;

        public RobustnessBaseParamIn(double value, string name, double min, double max,
            IEnumerable<ERobustnessOperation> operations, ERobustnessInput input = ERobustnessInput.None)
        {
            _value = value;
            Name = name;
            Min = min;
            Max = max;
            // Each operation is wrapped once, in the given order, so OperationIndexSelected refers
            // to this order.
            Operations = operations.Select(o => new RobustnessOperationItem(o)).ToList();
            Input = input;
        }

        public string Name { get; private set; }
        public double Min { get; private set; }
        public double Max { get; private set; }
        public List<RobustnessOperationItem> Operations { get; private set; }
        public ERobustnessInput Input { get; private set; }
        public bool IsInput => Input != ERobustnessInput.None;
        /// <summary>
        /// This is the enum member's text, so it reads "None" when the parameter has no input.
        /// </summary>
        public string InputName => Input.ToString();

        public double Value
        {
            get { return _value; }
            set
            {
                // The setter does not compare with the old value, so setting the same number still
                // raises both notifications.
                _value = value;
                OnPropertyChanged(() => Value);
                // OperationIndexSelected raises this same name too, so a listener on it hears
                // about both kinds of change through one event.
                OnPropertyChanged("OnChangeRobustnessBaseParamIn");
            }
        }

        public int OperationIndexSelected
        {
            get { return _operationIndexSelected; }
            set
            {
                _operationIndexSelected = value;
                OnPropertyChanged(() => OperationIndexSelected);
                OnPropertyChanged("OnChangeRobustnessBaseParamIn");
            }
        }
    }
}
