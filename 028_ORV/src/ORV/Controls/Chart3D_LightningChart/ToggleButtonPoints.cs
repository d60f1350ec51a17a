/*
 * Toggle button that mirrors mouse hover into the Points3DInfo bound as its DataContext, setting
 * IsMouseOver on enter and clearing it on leave; with any other or no DataContext it acts as a
 * plain ToggleButton.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace ORV.Controls.Chart3D_LightningChart
{
    public class ToggleButtonPoints : ToggleButton 
    {
        #region Visual Model

        public Points3DInfo VMContext
        {
            get { return this.DataContext as Points3DInfo; }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            if (VMContext != null) VMContext.IsMouseOver = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (VMContext != null) VMContext.IsMouseOver = false;
            base.OnMouseLeave(e);
        }
        #endregion
    }
}
