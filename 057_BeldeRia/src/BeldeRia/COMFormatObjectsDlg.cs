/*
 * Hosts the object-formatting dialog for a COM caller, which first supplies the start tab and four
 * formatting containers through SetObjects, then calls ShowModalDialog. While the dialog is open,
 * index 5 asks it to refresh its collection, and GetObjects index 0 returns its window handle.
 * DisposeObjects releases the four containers.
 */
using torlelio.interop;
using BeldeRia.FormatObjects.View;
using System;
using System.Runtime.InteropServices;
using BrineLia;
using BugSlayerClientNET;
using System.Windows;
using System.Windows.Interop;

namespace BeldeRia
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Guid("c967eb8d-3ad7-46fa-a6d3-c85b129cced2")]
	[ProgId("BeldeRia.FormatObjects.COMFormatObjectshDlg")]
	public class COMFormatObjectsDlg : IModalWpfDialog
	{
		private int _startTabIndex = 0;
		private IFormatObjectsContainer _instruments;
		private IFormatObjectsContainer _studies;
		private IFormatObjectsContainer _drawings;
		private IFormatObjectsContainer _signals;
		private FormatObjectsView _view;

		public COMFormatObjectsDlg()
		{
		}

		public void SetObjects(uint idx, object ppUnk)
		{
			switch (idx)
			{
				case 0:
					// The parameter must be a boxed Int32, or the unboxing cast throws.
					_startTabIndex = (int)ppUnk;
					break;

				case 1:
					_instruments = (IFormatObjectsContainer)ppUnk;
					break;

				case 2:
					_studies = (IFormatObjectsContainer)ppUnk;
					break;

				case 3:
					_drawings = (IFormatObjectsContainer)ppUnk;
					break;

				case 4:
					_signals = (IFormatObjectsContainer)ppUnk;
					break;

				case 5:
					// This only works while ShowModalDialog is running, because _view is null
					// before and after it.
					_view.VMContext.UpdateCollection();
					break;
			}
		}

		public void GetObjects(uint idx, out object ppUnk)
		{
			switch (idx)
			{
				case 0:
					// Gives the window handle as a boxed long, or a boxed int 0 when no dialog is
					// open.
					ppUnk = _view == null ? 0 : new WindowInteropHelper(_view).Handle.ToInt64();
					break;
				default:
					throw new NotSupportedException();
			}
		}

		public void Show(int parent)
		{
			Show((long)parent);
		}

		public void Show(long parent)
		{
			throw new NotSupportedException();
		}

		public long ShowModalDialog(int parent)
		{
			return ShowModalDialog((long)parent);
		}

		public long ShowModalDialog(long parent)
		{
			_view = new FormatObjectsView(parent, _startTabIndex, _instruments, _studies, _drawings, _signals);
			_view.ShowDialog();
			// Cleared after the dialog closes so that GetObjects index 0 goes back to returning 0.
			_view = null;
			return 1;
		}

		public void Close(int result)
		{
			throw new NotSupportedException();
		}

		public void DisposeObjects()
		{
			COMUtils.ReleaseComRef(_instruments);
			_instruments = null;

			COMUtils.ReleaseComRef(_studies);
			_studies = null;

			COMUtils.ReleaseComRef(_drawings);
			_drawings = null;

			COMUtils.ReleaseComRef(_signals);
			_signals = null;
		}
	}
}
