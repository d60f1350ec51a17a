using BrineLia;

namespace FeedBack
{
    /// <summary>Keeps the feedback form's settings in the product's Feedback.config.</summary>
    public class FeedbackSettingsProvider : CustomSettingsProvider
    {
        public FeedbackSettingsProvider()
            : base("FeedBack", ProductPathInfo.ProductPathInfo.FeedbackSettingsFilePath)
        {
        }
    }
}
