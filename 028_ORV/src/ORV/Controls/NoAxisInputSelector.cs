/*
 * Input selector with no axis slots: AxisCount is 0, so every input holds a value and the X and Y
 * selection handlers are never attached.
 */
using System;
namespace ORV.Controls
{

    public class NoAxisInputSelector : SingleAxisInputSelector
    {
        #region Public Fields
        public override int AxisCount
        {
            get { return 0; }
        }

        public override bool IsValid
        {
            get { throw new Exception( "Not use this" ); }
        }
        #endregion

        #region Constructors
        public NoAxisInputSelector( bool isRemovable )
            : base( isRemovable )
        {
        }
        #endregion
    }

}
