using System;
using System.Linq;
using BraraVex;

namespace BeldeRia.Preferences.Workspaces.ViewModel
{
    /// <summary>A workspace of the start list, checked when it opens at start.</summary>
    public class WspChecker
    {
        public string Name { get; set; }

        public bool IsChecked { get; set; }
    }

    // The rest of the workspaces page: the start list and writing the choices back.
    public partial class WorkspacesVM
    {
        /// <summary>The workspaces of the chosen open mode; empty while no workspace is to open.</summary>
        public WspChecker[] WspList
        {
            get
            {
                WspChecker[] list;
                if (_isNoOpenWsp || !_wspHash.TryGetValue(_wspOpenMode, out list))
                    return new WspChecker[0];
                return list;
            }
        }

        /// <summary>
        /// The start list of each open mode from the host's workspaces: all of them for the last
        /// session's workspaces, the last one for its active workspace. The host names no prebuilt
        /// workspaces, so that mode lists none.
        /// </summary>
        private void FillWspList()
        {
            var workspaces = Container.Container.Workspaces;
            int count = workspaces == null ? 0 : workspaces.Count;
            var names = new string[count];
            for (int i = 0; i < count; i++)
                names[i] = workspaces.Get(i).Name;
            _wspHash[tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_ALL] =
                names.Select(n => new WspChecker { Name = n, IsChecked = true }).ToArray();
            _wspHash[tagBraraVexWSPOpenMode.MC_PREF_WSP_OPEN_MODE_LAST] =
                names.Skip(count - 1).Select(n => new WspChecker { Name = n, IsChecked = true }).ToArray();
            OnPropertyChanged(() => WspList);
        }

        /// <summary>Writes the page back into the host's workspace preferences (group 1, as read).</summary>
        public override void SaveSettings(IntPtr hwnd)
        {
            if (IsContainerInit == false) return;
            var wspPreferences = Preferences[1];
            wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_OPEN_ON_START_SHOW_DLG] = IsShowDlg;
            wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_WIZARD_RUN_ON_STARTUP] = IsRunWizardOnStartup;
            wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_OPEN_ON_START] = !_isNoOpenWsp;
            wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_OPEN_ON_START_MODE] = (int)_wspOpenMode;
            wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_CLOSE_WINDOW_PROMPT] = !IsNotConfirmCloseWnd;
            wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_CLOSE_APP_PROMPT] = !IsNotConfirmCloseApp;
            wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_STORE_OPT_REPORT] = IsStoreOptimizationReports;
            wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_STORE_HISTORICAL_OPT_REPORT] = IsStoreHistoricalOptimizationReports;
            wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_SAVE_ON_EXIT_SHOW_DLG] = IsAskEveryChangedWsp;
            if (!IsAskEveryChangedWsp)
                wspPreferences[tagBraraVexPreferencesAttribute.MC_PREF_WSP_SAVE_ON_EXIT] = IsSaveAllChangesWsp;
        }

        /// <summary>Nothing is written before SaveSettings, so reverting only restores the loaded open mode.</summary>
        public override void RevertSettings()
        {
            WspOpenMode = _wspOpenModeDefault;
        }
    }
}
