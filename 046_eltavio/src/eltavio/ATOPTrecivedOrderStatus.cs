/*
 * Holds an eventID and an mcID as boxed System.ValueType values. The constructor sets both, and
 * matching get/set properties read or replace them. The static properties array lists the two
 * names in constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class ATOPTrecivedOrderStatus
    {
        private System.ValueType _eventID;
        private System.ValueType _mcID;

        /// <summary>
        /// The static constructor fills this with the property names.
        /// </summary>
        public static string[] properties;

        public ATOPTrecivedOrderStatus(System.ValueType __eventID, System.ValueType __mcID)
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

        static ATOPTrecivedOrderStatus()
        {
            properties = new string[] { "eventID", "mcID" };
        }
    }
}
