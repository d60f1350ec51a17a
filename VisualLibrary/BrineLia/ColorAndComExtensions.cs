// Members of the in-house helper library that the dialogs component (057) calls as extension
// methods and that the library holds only as plain static methods.
using System.Windows.Media;

namespace BrineLia
{
    public static class ColorHelperExtention
    {
        /// <summary>ColorHelper.IntToMediaColor called on the number.</summary>
        public static Color IntToMediaColor(this int value, AlphaType alphaType = AlphaType.NoAlpha, ARGBScheme scheme = ARGBScheme.ABGR)
        {
            return ColorHelper.IntToMediaColor(value, alphaType, scheme);
        }
    }

    public static class COMUtilsExtention
    {
        /// <summary>COMUtils.ReleaseComRef called on the object.</summary>
        public static void ReleaseComRef(this object obj)
        {
            COMUtils.ReleaseComRef(obj);
        }
    }
}
