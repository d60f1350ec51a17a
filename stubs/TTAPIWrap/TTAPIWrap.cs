// Stand-in for TTAPIWrap, the native wrapper of the TT broker API that 030's TTService drives; it
// is not in the code base and the broker can't be reached from here. Only the members 030 calls.
// Cores are kept per key as the wrapper keeps them; Connect reports that no broker is reachable,
// orders are refused (-1), searches find nothing, and subscriptions are recorded but get no data.
// The state and message enums the wrapper reports (namespace IxteTo.Common) are declared here.
using System;
using System.Collections.Generic;

namespace IxteTo.Common
{
    public enum EConnectionStates { disconnected, connecting, logged }
    public enum EMessageCodes { info, warning, error }
    public enum EMessageAddressee { log, user }
}

namespace TTAPIWrap
{
    using IxteTo.Common;

    public class SymbolData
    {
        public string Name, Desc, Exch, Type;
        public double PriceScale, MinMove, PointValue;
        public DateTime Expiry;
    }

    public class DOMlvl
    {
        public double Ask, Bid;
        public int AskVolume, BidVolume;
    }

    public delegate void ConnectionStateCallback(string CID, EConnectionStates state);
    public delegate void InfoCallback(string CID, EMessageCodes code, EMessageAddressee addressee, string message);
    public delegate void RealTimeCallback(string CID, string symbol_hash, double price, int volume, int field);
    public delegate void StatusLineCallback(string CID, string symbol_hash, double open, double high, double low, double last, int volume);
    public delegate void DOMCallback(string CID, int id, List<DOMlvl> levels, double last);
    public delegate void SearchCallback(string CID, string pattern, SymbolData[] data);
    public delegate void OpenPLCallback(string CID, string account, string symbol_hash, double openPL, string currency);
    public delegate void PositionCallback(string CID, string account, string symbol_hash, int quantity, double avg_price, double pl, string currency);
    public delegate void OrderStateCallback(string CID, string account, string symbol_hash, int id, int q, int qFilled, int action, double priceL, double priceS, double priceFill, int state, string brokerID, int TIFType, DateTime TIFDate);
    public delegate void BalanceCallback(string CID, string account, double balance);

    public class TTCoreImpl
    {
        private static readonly Dictionary<string, TTCoreImpl> s_cores = new Dictionary<string, TTCoreImpl>();

        private readonly string m_key;
        private readonly Dictionary<string, string> m_tickers = new Dictionary<string, string>();
        private readonly HashSet<string> m_subscriptions = new HashSet<string>();
        private ConnectionStateCallback m_on_state;
        private InfoCallback m_on_info;
        private SearchCallback m_on_search;

        private TTCoreImpl(string key) { m_key = key; }

        public static void Construct(string key, string clientID) { GetImpl(key); }

        /// <summary>The core of this key, made on first use.</summary>
        public static TTCoreImpl GetImpl(string key)
        {
            lock (s_cores)
            {
                TTCoreImpl core;
                if (!s_cores.TryGetValue(key, out core))
                    s_cores[key] = core = new TTCoreImpl(key);
                return core;
            }
        }

        public static void Destroy(string key) { lock (s_cores) s_cores.Remove(key); }

        /// <summary>Each core answers a ping with an empty info message.</summary>
        public static void PingClients()
        {
            List<TTCoreImpl> cores;
            lock (s_cores) cores = new List<TTCoreImpl>(s_cores.Values);
            foreach (TTCoreImpl core in cores)
                if (core.m_on_info != null) core.m_on_info(core.m_key, EMessageCodes.info, EMessageAddressee.log, "");
        }

        public void AdviseConnectionStateCallback(ConnectionStateCallback onState, InfoCallback onInfo) { m_on_state = onState; m_on_info = onInfo; }

        public EConnectionStates Connect(string appKey, int type)
        {
            if (m_on_info != null) m_on_info(m_key, EMessageCodes.error, EMessageAddressee.user, "The TT broker API is not available on this machine.");
            if (m_on_state != null) m_on_state(m_key, EConnectionStates.disconnected);
            return EConnectionStates.disconnected;
        }

        public void Disconnect() { if (m_on_state != null) m_on_state(m_key, EConnectionStates.disconnected); }

        public int PlaceOrder(string CID, string symbol, string account, bool isBuy, int quantity, double priceLimit, double priceStop, int tifType, DateTime tifDate) { return -1; }
        public bool CancelOrder(string CID, int id) { return false; }
        public string[] GetAccountNames(string CID) { return new string[0]; }

        public void AddTicker(string hash, string ticker) { lock (m_tickers) m_tickers[hash] = ticker; }

        public SymbolData SymbolByHash(string hash)
        {
            string ticker;
            lock (m_tickers)
                if (!m_tickers.TryGetValue(hash, out ticker))
                    throw new KeyNotFoundException("unknown symbol " + hash);
            return new SymbolData { Name = ticker, Desc = ticker, Exch = "", Type = "" };
        }

        public void AdviseRT(RealTimeCallback onRealTime, StatusLineCallback onStatusLine) { }
        public void SubscribeRealTime(string CID, string name, string exchange, string key) { lock (m_subscriptions) m_subscriptions.Add("RT|" + CID + "|" + key); }
        public void UnsubscribeRealTime(string CID, string name, string exchange, string key) { lock (m_subscriptions) m_subscriptions.Remove("RT|" + CID + "|" + key); }
        public void AdviseDOM(DOMCallback onDOM) { }
        public void SubscribeDOM(string CID, int id, string key) { lock (m_subscriptions) m_subscriptions.Add("DOM|" + CID + "|" + id); }
        public void UnsubscribeDOM(string CID, int id) { lock (m_subscriptions) m_subscriptions.Remove("DOM|" + CID + "|" + id); }

        public void AdviseOnSearch(SearchCallback onSearch, int code) { m_on_search = onSearch; }
        public void SearchSymbols(string CID, string pattern, int code) { if (m_on_search != null) m_on_search(m_key, pattern, new SymbolData[0]); }

        public void AdviseOpenPLCallback(OpenPLCallback onOpenPL) { }
        public void AdvisePositionsUpadates(string CID, PositionCallback onPosition) { }
        public void SubscribePositionUpdates(string CID, string account) { }
        public void AdviseOrderStates(string CID, OrderStateCallback onOrderState) { }
        public void SubscribeOrderStates(string CID, string account) { }
        public void AdviseBalanceUpadates(string CID, BalanceCallback onBalance) { }
        public void SubscribeBalanceUpdates(string account) { }
    }
}
