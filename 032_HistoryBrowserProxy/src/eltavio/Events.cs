using System.ServiceModel;
using System.Windows;

namespace eltavio
{
	/// <summary>
	/// Every type in this file keeps a static properties array whose entries are exactly the names
	/// of its public properties. Renaming a property without also updating its entry breaks the
	/// link between the two.
	/// </summary>
	public class MakeOrderSavedEvent : IEvent
	{
        public int eventID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID"
		};
	}

	
	/// <summary>
	/// This command appears in the history browser with fixed texts, because its only field is
	/// cmdID.
	/// </summary>
	public class ResetActiveOrdersCmd : IMCCommand, HistoryBrowserProxy.Interface.IViewHistoryOrder
    {
        public int cmdID { get; set; }
        
        

        public string GetHistoryOrderToolTip()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.TY_Desc;
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.TY;
        }

        /// <summary>
        /// Returning null leaves the row on the default background; only TSOrderStatus picks a
        /// colour.
        /// </summary>
        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID"
		};
	}


	// Команда запуска процедуры проверки статусов ордеров
	public class NotifyAllOrdersCmd : IMCCommand
    {
        public int cmdID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID"
		};
	}

	// Структура с данными асинхронного события об ошибке
	public class ModifyOrderFailedEvent : IMCOrderID, IEvent
	{
        public int eventID { get; set; }
        
        public int mcID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID", 
			"mcID"
		};
	}

	// Структура с данными асинхронного события об ошибке
	public class CancelOrderErrorEvent : IMCOrderID, IEvent
	{
        public int eventID { get; set; }
        
        public int mcID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID", 
			"mcID"
		};
	}

	// Структура с данными асинхронного события о переделе статуса "Working"
	public class RefireStatusForOrderEvent : IMCOrderID, IEvent
	{
        public int eventID { get; set; }
        
        public int mcID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID", 
			"mcID"
		};
	}

	public class FinishExitHostByNoContractsForProtectCmd : IMCCommand
    {
        public int cmdID { get; set; }
        
        public int atmHostID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"atmHostID"
		};
	}

	
	// процессор delay в Trailing не отработал.Нужно прервать ATM стратегию
	
	// по аналогии с FinishExitHostByNoContractsForProtectCmd.
	// при обработке команды Trailing, переводим статус ATM-стратегии в STOP
	public class TrailingATMFinishWorkByAllLevelsDisabled
	{
        public int cmdID { get; set; }
        
        public int atmHostID { get; set; }
        
        public string ATMID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"atmHostID", 
			"ATMID"
		};
	}

	
	// Команда запуска ATM-стратегии входа
	public class EntryATMExecuteCmd : IMCCommand, IATMHostID, HistoryBrowserProxy.Interface.IViewHistoryOrder
    {
        public int cmdID { get; set; }
        
        public int atmHostID { get; set; }
        

        public string GetHistoryOrderToolTip()
        {
            // The tooltip puts atmHostID into the {0} slot of EF_Desc, so the resource string
            // needs at least that one placeholder.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.EF_Desc, atmHostID);
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.Entry_MTS_Execution;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"atmHostID"
		};
	}

	
	public class ATMHostGenerateOrdersCmd : IMCCommand, IATMHostID
    {
        public int cmdID { get; set; }
        
        public int atmHostID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"atmHostID"
		};
	}

	public class ATMHostPlaceOrderCmd : IMCCommand, IATMHostID, HistoryBrowserProxy.Interface.IViewHistoryOrder
    {
        public int cmdID { get; set; }
        
        public int atmHostID { get; set; }
        

        public string GetHistoryOrderToolTip()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.XV_Desc;
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.XV;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"atmHostID"
		};
	}

	// Команда "Завершить работу ATM-стратегии, когда в ATM-стратегии входа 
	// не стоит контрактов"
	public class NoATMSExitHostFifnishWorkCmd : IMCCommand
    {
        public int cmdID { get; set; }
        
        public int atmHostID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"atmHostID"
		};
	}

	// Команда "Завершить работу процесса, когда 
	// 1. Объем, запрошенный файлом, уже выставлен 
	// 2. в ATM-стратегии выхода не стоит контрактов
	public class ExistHostTakeOffCmd : IMCCommand, IATMHostID
    {
        public int cmdID { get; set; }
        
        public int atmHostID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"atmHostID"
		};
	}

	// Команда "Завершить работу master strategy процесса, когда 
	public class MasterStrategyHostFinishWorkByATMsFullProcessed : IMCCommand
    {
        public int cmdID { get; set; }
        
        public int atmHostID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"atmHostID"
		};
	}

	public class ATMNotAllOrdersPlacedDoFinishWork : IMCCommand
    {
        public int cmdID { get; set; }
        
        public int atmHostID { get; set; }
        
        public string ATMID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"atmHostID", 
			"ATMID"
		};
	}

	// Команда создать ATM-хост
	public class ParentATMCreateATMHostCmd : IMCCommand, IATMHostID
    {
        public int cmdID { get; set; }
        
        public int parentAtmHostID { get; set; }
        
        public int atmHostID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"parentAtmHostID", 
			"atmHostID"
		};
	}

	
	// Пакет структур с данными синхронной команды к процессу с фильтром
	public class CommandSendToOtherProcess : IMCCommand
    {
        public int cmdID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID"
		};
	}

	// Структура с данными команды "Модифицировать ордер."
	public class ATPEmulatedModifyOrderExecuted : IMCCommand, IMCOrderID
    {
        public int cmdID { get; set; }
        
        public int mcID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"mcID"
		};
	}

	// Команда "После симулированного Auto Trading Protect".Исполнение снятия ордера.
	public class ATPEmulatedCancelOrderExecuted : IMCCommand, IMCOrderID, HistoryBrowserProxy.Interface.IViewHistoryOrder
    {
        public int cmdID { get; set; }
        
        public int mcID { get; set; }
        

        public string GetHistoryOrderToolTip()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.T4_Desc;
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.T4;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"mcID"
		};
	}

	public class AbortAllOrdersCmd : IAutoTradingObject, IATOrderPackage
    {
        /// <summary>
        /// The package ID is uint, while the command and event IDs are int.
        /// </summary>
        public uint packageID { get; set; }
        
        public int m_controller_id { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"packageID", 
			"m_controller_id"
		};
	}

	
	// Поставленная в задачу комманда ATModifyOrderCmd
	public class ATModifyOrderCmdDelayed : IMCCommand, IMCOrderID
    {
        public int cmdID { get; set; }
        
        public int mcID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"mcID"
		};
	}

	// Не найден ордер из команды "AT Repeat Modify SL TP"
	public class ATModifyOrderCmdFailedOrderForModifyNotFound : IMCCommand, IMCOrderID
	{
        public int cmdID { get; set; }
        
        public int mcID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"mcID"
		};
	}

	// Пакет структур с данными события
	public class OrderStatusEvent : IEvent
	{
        public int eventID { get; set; }
        
        // Причина: тригер или пришло от Агента. Нужно для iSignalCounter
        public bool isStatusFromBroker { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID", 
			"isStatusFromBroker"
		};
	}

	// Пакет структур с данными события подключения профайла с параметрами
	
	// cmdNum: не включать ни в коем случае. Сигналы CollectConnectedProfieles рассылаются несколько
	
	// раз, номера команд разные и вход одинаковый.
	public class ProfileConnectedWithParamsEvent : IEvent, IProfileObject, HistoryBrowserProxy.Interface.IViewHistoryOrder
    {
        /// <summary>
        /// The properties list below holds no command number. The same connection signal is sent
        /// several times under different command numbers with identical input, so a command number
        /// field would make those copies differ.
        /// </summary>
        public int profileID { get; set; }
        
        public int eventID { get; set; }
        
        public string profileName { get; set; }
        
        public string pluginName { get; set; }
        
        public string datafeedName { get; set; }
        
        public string connectionParams { get; set; }
        
        public string additionalParams { get; set; }
        

        public string GetHistoryOrderToolTip()
        {
            // profileName fills {0} of TC_Desc; if profileName is null, string.Format puts an
            // empty string in that slot.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.TC_Desc, profileName);
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.TC;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"profileID", 
			"eventID", 
			"profileName", 
			"pluginName", 
			"datafeedName", 
			"connectionParams", 
			"additionalParams"
		};
	}

	
	// Событие с установленными значениями AdditionalParams
	public class SetAutoTradingAdditionalParamsEvent : IAutoTradingObject, IEvent
    {
        public int m_controller_id { get; set; }
        
        public int eventID { get; set; }
        
        public string additionalParams { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"eventID", 
			"additionalParams"
		};
	}

	// Пакет структур с данными события дисконнекта профайла
	public class ProfileDisconnectedEvent : IEvent, IProfileObject, HistoryBrowserProxy.Interface.IViewHistoryOrder
    {
        public int profileID { get; set; }
        
        public int eventID { get; set; }
        
        public string profileName { get; set; }
        

        public string GetHistoryOrderToolTip()
        {
            // profileName fills {0} of TD_Desc; if profileName is null, the slot is left empty
            // instead of throwing.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.TD_Desc, profileName);
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.TD;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"profileID", 
			"eventID", 
			"profileName"
		};
	}

	// Пакет структур с данными события потери соединения профайла
	public class ProfileConnectionLostEvent : IEvent, IProfileObject
    {
        public int profileID { get; set; }
        
        public int eventID { get; set; }
        
        public string profileName { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"profileID", 
			"eventID", 
			"profileName"
		};
	}

	// Событие для AtsToAgent с признаком того, что получено событие потеря интернета
	public class OnConnectionLostEventRecived : IAutoTradingObject, IEvent
    {
        public int eventID { get; set; }
        
        public int m_controller_id { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID", 
			"m_controller_id"
		};
	}

	public class EventGeneratePackageID : IAutoTradingObject, IATOrderPackage, IEvent, IEventGeneratePackageID
    {
        public int eventID { get; set; }
        
        // ID заказа на генерацию ордеров
        public uint packageID { get; set; }
        

        public int m_controller_id { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID", 
			"packageID", 
			"m_controller_id"
		};
	}

	public class PackageGenerateCmdID : IMCCommand, IAutoTradingObject, IATOrderPackage, IPackageGenerateCmdID
    {
        public uint packageID { get; set; }
        

        public int cmdID { get; set; }
        

        public int m_controller_id { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"packageID", 
			"cmdID", 
			"m_controller_id"
		};
	}

	// Структура с данными ошибки, случившейся при обработке пакета заказа на выставление 
	// ордеров.
	public class ModifyOrdersFailed : IATOrderPackage
    {
        public uint packageID { get; set; } // ID заказа на генерацию ордеров
        

        public int m_controller_id { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"packageID", 
			"m_controller_id"
		};
	}

	// Пакет структур с данными команды
	public class StartATFromWspUserRequest : IMCCommand
    {
        public int cmdID { get; set; }
        
        public string msg { get; set; }
        
        public bool isUserClickYes { get; set; }
        
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"msg", 
			"isUserClickYes"
		};
	}

	// Пакет структур с данными команды "Сгенерировать packageID "
	public class CmdGeneratePackageID : IMCCommand, IAutoTradingObject, IATOrderPackage, ICmdGeneratePackageID
    {
        public int cmdID { get; set; }
        
        public uint packageID { get; set; }
        

        public int m_controller_id { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"packageID", 
			"m_controller_id"
		};
	}

	// Событие, информирующее о подтверждении или отклонении пользователем системного диалога
	
	
	// при попадании в ошибочную ситуацию, при наличии премиума и невыключенном режиме "Тихого 
	// входа"
	public class OnUserConfirmPlacedOrdersPackageEvent : IAutoTradingObject, IATOrderPackage, HistoryBrowserProxy.Interface.IViewHistoryOrder
	{
        public uint packageID { get; set; }
        
        public CSGeneratorEnums.ConfirmResult confirmResult { get; set; }
        

        public int m_controller_id { get; set; }
        

        public string GetHistoryOrderToolTip()
        {
            // The confirm result is turned into display text by TaLogViewUtility before it fills
            // {0} of AF_Desc.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.AF_Desc, HistoryBrowserProxy.Model.HistoryOrder.TaLogViewUtility.GetView(confirmResult));
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.DialogPop_up;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"packageID", 
			"confirmResult", 
			"m_controller_id"
		};
	}

	// Событие, информирующее о подтверждении или отклонении пользователем системного диалога
	public class OnUserConfirmCancelOrdersPackageEvent : IAutoTradingObject, IATOrderPackage, HistoryBrowserProxy.Interface.IViewHistoryOrder
	{
        public uint packageID { get; set; }
        
        public CSGeneratorEnums.ConfirmResult confirmResult { get; set; }
        

        public int m_controller_id { get; set; }
        

        public string GetHistoryOrderToolTip()
        {
            // Same as the placed-orders dialog, but uses AG_Desc so the cancel confirmation reads
            // differently in the timeline.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.AG_Desc, HistoryBrowserProxy.Model.HistoryOrder.TaLogViewUtility.GetView(confirmResult));
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.DialogPop_up;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"packageID", 
			"confirmResult", 
			"m_controller_id"
		};
	}

	// Команда на выключение Auto Trading из диалога подтверждения
	public class OnUserTurnOffATFromConfirmationDialogEvent : IMCCommand, IAutoTradingObject, IATOrderPackage, HistoryBrowserProxy.Interface.IViewHistoryOrder
	{
        public uint packageID { get; set; }
        
        public int cmdID { get; set; }
        

        public int m_controller_id { get; set;}
        

        public string GetHistoryOrderToolTip()
        {
            // The empty argument array means AH_Desc is formatted with no values, so any
            // placeholder in that resource would make string.Format throw a FormatException.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.AH_Desc, new object[]{});
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.DialogPop_up;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"packageID", 
			"cmdID", 
			"m_controller_id"
		};
	}

	// Пакет структур с данными не синхронной команды, приводящий к генерации события "Command 
	// Executed"
	public class CommandGenerateEvent : IMCCommand, IEvent, ICommandEventLink
    {
        public int cmdID { get; set; }
        
        // Идентификатор события, с которым данная структура связывает
        // идентификатор команды. Используется процессом accomplisher для завершения разбора асинхронной
        // команды.
        public int eventID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"eventID"
		};
	}

	// Пакет структур с данными события, приводящего к генерации команды "Command Generate 
	// Event"
	public class EventGenerateCommand : IMCCommand, IEvent, ICommandEventLink
    {
        public int eventID { get; set; }
        
        // Идентификатор исходной команды, с которым данная структура связывает
        // идентификатор события. Используется адресатом команды для построения базы отложенного
        // разбора команд. Тип int...
        public int cmdID { get; set; }
        
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID", 
			"cmdID"
		};
	}

	
	// Пакет структур с данными команды, приводящий к генерации команды Command Generate Command
	public class CommandGenerateCommand : ICommandGenCommandLink
    {
        // Идентификатор исходной команды с которой данная структура 
        // связывает идентификатор новой команды. Используется адресатом 
        // команды CommandGenerateCommand для построения базы отложенного 
        // разбора команд
        public int SrcCmdID { get; set; }
        
        // Идентификатор новой команды
        public int NewCmdID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"SrcCmdID", 
			"NewCmdID"
		};
	}

	
	// события EventGenerateEvent
	public class EventGenerateEvent : IEventGenEventLink
    {
        // Идентификатор исходного события с которым данная структура 
        // связывает идентификатор нового события. Используется адресатом 
        // события для построения базы отложенного 
        // разбора событий
        public int SrcEventID { get; set; }
        
        // Идентификатор нового события
        public int NewEventID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"SrcEventID", 
			"NewEventID"
		};
	}

	
	// Пакет структур с данными межпроцессной команды, приводящий к генерации команды Command Generate 
	// Command.
	public class CmdFromProcessGenerateCommand : IFromProcessCommandGenCommandLink
    {
        // Идентификатор процесса который задает исходную команду с которой данная структура 
        // связывает идентификатор новой команды. Используется адресатом межпроцессной 
        // команды CmdFromProcessGenerateCommand для построения базы отложенного 
        // разбора команд. Так как в одном процессе могут быть фильтры от разных
        // процессов, необходимо идентифицировать процесс.
        public uint SrcProcessID { get; set; }
        
        // Идентификатор исходной команды с которой данная структура 
        // связывает идентификатор новой команды. Используется адресатом 
        // команды CmdFromProcessGenerateCommand для построения базы отложенного 
        // разбора команд
        public int SrcCmdID { get; set; }
        
        // Идентификатор новой команды
        public int NewCmdID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"SrcProcessID", 
			"SrcCmdID", 
			"NewCmdID"
		};
	}

	
	//--------------------------------------------------------------------
	
	
	// ДАННЫЕ ДЛЯ КОМПОНЕНТОВ ПОЛЬКОВЫХ ФИЛЬТРОВ.
	
	

	// Символ. (Контракт.)
	public class CSymbol
	{
        public string symbolName { get; set; }
        
        /// <summary>
        /// Биржа
        /// </summary>
        public string exchange { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"symbolName", 
			"exchange"
		};
	}

	
	// Контекст контракта, по которому устанавливается подписка на котировки по этому контракту 
	public class CATSymbolCtx
	{
        /// <summary>
        /// This is a nested object; it is serialized through the symbol entry of the properties
        /// list.
        /// </summary>
        public CSymbol symbol { get; set; }
        
        public string resolution { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"symbol", 
			"resolution"
		};
	}

	// Профайл. Может отражать ATProfile или AP_ATSProfile
	public class CProfile
	{
        public string broker { get; set; }
        
        public string name { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"broker", 
			"name"
		};
	}

	// Торговый контекст (контракт + профайл) по которому идет самостоятельный
	// обмен сообщениями и осуществляется торговля со своим начинающим каждый торговый день
	// позунком.
	public class CTradingCtx
	{
        /// <summary>
        /// profile and symbol are nested objects, each with its own properties list.
        /// </summary>
        public CProfile profile { get; set; }
        
        public CSymbol symbol { get; set; }
        

        public string accountName { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"profile", 
			"symbol", 
			"accountName"
		};
	}

	public class CPosition
    {
        public CTradingCtx tradingCtx { get; set; }
        
        /// <summary>
        /// A signed position size, stored as an int.
        /// </summary>
        public int marketPosition { get; set; }
        
        public double avgEntryPrice { get; set; }
        
        public double pl { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"tradingCtx", 
			"marketPosition", 
			"avgEntryPrice", 
			"pl"
		};
	}

	// "Короткая" версия структуры о профожении для временного хранения в каналах событий 
	public class CATMarketPosition : IAutoTradingObject
    {
        public int m_controller_id { get; set; }
        
        public int marketPosition { get; set; }
        
        public double avgEntryPrice { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"marketPosition", 
			"avgEntryPrice"
		};
	}

	// Тоже самое, но с типизированными полями
	public class CATMarketPositionOnOrderFilled : IMCOrderID, IAutoTradingObject, IEvent, HistoryBrowserProxy.Interface.IViewHistoryOrder
	{
        public int eventID { get; set; }
        
        public int mcID { get; set; }
        

        public int m_controller_id { get; set; }
        

        public int marketPosition { get; set; }
        
        public double avgEntryPrice { get; set; }
        

        public string GetHistoryOrderToolTip()
        {
            // The tooltip takes the position size as {0} and the average entry price as {1}, in
            // that order. For example, 2 and 101.5 fill the two slots of _a3_Desc.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources._a3_Desc, marketPosition, avgEntryPrice);
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources._a3;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID", 
			"mcID", 
			"m_controller_id", 
			"marketPosition", 
			"avgEntryPrice"
		};
	}

	
	
	
	// Изменение статуса ордера
	public class TSOrderStatus : IMCOrderID, IEvent, HistoryBrowserProxy.Interface.IViewHistoryOrder
	{
        public int mcID { get; set; }
        
        public int eventID { get; set; }
        

        /// <summary>
        /// status drives both the display text and the background colour in GetBackground.
        /// </summary>
        public CSGeneratorEnums.OrderStatus status { get; set; }
        

        // Задержка между такими событиями.
        public uint delay_ms { get; set; }
        


        public string GetHistoryOrderToolTip()
        {
            // The tooltip and the title both show the same status text, inserted into different
            // resource templates.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.ReceivedState, HistoryBrowserProxy.Model.HistoryOrder.TaLogViewUtility.GetView(status));
        }
        public string GetHistoryOrderTitle()
        {
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.State, HistoryBrowserProxy.Model.HistoryOrder.TaLogViewUtility.GetView(status));
        }

        /// <summary>
        /// Maps the order status to the row colour in the history timeline: Filled is light green,
        /// Cancelled is light gray, Rejected is indian red. Any other status falls through to null,
        /// so the row keeps the default background.
        /// </summary>
        public System.Windows.Media.Brush GetBackground()
        {
            switch (status)
            {
                case CSGeneratorEnums.OrderStatus.osFilled:
                    return System.Windows.Media.Brushes.LightGreen;
                case CSGeneratorEnums.OrderStatus.osCancelled:
                    return System.Windows.Media.Brushes.LightGray;
                case CSGeneratorEnums.OrderStatus.osRejected:
                    return System.Windows.Media.Brushes.IndianRed;
            }
            // Reached for every status not listed above; a new status that needs a colour must get
            // its own case before this line.
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"mcID", 
			"eventID", 
			"status", 
			"delay_ms"
		};
	}

	// Ордер. Из сгенерированных в файле *.csproj структур: CPlaceOrdersCmd_OrderInfo, 
	// CPlaceOrdersCmd_Order, CRepeatPlaceOrdersCmd_OrderInfo, 
	// CRepeatPlaceOrdersCmd_Order, CPlaceInVarOrderCmd_OrderInfo, 
	// CPlaceInVarOrderCmd_Order
	
	// значения actionNum меняем на значения MTPA_OrdrActn.
	
	// значения ctgryNum используем из MTPA_OrdrCtgry.
	public class COrder
	{
        /// <summary>
        /// The action and category use the generated enums instead of raw numbers.
        /// </summary>
        public CSGeneratorEnums.MTPA_OrdrActn action { get; set; }
        

        public CSGeneratorEnums.MTPA_OrdrCtgry category { get; set; }
        

        public double stopPrice { get; set; }
        
        public double limitPrice { get; set; }
        
        public int qty { get; set; }
        
        /// <summary>
        /// tifType is a plain int, not an enum.
        /// </summary>
        public int tifType { get; set; }
        
        public double tifGTDDate { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"action", 
			"category", 
			"stopPrice", 
			"limitPrice", 
			"qty", 
			"tifType", 
			"tifGTDDate"
		};
	}

	// Ордер для работы с контрактом.
	public class CMTOrder
    {
        public CSGeneratorEnums.MTPA_OrdrActn action { get; set; }
        

        public CSGeneratorEnums.MTPA_OrdrCtgry category { get; set; }
        

        public double stopPrice { get; set; }
        
        public double limitPrice { get; set; }
        
        public int qty { get; set; }
        
        public int tifType { get; set; }
        
        public double tifGTDDate { get; set; }
        

        /// <summary>
        /// CMTOrder has the same fields as COrder plus the trading context, and its properties list
        /// keeps that same order.
        /// </summary>
        public CTradingCtx tradingCtx { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"action", 
			"category", 
			"stopPrice", 
			"limitPrice", 
			"qty", 
			"tifType", 
			"tifGTDDate", 
			"tradingCtx"
		};
	}

	// Контекст, ассоциированный с заказом. ну или трейдом, если я что-то не 
	// переосмыслил.
	public class CATCtx
	{
        /// <summary>
        /// The comment that follows describes the properties array, not these fields.
        /// </summary>
        public CSymbol symbol {get; set;}
        public int traderID {get; set;}
        public int signalNum {get; set;}
        public int orderLineNum {get; set;}
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"symbol", 
			"traderID", 
			"signalNum", 
			"orderLineNum"
		};
	}

	
	// Команда остановки работы AT
	public class CStopAutoTradingCmd : IMCCommand, IAutoTradingObject, IATOrderPackage, HistoryBrowserProxy.Interface.IViewHistoryOrder
	{
        public int m_controller_id { get; set;}
        
        public int cmdID {get;set;}
        
        public uint packageID { get; set;}
        
        // признак того что ATP в хосте вальнут, а это значит также, что и
        // некоторых данных(некоторых полей его структуры) также уже нет
        // данный признак определяет, что Stop пришел от диалога и нямада
        // делать проверку состояний ATP.
        public bool isFullStop { get; set;}
        

        public string GetHistoryOrderToolTip()
        {
            // Formatted with no arguments, like the title below, so A6_Desc and CommandExecution
            // must not contain placeholders.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.A6_Desc, new object[]{});
        }
        public string GetHistoryOrderTitle()
        {
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.CommandExecution, new object[]{});
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"cmdID", 
			"packageID", 
			"isFullStop"
		};
	}

	
	
	
	// Событие "Auto Trading Stopped"
	public class CAutoTradingStoppedEvent : IAutoTradingObject
	{
        public int m_controller_id { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id"
		};
	}

	// Запрос данных
	public class CDataRequest
	{
        public CSymbol symbol {get; set;}
        
        /// <summary>
        /// Here resolution is an int, while in CATSymbolCtx it is a string.
        /// </summary>
        public int resolution {get;set;}
        
        public int resolutionSize {get;set;}
        
        public double startTime {get;set;}
        
        public double finishTime {get;set;}
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"symbol", 
			"resolution", 
			"resolutionSize", 
			"startTime", 
			"finishTime"
		};
	}

	// Команда на удаление из очереди на исполнение всех ордеров с $reason. 
	public class CCancelOrdersActionCmd : IAutoTradingObject, IATOrderPackage, HistoryBrowserProxy.Interface.IViewHistoryOrder
	{
        public int m_controller_id { get; set;}
        public uint packageID { get; set; }
        public CSGeneratorEnums.EATActionReason reason { get; set;}

        public string GetHistoryOrderToolTip()
        {
            // The cancel reason is shown through TaLogViewUtility as the {0} argument of A9_Desc.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.A9_Desc, HistoryBrowserProxy.Model.HistoryOrder.TaLogViewUtility.GetView(reason));
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.Cancellation;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"packageID", 
			"reason"
		};
	}

	
	// ----------------- реализация работы ПХ -------------------------
	public class CChangeMarketPositonCmd : IAutoTradingObject, IATOrderPackage
    {
        public int m_controller_id { get; set; }
        public uint packageID { get; set; }
        

        /// <summary>
        /// This is a signed change to the market position, not an absolute size; compare
        /// marketPosition in CATMarketPosition.
        /// </summary>
        public int MarketPositionDiff { get;set;}
        


        
        public double AvgFillPrice { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"packageID", 
			"MarketPositionDiff", 
			"AvgFillPrice"
		};
	}

	
	
	// команда "после изменения позиции отконнектилась и 
	// после переществления команды вза-ли позицию равную 0"
	public class CCloseATPositionCmd : IAutoTradingObject, IATOrderPackage
	{
        public int m_controller_id { get; set; }
        public uint packageID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"packageID"
		};
	}

	
	// Команда "обработать событие срабатывания ордера"
	public class OnTickSatisfiedOrderCmd : IMCCommand, IAutoTradingObject, HistoryBrowserProxy.Interface.IViewHistoryOrder
	{
        public int m_controller_id { get; set; }
        public int cmdID { get; set; }

        public string GetHistoryOrderToolTip()
        {
            // Formatted with no arguments, so AX_Desc must not contain placeholders.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.AX_Desc, new object[]{});
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.AX;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"cmdID"
		};
	}

	 // Команда "обработать событие, что сработал ордер TS.".
	public class OnStrategyOrderExecutedCmd : IMCCommand, IAutoTradingObject, HistoryBrowserProxy.Interface.IViewHistoryOrder
	{
        public int m_controller_id { get; set; }
        public int cmdID { get; set; }

        public string GetHistoryOrderToolTip()
        {
            // Formatted with no arguments, so AD_Desc must not contain placeholders.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.AD_Desc, new object[]{});
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.Execution;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"cmdID"
		};
	}

	public class CATRealtimeEvent : IAutoTradingObject, IEvent, HistoryBrowserProxy.Interface.IViewHistoryOrder
    {
        public int m_controller_id { get; set; }
        public int eventID { get; set; }
        public CSGeneratorEnums.EATActionReason reason { get; set; }
        public double lastBid { get; set; }
        public double lastAsk { get; set; }

        public string GetHistoryOrderToolTip()
        {
            // The reason is shown in the tooltip; the lastBid and lastAsk prices are not passed to
            // the format string.
            return string.Format(HistoryBrowserProxy.Properties.HistoryOrderResources.AY_Desc, HistoryBrowserProxy.Model.HistoryOrder.TaLogViewUtility.GetView(reason));
        }
        public string GetHistoryOrderTitle()
        {
            return HistoryBrowserProxy.Properties.HistoryOrderResources.AY;
        }

        public System.Windows.Media.Brush GetBackground()
        {
            return null;
        }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"eventID", 
			"reason", 
			"lastBid", 
			"lastAsk"
		};
	}

	public class CTSCreateCmd : IMCCommand, IProcessInfo
    {
        public int cmdID { get; set; }
        /// <summary>
        /// The process ID is uint, matching SrcProcessID in CmdFromProcessGenerateCommand.
        /// </summary>
        public uint processID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"processID"
		};
	}

	public class CTSDestroyCmd : IMCCommand, IProcessInfo
    {
        public int cmdID { get; set; }
        public uint processID { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"cmdID", 
			"processID"
		};
	}

	// Периодическое событие, для котировочного AT
	public class CRTPeriodicalEvent
	{
        public int m_controller_id { get; set; }
        public int eventID { get; set;}
        
        public double LastAsk { get; set;}
        
        public double LastBid { get; set; }
        
        /// <summary>
        /// The field name is spelled "tracePriod" and the same spelling appears in the properties
        /// list; both must stay identical.
        /// </summary>
        public int tracePriod { get; set; }
        
        public int tickCountInPeriod { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"m_controller_id", 
			"eventID", 
			"LastAsk", 
			"LastBid", 
			"tracePriod", 
			"tickCountInPeriod"
		};
	}

	public class ATCPDataFromBroker : IEvent
	{
        public int eventID { get; set; }
        public bool dataFromBroker { get; set; }
        


        // Внутренние данные для сериализации
		public static string[] properties = 
		{ 
			"eventID", 
			"dataFromBroker"
		};
	}

}
