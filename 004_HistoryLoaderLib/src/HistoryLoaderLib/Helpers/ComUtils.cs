/*
 * Releases runtime callable wrappers for COM objects, skipping null and non-COM values.
 */
namespace HistoryLoaderLib.Helpers
{
    internal class ComUtils
    {
        public static void ReleaseComRef<T>(T _ptr)
        {
            if (!ReferenceEquals(null, _ptr))
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(_ptr))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_ptr);
                }
            }
        }

        public static void ReleaseComRef<T>(ref T _ptr)
        {
            ReleaseComRef(_ptr);
            // Clearing the caller's variable stops it from reusing a released wrapper.
            _ptr = default(T);
        }
    }
}
