/*
 * Outcomes the authorization view can close with: cancel, terminate, or one of two license-manager
 * choices.
 */
using System.Windows;
using System.Windows.Controls;



namespace BeldeRia.WELVIVIK.Autorization.View
{
    public enum ExitResultType
    {
        Cancel,
        Terminate,
        LicenseManager,
        LicenseManagerPay
    }
}
