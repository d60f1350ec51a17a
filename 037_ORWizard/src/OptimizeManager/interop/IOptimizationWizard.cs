/*
 * Entry points that show wizard windows. Each takes the parent window handle as an Int64. The
 * optimization manager and the dynamic-trading actions pass as raw IUnknown, and the apply-inputs
 * dialog takes its parameters as one BSTR string.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("FF5F604B-1983-46E9-8712-6AE8157E0922")]
  [TypeIdentifier]
  public interface IOptimizationWizard
  {
    [DispId(1)]
    Boolean ShowOptimizationWizard([In] Int64 _hwnd, [In, MarshalAs(UnmanagedType.IUnknown)] Object pOptimizationManager, [In] Int32 cureency_code);

    [DispId(2)]
    void ShowDTOptimizeWizard([In] Int64 _hwnd , [In, MarshalAs(UnmanagedType.IUnknown)] Object pOptimizationManager, [In, MarshalAs(UnmanagedType.IUnknown)] Object _DTActions);

    [DispId(3)]
    Boolean ShowDTApplyInputsDlg([In] Int64 _hwnd, [In, MarshalAs(UnmanagedType.BStr)]String applyInputsParams);

    [DispId(4)]
    void DeactivateApplyInputsDlg();
  }
}
