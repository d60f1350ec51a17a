using System;
using System.Runtime.InteropServices;

namespace OptimizationAlgoritms.interop
{
  /// <summary>
  /// Same getter order as the incremental interface, followed by the elitism pair; the order fixes
  /// vtable slots.
  /// </summary>
  [ComImport, Guid("E3A593DD-443A-4FAB-B9F3-4E21F7BD80D9")]
  [TypeIdentifier]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ISimpleGAProperties : IGeneticAlgorithmProperties
  {
    uint GetPopulationSize();
    Double GetCrossOverProbability();
    Double GetMutationProbability();
    EGeneticAlgorithmConvergenceType GetConvergenceType();
    uint GetGenerationCount();
    uint GetMinGenerationCount();
    Double GetConvergenceRate();

    /// <summary>
    /// Boolean marshals as a 4-byte BOOL by default here.
    /// </summary>
    void SetEnableElitism([In] Boolean _Val);
    Boolean GetEnableElitism();
  }
}
