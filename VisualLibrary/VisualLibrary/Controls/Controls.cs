using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace VisualLibrary.Controls
{
    /// <summary>The list view used by the settings pages (a ListView; its items are shown through its View).</summary>
    public class ListViewControl : ListView
    {
    }

    /// <summary>A border that shows its tool tip while the mouse is over it.</summary>
    public class ToolTipBorderControl : Border
    {
        public ToolTipBorderControl()
        {
            ToolTipService.SetInitialShowDelay(this, 0);
            ToolTipService.SetShowDuration(this, int.MaxValue);
        }
    }

    /// <summary>A text box with a "..." button that picks a folder into it.</summary>
    public class EditWithBrowseControl : UserControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(EditWithBrowseControl),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly TextBox _textBox;

        public EditWithBrowseControl()
        {
            _textBox = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
            _textBox.SetBinding(TextBox.TextProperty, new Binding("Text")
            {
                Source = this,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            });
            var button = new Button { Content = "...", MinWidth = 24, Margin = new Thickness(4, 0, 0, 0) };
            button.Click += (s, e) => Browse();
            DockPanel.SetDock(button, Dock.Right);
            var panel = new DockPanel { LastChildFill = true };
            panel.Children.Add(button);
            panel.Children.Add(_textBox);
            Content = panel;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private void Browse()
        {
            var path = Text;
            if (SimplesNET.VLFileHelper.GetPathDialog(ref path, Window.GetWindow(this)))
                Text = path;
        }
    }
}
