using System.Runtime.InteropServices;

namespace BrineLia
{
    public static class COMUtils
    {
        /// <summary>Releases a COM object fully (all its references); a managed object is left alone.</summary>
        public static void ReleaseComRef<T>(T obj) where T : class
        {
            if (obj != null && Marshal.IsComObject(obj))
                Marshal.FinalReleaseComObject(obj);
        }

        /// <summary>Releases a COM object fully and clears the caller's reference.</summary>
        public static void ReleaseComRef<T>(ref T obj) where T : class
        {
            ReleaseComRef<T>(obj);
            obj = null;
        }

        public static void ReleaseComRef(object obj)
        {
            ReleaseComRef<object>(obj);
        }
    }
}
