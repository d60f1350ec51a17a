/*
 * Holds a cmdID, an mcID and a placedID, all boxed System.ValueType values assigned by the
 * constructor. Each is exposed through a get/set property, and the static properties array lists
 * the three names in that order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class PlacedOrderRecivedInOrderEmulator
    {
        private System.ValueType _cmdID;
        private System.ValueType _mcID;
        private System.ValueType _placedID;

        public static string[] properties;

        /// <summary>
        /// All three parameters share one type, so the order in which they are passed is not
        /// checked.
        /// </summary>
        public PlacedOrderRecivedInOrderEmulator(System.ValueType __cmdID, System.ValueType __mcID, System.ValueType __placedID)
        {
            _cmdID = __cmdID;
            _mcID = __mcID;
            _placedID = __placedID;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public System.ValueType mcID
        {
            get { return _mcID; }
            set { _mcID = value; }
        }

        public System.ValueType placedID
        {
            get { return _placedID; }
            set { _placedID = value; }
        }

        static PlacedOrderRecivedInOrderEmulator()
        {
            properties = new string[] { "cmdID", "mcID", "placedID" };
        }
    }
}
