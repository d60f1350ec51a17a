/*
 * Exposes one integer dispatch property, TogglePause, as explicit get_ and set_ methods.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), Guid("34AB31B3-65EF-401E-962B-B27688678519"), ComImport]
    public interface ITC_ATMTradingContext
    {
        /// <summary>
        /// Written as SpecialName methods sharing DispId 3 because the setter takes its value by
        /// ref, which a C# property setter cannot declare.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        int get_TogglePause();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void set_TogglePause([In] ref int _val);
    }
}
