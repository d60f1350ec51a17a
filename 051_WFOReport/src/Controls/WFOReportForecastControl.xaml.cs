/*
 * Hosts a WinForms DataGridView (through WfoGrid) inside a WPF control and keeps it in step with a
 * WFOReportVM data context. Column visibility, widths, value formatting, multi-column sorting and
 * Ctrl+C copying are all driven from the view model's WFOItems. The control subscribes to
 * ChangeShow on load and on each data-context change, so CustomGridView_ApplyShow reruns whenever
 * the view model raises it: it sets item IsVisible flags, copies them onto the grid columns and
 * recomputes widths. A background thread started in the constructor polls a lock-guarded flag that
 * mouse handlers on the header row and the popup set. It then opens, fades or closes popupToolBar
 * on the UI thread through the captured synchronization context, and Dispose ends that loop.
 */
using BrineLia;
using BrineLia.SimplesWPF;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Forms;
using System.Drawing;
using VisualLibrary;
using WFOReport.Enums;
using WFOReport.Model;
using WFOReport.ViewModel;

namespace WFOReport.Controls
{
    /// <summary>
    /// Логика взаимодействия для WFOReportForecastControl.xaml
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class WFOReportForecastControl : System.Windows.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Captured in the constructor and used by the monitoring thread with Send, because
        /// popupToolBar and its content may only be read or changed on the UI thread.
        /// </summary>
        private SynchronizationContext _syncContext;

        //Для управлением отображения PopupToolBar
        private bool isJobPopupToolBarMonitoring;

        /// <summary>
        /// Requested popup state: the mouse handlers write it on the UI thread and the monitoring
        /// thread reads it, always under _syncPopup.
        /// </summary>
        private bool _isOpenStatePopupToolBar;

        /// <summary>
        /// The value is multiplied into a millisecond delay: with 100, a requested open waits 100 *
        /// 2 = 200 ms and a requested close waits 100 * 30 = 3000 ms before the thread acts.
        /// </summary>
        private int _countAwaitOpenedPopup = 100; //Через это кол-во итераций новое состояние поля IsOpen для popupToolBar будет применено без анимации

        /// <summary>
        /// Lock shared by every mouse handler below and the monitoring loop, guarding only
        /// _isOpenStatePopupToolBar.
        /// </summary>
        private object _syncPopup = new object();
        //****************************************

        private DawHelper dh = new DawHelper(); //Объект для работы с DAW (Открытие сохранения листа WFO)

        public WFOReportForecastControl()
        {
            InitializeComponent();
            // Grid autosizing of columns and rows is turned off so WidthCorrect alone decides
            // column widths; only header height still sizes itself.
            WfoGrid.CustomDgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            WfoGrid.CustomDgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            WfoGrid.CustomDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            WfoGrid.CustomDgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;

            this.DataContextChanged += WFOReportForecastControl_DataContextChanged;
            this.Loaded += WFOReportForecastControl_Loaded;
            _syncContext = BaseViewModel.GetSynchronizationContext();
            // Started here rather than on Loaded, so the loop runs from construction until Dispose
            // clears isJobPopupToolBarMonitoring.
            JobPopupToolBarMonitoring();
        }

        private void WFOReportForecastControl_Loaded(object sender, RoutedEventArgs e)
        {
            var dc = this.DataContext as WFOReportVM;
            if (dc != null)
            {
                dc.ChangeShow += CustomGridView_ApplyShow;
                WfoGrid.CustomDgv.AllowUserToOrderColumns = false;
                // Running ApplyShow after load recomputes widths against the grid's width at that
                // moment.
                CustomGridView_ApplyShow();
            }
        }

        void WFOReportForecastControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var wfoReportWM_Old = e.OldValue as WFOReportVM;
            if (wfoReportWM_Old != null)
            {
                // Detaching from the previous view model stops it from calling ApplyShow on this
                // control after the switch.
                wfoReportWM_Old.ChangeShow -= CustomGridView_ApplyShow;
            }

            var wfoReportWM_New = e.NewValue as WFOReportVM;
            if (wfoReportWM_New != null)
            {
                wfoReportWM_New.ChangeShow += CustomGridView_ApplyShow;
                CustomGridView_ApplyShow();
                //потом бегунки скроллов на 0 переставим
                //После того как настроится видимость колонок
                WfoGrid.CustomHorizontalScroll.Value = 0;
                WfoGrid.CustomVerticalScroll.Value = 0;
            }
        }

        /// <summary>
        /// Works in two passes. First, view-model items get IsVisible from the IsShowDates and
        /// IsShowSingleInput flags, and other item types keep their flags. Second, those flags are
        /// copied onto grid columns matched by Name, and WidthCorrect runs, all between
        /// SuspendLayout and ResumeLayout. Does nothing when the data context is not a WFOReportVM.
        /// </summary>
        public void CustomGridView_ApplyShow()
        {
            var dc = this.DataContext as WFOReportVM;
            if (dc != null)
            {
                WfoGrid.SuspendLayout();
                foreach (var item in dc.WFOItems)
                {
                    //Даты(пары отклонений) пользователь может отобразить и скрыть через контектное меню
                    if (item.TypeWFOData == TypeWFOData.DateISBegin || item.TypeWFOData == TypeWFOData.DateISEnd)
                    {
                        item.IsVisible = dc.IsShowDates;
                    }
                    //Входные параметры как записью в одну строку и многострочно
                    //Здесь только токо отображаем
                    else if (item.TypeWFOData == TypeWFOData.SingleInput)
                    {
                        item.IsVisible = dc.IsShowSingleInput;
                    }
                    else if (item.TypeWFOData == TypeWFOData.Allinputs)
                    {
                        // SingleInput and Allinputs always get opposite flags, so exactly one
                        // input presentation shows; for example, IsShowSingleInput true shows
                        // SingleInput and hides Allinputs.
                        item.IsVisible = !dc.IsShowSingleInput;
                    }
                }

                foreach (DataGridViewColumn column in WfoGrid.CustomDgv.Columns)
                {
                    // SingleOrDefault throws if two items share a name, so item names must be
                    // unique in WFOItems; columns with no matching item keep their current
                    // visibility.
                    var wfoColumn = dc.WFOItems.SingleOrDefault(item => item.Name == column.Name);
                    if (wfoColumn != null)
                    {
                        if (column.Visible != wfoColumn.IsVisible)
                        {
                            column.Visible = wfoColumn.IsVisible;
                        }
                    }
                }

                WidthCorrect();

                WfoGrid.ResumeLayout();
            }
        }

        /// <summary>
        /// First gives every visible column with a WFOColumn tag an equal share of the grid width,
        /// raised to the column minimum, as its model Width. Then, for columns whose WidthType is
        /// Auto, it sets the real column width to the larger of that share and the measured content
        /// width. Columns with another WidthType get only the model Width here.
        /// </summary>
        private void WidthCorrect()
        {
            var visibleCount = WfoGrid.CustomDgv.Columns.GetColumnCount(DataGridViewElementStates.Visible);
            // Example: grid width 1000, row headers 40 and 6 visible columns give (1000 - 40) / 6
            // = 160. With no visible columns the divisor becomes 1 so the division cannot fail,
            // and both loops then skip every column.
            var blockWidth = (WfoGrid.CustomDgv.Width - WfoGrid.CustomDgv.RowHeadersWidth) / (visibleCount > 0 ? visibleCount : 1);

            //Делим всю ширину таблицы в равных частях по числу видимых столбцов
            //Потом правим ширину видимых столбцов WFOItems(моделька для создания столбцов в таблице)
            foreach (DataGridViewColumn column in WfoGrid.CustomDgv.Columns)
            {
                if (column.Visible)
                {
                    var wfoColumn = column.Tag as WFOColumn;
                    if (wfoColumn != null)
                    {
                        // The minimum is 70 for columns set up in CustomGridView_ColumnAdded, so a
                        // share of 50 becomes 70.
                        wfoColumn.Width = blockWidth >= column.MinimumWidth ? blockWidth : column.MinimumWidth;
                    }
                }
            }

            //Если ширина колонки меньше реальной ширины необходимой для отображения заголовка
            //и самой широкой строки, то ширину для такого столбца расширяем
            foreach (DataGridViewColumn column in WfoGrid.CustomDgv.Columns)
            {
                if (column.Visible)
                {
                    var wfoColumn = column.Tag as WFOColumn;
                    if (wfoColumn != null)
                    {
                        if (wfoColumn.WidthType == WFOColumnWidth.Auto)
                        {
                            // A negative MeasureWidth means not yet measured; once set, later
                            // calls reuse it and skip the text measuring.
                            if (wfoColumn.MeasureWidth < 0)
                            {
                                var measureValue = "";
                                var measureTempValue = "";
                                // Picks the formatted value with the most characters, not the
                                // widest in pixels, as the one to measure.
                                foreach (var item in wfoColumn.Values)
                                {
                                    measureTempValue = wfoColumn.GetValueToStringFormat(item);
                                    if(measureTempValue.Length > measureValue.Length)
                                    {
                                        measureValue = measureTempValue;
                                    }
                                }
                                
                                var measureVal = TextRenderer.MeasureText(measureValue, WfoGrid.CustomDgv.Font).Width;

                                // Only the longest space-separated word of the name is measured,
                                // so the column need fit just that word; for example, "Plan total"
                                // measures "Plan" and "total" and keeps "total". An empty name
                                // yields one empty string, so First still succeeds.
                                var measureHeader = wfoColumn.Name.Split(' ').OrderByDescending(o => o.Length).First();
                                var measureHeaderVal = TextRenderer.MeasureText(measureHeader, WfoGrid.CustomDgv.Font).Width;

                                if (measureVal < measureHeaderVal)
                                {
                                    measureVal = measureHeaderVal;
                                }

                                // Adds 20 px of padding to the larger of the value and header
                                // measurements.
                                wfoColumn.MeasureWidth = measureVal + 20;
                            }
                            // Example: share 160 and measured 210 give 210; share 160 and measured
                            // 120 keep 160.
                            column.Width = wfoColumn.Width < wfoColumn.MeasureWidth ? wfoColumn.MeasureWidth : wfoColumn.Width;
                        }
                    }
                }
            }
        }

        private void InitSumary()
        {
        }

        /// <summary>
        /// Links each added grid column to its view-model item through Tag, which WidthCorrect
        /// later reads back as a WFOColumn. Also sets the starting visibility, the 70 px floor used
        /// by WidthCorrect and the text alignment. Columns without a matching item are left
        /// untouched.
        /// </summary>
        private void CustomGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            var dc = this.DataContext as WFOReportVM;
            if (dc != null)
            {
                var wfoColumn = dc.WFOItems.SingleOrDefault(item => item.Name == e.Column.Name);
                if (wfoColumn != null)
                {
                    e.Column.Tag = wfoColumn;
                    e.Column.Visible = wfoColumn.IsVisible;
                    e.Column.MinimumWidth = 70;

                    //Для столбцов даты связаны с корректировкой периодов
                    //делаем выравнивание текста по левому краю
                    if (wfoColumn.TypeWFOData == TypeWFOData.DateISBegin
                        || wfoColumn.TypeWFOData == TypeWFOData.DateISEnd
                        || wfoColumn.TypeWFOData == TypeWFOData.DateOOSBegin
                        || wfoColumn.TypeWFOData == TypeWFOData.DateOOSEnd)
                    {
                        e.Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    }
                    else
                    {
                        e.Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    }


                    // Programmatic mode stops the grid from sorting on header clicks by itself;
                    // WfoGrid_ColumnHeaderMouseClick does the sorting through the view and sets
                    // the glyphs.
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                }
            }
        }

        private void WfoGrid_GridKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                WFOReportVM dc = this.DataContext as WFOReportVM;
                var dgv = sender as DataGridView;
                if (dc != null && dgv != null)
                {
                    // Copying is handed to the view model together with the grid, so it decides
                    // what text goes to the clipboard.
                    dc.Copy2ClipBoardAsText(dgv);
                }
                // Marked handled whether or not a copy ran, so the grid's own Ctrl+C handling
                // never runs.
                e.Handled = true;
            }
        }

        void WfoGrid_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // While WfoGrid reports its layout as suspended, cell values are left as they are.
            if (WfoGrid.IsLayoutSuspended) return;
            var grid = sender as DataGridView;
            if (grid != null)
            {
                string sHeader = grid.Columns[e.ColumnIndex].HeaderText.ToString();

                var wfoItems = (this.DataContext as WFOReportVM).WFOItems;
                // A column is found by the model item whose name is its header.
                var wfoColumn = wfoItems.Where(item => sHeader.Equals(item.Name)).FirstOrDefault();
                if (wfoColumn != null)
                {
                    e.Value = wfoColumn.GetValueToStringFormat(e.Value);
                    // Setting FormattingApplied tells the grid to use the string it was given
                    // instead of formatting the value again itself.
                    e.FormattingApplied = true;
                }
            }
        }

        /// <summary>
        /// When the control itself receives keyboard focus, or the event carries no new focus,
        /// focus is moved to the next element. A short-lived thread waits 200 ms and then posts
        /// MoveFocus to the context captured here, so the move runs on the UI thread after the
        /// current focus change has finished.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Решение обернуть асинхронно (там ругается на контекст...)
            // Хотел сделать сначала таймер потом нашел готовое решение помещать в самый конец очереди :)

            if (e == null || e.NewFocus == null || e.NewFocus == this)
            {
                // Что бы не обернуть проверку во Invoke ловлю какой был вызов и выполняю действие в своем потоке
                var sync = SynchronizationContext.Current;
                Thread thread = new Thread(() =>
                {
                    Thread.Sleep(200);
                    sync.Post(delegate(object __)
                    {
                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        return;
                    }, null);
                    return;
                });
                thread.Start();
            }
        }

        /// <summary>
        /// Builds a sort over the view from header clicks. A plain click drops every other sort
        /// description; Shift+click keeps them. Clicking a column cycles it: unsorted to ascending,
        /// ascending to descending, descending to removed. Example: with [A] ASC, a plain click on
        /// B gives [B] ASC, Shift+click on B gives [A] ASC, [B] ASC, and clicking A twice more
        /// removes it.
        /// </summary>
        private void WfoGrid_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            var dc = this.DataContext as WFOReportVM;
            if (e.ColumnIndex < 0 && dc != null)
            {
                return;
            }

            var dGV = sender as DataGridView;
            if (dGV == null)
            {
                return;
            }

            WfoGrid.SuspendLayout();

            var sc = new StringBuilder();
            var headerText = dGV.Columns[e.ColumnIndex].HeaderText;
            var collectionView = CollectionViewSource.GetDefaultView(dc.WFOView);
            if (collectionView != null && collectionView.SortDescriptions.Any())
            {
                var isNewSort = true;
                for (int i = 0; i < collectionView.SortDescriptions.Count; i++)
                {
                    //Без Shift остальные сортировки сбрасываются
                    if (!collectionView.SortDescriptions[i].PropertyName.Equals(headerText))
                    {
                        if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                        {
                            collectionView.SortDescriptions.RemoveAt(i);
                            // RemoveAt shifts later entries down, so the index steps back to avoid
                            // skipping the next description.
                            i--;
                        }
                        continue;
                    }

                    var direction = collectionView.SortDescriptions[i].Direction == ListSortDirection.Ascending
                        ? ListSortDirection.Descending
                        : ListSortDirection.Ascending;
                    collectionView.SortDescriptions.RemoveAt(i);
                    if (direction == ListSortDirection.Descending)
                    {
                        // Descending is reinserted at the same index so the column keeps its
                        // priority among several sorts; the ascending case is the third click,
                        // which only removes.
                        collectionView.SortDescriptions.Insert(i, new SortDescription(headerText, direction));
                    }
                    else
                    {
                        i--;
                    }
                    isNewSort = false;
                }
                if (isNewSort)
                {
                    collectionView.SortDescriptions.Add(new SortDescription(headerText, ListSortDirection.Ascending));
                }
            }
            else
            {
                collectionView.SortDescriptions.Add(new SortDescription(headerText, ListSortDirection.Ascending));
            }

            foreach (var sortDescription in collectionView.SortDescriptions)
            {
                if (sc.Length > 0) sc.Append(", ");
                // Produces text such as "[A] ASC, [B] DESC", listed in description order.
                sc.Append("[").Append(sortDescription.PropertyName).Append("]")
                  .Append(sortDescription.Direction == ListSortDirection.Ascending ? " ASC" : " DESC");
            }
            // The view's own SortDescriptions are not the only sort: this string is also set on
            // WFOView so the underlying rows follow the same order.
            dc.WFOView.Sort = sc.ToString();

            for (int i = 0; i < dGV.Columns.Count; i++)
            {
                var columnHeader = dGV.Columns[i].HeaderText;
                // Sort descriptions are matched to columns by header text, so the glyph follows
                // the description whose property name is that header.
                if (collectionView.SortDescriptions.Any(sortCol => sortCol.PropertyName.Equals(columnHeader)))
                {
                    // Single is valid because the loop above leaves at most one description for
                    // each header text.
                    dGV.Columns[i].HeaderCell.SortGlyphDirection = collectionView.SortDescriptions.Single(sortCol => sortCol.PropertyName.Equals(columnHeader)).Direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
                }
            }

            WfoGrid.ResumeLayout();
        }

        /// <summary>
        /// Используется при освобождении ресурсов у производных объектов
        /// </summary>
        public void Dispose()
        {
            // The monitoring loop checks this flag once per 100 ms pass, so it stops within about
            // one pass after Dispose.
            this.isJobPopupToolBarMonitoring = false;
            WfoGrid.Dispose();
        }

        //-------------------Popup для отображения чекбоксов по фильтрации колонок с выбором группырования, сортирорвки, суммирорвания
        private void WfoGrid_CellMouseEnter(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Only header-row cells (RowIndex -1) request the popup, and only while no mouse
            // button is held, so clicking or dragging on a header does not open it.
            if (e.RowIndex == -1 &&
                    Mouse.PrimaryDevice.LeftButton != MouseButtonState.Pressed &&
                    Mouse.PrimaryDevice.RightButton != MouseButtonState.Pressed &&
                    Mouse.PrimaryDevice.MiddleButton != MouseButtonState.Pressed)
            {
                lock (_syncPopup)
                {
                    _isOpenStatePopupToolBar = true;
                }
            }
        }

        private void WfoGrid_CellMouseLeave(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Moving from one header cell to another sets the flag false and then true again; the
            // monitoring thread only acts after its delay, so the popup stays open.
            if (e.RowIndex == -1)
            {
                lock (_syncPopup)
                {
                    _isOpenStatePopupToolBar = false;
                }
            }
        }

        //Скрываем всплывающее окно при клике в таблице
        private void WfoGrid_GridMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            lock (_syncPopup)
            {
                _isOpenStatePopupToolBar = false;
            }
        }

        //при навидении на сам popup не скрывать
        private void PopupToolBar_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            lock (_syncPopup)
            {
                _isOpenStatePopupToolBar = true;
            }
        }

        private void PopupToolBar_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            lock (_syncPopup)
            {
                _isOpenStatePopupToolBar = false;
            }
        }

        //Для манипулирования внешним видом popupToolBar делается эта задача
        private void JobPopupToolBarMonitoring()
        {
            // The flag makes a second call a no-op while the loop is running.
            if (isJobPopupToolBarMonitoring) return;
            isJobPopupToolBarMonitoring = true;

            //Происходит плавный проход через закрытие и наоборот
            Thread thread = new Thread(() =>
            {
                var isOpenPopup = false; //Текущее состояние
                // True means idle and waiting for the requested state to differ from the popup;
                // false means a change is pending until timeWaited.
                var isApplyAwaited = true;
                var isOpenStatePopupToolBar = false; //сохраненное состояния при входе в итерацию
                var timeWaited = DateTime.MinValue;

                while (isJobPopupToolBarMonitoring)
                {
                    lock (_syncPopup)
                    {
                        isOpenStatePopupToolBar = _isOpenStatePopupToolBar;
                    }

                    // Send blocks until the UI thread has read IsOpen, so the comparison below
                    // uses the popup's current state.
                    _syncContext.Send(_ => { isOpenPopup = popupToolBar.IsOpen; }, null);
                    
                    //Первое срабатывание прыжка из состояния существующего в меняющееся
                    if (isApplyAwaited && isOpenPopup != isOpenStatePopupToolBar)
                    {
                        // Example: a request to open at time T acts at T + 200 ms; a request to
                        // close acts at T + 3000 ms.
                        timeWaited = DateTime.Now.AddMilliseconds(_countAwaitOpenedPopup * (isOpenStatePopupToolBar ? 2 : 30));
                        isApplyAwaited = false;
                    }
                    //Пошел обрабочик OnMouseEnter/OnMouseLeave
                    //Никто не заявил о своем отсутствии вовремя
                    else if (!isApplyAwaited)
                    {
                        // Acts when the deadline has passed or the request has already been
                        // withdrawn; for example, leaving the header for the popup sets the flag
                        // false and then true within 3 s, so the states match again.
                        if (timeWaited <= DateTime.Now || isOpenPopup == isOpenStatePopupToolBar)
                        {
                            if (isOpenPopup != isOpenStatePopupToolBar)
                            {
                                _syncContext.Send(_ =>
                                {
                                    if (isOpenStatePopupToolBar)
                                    {
                                        popupToolBarContent.Opacity = 1.0;
                                        if (!popupToolBar.IsOpen)
                                        {
                                            popupToolBar.IsOpen = true;
                                        }
                                        isApplyAwaited = true;
                                    }
                                    else
                                    {
                                        // While closing, each 100 ms pass lowers the opacity by
                                        // 0.05, taking about 14 passes from 1.0 to 0.3 before
                                        // IsOpen is set false. If the flag turns true during the
                                        // fade, the next pass finds the popup still open and
                                        // matching, and the else branch below restores full
                                        // opacity.
                                        if (popupToolBarContent.Opacity > 0.3)
                                        {
                                            popupToolBarContent.Opacity -= 0.05;
                                        }
                                        else
                                        {
                                            popupToolBar.IsOpen = false;
                                            isApplyAwaited = true;
                                        }

                                    }
                                }, null);
                                
                            }
                            else
                            {
                                if (isOpenPopup)
                                {
                                    _syncContext.Send(_ =>
                                    {
                                        popupToolBarContent.Opacity = 1.0;
                                    }, null);
                                }

                                // Back to idle, so the next mismatch starts a new delay.
                                isApplyAwaited = true;

                            }
                        }
                    }


                    // The polling period; each fade step also takes one pass.
                    Thread.Sleep(100);
                }
            });
            // As a background thread it does not keep the process running if Dispose is never
            // called.
            thread.IsBackground = true;
            thread.Start();

        }

        /// <summary>
        /// A double-click on a data row (RowIndex 0 or more, not the header) runs ApplyWFOCommand,
        /// passing the window that contains this control as its parameter.
        /// </summary>
        private void WfoGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                (this.DataContext as WFOReportVM).ApplyWFOCommand.Execute(Window.GetWindow(this));
            }
        }
        //***************************************************
    }
}
