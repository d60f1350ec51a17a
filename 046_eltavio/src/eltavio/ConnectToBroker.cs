/*
 * Pairs a cmdID with a profileID, both boxed System.ValueType values set by the constructor.
 * Get/set properties expose them, and the static properties array names them in that order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class ConnectToBroker
    {
        private System.ValueType _cmdID;
        private System.ValueType _profileID;

        public static string[] properties;

        public ConnectToBroker(System.ValueType __cmdID, System.ValueType __profileID)
        {
            // Arguments are stored by position, and both share one type, so swapping them still
            // compiles.
            _cmdID = __cmdID;
            _profileID = __profileID;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public System.ValueType profileID
        {
            get { return _profileID; }
            set { _profileID = value; }
        }

        static ConnectToBroker()
        {
            properties = new string[] { "cmdID", "profileID" };
        }
    }
}
