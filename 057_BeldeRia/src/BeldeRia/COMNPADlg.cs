/*
 * Wraps the NPA view and one NPAVM for COM hosts. The view model is created in the constructor and
 * lives until DisposeObjects, while each Show or ShowModalDialog builds a new window over it.
 * SetObjects sets the close flag, view mode, callback and IAUManager by slot, and GetObjects reads
 * back the view mode. Every ViewModeType change is forwarded to the host callback as an integer.
 */
using BeldeRia.WELVIVIK.View;
using torlelio.interop;
using System;
using System.Runtime.InteropServices;
using BugSlayerClientNET;

namespace BeldeRia
{
	[ComVisible(true)]
	[Guid("1c674263-e970-4607-b628-6b6e04fb5018")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("BeldeRia.WELVIVIK.COMNPADlg")]
	public class COMNPADlg : IModalWpfDialog
	{
		private WELVIVIKView _view;
		private BeldeRia.WELVIVIK.ViewModel.NPAVM _vm;
		private IWPFControlCallback _callBack;

		public COMNPADlg()
		{
			BSClient.Activate();
			this._vm = new BeldeRia.WELVIVIK.ViewModel.NPAVM();
			this._vm.PropertyChanged += this._vm_PropertyChanged;
		}

		public void SetObjects(uint idx, object ppUnk)
		{
			int viewMode;
			switch (idx)
			{
				case 0:
					this._vm.IsUserCloseWindow = (bool)ppUnk; break;
				case 1:
					viewMode = (int)ppUnk;
					// Only 0, 1 and 2 are accepted; any other value is ignored and the current
					// mode is kept.
					if ((viewMode >= 0) && (viewMode < 3))
					{
						this._vm.ViewModeType = (BeldeRia.WELVIVIK.ViewModel.ENPAViewModeType)viewMode;
					}
					break;
				case 2:
					// A callback already held is released before it is replaced, so repeated calls
					// do not keep extra COM references. An object that is not a callback leaves
					// the field null.
					if (this._callBack != null)
					{
						BrineLia.COMUtils.ReleaseComRef(this._callBack);
						this._callBack = null;
					}
					this._callBack = ppUnk as IWPFControlCallback;
					break;
				case 3:
					this._vm.SetAUManager((IAUManager)ppUnk);
					break;
			}
		}

		public void GetObjects(uint idx, out object ppUnk)
		{
			switch (idx)
			{
				case 0:
					ppUnk = (int)this._vm.ViewModeType;
					break;
				default:
					ppUnk = null;
					break;
			}
		}

		public void Show(int parent)
		{
			this.Show((long)parent);
		}

		public void Show(long parent)
		{
			BSClient.Activate();
			this._view = new WELVIVIKView(parent) { DataContext = this._vm };
			this._view.Show();
		}

		public long ShowModalDialog(int parent)
		{
			return this.ShowModalDialog((long)parent);
		}

		public long ShowModalDialog(long parent)
		{
			BSClient.Activate();
			this._view = new WELVIVIKView(parent) { DataContext = this._vm };
			var result = this._view.ShowDialog();
			return result == null || result == false ? 0 : 1;
		}
		public void Close(int result)
		{
		  // The parameter is ignored. IsUserCloseWindow is set first, and a window that was never
		  // created or is already closed is left alone.
		  this._vm.IsUserCloseWindow = true;
			if (this._view != null && this._view.IsClosed == false)
				this._view.Close();
		}

		private void _vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only ViewModeType changes are forwarded, and only while a callback is set.
			if (e.PropertyName.Equals("ViewModeType"))
				if (this._callBack != null)
					this._callBack.ProcessResult((int)this._vm.ViewModeType);
		}

		public void DisposeObjects()
		{
			if (this._callBack != null)
			{
				BrineLia.COMUtils.ReleaseComRef(this._callBack);
				this._callBack = null;
			}

			if (this._vm != null)
			{
				// The handler is detached before the view model is disposed, so the disposed model
				// no longer calls into this wrapper.
				this._vm.PropertyChanged -= this._vm_PropertyChanged;
				this._vm.Dispose();
				this._vm = null;
			}
			this._view = null;
		}
	}
}
