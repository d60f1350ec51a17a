/*
 * Reports two status flags and two level objects for one leg. The profit level is typed
 * ITC_ATM_Level while the stop level is ITC_ATM_Level2.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("2F7ADB60-7A4D-40B3-BFF5-D6A516E44401"), TypeLibType((short) 0x1040), ComImport]
    public interface ITC_ATMStrategyTrailingsLegs
    {
        [DispId(1)]
        bool IsActive { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        bool IsExecuted { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        /// <summary>
        /// The two level types expose different members, so code handling both cannot treat them
        /// interchangeably.
        /// </summary>
        [DispId(3)]
        ITC_ATM_Level ProfitTargetLevel { [return: MarshalAs(UnmanagedType.Interface)][DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(4)]
        ITC_ATM_Level2 StopLossLevel { [return: MarshalAs(UnmanagedType.Interface)][MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }
    }
}
