/*
 * COM-imported interface exposing Advise and Unadvise, each returning long.
 */
using System;
using System.Runtime.InteropServices;

[ComImport, Guid("8a35fb4a-bb85-49ec-803f-7722deaea53c")]
public interface ITTProxy
{
    [DispId(1)]
    long Advise();
    [DispId(2)]
    long Unadvise();
}
