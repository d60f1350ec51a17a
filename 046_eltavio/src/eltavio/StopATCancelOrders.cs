/*
 * Holds a boxed cmdID and m_controller_id plus two boxed dialog flags, isDialogShowed and
 * isDialogOKBtn. The constructor assigns all four positionally, and each has its own get/set
 * property. The static properties array names them in constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class StopATCancelOrders
    {
        private System.ValueType _cmdID;
        private System.ValueType _m_controller_id;
        /// <summary>
        /// The dialog fields are System.ValueType, not bool, so any boxed struct or null is
        /// accepted. The class does not relate isDialogOKBtn to isDialogShowed; a reader must unbox
        /// each one to the type that was boxed.
        /// </summary>
        private System.ValueType _isDialogShowed;
        private System.ValueType _isDialogOKBtn;

        public static string[] properties;

        public StopATCancelOrders(System.ValueType __cmdID, System.ValueType __m_controller_id, System.ValueType __isDialogShowed, System.ValueType __isDialogOKBtn)
        {
            _cmdID = __cmdID;
            _m_controller_id = __m_controller_id;
            _isDialogShowed = __isDialogShowed;
            _isDialogOKBtn = __isDialogOKBtn;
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

        public System.ValueType isDialogShowed
        {
            get { return _isDialogShowed; }
            set { _isDialogShowed = value; }
        }

        public System.ValueType isDialogOKBtn
        {
            get { return _isDialogOKBtn; }
            set { _isDialogOKBtn = value; }
        }

        static StopATCancelOrders()
        {
            properties = new string[] { "cmdID", "m_controller_id", "isDialogShowed", "isDialogOKBtn" };
        }
    }
}
