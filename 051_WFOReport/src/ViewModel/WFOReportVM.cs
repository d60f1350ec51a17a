using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Input;
using BrineLia;
using WFOReport.Model;

namespace WFOReport.ViewModel
{
    /// <summary>
    /// The report grid's data: its columns (WFOItems), one row a walk-forward run (WFOView), the sections shown
    /// (from GlobalSettings) and the command that applies a run, which the report's owner hands in.
    /// </summary>
    public class WFOReportVM : BaseViewModel
    {
        public WFOReportVM(IEnumerable<WFOColumn> columns, Action<object> applyWFO)
        {
            WFOItems = columns.ToList();
            var table = new DataTable();
            foreach (var column in WFOItems)
                table.Columns.Add(column.Name, typeof(object));
            int rows = WFOItems.Count == 0 ? 0 : WFOItems.Max(c => c.Values.Count);
            for (int row = 0; row < rows; row++)
                table.Rows.Add(WFOItems.Select(c => row < c.Values.Count ? c.Values[row] : null).ToArray());
            WFOView = table.DefaultView;
            ApplyWFOCommand = new BaseCommand(applyWFO);
            GlobalSettings.Instance.PropertyChanged += GlobalSettings_PropertyChanged;
        }

        /// <summary>
        /// Raised when a section is shown or hidden, so the grid applies the columns' visibility again.
        /// </summary>
        public event Action ChangeShow;

        public List<WFOColumn> WFOItems { get; private set; }
        public DataView WFOView { get; private set; }
        public ICommand ApplyWFOCommand { get; private set; }

        public bool IsShowDates
        {
            get { return GlobalSettings.Instance.IsShowDates; }
            set { GlobalSettings.Instance.IsShowDates = value; }
        }

        public bool IsShowSingleInput
        {
            get { return GlobalSettings.Instance.IsShowSingleInput; }
            set { GlobalSettings.Instance.IsShowSingleInput = value; }
        }

        private void GlobalSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            ChangeShow?.Invoke();
        }

        /// <summary>
        /// Copies the visible columns of the selected rows (all rows when none is selected) as tab-separated
        /// text with a header line.
        /// </summary>
        public void Copy2ClipBoardAsText(DataGridView dgv)
        {
            var columns = dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            var rows = dgv.SelectedRows.Count > 0
                ? dgv.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index)
                : dgv.Rows.Cast<DataGridViewRow>();
            var text = new StringBuilder();
            text.AppendLine(string.Join("\t", columns.Select(c => c.HeaderText)));
            foreach (var row in rows.Where(r => !r.IsNewRow))
                text.AppendLine(string.Join("\t", columns.Select(c => row.Cells[c.Index].FormattedValue)));
            Clipboard.SetText(text.ToString());
        }

        public override void Dispose()
        {
            GlobalSettings.Instance.PropertyChanged -= GlobalSettings_PropertyChanged;
            base.Dispose();
        }
    }
}
