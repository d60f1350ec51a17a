/*
 * Presents the preferences window modally for COM hosts. Slot 0 sets the starting tab and slot 1
 * the preferences job, and both go to the view's constructor. After the dialog closes, the tab
 * selected in its PreferencesVM is written back to _indextab. GetObjects slot 0 then returns it,
 * so a later call can open on the same tab.
 */
using System.Runtime.InteropServices;
using BeldeRia.Preferences.EnumsType;
using BeldeRia.Preferences.View;
using BeldeRia.Preferences.ViewModel;

namespace BeldeRia
{
    [ComVisible(true)]
    [Guid("e82ba442-136b-48d6-b797-5f36c476d74e")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("BeldeRia.Preferences.COMPreferencesWpfDlg")]
    public partial class COMPreferencesWpfDlg : torlelio.interop.IModalWpfDialog
    {
        private int _indextab;
        private EPreferencesJob _prefJob;

        public void SetObjects(uint idx, object ppUnk)
        {
            switch (idx)
            {
                case 0:
                    this._indextab = (int)ppUnk;
                    break;
                case 1:
                    // The host sends an int, which is converted to EPreferencesJob without any
                    // range check.
                    this._prefJob = (EPreferencesJob)(int)ppUnk;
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
            var view = new PreferencesView(this._prefJob, this._indextab);
            BrineLia.UIHelper.SetWindowOwner(view, parent,true);
            var result = view.ShowDialog();
            // This expects the view's DataContext to be a PreferencesVM. The tab is read even when
            // the dialog was cancelled, so the last visible tab is kept in both cases.
            this._indextab = (view.DataContext as PreferencesVM).TabIndexSelected;
            return result == null || result == false ? 0 : 1;
        }

        public void DisposeObjects()
        {
        }
    }
}
