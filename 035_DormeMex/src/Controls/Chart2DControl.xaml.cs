/*
 * Code-behind for a WPF chart control that shows or hides a popup toolbar from mouse presses on
 * its plot view, and exposes its data context as a chart view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using OxyPlot.Wpf;
using DormeMex.ViewModel.Chart2D;
using BrineLia;
using BrineLia.SimplesWPF;

namespace DormeMex.Controls
{
    /// <summary>
    /// Interaction logic for Chart2DControl.xaml
    /// </summary>
    public partial class Chart2DControl : UserControl, IDisposable
    {
        public Chart2DControl()
        {
            InitializeComponent();            
            // Subscribed after InitializeComponent, since plotView is assigned there.
            plotView.MouseDown += PlotView_MouseDown;            
            _syncContext = BaseViewModel.GetSynchronizationContext();
        }

        private object _syncPopup = new object();
        private void PlotView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            lock (_syncPopup)
            {
                if (e.RightButton == MouseButtonState.Pressed)
                {
                    // A right press on an already open toolbar closes and reopens it, so it is
                    // shown afresh instead of staying as it was; any other press closes an open
                    // toolbar.
                    if (popupToolBar.IsOpen)
                    {
                        popupToolBar.IsOpen = false;
                        popupToolBar.IsOpen = true;
                    }
                    else
                        popupToolBar.IsOpen = true;
                }
                else if (popupToolBar.IsOpen)
                {
                    popupToolBar.IsOpen = false;
                }
            }
        }

        private SynchronizationContext _syncContext;
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        public DormeMex.ViewModel.Chart2D.Chart2DViewModel Context
        {
            get
            {
                // Null when the DataContext is unset or of another type.
                return DataContext as DormeMex.ViewModel.Chart2D.Chart2DViewModel;
            }
        }
    }
}
