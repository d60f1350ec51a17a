using System.Runtime.InteropServices;

namespace BrineLia
{
    public static class COMUtils
    {
        /// <summary>Releases a COM object fully and clears the reference; a managed object is only cleared.</summary>
        public static void ReleaseComRef<T>(ref T obj) where T : class
        {
            if (obj != null && Marshal.IsComObject(obj))
                Marshal.FinalReleaseComObject(obj);
            obj = null;
        }

        public static void ReleaseComRef(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
                Marshal.FinalReleaseComObject(obj);
        }
    }
}
