// Stand-in for the Xceed WPF toolkit (not served here): the plain controls that the parts' XAML names,
// in their simplest working form. The up-down boxes are text boxes that parse their number into Value
// and keep it within Minimum and Maximum; the date-time picker is a text box over a DateTime? Value.
// The toolkit's MessageBox and other controls are not here: no part uses them.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
	/// <summary>A text box that selects all its text when it gets the focus.</summary>
	public class AutoSelectTextBox : TextBox
	{
		protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			SelectAll();
		}
	}

	/// <summary>A text box (the parts set no watermark on it).</summary>
	public class WatermarkTextBox : TextBox
	{
	}

	/// <summary>A text box over a nullable number of type T, kept within Minimum and Maximum.</summary>
	public abstract class UpDownBase<T> : TextBox where T : struct, IComparable<T>
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T?),
			typeof(UpDownBase<T>), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				(d, e) => ((UpDownBase<T>)d).ShowValue(), (d, v) => ((UpDownBase<T>)d).Clamp((T?)v)));
		public static readonly DependencyProperty MinimumProperty =
			DependencyProperty.Register("Minimum", typeof(T?), typeof(UpDownBase<T>));
		public static readonly DependencyProperty MaximumProperty =
			DependencyProperty.Register("Maximum", typeof(T?), typeof(UpDownBase<T>));

		public T? Value { get { return (T?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
		public T? Minimum { get { return (T?)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
		public T? Maximum { get { return (T?)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }

		protected abstract bool TryParse(string _text, out T _value);

		private T? Clamp(T? _value)
		{
			if (_value == null) return null;
			T v = _value.Value;
			if (Minimum != null && v.CompareTo(Minimum.Value) < 0) v = Minimum.Value;
			if (Maximum != null && v.CompareTo(Maximum.Value) > 0) v = Maximum.Value;
			return v;
		}

		private void ShowValue()
		{
			string text = Value == null ? "" : Convert.ToString(Value.Value, CultureInfo.CurrentCulture);
			if (Text != text) Text = text;
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);
			T v;
			if (string.IsNullOrWhiteSpace(Text)) Value = null;
			else if (TryParse(Text, out v)) Value = v;
		}
	}

	public class DoubleUpDown : UpDownBase<double>
	{
		protected override bool TryParse(string _text, out double _value)
		{
			return double.TryParse(_text, NumberStyles.Float, CultureInfo.CurrentCulture, out _value);
		}
	}

	public class IntegerUpDown : UpDownBase<int>
	{
		protected override bool TryParse(string _text, out int _value)
		{
			return int.TryParse(_text, NumberStyles.Integer, CultureInfo.CurrentCulture, out _value);
		}
	}

	/// <summary>A text box over a nullable DateTime Value, shown and read in the general format.</summary>
	public class DateTimePicker : TextBox
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?),
			typeof(DateTimePicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
				(d, e) => ((DateTimePicker)d).ShowValue()));

		public DateTime? Value { get { return (DateTime?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

		private void ShowValue()
		{
			string text = Value == null ? "" : Value.Value.ToString("G", CultureInfo.CurrentCulture);
			if (Text != text) Text = text;
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);
			DateTime v;
			if (string.IsNullOrWhiteSpace(Text)) Value = null;
			else if (DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out v)) Value = v;
		}
	}
}
