/*
 * Declares plain message objects for toolbar, DOM, TFC, graph, order and forex exchanges. Each one
 * only holds values. The constructor copies every argument into a private field, and public
 * get/set properties read or overwrite that field with no checks. Numeric and flag values are
 * typed as ValueType, so each holds whatever struct the caller boxed. Event classes embed a
 * CDOMState or CTFCState object, and command classes embed a COrder. Each class's static
 * properties array spells out its public property names in constructor order, so the array, the
 * constructor and the properties must be changed together.
 */
using System;
namespace eltavio
{
	/// <summary>
	/// Event shape shared with OnDOMButtonEvent and OnTFCButtonEvent: the same five names in the
	/// same order. The three differ only in the type of state they carry, here CTBState.
	/// </summary>
	public class OnTBButtonEvent
	{
		/// <summary>
		/// The array is public, static and not readonly. One array is shared by every instance, and
		/// any code can replace it or overwrite its entries. Its order matches the constructor
		/// parameters, so adding a property means appending its name here in the same position.
		/// </summary>
		public static string[] properties = new string[] { "traderObjectID", "eventID", "name", "profileName", "state" };
		/// <summary>
		/// No argument is validated. Null strings and null ValueType references are stored as
		/// given, because ValueType is a reference type that holds a boxed value. The state
		/// argument is kept by reference, not copied.
		/// </summary>
		public OnTBButtonEvent(ValueType __traderObjectID, ValueType __eventID, string __name, string __profileName, CTBState __state)
		{
			_traderObjectID = __traderObjectID;
			_eventID = __eventID;
			_name = __name;
			_profileName = __profileName;
			_state = __state;
		}
		/// <summary>
		/// Stores the boxed struct the caller passed. Reading it back needs an unbox to the exact
		/// boxed type: if an int was passed, (int)traderObjectID works and (long)traderObjectID
		/// throws InvalidCastException.
		/// </summary>
		private ValueType _traderObjectID;
		public ValueType traderObjectID
		{
			set { _traderObjectID = value; }
			get { return _traderObjectID; }
		}
		private ValueType _eventID;
		public ValueType eventID
		{
			set { _eventID = value; }
			get { return _eventID; }
		}
		private string _name;
		public string name
		{
			set { _name = value; }
			get { return _name; }
		}
		private string _profileName;
		public string profileName
		{
			set { _profileName = value; }
			get { return _profileName; }
		}
		private CTBState _state;
		public CTBState state
		{
			set { _state = value; }
			get { return _state; }
		}
	}
	/// <summary>
	/// Command counterpart of the symbol-mapping button event below. It carries only the two
	/// identifiers, cmdID and dlgID, with no profile or state.
	/// </summary>
	public class CSymbolMappingShowCmd
	{
		/// <summary>
		/// Two names, in the same order as the constructor parameters cmdID and dlgID.
		/// </summary>
		public static string[] properties = new string[] { "cmdID", "dlgID" };
		public CSymbolMappingShowCmd(ValueType __cmdID, ValueType __dlgID)
		{
			_cmdID = __cmdID;
			_dlgID = __dlgID;
		}
		private ValueType _cmdID;
		public ValueType cmdID
		{
			set { _cmdID = value; }
			get { return _cmdID; }
		}
		private ValueType _dlgID;
		public ValueType dlgID
		{
			set { _dlgID = value; }
			get { return _dlgID; }
		}
	}
	/// <summary>
	/// Unlike the other button events, this one carries a dlgID between eventID and name and has no
	/// state object.
	/// </summary>
	public class OnSymbolMappingButtonEvent
	{
		/// <summary>
		/// Five names in constructor order. dlgID sits third here, so any code that relies on
		/// position must not assume the layout of OnTBButtonEvent.
		/// </summary>
		public static string[] properties = new string[] { "traderObjectID", "eventID", "dlgID", "name", "profileName" };
		public OnSymbolMappingButtonEvent(ValueType __traderObjectID, ValueType __eventID, ValueType __dlgID, string __name, string __profileName)
		{
			_traderObjectID = __traderObjectID;
			_eventID = __eventID;
			_dlgID = __dlgID;
			_name = __name;
			_profileName = __profileName;
		}
		private ValueType _traderObjectID;
		public ValueType traderObjectID
		{
			set { _traderObjectID = value; }
			get { return _traderObjectID; }
		}
		private ValueType _eventID;
		public ValueType eventID
		{
			set { _eventID = value; }
			get { return _eventID; }
		}
		private ValueType _dlgID;
		public ValueType dlgID
		{
			set { _dlgID = value; }
			get { return _dlgID; }
		}
		private string _name;
		public string name
		{
			set { _name = value; }
			get { return _name; }
		}
		private string _profileName;
		public string profileName
		{
			set { _profileName = value; }
			get { return _profileName; }
		}
	}
	/// <summary>
	/// Same cmdID/dlgID pair as CSymbolMappingShowCmd, plus a name string stored as given. An empty
	/// or null name is not rejected.
	/// </summary>
	public class CTBObjectCmd
	{
		public static string[] properties = new string[] { "cmdID", "dlgID", "name" };
		public CTBObjectCmd(ValueType __cmdID, ValueType __dlgID, string __name)
		{
			_cmdID = __cmdID;
			_dlgID = __dlgID;
			_name = __name;
		}
		private ValueType _cmdID;
		public ValueType cmdID
		{
			set { _cmdID = value; }
			get { return _cmdID; }
		}
		private ValueType _dlgID;
		public ValueType dlgID
		{
			set { _dlgID = value; }
			get { return _dlgID; }
		}
		private string _name;
		public string name
		{
			set { _name = value; }
			get { return _name; }
		}
	}
	// DOM messages
	public class CDOMState
	{
		/// <summary>
		/// Fifteen names. The first ten (symbol through pl) are also the first ten of CTFCState in
		/// the same order. The last five are caption strings, listed in the order the constructor
		/// takes them.
		/// </summary>
		public static string[] properties = new string[] { "symbolName", "quantity", "accountName", "tif", "tifDate", "ask", "bid", "avgPrice", "position", "pl", "buyTitle", "sellTitle", "cancelAllTitle", "closeTitle", "reverseTitle" };
		/// <summary>
		/// Fifteen positional parameters, many of the same type, so swapping two strings or two
		/// ValueTypes compiles without error. For example, passing sellTitle where buyTitle belongs
		/// only shows up as wrong captions.
		/// </summary>
		public CDOMState(string __symbolName, ValueType __quantity, string __accountName, CSGeneratorEnums.MTPA_OrdrTimeInForce __tif, ValueType __tifDate, ValueType __ask, ValueType __bid, ValueType __avgPrice, ValueType __position, ValueType __pl, string __buyTitle, string __sellTitle, string __cancelAllTitle, string __closeTitle, string __reverseTitle)
		{
			_symbolName = __symbolName;
			_quantity = __quantity;
			_accountName = __accountName;
			_tif = __tif;
			_tifDate = __tifDate;
			_ask = __ask;
			_bid = __bid;
			_avgPrice = __avgPrice;
			_position = __position;
			_pl = __pl;
			_buyTitle = __buyTitle;
			_sellTitle = __sellTitle;
			_cancelAllTitle = __cancelAllTitle;
			_closeTitle = __closeTitle;
			_reverseTitle = __reverseTitle;
		}
		private string _symbolName;
		public string symbolName
		{
			set { _symbolName = value; }
			get { return _symbolName; }
		}
		private ValueType _quantity;
		public ValueType quantity
		{
			set { _quantity = value; }
			get { return _quantity; }
		}
		private string _accountName;
		public string accountName
		{
			set { _accountName = value; }
			get { return _accountName; }
		}
		/// <summary>
		/// Typed as the enum itself, not ValueType, so it needs no unboxing. However, any integer
		/// cast to the enum can still be stored.
		/// </summary>
		private CSGeneratorEnums.MTPA_OrdrTimeInForce _tif;
		public CSGeneratorEnums.MTPA_OrdrTimeInForce tif
		{
			set { _tif = value; }
			get { return _tif; }
		}
		private ValueType _tifDate;
		public ValueType tifDate
		{
			set { _tifDate = value; }
			get { return _tifDate; }
		}
		private ValueType _ask;
		public ValueType ask
		{
			set { _ask = value; }
			get { return _ask; }
		}
		private ValueType _bid;
		public ValueType bid
		{
			set { _bid = value; }
			get { return _bid; }
		}
		private ValueType _avgPrice;
		public ValueType avgPrice
		{
			set { _avgPrice = value; }
			get { return _avgPrice; }
		}
		private ValueType _position;
		public ValueType position
		{
			set { _position = value; }
			get { return _position; }
		}
		private ValueType _pl;
		public ValueType pl
		{
			set { _pl = value; }
			get { return _pl; }
		}
		private string _buyTitle;
		public string buyTitle
		{
			set { _buyTitle = value; }
			get { return _buyTitle; }
		}
		private string _sellTitle;
		public string sellTitle
		{
			set { _sellTitle = value; }
			get { return _sellTitle; }
		}
		private string _cancelAllTitle;
		public string cancelAllTitle
		{
			set { _cancelAllTitle = value; }
			get { return _cancelAllTitle; }
		}
		private string _closeTitle;
		public string closeTitle
		{
			set { _closeTitle = value; }
			get { return _closeTitle; }
		}
		private string _reverseTitle;
		public string reverseTitle
		{
			set { _reverseTitle = value; }
			get { return _reverseTitle; }
		}
	}
	/// <summary>
	/// Menu event for the DOM. It adds menuItem and selected to the common
	/// traderObjectID/eventID/profileName fields and embeds a CDOMState.
	/// </summary>
	public class OnDOMMenuEvent
	{
		/// <summary>
		/// Six names. menuItem and selected come before profileName here, which differs from the
		/// order used by the button events.
		/// </summary>
		public static string[] properties = new string[] { "traderObjectID", "eventID", "menuItem", "selected", "profileName", "state" };
		/// <summary>
		/// __state is stored by reference, so later calls to that CDOMState object's setters are
		/// also seen through this event's state property.
		/// </summary>
		public OnDOMMenuEvent(ValueType __traderObjectID, ValueType __eventID, string __menuItem, ValueType __selected, string __profileName, CDOMState __state)
		{
			_traderObjectID = __traderObjectID;
			_eventID = __eventID;
			_menuItem = __menuItem;
			_selected = __selected;
			_profileName = __profileName;
			_state = __state;
		}
		private ValueType _traderObjectID;
		public ValueType traderObjectID
		{
			set { _traderObjectID = value; }
			get { return _traderObjectID; }
		}
		private ValueType _eventID;
		public ValueType eventID
		{
			set { _eventID = value; }
			get { return _eventID; }
		}
		private string _menuItem;
		public string menuItem
		{
			set { _menuItem = value; }
			get { return _menuItem; }
		}
		/// <summary>
		/// Holds whatever boxed struct the caller supplies. Nothing here restricts it to a
		/// particular type, so readers must unbox to the type that was actually stored.
		/// </summary>
		private ValueType _selected;
		public ValueType selected
		{
			set { _selected = value; }
			get { return _selected; }
		}
		private string _profileName;
		public string profileName
		{
			set { _profileName = value; }
			get { return _profileName; }
		}
		/// <summary>
		/// Shares the CDOMState instance with whoever built the event. Assigning a new object here
		/// replaces the reference and leaves the old object unchanged.
		/// </summary>
		private CDOMState _state;
		public CDOMState state
		{
			set { _state = value; }
			get { return _state; }
		}
	}
	/// <summary>
	/// Same five-name layout as OnTBButtonEvent, but state is a CDOMState. The two classes are not
	/// related by inheritance and cannot be used in place of each other.
	/// </summary>
	public class OnDOMButtonEvent
	{
		public static string[] properties = new string[] { "traderObjectID", "eventID", "name", "profileName", "state" };
		public OnDOMButtonEvent(ValueType __traderObjectID, ValueType __eventID, string __name, string __profileName, CDOMState __state)
		{
			_traderObjectID = __traderObjectID;
			_eventID = __eventID;
			_name = __name;
			_profileName = __profileName;
			_state = __state;
		}
		private ValueType _traderObjectID;
		public ValueType traderObjectID
		{
			set { _traderObjectID = value; }
			get { return _traderObjectID; }
		}
		private ValueType _eventID;
		public ValueType eventID
		{
			set { _eventID = value; }
			get { return _eventID; }
		}
		private string _name;
		public string name
		{
			set { _name = value; }
			get { return _name; }
		}
		private string _profileName;
		public string profileName
		{
			set { _profileName = value; }
			get { return _profileName; }
		}
		private CDOMState _state;
		public CDOMState state
		{
			set { _state = value; }
			get { return _state; }
		}
	}
	// TFC messages
	public class CTFCState
	{
		/// <summary>
		/// Nineteen names. It starts with the same ten market fields as CDOMState, then gives nine
		/// caption strings in constructor order.
		/// </summary>
		public static string[] properties = new string[] { "symbolName", "quantity", "accountName", "tif", "tifDate", "ask", "bid", "avgPrice", "position", "pl", "buyAskTitle", "sellBidTitle", "buyBidTitle", "sellAskTitle", "cancelBidsTitle", "cancelAsksTitle", "cancelAllTitle", "closeTitle", "reverseTitle" };
		/// <summary>
		/// Nineteen positional arguments, eight of them consecutive strings at the end. A
		/// misordered title still compiles, so callers must follow the order of the properties
		/// array exactly.
		/// </summary>
		public CTFCState(string __symbolName, ValueType __quantity, string __accountName, CSGeneratorEnums.MTPA_OrdrTimeInForce __tif, ValueType __tifDate, ValueType __ask, ValueType __bid, ValueType __avgPrice, ValueType __position, ValueType __pl, string __buyAskTitle, string __sellBidTitle, string __buyBidTitle, string __sellAskTitle, string __cancelBidsTitle, string __cancelAsksTitle, string __cancelAllTitle, string __closeTitle, string __reverseTitle)
		{
			_symbolName = __symbolName;
			_quantity = __quantity;
			_accountName = __accountName;
			_tif = __tif;
			_tifDate = __tifDate;
			_ask = __ask;
			_bid = __bid;
			_avgPrice = __avgPrice;
			_position = __position;
			_pl = __pl;
			_buyAskTitle = __buyAskTitle;
			_sellBidTitle = __sellBidTitle;
			_buyBidTitle = __buyBidTitle;
			_sellAskTitle = __sellAskTitle;
			_cancelBidsTitle = __cancelBidsTitle;
			_cancelAsksTitle = __cancelAsksTitle;
			_cancelAllTitle = __cancelAllTitle;
			_closeTitle = __closeTitle;
			_reverseTitle = __reverseTitle;
		}
		private string _symbolName;
		public string symbolName
		{
			set { _symbolName = value; }
			get { return _symbolName; }
		}
		private ValueType _quantity;
		public ValueType quantity
		{
			set { _quantity = value; }
			get { return _quantity; }
		}
		private string _accountName;
		public string accountName
		{
			set { _accountName = value; }
			get { return _accountName; }
		}
		/// <summary>
		/// Same enum as CDOMState.tif, so code can copy the value between the two state types
		/// without conversion.
		/// </summary>
		private CSGeneratorEnums.MTPA_OrdrTimeInForce _tif;
		public CSGeneratorEnums.MTPA_OrdrTimeInForce tif
		{
			set { _tif = value; }
			get { return _tif; }
		}
		private ValueType _tifDate;
		public ValueType tifDate
		{
			set { _tifDate = value; }
			get { return _tifDate; }
		}
		private ValueType _ask;
		public ValueType ask
		{
			set { _ask = value; }
			get { return _ask; }
		}
		private ValueType _bid;
		public ValueType bid
		{
			set { _bid = value; }
			get { return _bid; }
		}
		private ValueType _avgPrice;
		public ValueType avgPrice
		{
			set { _avgPrice = value; }
			get { return _avgPrice; }
		}
		private ValueType _position;
		public ValueType position
		{
			set { _position = value; }
			get { return _position; }
		}
		private ValueType _pl;
		public ValueType pl
		{
			set { _pl = value; }
			get { return _pl; }
		}
		/// <summary>
		/// Caption strings are stored as given, and an empty or null caption is accepted. The four
		/// buy/sell captions here take the place of the two in CDOMState.
		/// </summary>
		private string _buyAskTitle;
		public string buyAskTitle
		{
			set { _buyAskTitle = value; }
			get { return _buyAskTitle; }
		}
		private string _sellBidTitle;
		public string sellBidTitle
		{
			set { _sellBidTitle = value; }
			get { return _sellBidTitle; }
		}
		private string _buyBidTitle;
		public string buyBidTitle
		{
			set { _buyBidTitle = value; }
			get { return _buyBidTitle; }
		}
		private string _sellAskTitle;
		public string sellAskTitle
		{
			set { _sellAskTitle = value; }
			get { return _sellAskTitle; }
		}
		private string _cancelBidsTitle;
		public string cancelBidsTitle
		{
			set { _cancelBidsTitle = value; }
			get { return _cancelBidsTitle; }
		}
		private string _cancelAsksTitle;
		public string cancelAsksTitle
		{
			set { _cancelAsksTitle = value; }
			get { return _cancelAsksTitle; }
		}
		private string _cancelAllTitle;
		public string cancelAllTitle
		{
			set { _cancelAllTitle = value; }
			get { return _cancelAllTitle; }
		}
		private string _closeTitle;
		public string closeTitle
		{
			set { _closeTitle = value; }
			get { return _closeTitle; }
		}
		private string _reverseTitle;
		public string reverseTitle
		{
			set { _reverseTitle = value; }
			get { return _reverseTitle; }
		}
	}
	/// <summary>
	/// Menu event for TFC. It has the same six fields and order as OnDOMMenuEvent, except that
	/// state is a CTFCState.
	/// </summary>
	public class OnTFCMenuEvent
	{
		public static string[] properties = new string[] { "traderObjectID", "eventID", "menuItem", "selected", "profileName", "state" };
		public OnTFCMenuEvent(ValueType __traderObjectID, ValueType __eventID, string __menuItem, ValueType __selected, string __profileName, CTFCState __state)
		{
			_traderObjectID = __traderObjectID;
			_eventID = __eventID;
			_menuItem = __menuItem;
			_selected = __selected;
			_profileName = __profileName;
			_state = __state;
		}
		private ValueType _traderObjectID;
		public ValueType traderObjectID
		{
			set { _traderObjectID = value; }
			get { return _traderObjectID; }
		}
		private ValueType _eventID;
		public ValueType eventID
		{
			set { _eventID = value; }
			get { return _eventID; }
		}
		private string _menuItem;
		public string menuItem
		{
			set { _menuItem = value; }
			get { return _menuItem; }
		}
		/// <summary>
		/// Boxed value stored unchanged. For example, if the caller boxes true, only (bool)selected
		/// unboxes it, and (int)selected throws InvalidCastException.
		/// </summary>
		private ValueType _selected;
		public ValueType selected
		{
			set { _selected = value; }
			get { return _selected; }
		}
		private string _profileName;
		public string profileName
		{
			set { _profileName = value; }
			get { return _profileName; }
		}
		/// <summary>
		/// Shares the CTFCState object passed to the constructor, so the state and the event see
		/// the same field values.
		/// </summary>
		private CTFCState _state;
		public CTFCState state
		{
			set { _state = value; }
			get { return _state; }
		}
	}
	/// <summary>
	/// Button event for TFC, with the same five-name layout as OnDOMButtonEvent and a CTFCState in
	/// place of the CDOMState.
	/// </summary>
	public class OnTFCButtonEvent
	{
		public static string[] properties = new string[] { "traderObjectID", "eventID", "name", "profileName", "state" };
		public OnTFCButtonEvent(ValueType __traderObjectID, ValueType __eventID, string __name, string __profileName, CTFCState __state)
		{
			_traderObjectID = __traderObjectID;
			_eventID = __eventID;
			_name = __name;
			_profileName = __profileName;
			_state = __state;
		}
		private ValueType _traderObjectID;
		public ValueType traderObjectID
		{
			set { _traderObjectID = value; }
			get { return _traderObjectID; }
		}
		private ValueType _eventID;
		public ValueType eventID
		{
			set { _eventID = value; }
			get { return _eventID; }
		}
		private string _name;
		public string name
		{
			set { _name = value; }
			get { return _name; }
		}
		private string _profileName;
		public string profileName
		{
			set { _profileName = value; }
			get { return _profileName; }
		}
		private CTFCState _state;
		public CTFCState state
		{
			set { _state = value; }
			get { return _state; }
		}
	}
	// MTGraph
	public class OnMTGraphActionBase
	{
		/// <summary>
		/// Seven names in constructor order. OnMTGraphAction repeats these seven and appends state.
		/// </summary>
		public static string[] properties = new string[] { "traderObjectID", "eventID", "typeID", "profileName", "strategyID", "objType", "price" };
		/// <summary>
		/// Same first seven parameters, in the same order, as OnMTGraphAction's constructor. This
		/// class has no state parameter.
		/// </summary>
		public OnMTGraphActionBase(ValueType __traderObjectID, ValueType __eventID, ValueType __typeID, string __profileName, string __strategyID, ValueType __objType, ValueType __price)
		{
			_traderObjectID = __traderObjectID;
			_eventID = __eventID;
			_typeID = __typeID;
			_profileName = __profileName;
			_strategyID = __strategyID;
			_objType = __objType;
			_price = __price;
		}
		private ValueType _traderObjectID;
		public ValueType traderObjectID
		{
			set { _traderObjectID = value; }
			get { return _traderObjectID; }
		}
		private ValueType _eventID;
		public ValueType eventID
		{
			set { _eventID = value; }
			get { return _eventID; }
		}
		private ValueType _typeID;
		public ValueType typeID
		{
			set { _typeID = value; }
			get { return _typeID; }
		}
		private string _profileName;
		public string profileName
		{
			set { _profileName = value; }
			get { return _profileName; }
		}
		private string _strategyID;
		public string strategyID
		{
			set { _strategyID = value; }
			get { return _strategyID; }
		}
		private ValueType _objType;
		public ValueType objType
		{
			set { _objType = value; }
			get { return _objType; }
		}
		private ValueType _price;
		public ValueType price
		{
			set { _price = value; }
			get { return _price; }
		}
	}
	/// <summary>
	/// Declares no base class, so it does not inherit from OnMTGraphActionBase even though it has
	/// the same seven properties. A change to one class's fields has to be repeated in the other by
	/// hand.
	/// </summary>
	public class OnMTGraphAction
	{
		/// <summary>
		/// Eight names: the seven of OnMTGraphActionBase followed by state, matching the
		/// constructor order.
		/// </summary>
		public static string[] properties = new string[] { "traderObjectID", "eventID", "typeID", "profileName", "strategyID", "objType", "price", "state" };
		public OnMTGraphAction(ValueType __traderObjectID, ValueType __eventID, ValueType __typeID, string __profileName, string __strategyID, ValueType __objType, ValueType __price, CTFCState __state)
		{
			_traderObjectID = __traderObjectID;
			_eventID = __eventID;
			_typeID = __typeID;
			_profileName = __profileName;
			_strategyID = __strategyID;
			_objType = __objType;
			_price = __price;
			_state = __state;
		}
		private ValueType _traderObjectID;
		public ValueType traderObjectID
		{
			set { _traderObjectID = value; }
			get { return _traderObjectID; }
		}
		private ValueType _eventID;
		public ValueType eventID
		{
			set { _eventID = value; }
			get { return _eventID; }
		}
		private ValueType _typeID;
		public ValueType typeID
		{
			set { _typeID = value; }
			get { return _typeID; }
		}
		private string _profileName;
		public string profileName
		{
			set { _profileName = value; }
			get { return _profileName; }
		}
		private string _strategyID;
		public string strategyID
		{
			set { _strategyID = value; }
			get { return _strategyID; }
		}
		private ValueType _objType;
		public ValueType objType
		{
			set { _objType = value; }
			get { return _objType; }
		}
		private ValueType _price;
		public ValueType price
		{
			set { _price = value; }
			get { return _price; }
		}
		/// <summary>
		/// The graph action embeds a CTFCState, not a CDOMState, so it carries the same symbol,
		/// quantity, price and caption fields as the TFC events.
		/// </summary>
		private CTFCState _state;
		public CTFCState state
		{
			set { _state = value; }
			get { return _state; }
		}
	}
	// Order submit/cancel/replace
	public class CPlaceOrderCmd
	{
		/// <summary>
		/// Four names in constructor order: cmdID, symbol, accountName, order.
		/// </summary>
		public static string[] properties = new string[] { "cmdID", "symbol", "accountName", "order" };
		public CPlaceOrderCmd(ValueType __cmdID, string __symbol, string __accountName, COrder __order)
		{
			_cmdID = __cmdID;
			_symbol = __symbol;
			_accountName = __accountName;
			_order = __order;
		}
		private ValueType _cmdID;
		public ValueType cmdID
		{
			set { _cmdID = value; }
			get { return _cmdID; }
		}
		private string _symbol;
		public string symbol
		{
			set { _symbol = value; }
			get { return _symbol; }
		}
		private string _accountName;
		public string accountName
		{
			set { _accountName = value; }
			get { return _accountName; }
		}
		/// <summary>
		/// Holds the COrder passed in by reference. Changes made through that object after
		/// construction are visible here.
		/// </summary>
		private COrder _order;
		public COrder order
		{
			set { _order = value; }
			get { return _order; }
		}
	}
	/// <summary>
	/// Field for field the same as CPlaceOrderCmd, with the same four names in the same order. Only
	/// the class type tells the two commands apart.
	/// </summary>
	public class CPlaceATMOrderCmd
	{
		public static string[] properties = new string[] { "cmdID", "symbol", "accountName", "order" };
		public CPlaceATMOrderCmd(ValueType __cmdID, string __symbol, string __accountName, COrder __order)
		{
			_cmdID = __cmdID;
			_symbol = __symbol;
			_accountName = __accountName;
			_order = __order;
		}
		private ValueType _cmdID;
		public ValueType cmdID
		{
			set { _cmdID = value; }
			get { return _cmdID; }
		}
		private string _symbol;
		public string symbol
		{
			set { _symbol = value; }
			get { return _symbol; }
		}
		private string _accountName;
		public string accountName
		{
			set { _accountName = value; }
			get { return _accountName; }
		}
		private COrder _order;
		public COrder order
		{
			set { _order = value; }
			get { return _order; }
		}
	}
	/// <summary>
	/// Unlike the two order commands, this one carries no COrder. Instead it has a boxed type value
	/// and a name string after symbol and accountName.
	/// </summary>
	public class CPlaceATMStrategyCmd
	{
		/// <summary>
		/// Five names. type and name follow accountName, in the order the constructor takes them.
		/// </summary>
		public static string[] properties = new string[] { "cmdID", "symbol", "accountName", "type", "name" };
		public CPlaceATMStrategyCmd(ValueType __cmdID, string __symbol, string __accountName, ValueType __type, string __name)
		{
			_cmdID = __cmdID;
			_symbol = __symbol;
			_accountName = __accountName;
			_type = __type;
			_name = __name;
		}
		private ValueType _cmdID;
		public ValueType cmdID
		{
			set { _cmdID = value; }
			get { return _cmdID; }
		}
		private string _symbol;
		public string symbol
		{
			set { _symbol = value; }
			get { return _symbol; }
		}
		private string _accountName;
		public string accountName
		{
			set { _accountName = value; }
			get { return _accountName; }
		}
		/// <summary>
		/// Boxed struct stored unchanged. Any numeric or enum value fits, so readers must unbox to
		/// the exact type that was supplied.
		/// </summary>
		private ValueType _type;
		public ValueType type
		{
			set { _type = value; }
			get { return _type; }
		}
		private string _name;
		public string name
		{
			set { _name = value; }
			get { return _name; }
		}
	}
	// Forex messages
	public class OnForexBoardButtonClick
	{
		/// <summary>
		/// Four names. There is no traderObjectID or profileName, unlike the other events; eventID
		/// comes first and quantity last.
		/// </summary>
		public static string[] properties = new string[] { "eventID", "symbol", "button", "quantity" };
		/// <summary>
		/// The button is an enum value stored directly. The quantity is boxed like the other
		/// ValueType fields, so a quantity of 5 boxed as an int must be read back with
		/// (int)quantity.
		/// </summary>
		public OnForexBoardButtonClick(ValueType __eventID, string __symbol, CSGeneratorEnums.FXButton __button, ValueType __quantity)
		{
			_eventID = __eventID;
			_symbol = __symbol;
			_button = __button;
			_quantity = __quantity;
		}
		private ValueType _eventID;
		public ValueType eventID
		{
			set { _eventID = value; }
			get { return _eventID; }
		}
		private string _symbol;
		public string symbol
		{
			set { _symbol = value; }
			get { return _symbol; }
		}
		/// <summary>
		/// Enum-typed, so no unboxing is needed. Any integer cast to FXButton is still accepted
		/// without a range check.
		/// </summary>
		private CSGeneratorEnums.FXButton _button;
		public CSGeneratorEnums.FXButton button
		{
			set { _button = value; }
			get { return _button; }
		}
		private ValueType _quantity;
		public ValueType quantity
		{
			set { _quantity = value; }
			get { return _quantity; }
		}
	}
	/// <summary>
	/// Command-style message, with cmdID first. It carries the last ask and bid, an order action
	/// and category, stop and limit prices, and isDlgResOK.
	/// </summary>
	public class OnForexBoardConfirmDlg
	{
		/// <summary>
		/// Nine names. Their order is cmdID, symbol, lastAsk, lastBid, action, category, stopPrice,
		/// limitPrice, isDlgResOK, the same as the constructor parameters.
		/// </summary>
		public static string[] properties = new string[] { "cmdID", "symbol", "lastAsk", "lastBid", "action", "category", "stopPrice", "limitPrice", "isDlgResOK" };
		/// <summary>
		/// Three of the four price-like parameters are adjacent ValueTypes (lastAsk, lastBid, then
		/// stopPrice and limitPrice after the two enums). Swapping any two of them compiles without
		/// complaint.
		/// </summary>
		public OnForexBoardConfirmDlg(ValueType __cmdID, string __symbol, ValueType __lastAsk, ValueType __lastBid, CSGeneratorEnums.MTPA_OrdrActn __action, CSGeneratorEnums.MTPA_OrdrCtgry __category, ValueType __stopPrice, ValueType __limitPrice, ValueType __isDlgResOK)
		{
			_cmdID = __cmdID;
			_symbol = __symbol;
			_lastAsk = __lastAsk;
			_lastBid = __lastBid;
			_action = __action;
			_category = __category;
			_stopPrice = __stopPrice;
			_limitPrice = __limitPrice;
			_isDlgResOK = __isDlgResOK;
		}
		private ValueType _cmdID;
		public ValueType cmdID
		{
			set { _cmdID = value; }
			get { return _cmdID; }
		}
		private string _symbol;
		public string symbol
		{
			set { _symbol = value; }
			get { return _symbol; }
		}
		private ValueType _lastAsk;
		public ValueType lastAsk
		{
			set { _lastAsk = value; }
			get { return _lastAsk; }
		}
		private ValueType _lastBid;
		public ValueType lastBid
		{
			set { _lastBid = value; }
			get { return _lastBid; }
		}
		private CSGeneratorEnums.MTPA_OrdrActn _action;
		public CSGeneratorEnums.MTPA_OrdrActn action
		{
			set { _action = value; }
			get { return _action; }
		}
		private CSGeneratorEnums.MTPA_OrdrCtgry _category;
		public CSGeneratorEnums.MTPA_OrdrCtgry category
		{
			set { _category = value; }
			get { return _category; }
		}
		private ValueType _stopPrice;
		public ValueType stopPrice
		{
			set { _stopPrice = value; }
			get { return _stopPrice; }
		}
		private ValueType _limitPrice;
		public ValueType limitPrice
		{
			set { _limitPrice = value; }
			get { return _limitPrice; }
		}
		/// <summary>
		/// Holds any boxed struct, including null. A reader must unbox to the type the caller
		/// boxed, or use a Convert method that accepts object.
		/// </summary>
		private ValueType _isDlgResOK;
		public ValueType isDlgResOK
		{
			set { _isDlgResOK = value; }
			get { return _isDlgResOK; }
		}
	}
}
