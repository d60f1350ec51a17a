using System;

namespace eltavio
{
    [Serializable]
    public class AddOrderStatusForSendToATCServerEvent
    {
        public static string[] properties = { "eventID", "mcID", "order" };

        public AddOrderStatusForSendToATCServerEvent(ValueType __eventID, ValueType __mcID, CMTStrategyOrder __order)
        {
            _eventID = __eventID;
            _mcID = __mcID;
            _order = __order;
        }

        /// <summary>
        /// Accepts any boxed struct or null; an int stored here must be read back with (int), since
        /// (long) on a boxed int throws InvalidCastException.
        /// </summary>
        private ValueType _eventID;
        public ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        private ValueType _mcID;
        public ValueType mcID
        {
            get { return _mcID; }
            set { _mcID = value; }
        }

        private CMTStrategyOrder _order;
        public CMTStrategyOrder order
        {
            get { return _order; }
            set { _order = value; }
        }
    }
}
