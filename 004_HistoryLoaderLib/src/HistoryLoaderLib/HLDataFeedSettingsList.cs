/*
 * Per-data-feed loader settings, keyed by data feed name, which HLUtils reads from and saves to
 * the registry.
 */
using System;
using System.Collections.Generic;

namespace HistoryLoaderLib
{
    [Serializable]
    public class HlDataFeedSettings
    {
        public TsBaseEnums.TimeZoneTypes TimeZone;
        public bool SplitInterval = false;
        public int DurationLength = 1;
    }

    public class HlDataFeedSettingsList : Dictionary<string, HlDataFeedSettings>
    {
    }
}
