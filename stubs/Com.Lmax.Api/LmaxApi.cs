// Stand-in for the broker's .NET API (Com.Lmax.Api), which no registry serves. Only the members
// that 009 and 054 call. The broker's servers can't be reached from here, so LmaxApi.Login opens an
// in-process session: it accepts orders and cancels and reports them back through OrderChanged as
// the broker would, but it has no market, so orders stay working until cancelled, and no instrument
// catalogue, so searches find nothing.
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

    public sealed class LmaxApi
    {
        private readonly string m_url;
        public LmaxApi(string url) { m_url = url; }

        public void Login(LoginRequest request, OnLogin onLogin, OnFailure onFailure)
        {
            if (string.IsNullOrEmpty(m_url) || string.IsNullOrEmpty(request.Username))
            {
                onFailure(new FailureResponse(false, "url and user name are required"));
                return;
            }
            onLogin(new Session(request.Username));
        }
    }

    public interface ISession
    {
        string Username { get; }
        event OnOrderEvent OrderChanged;
        void PlaceLimitOrder(LimitOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure);
        void PlaceMarketOrder(MarketOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure);
        void PlaceStopOrder(StopOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure);
        void CancelOrder(CancelOrderRequest request, OnInstructionResponse onSuccess, OnFailure onFailure);
        void Logout(OnSuccess onSuccess, OnFailure onFailure);
        void SearchInstruments(SearchRequest request, OnSearchResponse onResponse, OnFailure onFailure);
    }

    sealed class Session : ISession
    {
        private readonly Dictionary<string, Com.Lmax.Api.Order.Order> m_working = new Dictionary<string, Com.Lmax.Api.Order.Order>();
        private bool m_logged_out;

        public Session(string username) { Username = username; }
        public string Username { get; private set; }
        public event OnOrderEvent OrderChanged;

        public void PlaceLimitOrder(LimitOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            Place(spec.InstructionId, spec.InstrumentId, spec.Quantity, spec.Price, null, onSuccess, onFailure);
        }
        public void PlaceMarketOrder(MarketOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            Place(spec.InstructionId, spec.InstrumentId, spec.Quantity, null, null, onSuccess, onFailure);
        }
        public void PlaceStopOrder(StopOrderSpecification spec, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            Place(spec.InstructionId, spec.InstrumentId, spec.Quantity, null, spec.StopPrice, onSuccess, onFailure);
        }

        private void Place(string id, long instrument, decimal qty, decimal? limit, decimal? stop, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            if (m_logged_out) { onFailure(new FailureResponse(true, "session is logged out")); return; }
            if (qty == 0 || m_working.ContainsKey(id)) { onFailure(new FailureResponse(false, "invalid order " + id)); return; }
            Com.Lmax.Api.Order.Order order = new Com.Lmax.Api.Order.Order(id, instrument, qty, 0, 0, limit, stop);
            m_working[id] = order;
            onSuccess(id);
            if (OrderChanged != null) OrderChanged(order);
        }

        public void CancelOrder(CancelOrderRequest request, OnInstructionResponse onSuccess, OnFailure onFailure)
        {
            Com.Lmax.Api.Order.Order order;
            if (m_logged_out || !m_working.TryGetValue(request.OriginalInstructionId, out order) || order.InstrumentId != request.InstrumentId)
            {
                onFailure(new FailureResponse(false, "unknown order " + request.OriginalInstructionId));
                return;
            }
            m_working.Remove(request.OriginalInstructionId);
            onSuccess(request.InstructionId);
            if (OrderChanged != null)
                OrderChanged(new Com.Lmax.Api.Order.Order(order.InstructionId, order.InstrumentId, order.Quantity, order.FilledQuantity, order.Quantity - order.FilledQuantity, order.LimitPrice, order.StopPrice));
        }

        /// <summary>No broker catalogue here: every search finds nothing.</summary>
        public void SearchInstruments(SearchRequest request, OnSearchResponse onResponse, OnFailure onFailure)
        {
            if (m_logged_out) { onFailure(new FailureResponse(true, "session is logged out")); return; }
            onResponse(new List<Com.Lmax.Api.Reference.Instrument>(), false);
        }

        public void Logout(OnSuccess onSuccess, OnFailure onFailure)
        {
            m_logged_out = true;
            m_working.Clear();
            onSuccess();
        }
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

    /// <summary>An order state the session reports through OrderChanged.</summary>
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
