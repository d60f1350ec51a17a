/*
 * WPF user control code-behind whose constructor only loads the XAML layout via
 * InitializeComponent, adding no logic.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace    ResourcesManaged.Controls
{
    public partial class    DSFailChangeModeControl :   UserControl
    {
        #region Ctor
        [DebuggerStepThrough]
        public    DSFailChangeModeControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
