/*
 * Keeps one boxed eventID behind a get/set property and names it in the static properties array,
 * which the static constructor fills once for the type.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class OnATMMarketPostionRefireEvent
    {
        private System.ValueType _eventID;

        public static string[] properties;

        public OnATMMarketPostionRefireEvent(System.ValueType __eventID)
        {
            _eventID = __eventID;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        static OnATMMarketPostionRefireEvent()
        {
            properties = new string[] { "eventID" };
        }
    }
}
