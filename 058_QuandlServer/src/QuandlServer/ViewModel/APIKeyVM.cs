/*
 * View model for an API key dialog. It holds the key, the premium-calls setting and the dialog's
 * result flags, and each setter raises PropertyChanged for data binding.
 */
namespace QuandlServer.ViewModel
{
    public class APIKeyVM : BrineLia.BaseViewModel
    {
        public string APIKey
        {
            get { return this._apiKey; }
            set
            {
                this._apiKey = value;
                OnPropertyChanged(() => APIKey);
            }
        }
        private string _apiKey;

        public bool IsOK
        {
            get { return this._isOK; }
            set
            {
                this._isOK = value;
                OnPropertyChanged(() => IsOK);
            }
        }
        private bool _isOK;

        public bool IsAutoClose
        {
            get { return this._isAutoClose; }
            set
            {
                this._isAutoClose = value;
                OnPropertyChanged(() => IsAutoClose);
            }
        }
        private bool _isAutoClose;

        public bool IsPremiumCalls
        {
            get { return this._isPremiumCalls; }
            set
            {
                this._isPremiumCalls = value;
                OnPropertyChanged(() => IsPremiumCalls);
            }
        }
        private bool _isPremiumCalls;

        /// <summary>
        /// The backing fields are set directly, so construction raises no change notifications.
        /// IsOK and IsAutoClose start as false.
        /// </summary>
        public APIKeyVM(string apiKey, bool isPremiumCalls) : base()
        {
            this._apiKey = apiKey;
            this._isPremiumCalls = isPremiumCalls;
        }

        public override void Dispose()
        {
            
        }
    }
}
