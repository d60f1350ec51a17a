/*
 * Dialog window for advanced TPO settings. Both constructors load the XAML through Init and reuse
 * or create a TPOAdvancedVM. They then fill it with fake data or with the given settings and COM
 * object. OK applies the values unless there are errors. Cancel and Escape set DialogResult false,
 * and closing disposes the view model.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BeldeRia.TPO.Interfaces;
using BeldeRia.TPO.ViewModel;
using torlelio.interop;
using BrineLia.SimplesWPF;

namespace BeldeRia.TPO.View
{
    /// <summary>
    /// Interaction logic for TPOAdvancedView.xaml
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class TPOAdvancedView : Window
    {
        public TPOAdvancedView()
        {
            Init();
            
            // InitializeComponent may already have set a DataContext. A new TPOAdvancedVM is
            // created only when it is not one.
            TPOAdvancedVM dataCtx = DataContext as TPOAdvancedVM;
            if (dataCtx == null)
            {
                DataContext = dataCtx = new TPOAdvancedVM();
            }
            dataCtx.InitializeFake();
        }

        public TPOAdvancedView(ref ITPOAdvancedSettings advancedSettings, ICOMUpdate comObj)
        {
            Init();
            
            TPOAdvancedVM dataCtx = DataContext as TPOAdvancedVM;
            if(dataCtx == null)
            {
                DataContext = dataCtx = new TPOAdvancedVM();
            }
            dataCtx.Initialize(ref advancedSettings, comObj);
        }

        private void Init()
        {
            this.InitializeComponent();
            ButtonsHidder.CreateHidder(this);
        }

        /// <summary>
        /// Disposing here covers every way of closing: OK, Cancel, Escape or the window's close
        /// button.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            TPOAdvancedVM dataCtx = DataContext as TPOAdvancedVM;
            if (dataCtx != null)
            {
                dataCtx.Dispose();
            }

            base.OnClosing(e);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            TPOAdvancedVM dataCtx = DataContext as TPOAdvancedVM;
            if (dataCtx != null)
            {
                // With errors the window stays open and DialogResult is not set.
                if (dataCtx.GetHasErrors())
                    return;

                dataCtx.ApplyToContainer();
            }
                
            // For a window shown with ShowDialog, setting DialogResult closes it, which runs
            // OnClosing.
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Null arguments are passed because neither handler reads its sender or event
                // args.
                Cancel_Click(null, null);
            }
            else if (e.Key == Key.Return)
            {
                OK_Click(null, null);
            }
        }
        
    }
}
