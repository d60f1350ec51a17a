/*
 * Code-behind for a task-editing window whose data context is expected to be an
 * HlEditTaskModelView. The constructor builds the window and sets its owner. Closing may ask about
 * unsaved changes and then disposes the view model. Once the content is shown, all text in
 * SchedulerControl is selected.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using BrineLia.SimplesWPF;

namespace HistoryLoaderDialogs.Windows
{
    /// <summary>
    /// Interaction logic for EditTaskWnd.xaml
    /// </summary>
    public partial class EditTaskWnd : Window
    {
        #region properties 
        public HlEditTaskModelView VMContext {
            // Null when the data context is of any other type, and Window_Closing then neither
            // prompts nor disposes.
            get { return DataContext as HlEditTaskModelView; }
        }
        #endregion properties 

        public EditTaskWnd(object owner)
        {
            InitializeComponent();
            ButtonsHidder.CreateHidder(this);
            BrineLia.UIHelper.SetWindowOwner(this, owner, true);
        }

        /// <summary>
        /// Prompts only when closing without a true DialogResult, opened from the scheduler, with
        /// unsaved edits and not yet run. Yes saves and closes only if CheckApply succeeds. Cancel
        /// keeps the window open with the edits. Any other answer closes and discards the edits.
        /// </summary>
        public void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (VMContext != null)
            {
                // A dialog closed with DialogResult true skips the prompt.
                if(DialogResult == null || DialogResult == false)
                {
                    if (VMContext.CallFromScheduler && VMContext.WasChanged && !VMContext.IsRunned)
                    {
                        switch (WPFControls.CustomMessageBox.Show(Properties.Resources.EditTaskModelView_CancelCommand_Data_was_modified_,
                            VMContext.MVTitle, WPFControls.CustomMessageBoxButtons.YesNoCancel, WPFControls.CustomMessageBoxImage.Question, 
                            WPFControls.CustomMessageBoxResult.Cancel, this))
                        {
                            case WPFControls.CustomMessageBoxResult.Yes:
                                {
                                    if (!VMContext.CheckApply(this))
                                    {
                                        e.Cancel = true;
                                    }
                                    else
                                    {
                                        // Marks the close as accepted, so the code that opened the
                                        // dialog sees true.
                                        DialogResult = true;
                                    }
                                    break;
                                }
                            case WPFControls.CustomMessageBoxResult.Cancel:
                                {
                                    e.Cancel = true;
                                    break;
                                }
                        }
                    }
                }
                // The view model is disposed only when the close goes ahead, so a window kept open
                // still has a live context.
                if (e.Cancel) { return; }
                VMContext.Dispose();
            }
        }

        /// <summary>
        /// ContentRendered fires after the first render, when SchedulerControl is on screen and its
        /// contents can be selected.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            (sender as EditTaskWnd).SchedulerControl.SelectAllSymbols();
        }
    }
}
