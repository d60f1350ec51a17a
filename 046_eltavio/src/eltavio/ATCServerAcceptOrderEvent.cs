/*
 * Carries three values as one serializable object: two boxed identifiers and an order, all set by
 * the constructor and then readable or replaceable through plain properties that check nothing.
 */
using System;

namespace eltavio
{
    [Serializable]
    public class ATCServerAcceptOrderEvent
    {
        /// <summary>
        /// Names the three properties in the same order as the constructor's parameters; the array
        /// is static, so every instance shares it.
        /// </summary>
        public static string[] properties = { "eventID", "mcID", "order" };

        public ATCServerAcceptOrderEvent(ValueType __eventID, ValueType __mcID, CMTStrategyOrder __order)
        {
            _eventID = __eventID;
            _mcID = __mcID;
            _order = __order;
        }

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
