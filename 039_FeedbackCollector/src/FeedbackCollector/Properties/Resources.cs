namespace FeedbackCollector.Properties
{
    /// <summary>The names of the feedback types as the form and the report show them.</summary>
    internal static class Resources
    {
        internal static string EFeedback_Bug { get { return "Bug"; } }

        internal static string EFeedback_Feature { get { return "Feature"; } }
    }
}
