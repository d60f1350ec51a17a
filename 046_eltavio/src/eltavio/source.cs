/*
 * Defines plain data carriers for orders, order levels, price offsets, events and executor
 * commands; none of them computes anything, they only hold what they are given. Each class has one
 * constructor that takes every field in declaration order, and an unchecked get/set property per
 * field. Many numeric and flag-like fields are typed as System.ValueType, so they hold boxed
 * values or null, and readers must unbox to the exact stored type. Each class also fills a static
 * properties array with its property names in constructor-parameter order, so code can walk
 * members by index. The classes nest: executor commands carry CATMOffset or CManualOrder
 * references, and CATMOffset in turn holds an ATMOrderLevel.
 */
using System;
using ProductPathInfo;

namespace eltavio
{
	/// <summary>
	/// Largest record here, with nineteen fields; OnUserCancelOrderATMFinishWork and the
	/// OnOrderUserModify… and OnATMOrderUserModify… command classes below all carry a reference to
	/// one of these. Any code holding the same instance sees changes made through its setters,
	/// because it is a class and is shared, not copied.
	/// </summary>
	public class CManualOrder 
	{
		/// <summary>
		/// A System.ValueType field holds a boxed value or null, and the static type records
		/// nothing about which value type is inside. Reading it back needs an unboxing cast to the
		/// exact boxed type: a boxed int 5 read as (int) gives 5, but read as (long) throws
		/// InvalidCastException. Every other ValueType field below follows this rule.
		/// </summary>
		private System.ValueType _orderID;
		private System.ValueType _m_controller_id;
		/// <summary>
		/// Enum fields such as this one are unboxed value types, so unlike the ValueType fields
		/// they can never be null; since neither the constructor nor the setter checks them, any
		/// integer cast to the enum is accepted.
		/// </summary>
		private CSGeneratorEnums.OrderStatus _status;
		private System.ValueType _birthDate;
		private System.ValueType _deathDate;
		private System.ValueType _type;
		private System.ValueType _contracts;
		private System.ValueType _filled_contracts;
		private System.ValueType _limit_price;
		private System.ValueType _stop_price;
		private System.ValueType _avg_fill_price;
		/// <summary>
		/// String fields may be null or empty; nothing here checks them.
		/// </summary>
		private System.String _broker_spec_id;
		private TraderInfo _traderInfo;
		private System.ValueType _mcID;
		private CSGeneratorEnums.MTPA_OrdrTimeInForce _tif;
		private System.ValueType _tifDate;
		private ATMStrategyInfo _atmID;
		private System.String _OCOID;
		private System.ValueType _llTag;
		
		/// <summary>
		/// Stores each argument as given, with no null checks, conversion or validation. Arguments
		/// are positional and most share the type System.ValueType, so the compiler will not catch
		/// two of them swapped, for example contracts and filled_contracts; only the parameter
		/// order guards the meaning.
		/// </summary>
		public CManualOrder( System.ValueType __orderID,System.ValueType __m_controller_id,CSGeneratorEnums.OrderStatus __status,System.ValueType __birthDate,System.ValueType __deathDate,System.ValueType __type,System.ValueType __contracts,System.ValueType __filled_contracts,System.ValueType __limit_price,System.ValueType __stop_price,System.ValueType __avg_fill_price,System.String __broker_spec_id,TraderInfo __traderInfo,System.ValueType __mcID,CSGeneratorEnums.MTPA_OrdrTimeInForce __tif,System.ValueType __tifDate,ATMStrategyInfo __atmID,System.String __OCOID,System.ValueType __llTag )
		{
			_orderID=__orderID;
			_m_controller_id=__m_controller_id;
			_status=__status;
			_birthDate=__birthDate;
			_deathDate=__deathDate;
			_type=__type;
			_contracts=__contracts;
			_filled_contracts=__filled_contracts;
			_limit_price=__limit_price;
			_stop_price=__stop_price;
			_avg_fill_price=__avg_fill_price;
			_broker_spec_id=__broker_spec_id;
			_traderInfo=__traderInfo;
			_mcID=__mcID;
			_tif=__tif;
			_tifDate=__tifDate;
			_atmID=__atmID;
			_OCOID=__OCOID;
			_llTag=__llTag;
		}

		/// <summary>
		/// Every property below is a direct pass-through to its backing field, and the setter
		/// accepts anything its type allows, including null for the ValueType and string
		/// properties.
		/// </summary>
		public System.ValueType orderID 
		{
			get
			{
				return _orderID; 
			}
			set
			{ 
				_orderID=value;
			}
		}
		public System.ValueType m_controller_id 
		{
			get
			{
				return _m_controller_id; 
			}
			set
			{ 
				_m_controller_id=value;
			}
		}
		public CSGeneratorEnums.OrderStatus status 
		{
			get
			{
				return _status; 
			}
			set
			{ 
				_status=value;
			}
		}
		public System.ValueType birthDate 
		{
			get
			{
				return _birthDate; 
			}
			set
			{ 
				_birthDate=value;
			}
		}
		public System.ValueType deathDate 
		{
			get
			{
				return _deathDate; 
			}
			set
			{ 
				_deathDate=value;
			}
		}
		public System.ValueType type 
		{
			get
			{
				return _type; 
			}
			set
			{ 
				_type=value;
			}
		}
		public System.ValueType contracts 
		{
			get
			{
				return _contracts; 
			}
			set
			{ 
				_contracts=value;
			}
		}
		public System.ValueType filled_contracts 
		{
			get
			{
				return _filled_contracts; 
			}
			set
			{ 
				_filled_contracts=value;
			}
		}
		public System.ValueType limit_price 
		{
			get
			{
				return _limit_price; 
			}
			set
			{ 
				_limit_price=value;
			}
		}
		public System.ValueType stop_price 
		{
			get
			{
				return _stop_price; 
			}
			set
			{ 
				_stop_price=value;
			}
		}
		public System.ValueType avg_fill_price 
		{
			get
			{
				return _avg_fill_price; 
			}
			set
			{ 
				_avg_fill_price=value;
			}
		}
		public System.String broker_spec_id 
		{
			get
			{
				return _broker_spec_id; 
			}
			set
			{ 
				_broker_spec_id=value;
			}
		}
		public TraderInfo traderInfo 
		{
			get
			{
				return _traderInfo; 
			}
			set
			{ 
				_traderInfo=value;
			}
		}
		public System.ValueType mcID 
		{
			get
			{
				return _mcID; 
			}
			set
			{ 
				_mcID=value;
			}
		}
		public CSGeneratorEnums.MTPA_OrdrTimeInForce tif 
		{
			get
			{
				return _tif; 
			}
			set
			{ 
				_tif=value;
			}
		}
		public System.ValueType tifDate 
		{
			get
			{
				return _tifDate; 
			}
			set
			{ 
				_tifDate=value;
			}
		}
		public ATMStrategyInfo atmID 
		{
			get
			{
				return _atmID; 
			}
			set
			{ 
				_atmID=value;
			}
		}
		public System.String OCOID 
		{
			get
			{
				return _OCOID; 
			}
			set
			{ 
				_OCOID=value;
			}
		}
		public System.ValueType llTag 
		{
			get
			{
				return _llTag; 
			}
			set
			{ 
				_llTag=value;
			}
		}

		/// <summary>
		/// Shared by the whole class, not per instance, and public and writable, so any code can
		/// change an entry for every reader. The size 19 is set here by the field initializer,
		/// which runs before the static constructor body below.
		/// </summary>
		public static string[] properties = new string[ 19 ] ;
		/// <summary>
		/// The runtime runs this once, before the first instance is made or any static member is
		/// read, so readers never see the array unfilled. Adding a property means raising the size
		/// above and adding a slot here: writing index 19 into a 19-slot array throws
		/// IndexOutOfRangeException, the type then fails to initialize, and every later use throws
		/// TypeInitializationException. A slot left unfilled stays null.
		/// </summary>
		static CManualOrder()
		{
			// These locals only share their names with the instance fields; in a static
			// constructor they are plain string locals, and each name matches its property name
			// exactly.
			System.String _orderID ="orderID";
			properties[0]=_orderID;
			System.String _m_controller_id ="m_controller_id";
			properties[1]=_m_controller_id;
			System.String _status ="status";
			properties[2]=_status;
			System.String _birthDate ="birthDate";
			properties[3]=_birthDate;
			System.String _deathDate ="deathDate";
			properties[4]=_deathDate;
			System.String _type ="type";
			properties[5]=_type;
			System.String _contracts ="contracts";
			properties[6]=_contracts;
			System.String _filled_contracts ="filled_contracts";
			properties[7]=_filled_contracts;
			System.String _limit_price ="limit_price";
			properties[8]=_limit_price;
			System.String _stop_price ="stop_price";
			properties[9]=_stop_price;
			System.String _avg_fill_price ="avg_fill_price";
			properties[10]=_avg_fill_price;
			System.String _broker_spec_id ="broker_spec_id";
			properties[11]=_broker_spec_id;
			System.String _traderInfo ="traderInfo";
			properties[12]=_traderInfo;
			System.String _mcID ="mcID";
			properties[13]=_mcID;
			System.String _tif ="tif";
			properties[14]=_tif;
			System.String _tifDate ="tifDate";
			properties[15]=_tifDate;
			System.String _atmID ="atmID";
			properties[16]=_atmID;
			System.String _OCOID ="OCOID";
			properties[17]=_OCOID;
			System.String _llTag ="llTag";
			properties[18]=_llTag;
		}
	} 

	/// <summary>
	/// Holds a single name string; FireMarketPositionOrderEvent and ATMOrderLevel refer to it.
	/// </summary>
	public class CMTStrategyOrder 
	{
		private System.String _orderName;

		public CMTStrategyOrder( System.String __orderName )
		{
			_orderName=__orderName;
		}

		public System.String orderName 
		{
			get
			{
				return _orderName; 
			}
			set
			{ 
				_orderName=value;
			}
		}

		/// <summary>
		/// One slot, matching the single property; the same size-and-index rule as in CManualOrder
		/// applies to every properties array in this file.
		/// </summary>
		public static string[] properties = new string[ 1 ] ;
		static CMTStrategyOrder()
		{
			System.String _orderName ="orderName";
			properties[0]=_orderName;
		}
	} 

	/// <summary>
	/// Pairs an event id with a CMTStrategyOrder reference; the order object is shared with whoever
	/// built it, not copied.
	/// </summary>
	public class FireMarketPositionOrderEvent 
	{
		private System.ValueType _eventID;
		private CMTStrategyOrder _marketPositionOrder;

		/// <summary>
		/// Both arguments are stored as given; a null marketPositionOrder is accepted and surfaces
		/// only when a reader dereferences it.
		/// </summary>
		public FireMarketPositionOrderEvent( System.ValueType __eventID,CMTStrategyOrder __marketPositionOrder )
		{
			_eventID=__eventID;
			_marketPositionOrder=__marketPositionOrder;
		}

		public System.ValueType eventID 
		{
			get
			{
				return _eventID; 
			}
			set
			{ 
				_eventID=value;
			}
		}
		public CMTStrategyOrder marketPositionOrder 
		{
			get
			{
				return _marketPositionOrder; 
			}
			set
			{ 
				_marketPositionOrder=value;
			}
		}

		public static string[] properties = new string[ 2 ] ;
		static FireMarketPositionOrderEvent()
		{
			System.String _eventID ="eventID";
			properties[0]=_eventID;
			System.String _marketPositionOrder ="marketPositionOrder";
			properties[1]=_marketPositionOrder;
		}
	} 

	/// <summary>
	/// Carries a CManualOrder together with two separate identifiers, atmHostID as a boxed value
	/// and ATMID as a string; nothing here links or checks them against the order's own atmID
	/// field.
	/// </summary>
	public class OnUserCancelOrderATMFinishWork 
	{
		private System.ValueType _eventID;
		private CManualOrder _order;
		private System.ValueType _atmHostID;
		private System.String _ATMID;

		public OnUserCancelOrderATMFinishWork( System.ValueType __eventID,CManualOrder __order,System.ValueType __atmHostID,System.String __ATMID )
		{
			_eventID=__eventID;
			_order=__order;
			_atmHostID=__atmHostID;
			_ATMID=__ATMID;
		}

		public System.ValueType eventID 
		{
			get
			{
				return _eventID; 
			}
			set
			{ 
				_eventID=value;
			}
		}
		public CManualOrder order 
		{
			get
			{
				return _order; 
			}
			set
			{ 
				_order=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}
		public System.String ATMID 
		{
			get
			{
				return _ATMID; 
			}
			set
			{ 
				_ATMID=value;
			}
		}

		/// <summary>
		/// Slot order is eventID, order, atmHostID, ATMID, the same as the constructor parameters.
		/// </summary>
		public static string[] properties = new string[ 4 ] ;
		static OnUserCancelOrderATMFinishWork()
		{
			System.String _eventID ="eventID";
			properties[0]=_eventID;
			System.String _order ="order";
			properties[1]=_order;
			System.String _atmHostID ="atmHostID";
			properties[2]=_atmHostID;
			System.String _ATMID ="ATMID";
			properties[3]=_ATMID;
		}
	} 

	/// <summary>
	/// Bundles a CPlacedOrder, a profile id and an ATCSSymbol with a command id; the class only
	/// stores the references it is handed.
	/// </summary>
	public class MTPlaceSimpleOrderCmd 
	{
		private System.ValueType _cmdID;
		private CPlacedOrder _order;
		private System.ValueType _profileID;
		private ATCSSymbol _brokerSymbol;

		public MTPlaceSimpleOrderCmd( System.ValueType __cmdID,CPlacedOrder __order,System.ValueType __profileID,ATCSSymbol __brokerSymbol )
		{
			_cmdID=__cmdID;
			_order=__order;
			_profileID=__profileID;
			_brokerSymbol=__brokerSymbol;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		public CPlacedOrder order 
		{
			get
			{
				return _order; 
			}
			set
			{ 
				_order=value;
			}
		}
		public System.ValueType profileID 
		{
			get
			{
				return _profileID; 
			}
			set
			{ 
				_profileID=value;
			}
		}
		public ATCSSymbol brokerSymbol 
		{
			get
			{
				return _brokerSymbol; 
			}
			set
			{ 
				_brokerSymbol=value;
			}
		}

		/// <summary>
		/// Slot 1 is "order", as in the other order-carrying commands here, but the class types
		/// behind that name differ from command to command.
		/// </summary>
		public static string[] properties = new string[ 4 ] ;
		static MTPlaceSimpleOrderCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _order ="order";
			properties[1]=_order;
			System.String _profileID ="profileID";
			properties[2]=_profileID;
			System.String _brokerSymbol ="brokerSymbol";
			properties[3]=_brokerSymbol;
		}
	} 

	/// <summary>
	/// Stores a flag and both order references side by side; nothing in this class ties isRealLevel
	/// to which of potetialOrder and realOrder is set, so both can be set, both can be null, or the
	/// flag can disagree with them.
	/// </summary>
	public class ATMOrderLevel 
	{
		private System.ValueType _isRealLevel;
		private System.ValueType _mcID;
		/// <summary>
		/// The field and property keep the spelling potetialOrder, and the properties array repeats
		/// it, so any lookup by name must use that exact spelling.
		/// </summary>
		private CSimplePlacedOrder _potetialOrder;
		private CMTStrategyOrder _realOrder;

		public ATMOrderLevel( System.ValueType __isRealLevel,System.ValueType __mcID,CSimplePlacedOrder __potetialOrder,CMTStrategyOrder __realOrder )
		{
			_isRealLevel=__isRealLevel;
			_mcID=__mcID;
			_potetialOrder=__potetialOrder;
			_realOrder=__realOrder;
		}

		public System.ValueType isRealLevel 
		{
			get
			{
				return _isRealLevel; 
			}
			set
			{ 
				_isRealLevel=value;
			}
		}
		public System.ValueType mcID 
		{
			get
			{
				return _mcID; 
			}
			set
			{ 
				_mcID=value;
			}
		}
		public CSimplePlacedOrder potetialOrder 
		{
			get
			{
				return _potetialOrder; 
			}
			set
			{ 
				_potetialOrder=value;
			}
		}
		public CMTStrategyOrder realOrder 
		{
			get
			{
				return _realOrder; 
			}
			set
			{ 
				_realOrder=value;
			}
		}

		/// <summary>
		/// Names are listed in constructor order: isRealLevel, mcID, potetialOrder, realOrder.
		/// </summary>
		public static string[] properties = new string[ 4 ] ;
		static ATMOrderLevel()
		{
			System.String _isRealLevel ="isRealLevel";
			properties[0]=_isRealLevel;
			System.String _mcID ="mcID";
			properties[1]=_mcID;
			System.String _potetialOrder ="potetialOrder";
			properties[2]=_potetialOrder;
			System.String _realOrder ="realOrder";
			properties[3]=_realOrder;
		}
	} 

	/// <summary>
	/// Groups one offset setting: four enum selectors, two boxed values, a boxed enable flag and an
	/// ATMOrderLevel. The executor commands below and TrigerLevel each hold one or two of these.
	/// </summary>
	public class CATMOffset 
	{
		private CSGeneratorEnums.MTPA_OrdrActn _action;
		private CSGeneratorEnums.MTPA_OrdrCtgry _category;
		private CSGeneratorEnums.eOffsetMode _offsetMode;
		private CSGeneratorEnums.eOffsetType _offsetType;
		/// <summary>
		/// The field is offSetValue with a capital S, and the properties array uses the same
		/// spelling; only the constructor parameter names differ in form.
		/// </summary>
		private System.ValueType _offSetValue;
		private System.ValueType _priceValue;
		/// <summary>
		/// A boxed value like the others, not a bool field, so reading it needs an unboxing cast to
		/// whatever type was stored, and a null here throws NullReferenceException on unboxing.
		/// </summary>
		private System.ValueType _isEnabled;
		private ATMOrderLevel _orderLevel;

		/// <summary>
		/// All eight arguments are stored unchanged; the enums are not range-checked and the boxed
		/// values are not cross-checked against each other.
		/// </summary>
		public CATMOffset( CSGeneratorEnums.MTPA_OrdrActn __action,CSGeneratorEnums.MTPA_OrdrCtgry __category,CSGeneratorEnums.eOffsetMode __offsetMode,CSGeneratorEnums.eOffsetType __offsetType,System.ValueType __offSetValue,System.ValueType __priceValue,System.ValueType __isEnabled,ATMOrderLevel __orderLevel )
		{
			_action=__action;
			_category=__category;
			_offsetMode=__offsetMode;
			_offsetType=__offsetType;
			_offSetValue=__offSetValue;
			_priceValue=__priceValue;
			_isEnabled=__isEnabled;
			_orderLevel=__orderLevel;
		}

		public CSGeneratorEnums.MTPA_OrdrActn action 
		{
			get
			{
				return _action; 
			}
			set
			{ 
				_action=value;
			}
		}
		public CSGeneratorEnums.MTPA_OrdrCtgry category 
		{
			get
			{
				return _category; 
			}
			set
			{ 
				_category=value;
			}
		}
		public CSGeneratorEnums.eOffsetMode offsetMode 
		{
			get
			{
				return _offsetMode; 
			}
			set
			{ 
				_offsetMode=value;
			}
		}
		public CSGeneratorEnums.eOffsetType offsetType 
		{
			get
			{
				return _offsetType; 
			}
			set
			{ 
				_offsetType=value;
			}
		}
		public System.ValueType offSetValue 
		{
			get
			{
				return _offSetValue; 
			}
			set
			{ 
				_offSetValue=value;
			}
		}
		public System.ValueType priceValue 
		{
			get
			{
				return _priceValue; 
			}
			set
			{ 
				_priceValue=value;
			}
		}
		public System.ValueType isEnabled 
		{
			get
			{
				return _isEnabled; 
			}
			set
			{ 
				_isEnabled=value;
			}
		}
		public ATMOrderLevel orderLevel 
		{
			get
			{
				return _orderLevel; 
			}
			set
			{ 
				_orderLevel=value;
			}
		}

		/// <summary>
		/// Eight slots, from action at 0 to orderLevel at 7, in field order.
		/// </summary>
		public static string[] properties = new string[ 8 ] ;
		static CATMOffset()
		{
			System.String _action ="action";
			properties[0]=_action;
			System.String _category ="category";
			properties[1]=_category;
			System.String _offsetMode ="offsetMode";
			properties[2]=_offsetMode;
			System.String _offsetType ="offsetType";
			properties[3]=_offsetType;
			System.String _offSetValue ="offSetValue";
			properties[4]=_offSetValue;
			System.String _priceValue ="priceValue";
			properties[5]=_priceValue;
			System.String _isEnabled ="isEnabled";
			properties[6]=_isEnabled;
			System.String _orderLevel ="orderLevel";
			properties[7]=_orderLevel;
		}
	} 

	/// <summary>
	/// Unlike CreateATMExistingOrderExecutorCmd, which carries only an mcID, this command carries a
	/// whole CSimplePlacedOrder; both share the cmdID, positionID and atmHostID members.
	/// </summary>
	public class CreateATMPlaceOrderExecutorCmd 
	{
		private System.ValueType _cmdID;
		private CSimplePlacedOrder _order;
		private PositionID _positionID;
		private System.ValueType _atmHostID;

		public CreateATMPlaceOrderExecutorCmd( System.ValueType __cmdID,CSimplePlacedOrder __order,PositionID __positionID,System.ValueType __atmHostID )
		{
			_cmdID=__cmdID;
			_order=__order;
			_positionID=__positionID;
			_atmHostID=__atmHostID;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		public CSimplePlacedOrder order 
		{
			get
			{
				return _order; 
			}
			set
			{ 
				_order=value;
			}
		}
		public PositionID positionID 
		{
			get
			{
				return _positionID; 
			}
			set
			{ 
				_positionID=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}

		/// <summary>
		/// Slot 1 is "order" here but "mcID" in the next class, so index-based code cannot assume
		/// one layout for both commands.
		/// </summary>
		public static string[] properties = new string[ 4 ] ;
		static CreateATMPlaceOrderExecutorCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _order ="order";
			properties[1]=_order;
			System.String _positionID ="positionID";
			properties[2]=_positionID;
			System.String _atmHostID ="atmHostID";
			properties[3]=_atmHostID;
		}
	} 

	/// <summary>
	/// Carries only an mcID, in place of an order object.
	/// </summary>
	public class CreateATMExistingOrderExecutorCmd 
	{
		private System.ValueType _cmdID;
		private System.ValueType _mcID;
		private PositionID _positionID;
		private System.ValueType _atmHostID;

		public CreateATMExistingOrderExecutorCmd( System.ValueType __cmdID,System.ValueType __mcID,PositionID __positionID,System.ValueType __atmHostID )
		{
			_cmdID=__cmdID;
			_mcID=__mcID;
			_positionID=__positionID;
			_atmHostID=__atmHostID;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		public System.ValueType mcID 
		{
			get
			{
				return _mcID; 
			}
			set
			{ 
				_mcID=value;
			}
		}
		public PositionID positionID 
		{
			get
			{
				return _positionID; 
			}
			set
			{ 
				_positionID=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}

		public static string[] properties = new string[ 4 ] ;
		static CreateATMExistingOrderExecutorCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _mcID ="mcID";
			properties[1]=_mcID;
			System.String _positionID ="positionID";
			properties[2]=_positionID;
			System.String _atmHostID ="atmHostID";
			properties[3]=_atmHostID;
		}
	} 

	/// <summary>
	/// Holds two CATMOffset references, buy_offset and sell_offset, plus position and identifier
	/// fields; the two offsets may be the same object, because nothing checks them.
	/// </summary>
	public class CreateATMStrategyBreakOutExecutorCmd 
	{
		private System.ValueType _cmdID;
		private CATMOffset _buy_offset;
		private CATMOffset _sell_offset;
		private PositionID _positionID;
		private System.ValueType _atmHostID;
		private System.String _ATMID;

		public CreateATMStrategyBreakOutExecutorCmd( System.ValueType __cmdID,CATMOffset __buy_offset,CATMOffset __sell_offset,PositionID __positionID,System.ValueType __atmHostID,System.String __ATMID )
		{
			_cmdID=__cmdID;
			_buy_offset=__buy_offset;
			_sell_offset=__sell_offset;
			_positionID=__positionID;
			_atmHostID=__atmHostID;
			_ATMID=__ATMID;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		public CATMOffset buy_offset 
		{
			get
			{
				return _buy_offset; 
			}
			set
			{ 
				_buy_offset=value;
			}
		}
		public CATMOffset sell_offset 
		{
			get
			{
				return _sell_offset; 
			}
			set
			{ 
				_sell_offset=value;
			}
		}
		public PositionID positionID 
		{
			get
			{
				return _positionID; 
			}
			set
			{ 
				_positionID=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}
		public System.String ATMID 
		{
			get
			{
				return _ATMID; 
			}
			set
			{ 
				_ATMID=value;
			}
		}

		/// <summary>
		/// Six slots with atmHostID at 4 and ATMID at 5. The brackets command below puts ATMID at 3
		/// and atmHostID at 4, so a shared member has a different index in each class.
		/// </summary>
		public static string[] properties = new string[ 6 ] ;
		static CreateATMStrategyBreakOutExecutorCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _buy_offset ="buy_offset";
			properties[1]=_buy_offset;
			System.String _sell_offset ="sell_offset";
			properties[2]=_sell_offset;
			System.String _positionID ="positionID";
			properties[3]=_positionID;
			System.String _atmHostID ="atmHostID";
			properties[4]=_atmHostID;
			System.String _ATMID ="ATMID";
			properties[5]=_ATMID;
		}
	} 

	/// <summary>
	/// Same layout as the breakout command above, except that its two offsets are named stop_offset
	/// and limit_offset; the properties arrays differ only at slots 1 and 2.
	/// </summary>
	public class CreateATMStrategyBreakOutFadeExecutorCmd 
	{
		private System.ValueType _cmdID;
		private CATMOffset _stop_offset;
		private CATMOffset _limit_offset;
		private PositionID _positionID;
		private System.ValueType _atmHostID;
		private System.String _ATMID;

		public CreateATMStrategyBreakOutFadeExecutorCmd( System.ValueType __cmdID,CATMOffset __stop_offset,CATMOffset __limit_offset,PositionID __positionID,System.ValueType __atmHostID,System.String __ATMID )
		{
			_cmdID=__cmdID;
			_stop_offset=__stop_offset;
			_limit_offset=__limit_offset;
			_positionID=__positionID;
			_atmHostID=__atmHostID;
			_ATMID=__ATMID;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		public CATMOffset stop_offset 
		{
			get
			{
				return _stop_offset; 
			}
			set
			{ 
				_stop_offset=value;
			}
		}
		public CATMOffset limit_offset 
		{
			get
			{
				return _limit_offset; 
			}
			set
			{ 
				_limit_offset=value;
			}
		}
		public PositionID positionID 
		{
			get
			{
				return _positionID; 
			}
			set
			{ 
				_positionID=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}
		public System.String ATMID 
		{
			get
			{
				return _ATMID; 
			}
			set
			{ 
				_ATMID=value;
			}
		}

		public static string[] properties = new string[ 6 ] ;
		static CreateATMStrategyBreakOutFadeExecutorCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _stop_offset ="stop_offset";
			properties[1]=_stop_offset;
			System.String _limit_offset ="limit_offset";
			properties[2]=_limit_offset;
			System.String _positionID ="positionID";
			properties[3]=_positionID;
			System.String _atmHostID ="atmHostID";
			properties[4]=_atmHostID;
			System.String _ATMID ="ATMID";
			properties[5]=_ATMID;
		}
	} 

	/// <summary>
	/// Has no positionID member, unlike the breakout commands, and its constructor takes ATMID
	/// before atmHostID.
	/// </summary>
	public class CreateATMStrategyBracketsExecutorCmd 
	{
		private System.ValueType _cmdID;
		private CATMOffset _stoploss_offset;
		private CATMOffset _profittarget_offset;
		private System.String _ATMID;
		private System.ValueType _atmHostID;

		public CreateATMStrategyBracketsExecutorCmd( System.ValueType __cmdID,CATMOffset __stoploss_offset,CATMOffset __profittarget_offset,System.String __ATMID,System.ValueType __atmHostID )
		{
			_cmdID=__cmdID;
			_stoploss_offset=__stoploss_offset;
			_profittarget_offset=__profittarget_offset;
			_ATMID=__ATMID;
			_atmHostID=__atmHostID;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		public CATMOffset stoploss_offset 
		{
			get
			{
				return _stoploss_offset; 
			}
			set
			{ 
				_stoploss_offset=value;
			}
		}
		public CATMOffset profittarget_offset 
		{
			get
			{
				return _profittarget_offset; 
			}
			set
			{ 
				_profittarget_offset=value;
			}
		}
		public System.String ATMID 
		{
			get
			{
				return _ATMID; 
			}
			set
			{ 
				_ATMID=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}

		/// <summary>
		/// Five slots in constructor order; for example, properties[3] is "ATMID" here but
		/// "atmHostID" in CreateATMStrategyBreakEvenExecutorCmd.
		/// </summary>
		public static string[] properties = new string[ 5 ] ;
		static CreateATMStrategyBracketsExecutorCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _stoploss_offset ="stoploss_offset";
			properties[1]=_stoploss_offset;
			System.String _profittarget_offset ="profittarget_offset";
			properties[2]=_profittarget_offset;
			System.String _ATMID ="ATMID";
			properties[3]=_ATMID;
			System.String _atmHostID ="atmHostID";
			properties[4]=_atmHostID;
		}
	} 

	/// <summary>
	/// Wraps one CManualOrder and nothing else, with no command id; the three OnOrderUserModify…
	/// classes below have the same shape.
	/// </summary>
	public class OnATMOrderUserModifyATMStrategyBracketsExecutorCmd 
	{
		private CManualOrder _order;

		public OnATMOrderUserModifyATMStrategyBracketsExecutorCmd( CManualOrder __order )
		{
			_order=__order;
		}

		public CManualOrder order 
		{
			get
			{
				return _order; 
			}
			set
			{ 
				_order=value;
			}
		}

		public static string[] properties = new string[ 1 ] ;
		static OnATMOrderUserModifyATMStrategyBracketsExecutorCmd()
		{
			System.String _order ="order";
			properties[0]=_order;
		}
	} 

	/// <summary>
	/// Holds just two boxed numbers, bid and ask; the constructor does not compare them, so any
	/// pair, including nulls, is stored.
	/// </summary>
	public class ATMStrategyBreakEvenExecutorOnRTEvent 
	{
		/// <summary>
		/// Boxed like the other ValueType fields, so comparing bid with ask needs both unboxed to
		/// the same numeric type first.
		/// </summary>
		private System.ValueType _bid;
		private System.ValueType _ask;

		public ATMStrategyBreakEvenExecutorOnRTEvent( System.ValueType __bid,System.ValueType __ask )
		{
			_bid=__bid;
			_ask=__ask;
		}

		public System.ValueType bid 
		{
			get
			{
				return _bid; 
			}
			set
			{ 
				_bid=value;
			}
		}
		public System.ValueType ask 
		{
			get
			{
				return _ask; 
			}
			set
			{ 
				_ask=value;
			}
		}

		public static string[] properties = new string[ 2 ] ;
		static ATMStrategyBreakEvenExecutorOnRTEvent()
		{
			System.String _bid ="bid";
			properties[0]=_bid;
			System.String _ask ="ask";
			properties[1]=_ask;
		}
	} 

	/// <summary>
	/// A single CATMOffset plus identifiers; slot order is cmdID, loss_offset, atmHostID, ATMID.
	/// </summary>
	public class CreateATMStrategyStopLossExecutorCmd 
	{
		private System.ValueType _cmdID;
		private CATMOffset _loss_offset;
		private System.ValueType _atmHostID;
		private System.String _ATMID;

		public CreateATMStrategyStopLossExecutorCmd( System.ValueType __cmdID,CATMOffset __loss_offset,System.ValueType __atmHostID,System.String __ATMID )
		{
			_cmdID=__cmdID;
			_loss_offset=__loss_offset;
			_atmHostID=__atmHostID;
			_ATMID=__ATMID;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		public CATMOffset loss_offset 
		{
			get
			{
				return _loss_offset; 
			}
			set
			{ 
				_loss_offset=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}
		public System.String ATMID 
		{
			get
			{
				return _ATMID; 
			}
			set
			{ 
				_ATMID=value;
			}
		}

		/// <summary>
		/// Four slots, with atmHostID at 2 and ATMID at 3.
		/// </summary>
		public static string[] properties = new string[ 4 ] ;
		static CreateATMStrategyStopLossExecutorCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _loss_offset ="loss_offset";
			properties[1]=_loss_offset;
			System.String _atmHostID ="atmHostID";
			properties[2]=_atmHostID;
			System.String _ATMID ="ATMID";
			properties[3]=_ATMID;
		}
	} 

	/// <summary>
	/// Same one-field shape as OnATMOrderUserModifyATMStrategyBracketsExecutorCmd; only the class
	/// name tells these wrappers apart.
	/// </summary>
	public class OnOrderUserModifyATMStopLossExecutorCmd 
	{
		private CManualOrder _order;

		public OnOrderUserModifyATMStopLossExecutorCmd( CManualOrder __order )
		{
			_order=__order;
		}

		public CManualOrder order 
		{
			get
			{
				return _order; 
			}
			set
			{ 
				_order=value;
			}
		}

		public static string[] properties = new string[ 1 ] ;
		static OnOrderUserModifyATMStopLossExecutorCmd()
		{
			System.String _order ="order";
			properties[0]=_order;
		}
	} 

	/// <summary>
	/// Same layout as the stop-loss command, with the offset named profit_offset; its properties
	/// array differs from that one only at slot 1.
	/// </summary>
	public class CreateATMStrategyProfitTargetExecutorCmd 
	{
		private System.ValueType _cmdID;
		private CATMOffset _profit_offset;
		private System.ValueType _atmHostID;
		private System.String _ATMID;

		public CreateATMStrategyProfitTargetExecutorCmd( System.ValueType __cmdID,CATMOffset __profit_offset,System.ValueType __atmHostID,System.String __ATMID )
		{
			_cmdID=__cmdID;
			_profit_offset=__profit_offset;
			_atmHostID=__atmHostID;
			_ATMID=__ATMID;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		public CATMOffset profit_offset 
		{
			get
			{
				return _profit_offset; 
			}
			set
			{ 
				_profit_offset=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}
		public System.String ATMID 
		{
			get
			{
				return _ATMID; 
			}
			set
			{ 
				_ATMID=value;
			}
		}

		public static string[] properties = new string[ 4 ] ;
		static CreateATMStrategyProfitTargetExecutorCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _profit_offset ="profit_offset";
			properties[1]=_profit_offset;
			System.String _atmHostID ="atmHostID";
			properties[2]=_atmHostID;
			System.String _ATMID ="ATMID";
			properties[3]=_ATMID;
		}
	} 

	/// <summary>
	/// Another single CManualOrder wrapper; the order instance is shared with the caller.
	/// </summary>
	public class OnOrderUserModifyATMProfitTargetExecutorCmd 
	{
		private CManualOrder _order;

		public OnOrderUserModifyATMProfitTargetExecutorCmd( CManualOrder __order )
		{
			_order=__order;
		}

		public CManualOrder order 
		{
			get
			{
				return _order; 
			}
			set
			{ 
				_order=value;
			}
		}

		public static string[] properties = new string[ 1 ] ;
		static OnOrderUserModifyATMProfitTargetExecutorCmd()
		{
			System.String _order ="order";
			properties[0]=_order;
		}
	} 

	/// <summary>
	/// Carries two offsets, triger_offset and breakeven_offset, kept with that spelling in both the
	/// members and the properties array.
	/// </summary>
	public class CreateATMStrategyBreakEvenExecutorCmd 
	{
		private System.ValueType _cmdID;
		private CATMOffset _triger_offset;
		private CATMOffset _breakeven_offset;
		private System.ValueType _atmHostID;
		private System.String _ATMID;

		public CreateATMStrategyBreakEvenExecutorCmd( System.ValueType __cmdID,CATMOffset __triger_offset,CATMOffset __breakeven_offset,System.ValueType __atmHostID,System.String __ATMID )
		{
			_cmdID=__cmdID;
			_triger_offset=__triger_offset;
			_breakeven_offset=__breakeven_offset;
			_atmHostID=__atmHostID;
			_ATMID=__ATMID;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		public CATMOffset triger_offset 
		{
			get
			{
				return _triger_offset; 
			}
			set
			{ 
				_triger_offset=value;
			}
		}
		public CATMOffset breakeven_offset 
		{
			get
			{
				return _breakeven_offset; 
			}
			set
			{ 
				_breakeven_offset=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}
		public System.String ATMID 
		{
			get
			{
				return _ATMID; 
			}
			set
			{ 
				_ATMID=value;
			}
		}

		/// <summary>
		/// Five slots in constructor order: cmdID, triger_offset, breakeven_offset, atmHostID,
		/// ATMID.
		/// </summary>
		public static string[] properties = new string[ 5 ] ;
		static CreateATMStrategyBreakEvenExecutorCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _triger_offset ="triger_offset";
			properties[1]=_triger_offset;
			System.String _breakeven_offset ="breakeven_offset";
			properties[2]=_breakeven_offset;
			System.String _atmHostID ="atmHostID";
			properties[3]=_atmHostID;
			System.String _ATMID ="ATMID";
			properties[4]=_ATMID;
		}
	} 

	/// <summary>
	/// Single CManualOrder wrapper, shaped like the other OnOrderUserModify… classes.
	/// </summary>
	public class OnOrderUserModifyBreakEvenExecutorCmd 
	{
		private CManualOrder _order;

		public OnOrderUserModifyBreakEvenExecutorCmd( CManualOrder __order )
		{
			_order=__order;
		}

		public CManualOrder order 
		{
			get
			{
				return _order; 
			}
			set
			{ 
				_order=value;
			}
		}

		public static string[] properties = new string[ 1 ] ;
		static OnOrderUserModifyBreakEvenExecutorCmd()
		{
			System.String _order ="order";
			properties[0]=_order;
		}
	} 

	/// <summary>
	/// One entry of the trigers array held by CreateATMStrategyTrailingStopExecutorCmd; it pairs
	/// two CATMOffset references with its own enable flag.
	/// </summary>
	public class TrigerLevel 
	{
		private CATMOffset _triger_offset;
		private CATMOffset _stop_offset;
		/// <summary>
		/// A separate boxed flag from the isEnabled inside each CATMOffset; nothing here keeps the
		/// flags in step.
		/// </summary>
		private System.ValueType _is_enabled;

		public TrigerLevel( CATMOffset __triger_offset,CATMOffset __stop_offset,System.ValueType __is_enabled )
		{
			_triger_offset=__triger_offset;
			_stop_offset=__stop_offset;
			_is_enabled=__is_enabled;
		}

		public CATMOffset triger_offset 
		{
			get
			{
				return _triger_offset; 
			}
			set
			{ 
				_triger_offset=value;
			}
		}
		public CATMOffset stop_offset 
		{
			get
			{
				return _stop_offset; 
			}
			set
			{ 
				_stop_offset=value;
			}
		}
		public System.ValueType is_enabled 
		{
			get
			{
				return _is_enabled; 
			}
			set
			{ 
				_is_enabled=value;
			}
		}

		/// <summary>
		/// Three slots in constructor order: triger_offset, stop_offset, is_enabled.
		/// </summary>
		public static string[] properties = new string[ 3 ] ;
		static TrigerLevel()
		{
			System.String _triger_offset ="triger_offset";
			properties[0]=_triger_offset;
			System.String _stop_offset ="stop_offset";
			properties[1]=_stop_offset;
			System.String _is_enabled ="is_enabled";
			properties[2]=_is_enabled;
		}
	} 

	/// <summary>
	/// The only command here that holds an array, so it can carry any number of TrigerLevel
	/// entries; the array may be empty, null or contain null elements, since nothing checks it.
	/// </summary>
	public class CreateATMStrategyTrailingStopExecutorCmd 
	{
		private System.ValueType _cmdID;
		private TrigerLevel[] _trigers;
		private System.ValueType _atmHostID;
		private System.String _ATMID;

		/// <summary>
		/// The constructor stores the caller's array reference itself, not a copy, so later writes
		/// to that array's elements by the caller show through trigers.
		/// </summary>
		public CreateATMStrategyTrailingStopExecutorCmd( System.ValueType __cmdID,TrigerLevel[] __trigers,System.ValueType __atmHostID,System.String __ATMID )
		{
			_cmdID=__cmdID;
			_trigers=__trigers;
			_atmHostID=__atmHostID;
			_ATMID=__ATMID;
		}

		public System.ValueType cmdID 
		{
			get
			{
				return _cmdID; 
			}
			set
			{ 
				_cmdID=value;
			}
		}
		/// <summary>
		/// The getter hands out the same array, so callers can change elements in place without
		/// going through the setter.
		/// </summary>
		public TrigerLevel[] trigers 
		{
			get
			{
				return _trigers; 
			}
			set
			{ 
				_trigers=value;
			}
		}
		public System.ValueType atmHostID 
		{
			get
			{
				return _atmHostID; 
			}
			set
			{ 
				_atmHostID=value;
			}
		}
		public System.String ATMID 
		{
			get
			{
				return _ATMID; 
			}
			set
			{ 
				_ATMID=value;
			}
		}

		/// <summary>
		/// Four slots: cmdID, trigers, atmHostID, ATMID.
		/// </summary>
		public static string[] properties = new string[ 4 ] ;
		static CreateATMStrategyTrailingStopExecutorCmd()
		{
			System.String _cmdID ="cmdID";
			properties[0]=_cmdID;
			System.String _trigers ="trigers";
			properties[1]=_trigers;
			System.String _atmHostID ="atmHostID";
			properties[2]=_atmHostID;
			System.String _ATMID ="ATMID";
			properties[3]=_ATMID;
		}
	} 

	/// <summary>
	/// Last single CManualOrder wrapper; the same rules as the other wrappers apply.
	/// </summary>
	public class OnOrderUserModifyATMTrailingStopExecutorCmd 
	{
		private CManualOrder _order;

		public OnOrderUserModifyATMTrailingStopExecutorCmd( CManualOrder __order )
		{
			_order=__order;
		}

		public CManualOrder order 
		{
			get
			{
				return _order; 
			}
			set
			{ 
				_order=value;
			}
		}

		/// <summary>
		/// One slot, "order", filled once by the static constructor below.
		/// </summary>
		public static string[] properties = new string[ 1 ] ;
		static OnOrderUserModifyATMTrailingStopExecutorCmd()
		{
			System.String _order ="order";
			properties[0]=_order;
		}
	} 
}
