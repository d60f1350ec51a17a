/*
 * Carries walk-forward parameters in a sequential layout packed to 4 bytes, so field order and
 * sizes must match the native struct. All ten fields are 4 bytes, including both enums and the
 * flag-like Int32 fields, which gives a 40-byte struct.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  [Guid("741984A3-2DA2-47F6-AD08-938C906F27EF")]
  [TypeIdentifierAttribute("22DBE5B5-1882-472E-A8F7-535998528970", "OptimizeManager.interop.SWFOParamsBase")]
  public struct SWFOParamsBase
  {
    public UInt32 IS_size;
    public UInt32 OOS_size;
    public UInt32 bars_back;
    public Int32 interval_type;
    public Int32 is_anchored;
    public Int32 is_default_init_needed;
    public EWFOOSSizelType OOS_size_type;
    public EWFSegmentType segment_type;
    public UInt32 num_of_runs;
    public Int32 need_forecast;
  }
}
