/*
 * Shows the strategy properties window modally for COM hosts. The starting tab and job type come
 * from SetObjects slots 0 and 1, and the selected tab is read back through GetObjects slot 0 after
 * the dialog closes. With a positive parent handle the window is owned by that parent and placed
 * by the parent's state. When the parent is minimized, the window is centered on the screen and
 * the parent is restored.
 */
using System;
using System.Runtime.InteropServices;
using BeldeRia.AutoTrading.View;
using BrineLia;
using System.Windows;
using BeldeRia.AutoTrading.ViewModel;
using BeldeRia.Preferences.EnumsType;

namespace BeldeRia
{
	[ComVisible(true)]
	[Guid("0e356187-824b-4b76-82e4-3e474d756b57")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("BeldeRia.AutoTrading.COMStrategyPropertiesWpfDlg")]
	public partial class COMStrategyPropertiesWpfDlg : torlelio.interop.IModalWpfDialog
	{
		private int _indextab;
        private EStrategyProperties _typeJob;
		public void SetObjects(uint idx, object ppUnk)
		{
			switch (idx)
			{
                case 0:
					this._indextab = (int)ppUnk;
					break;
                case 1:
					// The int from the host becomes EStrategyProperties without range checking.
					this._typeJob = (EStrategyProperties)(int)ppUnk;
					break;
			}
		}

        public void GetObjects(uint idx, out object ppUnk)
        {
            switch (idx)
            {
                case 0:
                    ppUnk = this._indextab;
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

        public long ShowModalDialog(int parent)
        {
            return this.ShowModalDialog((long)parent);
        }

        public long ShowModalDialog(long parent)
        {
			var view = new StrategyPropertiesView(this._typeJob, this._indextab);

            // A parent handle of 0 or less skips ownership and placement, leaving the view's own
            // startup settings.
            if (parent > 0) {
                UIHelper.SetWindowOwner(view, parent, true);
                view.ShowActivated = true;

                ShowWindowState currState = ShowWindowState.Minimized;
                // The initial Minimized value is always overwritten by the parent window's actual
                // placement state.
                currState = UIHelper.GetPlacement((IntPtr)parent).showWindowState;

                // A minimized owner has no visible area to center on, so the dialog centers on the
                // screen; otherwise it centers over the owner.
                if (currState == ShowWindowState.Minimized)
                    view.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                else
                    view.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                // A minimized owner is restored before the modal loop starts, so the
                // dialog appears over a visible owner.
                if (currState == ShowWindowState.Minimized) {
                    UIHelper.ShowWindowAsync((IntPtr)parent, (int)ActiveState.Restore);
                }
            }

            var result = view.ShowDialog();
            // The selected tab is stored whether the dialog was accepted or cancelled; the view's
            // DataContext must be a StrategyPropertiesDlgVM.
            this._indextab = (view.DataContext as StrategyPropertiesDlgVM).TabIndexSelected;

            return result == null || result == false ? 0 : 1;
        }

        public void DisposeObjects()
        {
        }
	}
}
