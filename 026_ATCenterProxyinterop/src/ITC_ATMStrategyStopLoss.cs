/*
 * Exposes a read-only ITC_ATM_Level2 reference and an ATM_SLOrderParams value that can be both
 * read and replaced.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("6A1830FC-5549-4E02-B062-61A44229B97D"), TypeLibType((short) 0x1040), ComImport]
    public interface ITC_ATMStrategyStopLoss
    {
        [DispId(1)]
        ITC_ATM_Level2 StopLevel { [return: MarshalAs(UnmanagedType.Interface)][DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Getter and setter share DispId 2, so late-bound callers see a single property.
        /// </summary>
        [DispId(2)]
        ATM_SLOrderParams StopOrderParams { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [param: In][DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
