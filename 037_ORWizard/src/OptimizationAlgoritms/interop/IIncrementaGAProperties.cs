using System;
using System.Runtime.InteropServices;

namespace OptimizationAlgoritms.interop
{
  /// <summary>
  /// Getters come after the inherited setters in the vtable, so their order must match the native
  /// interface exactly.
  /// </summary>
  [ComImport, Guid("4CC412C8-34E2-46A9-A16D-E0E7B735A3BC")]
  [TypeIdentifier]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IIncrementaGAProperties : IGeneticAlgorithmProperties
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
    /// Replacement scheme and offspring count exist only on the incremental variant.
    /// </summary>
    void SetReplacementScheme([In] EReplacementScheme _Val);
    EReplacementScheme GetReplacementScheme();

    void SetOffspringNumber([In] uint _Val);
    uint GetOffspringNumber();
  }
}
