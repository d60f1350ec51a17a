/*
 * Wraps a COM automation server of the product: one wrapper per process, attached through a
 * moniker of product name and process id, with an optional snapshot of its workspaces.
 * GetProductContainers scans running processes and builds wrappers for the matching instances it
 * can attach to. Dispose releases the COM reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using BraraVex;
using BrineLia;
using ProductPathInfo;

namespace ComAutomationWrappers
{
	public class ContainerWrapper :IDisposable
	{
		BraraVex.IBraraVexServer _container;
		public BraraVex.IBraraVexServer Container
		{
			get{ return _container; }
		}

		public int ProcessID { get; set; }
		public WorkspaceWrapper[] Workspaces { get; private set; }

		public string WindowTitle
		{
			get
			{
				if (Container == null)
					return string.Empty;

				return Container.MainWindowTitle;
			} //get
		} //WindowTitle

		public ContainerWrapper(BraraVex.IBraraVexServer _instance, int processID = 0)
		{
			ProcessID = processID;
			_container = _instance;
		}

		public ContainerWrapper()
		{
			Process p = Process.GetCurrentProcess();
			ProcessID = p.Id;
			// Attaches to the server of the current process, named for example "Name:1234" from
			// this executable's product name and its id.
			_container = ComAutomationServerHelpers.Attach(string.Format("{0}:{1}", p.MainModule.FileVersionInfo.ProductName, ProcessID));
		}

		public void FillWorkspacesCollection()
		{
			if (Container == null)
				return;

			var tmpWSs = new List<WorkspaceWrapper>();

			// The count is read once. The snapshot is built in a local list and assigned only at
			// the end, so Workspaces stays null until the first fill and never holds a partial
			// list.
			var workspacesCnt = Container.Workspaces.Count;
			for (int i = 0; i < workspacesCnt; ++i) {
				var ws = Container.Workspaces.Get(i);

				var wsWrapper = new WorkspaceWrapper(ws);
				wsWrapper.FillWindowsCollection();
				tmpWSs.Add(wsWrapper);
			} //for i

			Workspaces = tmpWSs.ToArray();
		} //FillWorkspacesCollection

		/// <summary>
		/// Returns product containers
		/// </summary>
		/// <param name="processesIgnored">process ids of processes, that must be ignored</param>
		/// <param name="activeProcessesWithIgnored">activeProcesses within ignored</param>
		public static ContainerWrapper[] GetProductContainers(int[] processesIgnored, out int[] activeProcessesWithIgnored, string processName_StartEquals = "BraraVex")
		{	
			var list = new List<ContainerWrapper>();
			var activeIgnored = new List<int>();

			var processes = Process.GetProcesses();
			foreach (var pr in processes) {
				try {
					// Ignored ids are reported back only if the process still runs, since only
					// listed processes reach this check.
					if (processesIgnored != null && processesIgnored.Contains(pr.Id)) {
						activeIgnored.Add(pr.Id);
						continue;
					}

					// Reading MainModule can throw for processes this one cannot inspect, and the
					// catch below skips them.
					if (pr.ProcessName.StartsWith(processName_StartEquals, StringComparison.InvariantCultureIgnoreCase) &&
					    pr.MainModule.FileVersionInfo.ProductName.Equals(ProductPathInfo.ProductPathInfo.ProductName, StringComparison.InvariantCultureIgnoreCase))
					{	
						var braraVexServer = ComAutomationServerHelpers.Attach(
							string.Format("{0}:{1}", ProductPathInfo.ProductPathInfo.ProductName, pr.Id));
						if (braraVexServer == null)
							continue;

						list.Add(new ContainerWrapper(braraVexServer, pr.Id));
					} //if
				} catch (Exception) {
					continue;
				}
			} //foreach pr

			//out now
			activeProcessesWithIgnored = activeIgnored.ToArray();
			return list.ToArray();
		} //GetProductContainers

		#region IDisposable overrides

		public void Dispose()
		{
			// Nulling the field makes a second Dispose a no-op.
			if (_container != null) {
				COMUtils.ReleaseComRef(_container);
				_container = null;
			}
		} //Dispose

		#endregion IDisposable overrides
	} //class ContainerWrapper
} //namespace ComAutomationWrappers
