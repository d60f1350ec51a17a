/*
 * Shows a progress dialog for a parent window and an optimization manager. It then returns the
 * forecast result as a VARIANT unpacked into an object.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("7A869C03-EE78-4F81-B631-585B6798B457")]
  [TypeIdentifier]
  public interface IProgressDlg
  {
    [DispId(1)]
    Boolean Show([In] Int64 hWndParent, [In, MarshalAs(UnmanagedType.IUnknown)] Object pOptimizationManager);

    [DispId(2)]
    [return: MarshalAs(UnmanagedType.Struct)]
    Object GetForecastResult();
  }
}
