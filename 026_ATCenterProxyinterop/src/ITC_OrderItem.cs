/*
 * Declares the managed view of a COM object that reports one order: ticket identifiers,
 * timestamps, side, category, type, quantities, prices, state, time-in-force and grouping data,
 * all read-only. Because the interface is ComImport, the runtime supplies the implementation and
 * routes each call to the COM object, by vtable slot in declaration order or by DispId when
 * late-bound. Values the COM side returns as VARIANT surface as object, and strings arrive as
 * BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATCenterProxy.interop
{
    /// <summary>
    /// The Guid must equal the interface ID the COM object answers to, because casting a COM object
    /// to this interface queries for exactly this ID and fails with an invalid cast if it is not
    /// found.
    /// </summary>
    [Guid("4F676A33-3FB4-46D1-9B3C-1CC1B9F862B8")]
    [TypeLibType((short)4160)]
    [ComImport]
    public interface ITC_OrderItem
    {
        /// <summary>
        /// Members occupy vtable slots in the order declared here, so inserting, removing or
        /// reordering any member shifts every later slot and calls the wrong native method.
        /// </summary>
        [DispId(2)]
        ulong OrderTicket
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        /// <summary>
        /// MarshalAs Struct makes the getter return a VARIANT boxed into object; an empty VARIANT
        /// becomes null, so callers should test the runtime type before casting.
        /// </summary>
        [DispId(3)]
        object Birthday
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(4)]
        object Deathday
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(5)]
        ETM_OrderAction Action
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
        }

        [DispId(6)]
        ETM_OrderCategory Category
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
        }

        [DispId(7)]
        ETM_OrderType Type
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            get;
        }

        /// <summary>
        /// Unlike QuantityTotal, which is a plain int, the filled quantity comes back as a VARIANT,
        /// so its boxed type must be checked before the two are compared.
        /// </summary>
        [DispId(8)]
        object QuantityFilled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(9)]
        int QuantityTotal
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            get;
        }

        [DispId(10)]
        object StopPrice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(10)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(11)]
        object LimitPrice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(12)]
        object AvgFillPrice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(13)]
        object BrokerOrderID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(14)]
        ETM_OrderState State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(14)]
            get;
        }

        [DispId(15)]
        ETM_OrderTIF TIF
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            get;
        }

        [DispId(16)]
        object TIFDate
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(16)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(17)]
        bool IsATMGenerated
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(17)]
            get;
        }

        [DispId(18)]
        object Price
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(18)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(19)]
        string OCOGroupID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(19)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(20)]
        string OrderTicketEx
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(20)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(21)]
        bool IsATMPositionBased
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(21)]
            get;
        }

        /// <summary>
        /// Declared as a method rather than a property because it yields two values through out
        /// parameters, the source process ID as uint and the event ID as int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        void get_SrcEventID(out uint srcProcessID, out int srcEventID);

        /// <summary>
        /// Renaming this property in C# breaks managed callers but not COM binding, which goes by
        /// vtable slot and DispId 23.
        /// </summary>
        [DispId(23)]
        int orderMCID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(23)]
            get;
        }
    }
}
