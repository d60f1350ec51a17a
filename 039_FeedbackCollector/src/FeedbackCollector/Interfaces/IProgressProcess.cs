namespace FeedbackCollector.Interfaces
{
    /// <summary>Shows the collector's progress; a user's stop is seen through IsStopped.</summary>
    public interface IProgressProcess
    {
        bool IsStopped { get; }

        void SetProgress(string text);
    }
}
