/*
 * Snapshots an order as nine values: an eventID, an mcID, the remaining quantity and limit and
 * stop prices, all boxed, plus the order action, category, type and status, which are typed by
 * enums from CSGeneratorEnums. The constructor takes all nine positionally and stores each without
 * checks. Every value has its own get/set property, so fields can change independently after
 * construction. The static properties array lists the names in constructor order.
 */
#pragma warning disable 1591
using CSGeneratorEnums;

namespace eltavio
{
    public class OrderRecivedInChartTradingDataSource
    {
        private System.ValueType _eventID;
        private System.ValueType _mcID;
        /// <summary>
        /// The quantity and both prices keep whatever numeric type the caller boxed, so reading
        /// limitPrice as a double after an int was boxed throws InvalidCastException on unbox.
        /// </summary>
        private System.ValueType _orderRemainQuantity;
        private System.ValueType _limitPrice;
        private System.ValueType _stopPrice;
        /// <summary>
        /// The four enum fields cannot be null, unlike the boxed ones above, but they keep any
        /// value cast into them.
        /// </summary>
        private MTPA_OrdrActn _orderAction;
        private MTPA_OrdrCtgry _orderCategory;
        private MTPA_OrdrType _orderType;
        private MTPA_OrdrsStatus _orderStatus;

        public static string[] properties;

        /// <summary>
        /// Five System.ValueType parameters come first and in a row, so swapping limitPrice and
        /// stopPrice, for example, compiles and is stored unnoticed.
        /// </summary>
        public OrderRecivedInChartTradingDataSource(System.ValueType __eventID, System.ValueType __mcID, System.ValueType __orderRemainQuantity, System.ValueType __limitPrice, System.ValueType __stopPrice, MTPA_OrdrActn __orderAction, MTPA_OrdrCtgry __orderCategory, MTPA_OrdrType __orderType, MTPA_OrdrsStatus __orderStatus)
        {
            _eventID = __eventID;
            _mcID = __mcID;
            _orderRemainQuantity = __orderRemainQuantity;
            _limitPrice = __limitPrice;
            _stopPrice = __stopPrice;
            _orderAction = __orderAction;
            _orderCategory = __orderCategory;
            _orderType = __orderType;
            _orderStatus = __orderStatus;
        }

        public System.ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public System.ValueType mcID
        {
            get { return _mcID; }
            set { _mcID = value; }
        }

        public System.ValueType orderRemainQuantity
        {
            get { return _orderRemainQuantity; }
            set { _orderRemainQuantity = value; }
        }

        public System.ValueType limitPrice
        {
            get { return _limitPrice; }
            set { _limitPrice = value; }
        }

        public System.ValueType stopPrice
        {
            get { return _stopPrice; }
            set { _stopPrice = value; }
        }

        public MTPA_OrdrActn orderAction
        {
            get { return _orderAction; }
            set { _orderAction = value; }
        }

        public MTPA_OrdrCtgry orderCategory
        {
            get { return _orderCategory; }
            set { _orderCategory = value; }
        }

        public MTPA_OrdrType orderType
        {
            get { return _orderType; }
            set { _orderType = value; }
        }

        public MTPA_OrdrsStatus orderStatus
        {
            get { return _orderStatus; }
            set { _orderStatus = value; }
        }

        static OrderRecivedInChartTradingDataSource()
        {
            // The nine names follow the constructor's parameter order, with the enum-typed members
            // last, so index 3 here is "limitPrice", matching the fourth constructor argument.
            properties = new string[]
            {
                "eventID", "mcID", "orderRemainQuantity", "limitPrice", "stopPrice",
                "orderAction", "orderCategory", "orderType", "orderStatus"
            };
        }
    }
}
