/*
 * Small interfaces, most with one or two id properties, that tag objects with controller, package,
 * command, event, process, order or profile ids and link them to each other. Link interfaces pair
 * a source id with a new id, and the FromProcess variants also carry the source process id.
 * Process and package ids are uint while the others are int, so moving values between them needs
 * explicit casts.
 */
namespace eltavio {
    #region Interface IAutoTradingObject
    public interface IAutoTradingObject {
        int m_controller_id { get; set; }
    }
    #endregion

    #region Interface IATOrderPackage
    /// <summary>
    /// m_controller_id has the same name and type as in IAutoTradingObject, so one property in a
    /// class can serve both interfaces.
    /// </summary>
    public interface IATOrderPackage
    {
        int m_controller_id { get; set; }
        uint packageID { get; set; }
    }
    #endregion

    #region Interface IATMCOrder
    public interface IATMCOrder
    {
        ATInternalOrder order { get; set; }
    }
    #endregion

    #region Interface IATMCOrders
    public interface IATMCOrders
    {
        ATInternalOrder[] orders { get; set; }
    }
    #endregion

    #region Interface IATPOrders
    /// <summary>
    /// orders and ids are separate settable arrays, and nothing declared here ties their lengths
    /// together.
    /// </summary>
    public interface IATPOrders {
        COrder[] orders { get; set; }
        int[] ids { get; set; }
    }
    #endregion

    #region Interface IATMHostID
    public interface IATMHostID {
        int atmHostID { get; set; }
    }
    #endregion

    #region Interface IATRealOrder
    public interface IATRealOrder {
        int internalOrderID { get; set; }
        int brokerOrderID { get; set; }
    }
    #endregion

    #region Interface ICmdGeneratePackageID
    /// <summary>
    /// ICmdGeneratePackageID and IPackageGenerateCmdID declare the same two members with the same
    /// types, so one pair of properties satisfies both.
    /// </summary>
    public interface ICmdGeneratePackageID {
        int cmdID { get; set; }
        uint packageID { get; set; }
    }
    #endregion 

    #region Interface IFromProcessCommandGenCommandLink
    /// <summary>
    /// Adds SrcProcessID to the members of ICommandGenCommandLink. SrcCmdID and NewCmdID have the
    /// same types in both, so a class can implement both interfaces with one set of properties.
    /// </summary>
    public interface IFromProcessCommandGenCommandLink {
        uint SrcProcessID { get; set; }
        int SrcCmdID { get; set; }
        int NewCmdID { get; set; }
    }
    #endregion

    #region Interface IFromProcessEventGenEventLink
    /// <summary>
    /// The event counterpart of the command variant: IEventGenEventLink's members plus
    /// SrcProcessID.
    /// </summary>
    public interface IFromProcessEventGenEventLink {
        uint SrcProcessID { get; set; }
        int SrcEventID { get; set; }
        int NewEventID { get; set; }
    }
    #endregion    

    #region Interface ICommandEventLink
    public interface ICommandEventLink {
        int cmdID { get; set; }
        int eventID { get; set; }
    }
    #endregion    

    #region Interface ICommandGenCommandLink
    public interface ICommandGenCommandLink {
        int SrcCmdID { get; set; }
        int NewCmdID { get; set; }
    }
    #endregion    

    #region Interface IContainerFile
    public interface IContainerFile{
        string fileName{ get; set; }
    }
    #endregion    

    #region Interface IContainerMenuEvent
    public interface IContainerMenuEvent {
        string menuItem { get; set; }
    }
    #endregion    

    #region Interface IEvent
    /// <summary>
    /// eventID is an int here and in IEventGeneratePackageID, ICommandEventLink and IUIEvent, so a
    /// single property covers all four.
    /// </summary>
    public interface IEvent {
        int eventID { get; set; }
    }
    #endregion    

    #region Interface IEventGeneratePackageID
    public interface IEventGeneratePackageID {
        int eventID { get; set; }
        uint packageID { get; set; }
    }
    #endregion    

    #region Interface IEventGenEventLink
    public interface IEventGenEventLink {
        int SrcEventID { get; set; }
        int NewEventID { get; set; }
    }
    #endregion    

    #region Interface IPackageGenerateCmdID
    public interface IPackageGenerateCmdID  {
        uint packageID { get; set; }
        int cmdID { get; set; }
    }
    #endregion    

    #region Interface IWSPEvent
    public interface IWSPEvent {
        int wspID { get; set; }
    }
    #endregion    

    #region Interface IChartEvent
    public interface IChartEvent {
        int chartID { get; set; }
    }
    #endregion    

    #region Interface IUIEvent
    public interface IUIEvent {
        int traderObjectID { get; set; }
        int eventID { get; set; }
    }
    #endregion    

    #region Interface IMappingLog
    public interface IMappingLog {
        int mappingLogID { get; set; }
    }
    #endregion    

    #region Interface IMCCommand
    public interface IMCCommand {
        int cmdID { get; set; }
    }
    #endregion    

    #region Interface IMCOrderID
    public interface IMCOrderID {
        int mcID { get; set; }
    }
    #endregion    

    #region Interface IProcessInfo
    public interface IProcessInfo {
        uint processID { get; set; }
    }
    #endregion    

    #region Interface IProfileObject
    public interface IProfileObject {
        int profileID { get; set; }
    }
    #endregion    

    #region Interface IStrategyInfoID
    public interface IStrategyInfoID {
        int strategyInfoID { get; set; }
    }
    #endregion    

    #region Interface ITechInfoID
    public interface ITechInfoID {
        int techInfoID { get; set; }
    }
    #endregion    

    #region Interface ITitle
    public interface ITitle {
        string name { get; set; }
    }
    #endregion    

    #region Interface IMCOrderVsRealOrderID
    /// <summary>
    /// brokerOrderID is a string here but an int in IATRealOrder, so a class implementing both must
    /// implement at least one of them explicitly. mcID is an int, as in IMCOrderID.
    /// </summary>
    public interface IMCOrderVsRealOrderID  {
        int mcID { get; set; }
        int realID { get; set; }
        string brokerOrderID { get; set; }
    }
    #endregion
}
