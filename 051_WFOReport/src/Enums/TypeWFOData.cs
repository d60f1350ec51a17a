namespace WFOReport.Enums
{
    /// <summary>
    /// What a report column holds: the in-sample and out-of-sample dates, the inputs written in one
    /// column or one column an input, or a plain result value.
    /// </summary>
    public enum TypeWFOData
    {
        Value,
        DateISBegin,
        DateISEnd,
        DateOOSBegin,
        DateOOSEnd,
        SingleInput,
        Allinputs
    }

    /// <summary>
    /// Auto columns are widened to fit their widest value and header; Fixed columns keep their width.
    /// </summary>
    public enum WFOColumnWidth
    {
        Fixed,
        Auto
    }
}
