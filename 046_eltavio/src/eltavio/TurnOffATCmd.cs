#pragma warning disable 1591

namespace eltavio
{
    /// <summary>
    /// Pairs a boxed cmdID with a boxed m_controller_id, both set by the constructor and reachable
    /// through get/set properties. The static properties array lists the two names in order.
    /// </summary>
    public class TurnOffATCmd
    {
        private System.ValueType _cmdID;
        private System.ValueType _m_controller_id;

        public static string[] properties;

        /// <summary>
        /// Both parameters share one type, so passing them in swapped order compiles unnoticed.
        /// </summary>
        public TurnOffATCmd(System.ValueType __cmdID, System.ValueType __m_controller_id)
        {
            _cmdID = __cmdID;
            _m_controller_id = __m_controller_id;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public System.ValueType m_controller_id
        {
            get { return _m_controller_id; }
            set { _m_controller_id = value; }
        }

        static TurnOffATCmd()
        {
            properties = new string[] { "cmdID", "m_controller_id" };
        }
    }
}
