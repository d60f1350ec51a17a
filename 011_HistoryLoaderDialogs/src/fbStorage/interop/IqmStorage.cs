using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace fbStorage.interop
{
  #region COM interface IqmStorage definition

  /// <summary>
  /// The storage object's interface, with the members that are called. No part gives its layout, so
  /// it is a dispatch interface: SelectDataFeed2 binds by its DispId, ExecuteSQL by its name.
  /// </summary>
  [ComImport]
  //Interface ID: {66F2B708-F034-48E2-A79C-ACF78B2E9576}
  [Guid("66F2B708-F034-48E2-A79C-ACF78B2E9576")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IqmStorage
  {
    // visible methods are....
    [DispId(53)]
    [return: MarshalAs(UnmanagedType.Interface)]
    ItsTable SelectDataFeed2([In] [MarshalAs(UnmanagedType.Interface)] ItsRequest Request);

    void ExecuteSQL([In] [MarshalAs(UnmanagedType.BStr)] string SQL, [In] [MarshalAs(UnmanagedType.Struct)] object Params,
      [In] [MarshalAs(UnmanagedType.Interface)] ItsTable Table);
  }

  #endregion
}
