/*
 * Bundles an eventID with symbol and account strings, all set by the constructor and each readable
 * or replaceable through its own property. The static properties array lists the three names in
 * constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class NotifyForTraders
    {
        private System.ValueType _eventID;
        private string _symbol;
        private string _account;

        public static string[] properties;

        /// <summary>
        /// The two strings are stored untouched: there is no trimming, null check or validation
        /// against each other.
        /// </summary>
        public NotifyForTraders(System.ValueType __eventID, string __symbol, string __account)
        {
            _eventID = __eventID;
            _symbol = __symbol;
            _account = __account;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public string symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }

        public string account
        {
            get { return _account; }
            set { _account = value; }
        }

        static NotifyForTraders()
        {
            properties = new string[] { "eventID", "symbol", "account" };
        }
    }
}
