/*
 * COM-visible struct holding trader settings (account, TIF code, OLE date, day count), each field
 * pinned to a fixed unmanaged marshaling type.
 */
using System;
using System.Runtime.InteropServices;

[Serializable, Guid("e4d3c20a-7472-4917-8874-26357994ef12"), ComVisible(true)]
public struct AdditionalParams
{
    [MarshalAs(UnmanagedType.BStr)]
    public string Account;
    [MarshalAs(UnmanagedType.U2)]
    public ushort TIF;
    [MarshalAs(UnmanagedType.R8)]
    public double TIFOADate;
    [MarshalAs(UnmanagedType.I4)]
    public int TIFDateDays;
}
