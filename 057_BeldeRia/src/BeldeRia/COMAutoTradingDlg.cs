/*
 * Hosts the automated-trading settings WPF control inside a COM-visible window host. The caller
 * hands in broker settings, the auto-trading property, dynamic-trading options and actions, plus
 * two flags, through SetObjects. GetView then builds an adapter view model from them and binds the
 * settings control to the adapter's inner view model. On first paint the broker settings can be
 * opened once. Close saves when asked and reports whether the result is the default, and Dispose
 * releases the COM objects.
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
        ProgId("BeldeRia.AutoTrading.COMAutoTradingDlg"),
        Guid("8cad6593-25e6-48da-b4b4-0fb98da0301f"),
        ClassInterface(ClassInterfaceType.AutoDual)]
    public class COMAutoTradingDlg : CWPFHostControl, IDisposable
    {
        #region Members

        torlelio.interop.IBrokerSettings m_brokerSettings = null;
        torlelio.interop.IAutoTradingProperty m_autoTradingProperty = null;
        bool m_isFromPortfolioSettings = false;

        /// <summary>
        /// Set by SetObjects index 3 and cleared on the first paint that finds the adapter, so the
        /// broker settings open at most once.
        /// </summary>
        bool m_isShowBrokerSettings = false;

        torlelio.interop.IDynamicTradingOptions m_dynamicTradingOptions = null;
        torlelio.interop.IDynamicTradingActions m_dynamicTradingActions = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public COMAutoTradingDlg()
            : base()
        {
            OnHwndSourceFirstPaint += OnHwndFirstPaintImpl;
        }
        #endregion

        #region Public Methodes

        /// <summary>
        /// Opens the broker settings with the hosted window's handle once that handle exists, then
        /// makes the parent window repaint immediately.
        /// </summary>
        void  OnHwndFirstPaintImpl(IntPtr hwnd)
        {
        	AutoTradingSettingsAdapterVM context = this.context as AutoTradingSettingsAdapterVM;
            if (context != null && m_isShowBrokerSettings)
            {
                m_isShowBrokerSettings = false;
                context.ShowBrokerSettings(hwnd);
                CWPFHostControl.RedrawWindow(m_parent, IntPtr.Zero, IntPtr.Zero, 
                    CWPFHostControl.RedrawWindowFlags.UpdateNow);
            }
        }

        /// <summary>
        /// Initialise the control.
        /// </summary>
        /// <returns>the control</returns>
        protected override System.Windows.Controls.Control GetView()
        {
        	AutoTradingSettingsAdapterVM context = new AutoTradingSettingsAdapterVM();
            // The adapter is initialized only when broker settings were supplied; without them the
            // other objects are not passed on either. The fields go by ref, so Initialize may
            // replace them. Objects supplied after this call are not seen by the adapter.
            if (m_brokerSettings != null)
            {
                context.Initialize(ref m_brokerSettings, ref m_autoTradingProperty, m_dynamicTradingOptions, m_dynamicTradingActions, m_isFromPortfolioSettings);
            }
            // Stored on the base so that first paint and Close can find the adapter, while the
            // control itself binds to the adapter's inner view model.
            base.context = context;

            return new AutoTradingSettingsControl() { DataContext = context.ViewModel };
        }

        /// <summary>
        /// Set objects
        /// </summary>
        /// <param name="index"></param>
        /// <param name="ppUnk"></param>
        public override void SetObjects(uint index, object ppUnk)
        {
            // Indices 2 and 3 only set flags and ignore the object passed; unknown indices are
            // ignored.
            switch (index)
            {
                case 0:
                    m_brokerSettings = (torlelio.interop.IBrokerSettings)ppUnk;
                    break;
                case 1:
                    m_autoTradingProperty = (torlelio.interop.IAutoTradingProperty)ppUnk;
                    break;
                case 2:
                    m_isFromPortfolioSettings = true;
                    break;
                case 3:
                    m_isShowBrokerSettings = true;
                    break;
                case 4:
                    m_dynamicTradingOptions = (torlelio.interop.IDynamicTradingOptions)ppUnk;
                    break;
                case 5:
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

            // Only apply == 1 saves; any other value closes without saving and returns 0. After a
            // save, 1 means the view model reports default settings.
            if (apply == 1)
            {
                AutoTradingSettingsAdapterVM context = this.context as AutoTradingSettingsAdapterVM;
                if (context != null)
                {
                    context.SaveSettings();

                    result = context.ViewModel.IsDefault? 1:0;
                }
            }

            //close view
            base.Close(apply);
            return result;

        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases each of the four COM references and clears its field.
        /// </summary>
        public void Dispose()
        {
            BrineLia.COMUtils.ReleaseComRef(m_brokerSettings);
            m_brokerSettings = null;

            BrineLia.COMUtils.ReleaseComRef(m_autoTradingProperty);
            m_autoTradingProperty = null;

            BrineLia.COMUtils.ReleaseComRef(m_dynamicTradingOptions);
            m_dynamicTradingOptions = null;

            BrineLia.COMUtils.ReleaseComRef(m_dynamicTradingActions);
            m_dynamicTradingActions = null;
        }

        #endregion
    }
}
