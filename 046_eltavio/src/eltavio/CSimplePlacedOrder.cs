/*
 * Describes one order with nine fields, eight boxed as ValueType and one enum from
 * CSGeneratorEnums. All nine are passed to the constructor in the same order as the properties
 * array and exposed through unchecked getters and setters.
 */
using System;

namespace eltavio
{
    public class CSimplePlacedOrder
    {
        private ValueType _action;
        private ValueType _type;
        private ValueType _category;
        /// <summary>
        /// Both prices are boxed independently, so an order can carry either, both or null in each;
        /// no relation between them is enforced.
        /// </summary>
        private ValueType _stopPrice;
        private ValueType _limitPrice;
        /// <summary>
        /// Boxing copies the argument: if an int variable is stored here and that variable later
        /// changes, this field keeps the old value.
        /// </summary>
        private ValueType _contracts;
        /// <summary>
        /// An enum can hold any value of its underlying type, not only named members, and the
        /// constructor does not check which.
        /// </summary>
        private CSGeneratorEnums.MTPA_OrdrTimeInForce _tif;
        private ValueType _tifDate;
        private ValueType _llTag;

        public static String[] properties = {"action",
"type",
"category",
"stopPrice",
"limitPrice",
"contracts",
"tif",
"tifDate",
"llTag"};

        public CSimplePlacedOrder(ValueType __action,
ValueType __type,
ValueType __category,
ValueType __stopPrice,
ValueType __limitPrice,
ValueType __contracts,
CSGeneratorEnums.MTPA_OrdrTimeInForce __tif,
ValueType __tifDate,
ValueType __llTag
)
        {
_action = __action;
_type = __type;
_category = __category;
_stopPrice = __stopPrice;
_limitPrice = __limitPrice;
_contracts = __contracts;
_tif = __tif;
_tifDate = __tifDate;
_llTag = __llTag;
        }

        public ValueType action {
            get {
return _action; }
            set { _action = value; }
        }

        public ValueType type {
            get {
return _type; }
            set { _type = value; }
        }

        public ValueType category {
            get {
return _category; }
            set { _category = value; }
        }

        public ValueType stopPrice {
            get {
return _stopPrice; }
            set { _stopPrice = value; }
        }

        public ValueType limitPrice {
            get {
return _limitPrice; }
            set { _limitPrice = value; }
        }

        public ValueType contracts {
            get {
return _contracts; }
            set { _contracts = value; }
        }

        public CSGeneratorEnums.MTPA_OrdrTimeInForce tif {
            get {
return _tif; }
            set { _tif = value; }
        }

        public ValueType tifDate {
            get {
return _tifDate; }
            set { _tifDate = value; }
        }

        public ValueType llTag {
            get {
return _llTag; }
            set { _llTag = value; }
        }
    }
}
