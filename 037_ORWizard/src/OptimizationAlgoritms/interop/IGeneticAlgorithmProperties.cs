/*
 * Declares the setters shared by the genetic algorithm property objects as an IUnknown-based COM
 * interface, so calls are bound by vtable slot in the order declared. The simple and incremental
 * property interfaces repeat these setters first and then add their own getters.
 */
using System;
using System.Runtime.InteropServices;

namespace OptimizationAlgoritms.interop
{
  [ComImport, Guid("7F654CF5-3D2E-4538-A86F-4550A0A9A460")]
  [TypeIdentifier]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IGeneticAlgorithmProperties
  {
    void SetPopulationSize([In] uint _Size, [In, MarshalAs(UnmanagedType.I4)] int _lock_recalc);
    void SetCrossOverProbability([In] Double _Val);
    void SetMutationProbability([In] Double _Val);
    void SetConvergenceType([In]EGeneticAlgorithmConvergenceType _Val);
    void SetGenerationCount([In] uint _Val);
    void SetMinGenerationCount([In] uint _Val);
    void SetConvergenceRate([In] Double _Val);
  }
}
