/*
 * Maps the page's online flags to one online mode and writes the page into two preference groups.
 * The mode and its flags go into the data group. The currency timeout, the incomplete-data flag
 * and the chosen data source go into the chart-scale group.
 */
using System;
using BraraVex;
using ResourcesManaged.ViewModel;

namespace BeldeRia.Preferences.Data.ViewModel
{
    // Writing the data page back: the same bags and keys that Init reads.
    public partial class DataVM
    {
        /// <summary>The mode that InitMode's two flags stand for: not online is offline, online without demand is online.</summary>
        internal static tagBraraVexOnlineMode ToMode(DataServerModeVM vm)
        {
            // IsDemand counts only when online: IsOnline false gives offline even with IsDemand
            // set, and IsOnline true with IsDemand gives on-demand.
            if (!vm.IsOnline)
                return tagBraraVexOnlineMode.MC_PREF_ONLINE_MODE_Offline;
            return vm.IsDemand ? tagBraraVexOnlineMode.MC_PREF_ONLINE_MODE_OnDemand : tagBraraVexOnlineMode.MC_PREF_ONLINE_MODE_Online;
        }

        public override void SaveSettings(IntPtr hwnd)
        {
            if (!IsContainerInit)
                return;
            var prms = Preferences[tagBraraVexPreferencesGroup.MC_PREF_GROUP_DATA];
            prms[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_MODE] = (int)ToMode(DSModeVM);
            prms[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_SAVE_RT_MINUTES_FROM_TICKS] = DSModeVM.IsSave_RT_Minutes;
            prms[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_SHOW_DLG] = DSModeVM.IsShowDlg;
            prms = Preferences[tagBraraVexPreferencesGroup.MC_PREF_GROUP_DATA_CHARTSCALE];
            prms[tagBraraVexPreferencesAttribute.MC_PREF_CC_REQUEST_TIMEOUT] = CurrencyRequestTimeout;
            prms[tagBraraVexPreferencesAttribute.MC_PREF_CC_ALLOW_CALC] = IsAllowCalcCCDataIsIncomplete;
            // The data source is written only for an index inside the list, so with no selection
            // (-1) the stored source stays as it was.
            if (DataSource != null && DataSourceSelectedIndex >= 0 && DataSourceSelectedIndex < DataSource.Count)
                prms[tagBraraVexPreferencesAttribute.MC_PREF_CC_ACTIVE_DATASOURCE] = DataSource[DataSourceSelectedIndex];
        }
    }
}
