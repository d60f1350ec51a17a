/*
 * COM-visible structs, laid out in declared order, carry a TCP and an HTTP endpoint plus a
 * simulated-trading flag. Strings marshal as BSTR and ports as unsigned 16-bit values (0 to
 * 65535).
 */
using System;
using System.Runtime.InteropServices;
using IxteTo.GuidsDefinitions;

[Serializable]
[StructLayout(LayoutKind.Sequential)]
[ComVisible(true)]
[Guid(GUIDS.CLSID_DEFINE_ConnectionParams)]
public struct SConnectionParams
{
    [MarshalAs(UnmanagedType.BStr)]
    public string m_IP;
    [MarshalAs(UnmanagedType.U2)]
    public UInt16 m_port;
    [MarshalAs(UnmanagedType.BStr)]
    public string m_http_IP;
    [MarshalAs(UnmanagedType.U2)]
    public UInt16 m_http_port;

} // SConnectionParams


[Serializable]
[StructLayout(LayoutKind.Sequential)]
[ComVisible(true)]
[Guid(GUIDS.CLSID_DEFINE_AdditionalParams)]
public struct AdditionalParams { [MarshalAs(UnmanagedType.Bool)] public bool Simulated; } // AdditionalParams
