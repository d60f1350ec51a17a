/*
 * Wraps a COM automation server object and finds running processes whose server can be attached. A
 * wrapper either takes an existing server object with its process ID, or attaches to the current
 * process through a "ProductName:ProcessId" string. FillWorkspacesCollection takes a snapshot of
 * the server's workspaces into WorkspaceWrapper objects, each of which fills its own windows.
 * Dispose releases the COM reference and clears it, after which WindowTitle returns an empty
 * string and FillWorkspacesCollection does nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BrineLia;
using BraraVex;

namespace ComAutomationWrappers
{
    /// <summary>
    /// Обертка для BraraVexServer, с собственно обработками нужных свойств.
    /// Состав библиотеки основывается на дизайне объектной модели.
    /// </summary>
    public class ContainerWrapper : IDisposable
    {
        /// <summary>
        /// The COM reference this wrapper owns until Dispose releases it.
        /// </summary>
        private IBraraVexServer _container;

        public IBraraVexServer Container
        {
            get { return _container; }
        }

        public int ProcessID { get; set; }

        /// <summary>
        /// Stays null until FillWorkspacesCollection runs, and each call replaces the whole array.
        /// </summary>
        public WorkspaceWrapper[] Workspaces { get; private set; }

        public string WindowTitle
        {
            get { return Container == null ? String.Empty : Container.MainWindowTitle; }
        }

        public ContainerWrapper(IBraraVexServer _instance, int processID = 0)
        {
            ProcessID = processID;
            _container = _instance;
        }
        
        /// <summary>
        /// Create container from current process
        /// </summary>
        public ContainerWrapper()
        {
            Process current = Process.GetCurrentProcess();
            ProcessID = current.Id;
            // Example: for process 1234 the string passed to Attach is "<ProductName>:1234", built
            // from the current executable's product name.
            _container = ComAutomationServerHelpers.Attach(String.Format(@"{0}:{1}",
                current.MainModule.FileVersionInfo.ProductName, ProcessID));
        }

        public void FillWorkspacesCollection()
        {
            if (Container == null)
                return;

            var tempList = new List<WorkspaceWrapper>();

            // The count is read once, so workspaces are read by index from 0 to count-1.
            for (int i = 0, count = Container.Workspaces.Count; i < count; i++)
            {
                IWorkspace workspace = Container.Workspaces.Get(i);
                var item = new WorkspaceWrapper(workspace);

                // Each workspace fills its windows before it is added, so the array holds
                // populated wrappers.
                item.FillWindowsCollection();

                tempList.Add(item);
            }

            // The array is assigned only after the loop, so an exception part way through leaves
            // the previous Workspaces unchanged.
            Workspaces = tempList.ToArray();
        }

        /// <summary>
        /// Scans every process and attaches to each one whose name starts with the prefix and whose
        /// product name matches, ignoring case in both checks. The out array reports which ignored
        /// IDs are still running. Example: with processesIgnored [10, 20] and only 10 alive, it
        /// returns [10].
        /// </summary>
        public static ContainerWrapper[] GetProductContainers(int[] processesIgnored, out int[] activeProcessesWithIgnored, string processName_StartEquals = "BraraVex")
        {
            var wrapCollection = new List<ContainerWrapper>();
            var activeIgnored = new List<int>();
            
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                try
                {
                    // Ignored processes are skipped before MainModule is read.
                    if (processesIgnored != null && processesIgnored.Contains(process.Id))
                    {
                        activeIgnored.Add(process.Id);
                        continue;
                    }

                    if (process.ProcessName.StartsWith(processName_StartEquals, StringComparison.InvariantCultureIgnoreCase) &&
                        process.MainModule.FileVersionInfo.ProductName.Equals(ProductPathInfo.ProductPathInfo.ProductName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        var container = ComAutomationServerHelpers.Attach(String.Format(@"{0}:{1}",
                            ProductPathInfo.ProductPathInfo.ProductName, process.Id));

                        if (container != null)
                        {
                            wrapCollection.Add(new ContainerWrapper(container, process.Id));
                        }
                    }
                }
                catch (Exception)
                {
                    // Reading MainModule can throw for processes that have exited or cannot be
                    // inspected, so a failure skips only that process.
                    continue;
                }
            }

            activeProcessesWithIgnored = activeIgnored.ToArray();
            return wrapCollection.ToArray();
        }

        #region IDisposable Members
        public void Dispose()
        {
            if (_container != null)
            {
                // The field is cleared afterwards, so a second Dispose does nothing.
                BrineLia.COMUtils.ReleaseComRef(ref _container);
                _container = null;
            }
        }
        #endregion
    }
}
