// Part of the stand-in for the broker's .NET API (see LmaxApi.cs): the exchange that the sessions of
// this process trade on. Its catalogue, opening balance and margin rate are this stand-in's own.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Com.Lmax.Api.Reference;

namespace Com.Lmax.Api
{
    /// <summary>
    /// The instruments and their prices, the accounts and the open sessions. All state changes under
    /// one lock; the events a change causes are raised in order once the lock is released.
    /// </summary>
    static class Exchange
    {
        /// <summary>How many instruments one search answer holds.</summary>
        public const int PageSize = 5;
        private const int StepMilliseconds = 200;
        private const decimal OpeningBalance = 100000m, MarginRate = 0.02m;
        private const string AccountCurrency = "USD";

        /// <summary>An instrument and its price, which moves a few ticks at each step.</summary>
        private sealed class Listing
        {
            public readonly Instrument Instrument;
            public readonly decimal Spread;
            public decimal Bid, BidQuantity = 10, AskQuantity = 10;

            public Listing(long id, string name, string currency, decimal contractSize, decimal tickSize, decimal bid, int spreadTicks)
            {
                Instrument = new Instrument(id, name, currency, contractSize, tickSize);
                Bid = bid;
                Spread = spreadTicks * tickSize;
            }

            public decimal Ask { get { return Bid + Spread; } }
            public decimal Mid { get { return Bid + Spread / 2; } }
        }

        private static readonly Listing[] s_listings =
        {
            new Listing(101, "EUR/USD", "USD", 10000, 0.00001m, 1.08512m, 8),
            new Listing(102, "GBP/USD", "USD", 10000, 0.00001m, 1.26431m, 12),
            new Listing(103, "USD/JPY", "JPY", 10000, 0.001m, 151.204m, 10),
            new Listing(104, "EUR/GBP", "GBP", 10000, 0.00001m, 0.85828m, 14),
            new Listing(105, "AUD/USD", "USD", 10000, 0.00001m, 0.65917m, 10),
            new Listing(106, "USD/CHF", "CHF", 10000, 0.00001m, 0.90145m, 16),
            new Listing(201, "UK 100", "GBP", 1, 0.5m, 7702.5m, 2),
            new Listing(202, "US 30", "USD", 1, 1m, 38851m, 3),
            new Listing(301, "XAU/USD", "USD", 1, 0.01m, 2325.40m, 30),
        };

        private static readonly object s_lock = new object();
        private static readonly Dictionary<string, Account> s_accounts = new Dictionary<string, Account>();
        private static readonly List<Session> s_sessions = new List<Session>();
        private static readonly Random s_random = new Random();
        private static Timer s_timer;

        /// <summary>A session on the user's account; the first login of a name opens the account.</summary>
        public static ISession Open(string _username)
        {
            lock (s_lock)
            {
                Account account;
                if (!s_accounts.TryGetValue(_username, out account))
                    s_accounts[_username] = account = new Account(1001 + s_accounts.Count);
                Session session = new Session(_username, account);
                s_sessions.Add(session);
                if (s_timer == null)
                    s_timer = new Timer(_ => Step(), null, StepMilliseconds, StepMilliseconds);
                return session;
            }
        }

        public static void Close(Session _session)
        {
            lock (s_lock)
            {
                s_sessions.Remove(_session);
                if (s_sessions.Count == 0 && s_timer != null)
                {
                    s_timer.Dispose();
                    s_timer = null;
                }
            }
        }

        /// <summary>Does the work under the exchange's lock, then raises the events it queued.</summary>
        public static void Run(Action<List<Action>> _work)
        {
            List<Action> events = new List<Action>();
            lock (s_lock)
                _work(events);
            foreach (Action e in events)
                e();
        }

        /// <summary>The instruments whose names hold the query, after the offset id, by id, one page.</summary>
        public static List<Instrument> Search(string _query, long _offset, out bool _more)
        {
            List<Instrument> found = s_listings.Select(_l => _l.Instrument)
                .Where(_i => _i.Id > _offset && _i.Name.IndexOf(_query ?? "", StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderBy(_i => _i.Id).ToList();
            _more = found.Count > PageSize;
            return found.Take(PageSize).ToList();
        }

        public static bool IsListed(long _id) { return Find(_id) != null; }

        public static Quote QuoteOf(long _id)
        {
            lock (s_lock)
            {
                Listing l = Find(_id);
                return new Quote(_id, l.Bid, l.BidQuantity, l.Ask, l.AskQuantity);
            }
        }

        private static Listing Find(long _id) { return s_listings.FirstOrDefault(_l => _l.Instrument.Id == _id); }

        /// <summary>Each listing's price moves; the sessions report it and fill what it crosses.</summary>
        private static void Step()
        {
            List<Action> events = new List<Action>();
            lock (s_lock)
            {
                foreach (Listing l in s_listings)
                {
                    l.Bid = Math.Max(l.Instrument.TickSize, l.Bid + l.Instrument.TickSize * s_random.Next(-3, 4));
                    l.BidQuantity = s_random.Next(1, 50);
                    l.AskQuantity = s_random.Next(1, 50);
                    Quote quote = QuoteOf(l.Instrument.Id);
                    foreach (Session s in s_sessions.ToArray())
                        s.OnPriceMoved(quote, events);
                }
            }
            foreach (Action e in events)
            {
                try { e(); }
                catch (Exception ex) { Trace.TraceWarning("exchange event: {0}", ex.Message); }
            }
        }

        /// <summary>An amount in the currency given, in the account's currency at the current mid price, in cents.</summary>
        private static decimal ToAccount(decimal _amount, string _currency)
        {
            Listing direct = s_listings.FirstOrDefault(_l => _l.Instrument.Name == _currency + "/" + AccountCurrency);
            Listing inverse = s_listings.FirstOrDefault(_l => _l.Instrument.Name == AccountCurrency + "/" + _currency);
            decimal amount = direct != null ? _amount * direct.Mid : inverse != null ? _amount / inverse.Mid : _amount;
            return Math.Round(amount, 2);
        }

        /// <summary>A trading account: its balance and its open quantity of each instrument.</summary>
        internal sealed class Account
        {
            private sealed class Holding { public decimal Quantity, AveragePrice, Realised; }

            private readonly long m_id;
            private readonly Dictionary<long, Holding> m_holdings = new Dictionary<long, Holding>();
            private decimal m_balance = OpeningBalance;

            public Account(long _id) { m_id = _id; }

            /// <summary>
            /// Books a fill (negative for a sell). The part of it that closes the position realises
            /// its profit into the balance; a fill past flat opens the other side at its price. A
            /// position's profits are in its instrument's currency, the balance in the account's.
            /// </summary>
            public PositionState Book(long _instrument, decimal _qty, decimal _price)
            {
                Holding h;
                if (!m_holdings.TryGetValue(_instrument, out h))
                    m_holdings[_instrument] = h = new Holding();
                Instrument i = Find(_instrument).Instrument;
                decimal q = h.Quantity, next = q + _qty;
                if (q != 0 && Math.Sign(q) != Math.Sign(_qty))
                {
                    decimal profit = Math.Min(Math.Abs(q), Math.Abs(_qty)) * Math.Sign(q) * (_price - h.AveragePrice) * i.ContractSize;
                    h.Realised += profit;
                    m_balance += ToAccount(profit, i.Currency);
                    if (next == 0)
                        h.AveragePrice = 0;
                    else if (Math.Sign(next) != Math.Sign(q))
                        h.AveragePrice = _price;
                }
                else
                    h.AveragePrice = (h.AveragePrice * Math.Abs(q) + _price * Math.Abs(_qty)) / Math.Abs(next);
                h.Quantity = next;
                return StateOf(_instrument, h);
            }

            public List<PositionState> OpenPositions()
            {
                return m_holdings.Where(_h => _h.Value.Quantity != 0).Select(_h => StateOf(_h.Key, _h.Value)).ToList();
            }

            /// <summary>Open profits at the prices a close would get; margin is a share of each position's value.</summary>
            public AccountState State()
            {
                decimal unrealised = 0, margin = 0;
                foreach (KeyValuePair<long, Holding> h in m_holdings)
                {
                    Listing l = Find(h.Key);
                    unrealised += ToAccount(Unrealised(l, h.Value), l.Instrument.Currency);
                    margin += ToAccount(Math.Abs(h.Value.Quantity) * l.Instrument.ContractSize * l.Mid * MarginRate, l.Instrument.Currency);
                }
                return new AccountState(m_id, AccountCurrency, m_balance, unrealised, margin);
            }

            private PositionState StateOf(long _instrument, Holding _h)
            {
                return new PositionState(m_id, _instrument, _h.Quantity, _h.AveragePrice, _h.Realised, Unrealised(Find(_instrument), _h));
            }

            private static decimal Unrealised(Listing _l, Holding _h)
            {
                decimal close = _h.Quantity > 0 ? _l.Bid : _l.Ask;
                return _h.Quantity * (close - _h.AveragePrice) * _l.Instrument.ContractSize;
            }
        }
    }
}
