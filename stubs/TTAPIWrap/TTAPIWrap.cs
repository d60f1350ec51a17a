// Stand-in for TTAPIWrap, the native wrapper of the TT broker API that 030's TTService drives; it
// is not in the code base and the broker can't be reached from here. Only the members 030 calls.
// Cores are kept per key as the wrapper keeps them, and each one trades on an exchange kept in this
// process: a catalogue of futures searched by name, prices that move on a timer, and order
// matching. Connect logs in on any app key that isn't blank and opens the core's account with its
// balance; market orders, and limit or stop orders that the price crosses, are filled. Each state
// goes to the callback advised for it: orders, positions with their profits, balances, quotes,
// status lines and depth. The numbers the callbacks carry (order action and state, tick field) are
// those of the host's MTPA_* enums, which the plug-in reports on. The state and message enums the
// wrapper reports (namespace IxteTo.Common) are declared here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;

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
        // MTPA_OrdrActn, MTPA_OrdrsStatus and MTPA_RTPriceType numbers.
        private const int Buy = 1, Sell = 2, Submitted = 1, Cancelled = 2, Filled = 3;
        private const int FieldAsk = 0, FieldBid = 1, FieldTrade = 2;
        private const double OpeningBalance = 100000;
        private const string Currency = "USD";

        /// <summary>A future and its market: the price moves a few ticks at each step, with a trade.</summary>
        private sealed class Contract
        {
            public readonly string Key;
            public readonly SymbolData Data;
            public readonly double Tick;
            public double Bid, Open, High, Low, Last;
            public int Volume;

            public Contract(string key, string description, string exchange, double priceScale, double minMove, double pointValue, double price)
            {
                Key = key;
                Data = new SymbolData
                {
                    Name = key + " " + NextQuarterly().ToString("MMMyy", CultureInfo.InvariantCulture), Desc = key + ";" + description,
                    Exch = exchange, Type = "Future", PriceScale = priceScale, MinMove = minMove, PointValue = pointValue, Expiry = NextQuarterly()
                };
                Tick = priceScale * minMove;
                Bid = Open = High = Low = Last = price;
            }

            public double Ask { get { return Round(Bid + Tick); } }
            public double Round(double _price) { return Math.Round(Math.Round(_price / Tick) * Tick, 8); }

            /// <summary>The third Friday of the next quarter month that is still ahead.</summary>
            private static DateTime NextQuarterly()
            {
                for (DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1); ; month = month.AddMonths(1))
                {
                    DateTime third = month.AddDays((12 - (int)month.DayOfWeek) % 7 + 14);
                    if (month.Month % 3 == 0 && third > DateTime.Today)
                        return third;
                }
            }
        }

        private static readonly Contract[] s_market =
        {
            new Contract("ES", "E-mini S&P 500", "CME", 0.01, 25, 50, 5250),
            new Contract("NQ", "E-mini Nasdaq-100", "CME", 0.01, 25, 20, 18300),
            new Contract("6E", "Euro FX", "CME", 0.00001, 5, 125000, 1.085),
            new Contract("CL", "Crude Oil", "NYMEX", 0.01, 1, 1000, 78.5),
            new Contract("GC", "Gold", "COMEX", 0.1, 1, 100, 2330),
        };

        private sealed class WorkingOrder
        {
            public int Id, Quantity, Filled, State = Submitted, TIFType;
            public bool IsBuy;
            public string Account, Symbol, Key;
            public double Limit, Stop, FillPrice;
            public DateTime TIFDate;
        }

        private sealed class Holding { public int Quantity; public double AveragePrice, Realised; }

        private static readonly object s_lock = new object();
        private static readonly Dictionary<string, TTCoreImpl> s_cores = new Dictionary<string, TTCoreImpl>();
        private static readonly Random s_random = new Random();
        private static Timer s_timer;
        private static int s_orders, s_accounts;

        private readonly string m_key;
        private EConnectionStates m_state = EConnectionStates.disconnected;
        private string m_account;
        private double m_balance = OpeningBalance;
        private readonly Dictionary<string, string> m_tickers = new Dictionary<string, string>();
        private readonly Dictionary<int, WorkingOrder> m_orders = new Dictionary<int, WorkingOrder>();
        private readonly Dictionary<string, Holding> m_positions = new Dictionary<string, Holding>();
        private readonly HashSet<string> m_rt_keys = new HashSet<string>();
        private readonly Dictionary<int, string> m_dom = new Dictionary<int, string>();
        private ConnectionStateCallback m_on_state;
        private InfoCallback m_on_info;
        private SearchCallback m_on_search;
        private RealTimeCallback m_on_rt;
        private StatusLineCallback m_on_status_line;
        private DOMCallback m_on_dom;
        private OpenPLCallback m_on_open_pl;
        private PositionCallback m_on_position;
        private OrderStateCallback m_on_order;
        private BalanceCallback m_on_balance;

        private TTCoreImpl(string key) { m_key = key; }

        public static void Construct(string key, string clientID) { GetImpl(key); }

        /// <summary>The core of this key, made on first use.</summary>
        public static TTCoreImpl GetImpl(string key)
        {
            lock (s_lock)
            {
                TTCoreImpl core;
                if (!s_cores.TryGetValue(key, out core))
                    s_cores[key] = core = new TTCoreImpl(key);
                if (s_timer == null)
                    s_timer = new Timer(_ => Step(), null, 250, 250);
                return core;
            }
        }

        public static void Destroy(string key)
        {
            lock (s_lock)
            {
                s_cores.Remove(key);
                if (s_cores.Count == 0 && s_timer != null)
                {
                    s_timer.Dispose();
                    s_timer = null;
                }
            }
        }

        /// <summary>Each core answers a ping with an empty info message.</summary>
        public static void PingClients()
        {
            List<TTCoreImpl> cores;
            lock (s_lock) cores = new List<TTCoreImpl>(s_cores.Values);
            foreach (TTCoreImpl core in cores)
                if (core.m_on_info != null) core.m_on_info(core.m_key, EMessageCodes.info, EMessageAddressee.log, "");
        }

        /// <summary>Does the work under the exchange's lock, then makes the callbacks it queued.</summary>
        private static void Run(Action<List<Action>> _work)
        {
            List<Action> calls = new List<Action>();
            lock (s_lock)
                _work(calls);
            foreach (Action call in calls)
            {
                try { call(); }
                catch (Exception e) { Trace.TraceWarning("TT callback: {0}", e.Message); }
            }
        }

        public void AdviseConnectionStateCallback(ConnectionStateCallback onState, InfoCallback onInfo) { m_on_state = onState; m_on_info = onInfo; }

        /// <summary>Logs in on any app key that isn't blank; the first login opens the core's account.</summary>
        public EConnectionStates Connect(string appKey, int type)
        {
            EConnectionStates state = EConnectionStates.disconnected;
            Run(calls =>
            {
                calls.Add(() => { if (m_on_state != null) m_on_state(m_key, EConnectionStates.connecting); });
                if (string.IsNullOrWhiteSpace(appKey))
                    calls.Add(() => { if (m_on_info != null) m_on_info(m_key, EMessageCodes.error, EMessageAddressee.user, "The app key is empty."); });
                else
                {
                    m_account = m_account ?? (type == 1 ? "SIM" : "TT") + (++s_accounts).ToString("D4");
                    state = EConnectionStates.logged;
                }
                m_state = state;
                calls.Add(() => { if (m_on_state != null) m_on_state(m_key, state); });
            });
            return state;
        }

        public void Disconnect()
        {
            Run(calls =>
            {
                m_state = EConnectionStates.disconnected;
                calls.Add(() => { if (m_on_state != null) m_on_state(m_key, EConnectionStates.disconnected); });
            });
        }

        /// <summary>
        /// The id of the new order, or -1 when it is refused (not logged in, another account, an
        /// unknown symbol or no quantity). Prices of 0 are not set: with neither it is a market order.
        /// </summary>
        public int PlaceOrder(string CID, string symbol, string account, bool isBuy, int quantity, double priceLimit, double priceStop, int tifType, DateTime tifDate)
        {
            int id = -1;
            Run(calls =>
            {
                string key = KeyOf(symbol);
                string error = m_state != EConnectionStates.logged ? "Not logged in."
                    : account != m_account ? "Unknown account " + account
                    : Find(key) == null ? "Unknown symbol " + symbol
                    : quantity <= 0 ? "The quantity must be positive." : null;
                if (error != null)
                {
                    calls.Add(() => { if (m_on_info != null) m_on_info(m_key, EMessageCodes.error, EMessageAddressee.user, error); });
                    return;
                }
                WorkingOrder order = new WorkingOrder
                {
                    Id = id = ++s_orders, Account = account, Symbol = symbol, Key = key, IsBuy = isBuy, Quantity = quantity,
                    Limit = priceLimit, Stop = priceStop, TIFType = tifType, TIFDate = tifDate
                };
                m_orders[id] = order;
                Report(order, calls);
                Match(order, calls);
            });
            return id;
        }

        public bool CancelOrder(string CID, int id)
        {
            bool done = false;
            Run(calls =>
            {
                WorkingOrder order;
                if (!m_orders.TryGetValue(id, out order) || order.State != Submitted)
                    return;
                order.State = Cancelled;
                Report(order, calls);
                done = true;
            });
            return done;
        }

        public string[] GetAccountNames(string CID)
        {
            lock (s_lock)
                return m_state == EConnectionStates.logged ? new[] { m_account } : new string[0];
        }

        public void AddTicker(string hash, string ticker) { lock (s_lock) m_tickers[hash] = ticker; }

        public SymbolData SymbolByHash(string hash)
        {
            lock (s_lock)
            {
                string ticker;
                Contract contract = m_tickers.TryGetValue(hash, out ticker) ? Find(ticker) : null;
                if (contract == null)
                    throw new KeyNotFoundException("unknown symbol " + hash);
                return contract.Data;
            }
        }

        public void AdviseRT(RealTimeCallback onRealTime, StatusLineCallback onStatusLine) { m_on_rt = onRealTime; m_on_status_line = onStatusLine; }

        /// <summary>The contract's bid, ask and status line now, then at each change.</summary>
        public void SubscribeRealTime(string CID, string name, string exchange, string key)
        {
            Run(calls =>
            {
                Contract contract = Find(key);
                if (contract == null)
                    throw new KeyNotFoundException("unknown symbol " + key);
                m_rt_keys.Add(key);
                Quote(contract, calls);
            });
        }

        public void UnsubscribeRealTime(string CID, string name, string exchange, string key) { lock (s_lock) m_rt_keys.Remove(key); }

        public void AdviseDOM(DOMCallback onDOM) { m_on_dom = onDOM; }

        public void SubscribeDOM(string CID, int id, string key)
        {
            Run(calls =>
            {
                Contract contract = Find(key);
                if (contract == null)
                    throw new KeyNotFoundException("unknown symbol " + key);
                m_dom[id] = key;
                Depth(id, contract, calls);
            });
        }

        public void UnsubscribeDOM(string CID, int id) { lock (s_lock) m_dom.Remove(id); }

        public void AdviseOnSearch(SearchCallback onSearch, int code) { m_on_search = onSearch; }

        /// <summary>The contracts whose name, description or exchange hold the pattern.</summary>
        public void SearchSymbols(string CID, string pattern, int code)
        {
            string p = pattern ?? "";
            SymbolData[] found = s_market.Select(_c => _c.Data)
                .Where(_d => (_d.Name + " " + _d.Desc + " " + _d.Exch).IndexOf(p, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
            if (m_on_search != null)
                m_on_search(m_key, pattern, found);
        }

        public void AdviseOpenPLCallback(OpenPLCallback onOpenPL) { m_on_open_pl = onOpenPL; }
        public void AdvisePositionsUpadates(string CID, PositionCallback onPosition) { m_on_position = onPosition; }
        public void AdviseOrderStates(string CID, OrderStateCallback onOrderState) { m_on_order = onOrderState; }
        public void AdviseBalanceUpadates(string CID, BalanceCallback onBalance) { m_on_balance = onBalance; }

        /// <summary>Reports the account's positions now; later changes follow.</summary>
        public void SubscribePositionUpdates(string CID, string account)
        {
            Run(calls =>
            {
                if (account == m_account)
                    foreach (string symbol in m_positions.Keys)
                        Position(symbol, calls);
            });
        }

        public void SubscribeOrderStates(string CID, string account)
        {
            Run(calls =>
            {
                foreach (WorkingOrder order in m_orders.Values.Where(_o => _o.Account == account))
                    Report(order, calls);
            });
        }

        public void SubscribeBalanceUpdates(string account)
        {
            Run(calls =>
            {
                if (account == m_account)
                    Balance(calls);
            });
        }

        private static Contract Find(string _key) { return s_market.FirstOrDefault(_c => _c.Key == _key); }

        /// <summary>The ticker that the client's symbol hash stands for; a symbol with none is a ticker itself.</summary>
        private string KeyOf(string _symbol)
        {
            string ticker;
            return m_tickers.TryGetValue(_symbol, out ticker) ? ticker : _symbol;
        }

        /// <summary>The client's hash of the ticker where it added one, else the ticker.</summary>
        private string HashOf(string _key)
        {
            return m_tickers.Where(_t => _t.Value == _key).Select(_t => _t.Key).FirstOrDefault() ?? _key;
        }

        /// <summary>Each price moves and trades; each core reports it and fills what it crosses.</summary>
        private static void Step()
        {
            Run(calls =>
            {
                foreach (Contract c in s_market)
                {
                    c.Bid = c.Round(Math.Max(c.Tick, c.Bid + c.Tick * s_random.Next(-2, 3)));
                    c.Last = s_random.Next(2) == 0 ? c.Bid : c.Ask;
                    c.High = Math.Max(c.High, c.Last);
                    c.Low = Math.Min(c.Low, c.Last);
                    c.Volume += s_random.Next(1, 20);
                    foreach (TTCoreImpl core in s_cores.Values)
                        core.OnPriceMoved(c, calls);
                }
            });
        }

        private void OnPriceMoved(Contract _c, List<Action> _calls)
        {
            if (m_state != EConnectionStates.logged)
                return;
            if (m_rt_keys.Contains(_c.Key))
                Quote(_c, _calls);
            foreach (KeyValuePair<int, string> dom in m_dom.Where(_d => _d.Value == _c.Key))
                Depth(dom.Key, _c, _calls);
            foreach (WorkingOrder order in m_orders.Values.Where(_o => _o.Key == _c.Key).ToList())
                Match(order, _calls);
            foreach (string symbol in m_positions.Keys.Where(_s => KeyOf(_s) == _c.Key && m_positions[_s].Quantity != 0))
            {
                string account = m_account, s = symbol;
                double open = OpenPL(symbol);
                _calls.Add(() => { if (m_on_open_pl != null) m_on_open_pl(m_key, account, s, open, Currency); });
            }
        }

        /// <summary>A stop order becomes its limit, or a market order, once the price reaches the stop.</summary>
        private void Match(WorkingOrder _o, List<Action> _calls)
        {
            if (_o.State != Submitted)
                return;
            Contract c = Find(_o.Key);
            double price = _o.IsBuy ? c.Ask : c.Bid;
            if (_o.Stop > 0)
            {
                if (_o.IsBuy ? price < _o.Stop : price > _o.Stop)
                    return;
                _o.Stop = 0;
            }
            if (_o.Limit > 0 && (_o.IsBuy ? price > _o.Limit : price < _o.Limit))
                return;
            _o.Filled = _o.Quantity;
            _o.FillPrice = price;
            _o.State = Filled;
            Book(_o.Symbol, _o.IsBuy ? _o.Quantity : -_o.Quantity, price, c.Data.PointValue);
            Report(_o, _calls);
            Position(_o.Symbol, _calls);
            Balance(_calls);
        }

        /// <summary>The part of a fill that closes the position realises its profit into the balance.</summary>
        private void Book(string _symbol, int _qty, double _price, double _point_value)
        {
            Holding h;
            if (!m_positions.TryGetValue(_symbol, out h))
                m_positions[_symbol] = h = new Holding();
            int q = h.Quantity, next = q + _qty;
            if (q != 0 && Math.Sign(q) != Math.Sign(_qty))
            {
                double profit = Math.Round(Math.Min(Math.Abs(q), Math.Abs(_qty)) * Math.Sign(q) * (_price - h.AveragePrice) * _point_value, 2);
                h.Realised += profit;
                m_balance += profit;
                h.AveragePrice = next == 0 ? 0 : Math.Sign(next) != Math.Sign(q) ? _price : h.AveragePrice;
            }
            else
                h.AveragePrice = (h.AveragePrice * Math.Abs(q) + _price * Math.Abs(_qty)) / Math.Abs(next);
            h.Quantity = next;
        }

        private double OpenPL(string _symbol)
        {
            Holding h = m_positions[_symbol];
            Contract c = Find(KeyOf(_symbol));
            return Math.Round(h.Quantity * ((h.Quantity > 0 ? c.Bid : c.Ask) - h.AveragePrice) * c.Data.PointValue, 2);
        }

        private void Report(WorkingOrder _o, List<Action> _calls)
        {
            int id = _o.Id, q = _o.Quantity, filled = _o.Filled, action = _o.IsBuy ? Buy : Sell, state = _o.State, tif = _o.TIFType;
            double limit = _o.Limit, stop = _o.Stop, fill = _o.FillPrice;
            string account = _o.Account, symbol = _o.Symbol, broker_id = "TT" + _o.Id;
            DateTime tif_date = _o.TIFDate;
            _calls.Add(() => { if (m_on_order != null) m_on_order(m_key, account, symbol, id, q, filled, action, limit, stop, fill, state, broker_id, tif, tif_date); });
        }

        private void Position(string _symbol, List<Action> _calls)
        {
            Holding h = m_positions[_symbol];
            string account = m_account;
            int qty = h.Quantity;
            double avg = h.AveragePrice, realised = h.Realised, open = OpenPL(_symbol);
            _calls.Add(() => { if (m_on_position != null) m_on_position(m_key, account, _symbol, qty, avg, realised, Currency); });
            _calls.Add(() => { if (m_on_open_pl != null) m_on_open_pl(m_key, account, _symbol, open, Currency); });
        }

        private void Balance(List<Action> _calls)
        {
            string account = m_account;
            double balance = m_balance;
            _calls.Add(() => { if (m_on_balance != null) m_on_balance(m_key, account, balance); });
        }

        private void Quote(Contract _c, List<Action> _calls)
        {
            string hash = HashOf(_c.Key);
            double bid = _c.Bid, ask = _c.Ask, open = _c.Open, high = _c.High, low = _c.Low, last = _c.Last;
            int volume = _c.Volume, size = s_random.Next(1, 50);
            _calls.Add(() =>
            {
                if (m_on_rt != null)
                {
                    m_on_rt(m_key, hash, bid, size, FieldBid);
                    m_on_rt(m_key, hash, ask, size, FieldAsk);
                    m_on_rt(m_key, hash, last, size, FieldTrade);
                }
                if (m_on_status_line != null)
                    m_on_status_line(m_key, hash, open, high, low, last, volume);
            });
        }

        private void Depth(int _id, Contract _c, List<Action> _calls)
        {
            List<DOMlvl> levels = Enumerable.Range(0, 5).Select(_i => new DOMlvl
            {
                Bid = _c.Round(_c.Bid - _i * _c.Tick), Ask = _c.Round(_c.Ask + _i * _c.Tick),
                BidVolume = s_random.Next(1, 100), AskVolume = s_random.Next(1, 100)
            }).ToList();
            double last = _c.Last;
            _calls.Add(() => { if (m_on_dom != null) m_on_dom(m_key, _id, levels, last); });
        }
    }
}
