/*
 * Records three identifiers, SrcProcessID, SrcEventID and NewEventID, as boxed System.ValueType
 * values. The constructor assigns all three together, and setters can replace each one later. The
 * static properties array names them in that same order.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class FromProcessEventGenEvent
    {
        private System.ValueType _SrcProcessID;
        private System.ValueType _SrcEventID;
        private System.ValueType _NewEventID;

        public static string[] properties;

        /// <summary>
        /// All three parameters share one type, so passing the source and new IDs in swapped order
        /// compiles and is stored unnoticed.
        /// </summary>
        public FromProcessEventGenEvent(System.ValueType __SrcProcessID, System.ValueType __SrcEventID, System.ValueType __NewEventID)
        {
            _SrcProcessID = __SrcProcessID;
            _SrcEventID = __SrcEventID;
            _NewEventID = __NewEventID;
        }

        public System.ValueType SrcProcessID
        {
            get { return _SrcProcessID; }
            set { _SrcProcessID = value; }
        }

        public System.ValueType SrcEventID
        {
            get { return _SrcEventID; }
            set { _SrcEventID = value; }
        }

        public System.ValueType NewEventID
        {
            get { return _NewEventID; }
            set { _NewEventID = value; }
        }

        static FromProcessEventGenEvent()
        {
            properties = new string[] { "SrcProcessID", "SrcEventID", "NewEventID" };
        }
    }
}
