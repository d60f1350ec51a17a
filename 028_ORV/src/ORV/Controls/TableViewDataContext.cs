/*
 * Builds a read-only DataTable from either a comma-separated text file or an IORData result and
 * exposes it through View, optionally passed through QueryFilter. Both factory methods use the
 * private constructor, which loads table settings from the registry. They then fill mHeaders and
 * mData and call BuildDataTable, which needs both filled. The grid contents can be copied to the
 * clipboard as tab-separated text or saved to a file with the culture's list separator, both
 * through GetContentString. Dispose releases the table and drops the filter and the owning view
 * model.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ORV.OResultData;
using BrineLia;
using System.Globalization;

namespace ORV.Controls
{
    public class TableViewDataContext : BaseViewModel
    {
        #region Base Data

        #region Private
        /// <summary>
        /// Values indexed [row, column], with columns in the same order as mHeaders.
        /// </summary>
        private double[,] mData = null;
        private string[] mHeaders = null;
        private DataTable _table = null;
        private Func<DataTable, DataView> _queryFilter;
        #endregion
        #region Public
        public ORVViewModel OrvVM { get; set; }
        #endregion
        #endregion

        #region Properties

        #region Public
        /// <summary>
        /// Name of the extra integer column holding a 1-based row number; it must not also appear
        /// in mHeaders, since a DataTable rejects duplicate column names.
        /// </summary>
        public static readonly string sRowID = "RowID";
        public static string FilePathSettingsTable
        {
            #region code
            // Resolves to ORV.Table.Default inside the application-data folder given by
            // ProductPathInfo.
            get { return string.Format(@"{0}\ORV.Table.Default", ProductPathInfo.ProductPathInfo.ApplicationData); }
            #endregion
        }

        public Func<DataTable, DataView> QueryFilter
        {
            #region code
            get { return _queryFilter; }
            set
            {
                _queryFilter = value;
                // Raises PropertyChanged for View, because View is recomputed from the filter on
                // every read.
                this.OnPropertyChanged(() => this.View);
            }
            #endregion
        }

        public DataView View
        {
            #region code
            get
            {
                DataView view = null;
                // Each read calls QueryFilter afresh on the table. Without a filter the table's
                // DefaultView is returned, and with no table the result is null.
                if (this._table != null) { if (this.QueryFilter != null) { view = this.QueryFilter(this._table); } else { view = this._table.DefaultView; } }
                return view;
            }
            #endregion
        }

        public string[] Headers
        {
            #region code
            get { return mHeaders; }
            #endregion
        }

        private TableHelper.TableInfo _tableInfo;
        public TableHelper.TableInfo TableInfoObj
        {
            get
            {
                return _tableInfo;
            }
            set
            {
                _tableInfo = value;
                OnPropertyChanged(() => TableInfoObj);
            }
        }
        #endregion


        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        private TableViewDataContext(ORVViewModel orvVM)
            : base(null)
        {
            // Table display settings come from the registry key formed by joining RegMain and
            // RegTableInfo.
            TableInfoObj = TableHelper.TableInfo.LoadFromRegistry(Path.Combine(Properties.Settings.Default.RegMain, Properties.Settings.Default.RegTableInfo));
            OrvVM = orvVM;
        }

        /// <summary>
        /// A missing file leaves mHeaders and mData null, so no table is built and View stays null.
        /// </summary>
        public static TableViewDataContext FromFile(string sFileName, ORVViewModel orvVM)
        {
            TableViewDataContext tableView = new TableViewDataContext(orvVM);
            #region Инициализация данных
            tableView.LoadDataFromTxtFile(sFileName);
            if (tableView.mHeaders != null) { tableView.BuildDataTable(); }
            #endregion
            return tableView;
        }

        /// <summary>
        /// Устанавливает данные объекта из данных класса ORSData.
        /// Данные преобразуются и сохраняются в штатном формате таблицы объекта.
        /// </summary>
        /// <param name="data">Входные данные: класс ORSData.</param>
        /// <returns>Новый объект класса TableView (ORSData).</returns>
        public static TableViewDataContext FromORSData(IORData data, ORVViewModel orvVM)
        {
            TableViewDataContext tableView =
                new TableViewDataContext(orvVM);
            #region Инициализация данных
            // Null data leaves headers and values unset and builds no table, so View stays null.
            if (data != null)
            {
                // Headers are extracted first because BuildDataTable names its columns from
                // mHeaders.
                TableViewDataContext.ExtractHeaders(data, tableView);
                TableViewDataContext.ExtractTable(data, tableView);
                tableView.BuildDataTable();
            }
            #endregion

            return tableView;
        }

        /// <summary>
        /// Extracts data from an instance of ORSData and assigns them to the given context.
        /// </summary>
        /// <param name="data">An instance containing input data - type ORSData.</param>
        private static void ExtractTable(IORData data, TableViewDataContext context)
        {
            if (data == null) { return; }
            #region Инициализация данных
            // Function values fill the first columns and input values follow; e.g. 2 functions and
            // 3 inputs give 5 columns, where column 3 reads Input[row, 1].
            int naFuncCount = data.FuncNames.Length;
            int naTableColCount = naFuncCount + data.InputNames.Length;

            context.mData = new double[data.RowCount, naTableColCount];
            for (int nLoopRow = 0; nLoopRow < data.RowCount; nLoopRow++)
            {
                for (int nLoopCol = 0; nLoopCol < naTableColCount; nLoopCol++)
                {
                    if (nLoopCol < naFuncCount)
                    { context.mData[nLoopRow, nLoopCol] = data.Value[nLoopRow, nLoopCol]; }
                    else
                    {
                        context.mData[nLoopRow, nLoopCol] =
                            data.Input[nLoopRow, nLoopCol - naFuncCount];
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Extracts headers from an instance of ORSData and assigns them to the given context.
        /// </summary>
        /// <param name="data">An instance containing input data - type ORSData.</param>
        private static void ExtractHeaders(IORData data,
            TableViewDataContext context)
        {
            // Utils.ExtractHeaders writes straight into the context's mHeaders field through the
            // out parameter.
            Utils.ExtractHeaders(data, out context.mHeaders);
        }

        void LoadDataFromTxtFile(string sFileName)
        {
            if (!File.Exists(sFileName)) { return; }
            #region Инициализация данных
            // A dot is used as the decimal separator whatever the current culture, so "1.5" parses
            // the same on any system.
            var myNumberFormatInfo = new NumberFormatInfo();
            myNumberFormatInfo.NumberDecimalSeparator = @".";

            string[] lines = File.ReadAllLines(sFileName);
            int nLineCount = lines.Count();

            // The first line gives the column names and each later line is one data row, so N
            // lines produce N−1 rows.
            string[] headers = lines[0].Split(',');
            mHeaders = headers.ToArray();

            mData = new double[nLineCount - 1, headers.Count()];
            for (int nLoopLine = 1; nLoopLine < nLineCount; nLoopLine++)
            {
                var splittedValues = lines[nLoopLine].Split(',');
                // A line with fewer values than headers leaves its trailing cells at 0.
                for (int nLoopValue = 0; nLoopValue < splittedValues.Count(); nLoopValue++)
                { mData[nLoopLine - 1, nLoopValue] = Convert.ToDouble(splittedValues[nLoopValue], myNumberFormatInfo); }
            }
            #endregion
        }
        void BuildDataTable()
        {
            _table = new DataTable("TableViewData");
            DataColumn column;
            // One read-only Double column per header, followed by the RowID column last.
            foreach (string s in mHeaders) { column = new DataColumn(s, typeof(Double)); column.ReadOnly = true; _table.Columns.Add(column); }
            column = new DataColumn(sRowID, typeof(int)); column.ReadOnly = true;
            _table.Columns.Add(column);

            #region Инициализация данных
            DataRow row;
            // Row and column counts come from mData's bounds, and each cell is stored under the
            // header name at the same column index.
            int nRowCount = this.mData.GetUpperBound(0) + 1; int nHeaderCount = this.mData.GetUpperBound(1) + 1;
            for (int nLoopRow = 0; nLoopRow < nRowCount; nLoopRow++)
            {
                row = _table.NewRow();
                for (int nLoopHeader = 0; nLoopHeader < nHeaderCount; nLoopHeader++) { row[mHeaders[nLoopHeader]] = this.mData[nLoopRow, nLoopHeader]; }
                // Rows are numbered from 1 in load order, and the number stays with the row when
                // the view is filtered or sorted.
                row[sRowID] = nLoopRow + 1;
                _table.Rows.Add(row);
            }
            #endregion
        }

        #region Common methods
        public void Copy2ClipBoardAsText(DataGridView grid)
        {
            #region Code
            #region Copy result table2buffer
            string strCopy = GetContentString(grid);


            #region Copy strCopy to clipboard
            ClipboardUtils.SetTextToClipboard(strCopy);
            #endregion
            #endregion
            #endregion
        }

        public void SaveAsCSV(string filename, DataGridView grid)
        {
            #region Code
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                // The separator is the current culture's list separator, e.g. a comma in English
                // cultures or a semicolon in many European ones.
                File.WriteAllText(filename, GetContentString(grid, CultureInfo.CurrentCulture.TextInfo.ListSeparator));
            }
            catch (Exception ex)
            {
                // Write errors are traced and passed on to the caller.
                System.Diagnostics.Trace.TraceError(ex.Message);
                throw;
            }
            #endregion
        }
        #endregion

        #region Получение текстовой строки из data grid
        public string GetContentString(DataGridView grid, string separator = "\t")
        {
            #region Code
            StringBuilder sbResult = new StringBuilder();
            if (grid != null)
            {
                #region Get content string
                StringBuilder sbBuffer = new StringBuilder();
                #region Get header string
                // Only visible columns are taken, in on-screen display order rather than
                // collection order; the query is lazy and is re-evaluated for each row below.
                var columnsHeaders = from DataGridViewColumn c in grid.Columns
                                     where c.Visible
                                     orderby c.DisplayIndex
                                     select c;
                foreach (DataGridViewColumn column in columnsHeaders)
                { sbBuffer.Append(string.Format("{0}{1}", sbBuffer.Length > 0 ? separator : "", column.HeaderText)); }
                sbResult.AppendLine(sbBuffer.ToString());
                #endregion

                #region Append search result info
                foreach (DataGridViewRow row in grid.Rows)
                {
                    sbBuffer.Clear();
                    // Each grid row becomes one line, with each cell read by column and row index
                    // and converted with ToString.
                    foreach (DataGridViewColumn column in columnsHeaders) { sbBuffer.Append(string.Format("{0}{1}", sbBuffer.Length > 0 ? separator : "", grid[column.Index, row.Index].Value.ToString())); }
                    sbResult.AppendLine(sbBuffer.ToString());
                }
                #endregion
                #endregion
            }
            // Trim drops the final line break, along with any whitespace at the start of the first
            // header or the end of the last value.
            return sbResult.ToString().Trim();
            #endregion
        }
        #endregion
        #region Commands methods

        #region Copy table data
        public System.Windows.Input.ICommand CopyContentCommand
        {
            get
            {
                // Each read of the property builds a new command. A parameter that is not a
                // DataGridView reaches Copy2ClipBoardAsText as null, which then passes an empty
                // string to the clipboard helper.
                return new BaseCommand((control) =>
                {
                    Copy2ClipBoardAsText(control as DataGridView);
                });
            }
        }
        #endregion

        #endregion

        public override void Dispose()
        {
            if (_table != null) { _table.Dispose(); _table = null; }
            // Clearing QueryFilter also raises PropertyChanged for View, which now returns null
            // because the table is gone.
            if (QueryFilter != null) { QueryFilter = null; }
            OrvVM = null;
        }
    }
}
