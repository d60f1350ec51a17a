/*
 * Exposes a list of ATM strategy items through a dual COM interface. Items can be read by int
 * position or by BSTR key, the list reports a count and a clipboard format string, and auto-apply
 * is switched per item key.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("43E10406-7F4E-4D34-AFB0-A2B4A9414614")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ITC_ATMStrategiesList
    {
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        /// <summary>
        /// Positional access goes through DispId 2. get_ItemByID at DispId 3 looks an item up by
        /// BSTR key instead, and SpecialName with the get_ prefix keeps it as a property getter on
        /// the COM side.
        /// </summary>
        [DispId(2)]
        ITC_ATMStrategyItem this[[In] int index]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][return: MarshalAs(UnmanagedType.Interface)] get;
        }
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(3)][return: MarshalAs(UnmanagedType.Interface)]
        ITC_ATMStrategyItem get_ItemByID([In, MarshalAs(UnmanagedType.BStr)] string ID);
        [DispId(4)]
        string ClipboardFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Takes the item key as a BSTR, whereas the storage interface's SetAutoApply takes the
        /// item object itself.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        void SetAutoApply([In, MarshalAs(UnmanagedType.BStr)] string _ItemID, [In] bool _val);
    }

}
