/*
 * Declares a delegate matching the parameterless OnChange signature, hidden from COM.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ITC_CommandChanged_OnChangeEventHandler();
}
