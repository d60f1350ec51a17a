/*
 * Describes an order placement with a boxed cmdID and mcID, a tickType from the MTPA_RTPriceType
 * enum and a boxed tickValue. The constructor assigns all four positionally, and get/set
 * properties expose each one. The static properties array lists the names in constructor order.
 */
#pragma warning disable 1591
using CSGeneratorEnums;

namespace eltavio
{
    public class OrderEmulatorPlaceRealOrderCmd
    {
        private System.ValueType _cmdID;
        private System.ValueType _mcID;
        private MTPA_RTPriceType _tickType;
        /// <summary>
        /// Nothing here relates tickValue to tickType; each is stored and returned exactly as
        /// given, so a caller reading tickValue has to unbox it to whatever type was boxed.
        /// </summary>
        private System.ValueType _tickValue;

        public static string[] properties;

        /// <summary>
        /// cmdID and mcID share a type and sit side by side, so swapping them compiles without
        /// complaint.
        /// </summary>
        public OrderEmulatorPlaceRealOrderCmd(System.ValueType __cmdID, System.ValueType __mcID, MTPA_RTPriceType __tickType, System.ValueType __tickValue)
        {
            _cmdID = __cmdID;
            _mcID = __mcID;
            _tickType = __tickType;
            _tickValue = __tickValue;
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

        public MTPA_RTPriceType tickType
        {
            get { return _tickType; }
            set { _tickType = value; }
        }

        public System.ValueType tickValue
        {
            get { return _tickValue; }
            set { _tickValue = value; }
        }

        static OrderEmulatorPlaceRealOrderCmd()
        {
            properties = new string[] { "cmdID", "mcID", "tickType", "tickValue" };
        }
    }
}
