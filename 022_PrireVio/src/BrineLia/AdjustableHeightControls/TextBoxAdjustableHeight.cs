using System.Windows.Forms;

namespace BrineLia.AdjustableHeightControls
{
	/// <summary>
	/// Constains the height adjustable: TextBoxAdjustableHeight class
	/// </summary>
	/// <remarks>Use in your projects as simple TextBox components</remarks>
    public sealed class TextBoxAdjustableHeight: TextBox
	{
        public TextBoxAdjustableHeight()
			: base()
		{
			// With AutoSize on, a TextBox keeps its height fixed to the font; turning it off lets
			// the Height property or the designer set it.
			this.AutoSize = false;
		}

		/// <summary>
		/// Create the InitializeComponent signature for better room on TextBox class
		/// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TextBoxAdjustableHeight
            // 
            this.ResumeLayout(false);

        }
    }
}
