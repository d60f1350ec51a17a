/*
 * Defines flat event and command records that carry a few identifiers and, in some cases, strings.
 * Each class takes all its values in the constructor, exposes them as read/write properties that
 * only store and return a backing field, and has a static properties array. That array names the
 * properties in the same order as the constructor parameters. Identifiers are typed as
 * System.ValueType, so any boxed struct or null fits, and a reader must unbox to the exact type
 * the sender put in. No class checks its input or calls another, and the static name array is the
 * only state a class shares across its instances.
 */
using System;
using System.Xml.Serialization;

namespace eltavio
{
    /// <summary>
    /// Event record carrying one boxed identifier. There is no parameterless constructor, so
    /// creating one means supplying the identifier up front, though the setter can change it later.
    /// </summary>
    public class MakeOrderSavedEvent
    {
	    /// <summary>
	    /// Backing store for eventID. ValueType is a reference type, so null is accepted and a
	    /// stored int 5 becomes a box. Reading it back needs (int)eventID; (long)eventID on that
	    /// box throws InvalidCastException, because unboxing needs the exact stored type.
	    /// </summary>
	    private ValueType _eventID;
	    
	    
	    /// <summary>
	    /// Stores the argument unchanged with no range or null check, so whatever the caller boxed,
	    /// including null, is what every reader later sees.
	    /// </summary>
	    public MakeOrderSavedEvent( ValueType __eventID)
	    {
		    _eventID = __eventID;
	    }
	    
	    /// <summary>
	    /// The getter and setter only return and replace the field. Comparing two instances'
	    /// eventID with == compares box references, so two separately boxed 5s are unequal, while
	    /// Equals compares the boxed values and returns true.
	    /// </summary>
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    /// <summary>
	    /// Static, so one array per class is shared by all its instances. Each entry is a string
	    /// literal that must equal a property name. Renaming the property without editing this
	    /// literal puts the two out of step, and the compiler cannot flag it.
	    /// </summary>
	    public static string[] properties = {
				"eventID"
		    };
    }
    
    /// <summary>
    /// Command record with a single cmdID. It has the same shape as the event above but is keyed by
    /// a command identifier instead of an event identifier.
    /// </summary>
    public class ResetActiveOrdersCmd
    {
	    private ValueType _cmdID;
	    
	    
	    public ResetActiveOrdersCmd( ValueType __cmdID)
	    {
		    _cmdID = __cmdID;
	    }
	    
	    /// <summary>
	    /// Read/write, so an instance can be given a new cmdID after construction, which replaces
	    /// the box this object refers to.
	    /// </summary>
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
		    };
    }
    
    /// <summary>
    /// Command record with a single cmdID, field for field identical to ResetActiveOrdersCmd. Only
    /// the class type tells the two apart, so a receiver must tell them apart by type, not by
    /// content.
    /// </summary>
    public class NotifyAllOrdersCmd
    {
	    private ValueType _cmdID;
	    
	    
	    public NotifyAllOrdersCmd( ValueType __cmdID)
	    {
		    _cmdID = __cmdID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    /// <summary>
	    /// Holds one name, matching the single property of this class.
	    /// </summary>
	    public static string[] properties = {
				"cmdID"
		    };
    }
    
    /// <summary>
    /// Failure event keyed by an event identifier plus mcID, both boxed. Either may be null, as
    /// nothing here checks them.
    /// </summary>
    public class ModifyOrderFailedEvent
    {
	    private ValueType _eventID;
	    
	    private ValueType _mcID;
	    
	    /// <summary>
	    /// Both parameters are ValueType, so passing them in swapped order compiles and runs, and
	    /// the mcID would then sit in eventID and the eventID in mcID.
	    /// </summary>
	    public ModifyOrderFailedEvent( ValueType __eventID,  ValueType __mcID)
	    {
		    _eventID = __eventID;
		    _mcID = __mcID;
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    /// <summary>
	    /// Independent of eventID; setting one leaves the other untouched.
	    /// </summary>
	    public ValueType mcID
	    {
		    set
		    {
			    _mcID = value;
		    }
		    get
		    {
			    return _mcID;
		    }
	    }
	    
	    /// <summary>
	    /// Order is eventID then mcID, the same as the constructor parameters, so index 0 names the
	    /// first argument and index 1 the second.
	    /// </summary>
	    public static string[] properties = {
				"eventID"
								,
				"mcID"
		    };
    }
    
    /// <summary>
    /// Same two fields and order as ModifyOrderFailedEvent; only the type separates the two
    /// records.
    /// </summary>
    public class CancelOrderErrorEvent
    {
	    private ValueType _eventID;
	    
	    private ValueType _mcID;
	    
	    /// <summary>
	    /// The fields keep the references passed in; the constructor makes no copy of its own.
	    /// </summary>
	    public CancelOrderErrorEvent( ValueType __eventID,  ValueType __mcID)
	    {
		    _eventID = __eventID;
		    _mcID = __mcID;
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    public ValueType mcID
	    {
		    set
		    {
			    _mcID = value;
		    }
		    get
		    {
			    return _mcID;
		    }
	    }
	    
	    public static string[] properties = {
				"eventID"
								,
				"mcID"
		    };
    }
    
    /// <summary>
    /// Event record pairing an eventID with an mcID, with the same layout as the two classes above
    /// it.
    /// </summary>
    public class RefireStatusForOrderEvent
    {
	    private ValueType _eventID;
	    
	    private ValueType _mcID;
	    
	    public RefireStatusForOrderEvent( ValueType __eventID,  ValueType __mcID)
	    {
		    _eventID = __eventID;
		    _mcID = __mcID;
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    /// <summary>
	    /// The getter returns the stored box as is. A reader expecting a particular struct type
	    /// must cast it, and gets null back if null was stored.
	    /// </summary>
	    public ValueType mcID
	    {
		    set
		    {
			    _mcID = value;
		    }
		    get
		    {
			    return _mcID;
		    }
	    }
	    
	    public static string[] properties = {
				"eventID"
								,
				"mcID"
		    };
    }
    
    /// <summary>
    /// Command record naming a host by atmHostID alongside its own cmdID. This two-identifier shape
    /// repeats in several classes that follow.
    /// </summary>
    public class FinishExitHostByNoContractsForProtectCmd
    {
	    private ValueType _cmdID;
	    
	    private ValueType _atmHostID;
	    
	    /// <summary>
	    /// cmdID comes first and atmHostID second, and the properties list below keeps that order.
	    /// </summary>
	    public FinishExitHostByNoContractsForProtectCmd( ValueType __cmdID,  ValueType __atmHostID)
	    {
		    _cmdID = __cmdID;
		    _atmHostID = __atmHostID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"atmHostID"
		    };
    }
    
    /// <summary>
    /// Adds a string ATMID to the cmdID and atmHostID pair, so a text identifier travels with the
    /// host identifier.
    /// </summary>
    public class TrailingATMFinishWorkByAllLevelsDisabled
    {
	    private ValueType _cmdID;
	    
	    private ValueType _atmHostID;
	    
	    /// <summary>
	    /// A plain string, unlike the boxed identifiers; null or an empty string is stored without
	    /// complaint.
	    /// </summary>
	    private string _ATMID;
	    
	    /// <summary>
	    /// The last of the three positional parameters is a string, so it cannot be swapped with
	    /// the two ValueType arguments without a compile error, though those two can be swapped
	    /// with each other.
	    /// </summary>
	    public TrailingATMFinishWorkByAllLevelsDisabled( ValueType __cmdID,  ValueType __atmHostID,  string __ATMID)
	    {
		    _cmdID = __cmdID;
		    _atmHostID = __atmHostID;
		    _ATMID = __ATMID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    public String ATMID
	    {
		    set
		    {
			    _ATMID = value;
		    }
		    get
		    {
			    return _ATMID;
		    }
	    }
	    
	    /// <summary>
	    /// Three names in constructor order: cmdID, atmHostID, ATMID. The last uses the property's
	    /// spelling, not the field's.
	    /// </summary>
	    public static string[] properties = {
				"cmdID"
								,
				"atmHostID"
								,
				"ATMID"
		    };
    }
    
    /// <summary>
    /// Another cmdID and atmHostID pair; the class type alone separates it from the other records
    /// with this layout.
    /// </summary>
    public class EntryATMExecuteCmd
    {
	    private ValueType _cmdID;
	    
	    private ValueType _atmHostID;
	    
	    public EntryATMExecuteCmd( ValueType __cmdID,  ValueType __atmHostID)
	    {
		    _cmdID = __cmdID;
		    _atmHostID = __atmHostID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"atmHostID"
		    };
    }
    
    /// <summary>
    /// Another cmdID plus atmHostID command, laid out exactly like EntryATMExecuteCmd.
    /// </summary>
    public class ATMHostGenerateOrdersCmd
    {
	    private ValueType _cmdID;
	    
	    private ValueType _atmHostID;
	    
	    public ATMHostGenerateOrdersCmd( ValueType __cmdID,  ValueType __atmHostID)
	    {
		    _cmdID = __cmdID;
		    _atmHostID = __atmHostID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    /// <summary>
	    /// Writable after construction, so code holding the object can point it at a different host
	    /// identifier.
	    /// </summary>
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"atmHostID"
		    };
    }
    
    /// <summary>
    /// Same two-field command layout. An instance holds no reference to any other record, so any
    /// pairing with another command rests on the identifier values alone.
    /// </summary>
    public class ATMHostPlaceOrderCmd
    {
	    private ValueType _cmdID;
	    
	    private ValueType _atmHostID;
	    
	    /// <summary>
	    /// Takes the command identifier first. An atmHostID passed first would still compile and be
	    /// stored as cmdID.
	    /// </summary>
	    public ATMHostPlaceOrderCmd( ValueType __cmdID,  ValueType __atmHostID)
	    {
		    _cmdID = __cmdID;
		    _atmHostID = __atmHostID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"atmHostID"
		    };
    }
    
    /// <summary>
    /// Command record with cmdID and atmHostID. The type name must be used exactly as spelled
    /// wherever it is referenced.
    /// </summary>
    public class NoATMSExitHostFifnishWorkCmd
    {
	    private ValueType _cmdID;
	    
	    private ValueType _atmHostID;
	    
	    public NoATMSExitHostFifnishWorkCmd( ValueType __cmdID,  ValueType __atmHostID)
	    {
		    _cmdID = __cmdID;
		    _atmHostID = __atmHostID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    /// <summary>
	    /// The array contents equal those of the other cmdID and atmHostID classes, so a reader of
	    /// this list alone cannot tell these classes apart.
	    /// </summary>
	    public static string[] properties = {
				"cmdID"
								,
				"atmHostID"
		    };
    }
    
    /// <summary>
    /// A cmdID plus atmHostID command record, built and read the same way as the classes around it.
    /// </summary>
    public class ExistHostTakeOffCmd
    {
	    private ValueType _cmdID;
	    
	    private ValueType _atmHostID;
	    
	    public ExistHostTakeOffCmd( ValueType __cmdID,  ValueType __atmHostID)
	    {
		    _cmdID = __cmdID;
		    _atmHostID = __atmHostID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"atmHostID"
		    };
    }
    
    /// <summary>
    /// Carries the same cmdID and atmHostID pair as the classes before it and holds nothing beyond
    /// those two values.
    /// </summary>
    public class MasterStrategyHostFinishWorkByATMsFullProcessed
    {
	    private ValueType _cmdID;
	    
	    private ValueType _atmHostID;
	    
	    /// <summary>
	    /// Assigns both fields and returns. Creating a record raises no event, callback or other
	    /// side effect.
	    /// </summary>
	    public MasterStrategyHostFinishWorkByATMsFullProcessed( ValueType __cmdID,  ValueType __atmHostID)
	    {
		    _cmdID = __cmdID;
		    _atmHostID = __atmHostID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"atmHostID"
		    };
    }
    
    /// <summary>
    /// Same three-field layout as TrailingATMFinishWorkByAllLevelsDisabled: cmdID, atmHostID and a
    /// string ATMID.
    /// </summary>
    public class ATMNotAllOrdersPlacedDoFinishWork
    {
	    private ValueType _cmdID;
	    
	    private ValueType _atmHostID;
	    
	    private string _ATMID;
	    
	    public ATMNotAllOrdersPlacedDoFinishWork( ValueType __cmdID,  ValueType __atmHostID,  string __ATMID)
	    {
		    _cmdID = __cmdID;
		    _atmHostID = __atmHostID;
		    _ATMID = __ATMID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    /// <summary>
	    /// Declared as String, which is the same type as the string field it wraps.
	    /// </summary>
	    public String ATMID
	    {
		    set
		    {
			    _ATMID = value;
		    }
		    get
		    {
			    return _ATMID;
		    }
	    }
	    
	    /// <summary>
	    /// The entries match this class's three properties. The array is public and static, so
	    /// assigning a new array or element changes it for every reader of this class.
	    /// </summary>
	    public static string[] properties = {
				"cmdID"
								,
				"atmHostID"
								,
				"ATMID"
		    };
    }
    
    /// <summary>
    /// Command record linking two host identifiers, parentAtmHostID and atmHostID, plus the
    /// command's own cmdID.
    /// </summary>
    public class ParentATMCreateATMHostCmd
    {
	    private ValueType _cmdID;
	    
	    private ValueType _parentAtmHostID;
	    
	    private ValueType _atmHostID;
	    
	    /// <summary>
	    /// Both host identifiers are ValueType and adjacent, so passing them in the wrong order
	    /// compiles. parentAtmHostID is the second argument and atmHostID the third.
	    /// </summary>
	    public ParentATMCreateATMHostCmd( ValueType __cmdID,  ValueType __parentAtmHostID,  ValueType __atmHostID)
	    {
		    _cmdID = __cmdID;
		    _parentAtmHostID = __parentAtmHostID;
		    _atmHostID = __atmHostID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType parentAtmHostID
	    {
		    set
		    {
			    _parentAtmHostID = value;
		    }
		    get
		    {
			    return _parentAtmHostID;
		    }
	    }
	    
	    public ValueType atmHostID
	    {
		    set
		    {
			    _atmHostID = value;
		    }
		    get
		    {
			    return _atmHostID;
		    }
	    }
	    
	    /// <summary>
	    /// Three names in the same order as the constructor: cmdID, parentAtmHostID, atmHostID.
	    /// </summary>
	    public static string[] properties = {
				"cmdID"
								,
				"parentAtmHostID"
								,
				"atmHostID"
		    };
    }
    
    /// <summary>
    /// Single-field command record holding only cmdID.
    /// </summary>
    public class CommandSendToOtherProcess
    {
	    private ValueType _cmdID;
	    
	    
	    public CommandSendToOtherProcess( ValueType __cmdID)
	    {
		    _cmdID = __cmdID;
	    }
	    
	    /// <summary>
	    /// The only value on the record, so a receiver has nothing else to key on.
	    /// </summary>
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
		    };
    }
    
    /// <summary>
    /// Pairs a cmdID with an mcID. Here the first identifier is a command identifier, whereas the
    /// failure events above pair mcID with an eventID.
    /// </summary>
    public class ATPEmulatedModifyOrderExecuted
    {
	    private ValueType _cmdID;
	    
	    private ValueType _mcID;
	    
	    public ATPEmulatedModifyOrderExecuted( ValueType __cmdID,  ValueType __mcID)
	    {
		    _cmdID = __cmdID;
		    _mcID = __mcID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    /// <summary>
	    /// Returns whatever box was last stored, or null.
	    /// </summary>
	    public ValueType mcID
	    {
		    set
		    {
			    _mcID = value;
		    }
		    get
		    {
			    return _mcID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"mcID"
		    };
    }
    
    /// <summary>
    /// Same cmdID and mcID layout as ATPEmulatedModifyOrderExecuted.
    /// </summary>
    public class ATPEmulatedCancelOrderExecuted
    {
	    private ValueType _cmdID;
	    
	    private ValueType _mcID;
	    
	    public ATPEmulatedCancelOrderExecuted( ValueType __cmdID,  ValueType __mcID)
	    {
		    _cmdID = __cmdID;
		    _mcID = __mcID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType mcID
	    {
		    set
		    {
			    _mcID = value;
		    }
		    get
		    {
			    return _mcID;
		    }
	    }
	    
	    /// <summary>
	    /// cmdID then mcID, matching constructor order.
	    /// </summary>
	    public static string[] properties = {
				"cmdID"
								,
				"mcID"
		    };
    }
    
    /// <summary>
    /// Command record keyed by packageID and m_controller_id, with no cmdID.
    /// </summary>
    public class AbortAllOrdersCmd
    {
	    private ValueType _packageID;
	    
	    private ValueType _m_controller_id;
	    
	    public AbortAllOrdersCmd( ValueType __packageID,  ValueType __m_controller_id)
	    {
		    _packageID = __packageID;
		    _m_controller_id = __m_controller_id;
	    }
	    
	    public ValueType packageID
	    {
		    set
		    {
			    _packageID = value;
		    }
		    get
		    {
			    return _packageID;
		    }
	    }
	    
	    /// <summary>
	    /// The property keeps the underscore spelling m_controller_id, and the literal in
	    /// properties below uses the same spelling.
	    /// </summary>
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    /// <summary>
	    /// packageID first, then m_controller_id, in constructor order.
	    /// </summary>
	    public static string[] properties = {
				"packageID"
								,
				"m_controller_id"
		    };
    }
    
    /// <summary>
    /// Another cmdID and mcID pair, in the same order as the emulated-order records.
    /// </summary>
    public class ATModifyOrderCmdDelayed
    {
	    private ValueType _cmdID;
	    
	    private ValueType _mcID;
	    
	    public ATModifyOrderCmdDelayed( ValueType __cmdID,  ValueType __mcID)
	    {
		    // Stores the two arguments in parameter order; nothing checks that mcID relates to
		    // cmdID.
		    _cmdID = __cmdID;
		    _mcID = __mcID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType mcID
	    {
		    set
		    {
			    _mcID = value;
		    }
		    get
		    {
			    return _mcID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"mcID"
		    };
    }
    
    /// <summary>
    /// Another cmdID and mcID record, laid out like ATModifyOrderCmdDelayed.
    /// </summary>
    public class ATModifyOrderCmdFailedOrderForModifyNotFound
    {
	    private ValueType _cmdID;
	    
	    private ValueType _mcID;
	    
	    public ATModifyOrderCmdFailedOrderForModifyNotFound( ValueType __cmdID,  ValueType __mcID)
	    {
		    _cmdID = __cmdID;
		    _mcID = __mcID;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    /// <summary>
	    /// Settable after construction, as is every property in this file.
	    /// </summary>
	    public ValueType mcID
	    {
		    set
		    {
			    _mcID = value;
		    }
		    get
		    {
			    return _mcID;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"mcID"
		    };
    }
    
    /// <summary>
    /// Event record with an eventID and isStatusFromBroker, both typed ValueType.
    /// </summary>
    public class OrderStatusEvent
    {
	    private ValueType _eventID;
	    
	    /// <summary>
	    /// Although the name reads as a yes/no value, it is typed ValueType, so any struct or null
	    /// fits. A reader must cast to the exact type the sender boxed, for example (bool) for a
	    /// boxed bool, or get InvalidCastException.
	    /// </summary>
	    private ValueType _isStatusFromBroker;
	    
	    public OrderStatusEvent( ValueType __eventID,  ValueType __isStatusFromBroker)
	    {
		    _eventID = __eventID;
		    _isStatusFromBroker = __isStatusFromBroker;
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    public ValueType isStatusFromBroker
	    {
		    set
		    {
			    _isStatusFromBroker = value;
		    }
		    get
		    {
			    return _isStatusFromBroker;
		    }
	    }
	    
	    public static string[] properties = {
				"eventID"
								,
				"isStatusFromBroker"
		    };
    }
    
    /// <summary>
    /// The largest record here: two boxed identifiers followed by five strings describing a
    /// profile.
    /// </summary>
    public class ProfileConnectedWithParamsEvent
    {
	    private ValueType _profileID;
	    
	    private ValueType _eventID;
	    
	    private string _profileName;
	    
	    private string _pluginName;
	    
	    private string _datafeedName;
	    
	    private string _connectionParams;
	    
	    private string _additionalParams;
	    
	    /// <summary>
	    /// Seven positional parameters, and the five trailing strings share one type. Swapping,
	    /// say, pluginName and datafeedName compiles and stores each in the other's field; named
	    /// arguments at call sites keep them apart.
	    /// </summary>
	    public ProfileConnectedWithParamsEvent( ValueType __profileID,  ValueType __eventID,  string __profileName,  string __pluginName,  string __datafeedName,  string __connectionParams,  string __additionalParams)
	    {
		    _profileID = __profileID;
		    _eventID = __eventID;
		    _profileName = __profileName;
		    _pluginName = __pluginName;
		    _datafeedName = __datafeedName;
		    _connectionParams = __connectionParams;
		    _additionalParams = __additionalParams;
	    }
	    
	    public ValueType profileID
	    {
		    set
		    {
			    _profileID = value;
		    }
		    get
		    {
			    return _profileID;
		    }
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    public String profileName
	    {
		    set
		    {
			    _profileName = value;
		    }
		    get
		    {
			    return _profileName;
		    }
	    }
	    
	    public String pluginName
	    {
		    set
		    {
			    _pluginName = value;
		    }
		    get
		    {
			    return _pluginName;
		    }
	    }
	    
	    public String datafeedName
	    {
		    set
		    {
			    _datafeedName = value;
		    }
		    get
		    {
			    return _datafeedName;
		    }
	    }
	    
	    public String connectionParams
	    {
		    set
		    {
			    _connectionParams = value;
		    }
		    get
		    {
			    return _connectionParams;
		    }
	    }
	    
	    public String additionalParams
	    {
		    set
		    {
			    _additionalParams = value;
		    }
		    get
		    {
			    return _additionalParams;
		    }
	    }
	    
	    /// <summary>
	    /// Seven names in constructor order, from profileID through additionalParams; index 2 is
	    /// profileName and index 6 is additionalParams.
	    /// </summary>
	    public static string[] properties = {
				"profileID"
								,
				"eventID"
								,
				"profileName"
								,
				"pluginName"
								,
				"datafeedName"
								,
				"connectionParams"
								,
				"additionalParams"
		    };
    }
    
    /// <summary>
    /// Event carrying m_controller_id, eventID and a string additionalParams. The controller
    /// identifier comes first here, unlike the event records where eventID leads.
    /// </summary>
    public class SetAutoTradingAdditionalParamsEvent
    {
	    private ValueType _m_controller_id;
	    
	    private ValueType _eventID;
	    
	    private string _additionalParams;
	    
	    /// <summary>
	    /// Order is m_controller_id, eventID, additionalParams. The first two are both ValueType
	    /// and get swapped silently if mixed up.
	    /// </summary>
	    public SetAutoTradingAdditionalParamsEvent( ValueType __m_controller_id,  ValueType __eventID,  string __additionalParams)
	    {
		    _m_controller_id = __m_controller_id;
		    _eventID = __eventID;
		    _additionalParams = __additionalParams;
	    }
	    
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    public String additionalParams
	    {
		    set
		    {
			    _additionalParams = value;
		    }
		    get
		    {
			    return _additionalParams;
		    }
	    }
	    
	    public static string[] properties = {
				"m_controller_id"
								,
				"eventID"
								,
				"additionalParams"
		    };
    }
    
    /// <summary>
    /// Three-field event: profileID, eventID and profileName, matching the first three fields of
    /// ProfileConnectedWithParamsEvent in the same order.
    /// </summary>
    public class ProfileDisconnectedEvent
    {
	    private ValueType _profileID;
	    
	    private ValueType _eventID;
	    
	    private string _profileName;
	    
	    public ProfileDisconnectedEvent( ValueType __profileID,  ValueType __eventID,  string __profileName)
	    {
		    _profileID = __profileID;
		    _eventID = __eventID;
		    _profileName = __profileName;
	    }
	    
	    public ValueType profileID
	    {
		    set
		    {
			    _profileID = value;
		    }
		    get
		    {
			    return _profileID;
		    }
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    /// <summary>
	    /// Null or empty is stored as given.
	    /// </summary>
	    public String profileName
	    {
		    set
		    {
			    _profileName = value;
		    }
		    get
		    {
			    return _profileName;
		    }
	    }
	    
	    public static string[] properties = {
				"profileID"
								,
				"eventID"
								,
				"profileName"
		    };
    }
    
    /// <summary>
    /// Same three fields and order as ProfileDisconnectedEvent; only the type separates the two
    /// records.
    /// </summary>
    public class ProfileConnectionLostEvent
    {
	    private ValueType _profileID;
	    
	    private ValueType _eventID;
	    
	    private string _profileName;
	    
	    public ProfileConnectionLostEvent( ValueType __profileID,  ValueType __eventID,  string __profileName)
	    {
		    _profileID = __profileID;
		    _eventID = __eventID;
		    _profileName = __profileName;
	    }
	    
	    public ValueType profileID
	    {
		    set
		    {
			    _profileID = value;
		    }
		    get
		    {
			    return _profileID;
		    }
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    public String profileName
	    {
		    set
		    {
			    _profileName = value;
		    }
		    get
		    {
			    return _profileName;
		    }
	    }
	    
	    /// <summary>
	    /// Identical contents to ProfileDisconnectedEvent's array.
	    /// </summary>
	    public static string[] properties = {
				"profileID"
								,
				"eventID"
								,
				"profileName"
		    };
    }
    
    /// <summary>
    /// Event pairing eventID with m_controller_id. The type name must be used exactly as spelled.
    /// </summary>
    public class OnConnectionLostEventRecived
    {
	    private ValueType _eventID;
	    
	    private ValueType _m_controller_id;
	    
	    /// <summary>
	    /// eventID first, m_controller_id second.
	    /// </summary>
	    public OnConnectionLostEventRecived( ValueType __eventID,  ValueType __m_controller_id)
	    {
		    _eventID = __eventID;
		    _m_controller_id = __m_controller_id;
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    public static string[] properties = {
				"eventID"
								,
				"m_controller_id"
		    };
    }
    
    /// <summary>
    /// Three boxed identifiers: eventID, packageID and m_controller_id, in that order.
    /// </summary>
    public class EventGeneratePackageID
    {
	    private ValueType _eventID;
	    
	    private ValueType _packageID;
	    
	    private ValueType _m_controller_id;
	    
	    /// <summary>
	    /// PackageGenerateCmdID and CmdGeneratePackageID also take three identifiers, but in
	    /// different orders. A constructor call copied from one class to another must be reordered
	    /// by hand, and the compiler will not notice a mistake.
	    /// </summary>
	    public EventGeneratePackageID( ValueType __eventID,  ValueType __packageID,  ValueType __m_controller_id)
	    {
		    _eventID = __eventID;
		    _packageID = __packageID;
		    _m_controller_id = __m_controller_id;
	    }
	    
	    public ValueType eventID
	    {
		    set
		    {
			    _eventID = value;
		    }
		    get
		    {
			    return _eventID;
		    }
	    }
	    
	    public ValueType packageID
	    {
		    set
		    {
			    _packageID = value;
		    }
		    get
		    {
			    return _packageID;
		    }
	    }
	    
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    public static string[] properties = {
				"eventID"
								,
				"packageID"
								,
				"m_controller_id"
		    };
    }
    
    /// <summary>
    /// packageID, cmdID, m_controller_id. packageID leads here, whereas CmdGeneratePackageID below
    /// puts cmdID first.
    /// </summary>
    public class PackageGenerateCmdID
    {
	    private ValueType _packageID;
	    
	    private ValueType _cmdID;
	    
	    private ValueType _m_controller_id;
	    
	    /// <summary>
	    /// Arguments are stored in parameter order: packageID, cmdID, m_controller_id.
	    /// </summary>
	    public PackageGenerateCmdID( ValueType __packageID,  ValueType __cmdID,  ValueType __m_controller_id)
	    {
		    _packageID = __packageID;
		    _cmdID = __cmdID;
		    _m_controller_id = __m_controller_id;
	    }
	    
	    public ValueType packageID
	    {
		    set
		    {
			    _packageID = value;
		    }
		    get
		    {
			    return _packageID;
		    }
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    public static string[] properties = {
				"packageID"
								,
				"cmdID"
								,
				"m_controller_id"
		    };
    }
    
    /// <summary>
    /// Two identifiers, packageID and m_controller_id, the same layout as AbortAllOrdersCmd.
    /// </summary>
    public class ModifyOrdersFailed
    {
	    private ValueType _packageID;
	    
	    private ValueType _m_controller_id;
	    
	    public ModifyOrdersFailed( ValueType __packageID,  ValueType __m_controller_id)
	    {
		    _packageID = __packageID;
		    _m_controller_id = __m_controller_id;
	    }
	    
	    public ValueType packageID
	    {
		    set
		    {
			    _packageID = value;
		    }
		    get
		    {
			    return _packageID;
		    }
	    }
	    
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    public static string[] properties = {
				"packageID"
								,
				"m_controller_id"
		    };
    }
    
    /// <summary>
    /// Record with a cmdID, a string msg and isUserClickYes typed ValueType.
    /// </summary>
    public class StartATFromWspUserRequest
    {
	    private ValueType _cmdID;
	    
	    private string _msg;
	    
	    /// <summary>
	    /// Boxed like the identifiers, so a reader has to unbox to the type that was stored. If
	    /// null is stored here, such an unboxing cast throws NullReferenceException.
	    /// </summary>
	    private ValueType _isUserClickYes;
	    
	    public StartATFromWspUserRequest( ValueType __cmdID,  string __msg,  ValueType __isUserClickYes)
	    {
		    _cmdID = __cmdID;
		    _msg = __msg;
		    _isUserClickYes = __isUserClickYes;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public String msg
	    {
		    set
		    {
			    _msg = value;
		    }
		    get
		    {
			    return _msg;
		    }
	    }
	    
	    public ValueType isUserClickYes
	    {
		    set
		    {
			    _isUserClickYes = value;
		    }
		    get
		    {
			    return _isUserClickYes;
		    }
	    }
	    
	    /// <summary>
	    /// cmdID, msg, isUserClickYes: the string sits between the two boxed values, matching the
	    /// constructor.
	    /// </summary>
	    public static string[] properties = {
				"cmdID"
								,
				"msg"
								,
				"isUserClickYes"
		    };
    }
    
    /// <summary>
    /// Record of three boxed identifiers: cmdID, packageID and m_controller_id.
    /// </summary>
    public class CmdGeneratePackageID
    {
	    private ValueType _cmdID;
	    
	    private ValueType _packageID;
	    
	    private ValueType _m_controller_id;
	    
	    /// <summary>
	    /// cmdID comes first here, then packageID; in PackageGenerateCmdID those two swap places.
	    /// </summary>
	    public CmdGeneratePackageID( ValueType __cmdID,  ValueType __packageID,  ValueType __m_controller_id)
	    {
		    _cmdID = __cmdID;
		    _packageID = __packageID;
		    _m_controller_id = __m_controller_id;
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType packageID
	    {
		    set
		    {
			    _packageID = value;
		    }
		    get
		    {
			    return _packageID;
		    }
	    }
	    
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    public static string[] properties = {
				"cmdID"
								,
				"packageID"
								,
				"m_controller_id"
		    };
    }
    
    /// <summary>
    /// Event with a packageID, a confirmResult and an m_controller_id.
    /// </summary>
    public class OnUserConfirmPlacedOrdersPackageEvent
    {
	    private ValueType _packageID;
	    
	    /// <summary>
	    /// Typed as CSGeneratorEnums.ConfirmResult rather than ValueType, so the compiler checks
	    /// what is passed and readers need no cast.
	    /// </summary>
	    private CSGeneratorEnums.ConfirmResult _confirmResult;
	    
	    private ValueType _m_controller_id;
	    
	    public OnUserConfirmPlacedOrdersPackageEvent( ValueType __packageID,  CSGeneratorEnums.ConfirmResult __confirmResult,  ValueType __m_controller_id)
	    {
		    _packageID = __packageID;
		    _confirmResult = __confirmResult;
		    _m_controller_id = __m_controller_id;
	    }
	    
	    public ValueType packageID
	    {
		    set
		    {
			    _packageID = value;
		    }
		    get
		    {
			    return _packageID;
		    }
	    }
	    
	    /// <summary>
	    /// The setter takes only a CSGeneratorEnums.ConfirmResult, unlike the ValueType setters,
	    /// which accept any struct.
	    /// </summary>
	    public CSGeneratorEnums.ConfirmResult confirmResult
	    {
		    set
		    {
			    _confirmResult = value;
		    }
		    get
		    {
			    return _confirmResult;
		    }
	    }
	    
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    public static string[] properties = {
				"packageID"
								,
				"confirmResult"
								,
				"m_controller_id"
		    };
    }
    
    /// <summary>
    /// Same three fields, types and order as OnUserConfirmPlacedOrdersPackageEvent.
    /// </summary>
    public class OnUserConfirmCancelOrdersPackageEvent
    {
	    private ValueType _packageID;
	    
	    private CSGeneratorEnums.ConfirmResult _confirmResult;
	    
	    private ValueType _m_controller_id;
	    
	    /// <summary>
	    /// confirmResult is the middle argument. The two ValueType identifiers on either side
	    /// cannot be confused with it, but can be confused with each other.
	    /// </summary>
	    public OnUserConfirmCancelOrdersPackageEvent( ValueType __packageID,  CSGeneratorEnums.ConfirmResult __confirmResult,  ValueType __m_controller_id)
	    {
		    _packageID = __packageID;
		    _confirmResult = __confirmResult;
		    _m_controller_id = __m_controller_id;
	    }
	    
	    public ValueType packageID
	    {
		    set
		    {
			    _packageID = value;
		    }
		    get
		    {
			    return _packageID;
		    }
	    }
	    
	    public CSGeneratorEnums.ConfirmResult confirmResult
	    {
		    set
		    {
			    _confirmResult = value;
		    }
		    get
		    {
			    return _confirmResult;
		    }
	    }
	    
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    public static string[] properties = {
				"packageID"
								,
				"confirmResult"
								,
				"m_controller_id"
		    };
    }
    
    /// <summary>
    /// Event with packageID, cmdID and m_controller_id, in the same order as PackageGenerateCmdID.
    /// </summary>
    public class OnUserTurnOffATFromConfirmationDialogEvent
    {
	    private ValueType _packageID;
	    
	    private ValueType _cmdID;
	    
	    private ValueType _m_controller_id;
	    
	    /// <summary>
	    /// Stores all three boxed arguments as given, with no check.
	    /// </summary>
	    public OnUserTurnOffATFromConfirmationDialogEvent( ValueType __packageID,  ValueType __cmdID,  ValueType __m_controller_id)
	    {
		    _packageID = __packageID;
		    _cmdID = __cmdID;
		    _m_controller_id = __m_controller_id;
	    }
	    
	    public ValueType packageID
	    {
		    set
		    {
			    _packageID = value;
		    }
		    get
		    {
			    return _packageID;
		    }
	    }
	    
	    public ValueType cmdID
	    {
		    set
		    {
			    _cmdID = value;
		    }
		    get
		    {
			    return _cmdID;
		    }
	    }
	    
	    public ValueType m_controller_id
	    {
		    set
		    {
			    _m_controller_id = value;
		    }
		    get
		    {
			    return _m_controller_id;
		    }
	    }
	    
	    /// <summary>
	    /// As in every class here, the array lists the properties in constructor order.
	    /// </summary>
	    public static string[] properties = {
				"packageID"
								,
				"cmdID"
								,
				"m_controller_id"
		    };
    }
}
