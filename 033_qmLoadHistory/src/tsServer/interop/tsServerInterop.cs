using System.Runtime.InteropServices;

// The storage and data server's interfaces that the history loader calls, declared from their use
// (no part holds the server's type library). The code names no interface IDs for them, so these
// declarations carry none; the server object itself is created by its CLSID.
namespace tsServer.interop
{
    /// <summary>
    /// The sink through which the server pushes status packets of an advised query.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ItsDataSink
    {
        [DispId(1)]
        void DataChanged([In, MarshalAs(UnmanagedType.Struct)] object Data);
    }

    /// <summary>
    /// Advises a query text to the server, which answers through the sink under the returned id.
    /// </summary>
    public interface ItsServerEx
    {
        void AdviseEx([In, MarshalAs(UnmanagedType.BStr)] string Query, int Param1, int Param2, int Param3,
            [In, MarshalAs(UnmanagedType.Interface)] ItsDataSink Sink, out int QueryID, int RequestType);

        void Unadvise(int QueryID);
    }

    /// <summary>
    /// The server's coclass, used through its default interface.
    /// </summary>
    public interface CtsServer : ItsServerEx
    {
    }

    /// <summary>
    /// The server's authorisation client.
    /// </summary>
    public interface IAUClient
    {
        void GetAUData(int Index, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Data);
    }

    public enum eAuthDataIndexes
    {
        adiSupportFeature,
        adiSubSystemKey
    }
}
