/*
 * Code-behind for a WPF user control about backtesting strategy properties; the constructor only
 * loads the control's XAML markup.
 */
#region Using

using System.Windows;
using System.Windows.Controls;


#endregion

namespace BeldeRia.AutoTrading.ViewElements {
  /// <summary>
  /// Interaction logic for StrategyPropertiesBacktestingControl.xaml
  /// </summary>
  public partial class StrategyPropertiesBacktestingControl : UserControl {
    public StrategyPropertiesBacktestingControl() {
      InitializeComponent();
    }
  }
}
