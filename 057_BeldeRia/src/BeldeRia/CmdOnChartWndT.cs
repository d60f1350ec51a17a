/*
 * Shows a non-modal command-entry popup over a chart for a COM host and reports the outcome
 * through an IWPFControlCallback. Before Show, the host fills slots 0 to 6 with the callback,
 * position, size, first typed character and symbol list. Show builds a CmdOnChartVM and control
 * inside a PopupWindow and wires activation, deactivation, key and close handlers. The accepted
 * command is kept in m_cmd for GetObjects. The callback gets 1 for a command, -1 for an abandoned
 * entry, and ProcessResultEx(0) after closing.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using BeldeRia;

namespace BeldeRia
{
    using BrineLia;
    using BrineLia.SimplesWPF;

    using torlelio.interop;


    using BeldeRia.CmdOnChart;
    using ResourcesManaged.Model;

    [ComVisible(true)]
    [Guid("10105EC9-2C55-4AE0-AE99-D4DBB39AE7FF")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class CmdOnChartWnd : IModalWpfDialog
    {
        IWPFControlCallback ControlCallback;

        internal System.Drawing.Point m_position = new System.Drawing.Point(0, 0);
        internal System.Drawing.Size m_size = new System.Drawing.Size(0, 0);
        internal char m_firstChar = ' ';
        internal PopupWindow m_popup;
        internal volatile bool m_activated = false;
        internal String m_cmd;
        internal String m_symbols;

        // IModalWpfDialog methods
        public void SetObjects(uint idx, Object objParam)
        {
            // Slot 5 arrives as a boxed int, which is unboxed before narrowing to char; indexes
            // above 6 are ignored.
            if (idx == 0)
                ControlCallback = (IWPFControlCallback)objParam;
            else if (idx == 1)
                m_position.X = (int)objParam;
            else if (idx == 2)
                m_position.Y = (int)objParam;
            else if (idx == 3)
                m_size.Width = (int)objParam;
            else if (idx == 4)
                m_size.Height = (int)objParam;
            else if (idx == 5)
                m_firstChar = (char)(int)objParam;
            else if (idx == 6)
                m_symbols = (String)objParam;
        }

        public void GetObjects(uint idx, out object ppUnk)
        {
            // Every index returns the same value: the last accepted command, or null if none has
            // been accepted yet.
            ppUnk = m_cmd;
        }

        public long ShowModalDialog(int _hWnd) { return ShowModalDialog((long)_hWnd); }

        public void Show(int _hWnd) { Show((long)_hWnd); }
        public void Show(long _hWnd)
        {
            // View model
            var vm = new CmdOnChartVM()
            {
                SymbolList = m_symbols
            };

            var cmdCntrl = new CmdOnChartControl() { DataContext = vm };
            cmdCntrl.DataContext = vm;

            // Create the dialog window
            m_popup = new BrineLia.SimplesWPF.PopupWindow(cmdCntrl, false);
            // Manual sizing keeps the host-supplied width and height set below instead of fitting
            // the window to its content.
            m_popup.SizeToContent = SizeToContent.Manual;

            vm.ParentWnd = (IntPtr)_hWnd;
            // ClosedFromCmd marks a close started by the view model's command. The deactivation
            // and key handlers check it so they do not close the popup again.
            vm.CloseCommand = new BaseCommand(() =>
            {
                vm.ClosedFromCmd = true;
                m_popup.Close();
            });

            m_popup.Activated += (_1, _2) =>
            {
                m_activated = true;
                vm.CommandString = m_firstChar.ToString();
                cmdCntrl.txtEditCmd.Focus();
                cmdCntrl.SetCaretToLast();
            };
            m_popup.Deactivated += (_1, _2) =>
            {
                // m_activated limits deactivation handling to once per activation. Escape and
                // Return clear it first, so a Deactivated event that follows their close reports
                // nothing more. Without a filled command, deactivation reports -1.
                if (m_activated)
                {
                    m_activated = false;
                    // If wasn't closed from command - close it
                    if (!vm.ClosedFromCmd)
                        m_popup.Close();
                    // The command WASN'T filled
                    if (!vm.CommandFilled) ControlCallback.ProcessResult(-1);
                    else
                    {
                        // The command was filled
                        m_cmd = vm.CommandString;
                        // The command is stored before the callback, so the host can fetch it with
                        // GetObjects while it handles result 1.
                        ControlCallback.ProcessResult(1);
                    }
                }
            };
            m_popup.KeyDown += (_1, _2) =>
            {
                // Close on escape press
                if (_2.Key == Key.Escape)
                {
                    m_activated = false;
                    if (!vm.ClosedFromCmd)
                        m_popup.Close();
                    ControlCallback.ProcessResult(-1);
                }
                // Return accepts the edit box text as it is, without checking CommandFilled, and
                // reports 1.
                if (_2.Key == Key.Return)
                {
                    m_cmd = vm.CommandString;
                    m_activated = false;
                    if (!vm.ClosedFromCmd)
                        m_popup.Close();
                    // The command was filled
                    ControlCallback.ProcessResult(1);
                }
            };

            m_popup.Closed += (_1, _2) => {
                // The delegate's BeginInvoke runs ProcessResultEx on a thread-pool thread, so the
                // Closed handler returns without waiting for the host.
                new Action(()=> {
                    ControlCallback.ProcessResultEx(0);
                }).BeginInvoke(null, null);;
            };

            vm.Window = m_popup;

            // Show the dialog
            m_popup.Width = m_size.Width;
            m_popup.Height = m_size.Height;
            m_popup.Show();
            m_popup.SetPosition(m_position);
        }
        public void Close(int result) { if ((m_popup != null)) m_popup.Close(); }
        public void DisposeObjects()
        {
            // m_popup is cleared only when a callback was held; the popup itself is not closed
            // here.
            if (ControlCallback != null)
            {
                COMUtils.ReleaseComRef(ControlCallback);
                ControlCallback = null;
                m_popup = null;
            }
        }
    }
}
