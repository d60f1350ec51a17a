using System.Runtime.InteropServices;

// The storage server's table, field and request objects, declared from their use (no part holds
// the server's type library). No part gives their interface IDs, so these declarations carry none
// and no COM object casts to them.
namespace fbStorage.interop
{
    /// <summary>
    /// A result set with a cursor: First, Next and Eof (1 past the last row); a field of the current
    /// row is read by its field id.
    /// </summary>
    public interface ItsTable
    {
        int RecordCount { get; }
        int Eof { get; }
        void First();
        void Next();
        ItsTableField this[[In, MarshalAs(UnmanagedType.Struct)] object FieldID] { get; }
    }

    /// <summary>
    /// One field of the current row of an ItsTable.
    /// </summary>
    public interface ItsTableField
    {
        int AsLong { get; }
        string AsString { get; }
    }

    /// <summary>
    /// The conditions of a storage query, by field id.
    /// </summary>
    public interface ItsRequest
    {
        object this[int FieldID] { get; set; }
        int ActiveOnly { get; set; }
    }

    /// <summary>
    /// The field ids of a data feed row: the same ids as TagTsFieldID.DataFeed and DataFeedName,
    /// through which the same table is read elsewhere.
    /// </summary>
    public enum TsDataFeedFields
    {
        Id = 207,
        Name = 208
    }

    /// <summary>
    /// The storage server's coclass (CLSID as the loader creates it), through IqmStorage.
    /// </summary>
    [ComImport]
    [Guid("66F2B708-F034-48E2-A79C-ACF78B2E9576")]
    [CoClass(typeof(CqmStorageClass))]
    public interface CqmStorage : IqmStorage
    {
    }

    [ComImport]
    [Guid("DC089D50-F38C-47D8-9819-E5FFE75E09E2")]
    public class CqmStorageClass
    {
    }
}
