using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace fbStorage.interop
{
  /// <summary>
  /// Declared by GUID only. AdviseNotify registers an IDispatch sink for the given mask. No part
  /// gives the layout, so it is a dispatch interface and AdviseNotify binds by its DispId.
  /// </summary>
  [ComImport]
  //Interface ID: A435A129-B765-43CF-A0A8-1787EA20D792
  [Guid("A435A129-B765-43CF-A0A8-1787EA20D792")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IqmStorageNotify
  {
    // visible methods are....
    [DispId(1)]
    void AdviseNotify([In] uint Mask, [In] [MarshalAs(UnmanagedType.IDispatch)] object NotifySink);
  }
}
