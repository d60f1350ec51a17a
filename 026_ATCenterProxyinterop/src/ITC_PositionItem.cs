/*
 * Gives read-only access to a COM object that describes one position: automatic and broker market
 * positions, average fill price, open and realized profit figures in several forms, currency codes
 * and two timestamps. Numeric members come back as fixed types, strings as BSTR, and the two time
 * members as VARIANT-typed object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATCenterProxy.interop
{
    [Guid("A422CC1E-2E35-4EA4-8331-D700A6872EA8")]
    [TypeLibType((short)4160)]
    [ComImport]
    public interface ITC_PositionItem
    {
        /// <summary>
        /// AutoMP and BrokerMP are both plain int, so the two can be compared directly with no
        /// unboxing.
        /// </summary>
        [DispId(1)]
        int AutoMP
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        [DispId(2)]
        int BrokerMP
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        [DispId(3)]
        double AvgFillPrice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
        }

        [DispId(4)]
        double AutoOpenProfit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        [DispId(5)]
        double BrokerOpenProfit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
        }

        [DispId(6)]
        double BrokerOpenProfitPercent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
        }

        [DispId(7)]
        long BrokerOpenProfitPips
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            get;
        }

        [DispId(8)]
        string CurrencyCode
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            get;
        }

        /// <summary>
        /// Time and LastUpdate arrive as VARIANT; nothing in the declaration fixes which VARIANT
        /// type is returned, so check the boxed type before casting to DateTime.
        /// </summary>
        [DispId(9)]
        object Time
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(9)]
            get;
        }

        /// <summary>
        /// A separate slot from BrokerOpenProfit; each getter call goes across to the COM object,
        /// since the interface holds no cached values.
        /// </summary>
        [DispId(10)]
        double BrokerOpenProfitOriginal
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(10)]
            get;
        }

        [DispId(11)]
        string StrategyCurrency
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            get;
        }

        [DispId(12)]
        double BrokerRealizedProfit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12)]
            get;
        }

        [DispId(13)]
        object LastUpdate
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(13)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
