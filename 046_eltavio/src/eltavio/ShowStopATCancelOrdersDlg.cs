/*
 * Pairs a boxed cmdID with a boxed m_controller_id, both set by the constructor and open to
 * get/set. The static properties array names them in that order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class ShowStopATCancelOrdersDlg
    {
        private System.ValueType _cmdID;
        /// <summary>
        /// Being a System.ValueType, this can be null or any boxed struct.
        /// </summary>
        private System.ValueType _m_controller_id;

        public static string[] properties;

        public ShowStopATCancelOrdersDlg(System.ValueType __cmdID, System.ValueType __m_controller_id)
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

        static ShowStopATCancelOrdersDlg()
        {
            properties = new string[] { "cmdID", "m_controller_id" };
        }
    }
}
