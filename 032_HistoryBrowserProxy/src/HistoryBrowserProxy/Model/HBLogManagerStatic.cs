/*
 * Static entry point that forwards a show request and its callback to the shared HBLogManager
 * instance.
 */
namespace HistoryBrowserProxy.Model
{
    public static class HBLogManagerStatic 
    {

        public static void Show( HistoryBrowserProxy.Model_COM.ShowParameters parameters, HistoryBrowserProxy.Model_COM.IHBCallBack callback)
        {
            HBLogManager.Instance.Show(parameters, callback);
        }

    }
}
