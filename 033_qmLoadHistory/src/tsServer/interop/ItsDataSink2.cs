/*
 * COM callback interface through which the loader pushes data changes to CListener.
 */
using System;
using System.Runtime.InteropServices;

namespace tsServer.interop
{
    [ComImport]
    [Guid("3BB3BDBD-7468-4224-83DC-71D66B506B75")]
    public interface ItsDataSink2
    {
        [DispId(1)]
        void DataChanged2([In, MarshalAs(UnmanagedType.Struct)] object Data);
    }
}
