// Stand-in for the Xceed WPF toolkit (Extended.Wpf.Toolkit, not served here): the controls that
// the code base's XAML and code use, each built on the nearest WPF control.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A drop-down list of check boxes.
    /// </summary>
    public class CheckComboBox : ComboBox
    {
    }

    /// <summary>
    /// A text box that selects its whole text when it gets the focus.
    /// </summary>
    public class AutoSelectTextBox : TextBox
    {
        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            SelectAll();
        }
    }

    /// <summary>
    /// A date and time editor: its text is the Value in the Format's pattern.
    /// </summary>
    public class DateTimePicker : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?),
            typeof(DateTimePicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DateTimePicker)d).ShowValue()));

        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register("FormatString", typeof(string),
            typeof(DateTimePicker), new FrameworkPropertyMetadata("g", (d, e) => ((DateTimePicker)d).ShowValue()));

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string FormatString
        {
            get { return (string)GetValue(FormatStringProperty); }
            set { SetValue(FormatStringProperty, value); }
        }

        private void ShowValue()
        {
            Text = Value.HasValue ? Value.Value.ToString(FormatString) : "";
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            DateTime value;
            if (DateTime.TryParse(Text, out value))
                Value = value;
            ShowValue();
        }
    }
}
