/*
 * Declares a delegate with the same parameters as OnDataChanged, hidden from COM.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ITC_ListItemsChanged_OnDataChangedEventHandler([In] ETM_ChangeTypeOfEvent kind_of_changes, [In] int from, [In] int to);
}
