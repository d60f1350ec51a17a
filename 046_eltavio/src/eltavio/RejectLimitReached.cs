/*
 * Records a boxed eventID, m_controller_id, rejectCnt and rejectLimit. The constructor assigns all
 * four together, and get/set properties expose each one. The static properties array names them in
 * constructor order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class RejectLimitReached
    {
        private System.ValueType _eventID;
        private System.ValueType _m_controller_id;
        /// <summary>
        /// The count and the limit are stored independently; this class never compares them, so
        /// rejectCnt 3 with rejectLimit 2, for example, is kept as given.
        /// </summary>
        private System.ValueType _rejectCnt;
        private System.ValueType _rejectLimit;

        public static string[] properties;

        /// <summary>
        /// Four same-typed parameters in a row mean a swapped rejectCnt and rejectLimit still
        /// compiles.
        /// </summary>
        public RejectLimitReached(System.ValueType __eventID, System.ValueType __m_controller_id, System.ValueType __rejectCnt, System.ValueType __rejectLimit)
        {
            _eventID = __eventID;
            _m_controller_id = __m_controller_id;
            _rejectCnt = __rejectCnt;
            _rejectLimit = __rejectLimit;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public System.ValueType m_controller_id
        {
            get { return _m_controller_id; }
            set { _m_controller_id = value; }
        }

        public System.ValueType rejectCnt
        {
            get { return _rejectCnt; }
            set { _rejectCnt = value; }
        }

        public System.ValueType rejectLimit
        {
            get { return _rejectLimit; }
            set { _rejectLimit = value; }
        }

        static RejectLimitReached()
        {
            properties = new string[] { "eventID", "m_controller_id", "rejectCnt", "rejectLimit" };
        }
    }
}
