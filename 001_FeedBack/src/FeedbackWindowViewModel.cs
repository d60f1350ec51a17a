/*
 * Backs the feedback form with bindable properties, most of which read and write Settings.Default
 * directly, so the user's name, mail, chosen type and attachment boxes carry over between runs
 * once the settings are saved. Description and Status live only in this instance. Send, run
 * through SendCommand, saves the settings, builds a FeedbackCollectorParams from the properties,
 * collects the report and posts it. Success raises Sent, and failure puts the error text into
 * Status.
 */
using BrineLia;
using FeedbackCollector;
using FeedBack.Properties;
using System;
using System.Windows.Input;

namespace FeedBack
{
    /// <summary>
    /// The feedback form's data: the user's name and mail, the type and text of the report, and what
    /// to attach, kept between runs in the settings. Send collects and posts the report.
    /// </summary>
    public class FeedbackWindowViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts empty, so SendCommand cannot run until the user types text that is not all
        /// whitespace.
        /// </summary>
        private string _description = "";
        private string _status = "";
        /// <summary>
        /// True only while Send runs; it is reset in a finally block so a thrown exception does not
        /// leave the command disabled.
        /// </summary>
        private bool _isSending;

        /// <summary>
        /// Raised only after a successful post; MainWindow closes itself on it.
        /// </summary>
        public event EventHandler Sent;

        public FeedbackWindowViewModel()
        {
            // Can-execute is false during a send and while Description is null, empty or
            // whitespace.
            SendCommand = new BaseCommand(Send, () => !_isSending && !string.IsNullOrWhiteSpace(Description));
        }

        public ICommand SendCommand { get; private set; }

        /// <summary>
        /// Builds a new two-entry array on each read. Send casts SelectedFeedbackType straight to
        /// ETypeFeedback, so where the form uses that value as an index into this list, this order
        /// must match the enum's values for Bug and Feature.
        /// </summary>
        public string[] FeedbackTypes
        {
            get
            {
                return new[]
                {
                    FeedbackCollectorParams.GetFeedbackTypeName(ETypeFeedback.Bug),
                    FeedbackCollectorParams.GetFeedbackTypeName(ETypeFeedback.Feature)
                };
            }
        }

        public int SelectedFeedbackType
        {
            get { return Settings.Default.SelectedFeedbackType; }
            // The settings-backed setters change only the in-memory values; they reach disk when
            // Send or the window's OnClosed calls Save.
            set { Settings.Default.SelectedFeedbackType = value; OnPropertyChanged("SelectedFeedbackType"); }
        }

        public string UserName
        {
            get { return Settings.Default.UserName; }
            set { Settings.Default.UserName = value; OnPropertyChanged("UserName"); }
        }

        public string UserMail
        {
            get { return Settings.Default.UserMail; }
            set { Settings.Default.UserMail = value; OnPropertyChanged("UserMail"); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; OnPropertyChanged("Description"); }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged("Status"); }
        }

        public bool AttachScreenshot
        {
            get { return Settings.Default.AttachScreenshot; }
            set { Settings.Default.AttachScreenshot = value; OnPropertyChanged("AttachScreenshot"); }
        }

        public bool AttachLogFiles
        {
            get { return Settings.Default.AttachLogFiles; }
            set { Settings.Default.AttachLogFiles = value; OnPropertyChanged("AttachLogFiles"); }
        }

        public bool AttachMinidump
        {
            get { return Settings.Default.AttachMinidump; }
            set { Settings.Default.AttachMinidump = value; OnPropertyChanged("AttachMinidump"); }
        }

        public bool AttachWspData
        {
            get { return Settings.Default.AttachWspData; }
            set { Settings.Default.AttachWspData = value; OnPropertyChanged("AttachWspData"); }
        }

        public bool AttachInstrumentsData
        {
            get { return Settings.Default.AttachInstrumentsData; }
            set { Settings.Default.AttachInstrumentsData = value; OnPropertyChanged("AttachInstrumentsData"); }
        }

        public bool AttachIndicators
        {
            get { return Settings.Default.AttachIndicators; }
            set { Settings.Default.AttachIndicators = value; OnPropertyChanged("AttachIndicators"); }
        }

        public bool AttachSignals
        {
            get { return Settings.Default.AttachSignals; }
            set { Settings.Default.AttachSignals = value; OnPropertyChanged("AttachSignals"); }
        }

        public bool AttachApplicationState
        {
            get { return Settings.Default.AttachApplicationState; }
            set { Settings.Default.AttachApplicationState = value; OnPropertyChanged("AttachApplicationState"); }
        }

        public bool UploadData
        {
            get { return Settings.Default.UploadData; }
            set { Settings.Default.UploadData = value; OnPropertyChanged("UploadData"); }
        }

        /// <summary>
        /// Runs synchronously: saving, collecting and posting all happen on the caller's thread
        /// before it returns.
        /// </summary>
        private void Send()
        {
            _isSending = true;
            try
            {
                // Saved first, so the user's entries persist even if collection or posting later
                // fails.
                Settings.Default.Save();
                // Arguments are positional and must follow the constructor's order; the literal
                // false values are options this form does not expose. bAppState is set after
                // construction through the object initializer.
                var p = new FeedbackCollectorParams(FeedbackCollector.FeedbackCollector.FeedbackPath,
                    (ETypeFeedback)SelectedFeedbackType, UserName, UserMail, Description,
                    UploadData, AttachScreenshot, AttachLogFiles, AttachMinidump, AttachWspData,
                    AttachInstrumentsData, false, AttachIndicators, AttachSignals, false, false, false)
                { bAppState = AttachApplicationState };
                string error;
                // A failed collection is only traced; the code still goes on to Send with the same
                // parameters.
                if (!FeedbackCollector.FeedbackCollector.Collect(p, null, out error))
                    System.Diagnostics.Trace.TraceError("Feedback: " + error);
                // On failure the error text is shown through Status and the window stays open for
                // another try.
                if (FeedbackCollector.FeedbackCollector.Send(p, ProductPathInfo.ProductPathInfo.MailPHPUrl, out error))
                    Sent?.Invoke(this, EventArgs.Empty);
                else
                    Status = error;
            }
            finally
            {
                _isSending = false;
            }
        }
    }
}
