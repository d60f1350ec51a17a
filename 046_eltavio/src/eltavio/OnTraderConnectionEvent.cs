/*
 * Pairs a boxed eventID with an eventCode of the BrokerErrorCode enum from CSGeneratorEnums. Both
 * are set by the constructor and readable or writable by property. The static properties array
 * names them in order.
 */
#pragma warning disable 1591
using CSGeneratorEnums;

namespace eltavio
{
    public class OnTraderConnectionEvent
    {
        private System.ValueType _eventID;
        /// <summary>
        /// The enum field cannot be null, but it keeps whatever value is passed, including one cast
        /// from an integer with no declared member.
        /// </summary>
        private BrokerErrorCode _eventCode;

        public static string[] properties;

        public OnTraderConnectionEvent(System.ValueType __eventID, BrokerErrorCode __eventCode)
        {
            _eventID = __eventID;
            _eventCode = __eventCode;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public BrokerErrorCode eventCode
        {
            get { return _eventCode; }
            set { _eventCode = value; }
        }

        static OnTraderConnectionEvent()
        {
            properties = new string[] { "eventID", "eventCode" };
        }
    }
}
