// Stand-in for the broker's .NET API (Com.Lmax.Api), which no registry serves. Only the members
// that 009 and 054 call. The broker's servers can't be reached from here, so LmaxApi.Login opens a
// session on an exchange kept in this process (Exchange.cs): an instrument catalogue searched page by
// page, one account per user name with its balance, prices that move on a timer, and order matching.
// Market orders, and limit or stop orders that the price crosses, are filled; each fill is reported
// as an execution, then as the position and the account state that follow from it.
using System;
using System.Collections.Generic;
using Com.Lmax.Api.Order;

namespace Com.Lmax.Api
{
    public enum ProductType { CFD_LIVE, CFD_DEMO }

    public enum TimeInForce { FillOrKill, ImmediateOrCancel, GoodForDay, GoodTilCancelled }

    public delegate void OnLogin(ISession session);
    public delegate void OnSuccess();
    public delegate void OnFailure(FailureResponse failureResponse);
    public delegate void OnInstructionResponse(string instructionId);
    public delegate void OnOrderEvent(Com.Lmax.Api.Order.Order order);
    public delegate void OnExecutionEvent(Execution execution);
    public delegate void OnPositionEvent(PositionState position);
    public delegate void OnAccountStateEvent(AccountState accountState);
    public delegate void OnQuoteEvent(Quote quote);
    public delegate void OnSearchResponse(List<Com.Lmax.Api.Reference.Instrument> instruments, bool hasMoreResults);

    public sealed class SearchRequest
    {
        public SearchRequest(string query, long offsetInstrumentId) { Query = query; OffsetInstrumentId = offsetInstrumentId; }
        public string Query { get; private set; }
        public long OffsetInstrumentId { get; private set; }
    }

    public sealed class FailureResponse
    {
        public FailureResponse(bool isSystemFailure, string message) { IsSystemFailure = isSystemFailure; Message = message; }
        public bool IsSystemFailure { get; private set; }
        public string Message { get; private set; }
        public override string ToString() { return Message; }
    }

    public sealed class LoginRequest
    {
        public LoginRequest(string username, string password, ProductType productType)
        {
            Username = username; Password = password; ProductType = productType;
        }
        public string Username { get; private set; }
        public string Password { get; private set; }
        public ProductType ProductType { get; private set; }
    }

    /// <summary>An account's money after a fill or on request, in the account's currency.</summary>
    public sealed class AccountState
    {
        public AccountState(long accountId, string currency, decimal balance, decimal unrealisedProfitAndLoss, decimal margin)
        {
            AccountId = accountId; Currency = currency; Balance = balance; UnrealisedProfitAndLoss = unrealisedProfitAndLoss; Margin = margin;
        }
        public long AccountId { get; private set; }
        public string Currency { get; private set; }
        public decimal Balance { get; private set; }
        public decimal UnrealisedProfitAndLoss { get; private set; }
        public decimal Margin { get; private set; }
        public decimal AvailableFunds { get { return Balance + UnrealisedProfitAndLoss - Margin; } }
    }

    /// <summary>An account's open quantity of one instrument (negative when short); profits in the instrument's currency.</summary>
    public sealed class PositionState
    {
        public PositionState(long accountId, long instrumentId, decimal openQuantity, decimal averagePrice, decimal realisedProfitAndLoss, decimal unrealisedProfitAndLoss)
        {
            AccountId = accountId; InstrumentId = instrumentId; OpenQuantity = openQuantity; AveragePrice = averagePrice;
            RealisedProfitAndLoss = realisedProfitAndLoss; UnrealisedProfitAndLoss = unrealisedProfitAndLoss;
        }
        public long AccountId { get; private set; }
        public long InstrumentId { get; private set; }
        public decimal OpenQuantity { get; private set; }
        public decimal AveragePrice { get; private set; }
        public decimal RealisedProfitAndLoss { get; private set; }
        public decimal UnrealisedProfitAndLoss { get; private set; }
    }

    /// <summary>The best bid and ask of an instrument and the quantities offered there.</summary>
    public sealed class Quote
    {
        public Quote(long instrumentId, decimal bid, decimal bidQuantity, decimal ask, decimal askQuantity)
        {
            InstrumentId = instrumentId; Bid = bid; BidQuantity = bidQuantity; Ask = ask; AskQuantity = askQuantity;
        }
        public long InstrumentId { get; private set; }
        public decimal Bid { get; private set; }
        public decimal BidQuantity { get; private set; }
        public decimal Ask { get; private set; }
        public decimal AskQuantity { get; private set; }
    }

    public sealed class LmaxApi
    {
        private readonly string m_url;
        public LmaxApi(string url) { m_url = url; }

        /// <summary>Any user name opens a session on its account; the first login of a name opens the account.</summary>
        public void Login(LoginRequest request, OnLogin onLogin, OnFailure onFailure)
        {
            // Only emptiness is checked here: any non-empty password logs in and the url is never
            // contacted, whereas the broker's API sends the login to its servers at that url and
            // reports a failure for wrong credentials.
            if (string.IsNullOrEmpty(m_url) || string.IsNullOrEmpty(request.Username) || string.IsNullOrEmpty(request.Password))
            {
                onFailure(new FailureResponse(false, "url, user name and password are required"));
                return;
            }
            onLogin(Exchange.Open(request.Username));
        }
    }

    /// <summary>
    /// This interface has no Start or Stop, so callbacks and events arrive without the caller
    /// running the session. In the broker's API they are delivered only while Start runs the
    /// session's event loop on the calling thread.
    /// </summary>
    public interface ISession
    {
        string Username { get; }
        event OnOrderEvent OrderChanged;
        event OnExecutionEvent ExecutionReported;
        event OnPositionEvent PositionReported;
        event OnAccountStateEvent AccountStateReported;
        event OnQuoteEvent QuoteReceived;
        void PlaceLimitOrder(LimitOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure);
        void PlaceMarketOrder(MarketOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure);
        void PlaceStopOrder(StopOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure);
        void CancelOrder(CancelOrderRequest request, OnInstructionResponse onSuccess, OnFailure onFailure);
        void Logout(OnSuccess onSuccess, OnFailure onFailure);
        void SearchInstruments(SearchRequest request, OnSearchResponse onResponse, OnFailure onFailure);
        /// <summary>Reports the account state and every open position.</summary>
        void RequestAccountState(OnSuccess onSuccess, OnFailure onFailure);
        /// <summary>Reports the instrument's current quote, then each change of it.</summary>
        void SubscribeQuotes(long instrumentId, OnSuccess onSuccess, OnFailure onFailure);
        void UnsubscribeQuotes(long instrumentId, OnSuccess onSuccess, OnFailure onFailure);
    }

    sealed class Session : ISession
    {
        private readonly Exchange.Account m_account;
        private readonly Dictionary<string, Com.Lmax.Api.Order.Order> m_working = new Dictionary<string, Com.Lmax.Api.Order.Order>();
        private readonly HashSet<long> m_quotes = new HashSet<long>();
        private bool m_logged_out;

        public Session(string username, Exchange.Account account) { Username = username; m_account = account; }
        public string Username { get; private set; }
        public event OnOrderEvent OrderChanged;
        public event OnExecutionEvent ExecutionReported;
        public event OnPositionEvent PositionReported;
        public event OnAccountStateEvent AccountStateReported;
        public event OnQuoteEvent QuoteReceived;

        public void PlaceLimitOrder(LimitOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            Place(spec.InstructionId, spec.InstrumentId, spec.Quantity, spec.Price, null, spec.TimeInForce, onSuccess, onFailure);
        }
        public void PlaceMarketOrder(MarketOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            Place(spec.InstructionId, spec.InstrumentId, spec.Quantity, null, null, spec.TimeInForce, onSuccess, onFailure);
        }
        public void PlaceStopOrder(StopOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            Place(spec.InstructionId, spec.InstrumentId, spec.Quantity, null, spec.StopPrice, spec.TimeInForce, onSuccess, onFailure);
        }

        /// <summary>
        /// The order is accepted, then matched at once: a market order fills, a limit or stop order
        /// fills if the price crosses it and otherwise works until the price does, unless it is
        /// immediate-or-cancel or fill-or-kill.
        /// </summary>
        private void Place(string id, long instrument, decimal qty, decimal? limit, decimal? stop, TimeInForce tif, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            Exchange.Run(events =>
            {
                string error = m_logged_out ? "session is logged out"
                    : qty == 0 || m_working.ContainsKey(id) ? "invalid order " + id
                    : !Exchange.IsListed(instrument) ? "unknown instrument " + instrument : null;
                if (error != null)
                {
                    events.Add(() => onFailure(new FailureResponse(false, error)));
                    return;
                }
                Com.Lmax.Api.Order.Order order = new Com.Lmax.Api.Order.Order(id, instrument, qty, 0, 0, limit, stop);
                m_working[id] = order;
                events.Add(() => onSuccess(id));
                Report(order, events);
                if (!Match(order, events) && limit.HasValue && (tif == TimeInForce.ImmediateOrCancel || tif == TimeInForce.FillOrKill))
                    Cancel(order, events);
            });
        }

        public void CancelOrder(CancelOrderRequest request, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            Exchange.Run(events =>
            {
                Com.Lmax.Api.Order.Order order;
                if (m_logged_out || !m_working.TryGetValue(request.OriginalInstructionId, out order) || order.InstrumentId != request.InstrumentId)
                {
                    events.Add(() => onFailure(new FailureResponse(false, "unknown order " + request.OriginalInstructionId)));
                    return;
                }
                events.Add(() => onSuccess(request.InstructionId));
                Cancel(order, events);
            });
        }

        public void SearchInstruments(SearchRequest request, OnSearchResponse onResponse, OnFailure onFailure)
        {
            bool more = false;
            List<Com.Lmax.Api.Reference.Instrument> page = m_logged_out ? null : Exchange.Search(request.Query, request.OffsetInstrumentId, out more);
            if (page == null)
                onFailure(new FailureResponse(true, "session is logged out"));
            else
                onResponse(page, more);
        }

        public void RequestAccountState(OnSuccess onSuccess, OnFailure onFailure)
        {
            Exchange.Run(events =>
            {
                if (m_logged_out)
                {
                    events.Add(() => onFailure(new FailureResponse(true, "session is logged out")));
                    return;
                }
                foreach (PositionState position in m_account.OpenPositions())
                    events.Add(() => Raise(PositionReported, position));
                AccountState state = m_account.State();
                events.Add(() => Raise(AccountStateReported, state));
                events.Add(() => onSuccess());
            });
        }

        public void SubscribeQuotes(long instrumentId, OnSuccess onSuccess, OnFailure onFailure)
        {
            Exchange.Run(events =>
            {
                if (m_logged_out || !Exchange.IsListed(instrumentId))
                {
                    events.Add(() => onFailure(new FailureResponse(false, "unknown instrument " + instrumentId)));
                    return;
                }
                m_quotes.Add(instrumentId);
                Quote quote = Exchange.QuoteOf(instrumentId);
                events.Add(() => onSuccess());
                events.Add(() => Raise(QuoteReceived, quote));
            });
        }

        public void UnsubscribeQuotes(long instrumentId, OnSuccess onSuccess, OnFailure onFailure)
        {
            Exchange.Run(events =>
            {
                m_quotes.Remove(instrumentId);
                events.Add(() => onSuccess());
            });
        }

        public void Logout(OnSuccess onSuccess, OnFailure onFailure)
        {
            Exchange.Run(events =>
            {
                m_logged_out = true;
                m_working.Clear();
                m_quotes.Clear();
                Exchange.Close(this);
                events.Add(() => onSuccess());
            });
        }

        /// <summary>Called by the exchange, under its lock, when the price of an instrument moved.</summary>
        internal void OnPriceMoved(Quote quote, List<Action> events)
        {
            if (m_quotes.Contains(quote.InstrumentId))
                events.Add(() => Raise(QuoteReceived, quote));
            foreach (Com.Lmax.Api.Order.Order order in new List<Com.Lmax.Api.Order.Order>(m_working.Values))
                if (order.InstrumentId == quote.InstrumentId)
                    Match(order, events);
        }

        /// <summary>Fills the order at the market when it is a market order or the price crosses it.</summary>
        private bool Match(Com.Lmax.Api.Order.Order o, List<Action> events)
        {
            Quote quote = Exchange.QuoteOf(o.InstrumentId);
            bool buy = o.Quantity > 0;
            decimal price = buy ? quote.Ask : quote.Bid;
            bool fill = o.StopPrice.HasValue ? (buy ? price >= o.StopPrice.Value : price <= o.StopPrice.Value)
                : !o.LimitPrice.HasValue || (buy ? price <= o.LimitPrice.Value : price >= o.LimitPrice.Value);
            if (!fill)
                return false;
            // The whole remaining quantity fills at the one touch price, whatever BidQuantity or
            // AskQuantity the quote shows, so this stub never reports a partial fill, which the
            // broker's market can.
            decimal qty = o.Quantity - o.FilledQuantity;
            m_working.Remove(o.InstructionId);
            Com.Lmax.Api.Order.Order filled = new Com.Lmax.Api.Order.Order(o.InstructionId, o.InstrumentId, o.Quantity, o.Quantity, 0, o.LimitPrice, o.StopPrice);
            Execution execution = new Execution(filled, price, qty);
            PositionState position = m_account.Book(o.InstrumentId, qty, price);
            AccountState state = m_account.State();
            events.Add(() => Raise(ExecutionReported, execution));
            events.Add(() => Raise(PositionReported, position));
            events.Add(() => Raise(AccountStateReported, state));
            return true;
        }

        private void Cancel(Com.Lmax.Api.Order.Order o, List<Action> events)
        {
            m_working.Remove(o.InstructionId);
            Report(new Com.Lmax.Api.Order.Order(o.InstructionId, o.InstrumentId, o.Quantity, o.FilledQuantity, o.Quantity - o.FilledQuantity, o.LimitPrice, o.StopPrice), events);
        }

        private void Report(Com.Lmax.Api.Order.Order order, List<Action> events)
        {
            events.Add(() => Raise(OrderChanged, order));
        }

        private void Raise(OnOrderEvent h, Com.Lmax.Api.Order.Order v) { if (h != null) h(v); }
        private void Raise(OnExecutionEvent h, Execution v) { if (h != null) h(v); }
        private void Raise(OnPositionEvent h, PositionState v) { if (h != null) h(v); }
        private void Raise(OnAccountStateEvent h, AccountState v) { if (h != null) h(v); }
        private void Raise(OnQuoteEvent h, Quote v) { if (h != null) h(v); }
    }
}

namespace Com.Lmax.Api.Order
{
    public sealed class LimitOrderSpecification
    {
        public LimitOrderSpecification(string instructionId, long instrumentId, decimal price, decimal quantity, TimeInForce timeInForce)
        { InstructionId = instructionId; InstrumentId = instrumentId; Price = price; Quantity = quantity; TimeInForce = timeInForce; }
        public string InstructionId { get; private set; }
        public long InstrumentId { get; private set; }
        public decimal Price { get; private set; }
        public decimal Quantity { get; private set; }
        public TimeInForce TimeInForce { get; private set; }
    }

    public sealed class MarketOrderSpecification
    {
        public MarketOrderSpecification(string instructionId, long instrumentId, decimal quantity, TimeInForce timeInForce)
        { InstructionId = instructionId; InstrumentId = instrumentId; Quantity = quantity; TimeInForce = timeInForce; }
        public string InstructionId { get; private set; }
        public long InstrumentId { get; private set; }
        public decimal Quantity { get; private set; }
        public TimeInForce TimeInForce { get; private set; }
    }

    public sealed class StopOrderSpecification
    {
        public StopOrderSpecification(string instructionId, long instrumentId, decimal stopPrice, decimal quantity, TimeInForce timeInForce)
        { InstructionId = instructionId; InstrumentId = instrumentId; StopPrice = stopPrice; Quantity = quantity; TimeInForce = timeInForce; }
        public string InstructionId { get; private set; }
        public long InstrumentId { get; private set; }
        public decimal StopPrice { get; private set; }
        public decimal Quantity { get; private set; }
        public TimeInForce TimeInForce { get; private set; }
    }

    public sealed class CancelOrderRequest
    {
        public CancelOrderRequest(string instructionId, long instrumentId, string originalInstructionId)
        { InstructionId = instructionId; InstrumentId = instrumentId; OriginalInstructionId = originalInstructionId; }
        public string InstructionId { get; private set; }
        public long InstrumentId { get; private set; }
        public string OriginalInstructionId { get; private set; }
    }

    /// <summary>An order state the session reports through OrderChanged; quantities are negative for sells.</summary>
    public sealed class Order
    {
        public Order(string instructionId, long instrumentId, decimal quantity, decimal filledQuantity, decimal cancelledQuantity, decimal? limitPrice, decimal? stopPrice)
        {
            InstructionId = instructionId; InstrumentId = instrumentId; Quantity = quantity;
            FilledQuantity = filledQuantity; CancelledQuantity = cancelledQuantity; LimitPrice = limitPrice; StopPrice = stopPrice;
        }
        public string InstructionId { get; private set; }
        public long InstrumentId { get; private set; }
        public decimal Quantity { get; private set; }
        public decimal FilledQuantity { get; private set; }
        public decimal CancelledQuantity { get; private set; }
        public decimal? LimitPrice { get; private set; }
        public decimal? StopPrice { get; private set; }
    }

    /// <summary>A fill: the order as it stands after it, and the price and quantity filled.</summary>
    public sealed class Execution
    {
        public Execution(Order order, decimal price, decimal quantity) { Order = order; Price = price; Quantity = quantity; }
        public Order Order { get; private set; }
        public decimal Price { get; private set; }
        public decimal Quantity { get; private set; }
    }
}

namespace Com.Lmax.Api.Reference
{
    /// <summary>A tradable instrument as the broker lists it.</summary>
    public sealed class Instrument
    {
        public Instrument(long id, string name, string currency, decimal contractSize, decimal tickSize)
        { Id = id; Name = name; Currency = currency; ContractSize = contractSize; TickSize = tickSize; }
        public long Id { get; private set; }
        public string Name { get; private set; }
        public string Currency { get; private set; }
        public decimal ContractSize { get; private set; }
        public decimal TickSize { get; private set; }
    }
}
