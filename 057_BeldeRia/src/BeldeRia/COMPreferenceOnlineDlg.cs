/*
 * Hosts the data-server-mode preference control in a COM-visible window host, built around an
 * online-preferences COM object supplied through SetObjects. GetView wraps that object, if one was
 * supplied, in a wrapper view model and binds the control to the wrapper's inner view model. Close
 * saves when asked, then disposes the wrapper and releases the COM object.
 */
using System;
using System.Runtime.InteropServices;
using ResourcesManaged.Controls;
using WPFHosting;
using System.Windows.Controls;
using BeldeRia.DataServerMode;
using torlelio.interop;

namespace BeldeRia
{
    [ ComVisible(true),
      ProgId("BeldeRia.DataServerMode.COMPreferenceOnlineDlg"),
      Guid("5be255df-0260-41d8-881b-ac9c02429860"),
      ClassInterface(ClassInterfaceType.AutoDual)]
    public class COMPreferenceOnlineDlg : CWPFHostControl, IDisposable
    {
		#region Members

        IMCPrefOnline m_PrefOnline = null;
        DataServerModeWrapper _wrapperVM = null;

        #endregion

        /// <summary>
        /// Set the objects used in this control
        /// </summary>
        /// <param name="idx">index of the object</param>
        /// <param name="ppUnk">the object</param>
        public override void SetObjects(uint idx, object ppUnk)
        {
            switch (idx)
            {
                case (uint)0:
                    m_PrefOnline = (IMCPrefOnline)ppUnk;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Initialise the control.
        /// </summary>
        /// <returns>the control</returns>
        protected override Control GetView()
        {
            // The wrapper is kept both in its own field and as the base context. Close and Dispose
            // use the field.
            if (m_PrefOnline != null)
                _wrapperVM = new DataServerModeWrapper(m_PrefOnline);
            else
                _wrapperVM = new DataServerModeWrapper();

            context = _wrapperVM;

            return new DataServerModeControl() { DataContext = _wrapperVM.DSModeVM };
        }

        /// <summary>
        /// Close this control
        /// </summary>
        /// <param name="apply">Save settings, if 1</param>
        /// <returns>result of the close process</returns>
        public override int Close(int apply)
        {
            // Always returns 0, whether or not settings were saved. Dispose runs right after the
            // base close, so the wrapper and the COM object are released once this returns.
            int res = 0;
            if (apply == 1 && _wrapperVM != null)
            {
                _wrapperVM.SaveSettings();
            }
            base.Close(apply);
            Dispose();
            return res;
        }

		#region IDisposable Members

        public void Dispose()
        {
            _wrapperVM.Dispose();
            if (m_PrefOnline != null)
            {
                BrineLia.COMUtils.ReleaseComRef(m_PrefOnline);
                m_PrefOnline = null;
            }
        }

        #endregion
    }

}
