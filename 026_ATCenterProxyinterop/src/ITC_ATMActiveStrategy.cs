/*
 * Maps a dual COM interface with four read-only properties and one argument-less method,
 * ApplyChanges. Each member is bound both by its vtable position and by its DispId, so both must
 * stay as declared.
 */
#pragma warning disable 1591

namespace ATCenterProxy.interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("8825D70A-70B2-45CD-AE9B-0B6EB0C9350A")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface ITC_ATMActiveStrategy
    {

        /// <summary>
        /// ID is a 64-bit C# long, while ParentOrderID below is a 32-bit int.
        /// </summary>
        [DispId(1)]
        long ID { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        ETM_ATMStrategyType Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        [DispId(3)]
        int ParentOrderID { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
        /// <summary>
        /// Returned as a late-bound IDispatch object, so callers reach its members by name or cast
        /// it to a matching interface.
        /// </summary>
        [DispId(4)]
        object ATMStrategyType { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void ApplyChanges();
    }

}
