/*
 * TextBox whose constructor disables AutoSize, so code or the designer can set Height.
 */
namespace BrineLia.AdjustableHeightControls
{
    using System.Windows.Forms;

    public sealed class TextBoxAdjustableHeight : TextBox
    {
        public TextBoxAdjustableHeight()
        {
            base.AutoSize = false;
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.ResumeLayout(false);
        }
    }
}
