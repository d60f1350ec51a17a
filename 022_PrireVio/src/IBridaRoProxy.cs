/*
 * COM interface with Advise and Unadvise by dispatch ID, keyed to UUID_IBridaRoServerHost.
 */
using System;
using System.Runtime.InteropServices;

[ComImport]
[Guid(IxteTo.GuidsDefinitions.GUIDS.UUID_IBridaRoServerHost)]
public interface IBridaRoProxy {

    [DispId(1)]
    Int64 Advise();

    [DispId(2)]
    Int64 Unadvise();

} // IBridaRoProxy
