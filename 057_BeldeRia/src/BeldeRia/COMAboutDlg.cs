/*
 * Exposes a WPF about dialog to COM callers. The host passes an IAUManager in SetObjects slot 0,
 * then calls ShowModalDialog with a parent window handle, and later calls DisposeObjects to
 * release that reference. The manager goes to the dialog's view model, and the modal result
 * becomes 1 for true and 0 otherwise.
 */
using System.Runtime.InteropServices;
using BeldeRia.WELVIVIK.About.View;
using BeldeRia.WELVIVIK.About.ViewModel;
using torlelio.interop;
using System.Diagnostics;
using BugSlayerClientNET;
using BrineLia;

namespace BeldeRia
{
	[ComVisible(true)]
	[Guid("4342b178-582b-481e-a0ee-7264162fff95")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("BeldeRia.Preferences.COMAboutDlg")]
	public partial class COMAboutDlg : IModalWpfDialog
	{
		private IAUManager _auManager;
		public void SetObjects(uint idx, object ppUnk)
		{
			switch (idx)
			{
				case 0:
					this._auManager = (IAUManager)ppUnk;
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
			bool? result = null;
			try
			{
				var view = new AboutView(parent) { DataContext = new AboutVM(this._auManager) };
				result = view.ShowDialog();
				view.VMContext.Dispose();
			}
			catch (System.Exception ex)
			{
				// An exception while building or showing the view is only traced, so result stays
				// null and the caller gets 0.
				Trace.TraceError(ex.Message);
			}

			return result == null || result == false ? 0 : 1;
		}

		public void DisposeObjects()
		{
			COMUtils.ReleaseComRef(this._auManager);
			this._auManager = null;
		}
	}
}
