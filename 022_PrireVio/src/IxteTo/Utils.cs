using Microsoft.Win32;

namespace IxteTo
{
    /// <summary>
    /// The plug-in's stored settings: string values under the current user's registry key of the
    /// plug-in, written by the settings dialog.
    /// </summary>
    static class Utils
    {
        public const string SettingsKey = @"Software\IxteTo\PrireVio";

        public const string PropName_TCPAddress = "TCPAddress";
        public const string PropName_TCPPort = "TCPPort";
        public const string PropName_HttpAddress = "HttpAddress";
        public const string PropName_HttpPort = "HttpPort";
        public const string PropName_Simulated = "Simulated";

        /// <summary>
        /// Fills _values with one entry per name, in their order; true only when every name has a
        /// stored value.
        /// </summary>
        public static bool ReadSettings(string[] _names, ref string[] _values)
        {
            _values = new string[_names.Length];
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
            {
                if (key == null)
                    return false;
                bool all = true;
                for (int i = 0; i < _names.Length; ++i)
                {
                    _values[i] = key.GetValue(_names[i]) as string;
                    all &= _values[i] != null;
                }
                return all;
            }
        }

        public static void WriteSettings(string[] _names, string[] _values)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
                for (int i = 0; i < _names.Length; ++i)
                    key.SetValue(_names[i], _values[i] ?? "");
        }
    }
}
