/*
 * Has the same two parameterless methods as ITC_OrderListFilter, Apply and ApplySync with DispIds
 * 10 and 12, but under its own interface Guid.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATCenterProxy.interop
{
    [Guid("B0CCB27F-AB1C-4130-9145-02AE48DB9533")]
    [TypeLibType((short)4160)]
    [ComImport]
    public interface ITC_PositionListFilter
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void Apply();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void ApplySync();
    }
}
