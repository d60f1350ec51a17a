using System;
using System.Windows.Controls;
using System.Windows.Threading;
using ResourcesManaged.ViewModel;

namespace ResourcesManaged.Controls
{
    /// <summary>
    /// The selection of a format page's list as its view model (IFormatBaseVM) reads it: the model
    /// is handed the list's selected items and told of each change.
    /// </summary>
    internal static class FormatListSelection
    {
        public static void Join(UserControl page, ListView list)
        {
            // Once the list holds the model's items, since the model selects among them at once.
            page.DataContextChanged += (s, e) => page.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                var vm = page.DataContext as IFormatBaseVM;
                if (vm != null)
                    vm.SelectedItems = list.SelectedItems;
            }));
            list.SelectionChanged += (s, e) => (page.DataContext as IFormatBaseVM)?.ActionSelectedChanged?.Invoke();
        }
    }
}
