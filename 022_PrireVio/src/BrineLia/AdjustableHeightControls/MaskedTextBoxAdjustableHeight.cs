using System.Windows.Forms;

namespace BrineLia.AdjustableHeightControls
{
	/// <summary>
	/// Constains the height adjustable: MaskedTextBoxAdjustableHeight class
	/// </summary>
	/// <remarks>Use in your projects as simple MaskedTextBox components</remarks>
	public sealed class MaskedTextBoxAdjustableHeight : MaskedTextBox
	{
		public MaskedTextBoxAdjustableHeight()
			: base()
		{
			// With AutoSize on, a MaskedTextBox keeps its height fixed to the font; turning it off
			// lets Height be set freely.
			this.AutoSize = false;
		}

		/// <summary>
		/// Create the InitializeComponent signature for better room on MaskedTextBox class
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// MaskedTextBoxAdjustableHeight
			// 
			this.ResumeLayout(false);

		}
	}
}
