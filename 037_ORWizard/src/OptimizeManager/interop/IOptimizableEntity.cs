/*
 * Controls a running optimization. Execute takes a command ID, and Brake, Pause and Resume are
 * plain calls. Properties report total and current case counts, completion, and CPU usage with its
 * maximum.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [ComImport, Guid("A52169B6-29B9-4799-B45E-5E1EF171E84A")]
  [TypeIdentifier]
  public interface IOptimizableEntity
  {
    [DispId(1)]
    void Execute([In]Int32 cmdID);
    [DispId(2)]
    void Brake();

    UInt64 TotalCaseCount { [DispId(10)]get; }
    UInt64 CurrentCase { [DispId(11)]get; }
    Boolean IsFinished { [DispId(13)]get; }

    [DispId(20)]
    void Pause();

    [DispId(21)]
    void Resume();

    UInt32 CpuUsage { [DispId(22)]get; [DispId(22)][param: In]set; }
    UInt32 MaxNumOfCpuUsage { [DispId(23)]get; }
  }
}
