/*
 * Defines plain message classes that each hold a few values, set through a constructor and exposed
 * again through public get/set properties. Numeric, flag and id values are typed as
 * System.ValueType, so any struct value is boxed on the way in and must be unboxed to its exact
 * original type when read back. Each class has a static properties array, filled by its static
 * constructor, that lists its public property names in the same order as its constructor
 * parameters. No class validates, converts or compares its contents. The only link between the
 * classes themselves is that OnTBMenuEvent holds a CTBState instance.
 */
using System;

namespace eltavio
{
	/// <summary>
	/// Carries four values: a command id, a chart id, a second chart-level command id and a name.
	/// The three ids are boxed, so a reader must cast each to the exact type that was stored; for
	/// example, after passing 3 as the chart id, (int)cmd.chartID works but (long)cmd.chartID
	/// throws InvalidCastException.
	/// </summary>
	public class CChartManagerCmd
	{
		private ValueType _cmdID;
		private ValueType _chartID;
		private ValueType _chartCmdID;
		private string _name;
		/// <summary>
		/// Public and static, so one array is shared by every instance and any code that replaces
		/// it or changes an element affects all readers. Its order ("cmdID", "chartID",
		/// "chartCmdID", "name") mirrors the constructor, so properties[i] names the i-th argument.
		/// </summary>
		public static string[] properties;
		/// <summary>
		/// Stores the arguments as given. Null is accepted for every parameter because ValueType
		/// and string are reference types, and the getters then return null.
		/// </summary>
		public CChartManagerCmd(ValueType __cmdID, ValueType __chartID, ValueType __chartCmdID, string __name)
		{
			this._cmdID = __cmdID;
			this._chartID = __chartID;
			this._chartCmdID = __chartCmdID;
			this._name = __name;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType chartID
		{
			get { return this._chartID; }
			set { this._chartID = value; }
		}
		
		public ValueType chartCmdID
		{
			get { return this._chartCmdID; }
			set { this._chartCmdID = value; }
		}
		
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		/// <summary>
		/// Runs at most once, before the first instance is created or any static member is read, so
		/// the array is already filled when properties is first read through this class.
		/// </summary>
		static CChartManagerCmd()
		{
			CChartManagerCmd.properties = new string[] { "cmdID", "chartID", "chartCmdID", "name" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Holds a command id and a turnOn value, both boxed. With new
	/// CChartStartStopATMultiWindowCmd(5, true), (bool)x.turnOn yields true, while (int)x.turnOn
	/// throws InvalidCastException because unboxing needs the stored type.
	/// </summary>
	public class CChartStartStopATMultiWindowCmd
	{
		private ValueType _cmdID;
		private ValueType _turnOn;
		public static string[] properties;
		public CChartStartStopATMultiWindowCmd(ValueType __cmdID, ValueType __turnOn)
		{
			this._cmdID = __cmdID;
			this._turnOn = __turnOn;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType turnOn
		{
			get { return this._turnOn; }
			set { this._turnOn = value; }
		}
		
		static CChartStartStopATMultiWindowCmd()
		{
			// Two names, matching the two constructor parameters in order.
			CChartStartStopATMultiWindowCmd.properties = new string[] { "cmdID", "turnOn" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Pairs a boxed command id with a name string. No class here overrides Equals, so two
	/// instances built from equal values are still unequal under == and Equals.
	/// </summary>
	public class OnChartCtxMenu
	{
		private ValueType _cmdID;
		private string _name;
		public static string[] properties;
		public OnChartCtxMenu(ValueType __cmdID, string __name)
		{
			this._cmdID = __cmdID;
			this._name = __name;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		/// <summary>
		/// Holds whatever string the constructor or a later assignment gave, including null or
		/// empty.
		/// </summary>
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		static OnChartCtxMenu()
		{
			OnChartCtxMenu.properties = new string[] { "cmdID", "name" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// The action is typed as a CSGeneratorEnums member rather than ValueType, so it is stored with
	/// its declared type and needs no cast when read back, unlike cmdID.
	/// </summary>
	public class OnSignalFormatContainerCmd
	{
		private ValueType _cmdID;
		private CSGeneratorEnums.CSignalFormatContainerACTIONS _action;
		public static string[] properties;
		public OnSignalFormatContainerCmd(ValueType __cmdID, CSGeneratorEnums.CSignalFormatContainerACTIONS __action)
		{
			this._cmdID = __cmdID;
			this._action = __action;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public CSGeneratorEnums.CSignalFormatContainerACTIONS action
		{
			get { return this._action; }
			set { this._action = value; }
		}
		
		static OnSignalFormatContainerCmd()
		{
			// Two entries, "cmdID" then "action", in the same order as the constructor arguments.
			OnSignalFormatContainerCmd.properties = new string[]
			                                        {
			                                        	"cmdID", "action"
			                                        };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Has the same shape as OnChartCtxMenu except that the string is exposed as menuText. The two
	/// are separate types, so any code that tells messages apart by type treats them differently.
	/// </summary>
	public class OnMainMenuChoice
	{
		private ValueType _cmdID;
		private string _menuText;
		public static string[] properties;
		public OnMainMenuChoice(ValueType __cmdID, string __menuText)
		{
			this._cmdID = __cmdID;
			this._menuText = __menuText;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public string menuText
		{
			get { return this._menuText; }
			set { this._menuText = value; }
		}
		
		static OnMainMenuChoice()
		{
			OnMainMenuChoice.properties = new string[] { "cmdID", "menuText" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Carries a command id and a path string. The path is stored unchanged, with no check that it
	/// exists or is well formed.
	/// </summary>
	public class DoStartMCFormWSP
	{
		private ValueType _cmdID;
		private string _wspPath;
		public static string[] properties;
		public DoStartMCFormWSP(ValueType __cmdID, string __wspPath)
		{
			this._cmdID = __cmdID;
			this._wspPath = __wspPath;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public string wspPath
		{
			get { return this._wspPath; }
			set { this._wspPath = value; }
		}
		
		static DoStartMCFormWSP()
		{
			DoStartMCFormWSP.properties = new string[] { "cmdID", "wspPath" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Like action in OnSignalFormatContainerCmd, eventType keeps its CSGeneratorEnums type, so
	/// cmdID is the only boxed field.
	/// </summary>
	public class BrakeStrategy
	{
		private ValueType _cmdID;
		private CSGeneratorEnums.EBrakeStrategyEvent _eventType;
		public static string[] properties;
		public BrakeStrategy(ValueType __cmdID, CSGeneratorEnums.EBrakeStrategyEvent __eventType)
		{
			this._cmdID = __cmdID;
			this._eventType = __eventType;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public CSGeneratorEnums.EBrakeStrategyEvent eventType
		{
			get { return this._eventType; }
			set { this._eventType = value; }
		}
		
		static BrakeStrategy()
		{
			BrakeStrategy.properties = new string[] { "cmdID", "eventType" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Carries only a boxed command id, and its properties array has a single entry.
	/// </summary>
	public class UpdateSignalPrioritesEvent
	{
		private ValueType _cmdID;
		public static string[] properties;
		public UpdateSignalPrioritesEvent(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static UpdateSignalPrioritesEvent()
		{
			UpdateSignalPrioritesEvent.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Despite its name, isStart can hold any struct value, not only a bool. A reader must unbox it
	/// to whatever type the sender stored.
	/// </summary>
	public class RecompileSignalEvent
	{
		private ValueType _cmdID;
		private ValueType _isStart;
		public static string[] properties;
		public RecompileSignalEvent(ValueType __cmdID, ValueType __isStart)
		{
			this._cmdID = __cmdID;
			this._isStart = __isStart;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType isStart
		{
			get { return this._isStart; }
			set { this._isStart = value; }
		}
		
		static RecompileSignalEvent()
		{
			RecompileSignalEvent.properties = new string[] { "cmdID", "isStart" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Has the same layout as RecalculateStrategyCmd and the other id-only classes below, so only
	/// the type itself distinguishes them.
	/// </summary>
	public class RecalcStrategyCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public RecalcStrategyCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static RecalcStrategyCmd()
		{
			RecalcStrategyCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// An id-only message. The cmdID setter lets any holder replace the id after construction, and
	/// the change is seen through every reference to the same instance.
	/// </summary>
	public class StartOptimizeCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public StartOptimizeCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static StartOptimizeCmd()
		{
			StartOptimizeCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// With new SwitchSignalCmd(2, false), properties[1] is "isSwitchToOn" and (bool)x.isSwitchToOn
	/// is false. If null was passed for that argument, the same cast throws NullReferenceException
	/// instead.
	/// </summary>
	public class SwitchSignalCmd
	{
		private ValueType _cmdID;
		private ValueType _isSwitchToOn;
		public static string[] properties;
		public SwitchSignalCmd(ValueType __cmdID, ValueType __isSwitchToOn)
		{
			this._cmdID = __cmdID;
			this._isSwitchToOn = __isSwitchToOn;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType isSwitchToOn
		{
			get { return this._isSwitchToOn; }
			set { this._isSwitchToOn = value; }
		}
		
		static SwitchSignalCmd()
		{
			SwitchSignalCmd.properties = new string[] { "cmdID", "isSwitchToOn" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// An id-only message. Constructing it needs just the command id, which may be any boxed struct
	/// or null.
	/// </summary>
	public class ApplyOptimizationResult
	{
		private ValueType _cmdID;
		public static string[] properties;
		public ApplyOptimizationResult(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static ApplyOptimizationResult()
		{
			ApplyOptimizationResult.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// An id-only message with the same single-entry properties array as ApplyOptimizationResult.
	/// </summary>
	public class ApplyTemplateCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public ApplyTemplateCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static ApplyTemplateCmd()
		{
			ApplyTemplateCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Holds only a command id and carries no signal name. COMAutoCreateSignalCmd is the variant
	/// that adds one.
	/// </summary>
	public class CreateSignalCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public CreateSignalCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static CreateSignalCmd()
		{
			CreateSignalCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// An id-only message. Reading cmdID back requires the same exact-type unboxing as every other
	/// boxed field in this file.
	/// </summary>
	public class FormatStrategyCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public FormatStrategyCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static FormatStrategyCmd()
		{
			FormatStrategyCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Despite its long name, holds only a boxed command id, laid out exactly like RemoveSignalCmd.
	/// </summary>
	public class DeleteStrategyFromSelectedOrderListObjectCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public DeleteStrategyFromSelectedOrderListObjectCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static DeleteStrategyFromSelectedOrderListObjectCmd()
		{
			DeleteStrategyFromSelectedOrderListObjectCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Pairs a command id with an error text. errorMsg is stored as passed, including null or an
	/// empty string, and nothing here builds or formats it.
	/// </summary>
	public class OnStrategyCalcErrorEvent
	{
		private ValueType _cmdID;
		private string _errorMsg;
		public static string[] properties;
		public OnStrategyCalcErrorEvent(ValueType __cmdID, string __errorMsg)
		{
			this._cmdID = __cmdID;
			this._errorMsg = __errorMsg;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public string errorMsg
		{
			get { return this._errorMsg; }
			set { this._errorMsg = value; }
		}
		
		static OnStrategyCalcErrorEvent()
		{
			// Two names, in the order cmdID, errorMsg, matching the constructor.
			OnStrategyCalcErrorEvent.properties = new string[] { "cmdID", "errorMsg" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Has the same single field as RemoveSignalCmd, so neither carries any value beyond cmdID.
	/// </summary>
	public class RemoveAllSignalCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public RemoveAllSignalCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static RemoveAllSignalCmd()
		{
			RemoveAllSignalCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// An id-only message. Nothing in it names which item to act on, so a handler must get that
	/// from elsewhere or from the cmdID value itself.
	/// </summary>
	public class RemoveSignalCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public RemoveSignalCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static RemoveSignalCmd()
		{
			RemoveSignalCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// An id-only event class, with a single boxed cmdID.
	/// </summary>
	public class DestroyChartManagerEvent
	{
		private ValueType _cmdID;
		public static string[] properties;
		public DestroyChartManagerEvent(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static DestroyChartManagerEvent()
		{
			DestroyChartManagerEvent.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Holds only a boxed cmdID. Its type name and its properties entry are the only things that
	/// set it apart from the other id-only classes.
	/// </summary>
	public class ChartManagerConnectionLostEventRecived
	{
		private ValueType _cmdID;
		public static string[] properties;
		public ChartManagerConnectionLostEventRecived(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static ChartManagerConnectionLostEventRecived()
		{
			ChartManagerConnectionLostEventRecived.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Adds a signalName string to the command id. The name is not checked for null, empty or
	/// duplicate values.
	/// </summary>
	public class COMAutoCreateSignalCmd
	{
		private ValueType _cmdID;
		private string _signalName;
		public static string[] properties;
		public COMAutoCreateSignalCmd(ValueType __cmdID, string __signalName)
		{
			this._cmdID = __cmdID;
			this._signalName = __signalName;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public string signalName
		{
			get { return this._signalName; }
			set { this._signalName = value; }
		}
		
		static COMAutoCreateSignalCmd()
		{
			COMAutoCreateSignalCmd.properties = new string[] { "cmdID", "signalName" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Same single-field layout as RecalcStrategyCmd, but a distinct type, so the two never match
	/// the same type test.
	/// </summary>
	public class RecalculateStrategyCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public RecalculateStrategyCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static RecalculateStrategyCmd()
		{
			RecalculateStrategyCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Id-only, like RecalculateStrategyCmd. It is a separate class, not a subclass, so a test for
	/// one type does not match the other.
	/// </summary>
	public class COMAutoRecalculateStrategyCmd
	{
		private ValueType _cmdID;
		public static string[] properties;
		public COMAutoRecalculateStrategyCmd(ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		static COMAutoRecalculateStrategyCmd()
		{
			COMAutoRecalculateStrategyCmd.properties = new string[] { "cmdID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Unlike the command classes, has no cmdID. It starts with traderObjectID and eventID,
	/// followed by two strings, and its properties array lists all four in that order.
	/// </summary>
	public class OnWSRecentEvent
	{
		private ValueType _traderObjectID;
		private ValueType _eventID;
		private string _menuItem;
		private string _fileName;
		public static string[] properties;
		public OnWSRecentEvent(ValueType __traderObjectID, ValueType __eventID, string __menuItem, string __fileName)
		{
			this._traderObjectID = __traderObjectID;
			this._eventID = __eventID;
			this._menuItem = __menuItem;
			this._fileName = __fileName;
		}
		
		public ValueType traderObjectID
		{
			get { return this._traderObjectID; }
			set { this._traderObjectID = value; }
		}
		
		public ValueType eventID
		{
			get { return this._eventID; }
			set { this._eventID = value; }
		}
		
		public string menuItem
		{
			get { return this._menuItem; }
			set { this._menuItem = value; }
		}
		
		public string fileName
		{
			get { return this._fileName; }
			set { this._fileName = value; }
		}
		
		static OnWSRecentEvent()
		{
			// Four entries, matching the four constructor parameters one for one.
			OnWSRecentEvent.properties = new string[]
			                             {
			                             	"traderObjectID", "eventID", "menuItem", "fileName"
			                             };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Holds five values. typeOfFrame keeps its CSGeneratorEnums type, while cmdID, wspID and
	/// isOnStartup are boxed. Because properties follows the constructor order, properties[3] is
	/// "typeOfFrame", the fourth argument.
	/// </summary>
	public class CWSPCreateCmd
	{
		private ValueType _cmdID;
		private ValueType _wspID;
		private string _name;
		private CSGeneratorEnums.eViewTypes _typeOfFrame;
		private ValueType _isOnStartup;
		public static string[] properties;
		public CWSPCreateCmd(ValueType __cmdID, ValueType __wspID, string __name, CSGeneratorEnums.eViewTypes __typeOfFrame, ValueType __isOnStartup)
		{
			this._cmdID = __cmdID;
			this._wspID = __wspID;
			this._name = __name;
			this._typeOfFrame = __typeOfFrame;
			this._isOnStartup = __isOnStartup;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType wspID
		{
			get { return this._wspID; }
			set { this._wspID = value; }
		}
		
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		public CSGeneratorEnums.eViewTypes typeOfFrame
		{
			get { return this._typeOfFrame; }
			set { this._typeOfFrame = value; }
		}
		
		public ValueType isOnStartup
		{
			get { return this._isOnStartup; }
			set { this._isOnStartup = value; }
		}
		
		static CWSPCreateCmd()
		{
			// Five names. Adding a constructor parameter without extending this array would break
			// the index-for-index match with the constructor.
			CWSPCreateCmd.properties = new string[]
			                           {
			                           	"cmdID", "wspID", "name", "typeOfFrame", "isOnStartup"
			                           };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Shares the eventID, wspID, name layout with OnWSDestroyedEvent and OnWSRenamedEvent.
	/// CWSPCreateCmd instead names its first id cmdID and adds two more values.
	/// </summary>
	public class OnWSCreatedEvent
	{
		private ValueType _eventID;
		private ValueType _wspID;
		private string _name;
		public static string[] properties;
		public OnWSCreatedEvent(ValueType __eventID, ValueType __wspID, string __name)
		{
			this._eventID = __eventID;
			this._wspID = __wspID;
			this._name = __name;
		}
		
		public ValueType eventID
		{
			get { return this._eventID; }
			set { this._eventID = value; }
		}
		
		public ValueType wspID
		{
			get { return this._wspID; }
			set { this._wspID = value; }
		}
		
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		static OnWSCreatedEvent()
		{
			OnWSCreatedEvent.properties = new string[] { "eventID", "wspID", "name" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Matches OnWSDestroyedEvent field for field, except that the first id is called cmdID rather
	/// than eventID.
	/// </summary>
	public class CWSPDestroyCmd
	{
		private ValueType _cmdID;
		private ValueType _wspID;
		private string _name;
		public static string[] properties;
		public CWSPDestroyCmd(ValueType __cmdID, ValueType __wspID, string __name)
		{
			this._cmdID = __cmdID;
			this._wspID = __wspID;
			this._name = __name;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType wspID
		{
			get { return this._wspID; }
			set { this._wspID = value; }
		}
		
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		static CWSPDestroyCmd()
		{
			CWSPDestroyCmd.properties = new string[] { "cmdID", "wspID", "name" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Has the same three slots as OnWSCreatedEvent. A handler can tell the two apart only by their
	/// types.
	/// </summary>
	public class OnWSDestroyedEvent
	{
		private ValueType _eventID;
		private ValueType _wspID;
		private string _name;
		public static string[] properties;
		public OnWSDestroyedEvent(ValueType __eventID, ValueType __wspID, string __name)
		{
			this._eventID = __eventID;
			this._wspID = __wspID;
			this._name = __name;
		}
		
		public ValueType eventID
		{
			get { return this._eventID; }
			set { this._eventID = value; }
		}
		
		public ValueType wspID
		{
			get { return this._wspID; }
			set { this._wspID = value; }
		}
		
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		static OnWSDestroyedEvent()
		{
			OnWSDestroyedEvent.properties = new string[] { "eventID", "wspID", "name" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// The name holds whatever string the sender passes. Nothing here keeps a previous name, so the
	/// old value is not part of this message.
	/// </summary>
	public class OnWSRenamedEvent
	{
		private ValueType _eventID;
		private ValueType _wspID;
		private string _name;
		public static string[] properties;
		public OnWSRenamedEvent(ValueType __eventID, ValueType __wspID, string __name)
		{
			this._eventID = __eventID;
			this._wspID = __wspID;
			this._name = __name;
		}
		
		public ValueType eventID
		{
			get { return this._eventID; }
			set { this._eventID = value; }
		}
		
		public ValueType wspID
		{
			get { return this._wspID; }
			set { this._wspID = value; }
		}
		
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		static OnWSRenamedEvent()
		{
			OnWSRenamedEvent.properties = new string[] { "eventID", "wspID", "name" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Holds a chart id and a name but no wspID. OnChartCreatedEvent adds wspID between eventID and
	/// chartID.
	/// </summary>
	public class CChartCreateCmd
	{
		private ValueType _cmdID;
		private ValueType _chartID;
		private string _name;
		public static string[] properties;
		public CChartCreateCmd(ValueType __cmdID, ValueType __chartID, string __name)
		{
			this._cmdID = __cmdID;
			this._chartID = __chartID;
			this._name = __name;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType chartID
		{
			get { return this._chartID; }
			set { this._chartID = value; }
		}
		
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		static CChartCreateCmd()
		{
			CChartCreateCmd.properties = new string[] { "cmdID", "chartID", "name" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Holds four values, three of them boxed ids, in the order eventID, wspID, chartID, name,
	/// which both the constructor and properties follow.
	/// </summary>
	public class OnChartCreatedEvent
	{
		private ValueType _eventID;
		private ValueType _wspID;
		private ValueType _chartID;
		private string _name;
		public static string[] properties;
		public OnChartCreatedEvent(ValueType __eventID, ValueType __wspID, ValueType __chartID, string __name)
		{
			this._eventID = __eventID;
			this._wspID = __wspID;
			this._chartID = __chartID;
			this._name = __name;
		}
		
		public ValueType eventID
		{
			get { return this._eventID; }
			set { this._eventID = value; }
		}
		
		public ValueType wspID
		{
			get { return this._wspID; }
			set { this._wspID = value; }
		}
		
		public ValueType chartID
		{
			get { return this._chartID; }
			set { this._chartID = value; }
		}
		
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		static OnChartCreatedEvent()
		{
			OnChartCreatedEvent.properties = new string[]
			                                 {
			                                 	"eventID", "wspID", "chartID", "name"
			                                 };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Has the same layout as CChartCreateCmd (cmdID, chartID, name) and differs only in type.
	/// </summary>
	public class CChartDestroyCmd
	{
		private ValueType _cmdID;
		private ValueType _chartID;
		private string _name;
		public static string[] properties;
		public CChartDestroyCmd(ValueType __cmdID, ValueType __chartID, string __name)
		{
			this._cmdID = __cmdID;
			this._chartID = __chartID;
			this._name = __name;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType chartID
		{
			get { return this._chartID; }
			set { this._chartID = value; }
		}
		
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		
		static CChartDestroyCmd()
		{
			CChartDestroyCmd.properties = new string[] { "cmdID", "chartID", "name" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Carries a boxed command id, a boxed processID and a productName string. CMCDestroyCmd
	/// repeats the first two but drops the string.
	/// </summary>
	public class CMCCreateCmd
	{
		private ValueType _cmdID;
		private ValueType _processID;
		private string _productName;
		public static string[] properties;
		public CMCCreateCmd(ValueType __cmdID, ValueType __processID, string __productName)
		{
			this._cmdID = __cmdID;
			this._processID = __processID;
			this._productName = __productName;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType processID
		{
			get { return this._processID; }
			set { this._processID = value; }
		}
		
		public string productName
		{
			get { return this._productName; }
			set { this._productName = value; }
		}
		
		static CMCCreateCmd()
		{
			CMCCreateCmd.properties = new string[] { "cmdID", "processID", "productName" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Has two boxed values and no name. Its properties array therefore has two entries.
	/// </summary>
	public class CMCDestroyCmd
	{
		private ValueType _cmdID;
		private ValueType _processID;
		public static string[] properties;
		public CMCDestroyCmd(ValueType __cmdID, ValueType __processID)
		{
			this._cmdID = __cmdID;
			this._processID = __processID;
		}
		
		public ValueType cmdID
		{
			get { return this._cmdID; }
			set { this._cmdID = value; }
		}
		
		public ValueType processID
		{
			get { return this._processID; }
			set { this._processID = value; }
		}
		
		static CMCDestroyCmd()
		{
			CMCDestroyCmd.properties = new string[] { "cmdID", "processID" };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Holds twelve values and has no id field of its own; it reaches other code through
	/// OnTBMenuEvent. orderType and tif keep their CSGeneratorEnums types, while quantity, the
	/// prices, tifDate, ask and bid are boxed.
	/// </summary>
	public class CTBState
	{
		private string _symbolName;
		private CSGeneratorEnums.EMCOrderType _orderType;
		private ValueType _quantity;
		private ValueType _stopPrice;
		private ValueType _limitPrice;
		private string _accountName;
		private CSGeneratorEnums.MTPA_OrdrTimeInForce _tif;
		/// <summary>
		/// Boxed like the prices. Nothing here ties this value to tif or checks it against that
		/// setting.
		/// </summary>
		private ValueType _tifDate;
		/// <summary>
		/// If ask was built from the double 1.25, (decimal)s.ask throws InvalidCastException, while
		/// Convert.ToDecimal(s.ask) returns 1.25m. The box keeps only the original type, so exact
		/// unboxing or a Convert call is required.
		/// </summary>
		private ValueType _ask;
		private ValueType _bid;
		private string _buyTitle;
		private string _sellTitle;
		public static string[] properties;
		/// <summary>
		/// The twelve arguments are stored one to one with no range or consistency checks. For
		/// example, a bid above ask, or a null quantity, is kept as given.
		/// </summary>
		public CTBState(string __symbolName, CSGeneratorEnums.EMCOrderType __orderType, ValueType __quantity, ValueType __stopPrice, ValueType __limitPrice, string __accountName, CSGeneratorEnums.MTPA_OrdrTimeInForce __tif, ValueType __tifDate, ValueType __ask, ValueType __bid, string __buyTitle, string __sellTitle)
		{
			this._symbolName = __symbolName;
			this._orderType = __orderType;
			this._quantity = __quantity;
			this._stopPrice = __stopPrice;
			this._limitPrice = __limitPrice;
			this._accountName = __accountName;
			this._tif = __tif;
			this._tifDate = __tifDate;
			this._ask = __ask;
			this._bid = __bid;
			this._buyTitle = __buyTitle;
			this._sellTitle = __sellTitle;
		}
		
		public string symbolName
		{
			get { return this._symbolName; }
			set { this._symbolName = value; }
		}
		
		public CSGeneratorEnums.EMCOrderType orderType
		{
			get { return this._orderType; }
			set { this._orderType = value; }
		}
		
		public ValueType quantity
		{
			get { return this._quantity; }
			set { this._quantity = value; }
		}
		
		public ValueType stopPrice
		{
			get { return this._stopPrice; }
			set { this._stopPrice = value; }
		}
		
		public ValueType limitPrice
		{
			get { return this._limitPrice; }
			set { this._limitPrice = value; }
		}
		
		public string accountName
		{
			get { return this._accountName; }
			set { this._accountName = value; }
		}
		
		public CSGeneratorEnums.MTPA_OrdrTimeInForce tif
		{
			get { return this._tif; }
			set { this._tif = value; }
		}
		
		public ValueType tifDate
		{
			get { return this._tifDate; }
			set { this._tifDate = value; }
		}
		
		public ValueType ask
		{
			get { return this._ask; }
			set { this._ask = value; }
		}
		
		public ValueType bid
		{
			get { return this._bid; }
			set { this._bid = value; }
		}
		
		public string buyTitle
		{
			get { return this._buyTitle; }
			set { this._buyTitle = value; }
		}
		
		public string sellTitle
		{
			get { return this._sellTitle; }
			set { this._sellTitle = value; }
		}
		
		static CTBState()
		{
			// Twelve names, one per field, in constructor order, so properties[6] is "tif", the
			// seventh argument.
			CTBState.properties = new string[]
			                      {
			                      	"symbolName", "orderType", "quantity", "stopPrice", "limitPrice", "accountName", "tif", "tifDate", "ask", "bid", "buyTitle", "sellTitle"
			                      };
		}
	}
}
namespace eltavio
{
	/// <summary>
	/// Wraps a CTBState by reference. The state getter returns the very object passed in, so edits
	/// made through it are seen by every other holder of that object, and a null state is stored as
	/// is.
	/// </summary>
	public class OnTBMenuEvent
	{
		private ValueType _traderObjectID;
		private ValueType _eventID;
		private string _menuItem;
		private string _profileName;
		private CTBState _state;
		public static string[] properties;
		public OnTBMenuEvent(ValueType __traderObjectID, ValueType __eventID, string __menuItem, string __profileName, CTBState __state)
		{
			this._traderObjectID = __traderObjectID;
			this._eventID = __eventID;
			this._menuItem = __menuItem;
			this._profileName = __profileName;
			this._state = __state;
		}
		
		public ValueType traderObjectID
		{
			get { return this._traderObjectID; }
			set { this._traderObjectID = value; }
		}
		
		public ValueType eventID
		{
			get { return this._eventID; }
			set { this._eventID = value; }
		}
		
		public string menuItem
		{
			get { return this._menuItem; }
			set { this._menuItem = value; }
		}
		
		public string profileName
		{
			get { return this._profileName; }
			set { this._profileName = value; }
		}
		
		public CTBState state
		{
			get { return this._state; }
			set { this._state = value; }
		}
		
		static OnTBMenuEvent()
		{
			// Five entries, with "state" last, matching the constructor's final parameter.
			OnTBMenuEvent.properties = new string[]
			                           {
			                           	"traderObjectID", "eventID", "menuItem", "profileName", "state"
			                           };
		}
	}
}
