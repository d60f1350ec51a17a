using System.Windows.Controls;

namespace BeldeRia.TFC.ViewElements
{
    /// <summary>The view that COM_TFC_Control hosts in the native window, over TFCVM.</summary>
    public partial class TFCControl : UserControl
    {
        public TFCControl()
        {
            InitializeComponent();
        }
    }
}
