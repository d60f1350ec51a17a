/*
 * Hosts a command text box and a list of suggested commands bound to a CmdOnChartVM. While the
 * list has focus, most keys are written straight into the view model's CommandString at the text
 * box caret, and focus returns to the text box, so typing never stops. Down moves from the text
 * box into the list, and Up on the first item moves back out. Width changes cap the centre panel
 * width, and paging keys start a delayed focus move that runs through the captured synchronization
 * context. A mouse press that no inner handler has marked handled closes the popup through the
 * view model, and Escape runs its CloseCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VisualLibrary.Base.Helpers;
using BrineLia;
using VisualLibrary;
using BrineLia.SimplesWPF;
using System.Diagnostics;
using System.Threading;

namespace BeldeRia.CmdOnChart
{
    /// <summary>
    /// Interaction logic for CmdOnChartControl.xaml
    /// </summary>
    public partial class CmdOnChartControl : UserControl
    {
        private static string LinkComaandsList = @"http://wiki.example/index.php/Work_Area#The_List_of_Supported_Commands";

        /// <summary>
        /// Width for the centre panel, kept at the smaller of the control's actual width and
        /// _maxWindowWidth by the SizeChanged handler.
        /// </summary>
        public static readonly DependencyProperty CenterPanelWidthProperty
            = DependencyProperty.Register("CenterPanelWidth", typeof(double), typeof(CmdOnChartControl),
            new UIPropertyMetadata(_maxWindowWidth));

        public double CenterPanelWidth
        {
            get { return (double)GetValue(CenterPanelWidthProperty); }
            set { SetValue(CenterPanelWidthProperty, value); }
        }

        public CmdOnChartVM VMContext {get { return DataContext as CmdOnChartVM;}}


        /// <summary>
        /// Captured at construction so the background task started in ListCmd_PreviewKeyDown can
        /// run its focus change back on this context.
        /// </summary>
        private SynchronizationContext _syncContext { get; set; }

        private bool IsCtrlPressed { get { return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl); } }
        private bool IsShiftPressed { get { return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift); } }
        private static double _maxWindowWidth = 400.0;
        public CmdOnChartControl()
        {
            InitializeComponent();
            SizeChanged += CmdOnChartControl_SizeChanged;
            _syncContext = BaseViewModel.GetSynchronizationContext();
            
        }

        public void SetCaretToLast()
        {
            txtEditCmd.CaretIndex = txtEditCmd.Text.Length;
        }

        private void CmdOnChartControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // For example, an actual width of 650 gives 400 and a width of 300 gives 300.
            var newWidth = ActualWidth >= _maxWindowWidth ? _maxWindowWidth : ActualWidth;
            if (CenterPanelWidth != newWidth)
            {
                // SetCurrentValue changes the value without replacing a binding set on the
                // property, and the check above skips redundant sets.
                SetCurrentValue(CenterPanelWidthProperty, newWidth);
            }
        }

        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Reached by mouse presses that bubble up unhandled, which is why Border_MouseDown marks
        /// its own presses handled.
        /// </summary>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (VMContext != null)
                VMContext.ClosePopupBestWay();
        }

        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start(LinkComaandsList);
        }

        private void TxtEditCmd_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (listCmd.Items.Count > 0)
                {
                    listCmd.Focus();
                    // Focus lands on the ListView itself, and moving to Next then places it on the
                    // first item.
                    listCmd.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    e.Handled = true;
                }
            }
        }

        private void ListCmd_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                if (listCmd.Items.Count > 0)
                {
                    // Up leaves the list only when the focused element's DataContext is the first
                    // item; otherwise the key is left unhandled and the list navigates normally.
                    var currentElem = Keyboard.FocusedElement as System.Windows.FrameworkElement;
                    if (currentElem != null)
                        if (listCmd.Items[0] == currentElem.DataContext)
                        {
                            listCmd.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                            e.Handled = true;
                            return;
                        }
                }
                return;
            }
            else if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                // Back and Delete edit CommandString directly, using the text box caret and
                // selection, then restore focus and caret. For example, "buy 10" with the caret at
                // 6 becomes "buy 1" with the caret at 5 after Back.
                int caretIndex = txtEditCmd.CaretIndex;
                if (txtEditCmd.SelectionLength > 0)
                {
                    // A selection is removed whichever of the two keys was pressed, and the caret
                    // goes to where the selection started.
                    caretIndex = txtEditCmd.SelectionStart;
                    VMContext.CommandString = VMContext.CommandString.Remove(txtEditCmd.SelectionStart, txtEditCmd.SelectionLength);
                }
                else
                {
                    if (e.Key == Key.Back && caretIndex > 0)
                    {
                        VMContext.CommandString = VMContext.CommandString.Remove(caretIndex - 1, 1);
                        caretIndex--;
                    }
                    else if (e.Key == Key.Delete && txtEditCmd.CaretIndex < VMContext.CommandString.Length)
                    {
                        VMContext.CommandString = VMContext.CommandString.Remove(txtEditCmd.CaretIndex, 1);
                    }
                }
                txtEditCmd.Focus();
                txtEditCmd.CaretIndex = caretIndex;

                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Tab)
            {
                // Tab is left unhandled so normal focus traversal applies.
                return;
            }
            var keyChar = KeyBoardUtilities.GetCharFromKey(e.Key, null, true);
            // Keys that map to no character are left unhandled.
            if (keyChar == null)
            {
                return;
            }

            // A selection is replaced by the typed character. For example, "abc" with a
            // one-character selection at index 1 and the key x gives "axc" with the caret at 2.
            int insertIndex = txtEditCmd.CaretIndex;
            var commandString = VMContext.CommandString;
            if (txtEditCmd.SelectionLength > 0)
            {
                insertIndex = txtEditCmd.SelectionStart;
                commandString = commandString.Remove(txtEditCmd.SelectionStart, txtEditCmd.SelectionLength);
            }
            VMContext.CommandString = commandString.Insert(insertIndex, keyChar.Value.ToString());
            insertIndex++;

            txtEditCmd.Focus();
            txtEditCmd.CaretIndex = insertIndex;

            e.Handled = true;
        }

        private void ListCmd_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Next ||
                e.Key == Key.Prior ||
                e.Key == Key.End ||
                e.Key == Key.Home)
            {
                // The task waits 10 ms, then uses Send on the captured context to move focus one
                // step forward from the focused element, unless that element is a Button.
                Action act = () =>
                    {
                        Thread.Sleep(10);
                        _syncContext.Send(x =>
                                              {
                                                  var focElem = Keyboard.FocusedElement as UIElement;
                                                  if (focElem != null && !(focElem is Button))
                                                  {
                                                      focElem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                                                  }
                                              }, null);
                    };
                new System.Threading.Tasks.Task(act).Start();
            }
            // The hosting window is passed as the parameter to CloseCommand.
            if (e.Key == Key.Escape && VMContext != null)
                VMContext.CloseCommand.Execute(Window.GetWindow(this));
        }

        void ListCmd_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var lst = sender as ListView;
            if (lst!=null)
            {                
                // The ScrollViewer is looked up once, on the first size change where one is found,
                // and cached in _scroll.
                if (_scroll == null)
                    _scroll = lst.Descendants<ScrollViewer>().FirstOrDefault();
                if (_scroll != null)
                {
                    // A height over 45 always shows the list. Otherwise the list is hidden while
                    // its vertical scroll bar is shown; for example, a height of 30 with a visible
                    // scroll bar hides it.
                    var sct = _scroll.ActualHeight > 45 ?
                                                           Visibility.Visible
                                                         :
                                                           ((_scroll.ComputedVerticalScrollBarVisibility) == 
                                                                System.Windows.Visibility.Visible ? 
                                                                    Visibility.Hidden : Visibility.Visible);
                    if (lst.Visibility != sct)
                        lst.Visibility = sct;
                }
            } 
        }
        ScrollViewer _scroll;

        /// <summary>
        /// Hovering gives the item keyboard focus, so the key handlers act on the item under the
        /// mouse.
        /// </summary>
        private void CommandItem_MouseEnter(object sender, MouseEventArgs e)
        {
            var elem = sender as UIElement;
            if (elem != null)
                elem.Focus();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops it from bubbling to UserControl_MouseDown, which
            // would close the popup.
            e.Handled = true;
        }

        private void CommandItem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space on an item goes to the same insertion path as other keys, and is then marked
            // handled so the item does not act on it.
            if (e.Key == Key.Space)
            {
                ListCmd_KeyDown(sender, e);
                e.Handled = true;
            }
        }
    }
}
