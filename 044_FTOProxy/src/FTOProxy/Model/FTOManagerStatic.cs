/*
 * Exposes a static Show entry point that forwards both arguments unchanged to the shared
 * FTOManager instance.
 */
using FTOProxy.Interface;

namespace FTOProxy.Model
{
    public static class FTOManagerStatic
    {
        public static void Show(ShowParameters parameters, IFTOCallBack callback) {
            FTOManager.Instance.Show(parameters, callback);
        }
    }

}
