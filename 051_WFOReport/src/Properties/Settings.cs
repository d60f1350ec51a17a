using System.Configuration;

namespace WFOReport.Properties
{
    /// <summary>
    /// The report's settings: RegMain names the registry key under which column and section visibility is kept.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [ApplicationScopedSetting]
        [DefaultSettingValue("WFO Report")]
        public string RegMain => (string)this["RegMain"];
    }
}
