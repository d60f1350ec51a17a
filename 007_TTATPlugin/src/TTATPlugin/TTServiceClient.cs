/*
 * A WCF duplex client for the ITTService contract. Each method passes its arguments unchanged to
 * the channel and returns the channel's result. The InstanceContext supplies the callback object
 * that receives calls from the service. The first constructor takes binding and endpoint from
 * configuration; the second binds over named pipes to the given address. Most operations take a
 * CID string first, while Register and UnRegister take a client id.
 */
namespace TTATPlugin
{
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using TTATPlugin.TTServiceRef;

    /// <summary>
    /// Channel lifetime comes from DuplexClientBase: the caller opens, closes or aborts the client,
    /// and a faulted instance cannot be reused.
    /// </summary>
    internal class TTServiceClient : DuplexClientBase<ITTService>, ITTService
    {
        public TTServiceClient(InstanceContext callbackCntx)
            : base(callbackCntx)
        {
        }

        /// <summary>
        /// The binding and address must match the service's named-pipe endpoint for any call here
        /// to reach it.
        /// </summary>
        public TTServiceClient(InstanceContext callbackCntx, NetNamedPipeBinding binding, EndpointAddress address)
            : base(callbackCntx, binding, address)
        {
        }

        public void Register(string clientID)
        {
            // The base class creates Channel on first access, so the first call also sets up the
            // channel. Calls on a faulted client throw CommunicationObjectFaultedException.
            this.Channel.Register(clientID);
        }

        public void UnRegister(string clientID)
        {
            this.Channel.UnRegister(clientID);
        }

        public bool Connect(ConnectionParams connParams)
        {
            return this.Channel.Connect(connParams);
        }

        public int PlaceOrder(string CID, string symbol, string account, Order order)
        {
            return this.Channel.PlaceOrder(CID, symbol, account, order);
        }

        public bool CancelOrder(string CID, int id)
        {
            return this.Channel.CancelOrder(CID, id);
        }

        public string[] AccountsList(string CID)
        {
            return this.Channel.AccountsList(CID);
        }

        public void AddTicker(string CID, string hash, string ticker)
        {
            this.Channel.AddTicker(CID, hash, ticker);
        }

        public TTATPlugin.TTServiceRef.Symbol SymbolByHash(string CID, string hash)
        {
            return this.Channel.SymbolByHash(CID, hash);
        }

        public void DataSubscribe(string CID, TTATPlugin.TTServiceRef.Symbol symbol)
        {
            this.Channel.DataSubscribe(CID, symbol);
        }

        public void DataUnsubscribe(string CID, TTATPlugin.TTServiceRef.Symbol symbol)
        {
            this.Channel.DataUnsubscribe(CID, symbol);
        }

        public void DOMSubscribe(string CID, int id, TTATPlugin.TTServiceRef.Symbol symbol)
        {
            this.Channel.DOMSubscribe(CID, id, symbol);
        }

        public void DOMUnsubscribe(string CID, int id)
        {
            this.Channel.DOMUnsubscribe(CID, id);
        }

        public void SearchSymbols(string CID, string pattern)
        {
            this.Channel.SearchSymbols(CID, pattern);
        }

        public void MarketPositionUpdatesSubscribe(string CID, string account)
        {
            this.Channel.MarketPositionUpdatesSubscribe(CID, account);
        }

        public void OrderUpdatesSubscribe(string CID, string account)
        {
            this.Channel.OrderUpdatesSubscribe(CID, account);
        }

        public void BalanceUpdatesSubscribe(string CID, string account)
        {
            this.Channel.BalanceUpdatesSubscribe(CID, account);
        }
    }
}
