/*
 * Defines fourteen message classes that share one shape: private fields, a constructor taking one
 * argument per field, a public read/write property per field, and a static array naming those
 * properties in constructor order. Field and parameter names are the property name with one or two
 * leading underscores added. Identifier-like values are typed ValueType, so callers box structs on
 * the way in and must unbox to the exact stored type on the way out. None of the classes refer to
 * each other, and none check their inputs.
 */
using System;

namespace eltavio
{
    /// <summary>
    /// Has the same three fields in the same order as ModifyOrder2EmulatorCmd below, but the two
    /// types are unrelated, so turning one into the other means copying cmdID, mcID and profileID
    /// by hand.
    /// </summary>
    public class ModifyOrder2PluginCmd
    {
        private ValueType _cmdID;
        private ValueType _mcID;
        private ValueType _profileID;

        public static String[] properties = {"cmdID",
"mcID",
"profileID"};

        /// <summary>
        /// All three parameters share the type ValueType, so passing mcID and profileID in swapped
        /// order still compiles and stores each in the wrong field.
        /// </summary>
        public ModifyOrder2PluginCmd(ValueType __cmdID,
ValueType __mcID,
ValueType __profileID
)
        {
_cmdID = __cmdID;
_mcID = __mcID;
_profileID = __profileID;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public ValueType profileID {
            get {
return _profileID; }
            set { _profileID = value; }
        }
    }
    /// <summary>
    /// Mirrors ModifyOrder2PluginCmd field for field; changing the shape of one does not change the
    /// other.
    /// </summary>
    public class ModifyOrder2EmulatorCmd
    {
        private ValueType _cmdID;
        private ValueType _mcID;
        private ValueType _profileID;

        public static String[] properties = {"cmdID",
"mcID",
"profileID"};

        public ModifyOrder2EmulatorCmd(ValueType __cmdID,
ValueType __mcID,
ValueType __profileID
)
        {
_cmdID = __cmdID;
_mcID = __mcID;
_profileID = __profileID;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public ValueType profileID {
            get {
return _profileID; }
            set { _profileID = value; }
        }
    }
    /// <summary>
    /// Holds the same values as OrderPlaced2tradingPluginEvent except m_is_fromBroker_mcID, but
    /// here profileID comes before _order in both the constructor and the properties array.
    /// </summary>
    public class OrderPlaced2EmulatorEvent
    {
        private ValueType _cmdID;
        private ValueType _mcID;
        private ValueType _profileID;
        /// <summary>
        /// The property is _order, so the field takes a double underscore and the constructor
        /// parameter a triple one.
        /// </summary>
        private COrder __order;

        public static String[] properties = {"cmdID",
"mcID",
"profileID",
"_order"};

        public OrderPlaced2EmulatorEvent(ValueType __cmdID,
ValueType __mcID,
ValueType __profileID,
COrder ___order
)
        {
_cmdID = __cmdID;
_mcID = __mcID;
_profileID = __profileID;
__order = ___order;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public ValueType profileID {
            get {
return _profileID; }
            set { _profileID = value; }
        }

        public COrder _order {
            get {
return __order; }
            set { __order = value; }
        }
    }
    /// <summary>
    /// The widest message here, with thirteen fields; the String fields may be null, while filled,
    /// avgPrice and fillPrice are boxed as ValueType like the identifiers.
    /// </summary>
    public class ATPOrderStatus
    {
        private ValueType _eventID;
        private ValueType _realID;
        private ValueType _mcID;
        private String _brokerOrderID;
        /// <summary>
        /// Unlike the _order property of the OrderPlaced classes, this property is named order, so
        /// its field is _order and its parameter __order.
        /// </summary>
        private COrder _order;
        /// <summary>
        /// Stored unboxed as an enum; the constructor accepts any underlying integer value, named
        /// or not.
        /// </summary>
        private CSGeneratorEnums.MTPA_OrdrsStatus _status;
        private String _symbol;
        private String _accountName;
        private String _ocoID;
        /// <summary>
        /// Reading these means unboxing to the exact stored type: if avgPrice was set from a
        /// double, (double)s.avgPrice works, while (decimal)s.avgPrice throws InvalidCastException
        /// and a null box throws NullReferenceException.
        /// </summary>
        private ValueType _filled;
        private ValueType _avgPrice;
        private ValueType _fillPrice;
        private ValueType _profileID;

        /// <summary>
        /// Thirteen names, one per property, in constructor parameter order from eventID through
        /// profileID.
        /// </summary>
        public static String[] properties = {"eventID",
"realID",
"mcID",
"brokerOrderID",
"order",
"status",
"symbol",
"accountName",
"ocoID",
"filled",
"avgPrice",
"fillPrice",
"profileID"};

        /// <summary>
        /// Of the thirteen parameters, seven are ValueType and four are String, so swapping two
        /// neighbours of the same type, such as symbol and accountName, still compiles.
        /// </summary>
        public ATPOrderStatus(ValueType __eventID,
ValueType __realID,
ValueType __mcID,
String __brokerOrderID,
COrder __order,
CSGeneratorEnums.MTPA_OrdrsStatus __status,
String __symbol,
String __accountName,
String __ocoID,
ValueType __filled,
ValueType __avgPrice,
ValueType __fillPrice,
ValueType __profileID
)
        {
_eventID = __eventID;
_realID = __realID;
_mcID = __mcID;
_brokerOrderID = __brokerOrderID;
_order = __order;
_status = __status;
_symbol = __symbol;
_accountName = __accountName;
_ocoID = __ocoID;
_filled = __filled;
_avgPrice = __avgPrice;
_fillPrice = __fillPrice;
_profileID = __profileID;
        }

        public ValueType eventID {
            get {
return _eventID; }
            set { _eventID = value; }
        }

        public ValueType realID {
            get {
return _realID; }
            set { _realID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public String brokerOrderID {
            get {
return _brokerOrderID; }
            set { _brokerOrderID = value; }
        }

        public COrder order {
            get {
return _order; }
            set { _order = value; }
        }

        public CSGeneratorEnums.MTPA_OrdrsStatus status {
            get {
return _status; }
            set { _status = value; }
        }

        public String symbol {
            get {
return _symbol; }
            set { _symbol = value; }
        }

        public String accountName {
            get {
return _accountName; }
            set { _accountName = value; }
        }

        public String ocoID {
            get {
return _ocoID; }
            set { _ocoID = value; }
        }

        public ValueType filled {
            get {
return _filled; }
            set { _filled = value; }
        }

        public ValueType avgPrice {
            get {
return _avgPrice; }
            set { _avgPrice = value; }
        }

        public ValueType fillPrice {
            get {
return _fillPrice; }
            set { _fillPrice = value; }
        }

        public ValueType profileID {
            get {
return _profileID; }
            set { _profileID = value; }
        }
    }
    /// <summary>
    /// Has the same three fields as ATPEmulatedOrderCanceled, and unlike ATPRealOrderModify it has
    /// no profileID.
    /// </summary>
    public class ATPEmulatedOrderModified
    {
        private ValueType _cmdID;
        private ValueType _mcID;
        private COrder _order;

        public static String[] properties = {"cmdID",
"mcID",
"order"};

        public ATPEmulatedOrderModified(ValueType __cmdID,
ValueType __mcID,
COrder __order
)
        {
_cmdID = __cmdID;
_mcID = __mcID;
_order = __order;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public COrder order {
            get {
return _order; }
            set { _order = value; }
        }
    }
    /// <summary>
    /// Adds a fourth field, profileID, to the cmdID, mcID, order shape of ATPEmulatedOrderModified
    /// and places it last in both the constructor and the properties array; the two classes share
    /// no base type.
    /// </summary>
    public class ATPRealOrderModify
    {
        private ValueType _cmdID;
        private ValueType _mcID;
        private COrder _order;
        private ValueType _profileID;

        public static String[] properties = {"cmdID",
"mcID",
"order",
"profileID"};

        public ATPRealOrderModify(ValueType __cmdID,
ValueType __mcID,
COrder __order,
ValueType __profileID
)
        {
_cmdID = __cmdID;
_mcID = __mcID;
_order = __order;
_profileID = __profileID;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public COrder order {
            get {
return _order; }
            set { _order = value; }
        }

        public ValueType profileID {
            get {
return _profileID; }
            set { _profileID = value; }
        }
    }
    /// <summary>
    /// Identical field for field to ATPEmulatedOrderModified; only the type distinguishes the two.
    /// </summary>
    public class ATPEmulatedOrderCanceled
    {
        private ValueType _cmdID;
        private ValueType _mcID;
        private COrder _order;

        public static String[] properties = {"cmdID",
"mcID",
"order"};

        public ATPEmulatedOrderCanceled(ValueType __cmdID,
ValueType __mcID,
COrder __order
)
        {
_cmdID = __cmdID;
_mcID = __mcID;
_order = __order;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public COrder order {
            get {
return _order; }
            set { _order = value; }
        }
    }
    /// <summary>
    /// Carries an ATInternalOrder rather than the COrder used by the ATP classes, and has the same
    /// shape as ATDelayModifyOrderCmd.
    /// </summary>
    public class ATModifyOrderCmd
    {
        private ValueType _cmdID;
        private ValueType _mcID;
        private ATInternalOrder _order;

        public static String[] properties = {"cmdID",
"mcID",
"order"};

        public ATModifyOrderCmd(ValueType __cmdID,
ValueType __mcID,
ATInternalOrder __order
)
        {
_cmdID = __cmdID;
_mcID = __mcID;
_order = __order;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public ATInternalOrder order {
            get {
return _order; }
            set { _order = value; }
        }
    }
    /// <summary>
    /// Identical in fields to ATModifyOrderCmd; no field here holds a delay value, so only the type
    /// separates the two.
    /// </summary>
    public class ATDelayModifyOrderCmd
    {
        private ValueType _cmdID;
        private ValueType _mcID;
        private ATInternalOrder _order;

        public static String[] properties = {"cmdID",
"mcID",
"order"};

        public ATDelayModifyOrderCmd(ValueType __cmdID,
ValueType __mcID,
ATInternalOrder __order
)
        {
_cmdID = __cmdID;
_mcID = __mcID;
_order = __order;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public ATInternalOrder order {
            get {
return _order; }
            set { _order = value; }
        }
    }
    /// <summary>
    /// The only class here whose order is an OrderPackOrder; it pairs that order with a command
    /// identifier and an EATActionReason.
    /// </summary>
    public class OnOrderAddForReplacing
    {
        private ValueType _cmdID;
        private CSGeneratorEnums.EATActionReason _reason;
        private OrderPackOrder _order;

        public static String[] properties = {"cmdID",
"reason",
"order"};

        public OnOrderAddForReplacing(ValueType __cmdID,
CSGeneratorEnums.EATActionReason __reason,
OrderPackOrder __order
)
        {
_cmdID = __cmdID;
_reason = __reason;
_order = __order;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public CSGeneratorEnums.EATActionReason reason {
            get {
return _reason; }
            set { _reason = value; }
        }

        public OrderPackOrder order {
            get {
return _order; }
            set { _order = value; }
        }
    }
    /// <summary>
    /// Has only two fields, a command identifier and an ATInternalOrder, with no reason or
    /// controller identifier.
    /// </summary>
    public class Replace2MarketAction
    {
        private ValueType _cmdID;
        private ATInternalOrder _order;

        public static String[] properties = {"cmdID",
"order"};

        public Replace2MarketAction(ValueType __cmdID,
ATInternalOrder __order
)
        {
_cmdID = __cmdID;
_order = __order;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ATInternalOrder order {
            get {
return _order; }
            set { _order = value; }
        }
    }
    /// <summary>
    /// Carries no order at all, only the command identifier and an EATActionReason value.
    /// </summary>
    public class Replace2MarketFailed
    {
        private ValueType _cmdID;
        private CSGeneratorEnums.EATActionReason _reason;

        public static String[] properties = {"cmdID",
"reason"};

        public Replace2MarketFailed(ValueType __cmdID,
CSGeneratorEnums.EATActionReason __reason
)
        {
_cmdID = __cmdID;
_reason = __reason;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public CSGeneratorEnums.EATActionReason reason {
            get {
return _reason; }
            set { _reason = value; }
        }
    }
    /// <summary>
    /// Holds the same identifiers as ATPRealOrderModify without the order, plus traderID, which
    /// comes first in both the constructor and the properties array.
    /// </summary>
    public class ATPRealOrderCancel
    {
        private ValueType _traderID;
        private ValueType _cmdID;
        private ValueType _mcID;
        private ValueType _profileID;

        public static String[] properties = {"traderID",
"cmdID",
"mcID",
"profileID"};

        public ATPRealOrderCancel(ValueType __traderID,
ValueType __cmdID,
ValueType __mcID,
ValueType __profileID
)
        {
_traderID = __traderID;
_cmdID = __cmdID;
_mcID = __mcID;
_profileID = __profileID;
        }

        public ValueType traderID {
            get {
return _traderID; }
            set { _traderID = value; }
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public ValueType profileID {
            get {
return _profileID; }
            set { _profileID = value; }
        }
    }
    /// <summary>
    /// Places cmdID last, after packageID and m_controller_id, while every other class in this file
    /// that has one puts it first or second; all three parameters are ValueType, so a call that
    /// swaps them still compiles.
    /// </summary>
    public class OnUserIgnorePlaceOrdersCmd
    {
        private ValueType _packageID;
        private ValueType _m_controller_id;
        private ValueType _cmdID;

        public static String[] properties = {"packageID",
"m_controller_id",
"cmdID"};

        public OnUserIgnorePlaceOrdersCmd(ValueType __packageID,
ValueType __m_controller_id,
ValueType __cmdID
)
        {
_packageID = __packageID;
_m_controller_id = __m_controller_id;
_cmdID = __cmdID;
        }

        public ValueType packageID {
            get {
return _packageID; }
            set { _packageID = value; }
        }

        public ValueType m_controller_id {
            get {
return _m_controller_id; }
            set { _m_controller_id = value; }
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }
    }
}
