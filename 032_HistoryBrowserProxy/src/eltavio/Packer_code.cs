/*
 * Declares plain data carriers with public auto-properties and no behaviour. Types implementing
 * IEvent carry an int eventID, IMCCommand types carry an int cmdID, and the one IATOrderPackage
 * type carries a UInt32 packageID, each followed by any payload. Every class also has a public
 * static properties array that spells its property names as strings in declaration order. Nothing
 * ties that array to the declarations, so adding, renaming or reordering a property needs the same
 * edit in the class's array. Most classes carry nothing but their ID.
 */
using System;
using CSGeneratorEnums;

namespace eltavio
{
    /// <summary>
    /// ID-only event: with no constructor, eventID is 0 until a caller sets it, and the type is
    /// told apart from the other ID-only events only by its class.
    /// </summary>
    public class OnWindowsResumeFromSuspend : IEvent
    {
        public int eventID { get; set; }

        /// <summary>
        /// Static, so one array serves all instances; being a public non-readonly field, it can be
        /// reassigned, which changes the list for every later reader of this class.
        /// </summary>
        public static string[] properties = new string[] { "eventID" };
    }
    public class PortfolioSwitchOffATInner : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    /// <summary>
    /// Command counterpart of the ID-only events: IMCCommand types use the name cmdID, and the
    /// array lists that name instead of eventID.
    /// </summary>
    public class InitializePortfolioAT : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class RemoveSignalsCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class FinalReleasePortfolioEngine : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class CreateDefaultProfilesEvent : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class OnSeriaAlertMsg : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class ApplyInputsFromOptimizationReport : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class OnShowManageProfilesDlg : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class RemoveAllStudiesCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ProcessAlert : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ChangeTPOSeriaCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class FormatSignalOnChangeSignal : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ForexBoardOnOffProfile : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ForexBoardChangeProfile : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class DoLookupDlg : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    /// <summary>
    /// Carries input values and an output flag, result, in one object; the array names all four in
    /// declaration order, with mixed styles such as PlaySoundFlags and sound_file spelled exactly
    /// as declared.
    /// </summary>
    public class ProcessAudioAlert : IMCCommand
    {
        public int cmdID { get; set; }

        public int PlaySoundFlags { get; set; }
        public string sound_file { get; set; }
        public bool result { get; set; }

        public static string[] properties = new string[] { "cmdID", "PlaySoundFlags", "sound_file", "result" };
    }
    /// <summary>
    /// iconType is enum-typed, so it holds a named EPopupWindowIcon value; timeOut is a plain int
    /// whose unit is not stated in the code.
    /// </summary>
    public class ProcessVisualAlert : IMCCommand
    {
        public int cmdID { get; set; }

        public EPopupWindowIcon iconType { get; set; }
        public bool enabledVisual { get; set; }
        public int timeOut { get; set; }
        public string message { get; set; }

        public static string[] properties = new string[] { "cmdID", "iconType", "enabledVisual", "timeOut", "message" };
    }
    /// <summary>
    /// Six-entry array; FSOMsgType keeps its declared casing next to lower-case names such as
    /// processID and count.
    /// </summary>
    public class ProcessFSOAlert : IMCCommand
    {
        public int cmdID { get; set; }

        public int processID { get; set; }
        public string sourceID { get; set; }
        public string FSOMsgType { get; set; }
        public int count { get; set; }
        public string msg { get; set; }

        public static string[] properties = new string[] { "cmdID", "processID", "sourceID", "FSOMsgType", "count", "msg" };
    }
    /// <summary>
    /// Holds only the command ID and a bool result, which is false until set.
    /// </summary>
    public class ProcessFSOAlertResult : IMCCommand
    {
        public int cmdID { get; set; }

        public bool result { get; set; }

        public static string[] properties = new string[] { "cmdID", "result" };
    }
    public class OnATCErrorMessage : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class StopTradingPlugin : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class OnATCError : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class DoConnectProfilesOnStartMC : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class OnCloseTradeBarEvent : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class ShowConfirmConnectDlg : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ShowDisconnectWarningDlg : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ConnectProfileCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    /// <summary>
    /// One of the few events with a payload: hres is an int that defaults to 0.
    /// </summary>
    public class OnStudyServerPingFail : IEvent
    {
        public int eventID { get; set; }

        public int hres { get; set; }

        public static string[] properties = new string[] { "eventID", "hres" };
    }
    public class OnUICheckFailed : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class OnMCStandardLimitationMsg : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class RaiseUserAlert : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class OnOptimizationError : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class UserRaiseRuntimeErrror : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    /// <summary>
    /// resolveResult is an EResolveResult value and comes second in the array, after eventID.
    /// </summary>
    public class OnResolveException : IEvent
    {
        public int eventID { get; set; }

        public EResolveResult resolveResult { get; set; }

        public static string[] properties = new string[] { "eventID", "resolveResult" };
    }
    /// <summary>
    /// Five-entry array in declaration order; the two strings default to null, timeOut to 0 and
    /// needStopAT to false.
    /// </summary>
    public class OnStrategyCalcDelay : IEvent
    {
        public int eventID { get; set; }

        public int timeOut { get; set; }

        public string symbInfo { get; set; }

        public string strategyName { get; set; }

        public bool needStopAT { get; set; }

        public static string[] properties = new string[] { "eventID", "timeOut", "symbInfo", "strategyName", "needStopAT" };
    }
    public class ShowTraderPropertyDlg : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    /// <summary>
    /// alertCode is typed by eAuthorizeCodes and listed after eventID.
    /// </summary>
    public class OnAutorizeAlert : IEvent
    {
        public int eventID { get; set; }

        public eAuthorizeCodes alertCode { get; set; }

        public static string[] properties = new string[] { "eventID", "alertCode" };
    }
    public class ApplySignalsCollectionToStrategy : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class SwitchATOffFromATMPSDlg : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ComAutoSwitchATOff : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class DestroyPortfolioTrader : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class PortfolioFinishResolveCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class PortfolioStopATCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class AddSignalToStrategy : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class RemoveSignalFromStrategy : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class StopATRTPortfolio : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    /// <summary>
    /// Implements IEvent and so carries eventID, while DestroyPortfolioTrader above is an
    /// IMCCommand with cmdID.
    /// </summary>
    public class DestroyTrader : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class FinishResolveEvent : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    /// <summary>
    /// productName is the only payload and stays null unless a caller sets it.
    /// </summary>
    public class CreatePortfolio : IMCCommand
    {
        public int cmdID { get; set; }

        public string productName { get; set; }

        public static string[] properties = new string[] { "cmdID", "productName" };
    }
    public class DestroyPortfolio : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class NewPortfolioPWS : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ClosePortfolioPWS : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    /// <summary>
    /// Carries one path string after the command ID; SavePortfolioPWS below has the same shape
    /// under another class name.
    /// </summary>
    public class OpenPortfolioPWS : IMCCommand
    {
        public int cmdID { get; set; }

        public string path { get; set; }

        public static string[] properties = new string[] { "cmdID", "path" };
    }
    public class SavePortfolioPWS : IMCCommand
    {
        public int cmdID { get; set; }

        public string path { get; set; }

        public static string[] properties = new string[] { "cmdID", "path" };
    }
    public class CreatePWSFailed : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class ClosePortfolioWindowAction : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class CChartStartATThroughAutomationCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class EventSendToOtherProcess : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class RefireActiveOrderStatusesEvent : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class SetActiveEntriesCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ATMGenerateOrdersCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class SwitchATOnAfterLoadWspEvent : IEvent
    {
        public int eventID { get; set; }

        public static string[] properties = new string[] { "eventID" };
    }
    public class DestroyATCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    public class ATAbortPlaceActionCmd : IMCCommand
    {
        public int cmdID { get; set; }

        public static string[] properties = new string[] { "cmdID" };
    }
    /// <summary>
    /// Two string payloads, profileName then pluginName, in the same order in the declarations and
    /// in the array.
    /// </summary>
    public class AddNewProfile : IMCCommand
    {
        public int cmdID { get; set; }

        public string profileName { get; set; }
        public string pluginName { get; set; }

        public static string[] properties = new string[] { "cmdID", "profileName", "pluginName" };
    }
    /// <summary>
    /// The only IATOrderPackage type here: its ID is packageID of type UInt32 rather than an int
    /// eventID or cmdID, and the array names packageID first.
    /// </summary>
    public class OnAssignSpecOrdersStateForAT : IATOrderPackage
    {
        public UInt32 packageID { get; set; }

        public int m_controller_id { get; set; }

        public static string[] properties = new string[] { "packageID", "m_controller_id" };
    }
    /// <summary>
    /// Implements both IAutoTradingObject and IEvent; besides eventID it carries two ints,
    /// m_controller_id and m_rejectedOrdersCnt.
    /// </summary>
    public class OnRejectLimitEvent : IAutoTradingObject, IEvent
    {
        public int eventID { get; set; }

        public int m_controller_id { get; set; }
        public int m_rejectedOrdersCnt { get; set; }

        public static string[] properties = new string[] { "eventID", "m_controller_id", "m_rejectedOrdersCnt" };
    }
    /// <summary>
    /// Mixes value and reference payloads: profileID, marketPosition and avgEntryPrice default to
    /// 0, while account and the ATCSSymbol brokerSymbol are null until set.
    /// </summary>
    public class OnChangeMarketPositionEvent : IEvent, IProfileObject
    {
        public int eventID { get; set; }

        public int profileID { get; set; }
        public int marketPosition { get; set; }
        public double avgEntryPrice { get; set; }
        public string account { get; set; }
        public ATCSSymbol brokerSymbol { get; set; }

        public static string[] properties = new string[] { "eventID", "profileID", "marketPosition", "avgEntryPrice", "account", "brokerSymbol" };
    }
    /// <summary>
    /// Declares eventID but implements no interface, unlike the other classes here that have an
    /// eventID.
    /// </summary>
    public class OnCantWaitOStatuses
    {
        public int eventID { get; set; }

        public int m_controller_id { get; set; }

        public static string[] properties = new string[] { "eventID", "m_controller_id" };
    }
    /// <summary>
    /// Has an eventID yet implements IAutoTradingObject and IATRealOrder rather than IEvent;
    /// at_order holds an ATInternalOrder object and is null by default.
    /// </summary>
    public class OnCantWaitOrder : IAutoTradingObject, IATRealOrder
    {
        public int eventID { get; set; }

        public int internalOrderID { get; set; }
        public int brokerOrderID { get; set; }
        public int m_controller_id { get; set; }
        public ATInternalOrder at_order { get; set; }

        public static string[] properties = new string[] { "eventID", "internalOrderID", "brokerOrderID", "m_controller_id", "at_order" };
    }
    /// <summary>
    /// Eight-entry array, the longest among the events here: five string fields followed by two
    /// ints, timeOut and msg_res_ID.
    /// </summary>
    public class OnTimeout_NoAnswerError : IEvent
    {
        public int eventID { get; set; }

        public string symbolName { get; set; }

        public string exchName { get; set; }

        public string dfName { get; set; }

        public string profile { get; set; }

        public string account { get; set; }

        public int timeOut { get; set; }

        public int msg_res_ID { get; set; }

        public static string[] properties = new string[] { "eventID", "symbolName", "exchName", "dfName", "profile", "account", "timeOut", "msg_res_ID" };
    }
    /// <summary>
    /// resID and timeOut are both ints, listed after eventID.
    /// </summary>
    public class OnOPTTestMessageDelay : IEvent
    {
        public int eventID { get; set; }

        public int resID { get; set; }

        public int timeOut { get; set; }

        public static string[] properties = new string[] { "eventID", "resID", "timeOut" };
    }
    /// <summary>
    /// currencyPair is a single string payload.
    /// </summary>
    public class OnCCLoadQuoteFailed : IEvent
    {
        public int eventID { get; set; }

        public string currencyPair { get; set; }

        public static string[] properties = new string[] { "eventID", "currencyPair" };
    }
    /// <summary>
    /// Has no ID and no interface: four settings, one EMarketPosSyncDlgShowMode value and three
    /// bools, listed in the array in declaration order.
    /// </summary>
    public class ATBrokerSettings
    {
        public EMarketPosSyncDlgShowMode atmpsDialogMode { get; set; }
        public bool recalcOnOrderFilled { get; set; }
        public bool recalcOnMarketPositionChange { get; set; }
        public bool recalcOnOrderReject { get; set; }

        public static string[] properties = new string[] { "atmpsDialogMode", "recalcOnOrderFilled", "recalcOnMarketPositionChange", "recalcOnOrderReject" };
    }
    /// <summary>
    /// Also ID-free. The PreferencesTradingAdapterVM constructor reads it into a TradingSettingsVM,
    /// casting PreferredCurrency from tagTSCURRENCY to NorvoTor.EtagTSCURRENCY and folding
    /// FinishATOnGDI and FinishATOnMemory into one flag.
    /// </summary>
    public class PreferencesTrading
    {
        public bool ShowErrorPopUp { get; set; }
        public bool SoundAlert { get; set; }
        public bool ReqOrderConfirmation { get; set; }
        public bool ReqClosePosition { get; set; }
        public bool ReqReversePosition { get; set; }
        public bool ReqFlatEveryPosition { get; set; }
        public bool ReqHKOrderConfirm { get; set; }
        public bool AvgPriceFromBroker { get; set; }
        public bool DelayDblClick { get; set; }
        public EExitStrategiesMode ATMExitStrategiesMode { get; set; }
        public EPriceOrdersEmulation StopOrderEmulateMode { get; set; }
        public EPriceOrdersEmulation StopLimitOrderEmulateMode { get; set; }
        public EPriceOrdersEmulation LimitOrderEmulateMode { get; set; }
        public ECancelCloseATMode StopATCancelOrdersMode { get; set; }
        public ECancelCloseATMode StopATClosePositionMode { get; set; }
        public ECloseATOnEnvironmentProblems FinishATOnGDI { get; set; }
        public ECloseATOnEnvironmentProblems FinishATOnMemory { get; set; }
        public tagTSCURRENCY PreferredCurrency { get; set; }
        public bool FinishATOnHibernate { get; set; }
        public string NoneSign { get; set; }

        /// <summary>
        /// Twenty names matching the twenty properties above, in the same order.
        /// </summary>
        public static string[] properties = new string[] { "ShowErrorPopUp", "SoundAlert", "ReqOrderConfirmation", "ReqClosePosition", "ReqReversePosition", "ReqFlatEveryPosition", "ReqHKOrderConfirm", "AvgPriceFromBroker", "DelayDblClick", "ATMExitStrategiesMode", "StopOrderEmulateMode", "StopLimitOrderEmulateMode", "LimitOrderEmulateMode", "StopATCancelOrdersMode", "StopATClosePositionMode", "FinishATOnGDI", "FinishATOnMemory", "PreferredCurrency", "FinishATOnHibernate", "NoneSign" };
    }
}
