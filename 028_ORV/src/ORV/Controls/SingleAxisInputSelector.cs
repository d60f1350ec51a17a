/*
 * Input selector with one axis: combo index 0 is the X slot and values start at 1. It preselects
 * input 0 for X, is valid while an input owns X, and raises AxisXChanged on each X change; Y
 * changes are ignored.
 */
using System;

namespace ORV.Controls
{

    public class SingleAxisInputSelector : InputSelector
    {
        #region Public Fields
        public override int AxisCount
        {
            get { return 1; }
        }

        public int SelectedAxisX
        {
            get { return _selectedAxisXInput; }
        }

        public override bool IsValid
        {
            get
            {
                return _selectedAxisXInput >= 0;
            }
        }
        #endregion

        #region Constructors
        public SingleAxisInputSelector( bool isRemovable )
            : base( isRemovable )
        {
            // 0 differs from the base's -1, so OnAxisXChanged runs here, before any handler can be
            // attached.
            _selectedAxisXInput = 0;
        }
        #endregion

        #region Public Events
        public event EventHandler AxisXChanged;
        #endregion

        #region Private Methods

        protected override void OnAxisXChanged()
        {
            EventHandler eh = AxisXChanged;
            if (eh != null)
                eh( this, new EventArgs() );
        }

        protected override void OnAxisYChanged()
        {
        }

        #endregion

    }

}
