/*
 * Shows a live grid of per-symbol performance for portfolio strategies, in either real-time
 * backtest mode or auto-trading mode; the constructor picks the mode once from the environment
 * mode. The constructor builds a column header row, then for each strategy of the manager's ATRT
 * portfolio adds a spanning caption row followed by one row per symbol, whose Tag pairs the
 * strategy data with its symbol index. A 50 ms timer refreshes only the visible rows. A context
 * menu pauses, resumes or closes positions for all rows or the selected ones, logging each action
 * under a parent command id with one child id per row. Column widths are kept in m_col_widths,
 * reapplied on resize and on settings changes, and saved to or loaded from a mode-specific
 * registry entry when the control is hidden or shown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using PortfolioCommon.Strings;
using PowerLanguage;
using BrineLia;
using SourceGrid;
using BugSlayerClientNET;
using CSGeneratorEnums;

namespace PortfolioCommon.dialogs
{
	public class RTProgressCtrl : UserControl
	{
		/// <summary>
		/// Context menu items; FillCtxMenu re-adds them each time the menu opens, and
		/// updateCommandEnables sets their Enabled state.
		/// </summary>
		ToolStripMenuItem pauseAll = new ToolStripMenuItem(ResourceStr.PauseAll);
		ToolStripMenuItem resumeAll = new ToolStripMenuItem(ResourceStr.ResumeAll);
		ToolStripMenuItem closeAll = new ToolStripMenuItem(ResourceStr.CloseAll);
		ToolStripSeparator seprator1 = new ToolStripSeparator();

		ToolStripMenuItem pauseSelected = new ToolStripMenuItem(ResourceStr.PauseSelected);
		ToolStripMenuItem resumeSelected = new ToolStripMenuItem(ResourceStr.ResumeSelected);
		ToolStripMenuItem closeSelected = new ToolStripMenuItem(ResourceStr.CloseSelected);
		ToolStripSeparator seprator2 = new ToolStripSeparator();

		ToolStripMenuItem selectAll = new ToolStripMenuItem(ResourceStr.SelectAll);

		ContextMenuStrip gridCtxMenu = new ContextMenuStrip();

		/// <summary>
		/// Set once in the constructor; GridSettings, the caption, the column types, the registry
		/// key, the strategy data type and the header colour all branch on it.
		/// </summary>
		readonly ERTMode m_mode;
		readonly PMAdapterInterface.portfolio.IPortfolioAT m_portfolio_at;
		readonly PMAdapterInterface.portfolio.IPortfolioManager m_portfolio_manager;

		/// <summary>
		/// Every strategy data object added to the grid, in the order its rows were inserted.
		/// </summary>
		readonly List<IStrategyData> m_strategy = new List<IStrategyData>();

		/// <summary>
		/// Column types for the current mode, set by InitGridHeader; cols is their count and also
		/// the span of each strategy caption row.
		/// </summary>
		RTProgress.ePerformanceDataType[] col_types;
		Int32 cols;
		readonly Timer m_redraw_timer = new Timer();
		/// <summary>
		/// Current column widths, filled from the registry or measured from the grid, and written
		/// back by SaveColWidths.
		/// </summary>
		List<ColWidth> m_col_widths;

		System.ComponentModel.IContainer components;
		GridControls GridControl;

		/// <summary>
		/// Stops the redraw timer before disposing it so no tick runs UpdateGrid on a disposed
		/// grid, and detaches from the shared settings object so later changes no longer reach
		/// UpdateGridUI.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_redraw_timer.Stop();
				m_redraw_timer.Dispose();
				GridSettings.PropertyChanged -= OnGridSettingsChanged;
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			GridControl = new GridControls(GridSettings);
			SuspendLayout();
			GridControl.BorderStyle = BorderStyle.FixedSingle;
			GridControl.Dock = DockStyle.Fill;
			GridControl.Location = new Point(0, 0);
			GridControl.Name = "GridControl";
			GridControl.OptimizeMode = CellOptimizeMode.ForRows;
			GridControl.SelectionMode = GridSelectionMode.Row;
			GridControl.Size = new Size(569, 405);
			GridControl.TabIndex = 0;
			GridControl.TabStop = true;
			GridControl.ToolTipText = "";
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(GridControl);
			Name = "RTProgressCtrl";
			Size = new Size(569, 405);
			ResumeLayout(false);
		}

		/// <summary>
		/// Any mode other than eRTMBT uses the auto-trading grid settings; the grid constructor,
		/// the strategy data objects and UpdateGridUI all read fonts and layout from the object
		/// returned here.
		/// </summary>
		BrineLia.GridUISettings.GridSettingsRegistry GridSettings
		{
			get
			{
				if (m_mode != ERTMode.eRTMBT)
				{
					return GlobalSettings.Instance.RTAutoTrading_Grid;
				}
				return GlobalSettings.Instance.RTPerfomance_Grid;
			}
		}

		public RTProgressCtrl(PMAdapterInterface.environment.Mode mode, PMAdapterInterface.portfolio.IPortfolioManager pm)
		{
			// Mode.RT maps to eRTMBT and every other mode to eRTMAT; m_mode must be set before
			// InitializeComponent because the grid is built from GridSettings, which branches on
			// it.
			m_mode = (mode == PMAdapterInterface.environment.Mode.RT)
				? ERTMode.eRTMBT
				: ERTMode.eRTMAT;

			InitializeComponent();
			// InitCtxMenu needs GridControl to exist. The grid has no rows yet, so FillCtxMenu
			// leaves the three "all" items disabled; the menu is rebuilt on each opening anyway.
			InitCtxMenu();
			FillCtxMenu();

			GridSettings.PropertyChanged += OnGridSettingsChanged;
			m_portfolio_manager = pm;
			m_portfolio_at = m_portfolio_manager.ATRT;

			// InitControlPage reads m_portfolio_at, so it must follow the assignments above.
			InitCaption();
			InitControlPage();

			this.VisibleChanged += this.OnVisibleChanged;
			// Every 50 ms, only the rows currently scrolled into view are refreshed.
			m_redraw_timer.Tick += (sender, args) => UpdateGrid();
			m_redraw_timer.Interval = 50;
			m_redraw_timer.Start();
			GridControl.Selection.SelectionChanged += (sender, args) =>
			{
				SourceGrid.Position pos = GridControl.Selection.ActivePosition;
				if (pos.IsEmpty())
				{
					return;
				}

				// Rows without a Pair tag, such as the column header or a strategy caption row,
				// leave the current strategy context unchanged.
				var st_srh = GridControl.Rows[pos.Row].Tag as Pair<IStrategyData, Int32>;
				if (null != st_srh)
				{
					PMAdapterInterface.CurrentStrategyContext.Instance.SetCurrent(st_srh.First.RawItem(st_srh.Second));
				}
			};
		}
		private void OnGridSettingsChanged(object sender, EventArgs args)
		{
			UpdateGridUI();
		}

		/// <summary>
		/// Asks each visible data row's strategy to refresh that symbol. Layout is suspended during
		/// the pass and resumed in finally, including when no first or last visible row exists and
		/// the method returns early.
		/// </summary>
		void UpdateGrid()
		{
			GridControl.SuspendLayout();
			try
			{
				Int32? fvr = GridControl.Rows.FirstVisibleScrollableRow;
				if (!fvr.HasValue)
				{
					return;
				}

				Int32? lvr = GridControl.Rows.LastVisibleScrollableRow;
				if (!lvr.HasValue)
				{
					return;
				}

				for (Int32 i = fvr.Value; i <= lvr.Value; i++)
				{
					var st_srh = GridControl.Rows[i].Tag as Pair<IStrategyData, Int32>;
					if (null != st_srh)
					{
						st_srh.First.EnsureUpdated(st_srh.Second);
					}
				}
			}
			finally
			{
				GridControl.ResumeLayout();
			}
		}

		/// <summary>
		/// Returns the Text set by InitCaption.
		/// </summary>
		public String Caption
		{
			get
			{
				return Text;
			}
		}

		void InitCaption()
		{
			switch (m_mode)
			{
				case ERTMode.eRTMBT:
					Text = ResourceStr.RTBackTestCaption;
					break;
				case ERTMode.eRTMAT:
					Text = ResourceStr.AutoTradingCpation;
					break;
				default:
					throw new Exception("InvalidProgressMode");
			}
		}
		/// <summary>
		/// Appends one row whose single cell spans all cols columns, so cols must already be set by
		/// InitGridHeader.
		/// </summary>
		void AddStrategyHeader(IStrategyData str)
		{
			Int32 row = GridControl.Rows.Count;
			GridControl.Rows.Insert(row, true);
			GridControl[row, 0] = GridControl.CreateStrategyHeader(str.Caption);
			GridControl[row, 0].ColumnSpan = cols;
		}
		/// <summary>
		/// Appends str.Rows data rows with str.Cols cells each; the local cols shadows the field.
		/// Column icol takes its type from col_types[icol] and its value from str's icol-th
		/// performance field, so col_types needs at least str.Cols entries. Each row's Tag records
		/// the strategy and symbol index used by the timer, selection and menu handlers.
		/// SetGridInterval receives the first data row and the row count after the last: with the
		/// column header at 0, a caption at 1 and three symbols, the data rows are 2 to 4 and the
		/// call gets (2, 5).
		/// </summary>
		void AddSymbolsGrid(IStrategyData str)
		{
			Int32 row = GridControl.Rows.Count;
			Int32 rows = str.Rows;
			Int32 cols = str.Cols;
			for (int irow = 0; irow < rows; irow++)
			{
				Int32 gridRow = GridControl.Rows.Count;
				GridControl.Rows.Insert(gridRow, false);

				for (int icol = 0; icol < cols; icol++)
				{
					SourceGrid.Cells.Cell cell = GridControl.CreateDataCell(col_types[icol], str[irow, str.PerformanceData[icol]]);
					GridControl[gridRow, icol] = cell;
				}

				GridControl.Rows[gridRow].Tag = new Pair<IStrategyData, Int32>(str, irow);
			}

			Int32 row_end = GridControl.Rows.Count;
			str.SetGridInterval(row, row_end);
		}
		void InitStrategyGrid(IStrategyData str)
		{
			AddStrategyHeader(str);
			AddSymbolsGrid(str);
		}
		/// <summary>
		/// The strategy data class depends on the mode; both classes share the current
		/// GridSettings.
		/// </summary>
		void AddStrategyAT(PMAdapterInterface.portfolio.IPortfolioStrategyAT ps, PMAdapterInterface.portfolio.IPortfolioProperties props)
		{
			IStrategyData str_data;
			switch (m_mode)
			{
				case ERTMode.eRTMBT:
					str_data = new StrategyData(ps, props, GridSettings);
					break;
				case ERTMode.eRTMAT:
					str_data = new StrategyDataAT(ps, props, GridSettings);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			AddStrategyImpl(str_data);
		}
		/// <summary>
		/// Rows are inserted before the strategy is stored, so m_strategy order follows grid order.
		/// </summary>
		void AddStrategyImpl(IStrategyData str)
		{
			InitStrategyGrid(str);
			m_strategy.Add(str);
		}

		/// <summary>
		/// Adds each portfolio strategy in index order with the manager's shared portfolio
		/// properties, then draws the border under the last row.
		/// </summary>
		void InitStrategiesAT()
		{
			if (m_portfolio_at == null)
				throw new Exception("m_portfolio_at");

			Int32 count = m_portfolio_at.Count;
			for (Int32 i = 0; i < count; i++)
			{
				AddStrategyAT(m_portfolio_at[i], m_portfolio_manager.PortfolioProperties);
			}
			GridControl.DrawLastRowBorder();
		}
		/// <summary>
		/// Row 0 holds one header cell per column and stays fixed while scrolling; its height is
		/// raised by one. Saved widths are applied if any exist; otherwise the columns are
		/// auto-sized and the result captured. In both cases the width-change flag is set, so
		/// ColumnsOnColumnWidthChanged ignores the resulting events.
		/// </summary>
		void InitGridHeader()
		{
			switch (m_mode)
			{
				case ERTMode.eRTMBT:
					col_types = RTProgress.RT_Types;
					break;
				case ERTMode.eRTMAT:
					col_types = RTProgress.AT_Types;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			cols = col_types.Length;
			GridControl.Columns.SetCount(cols);

			GridControl.Rows.Insert(0, true);
			for (Int32 i = 0; i < cols; i++)
			{
				GridControl[0, i] = GridControl.CreateHeader(col_types[i]);
			}

			GridControl.FixedRows = 1;
			++GridControl.Rows[0].Height;

			m_col_widths = LoadColWidths();

			if (m_col_widths!=null && m_col_widths.Count > 0)
			{
				DoWithLockColumnWidthChanged(() => GridControl.AutoResizeColumns(m_col_widths), ref lock_ColumnWidthChanged);
			}
			else
			{
				DoWithLockColumnWidthChanged(() =>
				{
					GridControl.AutoResizeColumns();
					m_col_widths = GridControl.CalcColsWidths();
				}, ref lock_ColumnWidthChanged);
			}
			

			UpdateGrid();

			// The resize and width handlers are attached only after the initial sizing, so that
			// sizing does not trigger them.
			GridControl.Resize += GridControlOnSizeChanged;

			GridControl.Columns.ColumnWidthChanged += ColumnsOnColumnWidthChanged;
		}

		private bool lock_ColumnWidthChanged = false;
		/// <summary>
		/// Sets the caller's flag through ref for the duration of _func and clears it in finally,
		/// so an exception in _func cannot leave width tracking switched off.
		/// </summary>
		public static void DoWithLockColumnWidthChanged(Action _func, ref bool lock_ColumnWidthChanged)
		{
			lock_ColumnWidthChanged = true;
			try
			{
				_func();
			}
			finally
			{
				lock_ColumnWidthChanged = false;
			}
		}

		/// <summary>
		/// Only width changes made outside the flagged blocks, such as a user drag, are recorded
		/// into m_col_widths.
		/// </summary>
		void ColumnsOnColumnWidthChanged(object sender, ColumnInfoEventArgs e)
		{
			if (!lock_ColumnWidthChanged)
			{
				m_col_widths = GridControl.CalcColsWidths();
			}
		}

		/// <summary>
		/// Showing the control reloads the saved widths, which may be null when none are stored;
		/// hiding it writes the current widths to the registry.
		/// </summary>
		void OnVisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				m_col_widths = LoadColWidths();
			}
			else
			{
				SaveColWidths();
			}
		}

		/// <summary>
		/// A null or empty width list is not written, so a saved entry is never overwritten with
		/// nothing.
		/// </summary>
		void SaveColWidths()
		{
			if (m_col_widths != null && m_col_widths.Count > 0)
			{
				RegistryUtils.SaveParam(GetColsRegName(), new ColSettings(m_col_widths));
			}
		}
		/// <summary>
		/// Each mode has its own registry entry, so the two views keep separate widths.
		/// </summary>
		String GetColsRegName()
		{
			switch (m_mode)
			{
				case ERTMode.eRTMBT:
					return "RTColsSettings";
				case ERTMode.eRTMAT:
					return "ATColsSettings";
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		/// <summary>
		/// An exception while loading, a missing entry or an entry without Cols all yield null,
		/// which callers treat as "auto-size the columns".
		/// </summary>
		private List<ColWidth> LoadColWidths()
		{
			try
			{
				var _this = RegistryUtils.LoadParam<ColSettings>(GetColsRegName(), (ColSettings)null);
				if (_this != null && _this.Cols != null)
				{
					return _this.Cols;
				}
			}
			catch (Exception)
			{
				return null;
			}
			return null;
		}

		/// <summary>
		/// Reapplies the stored widths after each resize, with the flag raised so the resulting
		/// width events are not recorded.
		/// </summary>
		void GridControlOnSizeChanged(object sender, EventArgs eventArgs)
		{
			lock_ColumnWidthChanged = true;
			GridControl.AutoResizeColumns(m_col_widths);
			lock_ColumnWidthChanged = false;
		}

		/// <summary>
		/// The header comes first because strategy rows use cols and col_types. Strategies are
		/// added only when the manager has an ATRT portfolio, since InitStrategiesAT throws
		/// otherwise. UpdateGridUI runs after all rows exist so every row gets its height.
		/// </summary>
		void InitControlPage()
		{
			InitGridHeader();
			InitVisualThemeForMode();
			if (m_portfolio_at != null)
			{
				InitStrategiesAT();
			}

			UpdateGrid();
			UpdateGridUI();

			// Two messages are built for the grid's handle, the first carrying its current width
			// and height, and passed to OnNotifyMessage with m_cir before m_sz.
			Message m_sz = Message.Create(GridControl.Handle, 0x0005, new IntPtr(GridControl.Width), new IntPtr(GridControl.Height));
			Message m_cir = Message.Create(GridControl.Handle, 0x0f, new IntPtr(0), new IntPtr(0));
			OnNotifyMessage(m_cir);
			OnNotifyMessage(m_sz);
		}
		/// <summary>
		/// Auto-trading mode colours strategy caption rows light green; other modes use the grid's
		/// default header colour.
		/// </summary>
		void InitVisualThemeForMode()
		{
			switch (m_mode)
			{
				case ERTMode.eRTMAT:
					GridControl.StrategyHeaderView.BackColor = Color.LightGreen;
					break;
				default:
					GridControl.StrategyHeaderView.BackColor = GridControls.DefaultHeaderBackColor;
					break;
			}
		}
		/// <summary>
		/// Wires every menu item to its handler and gives Select All the Ctrl+A shortcut; the grid
		/// shows gridCtxMenu, whose items are rebuilt on each opening.
		/// </summary>
		void InitCtxMenu()
		{
			gridCtxMenu.Opening += ContextMenuOnPopup;
			GridControl.ContextMenuStrip = gridCtxMenu;
			pauseAll.Click += PauseAllOnClick;
			resumeAll.Click += ResumeAllOnClick;
			closeAll.Click += CloseAllOnClick;
			pauseSelected.Click += PauseSelectedOnClick;
			resumeSelected.Click += ResumeSelectedOnClick;
			closeSelected.Click += CloseSelectedOnClick;
			selectAll.Click += SelectAllOnClick;
			selectAll.ShortcutKeys = Keys.Control | Keys.A;
		}

		/// <summary>
		/// Logs the menu click under a parent command id. Then, for each selected row with a Pair
		/// tag, it closes that symbol's position, logs a child command linked to the parent and
		/// refreshes the row's eClose cell. Caption rows in the selection are skipped.
		/// </summary>
		void CloseSelectedOnClick(object sender, EventArgs eventArgs)
		{
			int parent_cmd_id = IDSGeneratorNet.nextCmdID();
			BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(parent_cmd_id, EUIElementType.eMouseClick, closeSelected.Text));
			Int32[] indxs = GridControl.Selection.GetSelectionRegion().GetRowsIndex();
			foreach (Int32 indx in indxs)
			{
				var st_srh = GridControl.Rows[indx].Tag as Pair<IStrategyData, Int32>;

				if (st_srh == null)
				{
					continue;
				}
				st_srh.First.RawItem(st_srh.Second).Control.ClosePosition();
				int cmd_id = IDSGeneratorNet.nextCmdID();
				BSClientNET.WriteTALogCommandGenerateCommand(parent_cmd_id, cmd_id);
				BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(cmd_id, EUIElementType.eClosePosition, st_srh.First.RawItem(st_srh.Second).Instrument));
				st_srh.First[st_srh.Second, RTProgress.ePerformanceDataType.eClose].UpdateCellValue();
			}
		}
		/// <summary>
		/// Selects every cell, from the fixed header row 0 to the last row and column.
		/// </summary>
		void SelectAllOnClick(object sender, EventArgs eventArgs)
		{
			int cmd_id = IDSGeneratorNet.nextCmdID();
			BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(cmd_id, EUIElementType.eMouseClick, selectAll.Text));
			GridControl.Selection.SelectRange(new Range(0, 0, GridControl.RowsCount - 1, GridControl.ColumnsCount - 1), true);
		}
		/// <summary>
		/// Shared by the pause and resume handlers: sets each selected symbol's Pause flag, logs it
		/// as eStopSymbol or eEnableSymbol under the click's parent id, and refreshes the ePaused
		/// cell.
		/// </summary>
		void PauseResumeSelected(bool isPause)
		{
			int parent_cmd_id = IDSGeneratorNet.nextCmdID();
			String pauseResumeSelectedStr = isPause ? pauseSelected.Text : resumeSelected.Text;
			BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(parent_cmd_id, EUIElementType.eMouseClick, pauseResumeSelectedStr));

			Int32[] indxs = GridControl.Selection.GetSelectionRegion().GetRowsIndex();
			foreach (Int32 indx in indxs)
			{
				var st_srh = GridControl.Rows[indx].Tag as Pair<IStrategyData, Int32>;

				if (st_srh == null)
				{
					continue;
				}
				st_srh.First.RawItem(st_srh.Second).Control.Pause = isPause;
				int cmd_id = IDSGeneratorNet.nextCmdID();
				BSClientNET.WriteTALogCommandGenerateCommand(parent_cmd_id, cmd_id);
				BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(cmd_id, isPause ? EUIElementType.eStopSymbol : EUIElementType.eEnableSymbol, st_srh.First.RawItem(st_srh.Second).Instrument));
				st_srh.First[st_srh.Second, RTProgress.ePerformanceDataType.ePaused].UpdateCellValue();
			}
		}
		void ResumeSelectedOnClick(object sender, EventArgs eventArgs)
		{
			PauseResumeSelected(false);
		}
		void PauseSelectedOnClick(object sender, EventArgs eventArgs)
		{
			PauseResumeSelected(true);
		}

		/// <summary>
		/// Same as CloseSelectedOnClick, but over every grid row rather than the selection.
		/// </summary>
		void CloseAllOnClick(object sender, EventArgs eventArgs)
		{
			int parent_cmd_id = IDSGeneratorNet.nextCmdID();
			BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(parent_cmd_id, EUIElementType.eMouseClick, closeAll.Text));

			for (Int32 i = 0; i < GridControl.Rows.Count; i++)
			{
				var st_srh = GridControl.Rows[i].Tag as Pair<IStrategyData, Int32>;

				if (st_srh == null)
				{
					continue;
				}
				st_srh.First.RawItem(st_srh.Second).Control.ClosePosition();
				int cmd_id = IDSGeneratorNet.nextCmdID();
				BSClientNET.WriteTALogCommandGenerateCommand(parent_cmd_id, cmd_id);
				BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(cmd_id, EUIElementType.eClosePosition, st_srh.First.RawItem(st_srh.Second).Instrument));
				st_srh.First[st_srh.Second, RTProgress.ePerformanceDataType.eClose].UpdateCellValue();
			}
		}
		/// <summary>
		/// Same as PauseResumeSelected, but over every grid row.
		/// </summary>
		void PauseResumeAll(bool isPause)
		{
			int parent_cmd_id = IDSGeneratorNet.nextCmdID();
			BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(parent_cmd_id, EUIElementType.eMouseClick, isPause ? pauseAll.Text : resumeAll.Text));

			for (Int32 i = 0; i < GridControl.Rows.Count; i++)
			{
				var st_srh = GridControl.Rows[i].Tag as Pair<IStrategyData, Int32>;
				if (st_srh == null)
				{
					continue;
				}
				st_srh.First.RawItem(st_srh.Second).Control.Pause = isPause;
				int cmd_id = IDSGeneratorNet.nextCmdID();
				BSClientNET.WriteTALogCommandGenerateCommand(parent_cmd_id, cmd_id);
				BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(cmd_id, isPause ? EUIElementType.eStopSymbol : EUIElementType.eEnableSymbol, st_srh.First.RawItem(st_srh.Second).Instrument));
				st_srh.First[st_srh.Second, RTProgress.ePerformanceDataType.ePaused].UpdateCellValue();
			}
		}
		void ResumeAllOnClick(object sender, EventArgs eventArgs)
		{
			PauseResumeAll(false);
		}
		void PauseAllOnClick(object sender, EventArgs eventArgs)
		{
			PauseResumeAll(true);
		}
		/// <summary>
		/// An "all" item is disabled only when every data row already has the target state, e.g.
		/// pauseAll when all rows are paused, or closeAll when all positions are 0. With no data
		/// rows every check holds, so all three are disabled. The selected-row items follow the
		/// same rule over the selection and are disabled when nothing is selected.
		/// </summary>
		void updateCommandEnables()
		{
			pauseAll.Enabled = !IsAllEqual(RTProgress.ePerformanceDataType.ePaused, true);
			resumeAll.Enabled = !IsAllEqual(RTProgress.ePerformanceDataType.ePaused, false);
			closeAll.Enabled = !IsAllEqual(RTProgress.ePerformanceDataType.ePosition, 0);
			selectAll.Enabled = true;

			if (GridControl.Selection.IsEmpty())
			{
				pauseSelected.Enabled = false;
				resumeSelected.Enabled = false;
				closeSelected.Enabled = false;
				return;
			}
			pauseSelected.Enabled = !IsSelectedRowsEqual(RTProgress.ePerformanceDataType.ePaused, true);
			resumeSelected.Enabled = !IsSelectedRowsEqual(RTProgress.ePerformanceDataType.ePaused, false);
			closeSelected.Enabled = !IsSelectedRowsEqual(RTProgress.ePerformanceDataType.ePosition, 0);
		}
		/// <summary>
		/// Enable states are computed first; the selected-row items and their separator are added
		/// only while a selection exists.
		/// </summary>
		void FillCtxMenu()
		{
			gridCtxMenu.Items.Clear();
			updateCommandEnables();

			gridCtxMenu.Items.Add(pauseAll);
			gridCtxMenu.Items.Add(resumeAll);
			gridCtxMenu.Items.Add(closeAll);
			gridCtxMenu.Items.Add(seprator1);
			if (!GridControl.Selection.IsEmpty())
			{
				gridCtxMenu.Items.Add(pauseSelected);
				gridCtxMenu.Items.Add(resumeSelected);
				gridCtxMenu.Items.Add(closeSelected);
				gridCtxMenu.Items.Add(seprator2);
			}
			gridCtxMenu.Items.Add(selectAll);
		}
		void ContextMenuOnPopup(object sender, EventArgs eventArgs)
		{
			FillCtxMenu();
		}

		/// <summary>
		/// Returns true when every selected data row's value of data_type unboxes to val. Rows
		/// without a Pair tag are skipped, so an empty selection, or one holding only caption rows,
		/// gives true. The first mismatch stops the scan. The value is unboxed as Int32, so this
		/// overload fits Int32 fields such as ePosition.
		/// </summary>
		bool IsSelectedRowsEqual(RTProgress.ePerformanceDataType data_type, Int32 val)
		{
			Int32[] indxs = GridControl.Selection.GetSelectionRegion().GetRowsIndex();
			Boolean is_equal = true;
			foreach (Int32 indx in indxs)
			{
				var st_srh = GridControl.Rows[indx].Tag as Pair<IStrategyData, Int32>;
				if (st_srh == null)
				{
					continue;
				}
				if (((Int32)st_srh.First[st_srh.Second, data_type].GetValue()) != val)
				{
					is_equal = false;
					break;
				}
			}
			return is_equal;
		}
		/// <summary>
		/// Boolean counterpart of the overload above, used for ePaused.
		/// </summary>
		bool IsSelectedRowsEqual(RTProgress.ePerformanceDataType data_type, Boolean val)
		{
			Int32[] indxs = GridControl.Selection.GetSelectionRegion().GetRowsIndex();
			Boolean is_equal = true;
			foreach (Int32 indx in indxs)
			{
				var st_srh = GridControl.Rows[indx].Tag as Pair<IStrategyData, Int32>;
				if (st_srh == null)
				{
					continue;
				}

				if (((Boolean)st_srh.First[st_srh.Second, data_type].GetValue()) != val)
				{
					is_equal = false;
					break;
				}
			}
			return is_equal;
		}

		/// <summary>
		/// Same test as IsSelectedRowsEqual but over every grid row, so a grid without data rows
		/// returns true.
		/// </summary>
		bool IsAllEqual(RTProgress.ePerformanceDataType data_type, Int32 val)
		{
			Boolean is_equal = true;
			for (Int32 i = 0; i < GridControl.Rows.Count; i++)
			{
				var st_srh = GridControl.Rows[i].Tag as Pair<IStrategyData, Int32>;
				if (st_srh == null)
				{
					continue;
				}
				if (((Int32)st_srh.First[st_srh.Second, data_type].GetValue()) != val)
				{
					is_equal = false;
					break;
				}
			}
			return is_equal;
		}
		/// <summary>
		/// Boolean counterpart of the overload above, used for ePaused.
		/// </summary>
		bool IsAllEqual(RTProgress.ePerformanceDataType data_type, Boolean val)
		{
			Boolean is_equal = true;
			for (Int32 i = 0; i < GridControl.Rows.Count; i++)
			{
				var st_srh = GridControl.Rows[i].Tag as Pair<IStrategyData, Int32>;
				if (st_srh == null)
				{
					continue;
				}
				if (((Boolean)st_srh.First[st_srh.Second, data_type].GetValue()) != val)
				{
					is_equal = false;
					break;
				}
			}
			return is_equal;
		}

		/// <summary>
		/// Rebuilds both fonts from GridSettings, measures a sample line in each and adds scaled
		/// padding, then raises each height to at least the scaled minimum header_height.
		/// </summary>
		void UpdateGridUI()
		{
			//Перерисовка Ячеек и хедера//
			Int32 header_height = BrineLia.DisplaySetting.ScaleValue(20);
			Int32 height_header = 20;//размеры ячейки хедера
			Int32 height_data = 20;//размеры ячейки данных
			using (Graphics gr = this.CreateGraphics())
			{
				GridControl.FontHeader = new Font(
					GridSettings.FontNameHeader,
					GridSettings.FontSizeHeader,
					GridSettings.FontBoldHeader ? FontStyle.Bold : FontStyle.Regular,
					GraphicsUnit.Point);
				GridControl.FontData = new Font(
					GridSettings.FontNameData,
					GridSettings.FontSizeData,
					GridSettings.FontBoldData ? FontStyle.Bold : FontStyle.Regular,
					GraphicsUnit.Point);
				// Worked case, taking ScaleValue(6) as 6 and ScaleValue(20) as 20: a measured
				// height of 14.2 gives 15 + 6 = 21, which is kept; 11.5 gives 12 + 6 = 18, which
				// is raised to 20.
				SizeF sz = gr.MeasureString("Querty", GridControl.FontHeader, 500);
				height_header = (Int32)Math.Ceiling(sz.Height) + DisplaySetting.ScaleValue(6);
				sz = gr.MeasureString("Querty", GridControl.FontData, 500);
				height_data = (Int32)Math.Ceiling(sz.Height) + DisplaySetting.ScaleValue(6);
			}
			if (height_header < header_height)
			{
				height_header = header_height;
			}
			if (height_data < header_height)
			{
				height_data = header_height;
			}
			// Rows inserted as headers, meaning the column header and the strategy captions, get
			// the header height; data rows get the data height.
			foreach (RowInfo ri in GridControl.Rows)
			{
				ri.Height = ri.IsHeader ? height_header : height_data;
			}

			// Widths are reapplied or, if none are stored, auto-sized and captured, under the flag
			// so ColumnsOnColumnWidthChanged does not record them; then the grid repaints.
			if (m_col_widths != null && m_col_widths.Count > 0)
			{
				DoWithLockColumnWidthChanged(() => GridControl.AutoResizeColumns(m_col_widths), ref lock_ColumnWidthChanged);
			}
			else
			{
				DoWithLockColumnWidthChanged(() =>
				{
					GridControl.AutoResizeColumns();
					m_col_widths = GridControl.CalcColsWidths();
				}, ref lock_ColumnWidthChanged);
			}
			GridControl.Invalidate();
		}
	}
}
