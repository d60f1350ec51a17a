/*
 * Code-behind for a view hosting a grid that wraps a Windows Forms DataGridView. The constructor
 * locks column order and sizing, then wires size, visibility and data-source events to one handler
 * that turns on fill column sizing. Date cells get custom text, added columns get fixed display
 * settings, and Dispose unhooks the events before disposing the grid.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ORWizard.Model;
using ORWizard.Properties;
using BrineLia;
using BrineLia.SimplesWPF;

namespace ORWizard.ViewElements.WFO
{
    /// <summary>
    /// Interaction logic for OptimizeWFOControl.xaml
    /// </summary>
    public partial class OptimizeWFOControl : System.Windows.Controls.UserControl, IDisposable
    {
        public OptimizeWFOControl()
        {
            this.InitializeComponent();
            this.SizeChanged += OptimizeWFOControl_SizeChanged;
            WfoGrid.CustomDgv.AllowUserToOrderColumns = false;
            WfoGrid.CustomDgv.AllowUserToResizeColumns = false;
            WfoGrid.CustomDgv.AllowUserToResizeRows = false;
            WfoGrid.CustomDgv.DataSourceChanged += CustomDgv_DataSourceChanged;
            WfoGrid.CustomDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.WfoGrid.IsVisibleChanged += WfoGrid_IsVisibleChanged;
        }

        /// <summary>
        /// Sizing is re-checked only when the grid becomes visible, not when it is hidden.
        /// </summary>
        void WfoGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.WfoGrid.IsVisible)
                OptimizeWFOControl_SizeChanged(null,null);
        }

        /// <summary>
        /// A new data source can regenerate columns, so sizing is re-checked. Null arguments are
        /// fine because the handler never reads them.
        /// </summary>
        void CustomDgv_DataSourceChanged(object sender, EventArgs e)
        {
            OptimizeWFOControl_SizeChanged(null, null);
        }

        void OptimizeWFOControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only None is switched to Fill; any other mode is left alone, so repeated calls
            // change nothing.
            if (WfoGrid.CustomDgv.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None)
                WfoGrid.CustomDgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        private void hyperWFO_Click(object sender, RoutedEventArgs e)
        {
            if(!string.IsNullOrWhiteSpace(ORWizard.Properties.Resources.WFOUri))
                Process.Start(new ProcessStartInfo(ORWizard.Properties.Resources.WFOUri));
        }

        private void WfoGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // While the grid's layout is suspended, cells keep their default formatting.
            if (this.WfoGrid.IsLayoutSuspended)
                return;
            DataGridView dt = sender as DataGridView;
            if (dt != null && e.Value is DateTime)
            {
                // Only date cell values are formatted; other values keep the default formatting.
                e.Value = ((DateTime)e.Value).GetDateTimeFormat();
                e.FormattingApplied = true;
            }
        }

        private void CustomGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // Applied to each column as it is added, so generated columns cannot be sorted and
            // never shrink below 70.
            e.Column.MinimumWidth = 70;
            e.Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        #region IDisposable implementation

        public void Dispose()
        {
            // The handlers are removed before the grid is disposed, so no later event reaches this
            // control.
            this.SizeChanged -= OptimizeWFOControl_SizeChanged;
            WfoGrid.IsVisibleChanged -= WfoGrid_IsVisibleChanged;
            WfoGrid.CustomDgv.DataSourceChanged -= CustomDgv_DataSourceChanged;
            WfoGrid.Dispose();
        }

        #endregion

    }
}
