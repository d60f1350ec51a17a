using System;
using torlelio.interop;

namespace BeldeRia
{
	// The IModalWpfDialog members these modal-only dialogs lack: as in COMCheckForUpdatesDlg, only
	// SetObjects, ShowModalDialog and DisposeObjects are supported.

	public partial class COMAboutDlg
	{
		public void GetObjects(uint idx, out object ppUnk) { throw new NotSupportedException(); }
		public void Show(long parent) { throw new NotSupportedException(); }
		public void Close(int result) { throw new NotSupportedException(); }
	}

	public partial class COMAutorizationDlg
	{
		public void GetObjects(uint idx, out object ppUnk) { throw new NotSupportedException(); }
		public void Show(long parent) { throw new NotSupportedException(); }
		public void Close(int result) { throw new NotSupportedException(); }
	}

	public partial class COMLicenseManagerDlg
	{
		public void GetObjects(uint idx, out object ppUnk) { throw new NotSupportedException(); }
		public void Show(long parent) { throw new NotSupportedException(); }
		public void Close(int result) { throw new NotSupportedException(); }
	}
}
