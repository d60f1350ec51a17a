/*
 * Holds fixed class-identifier strings as read-only static properties, each returning the same
 * literal on every call. The backup and restore values carry curly braces, while the dialog value
 * is bare.
 */
namespace HistoryLoaderDialogs.Helpers
{
    public static class GuidsDefinitionsHelper
    {
        public static string CLSID_Backup
        {
            get
            {
                return "{1f3ac6c8-1cff-4cf8-9024-effb42485b65}";
            }
        }

        public static string CLSID_Restore
        {
            get
            {
                return "{6228fbff-65d1-4e18-ac8f-509ba12a1e53}";
            }
        }

        public static string CLSID_DEFINE_CHistoryLoaderDlg
        {
            get
            {
                return "20AE1430-4B1D-42AF-AD76-A54A41E4203C";
            }
        }
    }
}
