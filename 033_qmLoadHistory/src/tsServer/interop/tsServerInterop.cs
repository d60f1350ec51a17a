using System.Runtime.InteropServices;

// The data server's interfaces that the history loader calls, declared from their use (no part holds
// the server's type library). The ids are those of the GUIDS of 035 (UUID_DEFINE_ItsServerEx,
// UUID_DEFINE_ItsDataSink); the loader creates the server by CLSID_DEFINE_CtsServer. No part gives
// the layout of ItsServerEx, so it is a dispatch interface: its calls bind by name. No part gives an
// id for IAUClient.
namespace tsServer.interop
{
    /// <summary>
    /// The sink through which the server pushes status packets of an advised query.
    /// </summary>
    [ComImport]
    [Guid("27226bef-5b64-44f2-9373-26cc87ddc761")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ItsDataSink
    {
        [DispId(1)]
        void DataChanged([In, MarshalAs(UnmanagedType.Struct)] object Data);
    }

    /// <summary>
    /// Advises a query text to the server, which answers through the sink under the returned id.
    /// </summary>
    [ComImport]
    [Guid("7b2d955a-c893-4bdb-98b5-87fb081ada36")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ItsServerEx
    {
        void AdviseEx([In, MarshalAs(UnmanagedType.BStr)] string Query, int Param1, int Param2, int Param3,
            [In, MarshalAs(UnmanagedType.Interface)] ItsDataSink Sink, out int QueryID, int RequestType);

        void Unadvise(int QueryID);
    }

    /// <summary>
    /// The server object as AuthClient holds it (nothing creates it through this type): its default
    /// interface, ItsServerEx.
    /// </summary>
    [ComImport]
    [Guid("7b2d955a-c893-4bdb-98b5-87fb081ada36")]
    public interface CtsServer : ItsServerEx
    {
    }

    /// <summary>
    /// The server's authorisation client. No part gives its id, so no COM object casts to it.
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
