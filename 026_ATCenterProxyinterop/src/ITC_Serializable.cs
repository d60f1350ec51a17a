/*
 * Exposes one COM property, State, as a byte array that can be read and assigned; with no
 * MarshalAs attribute, the interop default for arrays on COM interfaces, a SAFEARRAY, applies.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATCenterProxy.interop
{
    [Guid("4E946689-BEC4-451A-8987-2F868FE09A96")]
    [TypeLibType((short)4160)]
    [ComImport]
    public interface ITC_Serializable
    {
        [DispId(1)]
        byte[] State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;

            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [param: In]
            set;
        }
    }
}
