using System;

namespace FeedbackCollector
{
    /// <summary>
    /// Sealed so callers can catch exactly this type to tell a user stop apart from a real failure.
    /// </summary>
    public sealed class ProgressStoppedException : Exception
    {
        #region Constructors

        /// <summary>
        /// Creates a new ProgressStoppedException with the given message.
        /// </summary>
        public ProgressStoppedException(string text) : base(text) {}

        #endregion
    }
}
