/*
 * Hosts a WPF chart control inside a Windows Forms surface and exposes the chart's view model
 * through Context, which returns null once the hosted control has been disposed.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
 
namespace DormeMex.Controls
{
    public class Chart2DWinFormsProxyControl : ElementHost
    {
        private Chart2DControl _ctrl = null;
 
        public DormeMex.ViewModel.Chart2D.Chart2DViewModel Context
        {
            get
            {
                if (_ctrl == null)
                    return null;
                 
                return _ctrl.Context;
            }
        }

        public Chart2DWinFormsProxyControl()
        {
            _ctrl = new Chart2DControl();
            LostFocus += Chart2DWinFormsProxyControl_LostFocus;
            this.Child = _ctrl;
        }

        /// <summary>
        /// Closes the chart's popup toolbar whenever the host loses focus, so the popup does not
        /// stay open after focus moves elsewhere.
        /// </summary>
        private void Chart2DWinFormsProxyControl_LostFocus(object sender, EventArgs e)
        {
            if ((_ctrl != null) && _ctrl.popupToolBar.IsOpen)
                _ctrl.popupToolBar.IsOpen = false;
        }

        /// <summary>
        /// Unsubscribes, disposes the hosted chart and clears the field before base disposal, so
        /// Context returns null afterward.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            LostFocus -= Chart2DWinFormsProxyControl_LostFocus;

            if (_ctrl != null)
            {
                _ctrl.Dispose();
                _ctrl = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lets outside callers run the protected Dispose(bool) with their own disposing flag.
        /// </summary>
        public void ExtDispose(bool disposing)
        {
            this.Dispose(disposing);
        }
    }
}
