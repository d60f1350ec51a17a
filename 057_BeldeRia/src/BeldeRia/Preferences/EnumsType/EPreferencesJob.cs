/*
 * Preference sections as bit flags, with All as zero rather than the union of the other values.
 */
namespace BeldeRia.Preferences.EnumsType
{
    public enum EPreferencesJob
    {
        All = 0,
        Workspaces = 1,
        Data = 2,
        Trading = 4,
        Misc = 8
    }
}
