/*
 * Reports walk-forward progress as a run count and the current run. The current run's detailed
 * progress comes as an IProgressInfo interface.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("7D07A03E-18F1-4F60-B2BB-67245852DC25")]
  [TypeIdentifier]
  public interface IWFProgressInfo
  {

    UInt32 RunCount { [DispId(1)]get; }
    UInt32 CurrentRun { [DispId(2)]get; }
    IProgressInfo RunProgressInfo { [DispId(3)][return: MarshalAs(UnmanagedType.Interface)]get; }
  }
}
