#pragma warning disable 1591

namespace eltavio
{
    /// <summary>
    /// Carries a boxed cmdID, atmHostID and mcID, all assigned together by the constructor. Each is
    /// readable and replaceable through its own property, and the static properties array names the
    /// three in constructor order.
    /// </summary>
    public class UpdateCtxForOrderCmd
    {
        private System.ValueType _cmdID;
        private System.ValueType _atmHostID;
        private System.ValueType _mcID;

        public static string[] properties;

        /// <summary>
        /// All three parameters are System.ValueType, so their order is not checked at compile
        /// time, and null is accepted for each.
        /// </summary>
        public UpdateCtxForOrderCmd(System.ValueType __cmdID, System.ValueType __atmHostID, System.ValueType __mcID)
        {
            _cmdID = __cmdID;
            _atmHostID = __atmHostID;
            _mcID = __mcID;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public System.ValueType atmHostID
        {
            get { return _atmHostID; }
            set { _atmHostID = value; }
        }

        public System.ValueType mcID
        {
            get { return _mcID; }
            set { _mcID = value; }
        }

        static UpdateCtxForOrderCmd()
        {
            properties = new string[] { "cmdID", "atmHostID", "mcID" };
        }
    }
}
