/*
 * Declares a delegate with the same parameters as OnItemChanged, hidden from COM.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ITC_ItemsChanged_OnItemChangedEventHandler([In] ETM_ChangeTypeOfEvent kind_of_changes, [In] object[] _items);
}
