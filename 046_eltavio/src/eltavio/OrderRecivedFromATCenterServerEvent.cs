/*
 * Holds an eventID and an mcID, both boxed System.ValueType values set by the constructor. Get/set
 * properties expose them, and the static properties array names them in that order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class OrderRecivedFromATCenterServerEvent
    {
        private System.ValueType _eventID;
        /// <summary>
        /// A boxed field like this can be null, and nothing here checks it.
        /// </summary>
        private System.ValueType _mcID;

        public static string[] properties;

        public OrderRecivedFromATCenterServerEvent(System.ValueType __eventID, System.ValueType __mcID)
        {
            _eventID = __eventID;
            _mcID = __mcID;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public System.ValueType mcID
        {
            get { return _mcID; }
            set { _mcID = value; }
        }

        static OrderRecivedFromATCenterServerEvent()
        {
            properties = new string[] { "eventID", "mcID" };
        }
    }
}
