/*
 * Declares a COM filter interface that exposes an interval in two forms: as two integer
 * properties, and as DateTime values through a set-only indexer and a method returning both
 * bounds.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("E53B5E14-5629-4992-859B-5B6F929C6B04"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITC_DateIntervalFilter
    {
        [DispId(1)]
        int from { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        [DispId(2)]
        int to { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        /// <summary>
        /// IndexerName gives the indexer the property name Interval instead of Item; it takes one
        /// DateTime argument and a DateTime value, and has no getter.
        /// </summary>
        [IndexerName("Interval"), DispId(3)]
        DateTime this[[In] DateTime _from] { 
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
[param: In]
            set;
         }

        /// <summary>
        /// Returns both bounds through out parameters in one call, so the caller gets them together
        /// rather than through two property reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void IntervalGMT(out DateTime _from, out DateTime _to);
    }
}
