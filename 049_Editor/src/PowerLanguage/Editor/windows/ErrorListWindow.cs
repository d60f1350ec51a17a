/*
 * Shows compile errors in a dockable window as a three-column list of message, study and line,
 * with each row's Tag holding the original error object. ShowErrors replaces the whole list, and
 * later actions read that Tag back: a double-click asks the cursor interface to jump to the error,
 * and the context menu copies the selected errors as text or selects all rows. Clicking a column
 * header sorts the rows by that column's text. Only the MainForm constructor sets the cursor
 * interface and attaches the context menu.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PowerLanguage.Common;

namespace PowerLanguage.Editor.windows
{
	/// <summary>
	/// Окно, для отображения ошибок
	/// </summary>
	internal class ErrorListWindow: DockableWindow
	{
        /// <summary>
        /// Orders ListViewItems by the text of one subitem with string.Compare, so numbers sort as
        /// text: line "10" comes before line "9".
        /// </summary>
        public sealed class ColumnComparer: System.Collections.IComparer
        {
            /// <summary>
            /// Index of the subitem being compared; 0 is the message column.
            /// </summary>
            private int sortColumn;
            public ColumnComparer()
            {
                sortColumn = 0;
            }

            public ColumnComparer(int column)
            {
                sortColumn = column;
            }

            public int Compare(object x, object y)
            {                
                return string.Compare(((ListViewItem)x).SubItems[sortColumn].Text, ((ListViewItem)y).SubItems[sortColumn].Text);
            }
        }
        
        #region Вспомогательные константы

        /// <summary>
        /// Ширина столбца списка для сообщения
        /// </summary>
        private const int column_width_message = 800;

        /// <summary>
        /// Ширина столбца списка для сообщения со ссылкой на исследование
        /// </summary>
        private const int column_width_study = 200;

        /// <summary>
        /// Ширина столбца списка для строки исследования
        /// </summary>
        private const int column_width_line = 80;

        #endregion 

        #region Поля

        /// <summary>
        /// Интерфейс курсора
        /// </summary>
        readonly ICursorPosition m_cursor_position;

        private System.ComponentModel.IContainer components;
        private ListView ErrorList;
        private ContextMenuStrip ErrorListContextMenu;
        private ToolStripMenuItem CopyError;
        private ToolStripMenuItem SelectAllErrors;

		#endregion 
		
		#region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
		public ErrorListWindow()
		{
		    InitializeImpl();
		}

        /// <summary>
        /// Конструктор с курсором
        /// </summary>
	    /// <param name="_mainForm">Курсор</param>
		public ErrorListWindow(MainForm _mainForm)
            : base(_mainForm)
        {
            // Only this constructor sets the cursor interface; with the default constructor it
            // stays null and double-click navigation is skipped.
            m_cursor_position = _mainForm;
            InitializeImpl();
            ErrorList.ContextMenuStrip = ErrorListContextMenu;
            // Runs after InitializeComponent, so this icon replaces the one loaded from resources.
            Icon = System.Drawing.Icon.FromHandle(ImageResources.getAppChatInfoIcon().GetHicon());
		}

		#endregion 
		
		#region Методы

        /// <summary>
        /// Отображение ошибок в списке
        /// </summary>
        /// <param name="Errors">Список ошибок</param>
        public void ShowErrors(IEnumerable<CompileStudyError> Errors)
        {
            // Clearing first makes each call replace the list instead of appending to it.
            Clear();
            List<ListViewItem> error_list = new List<ListViewItem>();
            ListViewItem item;
            foreach (CompileStudyError error in Errors)
            {
                // Subitem order must match the columns from InitColumns; a Line of -1 leaves the
                // line cell empty.
                item = new ListViewItem(new[] { error.Error, error.Study.ToString(), error.Coordinate.Line == -1 ? string.Empty : error.Coordinate.Line.ToString() });
                // The double-click and copy handlers read the error back from this Tag.
                item.Tag = error;
                error_list.Add(item);
            }
            ErrorList.Items.AddRange(error_list.ToArray());
        }
		
	    /// <summary>
	    /// Очистка списка
	    /// </summary>
        public void Clear()
        {
            ErrorList.Items.Clear();
        }

        #endregion 

        #region Вспомогательные методы

        /// <summary>
        /// Инициализация компонентов
        /// </summary>
        private void InitializeImpl()
        {
            // InitializeComponent must come first because InitColumns adds columns to the
            // ErrorList it creates.
            InitializeComponent();
            InitColumns();
        }

        /// <summary>
        /// Инициализировать список столбцов
        /// </summary>
        private void InitColumns()
        {
            ErrorList.Columns.AddRange(
                new[] { 
                    new ColumnHeader() 
                    {
                        // Widths go through ImageSizeAdjuster.int2pixels, so 800, 200 and 80 are
                        // base values rather than final pixels.
                        Text = TechStatistics.getMessage(), 
                        Width = ImageSizeAdjuster.int2pixels(column_width_message)
                    }, 
                    new ColumnHeader()
                    {
                        Text = TechStatistics.getNameStudyTitle(),
                        Width = ImageSizeAdjuster.int2pixels(column_width_study)
                    },
                    new ColumnHeader()
                    {
                        Text = TechStatistics.getLineTitle(),
                        Width = ImageSizeAdjuster.int2pixels(column_width_line)
                    }});
        }

	    #endregion

        #region Обработчики собственных событий

	    /// <summary>
		/// Двойной щелчок по ошибке
		/// </summary>
		void ErrorList_DoubleClick(object sender, System.EventArgs e)
		{
            // Uses the focused row, which a double-click on a row has just focused.
            CompileStudyError error = (CompileStudyError)((ListView)sender).FocusedItem.Tag;
            if (m_cursor_position != null)
                m_cursor_position.ShowCompileError(error.Study, error.Coordinate);
		}
	
	    #endregion 

        #region Обработчики событий формы

        /// <summary>
        /// Если окно видимо
        /// </summary>
        private void ErrorList_VisibleChanged(object sender, System.EventArgs e)
        {
            ((HostContext)m_cursor_position).SyncDockMenus();
        }

        /// <summary>
        /// Копировать текст ошибок
        /// </summary>
        private void CopyError_Click(object sender, System.EventArgs e)
        {
            // Each selected error adds four lines (its ToString, its study, "Line: n", then a
            // blank line); unlike the list cell, a Line of -1 is printed here as "Line: -1".
            string text = string.Empty;
            foreach (ListViewItem item in ErrorList.SelectedItems)
            {
                CompileStudyError error = (CompileStudyError)item.Tag;
                text += error;
                text += "\r\n";
                text += error.Study;
                text += "\r\n";
                text += "Line: " + error.Coordinate.Line;
                text += "\r\n\r\n";
            }
            // Clipboard.SetText rejects an empty string, so nothing is copied when no row is
            // selected.
            if (0 < text.Length)
                Clipboard.SetText(text);
        }

        /// <summary>
        /// Выбрать все ошибки
        /// </summary>
        private void SelectAllErrors_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem item in ErrorList.Items)
                item.Selected = true;
        }

        /// <summary>
        /// Перед раскрытием контекстного меню
        /// </summary>
        private void ErrorListContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Menu items are found by the Name set in InitializeComponent, so these keys must
            // match those names.
            ErrorListContextMenu.Items["CopyError"].Enabled = ErrorList.SelectedItems.Count > 0;
            ErrorListContextMenu.Items["SelectAllErrors"].Enabled = ErrorList.Items.Count > 0;
        }

        /// <summary>
        /// Если окно видимо
        /// </summary>
        private void ErrorListWindow_VisibleChanged(object sender, System.EventArgs e)
        {
            ((MainForm)m_cursor_position).SyncDockMenus();
        }

        #endregion 

        private void ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Assigning a new sorter makes the ListView re-sort at once, and every header click
            // sorts ascending by that column.
            ErrorList.ListViewItemSorter = new ColumnComparer(e.Column);
        }

        #region Компоненты формы

        protected override void Dispose(bool disposing)
        {
            // Releases the components container, which owns the context menu.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorListWindow));
            ErrorList = new ListView();
            ErrorListContextMenu = new ContextMenuStrip(components);
            CopyError = new ToolStripMenuItem();
            SelectAllErrors = new ToolStripMenuItem();
            ErrorListContextMenu.SuspendLayout();
            SuspendLayout();
            // 
            // ErrorList
            // 
            ErrorList.Dock = DockStyle.Fill;
            ErrorList.FullRowSelect = true;
            ErrorList.GridLines = true;
            ErrorList.Location = new System.Drawing.Point(0, 0);
            ErrorList.Name = "ErrorList";
            ErrorList.Size = new System.Drawing.Size(555, 116);
            ErrorList.TabIndex = 0;
            ErrorList.UseCompatibleStateImageBehavior = false;
            ErrorList.View = View.Details;
            ErrorList.VisibleChanged += new System.EventHandler(ErrorList_VisibleChanged);
            ErrorList.DoubleClick += new System.EventHandler(ErrorList_DoubleClick);
            ErrorList.Sorting = SortOrder.None;
            ErrorList.ColumnClick += new ColumnClickEventHandler(ColumnClick);
            // 
            // ErrorListContextMenu
            // 
            ErrorListContextMenu.Items.AddRange(new ToolStripItem[] { CopyError, SelectAllErrors });
            ErrorListContextMenu.Name = "ErrorListContextMenu";
            ErrorListContextMenu.Size = new System.Drawing.Size(168, 48);
            ErrorListContextMenu.Opening += new System.ComponentModel.CancelEventHandler(ErrorListContextMenu_Opening);
            // 
            // CopyError
            // 
            CopyError.Name = "CopyError";
            CopyError.ShortcutKeys = Keys.Control | Keys.C;
            CopyError.Size = new System.Drawing.Size(167, 22);
            CopyError.Text = "Copy";
            CopyError.Click += new System.EventHandler(CopyError_Click);
            // 
            // SelectAllErrors
            // 
            SelectAllErrors.Name = "SelectAllErrors";
            SelectAllErrors.ShortcutKeys = Keys.Control | Keys.A;
            SelectAllErrors.Size = new System.Drawing.Size(167, 22);
            SelectAllErrors.Text = "Select All";
            SelectAllErrors.Click += new System.EventHandler(SelectAllErrors_Click);
            // 
            // ErrorListWindow
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(555, 116);
            Controls.Add(ErrorList);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "ErrorListWindow";
            TabText = "Error List";
            Text = "Error List";
            VisibleChanged += new System.EventHandler(ErrorListWindow_VisibleChanged);
            ErrorListContextMenu.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
	}
}
