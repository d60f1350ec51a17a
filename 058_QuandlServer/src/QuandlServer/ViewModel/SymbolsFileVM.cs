/*
 * Progress model for getting one exchange's symbols file in three steps: download, unpack and
 * read. StateFile selects the step. ProgressView turns JobProgress and AllProgress into text for
 * that step: megabytes while downloading, an item count while reading and a fixed message while
 * unpacking. A change of state resets both counters, so each step starts from zero.
 */
using QuandlServer.Properties;
using BrineLia;
using System;

namespace QuandlServer.ViewModel
{
    public class SymbolsFileVM : Notify
    {
        public string NameProgress
        {
            get { return this._nameProgress; }
            set
            {
                this._nameProgress = value;
                OnPropertyChanged(() => NameProgress);
            }
        }
        private string _nameProgress;

        public string Exchange
        {
            get { return this._exchange; }
            private set
            {
                this._exchange = value;
                OnPropertyChanged(() => Exchange);
            }
        }
        private string _exchange;

        /// <summary>
        /// A value of 1 means the total is not yet known, and the views show their start message
        /// until AllProgress is above 1.
        /// </summary>
        private Int64 _allProgress = 1;
        public Int64 AllProgress
        {
            get { return this._allProgress; }
            set {
                if (_allProgress != value)
                {
                    this._allProgress = value;
                    OnPropertyChanged(() => AllProgress);
                    OnPropertyChanged(() => ProgressView);
                }
            }
        }

        /// <summary>
        /// Unlike the AllProgress setter, this one notifies even when the value does not change.
        /// </summary>
        public Int64 JobProgress
        {
            get { return this._jobProgress; }
            set
            {
                this._jobProgress = value;
                OnPropertyChanged(() => JobProgress);
                OnPropertyChanged(() => ProgressView);
            }
        }
        private Int64 _jobProgress;
        private bool _isLoading = true;
        public bool IsLoading
        {
            get { return _isLoading; }
            set {
                _isLoading = value;
                OnPropertyChanged(() => IsLoading);
            }
        }

        public bool IsError
        {
            get { return this._isError; }
            set
            {
                this._isError = value;
                OnPropertyChanged(() => IsError);
            }
        }
        private bool _isError;

        public string Error
        {
            get { return this._error; }
            set
            {
                this._error = value;
                OnPropertyChanged(() => Error);
            }
        }
        private string _error;

        public string StepView { 
            get {
                return string.Format(Resources.ProgressStep, CurrentStep, AllStep);
            }
        }

        public string DownloadView{
            get {
                // Bytes become megabytes rounded to two places, so 5242880 of 10485760 shows as 5
                // and 10.
                if (AllProgress > 1)
                    return string.Format(Resources.ProgressDownload, Math.Round((((double)JobProgress) / 1024 / 1024), 2), Math.Round((((double)AllProgress) / 1024 / 1024), 2));
                return Resources.ProgressStartDownload;
            }
        }

        public string ReadingView{
            get {
                if (AllProgress > 1)
                    return string.Format(Resources.ProgressReading, JobProgress, AllProgress);
                return Resources.ProgressStartReading;
            }
        }

        public string ProgressView
        {
            get
            {
                switch (StateFile)
                {
                    case EStateFileType.Unpacking: return Resources.ProgressUnpacking;
                    case EStateFileType.Reading: return ReadingView;
                    default: return DownloadView;
                }
            }
        }

        /// <summary>
        /// The step notifications fire before the counters are reset, and the resets raise
        /// ProgressView again. Setting the current state again does nothing.
        /// </summary>
        public EStateFileType StateFile {
            get { return _stateFile; }
            set { 
                if (_stateFile != value)
                {
                    _stateFile = value;
                    OnPropertyChanged(() => CurrentStep);
                    OnPropertyChanged(() => StepView);
                    OnPropertyChanged(() => ProgressView);
                    JobProgress = 0;
                    AllProgress = 1;
                }
            }
        }
        private EStateFileType _stateFile;

        public int AllStep { get {
            return 3;
        } }

        /// <summary>
        /// Unpacking is step 2 and Reading is step 3. Any other state, including the enum's default
        /// value, counts as step 1, the download.
        /// </summary>
        public int CurrentStep
        {
            get {
                switch (StateFile) {
                    case EStateFileType.Unpacking: return 2;
                    case EStateFileType.Reading: return 3;
                    default: return 1;
                }
            }
        }

        public SymbolsFileVM(string exchange)
        {
            this.Exchange = exchange;
        }

    }
}
