/*
 * Holds the user's choices for one feedback report: its type, contact details, description, and
 * flags that select which items to gather and whether to upload. Helper methods turn the flags
 * into yes/no decisions, and the type into a localized name.
 */
using System;

namespace FeedbackCollector
{
    public class FeedbackCollectorParams
    {
        public string path;

        public ETypeFeedback FeedbackType;

        public string UserName, UserMail, Description;

        public bool bUpload, bScreenshot, bLogs,
            bLogsBackup, bLogsRarely,
            bDumps, bWsp, bInstruments, bInstrumentsWithTickData, bIndicators,
            bSignals, bCustomResolutions;

        /// <summary>The product's own settings and state files (the form's application state option).</summary>
        public bool bAppState;

        public string FeedbackTypeName
        {
            get
            {
                return GetFeedbackTypeName(FeedbackType);
            }
        }

        /// <summary>
        /// Parameter order differs from field order: bLogsBackup and bLogsRarely come last.
        /// bAppState is not a parameter and stays false until set directly.
        /// </summary>
        public FeedbackCollectorParams(string path, ETypeFeedback FeedbackType, 
            string UserName, string UserMail, string Description,
            bool bUpload, bool bScreenshot, bool bLogs, bool bDumps, bool bWsp,
            bool bInstruments, bool bInstrumentsWithTickData, bool bIndicators,
            bool bSignals, bool bCustomResolutions, bool bLogsBackup, bool bLogsRarely)
        {
            this.path = path;
            this.FeedbackType = FeedbackType;
            this.UserName = UserName;
            this.UserMail = UserMail;
            this.Description = Description;
            this.bUpload = bUpload;
            this.bScreenshot = bScreenshot;
            this.bLogs = bLogs;
            this.bDumps = bDumps;
            this.bWsp = bWsp;
            this.bInstruments = bInstruments;
            this.bInstrumentsWithTickData = bInstrumentsWithTickData;
            this.bIndicators = bIndicators;
            this.bSignals = bSignals;
            this.bCustomResolutions = bCustomResolutions;
            this.bLogsBackup = bLogsBackup;
            this.bLogsRarely = bLogsRarely;
        }

        /// <summary>
        /// True if any of the five data flags is set; for example, only bSignals set gives true.
        /// bInstrumentsWithTickData, bScreenshot and bDumps do not count here.
        /// </summary>
        public bool NeedCollectData()
        {
            return bWsp || bInstruments || bIndicators || bSignals || bCustomResolutions;
        }

        /// <summary>
        /// Adds bLogs to the data flags. A report with only bScreenshot or bDumps set returns
        /// false, as do bLogsBackup and bLogsRarely on their own.
        /// </summary>
        public bool AreThereAnythingToCollect()
        {
            return NeedCollectData() || bLogs;
        }

        public override string ToString()
        {
            // Argument 9 goes through GetFeedbackTypeName, so this throws for any FeedbackType
            // other than Bug or Feature.
            return string.Format("bUpload={0},bScreenshot={1},bLogs={2},bDumps={3},bWsp={4},bInstruments={5},bInstrumentsWithTickData={6},bIndicators={7},bSignals={8},FeedbackType={9},bCustomResolutions={10}",
                bUpload, bScreenshot, bLogs, bDumps, bWsp, bInstruments, bInstrumentsWithTickData, bIndicators, bSignals, FeedbackTypeName, bCustomResolutions);
        }

        /// <summary>
        /// Maps only Bug and Feature to resource strings. Any other value throws a plain Exception,
        /// which also reaches FeedbackTypeName and ToString.
        /// </summary>
        public static string GetFeedbackTypeName(ETypeFeedback type)
        {
            switch (type)
            {
                case ETypeFeedback.Bug:
                    return Properties.Resources.EFeedback_Bug;
                case ETypeFeedback.Feature:
                    return Properties.Resources.EFeedback_Feature;
                default:
                    throw new Exception("Feedback type name unknown");
            }
        }
    }
}
