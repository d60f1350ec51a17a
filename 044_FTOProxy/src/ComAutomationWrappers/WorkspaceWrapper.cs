/*
 * Wraps a workspace COM object, copying its name at construction and, on request, gathering its
 * chart windows into ChartWindowWrapper instances. A null workspace is tolerated: Name and Charts
 * stay null and FillWindowsCollection does nothing. Dispose passes the workspace to
 * COMUtils.ReleaseComRef.
 */
using System;
using System.Collections.Generic;
using BraraVex;
using BrineLia;

namespace ComAutomationWrappers
{
    public class WorkspaceWrapper: IDisposable
    {
        private IWorkspace wsp;

        public WorkspaceWrapper(IWorkspace _wsp)
        {
            wsp = _wsp;

            if (wsp == null)
            {
                return;
            }

            Name = wsp.Name;
        }

        /// <summary>
        /// Null until FillWindowsCollection runs; each call replaces the array rather than adding
        /// to it.
        /// </summary>
        public ChartWindowWrapper[] Charts { get; private set; }

        public void FillWindowsCollection()
        {
            if (wsp == null)
            {
                return;
            }

            var count = wsp.Windows.Count;
            List<ChartWindowWrapper> charts = new List<ChartWindowWrapper>();

            for (int i = 0; i < count; i++)
            {
                IMCWindow _window = wsp.Windows.Get(i);
                if (_window != null)
                {
                    // Only windows whose Type equals the chart window type are kept; every other
                    // window type is skipped.
                    switch (_window.Type)
                    {
                        case (int) MCWindowTypes.mcwtChart:
                            IChart chart = (IChart) _window;

                            if (chart != null)
                            {
                                charts.Add(new ChartWindowWrapper(chart));
                            }
                            break;
                    }
                }
            }

            Charts = charts.ToArray();
        }
        
        public void Dispose()
        {
            COMUtils.ReleaseComRef(wsp);
        }

        public String Name { get; private set; }
    }
}
