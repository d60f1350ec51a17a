#pragma warning disable 1591

namespace eltavio
{
    /// <summary>
    /// Pairs a boxed eventID with a boxed isOn value, both set by the constructor and exposed
    /// through get/set properties. The static properties array names them in that order.
    /// </summary>
    public class SwitchAutoTradingCOMAutoEvent
    {
        private System.ValueType _eventID;
        /// <summary>
        /// isOn is typed System.ValueType, so it accepts null or any boxed struct, not only a bool.
        /// </summary>
        private System.ValueType _isOn;

        public static string[] properties;

        public SwitchAutoTradingCOMAutoEvent(System.ValueType __eventID, System.ValueType __isOn)
        {
            _eventID = __eventID;
            _isOn = __isOn;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public System.ValueType isOn
        {
            get { return _isOn; }
            set { _isOn = value; }
        }

        static SwitchAutoTradingCOMAutoEvent()
        {
            properties = new string[] { "eventID", "isOn" };
        }
    }
}
