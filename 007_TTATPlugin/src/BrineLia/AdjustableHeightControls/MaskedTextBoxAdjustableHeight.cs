/*
 * MaskedTextBox whose constructor turns AutoSize off, so its Height can be set freely.
 */
namespace BrineLia.AdjustableHeightControls
{
    using System.Windows.Forms;

    public sealed class MaskedTextBoxAdjustableHeight : MaskedTextBox
    {
        public MaskedTextBoxAdjustableHeight()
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
