namespace OptimizationAlgoritms.interop
{
    /// <summary>
    /// When the genetic optimisation stops, as the optimiser's type library declares it (no member is named by
    /// the managed code; it passes the value through).
    /// </summary>
    public enum EGeneticAlgorithmConvergenceType
    {
        eGACT_GenerationCount,
        eGACT_Convergence
    }

    /// <summary>
    /// How new individuals replace the population in the incremental genetic algorithm (passed through).
    /// </summary>
    public enum EReplacementScheme
    {
        eRS_ReplaceParent,
        eRS_ReplaceRandom,
        eRS_ReplaceWorst,
        eRS_ReplaceBest
    }
}
