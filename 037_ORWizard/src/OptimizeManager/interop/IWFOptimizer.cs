/*
 * Holds walk-forward settings as dual COM properties and computes samples asynchronously.
 * CalcAsyncSamples takes an id and a SWFOParamsBase, and GetIsSamplesCalced returns an id through
 * an out parameter. CountSamples and GetSample then read the results by index.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("2E66EC4D-E771-41B7-8E65-62172961FBF3")]
  [TypeIdentifier]
  public interface IWFOptimizer
  {
    EWFIntervalType IntervalType			{ [DispId(2)]get; [DispId(2)][param: In]set; }
    UInt32 OOS_size					{ [DispId(3)]get; [DispId(3)][param: In]set; }
    UInt32 IS_size					{ [DispId(4)]get; [DispId(4)][param: In]set; }
    Int32 IntervalTypesList				{ [DispId(5)]get; }
    Boolean Anchored					{ [DispId(6)]get; [DispId(6)][param: In]set; }
    EWFOOSSizelType OOS_size_type			{ [DispId(7)]get; [DispId(7)][param: In]set; }
    EWFSegmentType SegmentType				{ [DispId(8)]get; [DispId(8)][param: In]set; }
    UInt32 NumOfRuns					{ [DispId(9)]get; [DispId(9)][param: In]set; }

    /// <summary>
    /// Returns four values at once: start and end time as DateTime, an Int32 length and a UInt32
    /// day count.
    /// </summary>
    [DispId(10)]
    void GetBaseSeriaInfo(out DateTime start_time, out DateTime end_time, out Int32 length, out UInt32 days);

    String RobustnessSettings				{ [DispId(11)][return: MarshalAs(UnmanagedType.BStr)]get; [DispId(11)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

    /// <summary>
    /// The settings struct is passed by value, so its layout must match the native one field for
    /// field.
    /// </summary>
    [DispId(12)]
    void CalcAsyncSamples([In] UInt32 _id, [In] SWFOParamsBase _settings);

    UInt32 CountSamples				{ [DispId(13)]get; }

    [DispId(14)]
    SWFOSampleData GetSample([In] UInt32 idx);

    [DispId(15)]
    Boolean GetIsSamplesCalced(out UInt32 _id);

    /// <summary>
    /// lock_Samples and unlock_Samples are separate calls. A caller pairing them needs a finally
    /// block so the unlock still runs if GetSample throws.
    /// </summary>
    [DispId(16)]
    void lock_Samples();

    [DispId(17)]
    void unlock_Samples();

    Boolean NeedForecast	  { [DispId(18)]get; [DispId(18)][param: In]set; }
  }
}
