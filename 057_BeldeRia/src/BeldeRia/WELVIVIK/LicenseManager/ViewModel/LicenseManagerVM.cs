/*
 * Loads licenses from an IAUManager into LicenseVM objects and exposes them, with selection,
 * purchase and unsubscribe commands, to a license-manager dialog. SetAUManager reads the trial
 * flag, feature list, active code and each license with its feature ids, either on a background
 * task that routes every manager call through syncContext or inline, and with no manager in demo
 * mode it builds sample data instead. PostInitLicenses and License_PropertyChanged keep at most
 * one license selected, and Apply writes the selected active license code to the registry and to
 * the manager. The purchase command polls the manager every 10 seconds until a new license shows
 * up, and the unsubscribe command mails a request through Mailer. Dispose detaches the handlers
 * and drops the manager, which also ends pending background work and the purchase poller.
 */
using BeldeRia.WELVIVIK.Helpers;
using BeldeRia.WELVIVIK.LicenseManager.ViewElements;
using BeldeRia.Properties;
using ProductPathInfo;
using BrineLia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using WPFControls;
using torlelio.interop;

namespace BeldeRia.WELVIVIK.LicenseManager.ViewModel
{
    /// <summary>
    /// View model behind the license dialog; it owns the COM manager reference until it is replaced
    /// in SetAUManager or dropped in Dispose.
    /// </summary>
    public class LicenseManagerVM : BaseViewModel
    {
        /// <summary>
        /// Static, so it is shared by every instance; UnsubscribeCommand appends the code of each
        /// license whose unsubscribe request was sent, and nothing here removes entries, so sending
        /// twice adds the code twice.
        /// </summary>
        public static List<string> UnsubscribeCodes = new List<string>();

        /// <summary>
        /// Defaults to true; when it is false, NewLicenseCommand selects a newly bought active
        /// license automatically.
        /// </summary>
        private bool _asManager = true;
        private bool _isWait;
        private bool _isRememberSelectedLicense;
        /// <summary>
        /// Held manager; SetAUManager releases the previous one before storing a new one, and
        /// Dispose(true) releases it at the end.
        /// </summary>
        private IAUManager _auManager = null;

        /// <summary>
        /// Backed by the registry value under "MC", with no cached copy, so every get reads the
        /// registry again; result starts empty, so the getter returns "" unless ReadRegistryString
        /// assigns it. It is the fallback when the manager reports no active code, and Apply writes
        /// it. The setter raises no change notification.
        /// </summary>
        public string ActiveLicenseCode
        {
            get
            {
                string result = "";
                RegHelpers.ReadRegistryString("MC", "ActiveLicenseCode", ref result, null);
                return result;
            }
            set
            {
                RegHelpers.SaveRegistryString("MC", "ActiveLicenseCode", value);
            }
        }

        public bool AsManager
        {
            get
            {
                return _asManager;
            }
            set
            {
                _asManager = value;
                OnPropertyChanged(() => AsManager);
            }
        }

        public bool IsWait
        {
            get { return _isWait; }
            set
            {
                _isWait = value;
                OnPropertyChanged(() => IsWait);
            }
        }

        /// <summary>
        /// Index 0 is the "use current license" text formatted with the product name and index 1 is
        /// "show manager on start"; SelectedIndexRememberLicense and CmbLicenseToolTip depend on
        /// this exact order.
        /// </summary>
        private string[] _rememberItems = new string[]{
            string.Format(Properties.WELVIVIKResource.CmbUseCurrentLicense, ProductPathInfo.ProductPathInfo.ProductName)
                                        , Properties.WELVIVIKResource.CmbShowLicenseManagerOnStart};

        public string[] RememberItems
        {
            get { return _rememberItems; }
        }

        /// <summary>
        /// Builds a new upper-cased sequence on every read and does not cache it.
        /// </summary>
        public IEnumerable<string> RememberItemsUpper
        {
            get { return _rememberItems.Select(s => s.ToUpperInvariant()); }
        }

        /// <summary>
        /// The setter also raises CmbLicenseToolTip and SelectedIndexRememberLicense, because both
        /// are derived from this flag.
        /// </summary>
        public bool IsRememberSelectedLicense
        {
            get { return _isRememberSelectedLicense; }
            set
            {
                _isRememberSelectedLicense = value;
                OnPropertyChanged(() => IsRememberSelectedLicense);
                OnPropertyChanged(() => CmbLicenseToolTip);
                OnPropertyChanged(() => SelectedIndexRememberLicense);
            }
        }

        /// <summary>
        /// Maps true to 0 and false to 1; in the setter only 0 means true, so 1 or any other value,
        /// such as -1, sets false.
        /// </summary>
        public int SelectedIndexRememberLicense
        {
            get { return IsRememberSelectedLicense ? 0 : 1; }
            set { IsRememberSelectedLicense = value == 0; }
        }

        public ObservableCollection<LicenseVM> Licenses { get; set; }

        /// <summary>
        /// Puts active licenses first; OrderByDescending is a stable sort, so order within each
        /// group is kept, e.g. [inactive A, active B, active C] becomes [B, C, A]. It returns null
        /// while Licenses has not been created.
        /// </summary>
        public IEnumerable<LicenseVM> LicensesView
        {
            get { return Licenses == null ? null : Licenses.OrderByDescending(l => l.IsActive); }
        }

        /// <summary>
        /// Returns the first selected license or null; the selection handlers normally leave at
        /// most one selected.
        /// </summary>
        public LicenseVM SelectedLicense
        {
            get
            {
                return Licenses.FirstOrDefault(s => s.IsSelected);
            }
        }

        /// <summary>
        /// Replaces the manager and loads the licenses from it. With isAsync the load runs on a new
        /// Task and returns at once, and every manager call goes through syncContext.Send;
        /// otherwise everything runs inline on the caller's thread. isUpdate refreshes the
        /// manager's data first, and isDemo only matters when auManager is null.
        /// </summary>
        public void SetAUManager(IAUManager auManager, bool isDemo, bool isUpdate, bool isAsync = true)
        {
            // The previous COM reference is released before it is overwritten, so switching
            // managers does not leak it.
            if (_auManager != null)
            {
                _auManager.ReleaseComRef();
                _auManager = null;
            }
            _auManager = auManager;
            // Whole load sequence: collect into local lists, fix the selection, then publish to
            // Licenses and raise the derived notifications.
            Action initAction = () =>
                                {
                                    // Busy flag for the view; it is cleared after the licenses are
                                    // published.
                                    IsAwaitLoadState = true;

                                    if (isAsync)
                                    {
                                        // On the async path the load waits 200 ms before it
                                        // touches the manager.
                                        Thread.Sleep(200);
                                    }

                                    // Licenses are built in a local list and only swapped into the
                                    // bound collection by syncApplyAction.
                                    List<LicenseVM> licenses = new List<LicenseVM>();
                                    string activeLicenseCode = "";

                                    List<SFeature> features = new List<SFeature>();
                                    // Reads everything from the manager; on the async path it only
                                    // runs inside syncContext.Send, and only while _auManager is
                                    // still set.
                                    Action syncInitAction = () =>
                                                            {
                                                                _isTrialEnabled = _auManager.AULicenses.TrialEnabled;

                                                                int countF = _auManager.AULicenses.FeatureCount;
                                                                for (int i = 0; i < countF; i++)
                                                                {
                                                                    features.Add(_auManager.AULicenses.GetFeature(i));
                                                                }
                                                                // Kept in a field because NewLicenseCommand builds
                                                                // feature tuples for licenses added later from the
                                                                // same list.
                                                                _features = features.ToArray();

                                                                activeLicenseCode = _auManager.AULicenses.ActiveLicenseCode;
                                                                // When the manager has no active code, the registry
                                                                // value is used, so a choice saved earlier by Apply
                                                                // still marks a license active.
                                                                if (string.IsNullOrWhiteSpace(activeLicenseCode))
                                                                {
                                                                    activeLicenseCode = ActiveLicenseCode;
                                                                }

                                                                int count = _auManager.AULicenses.Count;
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                    SLicense license = _auManager.AULicenses.GetLicense(i);
                                                                    int[] idFeatures = _auManager.AULicenses.GetLicenseFeatures(license.Code);
                                                                    // A null feature list is treated as empty, so the
                                                                    // Contains checks below give false instead of
                                                                    // failing.
                                                                    if (idFeatures == null)
                                                                    {
                                                                        idFeatures = new int[] { };
                                                                    }
                                                                    // Integer flags become booleans by comparing them
                                                                    // with 1, greater than 0 or 0, and dates are built
                                                                    // with new DateTime(long), i.e. as ticks. Each
                                                                    // license gets one tuple per known feature flagged
                                                                    // by whether it owns it; features 1 to 4 with
                                                                    // idFeatures {1, 3} give true, false, true, false.
                                                                    licenses.Add(new LicenseVM(this, license.PurchaseId, license.Code, ProductPathInfo.ProductPathInfo.ProductName,
                                                                        license.IsLifeTime == 1, new DateTime(license.CreationDate),
                                                                        license.IsTrial == 1, license.WillContinue > 0, (int)license.Qty, string.Equals(license.Code, activeLicenseCode),
                                                                        license.Description,
                                                                        _features.Select(f => new Tuple<FeatureVM, bool>(new FeatureVM(f), idFeatures.Contains((int)f.ID))).ToArray(),
                                                                        new DateTime(license.ExpirationDate), new DateTime(license.TrialExpirationDate), license.IsExpired == 0));
                                                                }

                                                                // Read last, through the property setter, so the
                                                                // remember notifications are raised too.
                                                                IsRememberSelectedLicense = _auManager.AULicenses.RememberLicense;
                                                            };
                                    // With no manager and no demo flag, both branches are skipped
                                    // and an empty list is published, which Error then reports as
                                    // no licenses.
                                    if (_auManager != null)
                                    {
                                        if (isAsync)
                                        {
                                            // Asynchronous refresh: StartUpdate starts it, then
                                            // the loop below polls WaitUpdate.
                                            if (isUpdate)
                                            {
                                                syncContext.Send((s) =>
                                                {
                                                    if (_auManager != null)
                                                    {
                                                        _auManager.AULicenses.StartUpdate();
                                                    }
                                                }, null);

                                                EAULicensesUpdateState state = EAULicensesUpdateState.AULicensesUpdateState_Pending;
                                                // Polls every 500 ms until the state is no longer
                                                // Pending; if _auManager is cleared meanwhile, e.g.
                                                // by Dispose, the state is set to UpdateFailed so
                                                // the loop still ends.
                                                while (state == EAULicensesUpdateState.AULicensesUpdateState_Pending)
                                                {
                                                    Thread.Sleep(500);
                                                    syncContext.Send((s) =>
                                                    {
                                                        if (_auManager != null)
                                                        {
                                                            state = (EAULicensesUpdateState)_auManager.AULicenses.WaitUpdate();
                                                        }
                                                        else
                                                        {
                                                            state = EAULicensesUpdateState.AULicensesUpdateState_UpdateFailed;
                                                        }
                                                    }, null);
                                                }
                                            }

                                            // Loads after the refresh, even when it failed; if the
                                            // manager has been cleared by then, nothing is read
                                            // and an empty list is published.
                                            syncContext.Send((s) =>
                                            {
                                                if (_auManager != null)
                                                {
                                                    syncInitAction();
                                                }
                                            }, null);
                                        }
                                        else
                                        {
                                            // The synchronous path uses the blocking Update
                                            // instead of the Start/Wait polling.
                                            if (isUpdate)
                                                _auManager.AULicenses.Update();

                                            syncInitAction();
                                        }
                                    }
                                    else if (isDemo)
                                    {
                                        // Demo data: four features and five sample licenses with
                                        // fixed feature sets and dates relative to now; the active
                                        // one is the license whose code "1" to "5" matches the
                                        // registry value.
                                        _features = new[] {
                                            new SFeature(){ ID = 1, Name = "Фича 1", Description = "Супер пупер фича №1"},
                                            new SFeature(){ ID = 2, Name = "Фича 2", Description = "Супер пупер фича №2"},
                                            new SFeature(){ ID = 3, Name = "Фича 3", Description = "Супер пупер фича №3"},
                                            new SFeature(){ ID = 4, Name = "Фича 4", Description = "Супер пупер фича №4"} };

                                        activeLicenseCode = ActiveLicenseCode;

                                        licenses.Add(new LicenseVM(this, "", "1", "BraraVex", false, DateTime.Now.AddDays(-10),
                                            false, true, 2, string.Equals(activeLicenseCode, "1"), "Описание лицензии",
                                            _features.Select(f => new Tuple<FeatureVM, bool>(new FeatureVM(f), new[] { 1, 3 }.Contains((int)f.ID))).ToArray(),
                                            DateTime.Now.AddDays(20), DateTime.Now, true));
                                        licenses.Add(new LicenseVM(this, "", "2", "BraraVex .NET", false, DateTime.Now.AddMonths(-6),
                                            true, false, 1, string.Equals(activeLicenseCode, "2"), "Описание лицензии",
                                            _features.Select(f => new Tuple<FeatureVM, bool>(new FeatureVM(f), new[] { 2, 4 }.Contains((int)f.ID))).ToArray(),
                                            DateTime.Now.AddDays(60), DateTime.Now.AddDays(5), true));

                                        licenses.Add(new LicenseVM(this, "TEST_PurchaseId", "3", "BraraVex Professional", true, DateTime.Now.AddYears(-2),
                                            false, true, 5, string.Equals(activeLicenseCode, "3"), "Очень длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии длинное описание лицензии",
                                            _features.Select(f => new Tuple<FeatureVM, bool>(new FeatureVM(f), new[] { 2 }.Contains((int)f.ID))).ToArray(),
                                            DateTime.Now, DateTime.Now, true));

                                        licenses.Add(new LicenseVM(this, "", "4", "BraraVex", false, DateTime.Now.AddMonths(-6),
                                            true, false, 1, string.Equals(activeLicenseCode, "4"), "Описание лицензии",
                                            _features.Select(f => new Tuple<FeatureVM, bool>(new FeatureVM(f), new[] { 1, 2, 3, 4 }.Contains((int)f.ID))).ToArray(),
                                            DateTime.Now.AddMonths(-5), DateTime.Now, false));

                                        licenses.Add(new LicenseVM(this, "TEST_PurchaseId", "5", "BraraVex .NET", false, DateTime.Now.AddDays(-10),
                                           false, true, 1, string.Equals(activeLicenseCode, "5"), "Описание лицензии",
                                           _features.Select(f => new Tuple<FeatureVM, bool>(new FeatureVM(f), new int[] { }.Contains((int)f.ID))).ToArray(),
                                           DateTime.Now.AddDays(80), DateTime.Now, true));
                                    }
                                    
                                    // The selection is fixed on the local list before it is
                                    // published, so the view never sees an unselected state.
                                    PostInitLicenses(licenses);

                                    // Reuses the existing collection so existing bindings keep it;
                                    // the CollectionChanged handler is detached during Clear and
                                    // Add so the derived notifications are not raised for each
                                    // item, then it is attached again.
                                    Action syncApplyAction = () =>
                                                             {
                                                                 if (Licenses != null)
                                                                 {
                                                                     Licenses.CollectionChanged -= Licenses_CollectionChanged;
                                                                     Licenses.Clear();
                                                                 }
                                                                 else
                                                                 {
                                                                     Licenses = new ObservableCollection<LicenseVM>();
                                                                 }

                                                                 foreach (LicenseVM license in licenses)
                                                                 {
                                                                     Licenses.Add(license);
                                                                 }

                                                                 Licenses.CollectionChanged += Licenses_CollectionChanged;
                                                             };
                                    // Publishing goes through syncContext on the async path
                                    // because Licenses is bound to the view.
                                    if (isAsync)
                                    {
                                        syncContext.Send((s) =>
                                        {
                                            syncApplyAction();
                                        }, null);
                                    }
                                    else
                                    {
                                        syncApplyAction();
                                    }

                                    // Raised once after publishing, since the handler was detached
                                    // during the refill; note that LogonStatus, IsNoConnection,
                                    // Error and IsError each call AULogon.Wait when read.
                                    IsAwaitLoadState = false;

                                    OnPropertyChanged(() => LicensesView);
                                    OnPropertyChanged(() => IsViewRemember);
                                    OnPropertyChanged(() => IsNoConnection);
                                    OnPropertyChanged(() => LogonStatus);
                                    OnPropertyChanged(() => Error);
                                    OnPropertyChanged(() => IsError);
                                };

            // With the async path the constructor returns before loading ends, so Licenses can
            // still be null when the dialog first binds.
            if (isAsync)
            {
                new Task(initAction).Start();
            }
            else
            {
                initAction();
            }
        }

        /// <summary>
        /// Fixes the selection before publishing. Handlers are detached first so that re-running
        /// adds no duplicate subscriptions and the selection changes below do not trigger the
        /// exclusivity handler. If no license is both selected and active, all are deselected and
        /// the first active one is selected; e.g. selected-but-inactive A with active B and C ends
        /// with only B selected, and with no active license nothing stays selected.
        /// </summary>
        private void PostInitLicenses(IEnumerable<LicenseVM> licenses)
        {
            if (licenses != null)
            {
                licenses.ForEach(l => l.PropertyChanged -= License_PropertyChanged);

                // Выбор лицензии
                if (!licenses.Any(l => l.IsSelected && l.IsActive))
                {
                    var firstActiveLicense = licenses.FirstOrDefault(l => l.IsActive);
                    licenses.ForEach(l => l.IsSelected = false);

                    if (firstActiveLicense != null)
                    {
                        firstActiveLicense.IsSelected = true;
                    }
                }

                // Handlers are attached again so later user selection stays exclusive.
                licenses.ForEach(l => l.PropertyChanged += License_PropertyChanged);
            }
        }

        /// <summary>
        /// Commits the dialog: the code of the selected active license goes to the registry, and
        /// changed settings go to the manager.
        /// </summary>
        public void Apply()
        {
            var activeLicense = Licenses.FirstOrDefault(l => l.IsSelected && l.IsActive);
            // An empty code is stored when no selected license is also active.
            string activeLicenseCode = activeLicense == null ? "" : activeLicense.LicenseCode;
            ActiveLicenseCode = activeLicenseCode;

            if (_auManager != null)
            {
                // Tracks whether any manager setting was changed, so AULicenses.Apply runs only
                // when needed.
                bool isMode = false;
                if (_auManager.AULicenses.RememberLicense != IsRememberSelectedLicense)
                {
                    // A failure while setting the value is swallowed and leaves isMode unchanged,
                    // so a failed write alone does not trigger Apply.
                    try
                    {
                        _auManager.AULicenses.RememberLicense = IsRememberSelectedLicense;
                        isMode = true;
                    }
                    catch (Exception)
                    {
                    }
                }


                // Ordinal comparison; only a different code is written back to the manager.
                if (!string.Equals(_auManager.AULicenses.ActiveLicenseCode, activeLicenseCode))
                {
                    try
                    {
                        _auManager.AULicenses.ActiveLicenseCode = activeLicenseCode;
                        isMode = true;
                    }
                    catch (Exception)
                    {
                    }
                }

                if (isMode)
                {
                    _auManager.AULicenses.Apply();
                }
            }
        }

        #region PropertyChanged Collection
        /// <summary>
        /// Any change to the collection can change the derived error, view and remember properties,
        /// so all of them are raised.
        /// </summary>
        private void Licenses_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(() => IsNoConnection);
            OnPropertyChanged(() => IsError);
            OnPropertyChanged(() => Error);
            OnPropertyChanged(() => LicensesView);
            OnPropertyChanged(() => IsViewRemember);
        }

        /// <summary>
        /// Keeps the selection exclusive: when a license becomes selected, every other selected
        /// license is deselected.
        /// </summary>
        private void License_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var license = sender as LicenseVM;
            if (license != null)
            {
                // Only reacts to IsSelected changes; deselection leaves the other licenses as they
                // are.
                if (e.PropertyName.Equals(Notify.GetPropertyName(() => license.IsSelected)))
                {
                    if (license.IsSelected)
                    {
                        foreach (LicenseVM item in Licenses)
                        {
                            if (item != license && item.IsSelected)
                            {
                                item.IsSelected = false;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each get builds a new command. It is ignored while IsWait or IsLockCommands is set, and
        /// the parameter must be the Window. Apply runs first, then the dialog closes with true,
        /// either through DialogResult or through the DialogResultExt callback when one was given.
        /// </summary>
        public ICommand DialogOKCommand
        {
            get
            {
                return new BaseCommand((x) =>
                {
                    if (IsWait
                        || IsLockCommands)
                    {
                        return;
                    }

                    var wnd = x as Window;
                    if (wnd != null)
                    {
                        if (DialogResultExt == null)
                        {
                            Apply();
                            wnd.DialogResult = true;
                        }
                        else
                        {
                            Apply();
                            DialogResultExt(wnd, true);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Same guards as OK but without Apply, so nothing is written; it closes the window or
        /// reports false through DialogResultExt.
        /// </summary>
        public ICommand DialogCancelCommand
        {
            get
            {
                return new BaseCommand((x) =>
                {
                    if (IsWait
                        || IsLockCommands)
                    {
                        return;
                    }

                    var wnd = x as Window;
                    if (wnd != null)
                    {
                        if (DialogResultExt == null)
                        {
                            wnd.Close();
                        }
                        else
                        {
                            DialogResultExt(wnd, false);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Cancels the purchase view; unlike OK and Cancel it ignores IsWait. With IsCancelPayOut
        /// it cancels the whole dialog instead.
        /// </summary>
        public ICommand DialogCancelPayCommand
        {
            get
            {
                return new BaseCommand((x) =>
                {
                    if (IsLockCommands)
                    {
                        return;
                    }

                    if (IsCancelPayOut)
                    {
                        DialogCancelCommand.Execute(x);
                    }
                    else
                    {
                        var wnd = x as Window;
                        if (wnd != null)
                        {
                            // Defaults to Yes, so when no purchase is in progress the reset below
                            // happens without asking.
                            MessageBoxResult result = MessageBoxResult.Yes; ;
                            if (IsPayLicense)
                            {
                                // The question text depends on whether authorization is awaited,
                                // and either text is formatted with the product name.
                                result = MessageBox.Show(wnd, string.Format(this.IsAwaitAutorization ? Properties.WELVIVIKResource.MsgPayCancelAutorization : Properties.WELVIVIKResource.MsgPayCancelNewLicense,
                                    ProductPathInfo.ProductPathInfo.ProductName), ProductPathInfo.ProductPathInfo.ProductName,
                                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                            }
                            if (result == MessageBoxResult.Yes)
                            {
                                LicensePayUri = "";
                                IsPayLicense = false;
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Purchase page address bound to the view; empty when no purchase is running.
        /// </summary>
        private string _licensePayUri = "";

        public string LicensePayUri
        {
            get { return _licensePayUri; }
            set
            {
                _licensePayUri = value;
                OnPropertyChanged(() => LicensePayUri);
            }
        }

        private bool _isPayLicense;
        private bool _isCancelPayOut;
        private bool _isSuccessPayOut;
        private bool _isAwaitAutorization;
        private bool _isLockCommands;
        private bool _isStartAutoPayLicense;
        private bool _isAwaitLoadState;

        /// <summary>
        /// Also the stop condition of the purchase poller in NewLicenseCommand; setting false
        /// clears the address before raising the notification.
        /// </summary>
        public bool IsPayLicense
        {
            get { return _isPayLicense; }
            set
            {
                _isPayLicense = value;
                if (!value)
                {
                    LicensePayUri = "";
                }
                OnPropertyChanged(() => IsPayLicense);
            }
        }

        /// <summary>
        /// Plain flag read by the commands; no change notification is raised.
        /// </summary>
        public bool IsCancelPayOut
        {
            get { return _isCancelPayOut; }
            set { _isCancelPayOut = value; }
        }

        /// <summary>
        /// When set, a finished purchase commits and closes the dialog through DialogOKCommand.
        /// </summary>
        public bool IsSuccessPayOut
        {
            get { return _isSuccessPayOut; }
            set { _isSuccessPayOut = value; }
        }

        /// <summary>
        /// Empty until a load fills it; licenses added later only get tuples for the features known
        /// at that time.
        /// </summary>
        private SFeature[] _features = { };

        /// <summary>
        /// False until a load reads it, which makes NewLicenseCommand append "&amp;notrial=1".
        /// </summary>
        private bool _isTrialEnabled;
        /// <summary>
        /// Set once by Dispose(bool); read by the purchase poller through IsDisposed.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Starts a purchase: builds the purchase address, shows it, then with a manager polls in
        /// the background until a new license appears, the user is disabled, the purchase is
        /// cancelled, or the view model is disposed.
        /// </summary>
        public ICommand NewLicenseCommand
        {
            get
            {
                return new BaseCommand((x) =>
                {
                    if (IsWait
                        || Licenses == null
                        || IsLockCommands)
                    {
                        return;
                    }

                    var wnd = x as Window;
                    if (wnd != null)
                    {
                        // The manager's user name is used when it is set; otherwise the fixed
                        // fallback string is used.
                        string name = _auManager != null && !string.IsNullOrWhiteSpace(_auManager.AULicenses.UserName) ? _auManager.AULicenses.UserName : "MC_26410176521175043";
                        string urlLicense = Properties.WELVIVIKResource.urlPurchase;
                        // A registry value "LicenseUrl" overrides the resource address; its {0}
                        // receives the escaped name, e.g. the name "a b" becomes "a%20b".
                        RegHelpers.ReadRegistryString("", "LicenseUrl", ref urlLicense);
                        urlLicense = string.Format(urlLicense, Uri.EscapeDataString(name));
                        if (!_isTrialEnabled)
                        {
                            urlLicense += "&notrial=1";
                        }
                        LicensePayUri = urlLicense;

                        IsPayLicense = true;

                        if (_auManager != null)
                        {
                            new Task(() =>
                            {
                                bool detectPayLicense = false;
                                // The first check happens only after the first 10-second sleep;
                                // the loop also stops once IsDisposed is set.
                                while (IsPayLicense && !detectPayLicense && !IsDisposed)
                                {
                                    Thread.Sleep(10*1000);
                                    // Checked again after the sleep, so a cancel during the wait
                                    // skips the refresh.
                                    if (IsPayLicense)
                                    {
                                        syncContext.Send((__) =>
                                        {
                                            if (_auManager != null)
                                            {
                                                // Refresh and logon status are read on the
                                                // synchronization context, like every other manager
                                                // call in this class.
                                                _auManager.AULicenses.Update();

                                                EAUWaitStatus resultStatus = (EAUWaitStatus)_auManager.AULogon.Wait();
                                                // A disabled user ends the purchase: with
                                                // IsSuccessPayOut the dialog is committed, otherwise
                                                // an error box is shown and the window closes.
                                                if (resultStatus == EAUWaitStatus.AUWaitStatus_UserDisabled)
                                                {
                                                    LicensePayUri = "";
                                                    IsPayLicense = false;

                                                    if (IsSuccessPayOut)
                                                    {
                                                        DialogOKCommand.Execute(wnd);
                                                    }
                                                    else
                                                    {
                                                        FrameworkElement content = Utils.ToView(resultStatus);

                                                        CustomMessageBox.Show(Utils.ToViewMessage(resultStatus), ProductPathInfo.ProductPathInfo.ProductName,
                                                            CustomMessageBoxButtons.OK, CustomMessageBoxImage.Error, CustomMessageBoxResult.Cancel, wnd, 0,
                                                            content == null ? CustomMessageBoxCustomViewPosition.Bottom : CustomMessageBoxCustomViewPosition.TopInScroll,
                                                            content, customViewWidth: 500, customViewHeight: 400);
                                                        wnd.Close();
                                                    }
                                                    // Only leaves the Send delegate; the loop then stops
                                                    // because IsPayLicense is false.
                                                    return;
                                                }

                                                // A new license is detected by a count difference
                                                // only; e.g. two shown and three from the manager
                                                // gives true, while equal counts keep polling.
                                                detectPayLicense = _auManager.AULicenses.Count != Licenses.Count;
                                                if (detectPayLicense)
                                                {
                                                    int countNew = _auManager.AULicenses.Count;
                                                    for (int i = 0; i < countNew; i++)
                                                    {
                                                        var license = _auManager.AULicenses.GetLicense(i);
                                                        LicenseVM viewModel = null;
                                                        LicenseVM viewModelNonActive = null;
                                                        // Only codes not yet in Licenses are added, with the
                                                        // same handler attachment PostInitLicenses does, so
                                                        // the selection stays exclusive for them.
                                                        if (!Licenses.Any(l => string.Equals(l.LicenseCode, license.Code)))
                                                        {
                                                            int[] idFeatures = _auManager.AULicenses.GetLicenseFeatures(license.Code);
                                                            if (idFeatures == null)
                                                            {
                                                                idFeatures = new int[] { };
                                                            }
                                                            viewModel = new LicenseVM(this, license.PurchaseId, license.Code, ProductPathInfo.ProductPathInfo.ProductName,
                                                                license.IsLifeTime == 1, new DateTime(license.CreationDate),
                                                                license.IsTrial == 1, license.WillContinue > 0, (int)license.Qty, false,
                                                                license.Description,
                                                                _features.Select(f => new Tuple<FeatureVM, bool>(new FeatureVM(f), idFeatures.Contains((int)f.ID))).ToArray(),
                                                                new DateTime(license.ExpirationDate), new DateTime(license.TrialExpirationDate), license.IsExpired == 0);
                                                            viewModel.PropertyChanged += License_PropertyChanged;
                                                            Licenses.Add(viewModel);

                                                            // An inactive new license only ends the purchase
                                                            // flow and is neither selected nor committed.
                                                            if (!viewModel.IsActive)
                                                            {
                                                                viewModelNonActive = viewModel;
                                                                viewModel = null;
                                                            }
                                                        }

                                                        if (viewModel != null)
                                                        {
                                                            // Outside manager mode the bought license becomes
                                                            // the selection, so the following OK applies it.
                                                            if (!AsManager)
                                                            {
                                                                viewModel.IsSelected = true;
                                                            }

                                                            LicensePayUri = "";
                                                            IsPayLicense = false;

                                                            if (IsSuccessPayOut)
                                                            {
                                                                DialogOKCommand.Execute(wnd);
                                                            }
                                                        }
                                                        else if (viewModelNonActive != null)
                                                        {
                                                            LicensePayUri = "";
                                                            IsPayLicense = false;
                                                        }
                                                    }
                                                }
                                            }
                                        }, null);
                                    }
                                }
                            }).Start();
                        }
                    }
                });
            }
        }

        /// <summary>The buttons of the unsubscribe question: the request is sent on OK.</summary>
        internal const CustomMessageBoxButtons UnsubscribeQuestionButtons = CustomMessageBoxButtons.OKCancel;

        /// <summary>
        /// Expects an object[] holding one Window and one LicenseVM; SingleOrDefault throws if more
        /// than one element of either type is present. It only acts for renewal licenses while a
        /// manager is set, asks with the custom question control, and on OK mails the request.
        /// </summary>
        public ICommand UnsubscribeCommand
        {
            get
            {
                return new BaseCommand((x) =>
                {
                    if (IsLockCommands)
                    {
                        return;
                    }

                    var arr = x as object[];
                    if (arr != null)
                    {
                        var wnd = arr.SingleOrDefault(o => o is Window) as Window;
                        var license = arr.SingleOrDefault(o => o is LicenseVM) as LicenseVM;
                        if (wnd != null
                            && license != null && _auManager != null && license.IsRenewal)
                        {
                            CustomMessageBoxResult resultMes = CustomMessageBox.Show("", ProductPathInfo.ProductPathInfo.ProductName,
                                UnsubscribeQuestionButtons,
                                CustomMessageBoxImage.Information, CustomMessageBoxResult.OK, wnd,
                                customViewPosition: CustomMessageBoxCustomViewPosition.TopInScroll,
                                customView: new UnsubscribeQuestionControl());

                            if (resultMes == CustomMessageBoxResult.OK)
                            {
                                // Body lines are joined with "<br>" and a newline; volume uses
                                // "Instances" for more than one user, e.g. 1 gives "1 Instance"
                                // and 5 gives "5 Instances".
                                string msgBody = "Unsubscribe request for:" +
                                    string.Format("<br>\nProduct: {0}", ProductPathInfo.ProductPathInfo.ProductName) +
                                    string.Format("<br>\nLogin: {0}", _auManager.AULogon.UserName) +
                                    string.Format("<br>\nPurchase ID: {0}", license.PurchaseId) +
                                    string.Format("<br>\nExpiration date: {0}", license.ExpireTimeView) +
                                    string.Format("<br>\nVolume: {0} {1}", license.CountUsers, license.CountUsers > 1 ? "Instances" : "Instance") +
                                    string.Format("<br>\nLicense description: {0}", license.Description);

                                string message = "";
                                bool result = Mailer.PostPHP(ProductPathInfo.ProductPathInfo.MailPHPUrl, _auManager.AULogon.UserName, "userrequest@vendor-support.example",
                                    String.Format("Unsubscribe request - {0}", _auManager.AULogon.UserName), msgBody, out message);
                                // On success the code is recorded in the shared list and
                                // IsEnableRenewal is set on the license; on failure only an error
                                // box is shown.
                                if (result)
                                {
                                    MessageBox.Show(wnd, Properties.WELVIVIKResource.UnsubscribeSuccess, ProductPathInfo.ProductPathInfo.ProductName,
                                        MessageBoxButton.OK, MessageBoxImage.Information);

                                    UnsubscribeCodes.Add(license.LicenseCode);
                                    license.IsEnableRenewal = true;
                                }
                                else
                                {
                                    MessageBox.Show(wnd, Properties.WELVIVIKResource.UnsubscribeFailed, ProductPathInfo.ProductPathInfo.ProductName,
                                        MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                        }
                    }
                });
            }
        }
        #endregion

        /// <summary>
        /// Demo instance: no manager, demo data, no refresh, filled asynchronously.
        /// </summary>
        public LicenseManagerVM()
            : this(null, null, true, false, true)
        {
        }

        /// <summary>
        /// Normal instance with a manager and no demo data; no dialog callback, so OK and Cancel
        /// use DialogResult and Close.
        /// </summary>
        public LicenseManagerVM(IAUManager auManager, bool isUpdate, bool isFillAsync)
            : this(null, auManager, false, isUpdate, isFillAsync)
        {
        }

        /// <summary>
        /// Loading starts before DialogResultExt is assigned; the commands read it only when
        /// executed, so the order does not matter to the load.
        /// </summary>
        public LicenseManagerVM(Action<Window, bool> dialogResultExt, IAUManager auManager, bool isDemo, bool isUpdate, bool isFillAsync)
            : base(null)
        {
            SetAUManager(auManager, isDemo, isUpdate, isFillAsync);
            DialogResultExt = dialogResultExt;
        }

        public Action<Window, bool> DialogResultExt { get; private set; }

        /// <summary>
        /// True whenever Error gives a non-blank text.
        /// </summary>
        public bool IsError
        {
            get { return !string.IsNullOrWhiteSpace(Error); }
        }

        public bool IsNoConnection
        {
            get { return LogonStatus == EAUWaitStatus.AUWaitStatus_ConnectionError; }
        }

        public string Title
        {
            get { return WELVIVIKResource.TitleLicenseManager; }
        }

        /// <summary>
        /// The remember choice is only shown when there are at least two licenses.
        /// </summary>
        public bool IsViewRemember
        {
            get { return Licenses != null && Licenses.Count > 1; }
        }

        /// <summary>
        /// Calls AULogon.Wait on every read and gives UnknownError without a manager.
        /// </summary>
        public EAUWaitStatus LogonStatus
        {
            get
            {
                return _auManager == null ? EAUWaitStatus.AUWaitStatus_UnknownError : (EAUWaitStatus)_auManager.AULogon.Wait();
            }
        }

        /// <summary>
        /// Connection errors come first, then the NoLicenses status, then an empty collection; a
        /// null collection, e.g. still loading, gives "" unless the status reports an error.
        /// </summary>
        public string Error
        {
            get
            {
                var status = LogonStatus;
                switch (status)
                {
                    case EAUWaitStatus.AUWaitStatus_LogonConnectionError:
                    case EAUWaitStatus.AUWaitStatus_ConnectionError:
                        return WELVIVIKResource.NoAvaibleLicensesWithNoConnection;
                    case EAUWaitStatus.AUWaitStatus_NoLicenses:
                        return Properties.WELVIVIKResource.NoLicenses;
                }

                if (Licenses != null && !Licenses.Any())
                {
                    return WELVIVIKResource.NoLicenses;
                }

                return "";
            }
        }

        /// <summary>
        /// Text of the remember item matching the flag: index 0 when remembering, else index 1.
        /// </summary>
        public string CmbLicenseToolTip
        {
            get { return RememberItems[SelectedIndexRememberLicense]; }
        }

        /// <summary>
        /// Ожидается авторизация
        /// </summary>
        public bool IsAwaitAutorization
        {
            get { return _isAwaitAutorization; }
            set {
                _isAwaitAutorization = value;
                OnPropertyChanged(() => IsAwaitAutorization);
            }
        }

        /// <summary>
        /// Все активные комманды заблокированы
        /// </summary>
        public bool IsLockCommands
        {
            get { return _isLockCommands; }
            set {
                _isLockCommands = value;
                OnPropertyChanged(() => IsLockCommands);
            }
        }

        /// <summary>
        /// Этот пользователь и его лицензия созданны недавно
        /// </summary>
        public bool IsNewUserAndLicense
        {
            // Computed by Utils on every read, with no change notification.
            get { return Utils.IsNewUserAndLicense(); }
        }

        /// <summary>
        /// Произвести авто процедуру оплаты лицензии
        /// </summary>
        public bool IsStartAutoPayLicense
        {
            get { return _isStartAutoPayLicense; }
            set {
                _isStartAutoPayLicense = value;
                OnPropertyChanged(() => IsStartAutoPayLicense);
            }
        }

        /// <summary>
        /// Ожидается загрузки состояния
        /// </summary>
        public bool IsAwaitLoadState
        {
            get { return _isAwaitLoadState; }
            set {
                _isAwaitLoadState = value;
                OnPropertyChanged(() => IsAwaitLoadState);
            }
        }

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        /// <summary>
        /// Releases the COM reference as well.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs once; the flag is set first so the purchase poller stops. It detaches every
        /// handler, clears the collection and clears _auManager, so pending async delegates that
        /// check it skip their work. With isRelease false the COM reference is left to the caller.
        /// </summary>
        public void Dispose(bool isRelease)
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;

            if (Licenses != null)
            {
                Licenses.CollectionChanged -= Licenses_CollectionChanged;

                foreach (LicenseVM l in Licenses)
                {
                    l.PropertyChanged -= License_PropertyChanged;
                }
                Licenses.Clear();
                Licenses = null;
            }

            if (_auManager != null)
            {
                if (isRelease)
                {
                    _auManager.ReleaseComRef();
                }

                _auManager = null;
            }
        }
    }
}
