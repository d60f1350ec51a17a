/*
 * Runs the server side of a broker connection over the LMAX API: one reference-counted core per
 * login holds a Connector, a Symbology and the trading state, and relays the session's order,
 * execution, position, account and quote events to them through ICore. Login goes through
 * Connector, which opens the session and hands it to the core so its events are relayed, then
 * loads the instrument list page by page and asks for the account state. Symbology turns each
 * quote into a bid and an ask tick for real-time subscribers, with one broker subscription per
 * instrument. The TradingItems subclasses turn position, account and order events into keyed items
 * that raise Added, Changed and Deleted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Com.Lmax.Api;
using LMAX.Common;

namespace LMAX.Server
{
	/// <summary>
	/// What the server's parts share of one login: the broker session, its events and the
	/// instruments.
	/// </summary>
	interface ICore
	{
		/// <summary>The logged-in broker session; throws LMAXException when there is none.</summary>
		ISession Session { get; }
		ISymbology Symbology { get; }
		/// <summary>
		/// The relayed session events; subscribers attached here stay attached when the session is
		/// replaced, since the core moves its own handlers from the old session to the new one.
		/// </summary>
		event OnOrderEvent OrderChanged;
		event OnExecutionEvent ExecutionReported;
		event OnPositionEvent PositionReported;
		event OnAccountStateEvent AccountStateReported;
		event OnQuoteEvent QuoteReceived;
	}

	static class Utils
	{
		/// <summary>
		/// Seeded with the current time in ticks and raised atomically, so concurrent requests in
		/// one process never get the same id.
		/// </summary>
		private static long s_request_id = DateTime.UtcNow.Ticks;

		/// <summary>A new instruction id for each request to the broker.</summary>
		public static string RequestIDGenStr
		{
			get { return System.Threading.Interlocked.Increment(ref s_request_id).ToString(); }
		}

		/// <summary>A broker failure becomes an LMAXException thrown to the caller of the request.</summary>
		public static OnFailure FailureCallback(string _what)
		{
			// The returned delegate throws from inside the broker's failure callback, so the
			// message names the request in _what, e.g. "login of <user>: <broker message>".
			return failure => { throw new LMAXException(_what + ": " + failure.Message); };
		}
	}

	/// <summary>
	/// One server core per login, reference counted; the static Instance serves the default login.
	/// </summary>
	sealed class ServerCoreImplSingleton
	{
		private static readonly ServerCoreImplSingleton s_instance = new ServerCoreImplSingleton();
		public static ServerCoreImplSingleton Instance { get { return s_instance; } }

		private int m_refs;
		private ServerCoreImpl m_impl;

		/// <summary>
		/// Runs before the singleton's instance is built, so the shared ServerSide flag is set
		/// before any core exists.
		/// </summary>
		static ServerCoreImplSingleton() { LMAX.Common.ServerSide.Value = true; }

		/// <summary>Null for the default server, which uses the stored "Feed" parameters.</summary>
		public LoginParams Params { get; set; }

		/// <summary>
		/// Each AddRef needs a matching Release; the core is kept until the count drops back to
		/// zero.
		/// </summary>
		public void AddRef() { lock (this) ++m_refs; }

		/// <summary>True when the last reference is gone and the core is closed.</summary>
		public bool Release()
		{
			lock (this)
			{
				// A count that reaches zero, or goes below it through an extra Release, disposes
				// the core; a later read of Impl builds a fresh one.
				if (--m_refs > 0)
					return false;
				if (m_impl != null)
					m_impl.Dispose();
				m_impl = null;
				return true;
			}
		}

		public ServerCoreImpl Impl
		{
			// Built lazily on first read under the same lock as Release, so a reader never sees a
			// core that Release is disposing.
			get { lock (this) return m_impl ?? (m_impl = new ServerCoreImpl(this)); }
		}

		public sealed class ServerCoreImpl : ICore, IDisposable
		{
			private readonly ServerCoreImplSingleton m_owner;
			private readonly Connector m_connector;
			private readonly Trading m_trading;
			private readonly Symbology m_symbology;
			private ISession m_session;

			public ServerCoreImpl(ServerCoreImplSingleton _owner)
			{
				m_owner = _owner;
				// The parts get the core before its session exists; Symbology hooks its quote
				// handler to the core's QuoteReceived event, which does not depend on a session.
				m_connector = new Connector(this);
				m_symbology = new Symbology(this);
				m_trading = new Trading(this);
			}

			public IConnector Connection { get { return m_connector; } }
			public ITrading Trading { get { return m_trading; } }
			public ITradingData TradingData { get { return m_trading; } }
			public ISymbology Symbology { get { return m_symbology; } }

			/// <summary>
			/// When no login is set on the owner, the stored "Feed" parameters are loaded again on
			/// each read.
			/// </summary>
			public LoginParams Params { get { return m_owner.Params ?? ParamsStorage.Load("Feed"); } }

			public ISession Session
			{
				get
				{
					if (m_session == null)
						throw new LMAXException("not logged in");
					return m_session;
				}
				// Moves the core's relay handlers from the old session to the new one; setting
				// null only detaches, which is how Logout leaves the core with no session.
				internal set
				{
					if (m_session != null)
					{
						m_session.OrderChanged -= OnOrderChanged;
						m_session.ExecutionReported -= OnExecution;
						m_session.PositionReported -= OnPosition;
						m_session.AccountStateReported -= OnAccountState;
						m_session.QuoteReceived -= OnQuote;
					}
					m_session = value;
					if (m_session != null)
					{
						m_session.OrderChanged += OnOrderChanged;
						m_session.ExecutionReported += OnExecution;
						m_session.PositionReported += OnPosition;
						m_session.AccountStateReported += OnAccountState;
						m_session.QuoteReceived += OnQuote;
					}
				}
			}

			public event OnOrderEvent OrderChanged;
			public event OnExecutionEvent ExecutionReported;
			public event OnPositionEvent PositionReported;
			public event OnAccountStateEvent AccountStateReported;
			public event OnQuoteEvent QuoteReceived;

			/// <summary>Reads the broker's instrument list, page by page, into the symbology.</summary>
			internal void LoadInstruments()
			{
				bool more = true;
				// The id of the last instrument read, passed as the offset of the next page
				// request.
				long offset = 0;
				while (more)
				{
					// Cleared before each request, so the loop ends unless the page callback runs
					// and reports more.
					more = false;
					Session.SearchInstruments(new SearchRequest("", offset), (instruments, has_more) =>
					{
						foreach (Com.Lmax.Api.Reference.Instrument i in instruments)
						{
							m_symbology.Add(new LMAX.Common.Instrument { MyID = i.Id, Name = i.Name, Description = i.Name, Currency = i.Currency, LotSize = i.ContractSize, TickSize = i.TickSize });
							offset = i.Id;
						}
						// A page that claims more but holds no instruments also ends the loop,
						// since the offset would not move and the same page would be asked for
						// forever.
						more = has_more && instruments.Count > 0;
					}, Utils.FailureCallback("instrument list"));
				}
			}

			private void OnOrderChanged(Com.Lmax.Api.Order.Order _order)
			{
				// Copies the handler list first, so a subscriber leaving between the null check
				// and the call cannot make the call fail; the other relays do the same.
				OnOrderEvent h = OrderChanged;
				if (h != null) h(_order);
			}

			private void OnExecution(Com.Lmax.Api.Order.Execution _execution)
			{
				OnExecutionEvent h = ExecutionReported;
				if (h != null) h(_execution);
			}

			private void OnPosition(PositionState _position)
			{
				OnPositionEvent h = PositionReported;
				if (h != null) h(_position);
			}

			private void OnAccountState(AccountState _state)
			{
				OnAccountStateEvent h = AccountStateReported;
				if (h != null) h(_state);
			}

			private void OnQuote(Quote _quote)
			{
				OnQuoteEvent h = QuoteReceived;
				if (h != null) h(_quote);
			}

			public void Dispose()
			{
				// Logging out before disposing the trading state detaches the core from the broker
				// session, so no further events reach the disposed items.
				m_connector.Terminate();
				m_trading.Dispose();
			}
		}
	}

	sealed class Connector : LMAX.Common.Utils.MarshalByRefObjectInfiniteLifeTime, IConnector
	{
		private readonly ServerCoreImplSingleton.ServerCoreImpl m_core;
		private ConnectionState m_state = ConnectionState.LoggedOut;
		private string m_user;

		public Connector(ServerCoreImplSingleton.ServerCoreImpl _core) { m_core = _core; }

		public event ConnectionStateChangedHandler ConnectionStateChanged;

		public ConnectionState State { get { return m_state; } }
		public bool IsLoggedIn { get { return m_state == ConnectionState.LoggedIn; } }
		public string LoggedInUserName { get { return IsLoggedIn ? m_user : null; } }

		public void Login(LoginParams _params)
		{
			// Incomplete parameters are refused before the state moves to LoggingIn, so no state
			// event is raised for them.
			if (_params == null || !_params.IsFull)
				throw new LMAXException("login parameters are not complete");
			lock (this)
			{
				SetState(ConnectionState.LoggingIn);
				try
				{
					new LmaxApi(_params.Url).Login(new LoginRequest(_params.UserName, _params.Password, _params.ProductType),
						session => { m_core.Session = session; m_user = _params.UserName; },
						Utils.FailureCallback("login of " + _params.UserName));
					// The session must already be set by the login callback here, because Session
					// throws LMAXException when it is missing.
					m_core.LoadInstruments();
					m_core.Session.RequestAccountState(() => { }, Utils.FailureCallback("account state of " + _params.UserName));
				}
				catch
				{
					// Any failure, whether login, instrument loading or account state, leaves the
					// state LoggedOut and passes the exception on to the caller.
					SetState(ConnectionState.LoggedOut);
					throw;
				}
				SetState(ConnectionState.LoggedIn);
			}
		}

		public void AccureLogin()
		{
			// Uses the core's parameters, which are the stored "Feed" ones when none were set on
			// the singleton.
			if (!IsLoggedIn)
				Login(m_core.Params);
		}

		public void Logout()
		{
			lock (this)
			{
				if (!IsLoggedIn)
					return;
				// A broker failure to log out is only traced; the session is cleared and the state
				// set to LoggedOut regardless.
				m_core.Session.Logout(() => { }, failure => Trace.TraceWarning("logout: {0}", failure.Message));
				m_core.Session = null;
				SetState(ConnectionState.LoggedOut);
			}
		}

		internal void Terminate()
		{
			Logout();
			// Raised even when already logged out: from LoggedOut the only event is LoggedOut to
			// Terminating.
			SetState(ConnectionState.Terminating);
		}

		private void SetState(ConnectionState _state)
		{
			ConnectionState old = m_state;
			m_state = _state;
			ConnectionStateChangedHandler h = ConnectionStateChanged;
			// Only a real change is reported; e.g. a failed login reports LoggedOut to LoggingIn,
			// then LoggingIn to LoggedOut.
			if (h != null && old != _state) h(old, _state);
		}
	}

	/// <summary>
	/// The instruments known to the server and the real-time subscribers per instrument: the first
	/// subscriber of an instrument subscribes to its quotes at the broker, the last one leaving
	/// unsubscribes, and each quote reaches the instrument's subscribers as a bid and an ask tick.
	/// </summary>
	sealed class Symbology : LMAX.Common.Utils.MarshalByRefObjectInfiniteLifeTime, ISymbology, IRealTime
	{
		private readonly ICore m_ctx;
		private readonly Dictionary<long, Instrument> m_items = new Dictionary<long, Instrument>();
		private readonly Dictionary<long, RTHandler> m_rt = new Dictionary<long, RTHandler>();

		public Symbology(ICore _ctx)
		{
			m_ctx = _ctx;
			m_ctx.QuoteReceived += OnQuote;
		}

		public Instrument[] Items { get { lock (m_items) return m_items.Values.ToArray(); } }

		internal void Add(Instrument _instrument) { lock (m_items) m_items[_instrument.MyID] = _instrument; }

		public bool TryGetByID(string _id, out Instrument _instrument)
		{
			long id;
			_instrument = null;
			// A non-numeric id gives false with a null instrument, without looking at the map.
			lock (m_items)
				return long.TryParse(_id, out id) && m_items.TryGetValue(id, out _instrument);
		}

		public Instrument GetByName(string _name)
		{
			lock (m_items)
				return m_items.Values.FirstOrDefault(_i => _i.Name == _name) ?? Instrument.Empty;
		}

		public IRealTime RT { get { return this; } }

		public void SubscribeToRT(RTDataRequest _request, RTHandler _handler)
		{
			long id = _request.Instrument.MyID;
			RTHandler h;
			lock (m_rt)
			{
				m_rt.TryGetValue(id, out h);
				// Delegates are combined, so the same handler added twice is called twice per tick
				// and has to be removed twice.
				m_rt[id] = h + _handler;
			}
			// h is the handler list from before this call; only the first subscriber of an
			// instrument asks the broker for quotes.
			if (h != null)
				return;
			try
			{
				m_ctx.Session.SubscribeQuotes(id, () => { }, Utils.FailureCallback("quotes of " + _request.Instrument.Name));
			}
			catch
			{
				// Undoes the handler just added; if it was the only one, this also asks the broker
				// to unsubscribe, and any failure of that is only traced.
				UnSubscribeFromRT(_request, _handler);
				throw;
			}
		}

		public void UnSubscribeFromRT(RTDataRequest _request, RTHandler _handler)
		{
			long id = _request.Instrument.MyID;
			lock (m_rt)
			{
				RTHandler h;
				if (!m_rt.TryGetValue(id, out h))
					return;
				h -= _handler;
				// Other subscribers remain, so the broker subscription stays.
				if (h != null)
				{
					m_rt[id] = h;
					return;
				}
				m_rt.Remove(id);
			}
			try
			{
				// Failures here are only traced, so leaving never throws because the broker
				// refused or the session is gone.
				m_ctx.Session.UnsubscribeQuotes(id, () => { }, failure => Trace.TraceWarning("unsubscribe {0}: {1}", id, failure.Message));
			}
			catch (LMAXException e)
			{
				Trace.TraceWarning("unsubscribe {0}: {1}", id, e.Message);
			}
		}

		private void OnQuote(Quote _quote)
		{
			RTHandler h;
			lock (m_rt)
				m_rt.TryGetValue(_quote.InstrumentId, out h);
			// Each quote reaches the handlers as one call with two ticks: the bid price and size,
			// then the ask price and size.
			if (h != null)
				h(new RTTick { InstrumentID = _quote.InstrumentId, Data = new RTData { Field = FieldType.Bid, Price = _quote.Bid, Volume = _quote.BidQuantity } },
					new RTTick { InstrumentID = _quote.InstrumentId, Data = new RTData { Field = FieldType.Ask, Price = _quote.Ask, Volume = _quote.AskQuantity } });
		}
	}

	/// <summary>
	/// A set of trading items kept by key, reporting additions, changes and removals.
	/// </summary>
	abstract class TradingItems<T> : LMAX.Common.Utils.MarshalByRefObjectInfiniteLifeTime, ITradingItems<T>, IDisposable
	{
		protected readonly ICore m_ctx;
		protected readonly Dictionary<string, T> m_items = new Dictionary<string, T>();

		protected TradingItems(ICore _ctx) { m_ctx = _ctx; }

		public T[] Items { get { lock (m_items) return m_items.Values.ToArray(); } }

		public event ItemsHandler<T> Added;
		public event ItemsHandler<T> Changed;
		public event ItemsHandler<T> Deleted;

		protected void Put(string _key, T _item)
		{
			bool known;
			lock (m_items)
			{
				known = m_items.ContainsKey(_key);
				m_items[_key] = _item;
			}
			// Chosen by whether the key was held before this call; the event is raised outside the
			// lock.
			ItemsHandler<T> h = known ? Changed : Added;
			if (h != null) h(_item);
		}

		protected void Delete(string _key, T _item)
		{
			lock (m_items)
				m_items.Remove(_key);
			// Raised with the given item even when the key was not held.
			ItemsHandler<T> h = Deleted;
			if (h != null) h(_item);
		}

		public virtual void Dispose()
		{
			// Clears without raising Deleted for the items dropped.
			lock (m_items)
				m_items.Clear();
		}
	}

	/// <summary>The account's positions by account and instrument, from the broker's position events.</summary>
	sealed class Positions : TradingItems<Position>, IPositions
	{
		public Positions(ICore _ctx) : base(_ctx) { m_ctx.PositionReported += OnPosition; }

		private void OnPosition(PositionState _state)
		{
			Instrument instrument;
			m_ctx.Symbology.TryGetByID(_state.InstrumentId.ToString(), out instrument);
			// Keyed by account and instrument, e.g. "12|4001"; an instrument id that the symbology
			// does not know leaves Instrument null.
			Put(_state.AccountId + "|" + _state.InstrumentId, new Position
			{
				Instrument = instrument,
				AccountID = _state.AccountId,
				MP = _state.OpenQuantity,
				AvgPrice = (double)_state.AveragePrice,
				RealizedPnL = (double)_state.RealisedProfitAndLoss,
				OpenPL = (double)_state.UnrealisedProfitAndLoss
			});
		}

		public override void Dispose()
		{
			m_ctx.PositionReported -= OnPosition;
			base.Dispose();
		}
	}

	/// <summary>The accounts that the broker's account-state events name, with their currency.</summary>
	sealed class Accounts : TradingItems<Account>, IAccounts
	{
		public Accounts(ICore _ctx) : base(_ctx) { m_ctx.AccountStateReported += OnAccountState; }

		private void OnAccountState(AccountState _state)
		{
			Put(_state.AccountId.ToString(), new Account { ID = _state.AccountId.ToString(), Currency = _state.Currency });
		}

		public override void Dispose()
		{
			m_ctx.AccountStateReported -= OnAccountState;
			base.Dispose();
		}
	}

	/// <summary>
	/// Each account's money from the broker's account-state events; the margin percentage is the
	/// share of the equity (balance and open profit) that the margin takes.
	/// </summary>
	sealed class AccountBalances : TradingItems<AccountBalance>, IAccountBalance
	{
		public AccountBalances(ICore _ctx) : base(_ctx) { m_ctx.AccountStateReported += OnAccountState; }

		private void OnAccountState(AccountState _state)
		{
			decimal equity = _state.Balance + _state.UnrealisedProfitAndLoss;
			Put(_state.AccountId.ToString(), new AccountBalance
			{
				ID = _state.AccountId.ToString(),
				Currency = _state.Currency,
				Balance = _state.Balance,
				Available2Trade = _state.AvailableFunds,
				UnrealisedProfitAndLoss = _state.UnrealisedProfitAndLoss,
				Margin = _state.Margin,
				MarginPrcnt = equity > 0 ? Math.Round(_state.Margin / equity * 100, 2) : 0
			});
		}

		public override void Dispose()
		{
			m_ctx.AccountStateReported -= OnAccountState;
			base.Dispose();
		}
	}

	/// <summary>
	/// The orders placed through this server, by instruction id, updated from the broker's order
	/// and execution events.
	/// </summary>
	sealed class Orders : TradingItems<LMAX.Common.Order>, IOrders
	{
		public Orders(ICore _ctx) : base(_ctx)
		{
			m_ctx.OrderChanged += OnOrderChanged;
			m_ctx.ExecutionReported += OnExecution;
		}

		/// <summary>Recorded before the request goes out, as not yet confirmed.</summary>
		public void Add(OrderPlaceParams _params, string _order_id)
		{
			Put(_order_id, new LMAX.Common.Order
			{
				OrderId = _order_id,
				BrokerOrderId = LMAX.Common.Utils.OrderID2String(_order_id, _params.InstrumentID),
				InstrumentId = _params.InstrumentID,
				Quantity = _params.Conracts,
				State = OrderState.Working,
				IsRealStatus = false
			});
		}

		/// <summary>A request that failed: the order is reported rejected and forgotten.</summary>
		public void Remove(OrderPlaceParams _params, string _order_id, string _reason)
		{
			LMAX.Common.Order order;
			lock (m_items)
				if (!m_items.TryGetValue(_order_id, out order))
					return;
			order.State = OrderState.Rejected;
			order.RejectReason = _reason;
			order.IsRealStatus = true;
			// Raised as a change, since the key is still held, so subscribers see the rejection;
			// the order is then dropped without a Deleted event.
			Put(_order_id, order);
			lock (m_items)
				m_items.Remove(_order_id);
		}

		private void OnOrderChanged(Com.Lmax.Api.Order.Order _event)
		{
			// Order events carry no fill, so the average fill price stays as it is and only the
			// quantities and state change.
			Update(_event, 0, 0);
		}

		/// <summary>A fill moves the order's average fill price by the price and size of the fill.</summary>
		private void OnExecution(Com.Lmax.Api.Order.Execution _execution)
		{
			Update(_execution.Order, _execution.Price, Math.Abs(_execution.Quantity));
		}

		private void Update(Com.Lmax.Api.Order.Order _event, decimal _fill_price, decimal _fill_qty)
		{
			LMAX.Common.Order order;
			lock (m_items)
				if (!m_items.TryGetValue(_event.InstructionId, out order))
					return;
			decimal qty = Math.Abs(_event.Quantity), filled = Math.Abs(_event.FilledQuantity), cancelled = Math.Abs(_event.CancelledQuantity);
			if (_fill_qty > 0 && filled > 0)
				order.AvgFillPrice = (double)(((decimal)order.AvgFillPrice * (filled - _fill_qty) + _fill_price * _fill_qty) / filled);
			order.Quantity = qty;
			order.FilledQuantity = filled;
			order.IsRealStatus = true;
			// E.g. for a quantity of 100: 100 filled is Filled, 30 filled with 70 cancelled is
			// Cancelled, 30 filled with none cancelled is PartiallyFilled.
			if (filled >= qty) order.State = OrderState.Filled;
			else if (cancelled > 0 && filled + cancelled >= qty) order.State = OrderState.Cancelled;
			else if (filled > 0) order.State = OrderState.PartiallyFilled;
			else order.State = OrderState.Working;
			Put(_event.InstructionId, order);
		}

		public override void Dispose()
		{
			m_ctx.OrderChanged -= OnOrderChanged;
			m_ctx.ExecutionReported -= OnExecution;
			base.Dispose();
		}
	}
}
