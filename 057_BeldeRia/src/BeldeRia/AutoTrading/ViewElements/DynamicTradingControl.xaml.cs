using BrineLia;
using BrineLia.SimplesWPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using VisualLibrary;

namespace BeldeRia.AutoTrading.ViewElements
{
    /// <summary>
    /// Interaction logic for DynamicTradingControl.xaml
    /// </summary>
    public partial class DynamicTradingControl : UserControl
    {
        /// <summary>
        /// The self-adaptive trading page over a DynamicTradingVM; no behaviour is attached in code.
        /// </summary>
        public DynamicTradingControl()
        {
            this.InitializeComponent();
        }
    }
}
