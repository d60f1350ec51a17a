/*
 * Describes a COM collection of orders: Count and an int indexer reach ITC_OrderItemEx entries,
 * three properties and get_Command hand back CmdBase objects for the list, and
 * SkipATMGeneratedOrders is the one writable setting. Every call is forwarded by the runtime to
 * the COM object behind the interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATCenterProxy.interop
{
    [TypeLibType((short)4160)]
    [Guid("58A21779-A5E3-471E-BD43-3C9AB04EC54B")]
    [ComImport]
    public interface ITC_OrderListEx
    {
        [DispId(1)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        /// <summary>
        /// The index is passed by value with no managed range check; an invalid index surfaces as
        /// whatever failing HRESULT the COM side returns, raised as an exception.
        /// </summary>
        [DispId(2)]
        ITC_OrderItemEx this[[In] int index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        [DispId(3)]
        CmdBase CancelAllCommand
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
        }

        [DispId(4)]
        CmdBase CancelAsks
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        [DispId(5)]
        CmdBase CancelBids
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
        }

        /// <summary>
        /// SpecialName marks this as accessor-like for tools, yet C# callers see a plain method
        /// taking the ETM_Commands id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(6)]
        CmdBase get_Command([In] ETM_Commands _id);

        [DispId(10)]
        bool SkipATMGeneratedOrders
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(10)]
            get;

            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(10)]
            set;
        }
    }
}
