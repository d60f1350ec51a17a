using System;
using System.Collections.Generic;
using System.Linq;
using BrineLia;

namespace ORV.OResultData
{
    /// <summary>
    /// One input of the results as the chart's input selector shows it: the distinct values it takes
    /// (ascending) and its combo box, whose first AxisCount entries put the input on an axis (X, then
    /// Y) and whose other entries hold it at one of its values.
    /// </summary>
    public class InputInfo : Notify
    {
        private readonly List<double> _values = new List<double>();
        private readonly HashSet<int> _refIndexes = new HashSet<int>();
        private int _selectedComboIndex = -1;

        public InputInfo(int axisCount, int myIndex, string name)
        {
            AxisCount = axisCount;
            MyIndex = myIndex;
            Name = name;
        }

        public event EventHandler ComboXAxisSelected;
        public event EventHandler ComboYAxisSelected;
        public event EventHandler ComboSelectionReset;

        public int AxisCount { get; }
        public int MyIndex { get; }
        public string Name { get; }

        public List<double> Values => _values;
        public double MinVal => _values.Count > 0 ? _values[0] : double.NaN;
        public double MaxVal => _values.Count > 0 ? _values[_values.Count - 1] : double.NaN;

        /// <summary>Adds a value of a row; each value is kept once, in ascending order.</summary>
        public void Add(double value)
        {
            int i = _values.BinarySearch(value);
            if (i < 0)
                _values.Insert(~i, value);
        }

        public int IndexOf(double value)
        {
            int i = _values.BinarySearch(value);
            return i < 0 ? -1 : i;
        }

        public int SelectedComboIndex
        {
            get { return _selectedComboIndex; }
            set
            {
                if (value == _selectedComboIndex)
                    return;
                _selectedComboIndex = value;
                OnPropertyChanged(() => SelectedComboIndex);
                OnPropertyChanged(() => SelectedIndex);
                OnPropertyChanged(() => CurrentValue);
                if (value == 0 && AxisCount > 0)
                    ComboXAxisSelected?.Invoke(this, EventArgs.Empty);
                else if (value == 1 && AxisCount > 1)
                    ComboYAxisSelected?.Invoke(this, EventArgs.Empty);
                else if (value < 0)
                    ComboSelectionReset?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The index in Values of the value the input is held at; -1 while it is on an axis.</summary>
        public int SelectedIndex => _selectedComboIndex >= AxisCount ? _selectedComboIndex - AxisCount : -1;

        public double CurrentValue
        {
            get
            {
                int i = SelectedIndex;
                return i >= 0 && i < _values.Count ? _values[i] : double.NaN;
            }
        }

        public bool IsAxis => _selectedComboIndex >= 0 && _selectedComboIndex < AxisCount;

        /// <summary>Holds the input at the given value (if it takes that value).</summary>
        public void Select(double value)
        {
            int i = IndexOf(value);
            if (i >= 0)
                SelectedComboIndex = AxisCount + i;
        }

        /// <summary>The entries of the combo box: the axes, then the values.</summary>
        public IEnumerable<string> ComboValues
        {
            get
            {
                var axes = new[] { Properties.Resources.XAxis, Properties.Resources.YAxis }.Take(AxisCount);
                return axes.Concat(_values.Select(v => v.ToString(System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>The value indexes that occur in rows with the other inputs' selections.</summary>
        public IEnumerable<int> AvailableIndexes => _refIndexes;

        public void StartUpdateComboValues()
        {
            _refIndexes.Clear();
        }

        public void AddRefIndex(int index)
        {
            if (index >= 0)
                _refIndexes.Add(index);
        }

        /// <summary>A held value that no longer occurs with the others' selections moves to the nearest one that does.</summary>
        public void CheckReferences()
        {
            int i = SelectedIndex;
            if (i < 0 || _refIndexes.Count == 0 || _refIndexes.Contains(i))
                return;
            int nearest = _refIndexes.OrderBy(r => Math.Abs(r - i)).First();
            SelectedComboIndex = AxisCount + nearest;
        }

        public void OnChangeComboValues()
        {
            OnPropertyChanged(() => ComboValues);
            OnPropertyChanged(() => AvailableIndexes);
        }

        public InputInfoState State => new InputInfoState
        {
            Name = Name,
            SelectedComboIndex = SelectedComboIndex,
            SelectedValue = CurrentValue,
        };

        /// <summary>Takes a saved state of the input with the same name: its axis, or the value it was held at.</summary>
        public void Update(InputInfoState state)
        {
            if (state == null || !string.Equals(state.Name, Name, StringComparison.InvariantCultureIgnoreCase))
                return;
            if (state.SelectedComboIndex >= 0 && state.SelectedComboIndex < AxisCount)
                SelectedComboIndex = state.SelectedComboIndex;
            else
                Select(state.SelectedValue);
        }
    }

    /// <summary>What the chart settings keep of an input: its name and its axis or held value.</summary>
    [Serializable]
    public class InputInfoState
    {
        public string Name { get; set; }
        public int SelectedComboIndex { get; set; }
        public double SelectedValue { get; set; }

        public bool Compare(InputInfoState other)
        {
            return other != null && other.Name == Name && other.SelectedComboIndex == SelectedComboIndex
                && other.SelectedValue.Equals(SelectedValue);
        }
    }
}
