/*
 * Saves the mode from DSModeVM, mapped by DataVM.ToMode, to the host's online properties object
 * when one is held, or otherwise to the online class of the preferences container.
 */
using System;
using BeldeRia.Preferences.Data.ViewModel;
using BraraVex;
using BrineLia;

namespace BeldeRia.DataServerMode
{
    // Writing the data server mode back where Initialize read it: the host's online properties
    // (with the registry switch) or the preferences.
    public partial class DataServerModeWrapper
    {
        public override void SaveSettings(IntPtr hwnd)
        {
            var mode = DataVM.ToMode(DSModeVM);
            // With _mcProps set, it takes the mode and dialog flag, the save-minutes flag goes to
            // the registry, and the preferences are left untouched.
            if (_mcProps != null)
            {
                _mcProps.Mode = (int)mode;
                _mcProps.ShowDialog = DSModeVM.IsShowDlg ? 1 : 0;
                RegHelpers.SaveRegistryDWORD(_regShaper, "SaveRTMinuteFromTick", DSModeVM.IsSave_RT_Minutes ? 1 : 0);
                return;
            }
            // Without an initialized container there is nowhere to write, so nothing is saved.
            if (!IsContainerInit)
                return;
            var prefs = Preferences[(int)tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_CLASS];
            prefs[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_MODE] = (int)mode;
            prefs[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_SAVE_RT_MINUTES_FROM_TICKS] = DSModeVM.IsSave_RT_Minutes;
            prefs[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_SHOW_DLG] = DSModeVM.IsShowDlg;
        }
    }
}
