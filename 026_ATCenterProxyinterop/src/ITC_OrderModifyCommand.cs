/*
 * Wraps a COM command object for changing an existing order: the Original values and PriceStep are
 * read-only, while StopPrice, LimitPrice, Quantity and Price can be read and written, all as plain
 * double or int with no VARIANT wrapping.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATCenterProxy.interop
{
    [Guid("F83C759D-F29B-4FD6-9472-2EDFEE9E1313")]
    [TypeLibType((short)4160)]
    [ComImport]
    public interface ITC_OrderModifyCommand
    {
        /// <summary>
        /// DispIds run out of numeric order here; the vtable follows declaration order, not DispId,
        /// so the members must stay in exactly this sequence to match the native interface.
        /// </summary>
        [DispId(1)]
        double OriginalLimitPrice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        [DispId(7)]
        double OriginalStopPrice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            get;
        }

        [DispId(2)]
        double PriceStep
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        [DispId(4)]
        int OriginalQuantity
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        [DispId(9)]
        double OriginalPrice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            get;
        }

        [DispId(3)]
        double StopPrice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;

            // Getter and setter share one DispId because COM treats them as the get and put of one
            // member; the In attribute passes the new value in one direction only.
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            set;
        }

        [DispId(6)]
        double LimitPrice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;

            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            set;
        }

        [DispId(5)]
        int Quantity
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;

            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            set;
        }

        [DispId(8)]
        double Price
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            get;

            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            set;
        }
    }
}
