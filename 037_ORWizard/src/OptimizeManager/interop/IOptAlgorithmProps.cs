/*
 * Sets the optimization type and algorithm group. It hands out the walk-forward and MO settings
 * objects as raw IUnknown references for callers to query for a specific interface.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("3589D8F4-B403-46CD-A52C-FF7A23171257")]
  [TypeIdentifier]
  public interface IOptAlgorithmProps
  {
    EOptimizationType OptimizationType	{ [DispId(1)]get; [DispId(1)][param: In]set; }
    Object WFOptimizerProp		{ [DispId(2)][return: MarshalAs(UnmanagedType.IUnknown)]get; }
    EAlgorithmGroup OptAlgorithmGroup	{ [DispId(4)]get; [DispId(4)][param: In]set; }
    Object MOOptimizerProp		{ [DispId(5)][return: MarshalAs(UnmanagedType.IUnknown)]get; }
  }
}
