// The service contract of the TT back-end service (030's TTService, hosted on a named pipe) and
// its data contracts, as the plug-in's service reference names them. 030 implements ITTService
// and calls ITTCallbacks with these same types.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TTATPlugin.TTServiceRef
{
    /// <summary>
    /// CallbackContract makes this a duplex contract: a client must supply an ITTCallbacks object,
    /// on which the service pushes data back.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ITTCallbacks))]
    public interface ITTService
    {
        /// <summary>clientID is "&lt;name&gt;|&lt;app key&gt;|..."; the other calls name the client or core by CID.</summary>
        [OperationContract] void Register(string clientID);
        [OperationContract] void UnRegister(string clientID);
        [OperationContract] bool Connect(ConnectionParams connParams);
        /// <summary>
        /// Returns an int; CancelOrder likewise names an order by an int id.
        /// </summary>
        [OperationContract] int PlaceOrder(string CID, string symbol, string account, Order order);
        [OperationContract] bool CancelOrder(string CID, int id);
        [OperationContract] string[] AccountsList(string CID);
        [OperationContract] void AddTicker(string CID, string hash, string ticker);
        [OperationContract] Symbol SymbolByHash(string CID, string hash);
        [OperationContract] void DataSubscribe(string CID, Symbol symbol);
        [OperationContract] void DataUnsubscribe(string CID, Symbol symbol);
        /// <summary>
        /// The caller picks the id; DOMUnsubscribe ends the stream by that id, and OnDOM carries it
        /// back with each update.
        /// </summary>
        [OperationContract] void DOMSubscribe(string CID, int id, Symbol symbol);
        [OperationContract] void DOMUnsubscribe(string CID, int id);
        /// <summary>
        /// Returns nothing: results arrive later through OnSymbolSearch, which carries the pattern
        /// so a client can match them to its search.
        /// </summary>
        [OperationContract] void SearchSymbols(string CID, string pattern);
        /// <summary>
        /// Each callback for positions, orders and balance carries the account, which lets a client
        /// tell apart the streams of several subscribed accounts.
        /// </summary>
        [OperationContract] void MarketPositionUpdatesSubscribe(string CID, string account);
        [OperationContract] void OrderUpdatesSubscribe(string CID, string account);
        [OperationContract] void BalanceUpdatesSubscribe(string CID, string account);
    }

    /// <summary>What the service pushes to its registered clients.</summary>
    public interface ITTCallbacks
    {
        /// <summary>
        /// One-way calls send no reply: the service does not wait for the client, and a fault in
        /// the client's handler does not travel back.
        /// </summary>
        [OperationContract(IsOneWay = true)] void TTInfo(int code, int addressee, string message);
        [OperationContract(IsOneWay = true)] void OnConnectionState(int state);
        [OperationContract(IsOneWay = true)] void OnRealTime(RTTick tick);
        [OperationContract(IsOneWay = true)] void OnStatusLine(SLData data);
        [OperationContract(IsOneWay = true)] void OnSymbolSearch(string pattern, Symbol[] symbols);
        [OperationContract(IsOneWay = true)] void OnDOM(int id, DOMData data);
        [OperationContract(IsOneWay = true)] void OnBalance(string account, double balance);
        [OperationContract(IsOneWay = true)] void OnPosition(string account, string symbol_hash, int quantity, double avg_price, double pl, string currency);
        [OperationContract(IsOneWay = true)] void OnPositionPL(string account, string symbol_hash, double openPL, string currency);
        /// <summary>
        /// All fields are positional; action, state and TIFType arrive as plain ints, so both sides
        /// must agree on their numbering.
        /// </summary>
        [OperationContract(IsOneWay = true)] void OnOrderState(string account, string symbol_hash, int id, int q, int qFilled, int action, double priceL, double priceS, double priceFill, int state, string brokerID, int TIFType, DateTime TIFDate);
    }

    /// <summary>
    /// Only members marked DataMember cross the wire; the default serializer matches them by name
    /// and namespace, so the names on both sides must agree.
    /// </summary>
    [DataContract]
    public class ConnectionParams
    {
        [DataMember] public string AppKey { get; set; }
        /// <summary>The key type chosen in the settings window.</summary>
        [DataMember] public ushort Type { get; set; }
    }

    [DataContract]
    public class Order
    {
        [DataMember] public bool IsBuy { get; set; }
        [DataMember] public int Quantity { get; set; }
        [DataMember] public double PriceLimit { get; set; }
        [DataMember] public double PriceStop { get; set; }
        [DataMember] public int TIFType { get; set; }
        [DataMember] public DateTime TIFDate { get; set; }
    }

    [DataContract]
    public class Symbol
    {
        /// <summary>
        /// DataContractSerializer builds objects without running any constructor, so this one
        /// serves only the sending side. PriceScale, MinMove, PointValue and ExpiryDate are set
        /// separately.
        /// </summary>
        public Symbol(string name, string description, string exchange, string type)
        {
            Name = name; Description = description; Exchange = exchange; Type = type;
        }
        [DataMember] public string Name { get; set; }
        /// <summary>The broker's instrument key comes before the first ';'.</summary>
        [DataMember] public string Description { get; set; }
        [DataMember] public string Exchange { get; set; }
        [DataMember] public string Type { get; set; }
        [DataMember] public double PriceScale { get; set; }
        [DataMember] public double MinMove { get; set; }
        [DataMember] public double PointValue { get; set; }
        [DataMember] public DateTime ExpiryDate { get; set; }
    }

    [DataContract]
    public class DOMLevel
    {
        public DOMLevel(double ask, double bid, int askVolume, int bidVolume)
        {
            Ask = ask; Bid = bid; AskVolume = askVolume; BidVolume = bidVolume;
        }
        /// <summary>
        /// Each level pairs an ask and a bid with their volumes, so one DOMLevel is one row of the
        /// book.
        /// </summary>
        [DataMember] public double Ask { get; set; }
        [DataMember] public double Bid { get; set; }
        [DataMember] public int AskVolume { get; set; }
        [DataMember] public int BidVolume { get; set; }
    }

    [DataContract]
    public class DOMData
    {
        public DOMData(List<DOMLevel> levels, double last) { Levels = levels; Last = last; }
        [DataMember] public List<DOMLevel> Levels { get; set; }
        [DataMember] public double Last { get; set; }
    }

    [DataContract]
    public class RTTick
    {
        /// <summary>field -1 with an empty hash is the service's keep-alive.</summary>
        public RTTick(string symbolHash, double price, int volume, int field)
        {
            SymbolHash = symbolHash; Price = price; Volume = volume; Field = field;
        }
        [DataMember] public string SymbolHash { get; set; }
        [DataMember] public double Price { get; set; }
        [DataMember] public int Volume { get; set; }
        [DataMember] public int Field { get; set; }
    }

    [DataContract]
    public class SLData
    {
        public SLData(string symbolHash, double open, double high, double low, double last, int volume)
        {
            SymbolHash = symbolHash; Open = open; High = high; Low = low; Last = last; Volume = volume;
        }
        /// <summary>
        /// SymbolHash keys the update to a symbol, as in RTTick.
        /// </summary>
        [DataMember] public string SymbolHash { get; set; }
        [DataMember] public double Open { get; set; }
        [DataMember] public double High { get; set; }
        [DataMember] public double Low { get; set; }
        [DataMember] public double Last { get; set; }
        [DataMember] public int Volume { get; set; }
    }
}
