/*
 * Code-behind for the scheduler's task window: list selection and the edit keys go to the
 * HlSchedulerModelView in DataContext. Closing may show a warning about active tasks before that
 * view model is disposed.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HistoryLoaderDialogs;
using BrineLia;
using BrineLia.SimplesWPF;
using WPFControls;
using ProductPathInfo;

namespace HistoryLoaderDialogs.Windows
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  [ComVisible(false)]
  public partial class MainWindow
  {
    /// <summary>
    /// Null when the DataContext is not an HlSchedulerModelView, which every handler checks.
    /// </summary>
    public HlSchedulerModelView VMContext { get { return DataContext as HlSchedulerModelView; } }

    public ICommand SelectAllTaskCommand
    {
      get
      {
        // A new command is made on each read; it selects every row of the task list.
        return new BaseCommand(
          () => taskList.SelectAll());
      }
    }

    public MainWindow(long parent)
    {
      InitializeComponent();
      ButtonsHidder.CreateHidder(this);
      this.SetWindowOwner(parent, true); 
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      if (VMContext != null)
      {
        int storeButtonStatus = 1;
        RegHelpers.ReadRegistryDWORD(HlSchedulerModelView.RegMain, "ShowWarningAutorize", ref storeButtonStatus, null, false, null);
        bool isStoreButtonVisible = (storeButtonStatus == 1);
        if (isStoreButtonVisible)
        {
          foreach (HlTaskItem task in VMContext.TableItems)
          {
            if (task.Active)
            {
              var res = CustomMessageBox.Show(Properties.Resources.ShowWarningAutorize, ProductPathInfo.ProductPathInfo.ProductName,
                CustomMessageBoxButtons.OKCancel, CustomMessageBoxImage.Warning, CustomMessageBoxResult.OK, this);
              // Cancel only stores 0, so later closings skip the warning; the window still closes,
              // since e.Cancel is never set.
              if (res == CustomMessageBoxResult.Cancel)
              {
                RegHelpers.SaveRegistryDWORD(HlSchedulerModelView.RegMain, "ShowWarningAutorize", 0);
              }
              // The warning is shown at most once, for the first active task found.
              break;
            }
          }
        }
        // The view model is disposed on every close where it exists, whether or not the warning
        // appeared.
        VMContext.Dispose();
      }
      base.OnClosing(e);
    }

    private void ButtonClose_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void taskList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (VMContext != null)
      {
        VMContext.TableTasksSelected = taskList.SelectedItems;
      }
    }

    private void taskList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      if (VMContext != null)
      {
        VMContext.EditTaskCommand.Execute(this);
      }
    }

    private void taskList_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return || e.Key == Key.Space)
      {
        if (VMContext != null)
        {
          VMContext.EditTaskCommand.Execute(this);
        }
        // Only Return and Space are marked handled; other keys pass on to the list.
        e.Handled = true;
      }
    }
  }
}
