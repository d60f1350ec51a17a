/*
 * Declares one vtable-bound COM call that takes a window handle as an unsigned 64-bit value and
 * returns a 32-bit integer.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("827024CC-8C79-4939-9F2E-5D4EB7F40F27")]
  [TypeIdentifier]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDynamicTradingActions
  {
    Int32 ForecastOptimizationTime([In] UInt64 Hwnd);
  }
}
