/*
 * Declares a COM interface that groups trading information into three read-only sub-objects:
 * active information, history information and position history. Each getter returns a typed
 * interface pointer from the COM object, so callers go from here to ITC_ManualTradingInfoA and
 * ITC_ManualTradingInfoH.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), Guid("4203E91C-2339-448E-B5E8-2D9ABA7BC336"), ComImport]
    public interface ITC_ManualTradingInfo
    {
        [DispId(1)]
        ITC_ManualTradingInfoA ActiveInfo { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; }

        [DispId(2)]
        ITC_ManualTradingInfoH HistoryInfo { [return: MarshalAs(UnmanagedType.Interface)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        [DispId(3)]
        ITC_PositionH PositionHistory { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
