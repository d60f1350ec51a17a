/*
 * Exposes the workspace section of the preferences dialog as bindable properties. Most values load
 * from the host container's preferences object, and three startup-check flags are read straight
 * from the registry. The constructor runs Init, which reads each workspace attribute once, inverts
 * the prompt flags, derives the three save-on-exit options and then calls FillWspList. The four
 * open-on-start options share two fields, _isNoOpenWsp and _wspOpenMode. Every setter that changes
 * them raises change notifications for all four plus WspList, so their bound values stay
 * consistent. If the container is not initialised, Init returns at once and the field defaults
 * stay in effect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BeldeRia.Helper;
using BeldeRia.Preferences.ViewModel;

namespace BeldeRia.Preferences.Workspaces.ViewModel
{
    public partial class WorkspacesVM : TabItemComAuto
    {
        public static string RegMain
        {
            // Builds the subkey under the preferences root: for a root "R" the result is
            // "R\Workspaces". The three registry-backed Check properties below read and write
            // there.
            get { return String.Format("{0}\\Workspaces", PreferencesVM.RegMain); }
        }

        public override bool HazErrors { get { return false; } }
        public override string Title { get { return Properties.GeneralResource.TitleWorkspaces; } }

        /// <summary>
        /// Null when the container is not initialised; Init tests the same flag first, so it never
        /// indexes a null value here.
        /// </summary>
        private BraraVex.IMCPreferences Preferences
        {
            get { return IsContainerInit == false ? null : Container.Container.Preferences; }
        }

        private bool _isShowDlg = true;
        public bool IsShowDlg
        {
            get { return _isShowDlg; }
            set
            {
                _isShowDlg = value;
                OnPropertyChanged(() => IsShowDlg);
            }
        }

        private bool _isRunWizardOnStartup = true;
        public bool IsRunWizardOnStartup
        {
            get { return _isRunWizardOnStartup; }
            set
            {
                _isRunWizardOnStartup = value;
                OnPropertyChanged(() => IsRunWizardOnStartup);
            }
        }

        private BraraVex.tagBraraVexWSPOpenMode _wspOpenModeDefault = BraraVex.tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_ALL;
        private BraraVex.tagBraraVexWSPOpenMode _wspOpenMode = BraraVex.tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_ALL;
        /// <summary>
        /// The four Is...Wsp flags are computed from this field, so a change renotifies all of them
        /// and WspList.
        /// </summary>
        private BraraVex.tagBraraVexWSPOpenMode WspOpenMode
        {
            get { return _wspOpenMode; }
            set
            {
                _wspOpenMode = value;
                OnPropertyChanged(() => IsNoOpenWsp);
                OnPropertyChanged(() => IsLastSessionActiveWsp);
                OnPropertyChanged(() => IsLastSessionAllWsp);
                OnPropertyChanged(() => IsPrebuiltWsp);
                OnPropertyChanged(() => WspList);
            }
        }
        private bool _isNoOpenWsp;
        public bool IsNoOpenWsp
        {
            get { return _isNoOpenWsp; }
            set
            {
                // Assignments of false are ignored here and in each open-mode setter below, so
                // clearing one option never changes the shared state; only selecting another one
                // does. Setting true leaves _wspOpenMode alone: the other three getters read false
                // only because they test !_isNoOpenWsp, so the earlier mode survives for later.
                if (value == false) return;
                _isNoOpenWsp = value;
                OnPropertyChanged(() => IsNoOpenWsp);
                OnPropertyChanged(() => IsLastSessionActiveWsp);
                OnPropertyChanged(() => IsLastSessionAllWsp);
                OnPropertyChanged(() => IsPrebuiltWsp);
                OnPropertyChanged(() => WspList);
            }
        }
        public bool IsLastSessionActiveWsp
        {
            // True only when "no open" is off and the mode is LAST. For example, with mode LAST,
            // setting IsNoOpenWsp true makes this return false, and setting IsLastSessionActiveWsp
            // true again restores true.
            get { return !_isNoOpenWsp && _wspOpenMode == BraraVex.tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_LAST; }
            set
            {
                if (value == false) return;
                // Clears _isNoOpenWsp directly, since its setter ignores false, before WspOpenMode
                // raises the notifications. IsNoOpenWsp is therefore already false when it is
                // reread; the other two setters follow the same order.
                _isNoOpenWsp = false;
                WspOpenMode = BraraVex.tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_LAST;
            }
        }
        public bool IsLastSessionAllWsp
        {
            get { return !_isNoOpenWsp && _wspOpenMode == BraraVex.tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_ALL; }
            set
            {
                if (value == false) return;
                _isNoOpenWsp = false;
                WspOpenMode = BraraVex.tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_ALL;
            }
        }
        public bool IsPrebuiltWsp
        {
            get { return !_isNoOpenWsp && _wspOpenMode == BraraVex.tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_PREBUILT; }
            set
            {
                if (value == false) return;
                _isNoOpenWsp = false;
                WspOpenMode = BraraVex.tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_PREBUILT;
            }
        }

        private bool _isNotConfirmCloseWnd;
        public bool IsNotConfirmCloseWnd
        {
            get { return _isNotConfirmCloseWnd; }
            set
            {
                _isNotConfirmCloseWnd = value;
                OnPropertyChanged(() => IsNotConfirmCloseWnd);
            }
        }
        private bool _isNotConfirmCloseApp;
        public bool IsNotConfirmCloseApp
        {
            get { return _isNotConfirmCloseApp; }
            set
            {
                _isNotConfirmCloseApp = value;
                OnPropertyChanged(() => IsNotConfirmCloseApp);
            }
        }
        private bool _isStoreOptimizationReports;
        public bool IsStoreOptimizationReports
        {
            get { return _isStoreOptimizationReports; }
            set
            {
                _isStoreOptimizationReports = value;
                OnPropertyChanged(() => IsStoreOptimizationReports);
            }
        }

        private bool _isStoreHistoricalOptimizationReports;
        public bool IsStoreHistoricalOptimizationReports
        {
            get { return _isStoreHistoricalOptimizationReports; }
            set
            {
                _isStoreHistoricalOptimizationReports = value;
                OnPropertyChanged(() => IsStoreHistoricalOptimizationReports);
            }
        }

        /// <summary>
        /// Keyed by open mode; Init fills it from the host's workspaces (FillWspList).
        /// </summary>
        private readonly Dictionary<BraraVex.tagBraraVexWSPOpenMode, WspChecker[]> _wspHash =
            new Dictionary<BraraVex.tagBraraVexWSPOpenMode, WspChecker[]>();

        /// <summary>
        /// Their setters do not clear one another; Init derives all three together and, when it
        /// runs fully, leaves exactly one of them true.
        /// </summary>
        private bool _isSaveAllChangesWsp;
        private bool _isDontSaveAllChangesWsp;
        private bool _isAskEveryChangedWsp;
        public bool IsSaveAllChangesWsp
        {
            get { return _isSaveAllChangesWsp; }
            set
            {
                _isSaveAllChangesWsp = value;
                OnPropertyChanged(() => IsSaveAllChangesWsp);
            }
        }

        public bool IsDontSaveAllChangesWsp
        {
            get { return _isDontSaveAllChangesWsp; }
            set
            {
                _isDontSaveAllChangesWsp = value;
                OnPropertyChanged(() => IsDontSaveAllChangesWsp);
            }
        }

        public bool IsAskEveryChangedWsp
        {
            get { return _isAskEveryChangedWsp; }
            set
            {
                _isAskEveryChangedWsp = value;
                OnPropertyChanged(() => IsAskEveryChangedWsp);
            }
        }

        private bool _isVisibleListWsp;
        public bool IsVisibleListWsp
        {
            get { return _isVisibleListWsp; }
            // Set in Init to the inverse of the container's IsStarted flag.
            private set
            {
                _isVisibleListWsp = value;
                OnPropertyChanged(() => IsVisibleListWsp);
            }
        }

        public bool IsCheckOnStartup
        {
            get
            {
                // Starts at 1 and is passed both by ref and as the default, so unless the helper
                // stores something else the flag reads true. Only exactly 1 maps to true; any
                // other stored number maps to false. The two properties below work the same way.
                int dwordValue = 1;
                BrineLia.RegHelpers.ReadRegistryDWORD(RegMain, "CheckOnStartup", ref dwordValue, dwordValue);
                return dwordValue == 1;
            }
            set
            {
                // Writes 1 or 0 to the registry immediately on assignment, then notifies.
                BrineLia.RegHelpers.SaveRegistryDWORD(RegMain, "CheckOnStartup", value ? 1 : 0);
                OnPropertyChanged(() => IsCheckOnStartup);
            }
        }

        public bool IsCheckAllWorkspaces
        {
            get
            {
                int dwordValue = 1;
                BrineLia.RegHelpers.ReadRegistryDWORD(RegMain, "CheckAllWorkspaces", ref dwordValue, dwordValue);
                return dwordValue == 1;
            }
            set
            {
                BrineLia.RegHelpers.SaveRegistryDWORD(RegMain, "CheckAllWorkspaces", value ? 1 : 0);
                OnPropertyChanged(() => IsCheckAllWorkspaces);
            }
        }

        public bool IsCheckOnExit
        {
            get
            {
                int dwordValue = 1;
                BrineLia.RegHelpers.ReadRegistryDWORD(RegMain, "CheckOnExit", ref dwordValue, dwordValue);
                return dwordValue == 1;
            }
            set
            {
                BrineLia.RegHelpers.SaveRegistryDWORD(RegMain, "CheckOnExit", value ? 1 : 0);
                OnPropertyChanged(() => IsCheckOnExit);
            }
        }

        /// <summary>
        /// Creates its own ContainerWrapper and passes true for isContainerRelease, whereas the
        /// injecting constructor defaults that argument to false.
        /// </summary>
        public WorkspacesVM() : this(new ComAutomationWrappers.ContainerWrapper(), true)
        {
        }

        public WorkspacesVM(ComAutomationWrappers.ContainerWrapper container, bool isContainerRelease = false)
            : base(container, isContainerRelease)
        {
            // Init runs inside the constructor, so the change notifications it raises occur before
            // code outside the constructor can subscribe.
            Init();
        }

        private void Init()
        {
            if (IsContainerInit == false) return;

            // The workspace list is shown only while the container reports it has not started.
            IsVisibleListWsp = !Container.Container.IsStarted;

            // Every attribute below is read from the entry at index 1 and unboxed with a direct
            // cast, so a null or differently typed value throws instead of falling back.
            var wspPreferences = Preferences[1];

            var obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_OPEN_ON_START_SHOW_DLG];
            IsShowDlg = (bool) obj;

            obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_WIZARD_RUN_ON_STARTUP];
            IsRunWizardOnStartup = (bool) obj;

            obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_OPEN_ON_START];
            // Stored inverted: the preference says whether to open on start, and the field says
            // whether not to. It writes the field directly with no notification; the WspOpenMode
            // assignment next raises IsNoOpenWsp along with the rest.
            _isNoOpenWsp = !(bool) obj;
            obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_OPEN_ON_START_MODE];
            // Keeps the loaded mode in _wspOpenModeDefault as well as in the current mode.
            _wspOpenModeDefault = WspOpenMode = (BraraVex.tagBraraVexWSPOpenMode) obj;
            obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_CLOSE_WINDOW_PROMPT];
            // Both close prompts are stored as "prompt" flags and exposed inverted: a stored true
            // yields IsNotConfirmCloseWnd false.
            IsNotConfirmCloseWnd = !(bool) obj;
            obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_CLOSE_APP_PROMPT];
            IsNotConfirmCloseApp = !(bool) obj;
            obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_STORE_OPT_REPORT];
            IsStoreOptimizationReports = (bool) obj;
            obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_STORE_HISTORICAL_OPT_REPORT];
            IsStoreHistoricalOptimizationReports = (bool) obj;

            obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_SAVE_ON_EXIT_SHOW_DLG];
            // Derives the save-on-exit option. Dialog=true gives only IsAskEveryChangedWsp;
            // dialog=false with save=true gives IsSaveAllChangesWsp; both false gives
            // IsDontSaveAllChangesWsp. The save attribute is read only when the dialog flag is
            // false.
            IsAskEveryChangedWsp = (bool) obj;
            if (IsAskEveryChangedWsp == false)
            {
                obj = wspPreferences[BraraVex.tagBraraVexPreferencesAttribute.MC_PREF_WSP_SAVE_ON_EXIT];
                IsSaveAllChangesWsp = (bool) obj;
                if (IsSaveAllChangesWsp == false)
                {
                    IsDontSaveAllChangesWsp = true;
                }
            }
            // Runs last, after the open-mode fields have been loaded.
            FillWspList();
        }
    }
}
