using Microsoft.Win32;

namespace IxteTo
{
    /// <summary>
    /// The plug-in's stored settings: string values under the plug-in's registry key.
    /// </summary>
    static class Utils
    {
        public const string SettingsKey = @"Software\IxteTo\TTATPlugin";

        public const string PropName_KeyType = "KeyType";
        public const string PropName_AppKey = "AppKey";

        /// <summary>
        /// Fills _values with one entry per name, in their order; true only when every name has a
        /// stored value. _current_user reads the user's settings, else the machine's.
        /// </summary>
        public static bool ReadSettings(string[] _names, ref string[] _values, bool _current_user)
        {
            _values = new string[_names.Length];
            using (RegistryKey key = (_current_user ? Registry.CurrentUser : Registry.LocalMachine).OpenSubKey(SettingsKey))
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
    }
}
