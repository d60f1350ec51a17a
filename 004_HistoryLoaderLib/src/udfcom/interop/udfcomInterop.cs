using System.Runtime.InteropServices;

// The platform's table and request objects, declared from their use (no part holds their type
// library).
namespace udfcom.interop
{
    /// <summary>
    /// The request object (CLSID as the loader creates it), used as fbStorage.interop.ItsRequest.
    /// </summary>
    [ComImport]
    [Guid("AF4672DE-2558-4C23-A260-DD6C69964957")]
    public class CRequest
    {
    }

    /// <summary>
    /// The table object that ExecuteSQL fills. No part gives its CLSID, so this
    /// declaration creates a plain object, which is no ItsTable: the cast of its caller fails as it
    /// would on a machine without the server.
    /// </summary>
    public class CTable
    {
    }
}
