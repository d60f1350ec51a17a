#pragma warning disable 1591

namespace eltavio
{
    /// <summary>
    /// Has the same four members as StopATCancelOrders: a boxed cmdID and m_controller_id plus the
    /// isDialogShowed and isDialogOKBtn values. The constructor sets them in that order, get/set
    /// properties expose each, and the static properties array lists the names.
    /// </summary>
    public class StopATClosePosition
    {
        private System.ValueType _cmdID;
        private System.ValueType _m_controller_id;
        /// <summary>
        /// These two are stored as boxed System.ValueType, so a boxed bool must be unboxed with
        /// (bool). Unboxing to any other type throws InvalidCastException, and the class keeps no
        /// link between the two values.
        /// </summary>
        private System.ValueType _isDialogShowed;
        private System.ValueType _isDialogOKBtn;

        public static string[] properties;

        public StopATClosePosition(System.ValueType __cmdID, System.ValueType __m_controller_id, System.ValueType __isDialogShowed, System.ValueType __isDialogOKBtn)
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

        static StopATClosePosition()
        {
            properties = new string[] { "cmdID", "m_controller_id", "isDialogShowed", "isDialogOKBtn" };
        }
    }
}
