using System.Windows.Controls;

namespace BeldeRia.WELVIVIK.Autorization.ViewElements
{
    /// <summary>The extra view that the sign-in message box shows for this case.</summary>
    public partial class NewAccountDisabledControl : UserControl
    {
        public NewAccountDisabledControl()
        {
            InitializeComponent();
        }
    }
}
