/*
 * Tracks the input columns of a result data set and which of them are put on an axis or held at
 * one value. Setting ORData builds one InputInfo per column from every data row and records each
 * row's value position per column in a row-by-column table. It then gives the first AxisCount
 * inputs the axis slots and sets the rest to a middle value. InputInfo events come back into
 * handlers that move other inputs off an axis one takes, free an axis whose input switches to a
 * value, and recompute the values still reachable through rows matching a selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ORV.OResultData;
using BrineLia;

namespace ORV.Controls
{

    public abstract class InputSelector : Notify, IEnumerable<InputInfo> , IEnumerable
    {
        private string _name = "";

        /// <summary>
        /// Created in fill_inputs and grown by the indexer; list position matches the column index
        /// because fill_inputs first visits columns in order.
        /// </summary>
        private List<InputInfo> _inputs;
        private IORData _data;

        /// <summary>
        /// Backing fields for the axis selections, where -1 means no input holds that axis. They
        /// are changed through the _selectedAxis*Input properties so that subclasses are notified.
        /// </summary>
        private int _axisX = -1;
        private int _axisY = -1;

        public event EventHandler InputValueSelected;


        public abstract int AxisCount { get; }
        public abstract bool IsValid { get; }
        public bool IsRemovable { get; private set; }

        protected abstract void OnAxisXChanged();
        protected abstract void OnAxisYChanged();


        /// <summary>
        /// -1 equals the backing fields' start value, so no axis callback fires here; derived
        /// constructors may set their own defaults afterwards.
        /// </summary>
        public InputSelector(bool isRemovable)
        {
            InputsCompleteType = ResultCompleteType.Unknown;
            _selectedAxisXInput = -1;
            _selectedAxisYInput = -1;
            IsRemovable = isRemovable;
        }
        
        #region Interface

        /// <summary>
        /// Each incoming state is handed to every input, so matching a state to its input is left
        /// to InputInfo.Update. _inputs must already exist, which needs ORData to be set first.
        /// </summary>
        public void Update(List<InputInfoState> inputs)
        {
            foreach (var i in inputs)
            {
                foreach (var myInput in _inputs)
                {
                    myInput.Update(i);
                }
            }
        }


        /// <summary>
        /// The saved AxisCount must match this subclass. X is always applied, Y only with two or
        /// more axes, and the per-input states follow. Assigning an axis value that differs raises
        /// the matching OnAxis*Changed.
        /// </summary>
        public void Update(InputSelectorState state)
        {
            if(state.AxisCount != AxisCount)
                throw new ArgumentException("state.AxisCount");
            if(state.AxisX > _inputs.Count)
                throw new ArgumentOutOfRangeException("state.AxisX");

            _selectedAxisXInput = state.AxisX;
            if (AxisCount > 1)
            {
                if (state.AxisY > _inputs.Count)
                    throw new ArgumentOutOfRangeException("state.AxisY");

                _selectedAxisYInput = state.AxisY;
            }
            Update(state.States);
        }
        
        #endregion



        #region Private methods

        /// <summary>
        /// Combo index 1 is the Y slot. Any other input sitting there is moved to AxisCount, the
        /// first value slot, so the sender becomes the only Y input; with AxisCount 2, the previous
        /// Y input is set to combo 2.
        /// </summary>
        private void InputInfoOnComboYAxisSelected(object sender, EventArgs eventArgs)
        {
            var index = ((InputInfo)sender).MyIndex;
            foreach (var inputInfo in _inputs)
            {
                if (inputInfo.MyIndex != index && inputInfo.SelectedComboIndex == 1 ) // SelectedComboIndex is always valid.
                    inputInfo.SelectedComboIndex = AxisCount; 
            }
            _selectedAxisYInput = index;
        }

        /// <summary>
        /// Same as the Y handler, but for combo index 0, the X slot.
        /// </summary>
        private void InputInfoOnComboXAxisSelected( object sender, EventArgs eventArgs )
        {
            var index = ((InputInfo)sender).MyIndex;
            foreach (var inputInfo in _inputs)
            {
                if (inputInfo.MyIndex != index && inputInfo.SelectedComboIndex == 0 && AxisCount > 0 ) // SelectedComboIndex is always valid.
                    inputInfo.SelectedComboIndex = AxisCount; 
            }
            _selectedAxisXInput = index;
        }

        private void InputInfoOnComboSelectionReset(object sender, EventArgs eventArgs)
        {
            throw new Exception("Not Supported ResetSelection");
        }
        
        /// <summary>
        /// The lock stops SelectedComboIndex changes made during this pass from re-entering through
        /// InputInfoOnPropertyChanged, and finally clears it even if an input throws. The inputs
        /// restart their combo values and collect references from rows that match info's selection,
        /// then each input checks its selection against them.
        /// </summary>
        private void UpdateAvailableCombolValueForOther( InputInfo info )
        {
            try
            {
                _isSelctedComboIndexEvetLocked = true;
                
                foreach (var inputInfo in _inputs)
                {
                    inputInfo.StartUpdateComboValues();
                    UpdateReferenceIndexes( info );
                }
                CheckSelectedComboValues();
            }
            finally
            {
                _isSelctedComboIndexEvetLocked = false;
            }
            

        }
        
        private void CheckSelectedComboValues()
        {
            foreach (var t in _inputs)
            {
                t.CheckReferences();
            }
        }

        /// <summary>
        /// Example: if info selects value 2 and rows 4 and 9 hold value 2 in info's column, every
        /// input records its own value index from rows 4 and 9 and no other rows.
        /// </summary>
        private void UpdateReferenceIndexes( InputInfo info )
        {
            for (int row=0; row< ORData.RowCount; row++)
            {
                if (IsMyRow(info, row))
                {
                    foreach (var i in _inputs)
                    {
                        i.AddRefIndex(_inputIndexes[row, i.MyIndex]);
                    }
                }
            }
        }

        private bool IsMyRow( InputInfo info,  int row )
        {
            return _inputIndexes[row, info.MyIndex] == info.SelectedIndex;
        }

        /// <summary>
        /// A new SelectedIndex raises InputValueSelected. A SelectedComboIndex at or past AxisCount
        /// means the input now holds a value: any axis it owned is released to -1, and unless a
        /// refresh is already running, the other inputs' available values are recomputed.
        /// </summary>
        private void InputInfoOnPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs )
        {
            InputInfo info = (InputInfo)sender;
            int comboSelectedIndex = info.SelectedComboIndex;
            int myIndex = info.MyIndex;

            switch (propertyChangedEventArgs.PropertyName)
            {
                case "SelectedIndex":
                    NotifyInputValueSelected();
                    break;

                case "SelectedComboIndex":
                    if( comboSelectedIndex >= AxisCount) // AxisCount = New Input 
                    {
                        if (myIndex == _selectedAxisXInput)
                            _selectedAxisXInput = -1;
                        if (myIndex == _selectedAxisYInput)
                            _selectedAxisYInput = -1;

                        if( !_isSelctedComboIndexEvetLocked )
                            UpdateAvailableCombolValueForOther( info );
                    }
                    break;

            }
        }

        private void NotifyInputValueSelected()
        {
            var eh = this.InputValueSelected;
            if (eh != null)
                eh(this, new EventArgs());
        }
        
        /// <summary>
        /// Runs from the ORData setter after _data is stored. It marks the inputs Full, fills
        /// values and the index table, and gives the first AxisCount inputs combo slots 0, 1 and so
        /// on.
        /// </summary>
        void analyse_iputs()
        {
            InputsCompleteType = ResultCompleteType.Full;

            //prepare variables
            var colCount = ORData.InputNames.Length;
            var rowCount = ORData.RowCount;

            fill_inputs( colCount, rowCount );
            fill_indexes( colCount, rowCount );
            
            //set initial combo x y axis indexes
            int c = 0;
            if (_inputs.Count == 0)
                return;

            foreach (var input in _inputs)
            {
                if( c >= this.AxisCount)
                    break;

                input.SelectedComboIndex = c++;
            }
            
            // set midle values
            for (int i = AxisCount; i < ORData.InputNames.Length; i++)
            {
                var input = _inputs[i];
                // Combo entries below AxisCount are axis slots, so values start at AxisCount; with
                // one axis and 5 values, 1 + floor(5 / 2) = 3 selects the third value.
                input.SelectedComboIndex = AxisCount + (int)Math.Floor( input.Values.Count/2.0 );

                // Only inputs that hold a value get this extra handler. It is attached after their
                // combo index is set, so the assignment above does not trigger it.
                input.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler( inf_PropertyChanged );
            }
        }

        private void inf_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            InputInfo inp = sender as InputInfo;
            
            if (inp != null)
            {
                if (e.PropertyName == Notify.GetPropertyName(() => inp.SelectedComboIndex))
                {
                    //priceli sme že zmenili indexi v combe .. 
                    //musime skontrolvat dostupnost hodnoty
                    foreach (var ref_inp in _inputs)
                    {
                        if (ref_inp != inp)
                        {
                            ref_inp.OnChangeComboValues();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The table is allocated on the first call only. Each cell holds the position of that
        /// row's value in the column's InputInfo, found by IndexOf.
        /// </summary>
        void fill_indexes(int cnt, int rows)
        {
            if (_inputIndexes == null)
            {
                _inputIndexes = new int[rows, cnt];
            }
            for (uint row = 0; row < rows; row++)
            {
                for (int col = 0; col < cnt; col++)
                {
                    _inputIndexes[row, col] = this[col].IndexOf(ORData.Input[row, col]);
                }
            }
        }

        /// <summary>
        /// On the first row the indexer creates a missing InputInfo for each column in order; after
        /// that, every row's value is added to its column.
        /// </summary>
        void fill_inputs( int cnt, int rows )
        {
            if (_inputs == null)
            {
                _inputs = new List<InputInfo>(cnt);
            }
            for (uint row = 0; row < rows; row++)
            {
                for (int col = 0; col < cnt; col++)
                {
                    this[col].Add(ORData.Input[row,col]);
                }
            }
        }

        #endregion

        #region Public Properties

        // ReSharper disable once ConvertToAutoProperty
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        protected virtual int _selectedAxisYInput 
        {
            get { return _axisY;}
            set
            {
                if (value != _axisY)
                {
                    _axisY = value;
                    OnAxisYChanged();
                }
            }
        }

        protected virtual int _selectedAxisXInput 
        {
            get { return _axisX; }
            set
            {
                if (value != _axisX)
                {
                    _axisX = value;
                    OnAxisXChanged();
                }
            }

        }

        public ResultCompleteType InputsCompleteType { get; private set; }

        public IORData ORData
        {
            get
            {
                if (_data == null)
                {
                    throw new ArgumentNullException("get ORData");
                }
                return _data;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("set ORData");
                }
                // The field is stored before analyse_iputs because that method reads the data back
                // through this property.
                _data = value;
                analyse_iputs();
                // Replaces the Full set inside analyse_iputs with the completeness reported by the
                // data.
                InputsCompleteType = _data.DataTypeComplete;
            }
        }

        public uint Count
        {
            get
            {
                if( ORData == null ) // sometimes not 
                    return 0;

                if( ORData.InputNames == null )
                    return 0;

                return (uint)ORData.InputNames.Length;
            }
        }

        /// <summary>
        /// Snapshot that Update(InputSelectorState) can restore: axis count, both axis indexes and
        /// one state per input in list order.
        /// </summary>
        public InputSelectorState State
        {
            get
            {
                InputSelectorState state = new InputSelectorState
                                           {
                                               AxisCount = AxisCount,
                                               AxisX = _selectedAxisXInput,
                                               AxisY = _selectedAxisYInput,
                                               States = new List<InputInfoState>( _inputs.Count )
                                           };

                foreach (var input in _inputs)
                {
                    state.States.Add(input.State);
                }

                return state;
            }
        }

        /// <summary>
        /// Returns an existing input, or creates one named from the data's signal input names and
        /// subscribes this selector's handlers. X selection is wired only with one or more axes,
        /// and Y only with two or more. The new input is appended, so it lands at position index
        /// only when index equals the current count.
        /// </summary>
        public InputInfo this[int index]
        {
            get
            {
                if (index < 0 || index > Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (index < _inputs.Count)
                {
                    return _inputs[index];
                }

                InputInfo inputInfo = new InputInfo(AxisCount, index, _data.SingnalInputNames[index]);
                inputInfo.PropertyChanged += this.InputInfoOnPropertyChanged;
                inputInfo.ComboSelectionReset += InputInfoOnComboSelectionReset;
                if (AxisCount > 0)
                {
                    inputInfo.ComboXAxisSelected += InputInfoOnComboXAxisSelected;
                }
                if (AxisCount > 1)
                {
                    inputInfo.ComboYAxisSelected += InputInfoOnComboYAxisSelected;
                }
                _inputs.Add( inputInfo );
                return inputInfo;
            }
        }

        #endregion

        #region Private Fields

        private bool _isSelctedComboIndexEvetLocked = false;

        private int[,] _inputIndexes;
        #endregion

        public IEnumerator<InputInfo> GetEnumerator()
        {
            return _inputs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
