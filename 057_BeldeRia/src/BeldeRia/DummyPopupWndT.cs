/*
 * Shows a popup holding a DummyControl for a COM host and reports through an IWPFControlCallback.
 * SetObjects slots 0 and 1 set the position and slot 2 sets the callback. Any other index is taken
 * as a resolution string and queued, so the host sends resolutions one by one. Show builds a
 * DummyVM and control in a PopupWindow, displays it, passes the queued resolutions to the view
 * model in order, clears the queue, and then sets the position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using BeldeRia;

namespace BeldeRia
{
    using BrineLia;
    using BrineLia.SimplesWPF;

    using torlelio.interop;

    using ResourcesManaged.Model;

    [ComVisible(true)]
    [Guid("828E743E-B7A8-4356-9D37-7ADB1DA27C91")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class DummyPopupWnd : IModalWpfDialog
    {
        IWPFControlCallback DummyCallback;

        internal List<Resolution> Resolutions = new List<Resolution>();

        // Location of the grid
        internal System.Drawing.Point m_position = new System.Drawing.Point(0, 0);
        internal PopupWindow m_popup;
        internal volatile bool m_activated = false;

        // IModalWpfDialog methods
        public void SetObjects(uint idx, Object objParam)
        {
            // Every index above 2 appends, even if repeated, so the order of these calls sets the
            // order of the resolution list.
            if (idx == 0)
                m_position.X = (int)objParam;
            else if (idx == 1)
                m_position.Y = (int)objParam;
            else if (idx == 2)
                DummyCallback = (IWPFControlCallback)objParam;
            else
            {
                // Got resolution
                String resolution = (String)objParam;
                Resolutions.Add(new Resolution(resolution));
            }
        }

        public long ShowModalDialog(int _hWnd) { return ShowModalDialog((long)_hWnd); }

        public void Show(int _hWnd) { Show((long)_hWnd); }
        public void Show(long _hWnd)
        {
            var vm = new DummyVM();
            // The callback field is passed by reference, so the callback should be set through
            // slot 2 before Show.
            var _dummy = new DummyControl(ref DummyCallback) { DataContext = vm };
            _dummy.DataContext = vm;

            // Create the dialog window
            m_popup = new BrineLia.SimplesWPF.PopupWindow(_dummy, false);
            m_popup.Activated += (_1, _2) =>
            {
                m_activated = true;
                _dummy.Focus();
            };
            // Leaving the popup closes it only when the control reports no change, and nothing is
            // sent to the callback on this path.
            m_popup.Deactivated += (_1, _2) =>
            {
                if (m_activated)
                {
                    m_activated = false;
                    // If dummy is NOT changed user left the dialog
                    if (!_dummy.DummyChanged)
                        m_popup.Close();
                }
            };
            m_popup.KeyDown += (_1, _2) =>
            {
                // Close on escape press
                if (_2.Key == Key.Escape)
                {
                    // Escape clears m_activated before closing so the following deactivation does
                    // nothing, then reports -1.
                    m_activated = false;
                    m_popup.Close();
                    DummyCallback.ProcessResult(-1);
                }
            };
            m_popup.Show();

            // Add resolutions
            int _count = 0;
            // Resolutions are numbered from 0 in arrival order; for example, three queued entries
            // go to indexes 0, 1 and 2. The queue is then emptied so a later Show starts with only
            // newly sent entries.
            foreach (var _resolution in Resolutions)
                vm.PutResolution(_count++, _resolution.ToString());
            Resolutions.Clear();

            m_popup.SetPosition(m_position);
        }
        public void Close(int result) { if ((m_popup != null)) m_popup.Close(); }
        public void DisposeObjects()
        {
            // Only the callback is released; the popup is neither closed nor cleared.
            if (DummyCallback != null)
            {
                COMUtils.ReleaseComRef(DummyCallback);
                DummyCallback = null;
            }
        }
    }
}
