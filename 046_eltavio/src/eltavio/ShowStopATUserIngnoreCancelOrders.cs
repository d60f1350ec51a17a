/*
 * Has the same shape as ShowStopATCancelOrdersDlg: a boxed cmdID and m_controller_id set by the
 * constructor, get/set properties, and a static properties array naming both in order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class ShowStopATUserIngnoreCancelOrders
    {
        private System.ValueType _cmdID;
        /// <summary>
        /// No check links this id to cmdID; each is stored as passed.
        /// </summary>
        private System.ValueType _m_controller_id;

        public static string[] properties;

        public ShowStopATUserIngnoreCancelOrders(System.ValueType __cmdID, System.ValueType __m_controller_id)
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

        static ShowStopATUserIngnoreCancelOrders()
        {
            properties = new string[] { "cmdID", "m_controller_id" };
        }
    }
}
