using PowerLanguage;

/// <summary>
/// The members of the native glue that FunctionSeries.cs calls. Natively they switch the engine
/// into a function's context; here they hand the switch to the engine that runs the study.
/// </summary>
internal partial class Module1
{
    /// <summary>Enters the context of a function: its data stream, barsAgo bars back.</summary>
    internal static void EnterFunctionContext(IStudyHost stub, bool series, int barsAgo, int dataStream)
    {
        stub.Enter(dataStream, barsAgo);
    }

    /// <summary>Leaves the context that the matching EnterFunctionContext entered.</summary>
    internal static void LeaveFunctionContext(IStudyHost stub)
    {
        stub.Leave();
    }
}
