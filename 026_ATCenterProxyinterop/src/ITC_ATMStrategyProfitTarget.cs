/*
 * Wraps one read-only ITC_ATM_Level2 reference, returned as a COM interface pointer from the
 * unmanaged object; nothing can be set through this interface.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("FF5AF843-3673-48DE-9EFF-9452A4345FD4"), TypeLibType((short) 0x1040), ComImport]
    public interface ITC_ATMStrategyProfitTarget
    {
        [DispId(1)]
        ITC_ATM_Level2 ProfitTargetLevel { [return: MarshalAs(UnmanagedType.Interface)][MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
    }
}
