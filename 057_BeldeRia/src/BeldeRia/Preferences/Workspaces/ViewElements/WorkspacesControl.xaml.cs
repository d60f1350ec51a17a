using System.Windows.Controls;

namespace BeldeRia.Preferences.Workspaces.ViewElements
{
    /// <summary>The workspaces page of the preferences, over a WorkspacesVM.</summary>
    public partial class WorkspacesControl : UserControl
    {
        public WorkspacesControl()
        {
            InitializeComponent();
        }
    }
}
