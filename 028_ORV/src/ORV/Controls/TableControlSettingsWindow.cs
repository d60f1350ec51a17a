/*
 * Dialog code-behind for editing table settings through a TableSettingsVM taken from DataContext.
 * The constructor hooks the window into ButtonsHidder and into state saved under the RegMain
 * setting. Attribute drop-downs append either a sort header or a filter to the view model's
 * TableInfoObj, depending on which collection the drop-down's Tag holds. Closing a drop-down hides
 * it and clears its selection.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BrineLia.SimplesWPF;

namespace ORV.Controls
{
    public partial class TableControlSettingsWindow : PerMonitorDPIWindow
    {
        /// <summary>
        /// Null when DataContext is missing or holds another type, which makes
        /// AttributesDropDown_Selected ignore picks.
        /// </summary>
        public TableSettingsVM VMContext { get { return DataContext as TableSettingsVM;}}
        public TableControlSettingsWindow()
        {
            InitializeComponent();

            ButtonsHidder.CreateHidder(this);

            bool oneTimeStateRestore = false;
            WPFWindowState.AppendState(
                this,
                Properties.Settings.Default.RegMain, "TCSW",
                resizable: true,
                restoreSize: oneTimeStateRestore);
        }

        
        
        /// <summary>
        /// Setting DialogResult to true makes ShowDialog return true. Cancel closes without setting
        /// it, so ShowDialog returns false.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;           
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Resetting SelectedIndex to -1 lets the same attribute be picked again next time. The
        /// resulting selection change is ignored, because AttributesDropDown_Selected returns early
        /// for an index below zero.
        /// </summary>
        private void AttributesDropDown_Closed(object sender, EventArgs e)
        {
            var cmbBox = (sender as System.Windows.Controls.ComboBox);
            if (cmbBox == null) return;
            cmbBox.Visibility = Visibility.Hidden;
            cmbBox.SelectedIndex = -1;
        }

        private void AttributesDropDown_Selected(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var cmbBox = (sender as System.Windows.Controls.ComboBox);
            // The Tag names the target collection, so a drop-down without a Tag, or a change that
            // clears the selection, adds nothing.
            if (VMContext == null || cmbBox == null || cmbBox.SelectedIndex < 0 || cmbBox.Tag == null) return;
            var newItem = (cmbBox.SelectedValue.ToString());
            if (cmbBox.Tag != null)
            {                
                // This is a reference comparison, so the Tag must be the very SortHeaders instance
                // held by TableInfoObj. New sort headers start Ascending.
                if (cmbBox.Tag == VMContext.TableInfoObj.SortHeaders)
                {                 
                     VMContext.TableInfoObj.SortHeaders.Add(
                        new ORV.Controls.TableHelper.SortHeader() { Name = newItem, Direction = ListSortDirection.Ascending });
                    
                    return;
                }

                // A new filter's Index is the current filter count. Filters added only here
                // therefore get indexes 0, 1, 2 and so on.
                if (cmbBox.Tag == VMContext.TableInfoObj.Filters)
                {
                    var filter = new ORV.Controls.TableHelper.ItemFilter()
                    {
                        Name = newItem,
                        Index = VMContext.TableInfoObj.Filters.Count,
                        Logic = ORV.Controls.TableHelper.EFilterLogic.And,
                        Operation = ORV.Controls.TableHelper.EFilterOperation.Equally,
                        Value = 0,
                    };
                    // The join logic sits on the preceding filter, not the new one. With filter A
                    // present, picking B from cmbFiltersOr sets A.Logic to Or, and B keeps And
                    // until another filter follows it.
                    var lastFilter = VMContext.TableInfoObj.Filters.LastOrDefault();
                    if (lastFilter != null)
                    {
                        lastFilter.Logic = (cmbBox == cmbFiltersOr ? ORV.Controls.TableHelper.EFilterLogic.Or : 
                                                                     ORV.Controls.TableHelper.EFilterLogic.And);
                    }
                    VMContext.TableInfoObj.Filters.Add(filter);
                    return;
                }
            }
            
        }
    }
}
