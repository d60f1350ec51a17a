namespace ORWizard.Robustness.Enums
{
    /// <summary>
    /// The criteria a robustness test can check; each has its text in the resources as "Robustness_" + name.
    /// </summary>
    public enum ERobustnessCriterion
    {
        NetProfit,
        TotalProfit,
        ProfitFactor,
        MaxDrawDown,
        MaxDDAnySingleRun,
        NumberOfTrades,
        NumOfProfitableRuns,
        SingleRunContribution_TotalProfit,
        SingleRunContribution_ProfitableRunTotal,
        CustomFitnessFunction,
        Robustness
    }

    /// <summary>
    /// The kind of a criterion's operand: a percent, a percent of an input, or money.
    /// </summary>
    public enum ERobustnessOperand
    {
        Percent,
        PercentInput,
        Money
    }

    /// <summary>
    /// How a computed value is compared with the operand's value.
    /// </summary>
    public enum ERobustnessOperation
    {
        Equally,
        Less,
        LessEqually,
        More,
        MoreEqually
    }

    /// <summary>
    /// The input a percent operand is taken of; None when it is of no input.
    /// </summary>
    public enum ERobustnessInput
    {
        None,
        Input
    }
}
