/*
 * Exposes two parameterless COM methods, Apply and ApplySync, with no return value, so a failing
 * HRESULT from either reaches the caller as an exception.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATCenterProxy.interop
{
    [Guid("56C112C5-CA07-4315-B2FF-FFB0A733DE50")]
    [TypeLibType((short)4160)]
    [ComImport]
    public interface ITC_OrderListFilter
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void Apply();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void ApplySync();
    }
}
