/*
 * Copies the misc page's properties back to the host. Directory paths go into the directories
 * category, charting switches into the charting category and the scanner insert position into the
 * scanner category, each bag being fetched from Preferences and then written key by key. Six
 * confirmation flags then go to the RegCharting registry key.
 */
using System;
using BraraVex;
using BrineLia;

namespace BeldeRia.Preferences.Misc.ViewModel
{
    // Writing the misc page back: the same bags, keys and registry values that Init reads.
    public partial class MiscVM
    {
        public override void SaveSettings(IntPtr hwnd)
        {
            // Before the container is initialized the method returns at once, writing neither
            // preference keys nor registry values.
            if (!IsContainerInit)
                return;

            // The one variable pref is pointed at each category in turn, and every assignment
            // after a reassignment goes to that category's bag. Moving a line between blocks
            // therefore moves the setting into another category.
            IParams pref = Preferences[PrefCategoryDirectories];
            pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_DATABASES] = LocationDatabases;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_CACHE] = LocationCache;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_STUDIES] = LocationStudies;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_LOGS] = LocationLogs;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_OPT_DATA] = LocationOPTData;

            pref = Preferences[PrefCategoryCharting];
            pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_ImproveVisual] = IsVisualAppearanceDrawing;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_NotConfirmStudyRemoving] = IsNotConfirmStudyRemoval;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_WSP_OPEN_ON_START_MODE] = IsSwitchIndicatorStatus;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_DeleteDrawingOnly] = IsDelKeyRemoveDrawing;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_EnableDataSourceMerging] = IsEnableDataSourceMerging;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_DoNotDeleteDrawingByStudy] = IsNotDelDrawingsByStudy;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_ReverseBarSpacing] = IsReverceBarSpacing;
            pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_ScrollWheelRolling] = IsChartScrollWheelRolling;

            pref = Preferences[PrefCategoryScanner];
            // The scanner key holds an int mode, not a bool: a true IsInsertOccursActiveCell
            // stores the BEFORE mode and a false one the AFTER mode.
            pref[tagBraraVexPreferencesAttribute.MC_PREF_SCANNER_INSERT_MODE] = (int)(IsInsertOccursActiveCell
                ? tagBraraVexScannerInsertMode.MC_PREF_SCANNER_INSERT_MODE_BEFORE
                : tagBraraVexScannerInsertMode.MC_PREF_SCANNER_INSERT_MODE_AFTER);

            // Registry flags are DWORDs of 1 for true and 0 for false. All six calls share
            // RegCharting and the same false last argument.
            RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmRemoveStudies", IsConfirmRemoveStudies ? 1 : 0, false);
            RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmSwitchStatusStudies", IsConfirmSwitchStatusStudies ? 1 : 0, false);
            RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmRemoveSignals", IsConfirmRemoveSignals ? 1 : 0, false);
            RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmRemoveDrawings", IsConfirmRemoveDrawings ? 1 : 0, false);
            RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmSwitchStatusDrawings", IsConfirmSwitchStatusDrawings ? 1 : 0, false);
            RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmRemoveInstruments", IsConfirmRemoveInstruments ? 1 : 0, false);
        }
    }
}
