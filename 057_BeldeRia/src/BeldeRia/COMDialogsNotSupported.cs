/*
 * Completes the host dialog interface for classes that do not offer every way of showing. Each
 * listed member throws NotSupportedException, which a caller through COM receives as a failure
 * result. The one exception is a SetObjects that accepts and drops its input.
 */
using System;
using torlelio.interop;

namespace BeldeRia
{
	// The IModalWpfDialog members these dialogs lack: as in COMCheckForUpdatesDlg, a way of showing
	// that a dialog does not offer throws NotSupportedException.

	public partial class COMAboutDlg
	{
		/// <summary>
		/// GetObjects throws for any idx before assigning ppUnk, which C# allows for an out
		/// parameter when the method ends by throwing.
		/// </summary>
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

	public partial class COMAutoTradingActivateMessageDlg
	{
		public void GetObjects(uint idx, out object ppUnk) { throw new NotSupportedException(); }
		public void Show(long parent) { throw new NotSupportedException(); }
		public void Close(int result) { throw new NotSupportedException(); }
	}

	/// <summary>The notice takes no objects from the host.</summary>
	public partial class COMErrorSwitchDataServerModeMessageDlg
	{
		/// <summary>
		/// Any index and object are accepted and dropped, so the host can hand its objects over
		/// without error even though every other member here fails.
		/// </summary>
		public void SetObjects(uint idx, object ppUnk) { }
		public void GetObjects(uint idx, out object ppUnk) { throw new NotSupportedException(); }
		public void Show(long parent) { throw new NotSupportedException(); }
		public void Close(int result) { throw new NotSupportedException(); }
	}

	public partial class COMStrategyPropertiesWpfDlg
	{
		/// <summary>
		/// For the strategy properties and preferences dialogs, only the modeless Show and Close
		/// fail here.
		/// </summary>
		public void Show(long parent) { throw new NotSupportedException(); }
		public void Close(int result) { throw new NotSupportedException(); }
	}

	// The popups below are shown modeless (Show) only.

	public partial class CmdOnChartWnd
	{
		/// <summary>
		/// Only the modal entry fails; calling it raises an error rather than falling back to a
		/// modeless show.
		/// </summary>
		public long ShowModalDialog(long _hWnd) { throw new NotSupportedException(); }
	}

	public partial class DummyPopupWnd
	{
		public void GetObjects(uint idx, out object ppUnk) { throw new NotSupportedException(); }
		/// <summary>
		/// The dummy popup fails on both GetObjects and the modal show.
		/// </summary>
		public long ShowModalDialog(long _hWnd) { throw new NotSupportedException(); }
	}

	public partial class COMPreferenceOnlineWpfDlg
	{
		public void GetObjects(uint idx, out object ppUnk) { throw new NotSupportedException(); }
		public void Show(long parent) { throw new NotSupportedException(); }
		public void Close(int result) { throw new NotSupportedException(); }
	}

	public partial class COMPreferencesWpfDlg
	{
		public void Show(long parent) { throw new NotSupportedException(); }
		public void Close(int result) { throw new NotSupportedException(); }
	}
}
