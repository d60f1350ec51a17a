/*
 * Hosts the directories preferences control in the WPF host control base class. A fresh
 * DirectoriesVM is created for each view and also stored in the base's context field.
 */
using System.Runtime.InteropServices;
using BeldeRia.Directories.ViewElements;
using BeldeRia.Directories.ViewModel;
using System.Windows.Controls;

namespace BeldeRia
{
	[ComVisible(true)]
	[Guid("44690669-C528-45B1-9EA9-80D6E4612240")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("BeldeRia.PreferencesDirectories.COMPrefDirectoriesDlg")]
	public class COMPreferencesDirectoriesDlg: WPFHosting.CWPFHostControl
	{
		protected override Control GetView()
		{
			var vm = new DirectoriesVM();

			context = vm;

			return new DirectoriesCtrl(m_parent)
			{
				DataContext = vm
			};
		}	

		public override int Close(int apply)
		{
			// An apply value of 0 runs the view model's OnCancel before the base close, but only
			// when the view's DataContext is a DirectoriesVM.
			if (apply == 0)
			{
				var vm = customView.DataContext as DirectoriesVM;
				if (vm != null)
					vm.OnCancel();
			}

			return base.Close(apply);
		}
	}
}
