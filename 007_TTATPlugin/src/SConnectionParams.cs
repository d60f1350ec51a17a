/*
 * COM-visible struct pairing an app key (BSTR) with a 16-bit key type.
 */
using System;
using System.Runtime.InteropServices;

[Serializable, Guid("f052c2da-367e-4729-b89f-c0ef17b664b2"), ComVisible(true)]
public struct SConnectionParams
{
    [MarshalAs(UnmanagedType.BStr)]
    public string m_AppKey;
    [MarshalAs(UnmanagedType.U2)]
    public ushort m_KeyType;
}
