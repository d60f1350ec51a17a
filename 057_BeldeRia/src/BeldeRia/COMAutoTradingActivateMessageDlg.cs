/*
 * Presents a modal OK/Cancel warning, over COM, that confirms activation of automated trading. The
 * caller first passes broker handlers, broker names and a session-off flag through SetObjects,
 * then calls ShowModalDialog. ShowModalDialog pairs the names with the handlers, hands them to the
 * view model and shows the view inside a custom message box. DisposeObjects releases the handlers
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using BeldeRia.AutoTrading.ViewElements;
using BeldeRia.AutoTrading.ViewModel;
using torlelio.interop;
using ProductPathInfo;
using BrineLia;
using WPFControls;
using BeldeRia.Properties;
using BugSlayerClientNET;

namespace BeldeRia
{
    [ComVisible(true),
        ProgId("BeldeRia.AutoTrading.COMAutoTradingActivateMessageDlg"),
        Guid("6e6fe5fa-094d-4c00-a354-d81119e9c07f"),
        ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class COMAutoTradingActivateMessageDlg : IModalWpfDialog
    {
        /// <summary>
        /// Handlers and names are collected separately and matched by position when the dialog is
        /// shown, so the caller must add them in the same order.
        /// </summary>
        List<IMCBrokerHandler> m_brokersHandler = new List<IMCBrokerHandler>();
        List<string> m_brokersName = new List<string>();
        bool m_isBreakOnSessionOff;

        #region IModalWpfDialog Members

        /// <summary>
        /// Index 0 adds a broker handler, 1 adds a broker name and 2 sets the session-off flag;
        /// other indices are ignored. A handler or name that is already present is skipped, so
        /// adding the same one twice keeps a single entry.
        /// </summary>
        public void SetObjects(uint idx, object ppUnk)
        {
            switch (idx)
            {
                case 0: // add broker
                    if (!m_brokersHandler.Contains((IMCBrokerHandler)ppUnk))
                    {
                        m_brokersHandler.Add((IMCBrokerHandler)ppUnk);
                    }
                    break;
                case 1: // add broker name
                    if (!m_brokersName.Contains((string)ppUnk))
                    {
                        m_brokersName.Add((string)ppUnk);
                    }
                    break;
                case 2: // session off
                    m_isBreakOnSessionOff = (bool)ppUnk;
                    break;
                default:
                    break;
            }
        }

        public void Show(int parent)
        {
            Show((long)parent);
        }

        public long ShowModalDialog(int parent)
        {
            return ShowModalDialog((long)parent);
        }

        public long ShowModalDialog(long parent)
        {
            BSClientNET.ActivateTALog();
            AutoTradingActivateMessageVM viewModel = new AutoTradingActivateMessageVM();
            Dictionary<string, IMCBrokerHandler> dicBrokers = new Dictionary<string, IMCBrokerHandler>();
            // Brokers are passed only when both lists have the same length. For example, two
            // handlers with one name give an empty dictionary, and the view model is still
            // initialized with the flag.
            if (m_brokersHandler.Count == m_brokersName.Count)
            {
                for (int i = 0; i < m_brokersHandler.Count; i++)
                {
                    dicBrokers.Add(m_brokersName[i], m_brokersHandler[i]);
                }
            }
            // initialy activation time
			// and optionnaly broker to break handler
            viewModel.Init(dicBrokers, m_isBreakOnSessionOff);

            // The message text passed to the box is empty, so the content shown comes from this
            // view, positioned as BottomInScroll.
            AutoTradingActivateMessageControl view = new AutoTradingActivateMessageControl()
            {
                DataContext = viewModel
            };

            //show WPF window
            var result = CustomMessageBox.Show(string.Empty, GeneralResource.Warning,
                CustomMessageBoxButtons.OKCancel,
                CustomMessageBoxImage.Warning,
                CustomMessageBoxResult.OK,
                null, parent,
                CustomMessageBoxCustomViewPosition.BottomInScroll,
                view, 0D, m_isBreakOnSessionOff ? 415 : 370);

            // The view model is disposed once the box closes, whatever the choice. The method
            // returns 1 for OK and 0 for Cancel or any other result.
            viewModel.Dispose();
            return result == CustomMessageBoxResult.OK ? 1L : 0L;


        }

        public void DisposeObjects()
        {
            // release COM brokers timer
            if (m_brokersHandler != null)
            {
                // Handlers are taken from the front and released one at a time until the list is
                // empty, so a second call finds nothing to release.
                while (m_brokersHandler.Count > 0)
                {
                    IMCBrokerHandler broker = m_brokersHandler[0];
                    m_brokersHandler.RemoveAt(0);
                    BrineLia.COMUtils.ReleaseComRef(broker);
                    broker = null;
                }
            }
        }

        #endregion
    }
}
