/*
 * Shows a popup list of chart resolutions at a screen point and reports the user's outcome through
 * a COM callback. Before Show, the caller sends the following through SetObjects: index 0 with X
 * (which also clears the list), index 1 with Y, index 2 with the callback, any index above 3 with
 * each resolution string, and index 3 to mark the last added string as selected. Show builds the
 * view model and popup, and the popup's Closing handler reports to the callback.
 */
using ResourcesManaged.Controls;
using ResourcesManaged.Model;
using ResourcesManaged.ViewModel;
using torlelio.interop;
using BrineLia.SimplesWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using VisualLibrary.Converters;

namespace BeldeRia
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("7DE64675-EB1D-4C57-A07E-1D8CD676CD0E")]
	public class QuickResolutionsChoiseDlg : IModalWpfDialog
	{
		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr SetFocus(IntPtr hWnd);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern IntPtr SetActiveWindow(IntPtr hWnd);

		/// <summary>
		/// These strings are sent to the callback. The first two report a cleared recent list, and
		/// the third asks the caller to take focus back.
		/// </summary>
		private const String CleanRecentList = "Clean";
		private const String CleanRecentList2 = "CleanNotFill";
		private const String ReturnFocusCmd = "Focus";

		private IWPFControlCallback ResultsCallback;

		internal List<Resolution> Resolutions = new List<Resolution>();

		internal Resolution Selected;
		internal System.Drawing.Point m_position = new System.Drawing.Point(0, 0);
		internal PopupWindow m_popup = null;
		internal volatile bool m_activated = false;

		public void SetObjects(uint idx, object objParam)
		{
			if (idx == 0)
			{
				// Index 0 starts a new batch, so it has to come before the resolutions are added.
				Resolutions.Clear();
				m_position.X = (int)objParam;
			}
			else if (idx == 1)
			{
				m_position.Y = (int)objParam;
			}
			else if (idx == 2)
				ResultsCallback = (IWPFControlCallback)objParam;
			else if (idx == 3)
				Selected = Resolutions.Last();
			else
			{
				String resolution = (string)objParam;
				Resolutions.Add(new Resolution(resolution));
			}
		}

		public void GetObjects(uint Idx, out object ppUnk)
		{
			throw new NotSupportedException();
		}

		public long ShowModalDialog(int _hWnd)
		{
			return ShowModalDialog((long)_hWnd);
		}

		public long ShowModalDialog(long _hWnd)
		{
			throw new NotSupportedException();
		}

		public void Show(int _hWnd)
		{
			Show((long)_hWnd);
		}

		public void Show(long _hWnd)
		{
			MResolutionsVM vm = new MResolutionsVM(false, false, Resolutions.ToArray(), 10, Selected);
			// The list is cleared after being copied into the view model, so the next batch starts
			// empty.
			Resolutions.Clear();
			MResolutionsControl _resCntrl = new MResolutionsControl()
			{ 
				DataContext = vm, 
				Background = SystemColors.ControlBrush, 
				BorderBrush = SystemColors.ActiveBorderBrush,
				BorderThickness = (Thickness)new ThicknessSizeByDPIAwareConverter().Convert(new Thickness(1), typeof(Thickness), null, System.Globalization.CultureInfo.CurrentCulture)
			};

			m_popup = new PopupWindow(_resCntrl, false, SizeToContent.WidthAndHeight);
			// Deactivated only closes the popup after it has been activated, so losing focus
			// before the first activation does not close it.
			m_popup.Activated += (_1, _2) => {
				m_activated = true;
				_resCntrl.recentCtrl.Focus();
			};
			m_popup.Deactivated += (_1, _2) => {
				if (m_activated)
				{
					m_activated = false;
					// The popup is left open when the user has already chosen a resolution.
					if (!vm.ResolutionChoosed)
						m_popup.Close();
				}
			};
			m_popup.KeyDown += (_1, _2) =>
			{
				if (_2.Key == Key.Escape)
				{
					m_activated = false;
					m_popup.Close();
				}
			};
			m_popup.Closing += (_1, _2) =>
			{
				// The callback order is the clean message first ("CleanNotFill" if a resolution
				// was also chosen), then either the chosen resolution as text or "Focus". Closing
				// by any route, including Escape and Close, reports this way.
				var _b = vm.ResolutionChoosed; 

				if (vm.ResolutionsCleaned)
					ResultsCallback.ProcessResultEx(_b ? CleanRecentList2 : CleanRecentList);

				if (_b)
					ResultsCallback.ProcessResultEx(vm.SelectedResolution + "");
				else
					ResultsCallback.ProcessResultEx(ReturnFocusCmd);
			};

			vm.Window = m_popup;
			m_popup.Show();
			// The position is applied after Show.
			m_popup.SetPosition(m_position);
		}

		public void Close(int result)
		{
			if (m_popup != null)
				m_popup.Close();
		}

		public void DisposeObjects()
		{
			if (ResultsCallback != null)
			{
				// Releases the callback, which the Closing handler needs, so a popup closed after
				// this no longer has it.
				BrineLia.COMUtils.ReleaseComRef(ResultsCallback);
				ResultsCallback = null;
			}
		}
	}
}
