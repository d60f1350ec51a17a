/*
 * Declares the COM interface for placing, modifying and cancelling orders, and for reading or
 * setting the current symbol and its data feed. Six of its eleven methods take an integer cmdID
 * first, followed by the order data. The order-placing methods differ in whether they take
 * separate fields, one MTPA_SOrder3 structure, or an array of them. Every member is forwarded by
 * the runtime to the COM object.
 */
namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("DB1A44EA-ACD5-4ACF-9CE7-CDC63DD3376A"), TypeLibType((short) 0x1040), ComImport]
    public interface ITC_ManualTrading
    {
        /// <summary>
        /// Takes the order as separate arguments; the last one is a VARIANT, so a value of any
        /// COM-compatible type can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void PlaceOrder([In] int cmdID, [In] MTPA_OrdrActn _action, [In] MTPA_OrdrCtgry _category, [In] int _contracts, [In] double stop_price, [In] double limit_price, [In] ETM_OrderTIF _tif_t, [In, MarshalAs(UnmanagedType.Struct)] object _GTD_date);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PlaceOrder2([In] int cmdID, [In] MTPA_SOrder3 _order);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetCurrentSymbolEx(out MTPA_MCSymbolInfo2 Symbol, [MarshalAs(UnmanagedType.BStr)] out string DataFeed);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        void PutCurrentSymbolEx([In] MTPA_MCSymbolInfo2 Symbol, [MarshalAs(UnmanagedType.BStr), In] string DataFeed);
        /// <summary>
        /// Takes the same arguments as PlaceOrder2 but returns an int, where PlaceOrder2 returns
        /// nothing.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int PlaceOrder3([In] int cmdID, [In] MTPA_SOrder3 _order);
        /// <summary>
        /// _id names an existing order, and _flds is passed alongside the replacement structure.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ModifyOrder([In] int cmdID, [In] int _id, [In] MTPA_SOrder3 _order, [In] MTPA_ModifiableOrderFields _flds);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CancelOrder([In] int cmdID, [In] int _id);
        /// <summary>
        /// Sends every order in the array in one call together with a group type, and returns an
        /// int array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        int[] PlaceOCOGroupOrders([In] int cmdID, [In] MTPA_OCOGroupType _type, [In] MTPA_SOrder3[] orders);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutCurrentSymbolExSync([In] MTPA_MCSymbolInfo2 Symbol, [MarshalAs(UnmanagedType.BStr), In] string DataFeed);
        /// <summary>
        /// Bid and ask are both passed as VARIANTs, so their types are not fixed on the managed
        /// side.
        /// </summary>
        [DispId(16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutProxyBidAskValues([In, MarshalAs(UnmanagedType.Struct)] object _vtBid, [In, MarshalAs(UnmanagedType.Struct)] object _vtAsk);
        /// <summary>
        /// DispId 0x11 is 17 in decimal, continuing after 16; the method returns an int array for
        /// the given order category.
        /// </summary>
        [DispId(0x11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int[] GetSupportedTIFs([In] MTPA_OrdrCtgry _order_category);
    }
}
