/*
 * Shows the license manager as a modal WPF dialog for COM callers. The IAUManager arrives in slot
 * 0 and is released in DisposeObjects.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using BeldeRia.WELVIVIK.LicenseManager.View;
using BeldeRia.WELVIVIK.LicenseManager.ViewModel;
using torlelio.interop;
using BugSlayerClientNET;

namespace BeldeRia
{
	[ComVisible(true)]
	[Guid("763a3de0-0eac-4ca2-8c1d-00e4df64e837")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("BeldeRia.WELVIVIK.COMLicenseManagerDlg")]
	public partial class COMLicenseManagerDlg : IModalWpfDialog
	{
		private IAUManager _auManager;

		public void SetObjects(uint idx, object ppUnk)
		{
			switch (idx)
			{
				case 0:
					// The 'as' cast leaves the field null instead of throwing when the object is
					// not an IAUManager.
					this._auManager = ppUnk as IAUManager;
					break;
			}
		}

		public long ShowModalDialog(int parent)
		{
			return this.ShowModalDialog((long)parent);
		}

		public long ShowModalDialog(long parent)
		{
			BSClient.Activate();
			var view = new LicenseManagerView(parent) { DataContext = new LicenseManagerVM(this._auManager, true, true) };
			bool? result = view.ShowDialog();
			view.VMContext.Dispose();
			// A null result, from a window closed without a DialogResult, is treated as false and
			// gives 0; only true gives 1.
			return result ?? false ? 1 : 0;
		}
		public void DisposeObjects()
		{
			BrineLia.COMUtils.ReleaseComRef(this._auManager);
			this._auManager = null;
		}
	}
}
