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
    // The inherited setters come first in the vtable; a COM interface declared in .NET holds only the
    // members it declares itself, so they are declared again here.
    new void SetPopulationSize([In] uint _Size, [In, MarshalAs(UnmanagedType.I4)] int _lock_recalc);
    new void SetCrossOverProbability([In] Double _Val);
    new void SetMutationProbability([In] Double _Val);
    new void SetConvergenceType([In]EGeneticAlgorithmConvergenceType _Val);
    new void SetGenerationCount([In] uint _Val);
    new void SetMinGenerationCount([In] uint _Val);
    new void SetConvergenceRate([In] Double _Val);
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
