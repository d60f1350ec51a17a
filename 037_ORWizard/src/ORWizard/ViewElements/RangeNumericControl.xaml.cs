/*
 * WPF user control that edits either one numeric value or a range written as start..end,step, held
 * in dependency properties that the XAML binds to. Change callbacks copy Title and Title2 into
 * their labels and rebuild the range text from StartValue, EndValue and StepValue. IsEdit is
 * switched on by checking the range box or clicking the range text. It is switched off by OK,
 * Cancel, unchecking, or focus leaving the control. Opening TooltipPopup snapshots the editable
 * values, and closing it restores them unless OK set _isApply since the last close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace ORWizard.ViewElements
{
    /// <summary>
    /// Interaction logic for RangeNumericControl.xaml
    /// </summary>
    public partial class RangeNumericControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Caption for the first label; TitlePropertyChanged pushes each new value into lblTitle.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title",
                                        typeof(string),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(string.Empty, TitlePropertyChanged));

        /// <summary>
        /// Runs on every change of Title; the type check skips any object that is not a
        /// RangeNumericControl, so only this control's own label is written.
        /// </summary>
        private static void TitlePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RangeNumericControl control = obj as RangeNumericControl;
            if (control != null)
            {
                control.lblTitle.Content = control.Title;
            }
        }

        /// <summary>
        /// Registered under the name "Title2" but stored in the field TitleProperty2; its callback
        /// writes lblTitle2.
        /// </summary>
        public string Title2
        {
            get { return (string)GetValue(TitleProperty2); }
            set { SetValue(TitleProperty2, value); }
        }

        public static readonly DependencyProperty TitleProperty2 =
            DependencyProperty.Register("Title2",
                                        typeof(string),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(string.Empty, Title2PropertyChanged));

        private static void Title2PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RangeNumericControl control = obj as RangeNumericControl;
            if (control != null)
            {
                control.lblTitle2.Content = control.Title2;
            }
        }

        /// <summary>
        /// The single, non-range value; it has no change callback, so changing it updates no
        /// control from code here, but it is part of the popup snapshot and restore.
        /// </summary>
        public double ExtValue
        {
            get { return (double)GetValue(ExtValueProperty); }
            set { SetValue(ExtValueProperty, value); }
        }

        public static readonly DependencyProperty ExtValueProperty =
            DependencyProperty.Register("ExtValue",
                                        typeof(double),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(0.0));



        /// <summary>
        /// Lower bound of the range; StartValue, EndValue and StepValue each have a callback that
        /// rewrites txtRangeValue from _visualRange, so the text follows any one of them changing.
        /// </summary>
        public double StartValue
        {
            get { return (double)GetValue(StartValueProperty); }
            set { SetValue(StartValueProperty, value); }
        }

        public static readonly DependencyProperty StartValueProperty =
            DependencyProperty.Register("StartValue",
                                        typeof(double),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(0.0, StartValuePropertyChanged));

        /// <summary>
        /// Rebuilds the whole range text rather than only the start part, because _visualRange
        /// always formats all three values together.
        /// </summary>
        private static void StartValuePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RangeNumericControl control = obj as RangeNumericControl;
            if (control != null)
            {
                control.txtRangeValue.Text = control._visualRange;
            }
        }

        public double EndValue
        {
            get { return (double)GetValue(EndValueProperty); }
            set { SetValue(EndValueProperty, value); }
        }

        public static readonly DependencyProperty EndValueProperty =
            DependencyProperty.Register("EndValue",
                                        typeof(double),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(0.0, EndValuePropertyChanged));

        private static void EndValuePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RangeNumericControl control = obj as RangeNumericControl;
            if (control != null)
            {
                control.txtRangeValue.Text = control._visualRange;
            }
        }

        /// <summary>
        /// Step of the range, shown after the comma in the range text, for example 0.5 in
        /// "1..10,0.5".
        /// </summary>
        public double StepValue
        {
            get { return (double)GetValue(StepValueProperty); }
            set { SetValue(StepValueProperty, value); }
        }

        public static readonly DependencyProperty StepValueProperty =
            DependencyProperty.Register("StepValue",
                                        typeof(double),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(0.0, StepValuePropertyChanged));

        private static void StepValuePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RangeNumericControl control = obj as RangeNumericControl;
            if (control != null)
            {
                control.txtRangeValue.Text = control._visualRange;
            }
        }

        /// <summary>
        /// Defaults to "Range of Values"; no callback, so it only reaches the UI through XAML
        /// bindings.
        /// </summary>
        public string RangeTitle
        {
            get { return (string)GetValue(RangeTitleProperty); }
            set { SetValue(RangeTitleProperty, value); }
        }

        public static readonly DependencyProperty RangeTitleProperty =
            DependencyProperty.Register("RangeTitle",
                                        typeof(string),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata("Range of Values"));


        /// <summary>
        /// Selects range mode; with no change callback, the value/range box visibility here changes
        /// only in IsTitleOnePropertyChanged and the checkbox handlers. It is also snapshotted and
        /// restored with the popup.
        /// </summary>
        public bool IsRange
        {
            get { return (bool)GetValue(IsRangeProperty); }
            set { SetValue(IsRangeProperty, value); }
        }

        public static readonly DependencyProperty IsRangeProperty =
            DependencyProperty.Register("IsRange",
                                        typeof(bool),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(false));


        /// <summary>
        /// Defaults to true; not read anywhere in this file's code.
        /// </summary>
        public bool IsRangeEnabled
        {
            get { return (bool)GetValue(IsRangeEnabledProperty); }
            set { SetValue(IsRangeEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsRangeEnabledProperty =
            DependencyProperty.Register("IsRangeEnabled",
                                        typeof(bool),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(true));


        /// <summary>
        /// Chooses between the one-label layout and the label-plus-input layout; see
        /// IsTitleOnePropertyChanged.
        /// </summary>
        public bool IsTitleOne
        {
            get { return (bool)GetValue(IsTitleOneProperty); }
            set { SetValue(IsTitleOneProperty, value); }
        }

        public static readonly DependencyProperty IsTitleOneProperty =
            DependencyProperty.Register("IsTitleOne",
                                        typeof(bool),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(false, IsTitleOnePropertyChanged));

        /// <summary>
        /// When IsTitleOne is true only lblTitle shows and both inputs collapse; when false
        /// lblTitle2 shows with exactly one input, txtRangeValue if IsRange is true, else txtValue.
        /// IsRange is read only at this moment, so a later IsRange change does not re-run this.
        /// </summary>
        private static void IsTitleOnePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RangeNumericControl con = obj as RangeNumericControl;
            if (con != null)
            {
                if (con.IsTitleOne)
                {
                    con.lblTitle.Visibility = System.Windows.Visibility.Visible;
                    con.lblTitle2.Visibility = System.Windows.Visibility.Collapsed;
                    con.txtValue.Visibility = System.Windows.Visibility.Collapsed;
                    con.txtRangeValue.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    con.lblTitle.Visibility = System.Windows.Visibility.Collapsed;
                    con.lblTitle2.Visibility = System.Windows.Visibility.Visible;
                    con.txtValue.Visibility = con.IsRange ? Visibility.Collapsed : Visibility.Visible;
                    con.txtRangeValue.Visibility = !con.IsRange ? Visibility.Collapsed : Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Defaults to 1.0, and Maximum to double.MaxValue; neither limit is checked by code in
        /// this file.
        /// </summary>
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum",
                                        typeof(double),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(1.0));

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum",
                                        typeof(double),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(double.MaxValue));

        /// <summary>
        /// True while editing is open. Range checking and clicking the range text set it; OK,
        /// Cancel, unchecking and focus leaving the control clear it.
        /// </summary>
        public bool IsEdit
        {
            get { return (bool)GetValue(IsEditProperty); }
            set { SetValue(IsEditProperty, value); }

        }

        public static readonly DependencyProperty IsEditProperty =
            DependencyProperty.Register("IsEdit",
                                        typeof(bool),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(false));

        /// <summary>
        /// Defaults to 150 device-independent pixels; used only through XAML.
        /// </summary>
        public double MinWidthTitle2
        {
            get { return (double)GetValue(MinWidthTitle2Property); }
            set { SetValue(MinWidthTitle2Property, value); }
        }

        public static readonly DependencyProperty MinWidthTitle2Property =
            DependencyProperty.Register("MinWidthTitle2",
                                        typeof(double),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(150.0));

        /// <summary>
        /// Defaults to Visible; no callback, so it acts only through XAML bindings.
        /// </summary>
        public Visibility VisibilityTitle2
        {
            get { return (Visibility)GetValue(VisibilityTitle2Property); }
            set { SetValue(VisibilityTitle2Property, value); }
        }

        public static readonly DependencyProperty VisibilityTitle2Property =
            DependencyProperty.Register("VisibilityTitle2",
                                        typeof(Visibility),
                                        typeof(RangeNumericControl),
                                        new UIPropertyMetadata(Visibility.Visible));
        #endregion

        /// <summary>
        /// Set by OK and read by TooltipPopup_Closed; it is reset after each close, so it holds
        /// true only between an OK click and the next close.
        /// </summary>
        private bool _isApply = false;
        /// <summary>
        /// Snapshot fields, written when the popup opens and copied back when it closes without OK.
        /// </summary>
        private double _oldExtValue;
        private double _oldStartValue;
        private double _oldEndValue;
        private double _oldStepValue;
        private bool _oldIsRange;

        /// <summary>
        /// Range text in the form start..end,step, formatted with the current culture; for example
        /// Start 5, End 20, Step 5 gives "5..20,5".
        /// </summary>
        private string _visualRange
        {
            get
            {
                return (string.Format("{0}..{1},{2}", StartValue, EndValue, StepValue));
            }
        }

        /// <summary>
        /// InitializeComponent must run before the handlers are attached, because it creates the
        /// named elements such as TooltipPopup that are subscribed to next.
        /// </summary>
        public RangeNumericControl()
        {
            InitializeComponent();

            this.LostFocus += new RoutedEventHandler(RangeNumericControl_LostFocus);
            TooltipPopup.Closed += new EventHandler(TooltipPopup_Closed);
            TooltipPopup.Opened += new EventHandler(TooltipPopup_Opened);
        }

        /// <summary>
        /// LostFocus is routed and bubbles up from inner elements, so this also fires when focus
        /// moves between parts of the control. IsEdit is cleared only when nothing holds keyboard
        /// focus or the focused element is not found under this control.
        /// </summary>
        private void RangeNumericControl_LostFocus(object sender, RoutedEventArgs e)
        {
            var focusedElement = Keyboard.FocusedElement;
            if (focusedElement == null || !isContainedControl(focusedElement, this))
                IsEdit = false;
        }

        /// <summary>
        /// Walks up from the focused element and returns true on reaching findElement. The starting
        /// element itself is not compared, only its ancestors. A non-DependencyObject input, or
        /// reaching a root without a match, gives false.
        /// </summary>
        private bool isContainedControl(IInputElement focusedControl, DependencyObject findElement)
        {
            bool isResult = false;
            DependencyObject parent;
            DependencyObject dependencyFocus = focusedControl as DependencyObject;
            while (dependencyFocus != null && !isResult)
            {
                // The logical parent is preferred and the visual parent used only when there is
                // none. This lets elements inside a Popup, whose visual tree is separate, still be
                // traced back through the popup's logical owner.
                DependencyObject parent1 = VisualTreeHelper.GetParent(dependencyFocus);
                DependencyObject parent2 = LogicalTreeHelper.GetParent(dependencyFocus);
                parent = parent2;
                if (parent == null)
                    parent = parent1;
                dependencyFocus = parent;

                if (parent == findElement)
                    isResult =  true;
            }

            return isResult;
        }

        /// <summary>
        /// Switches to the range box and refreshes its text from the current values before opening
        /// edit mode; IsRange itself is not changed here.
        /// </summary>
        private void chkRange_Checked(object sender, RoutedEventArgs e)
        {
            txtValue.Visibility = System.Windows.Visibility.Collapsed;
            txtRangeValue.Visibility = System.Windows.Visibility.Visible;
            txtRangeValue.Text = _visualRange;
            IsEdit = true;
        }

        /// <summary>
        /// Returns to the single-value box and closes edit mode; the range text is left as it was.
        /// </summary>
        private void chkRange_Unchecked(object sender, RoutedEventArgs e)
        {
            txtValue.Visibility = System.Windows.Visibility.Visible;
            txtRangeValue.Visibility = System.Windows.Visibility.Collapsed;
            IsEdit = false;
        }

        /// <summary>
        /// Marking the press handled keeps the text box from processing it, so clicking the range
        /// text only opens edit mode.
        /// </summary>
        private void txtRangeValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            IsEdit = true;
            e.Handled = true;
        }


        /// <summary>
        /// The flag is set before IsEdit is cleared, so it is already true if the popup closes in
        /// response.
        /// </summary>
        private void btn_OKClick(object sender, RoutedEventArgs e)
        {
            _isApply = true;
            IsEdit = false;
        }

        /// <summary>
        /// Leaving the flag false makes the next close restore the snapshot.
        /// </summary>
        private void btn_CancelClick(object sender, RoutedEventArgs e)
        {
            _isApply = false;
            IsEdit = false;
        }

        /// <summary>
        /// Captures the values at open time; these are what a close without OK returns to.
        /// </summary>
        private void TooltipPopup_Opened(object sender, EventArgs e)
        {
            _oldExtValue = ExtValue;
            _oldStartValue = StartValue;
            _oldEndValue = EndValue;
            _oldStepValue = StepValue;
            _oldIsRange = IsRange;
        }

        /// <summary>
        /// Any close not preceded by OK reverts all five values, including a close caused by focus
        /// loss. Restoring Start, End and Step fires their callbacks, so the range text is rebuilt
        /// too. The flag is then cleared so the next session starts unapplied.
        /// </summary>
        private void TooltipPopup_Closed(object sender, EventArgs e)
        {
            if (!_isApply)
            {
                ExtValue = _oldExtValue;
                StartValue = _oldStartValue;
                EndValue = _oldEndValue;
                StepValue = _oldStepValue;
                IsRange = _oldIsRange;
            }
            _isApply = false;
        }

        /// <summary>
        /// Focusing the single-value editor switches to single-value mode; UDRange_GotFocus below
        /// does the opposite.
        /// </summary>
        private void UDExt_GotFocus(object sender, RoutedEventArgs e)
        {
            IsRange = false;
        }

        private void UDRange_GotFocus(object sender, RoutedEventArgs e)
        {
            IsRange = true;
        }
    }
}
