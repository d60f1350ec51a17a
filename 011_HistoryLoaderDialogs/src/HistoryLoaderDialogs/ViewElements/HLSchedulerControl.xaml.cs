/*
 * Holds the code-behind of the scheduler control. It mirrors the symbol list's SelectedItems into
 * the TableSymbolsSelected dependency property so that bindings outside the control see the live
 * selection. The property is refreshed when item containers are generated and on each selection
 * change, and the selection change also tells the HlEditTaskModelView in DataContext that the
 * symbols changed. The buttons and SelectAllSymbols select or clear every symbol. Column resizing
 * in the data feed list is clamped to each header's MinWidth and MaxWidth.
 */
namespace HistoryLoaderDialogs.ViewElements
{
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Microsoft.Win32;

    using BrineLia;

    public partial class SchedulerControl
    {
        #region Public Properties

        /// <summary>
        /// Holds the list control's own SelectedItems reference, so later selection changes show up
        /// in the same list object.
        /// </summary>
        public IList TableSymbolsSelected
        {
            get { return (IList)this.GetValue(TableSymbolsSelectedProperty); }
            set { this.SetValue(TableSymbolsSelectedProperty, value); }
        }

        public HlEditTaskModelView VMContext
        {
            // Null when DataContext is any other type, and then the selection handler skips
            // notifying the view model.
            get { return this.DataContext as HlEditTaskModelView; }
        }

        /// <summary>
        /// Registered with a null default; it stays null until the list first generates containers
        /// or changes selection.
        /// </summary>
        public static readonly DependencyProperty TableSymbolsSelectedProperty =
                DependencyProperty.Register("TableSymbolsSelected", typeof(IList), typeof(SchedulerControl), new UIPropertyMetadata(null));
        #endregion Public Properties

        /// <summary>
        /// Конструктор
        /// </summary>
        public SchedulerControl()
        {
            InitializeComponent();
            // handledEventsToo makes the handler run even after the header's thumb has marked
            // DragDelta as handled, which is the case during column resizing.
            listDataFeed.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(ListView_DragDelta), handledEventsToo: true);
            // StatusChanged fires when the list builds its item containers, which gives an early
            // point to publish SelectedItems before any user selection.
            symbolListControl.ItemContainerGenerator.StatusChanged += new System.EventHandler(ItemContainerGenerator_StatusChanged);
        }

        /// <summary>
        /// При обновлении контроля
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ItemContainerGenerator_StatusChanged(object sender, System.EventArgs e)
        {
            // Обновление кол-ва выбранных инструментов
            if (TableSymbolsSelected != symbolListControl.SelectedItems)
            {
                // SetCurrentValue changes the value without replacing a binding set on the
                // property, which SetValue would overwrite.
                SetCurrentValue(TableSymbolsSelectedProperty, symbolListControl.SelectedItems);
            }
        }

        #region Handlers

        /// <summary>
        /// Обработчик события выбора нескольких инструментов из списка
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void symbolListControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Обновление кол-ва выбранных инструментов
            if (TableSymbolsSelected != symbolListControl.SelectedItems)
            {
                // Only assigned when the reference differs, so an unchanged reference raises no
                // property change.
                SetCurrentValue(TableSymbolsSelectedProperty, symbolListControl.SelectedItems);
            }

            // Обновление VM - если инструменты были изменены
            if (VMContext != null)
            {
                // Runs after the property refresh above, so the view model is notified only once
                // TableSymbolsSelected refers to the current list.
                VMContext.OnChangeSymbolsSelected();
            }
        }

        public void SelectAllSymbols()
        {
            // Public counterpart of the select-all button for callers outside the control.
            symbolListControl.SelectAll();
        }

        private void btnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            symbolListControl.SelectAll();
        }

        private void btnUnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            symbolListControl.UnselectAll();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// Изменение размеров колонок
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Only resize thumbs that sit inside a GridViewColumnHeader template are handled;
            // every other drag source returns here.
            Thumb senderAsThumb = e.OriginalSource as Thumb;
            if (senderAsThumb == null)
                return;
            GridViewColumnHeader headerAsTHumbTemplatedParent = senderAsThumb.TemplatedParent as GridViewColumnHeader;
            if (headerAsTHumbTemplatedParent == null || headerAsTHumbTemplatedParent.Column == null)
                return;
            // MaxWidth defaults to infinity, so uncapped columns skip this branch. Example: with
            // MaxWidth 200, a column dragged to 230 is set back to 200.
            if ((!double.IsInfinity(headerAsTHumbTemplatedParent.MaxWidth) && !double.IsNaN(headerAsTHumbTemplatedParent.MaxWidth))
                    && (headerAsTHumbTemplatedParent.Column.ActualWidth > headerAsTHumbTemplatedParent.MaxWidth))
            {
                headerAsTHumbTemplatedParent.Column.Width = headerAsTHumbTemplatedParent.MaxWidth;
            }
            else if ((!double.IsInfinity(headerAsTHumbTemplatedParent.MinWidth) && !double.IsNaN(headerAsTHumbTemplatedParent.MinWidth))
                    && (headerAsTHumbTemplatedParent.Column.ActualWidth < headerAsTHumbTemplatedParent.MinWidth))
            {
                headerAsTHumbTemplatedParent.Column.Width = headerAsTHumbTemplatedParent.MinWidth;
            }
        }

        #endregion Handlers
    }
}
