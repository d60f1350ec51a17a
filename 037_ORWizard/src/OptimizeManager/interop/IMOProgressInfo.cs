/*
 * Reports walk-forward run counts and the current run, each as a pair of values for runs and for
 * out-of-sample size, returned through out parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport]
  [TypeIdentifier]
  [Guid("92B601F9-C166-4DE1-AD53-FDA952E29555")]
  public interface IMOProgressInfo
  {
    [DispId(1)]
    void GetWFRunCount(out UInt32 _idx_by_runs_cnt, out UInt32 _idx_by_oos_size_cnt);

    [DispId(2)]
    void GetCurrentWFRun(out UInt32 _idx_by_runs, out UInt32 _idx_by_oss_size);
  }
}
