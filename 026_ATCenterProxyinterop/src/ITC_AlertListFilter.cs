/*
 * Two parameterless void methods, Apply at DispId 10 and ApplySync at DispId 12; failures surface
 * only as COM exceptions.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), ComImport, Guid("5F8AD24D-EDE8-4FC0-B506-3B0C1BB5B201")]
    public interface ITC_AlertListFilter
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void Apply();
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void ApplySync();
    }
}
