namespace WFOReport.Model
{
    /// <summary>
    /// One property of the summary that the next views show: its name and value.
    /// </summary>
    public class SummaryInfoItem
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
