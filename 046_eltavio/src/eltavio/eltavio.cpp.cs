/*
 * Declares property-only interfaces, each exposing one to three get/set members. Most identifiers
 * are typed System.ValueType, so an implementer stores any boxed struct and a reader must unbox to
 * the exact stored type. Nothing here fixes call order or shared state; the interfaces only give
 * related objects a common shape for their IDs, names and order collections.
 */
namespace eltavio
{
    public interface IATMCOrder
    {
        ATInternalOrder order { get; set; }
    }

    public interface IATMCOrders
    {
        ATInternalOrder[] orders { get; set; }
    }

    /// <summary>
    /// Assigning an int or other struct boxes it. Reading it back as a different struct type, for
    /// example unboxing a boxed int as long, throws InvalidCastException.
    /// </summary>
    public interface IATMHostID
    {
        System.ValueType atmHostID { get; set; }
    }

    public interface IATOrderPackage
    {
        System.ValueType m_controller_id { get; set; }
        System.ValueType packageID { get; set; }
    }

    public interface IATPOrders
    {
        COrder[] orders { get; set; }
        System.ValueType[] ids { get; set; }
    }

    public interface IATRealOrder
    {
        System.ValueType internalOrderID { get; set; }
        System.ValueType brokerOrderID { get; set; }
    }

    public interface IAutoTradingObject
    {
        System.ValueType m_controller_id { get; set; }
    }

    public interface IChartEvent
    {
        System.ValueType chartID { get; set; }
    }

    public interface ICmdGeneratePackageID
    {
        System.ValueType cmdID { get; set; }
        System.ValueType packageID { get; set; }
    }

    public interface ICommandEventLink
    {
        System.ValueType cmdID { get; set; }
        System.ValueType eventID { get; set; }
    }

    public interface ICommandGenCommandLink
    {
        System.ValueType SrcCmdID { get; set; }
        System.ValueType NewCmdID { get; set; }
    }

    public interface IContainerFile
    {
        string fileName { get; set; }
    }

    public interface IContainerMenuEvent
    {
        string menuItem { get; set; }
    }

    public interface IEvent
    {
        System.ValueType eventID { get; set; }
    }

    public interface IEventGenEventLink
    {
        System.ValueType SrcEventID { get; set; }
        System.ValueType NewEventID { get; set; }
    }

    public interface IEventGeneratePackageID
    {
        System.ValueType eventID { get; set; }
        System.ValueType packageID { get; set; }
    }

    /// <summary>
    /// Same pair of IDs as ICommandGenCommandLink, plus SrcProcessID, so one type can implement
    /// both.
    /// </summary>
    public interface IFromProcessCommandGenCommandLink
    {
        System.ValueType SrcProcessID { get; set; }
        System.ValueType SrcCmdID { get; set; }
        System.ValueType NewCmdID { get; set; }
    }

    public interface IFromProcessEventGenEventLink
    {
        System.ValueType SrcProcessID { get; set; }
        System.ValueType SrcEventID { get; set; }
        System.ValueType NewEventID { get; set; }
    }

    public interface IMCCommand
    {
        System.ValueType cmdID { get; set; }
    }

    public interface IMCOrderID
    {
        System.ValueType mcID { get; set; }
    }

    /// <summary>
    /// brokerOrderID is a string here but a System.ValueType in IATRealOrder, so a class
    /// implementing both needs explicit implementation for one of them.
    /// </summary>
    public interface IMCOrderVsRealOrderID
    {
        System.ValueType mcID { get; set; }
        System.ValueType realID { get; set; }
        string brokerOrderID { get; set; }
    }

    public interface IMappingLog
    {
        System.ValueType mappingLogID { get; set; }
    }

    public interface IPackageGenerateCmdID
    {
        System.ValueType packageID { get; set; }
        System.ValueType cmdID { get; set; }
    }

    public interface IProcessInfo
    {
        System.ValueType processID { get; set; }
    }

    public interface IProfileObject
    {
        System.ValueType profileID { get; set; }
    }

    public interface IStrategyInfoID
    {
        System.ValueType strategyInfoID { get; set; }
    }

    public interface ITechInfoID
    {
        System.ValueType techInfoID { get; set; }
    }

    public interface ITitle
    {
        string name { get; set; }
    }

    /// <summary>
    /// eventID has the same name and type as in IEvent, so one property can satisfy both
    /// interfaces.
    /// </summary>
    public interface IUIEvent
    {
        System.ValueType traderObjectID { get; set; }
        System.ValueType eventID { get; set; }
    }

    public interface IWSPEvent
    {
        System.ValueType wspID { get; set; }
    }
}
