/*
 * Contract for a view model that exposes selection over a list (selected items, count, single item
 * and several selection flags), a SelectAll method, an action for selection changes, and add,
 * format and remove commands.
 */
using System;
using System.Collections;
using System.Windows.Input;

namespace ResourcesManaged.ViewModel
{
    public interface IFormatBaseVM
    {
        IList SelectedItems { get; set; }
        bool IsSelectedAny { get; set; }
        bool IsSelectedAnyRemovable { get; }
        bool IsSelectedFormat { get; }
        bool IsSelectedStatus { get; }
        bool IsSelectedAll { get; set; }
        int SelectedCount { get; set; }
        object SelectedItem { get; set; }
        Action ActionSelectedChanged { get; }

        ICommand AddCommand { get; }
        ICommand FormatCommand { get; }
        ICommand RemoveCommand { get; }

        void SelectAll();
    }
}
