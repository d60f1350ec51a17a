/*
 * The callback interface the storage calls; CStorageNotifySink implements DataChanged, which
 * receives the change mask and the affected value ID.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace fbStorage.interop
{
  [ComImport]
  //Interface ID: 6E5845CB-BEC9-4C0C-8996-9401B4AE5F19
  [Guid("6E5845CB-BEC9-4C0C-8996-9401B4AE5F19")]
  public interface IqmStorageNotifySink
  {
    // visible methods are....
    [DispId(1)]
    void DataChanged([In] uint Mask, [In] int ValueID);
  }
}
