/*
 * Manages stored ATM strategy items through a dual COM interface. GetItems reads the items for a
 * slot and strategy type. CreateFrom and CreateFromAndAdd build items from a pattern item. Add,
 * Change, Delete, SetAutoApply and AddSync act on an item passed in. Every item crosses the
 * boundary as an ITC_ATMStrategyItem interface pointer.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("4C4AA353-F636-4723-B108-DE3EEB8DD958")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ITC_ATMStrategiesStorage
    {
        /// <summary>
        /// The returned SAFEARRAY arrives as a plain object array, so each element must be cast to
        /// an item interface before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        object[] GetItems([In] int _slot, [In] ETM_ATMStrategyType _type);
        /// <summary>
        /// Returns the created item, whereas CreateFromAndAdd below takes a slot and description
        /// but returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)][return: MarshalAs(UnmanagedType.Interface)]
        ITC_ATMStrategyItem CreateFrom([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _pattern);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _val);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void Change([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _val);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        void Delete([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _val);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        void CreateFromAndAdd([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _pattern, [In] int _slot, [In, MarshalAs(UnmanagedType.BStr)] string _desc);
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        void SetAutoApply([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _Item, [In] bool _val);
        /// <summary>
        /// Unlike Add, returns an ITC_ATMStrategyItem interface pointer to the caller.
        /// </summary>
        [DispId(16), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        ITC_ATMStrategyItem AddSync([In, MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _val);
    }

}
