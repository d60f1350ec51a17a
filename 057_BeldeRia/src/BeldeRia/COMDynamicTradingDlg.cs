/*
 * Hosts the dynamic-trading settings WPF control in a COM-visible window host. SetObjects stores
 * the options and actions objects, and GetView creates a view model initialized from them and
 * binds the control to it. Close saves and reports whether the settings are the default, and
 * Dispose releases both COM references.
 */
using System;
using System.Runtime.InteropServices;
using ProductPathInfo;
using ResourcesManaged.Controls;
using WPFHosting;
using System.Windows.Controls;
using BeldeRia.AutoTrading.ViewModel;
using BeldeRia.AutoTrading.ViewElements;
using WPFControls;

namespace BeldeRia
{
    [ComVisible(true),
		ClassInterface(ClassInterfaceType.AutoDual),
		Guid("FE2F55BC-090E-4756-B63C-3FBBC7E907EC"),
		ProgId("BeldeRia.DynamicTrading.DTDlg")]
    public class COMDynamicTradingDlg : CWPFHostControl, IDisposable
    {
        torlelio.interop.IDynamicTradingOptions m_dynamicTradingOptions = null;
        torlelio.interop.IDynamicTradingActions m_dynamicTradingActions = null;

        public COMDynamicTradingDlg()
            : base()
        {
        }

        /// <summary>
        /// Initialise the control.
        /// </summary>
        /// <returns>the control</returns>
        protected override System.Windows.Controls.Control GetView()
        {
            var dynamicTradingVM = new DynamicTradingVM();
            context = dynamicTradingVM;
            // Initialization needs the options object; without it the view model is left
            // uninitialized even if actions were supplied. The fields go by ref, so the view model
            // may replace them.
            if (m_dynamicTradingOptions != null)
            {
                dynamicTradingVM.Initialize(ref m_dynamicTradingOptions, ref m_dynamicTradingActions);
            }
            
            return new DynamicTradingControl() { DataContext = context };
        }

        /// <summary>
        /// Set objects
        /// </summary>
        /// <param name="index"></param>
        /// <param name="ppUnk"></param>
        public override void SetObjects(uint index, object ppUnk)
        {
            // Index 0 is the options object and 1 the actions object; anything else is ignored.
            // They must be set before GetView runs, since only GetView reads them.
            switch (index)
            {
                case 0:
                    m_dynamicTradingOptions = (torlelio.interop.IDynamicTradingOptions)ppUnk;
                    break;
                case 1:
                    m_dynamicTradingActions = (torlelio.interop.IDynamicTradingActions)ppUnk;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Close the dialog box.
        /// </summary>
        /// <param name="apply">If 1 the settings will be saved</param>
        /// <returns></returns>
        public override int Close(int apply)
        {
            int result = 0;

            if (apply == 1)
            {
                // The view model is read back from the control's data context, which GetView set
                // to the same object it stored as context.
                var context = customView.DataContext as DynamicTradingVM;
                if (context != null)
                {
                    context.SaveSettings();
                    // Returns 1 only when saving was requested with apply == 1 and the view model
                    // then reports default settings; otherwise it returns 0.
                    result = context.IsDefault ? 1 : 0;
                }
            }

            //close view
            base.Close(apply);
            return result;
        }


        #region IDisposable Members

        public void Dispose()
        {
            BrineLia.COMUtils.ReleaseComRef(m_dynamicTradingOptions);
            m_dynamicTradingOptions = null;

            BrineLia.COMUtils.ReleaseComRef(m_dynamicTradingActions);
            m_dynamicTradingActions = null;

        }

        #endregion
    }
}
