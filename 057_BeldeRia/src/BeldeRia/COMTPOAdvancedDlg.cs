using System.Runtime.InteropServices;
using BeldeRia.TPO.Interfaces;
using BeldeRia.TPO.View;
using BrineLia;
using IxteTo.GuidsDefinitions;
using torlelio.interop;

namespace BeldeRia
{
	/// <summary>
	/// The TPO settings dialog as the host calls it (ids from the GUIDS table); written from the
	/// dialog's use, as the host's other dialog interfaces.
	/// </summary>
	[ComVisible(true)]
	[Guid(GUIDS.ITPOAdvancedOptionsDialog_UUID)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ITPOAdvancedOptionsDialog
	{
		[DispId(1)]
		void SetObjects(uint idx, object ppUnk);

		[DispId(2)]
		long ShowModalDialog(long parent);

		[DispId(3)]
		void DisposeObjects();
	}

	/// <summary>
	/// The TPO settings of a chart: slot 0 is the chart's ITPOAdvancedSettings. OK has the view
	/// push the edited settings to the chart.
	/// </summary>
	[ComVisible(true)]
	[Guid(GUIDS.CTPOAdvancedDlgImpl_CLSID)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("BeldeRia.TPO.COMTPOAdvancedDlg")]
	public class COMTPOAdvancedDlg : ITPOAdvancedOptionsDialog, ICOMUpdate
	{
		private ITPOAdvancedSettings _settings;

		/// <summary>Called after the settings are pushed on OK, where a managed owner sets it.</summary>
		[ComVisible(false)]
		public UpdateData UpdateDataAction { get; set; }

		public void SetObjects(uint idx, object ppUnk)
		{
			switch (idx)
			{
				case 0:
					_settings = (ITPOAdvancedSettings)ppUnk;
					break;
			}
		}

		/// <summary>1 when the settings were applied (OK), else 0.</summary>
		public long ShowModalDialog(long parent)
		{
			// The view's model releases the settings when the window closes.
			var settings = _settings;
			_settings = null;
			var view = new TPOAdvancedView(ref settings, this);
			UIHelper.SetWindowOwner(view, parent, true);
			return view.ShowDialog() == true ? 1 : 0;
		}

		public void DisposeObjects()
		{
			COMUtils.ReleaseComRef(ref _settings);
			UpdateDataAction = null;
		}
	}
}
