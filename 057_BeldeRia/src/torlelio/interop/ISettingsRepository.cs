/*
 * Declares a COM interface reached through IUnknown only, so it has no late-bound access; Push and
 * PushEx take the first two slots after IUnknown's.
 */
#pragma warning disable 1591

namespace torlelio.interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    // 
    // Interface: torlelio.interop.ISettingsRepository
    // 
    [TypeIdentifierAttribute()]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [GuidAttribute("C56B16F6-0830-4068-B5F1-6453BC39B6B4")]
    [ComImportAttribute()]
    public interface ISettingsRepository
    {
        void Push();
        
        /// <summary>
        /// A failing HRESULT throws, and the int is the native retval.
        /// </summary>
        int PushEx();
    }
}
#pragma warning restore 1591
