/*
 * A view model for a window that switches between splash, authorization and license-management
 * pages. It owns an AutorizationVM and a LicenseManagerVM, gives both its DialogResult callback
 * and a shared IAUManager, and relays their IsWait and Title changes as its own. ViewModeType is
 * the single state behind the three IsView flags and Title, so its setter raises all of them.
 * SetAUManager releases the held COM manager before passing the new one to both children. Dispose
 * unhooks and disposes the children and then releases the manager.
 */
using torlelio.interop;
using BeldeRia.WELVIVIK.Autorization.ViewModel;
using BeldeRia.WELVIVIK.LicenseManager.ViewModel;
using BeldeRia.Properties;
using BrineLia;
using BrineLia.SimplesWPF;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Linq.Expressions;

namespace BeldeRia.WELVIVIK.ViewModel
{
    public class NPAVM : BaseViewModel
    {
        private ENPAViewModeType _viewModeType;
        private string _descriptionSplash = WELVIVIKResource.MsgLoadMC;
        private AutorizationVM _autorizatioModel;
        private LicenseManagerVM _licenseModel;

        /// <summary>
        /// When false, DialogResult switches back to the splash page instead of closing the window.
        /// </summary>
        private bool _isUserCloseWindow = true;

        #region Inherited properties
        public string DescriptionSplash
        {
            get { return _descriptionSplash; }
            set
            {
                _descriptionSplash = value;
                OnPropertyChanged(() => DescriptionSplash);
            }
        }
        #endregion

        #region Own  properties
        public ENPAViewModeType ViewModeType
        {
            get { return _viewModeType; }
            set
            {
                _viewModeType = value;
                OnPropertyChanged(() => ViewModeType);
                OnPropertyChanged(() => IsViewSplash);
                OnPropertyChanged(() => IsViewAutorize);
                OnPropertyChanged(() => IsViewLicenses);
                OnPropertyChanged(() => Title);
            }
        }

        public bool IsViewSplash
        {
            get { return ViewModeType == ENPAViewModeType.Splash; }
            // The assigned value is ignored: setting this flag to true or false both switch to
            // Splash. The same holds for the other two IsView setters.
            set { ViewModeType = ENPAViewModeType.Splash; }
        }

        public bool IsViewAutorize
        {
            get { return ViewModeType == ENPAViewModeType.Autorize; }
            set { ViewModeType = ENPAViewModeType.Autorize; }
        }

        public bool IsViewLicenses
        {
            get { return ViewModeType == ENPAViewModeType.Licenses; }
            set { ViewModeType = ENPAViewModeType.Licenses; }
        }

        public AutorizationVM AutorizatioModel
        {
            get { return _autorizatioModel; }
        }

        public LicenseManagerVM LicenseModel
        {
            get { return _licenseModel; }
        }

        public bool IsUserCloseWindow
        {
            get { return _isUserCloseWindow; }
            set { _isUserCloseWindow = value; }
        }
        #endregion

        #region Сalculated properties
        /// <summary>
        /// True while either child model is busy. Changes reach bindings through the two
        /// PropertyChanged relays below.
        /// </summary>
        public bool IsWait
        {
            get
            {
                // Если мы находимся в процессе выполнения какой-либо операции
                return _autorizatioModel.IsWait || _licenseModel.IsWait;
            }
        }

        public string Title
        {
            get 
            {
                // Splash and any other mode give an empty title.
                switch (ViewModeType)
                {
                    case ENPAViewModeType.Autorize: return AutorizatioModel.Title;
                    case ENPAViewModeType.Licenses: return LicenseModel.Title;
                    default: return "";
                }
            }
        }
        #endregion

        public NPAVM()
            : this(true, false, true)
        {
        }

        public NPAVM(bool isUserCloseWindow, bool isApplyProxyStart, bool isStartMC)
            : base(null)
        {
            _isUserCloseWindow = isUserCloseWindow;
            // _auManager is still null here, because it is only assigned in SetAUManager. Both
            // children receive the real manager through the call at the end of the constructor.
            _autorizatioModel = new AutorizationVM(DialogResult, _auManager, isApplyProxyStart, isStartMC);
            _autorizatioModel.PropertyChanged += _autorizatioModel_PropertyChanged;
            _licenseModel = new LicenseManagerVM(DialogResult, _auManager, false, false, true);
            _licenseModel.PropertyChanged += _licenseModel_PropertyChanged;
            // Initial setup passes no manager, with the demo flag on and the update flag off.
            SetAUManager(null, true, false);
        }

        private IAUManager _auManager;

        /// <summary>The manager the host hands in: its own licences, no update run.</summary>
        public void SetAUManager(IAUManager auManager)
        {
            SetAUManager(auManager, false, false);
        }

        public void SetAUManager(IAUManager auManager, bool isDemo, bool isUpdate)
        {
            if (_auManager != null)
            {
                // The old reference is released before it is overwritten, so each manager held is
                // released once, either here or in Dispose.
                COMUtils.ReleaseComRef(_auManager);
                _auManager = null;
            }
            _auManager = auManager;
            _autorizatioModel.SetAUManager(_auManager);
            _licenseModel.SetAUManager(_auManager, isDemo, isUpdate, true);
        }

        public void DialogResult(Window wnd, bool res)
        {
            // Setting DialogResult closes a window shown with ShowDialog. WPF throws for a window
            // not shown modally, and the catch then closes it directly.
            if(IsUserCloseWindow && wnd != null)
            {
                try
                {
                    wnd.DialogResult = res;
                }
                catch(Exception)
                {
                    wnd.Close();
                }
            }
            else
            {
                // With closing disabled or no window given, the dialog stays open and returns to
                // the splash page.
                ViewModeType = ENPAViewModeType.Splash;
            }
        }

        private void _autorizatioModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Names are compared through GetPropertyName on expressions, so renaming a child
            // property keeps this relay in step.
            if (e.PropertyName.Equals(GetPropertyName(() => _autorizatioModel.IsWait)))
            {
                OnPropertyChanged(() => IsWait);
            }
            else if (e.PropertyName.Equals(GetPropertyName(() => _autorizatioModel.Title)))
            {
                OnPropertyChanged(() => Title);
            }
        }

        private void _licenseModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(GetPropertyName(() => _licenseModel.IsWait)))
            {
                OnPropertyChanged(() => IsWait);
            }
            else if (e.PropertyName.Equals(GetPropertyName(() => _licenseModel.Title)))
            {
                OnPropertyChanged(() => Title);
            }
        }


        #region Commands
        public ICommand DialogCancelCommand
        {
            get
            {
                return new BaseCommand((x) =>
                {
                    // A parameter that is not a Window does nothing. A window is closed through
                    // DialogResult with a false result.
                    Window wnd = x as Window; 
                    if (wnd != null)
                    {
                        MessageBoxResult result = MessageBoxResult.Yes;
                        if (result == MessageBoxResult.Yes)
                        {
                            DialogResult(wnd, false);
                        }
                    }
                });
            }
        }
        #endregion

        public override void Dispose()
        {
            // Each child is unhooked before disposal, so changes raised while it disposes don't
            // reach this object after its field is nulled.
            _autorizatioModel.PropertyChanged -= _autorizatioModel_PropertyChanged;
            _autorizatioModel.Dispose();
            _autorizatioModel = null;
            _licenseModel.PropertyChanged -= _licenseModel_PropertyChanged;
            _licenseModel.Dispose();
            _licenseModel = null;

            if (_auManager != null)
            {
                COMUtils.ReleaseComRef(_auManager);
                _auManager = null;
            }
        }
    }
}
