/*
 * Runs the authorization step for a COM host through a WPF dialog. Slot 0 carries the IAUManager,
 * and slots 1 and 2 carry the apply-proxy and start flags for the view model. On the start path
 * ShowModalDialog may return without any window. Otherwise it shows the dialog and combines its
 * result with the logon wait. On success it marks logon as started.
 */
using System;
using System.Runtime.InteropServices;
using BeldeRia.WELVIVIK.Autorization.View;
using BeldeRia.WELVIVIK.Autorization.ViewModel;
using torlelio.interop;
using BugSlayerClientNET;
using System.Windows;

namespace BeldeRia
{
	[ComVisible(true)]
	[Guid("8d2b19e0-7838-412c-a8c1-5e9677e7d38d")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("BeldeRia.WELVIVIK.COMAutorizationDlg")]
	public partial class COMAutorizationDlg : IModalWpfDialog
	{
		private IAUManager _auManager;
		private bool _isApplyProxy;
		private bool _isStartMC; 

		public void SetObjects(uint idx, object ppUnk)
		{
			switch (idx)
			{
				case 0:
					this._auManager = (IAUManager)ppUnk;
					break;
				case 1:
					this._isApplyProxy = (bool)ppUnk;
					break;
				case 2:
					this._isStartMC = (bool)ppUnk;
					break;
			}
		}

		public long ShowModalDialog(int parent)
		{
			return this.ShowModalDialog((long)parent);
		}

		public long ShowModalDialog(long parent)
		{
			// When logon has already started and the start flag is set, success is returned before
			// any view model or window is created.
			if (_auManager.AULogon.IsStart && _isStartMC)
				return 1;
			BSClient.Activate();
			var autorizationVM = new AutorizationVM(this._auManager, this._isApplyProxy, _isStartMC);
			if (_isStartMC)
			{
				bool? resultStartMC = null;
				// The view model's initial JobStatus decides whether a window is needed. Success,
				// Thrown and Logout return 1 at once. ServerError and any other status leave
				// resultStartMC null, so control falls through to showing the dialog.
				switch (autorizationVM.JobStatus)
				{
					case EAUWaitStatus.AUWaitStatus_Success:
					case EAUWaitStatus.AUWaitStatus_Thrown:
					case EAUWaitStatus.AUWaitStatus_Logout:
						resultStartMC = true;
						break;
					case EAUWaitStatus.AUWaitStatus_ServerError:
						break;
				}
				if (resultStartMC != null)
				{
					autorizationVM.Dispose();
					return resultStartMC == true ? 1 : 0;
				}
			}

			var view = new AutorizationView(parent, this._isStartMC) { DataContext = autorizationVM };
			bool? result = view.ShowDialog();
			// Short-circuit: when the view went offline, AULogon.Wait() is never called. Otherwise
			// Wait must return exactly 1. For example, ShowDialog returning true with Wait
			// returning 0 gives 0.
			bool resultWait = autorizationVM.IsViewOffLine || this._auManager.AULogon.Wait() == 1;
			bool resultDialog = resultWait ? result == true : false;
			if (resultDialog)
				if (!this._auManager.AULogon.IsStart) 
					this._auManager.AULogon.IsStart = true;
			
			autorizationVM.Dispose();
			return resultDialog ? 1 : 0;
		}

		public void DisposeObjects()
		{
			BrineLia.COMUtils.ReleaseComRef(this._auManager);
			this._auManager = null;
		}
	}
}
