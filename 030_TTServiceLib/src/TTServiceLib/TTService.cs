/*
 * Exposes the trading back end as a duplex WCF service and fans its events out to the connected
 * clients. Each client registers with an ID whose second delimited token is an application key.
 * Register creates the native core for that key and records the caller's callback channel and an
 * idle timer in a static dictionary shared by all service instances. Request methods forward to
 * the core found through TTAPIWrap.TTCoreImpl.GetImpl, usually after attaching the matching on_
 * handler. Those handlers run under the registration lock and deliver to every client whose key
 * equals the event's CID. WeServiceHost publishes the service on a named pipe and restarts it on
 * fault.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters;
using System.Security.Policy;
using System.Threading;
using System.ServiceModel;
using System.Diagnostics;
using System.Windows.Forms;
using IxteTo;
using IxteTo.Common;
using IxteTo.DataFeeds;
using TTATPlugin.TTServiceRef;

namespace TTServiceLib
{
	/// <summary>
	/// ConcurrencyMode.Multiple lets calls run at once, so the client dictionary is guarded by
	/// m_clients_locker in Register, UnRegister, the idle timer and every callback wrapper.
	/// </summary>
	[Serializable]
	[ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class TTService : MarshalByRefObject, ITTService
	{
		#region Clients bookkeeping
		/// <summary>
		/// One entry per registered client ID: its application key, the callback channel captured
		/// during Register, and the timer that pings the client after five quiet minutes.
		/// </summary>
		private struct client_ident
		{
			public string AppKey;
			public ITTCallbacks CallbackChannel;
			public System.Threading.Timer IdleTimer;
		}

		private static object m_clients_locker = new object();
		/// <summary>
		/// Static, so every TTService instance sees the same clients; keys are full client IDs, and
		/// several IDs can share one AppKey.
		/// </summary>
		private static volatile Dictionary<string, client_ident> m_thisDomainClients = new Dictionary<string, client_ident>();

		/// <summary>
		/// Must run inside a service operation, since it reads the callback channel from
		/// OperationContext.Current; Register calls it under the lock. A duplicate clientID makes
		/// Dictionary.Add throw, and Register logs that.
		/// </summary>
		public void AddCurrentContextAsClient(string clientID, string appKey)
		{
			m_thisDomainClients.Add(clientID, new client_ident
			{
				AppKey = appKey,
				CallbackChannel = OperationContext.Current.GetCallbackChannel<ITTCallbacks>(),
				IdleTimer = new System.Threading.Timer(on_idle_timer, clientID, _5_minutes, _5_minutes)
			});
		}

		/// <summary>
		/// Returns false for an unknown ID. Otherwise it stops the timer, drops the entry, and
		/// returns true only when no remaining client's AppKey occurs inside clientID, which tells
		/// UnRegister to tear the core down.
		/// </summary>
		public bool RemoveClient(string clientID)
		{
			if (m_thisDomainClients.ContainsKey(clientID))
			{
				m_thisDomainClients[clientID].IdleTimer.Dispose();
				m_thisDomainClients.Remove(clientID);
			}
			else
			{
				Trace.TraceInformation("No client with ID = {0}", clientID);
				return false;
			}

			// For example, if a client with AppKey K remains and clientID contains K, the result
			// is false and the shared core is kept.
			return
				!m_thisDomainClients.Any(_1 => clientID.Contains(_1.Value.AppKey));
		}
		#endregion

		private TTUtils m_utils = new TTUtils();

		private delegate void history_request(string symbol, string exchange, string id, int reqId, Resolution res, int size, DateTime from, DateTime to, string sessTZinfo);
		private delegate void m_disconnectDelegate();

		public TTService()
		{
		}

		/// <summary>
		/// Idle period in milliseconds: 5 * 60 * 1000 = 300000.
		/// </summary>
		static int _5_minutes = 5 * 60 * 1000;
		/// <summary>
		/// Fires after a client has received nothing for five minutes. It sends an empty tick
		/// (empty hash, zero price and volume, field -1) as a keep-alive, then pings through the
		/// core layer. Everything is caught, because an exception escaping a timer callback would
		/// end the process.
		/// </summary>
		void on_idle_timer(object state)
		{
			try
			{
				lock (m_clients_locker)
				{
					string clientID = state as string;
					// The client may have been removed after this callback was queued, so it is
					// looked up again.
					if (m_thisDomainClients.ContainsKey(clientID))
					{
						m_thisDomainClients[clientID].CallbackChannel.OnRealTime(new RTTick("", 0, 0, -1));
					}

					//Sends ping messages
					TTAPIWrap.TTCoreImpl.PingClients();
				}
			}
			catch (Exception)
			{
			}
		}

		static int _RegistersCounter = 0;
		public void Register(string clientID)
		{
			try
			{
				// Only the first Utils.TTPublicKeyPartLength characters of the ID are logged.
				Trace.TraceInformation(
					string.Format(
						"Register client: {0}...",
						clientID.Length > Utils.TTPublicKeyPartLength ?
						clientID.Substring(0, Utils.TTPublicKeyPartLength) : clientID));

				lock (m_clients_locker)
				{
					// Token 1 is the application key. With fewer than two tokens the assert fails
					// and toks[1] throws, which the catch below logs.
					string[] toks = clientID.Split(Utils.TTParamsDelimeterStr.ToCharArray());
					Trace.Assert(toks.Count() > 1);
					// The core is created before the client is recorded, so if construction
					// throws, no entry is added.
					TTAPIWrap.TTCoreImpl.Construct(toks[1], clientID);
					AddCurrentContextAsClient(clientID, toks[1]);
				}

				Trace.TraceInformation(
					string.Format(
						"Register client: {0} finished.",
						clientID.Length > Utils.TTPublicKeyPartLength ?
						clientID.Substring(0, Utils.TTPublicKeyPartLength) : clientID));
			}
			catch (Exception ex)
			{
				Trace.TraceError("[TT] Register client {0} error: {1}", clientID.Length > Utils.TTPublicKeyPartLength ? clientID.Substring(0, Utils.TTPublicKeyPartLength) : clientID, ex.Message);
			}
		}

		public void UnRegister(string clientID)
		{
			try
			{
				Trace.TraceInformation(
					string.Format(
						"UnRegister client: {0}",
						clientID.Length > Utils.TTPublicKeyPartLength ?
						clientID.Substring(0, Utils.TTPublicKeyPartLength) : clientID));

				lock (m_clients_locker)
				{
					string[] toks = clientID.Split(Utils.TTParamsDelimeterStr.ToCharArray());
					Debug.Assert(toks.Count() > 1);

					// The core is disconnected and destroyed only when the last client for this
					// key leaves.
					if (RemoveClient(clientID))
					{
						// GetImpl runs now, so the delegate holds this core object. Disconnect
						// runs on a pool thread and may still be running when Destroy is called
						// next.
						new m_disconnectDelegate(TTAPIWrap.TTCoreImpl.GetImpl(toks[1]).Disconnect).BeginInvoke(null, null);
						TTAPIWrap.TTCoreImpl.Destroy(toks[1]);
					}
				}

				Trace.TraceInformation(
					string.Format(
						"UnRegister client {0} finished.",
						clientID.Length > Utils.TTPublicKeyPartLength ?
						clientID.Substring(0, Utils.TTPublicKeyPartLength) : clientID));
			}
			catch (ObjectDisposedException)
			{
			}
			catch (Exception ex)
			{
				// This log line also handles a null ID.
				Trace.TraceError("[TT] UnRegister client {0} error: {1}", clientID != null && clientID.Length > Utils.TTPublicKeyPartLength ? clientID.Substring(0, Utils.TTPublicKeyPartLength) : clientID, ex.Message);
			}
		}
		#region ITTService Members

		public bool Connect(ConnectionParams connParams)
		{
			try
			{
				// Connection cores are keyed by AppKey plus the connection type name, and the same
				// concatenated key reaches the state callback on failure.
				var impl = TTAPIWrap.TTCoreImpl.GetImpl(connParams.AppKey + connParams.Type.ToString());

				impl.AdviseConnectionStateCallback(on_connection_state, on_info);
				// Returns true only if the core reports the logged state.
				return impl.Connect(connParams.AppKey, (int)connParams.Type) ==
				       EConnectionStates.logged;
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.Message);
				// On failure, clients whose AppKey equals that concatenated key are told the
				// connection is down.
				on_connection_state(connParams.AppKey + connParams.Type.ToString(),
				                    EConnectionStates.disconnected);
			}
			return false;
		}

		public int PlaceOrder(string CID, string symbol, string account, Order order)
		{
			try
			{
				return TTAPIWrap.TTCoreImpl.GetImpl(CID).PlaceOrder(CID, symbol, account, order.IsBuy, order.Quantity, order.PriceLimit, order.PriceStop, order.TIFType, order.TIFDate);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.Message);
			}
			// A return of -1 means the order was not placed.
			return -1;
		}

		public bool CancelOrder(string CID, int id)
		{
			try
			{
				return TTAPIWrap.TTCoreImpl.GetImpl(CID).CancelOrder(CID, id);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.Message);
			}
			return false;
		}

		public string[] AccountsList(string CID)
		{
			try
			{
				return TTAPIWrap.TTCoreImpl.GetImpl(CID).GetAccountNames(CID);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.Message);
			}
			return new string[] { };
		}

		public void AddTicker(string CID, string hash, string ticker)
		{
			try
			{
				TTAPIWrap.TTCoreImpl.GetImpl(CID).AddTicker(hash, ticker);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.Message);
			}
		}

		public Symbol SymbolByHash(string CID, string hash)
		{
			try
			{
				// A failure trips an assert and yields an empty Symbol rather than null.
				return m_utils.SymbolData2Symbol(TTAPIWrap.TTCoreImpl.GetImpl(CID).SymbolByHash(hash));
			}
			catch (Exception ex)
			{
				Trace.Assert(false, ex.Message);
			}
			return new Symbol("", "", "", "");
		}

		public void DataSubscribe(string CID, Symbol symbol)
		{
			try
			{
				var core = TTAPIWrap.TTCoreImpl.GetImpl(CID);

				// Handlers are attached on each call, before the subscription starts.
				core.AdviseRT(on_real_time, on_status_line);
				// Only the part of Description before the first ';' is passed, e.g. "ABC;more"
				// gives "ABC"; without a ';' the whole text is used.
				core.SubscribeRealTime(CID, symbol.Name, symbol.Exchange, symbol.Description.Split(new char[]{';'}, 2)[0]);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.Message);
				// Unlike the other requests, a failure here reaches the caller as
				// TTSubscribeException.
				throw new TTSubscribeException(ex.Message);
			}
		}

		public void DataUnsubscribe(string CID, Symbol symbol)
		{
			try
			{
				// Any error here is ignored.
				TTAPIWrap.TTCoreImpl.GetImpl(CID).UnsubscribeRealTime(CID, symbol.Name, symbol.Exchange, symbol.Description.Split(new char[] { ';' }, 2)[0]);
			}
			catch (Exception) { }
		}

		public void DOMSubscribe(string CID, int id, Symbol symbol)
		{
			try
			{
				var core = TTAPIWrap.TTCoreImpl.GetImpl(CID);
				core.AdviseDOM(on_DOM);
				core.SubscribeDOM(CID, id, symbol.Description.Split(new char[]{';'}, 2)[0]);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.Message);
			}
		}

		public void DOMUnsubscribe(string CID, int id)
		{
			// There is no try block, so exceptions from GetImpl or the core reach the caller.
			TTAPIWrap.TTCoreImpl.GetImpl(CID).UnsubscribeDOM(CID, id);
		}

		/// <summary>
		/// Static counter shared by all instances; each search takes the next value as its id.
		/// </summary>
		static int m_SearchCode = 0;
		delegate void m_searcher(string CID, string pattern, int code);
		public void SearchSymbols(string CID, string pattern)
		{
			try
			{
				int code = m_SearchCode++;

				var impl = TTAPIWrap.TTCoreImpl.GetImpl(CID);
				var clt = CID.Length > Utils.TTPublicKeyPartLength ? CID.Substring(0, Utils.TTPublicKeyPartLength) : CID;
				Trace.TraceInformation("Search symbols for client {1} and pattern {2} (id = {0})", code, clt, pattern);

				// Registers on_symbols for this search id before the search starts; results come
				// back through that handler.
				impl.AdviseOnSearch(on_symbols, code);

				// BeginInvoke runs the search on a pool thread, so this method returns at once.
				new m_searcher(impl.SearchSymbols).BeginInvoke(
					CID, pattern, code, null, null);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.Message);
			}
		}

		public void MarketPositionUpdatesSubscribe(string CID, string account)
		{
			try
			{
				var core = TTAPIWrap.TTCoreImpl.GetImpl(CID);
				// The open P/L and position handlers are attached before the subscription, in the
				// same order as the other subscribe calls.
				core.AdviseOpenPLCallback(on_positionPL);
				core.AdvisePositionsUpadates(CID, on_position);
				core.SubscribePositionUpdates(CID, account);
			}
			catch (Exception ex)
			{
				Trace.TraceError("MarketPositionUpdatesSubscribe exception: " + ex.Message);
			}
		}

		public void OrderUpdatesSubscribe(string CID, string account)
		{
			try
			{
				var core = TTAPIWrap.TTCoreImpl.GetImpl(CID);
				core.AdviseOrderStates(CID, on_order_state);
				core.SubscribeOrderStates(CID, account);
			}
			catch (Exception ex)
			{
				Trace.TraceError("OrderUpdatesSubscribe exception: " + ex.Message);
			}
		}

		public void BalanceUpdatesSubscribe(string CID, string account)
		{
			try
			{
				var core = TTAPIWrap.TTCoreImpl.GetImpl(CID);
				core.AdviseBalanceUpadates(CID, on_balance);
				// Only the account is passed to the subscription; the client ID is used when
				// attaching the handler.
				core.SubscribeBalanceUpdates(account);
			}
			catch (Exception ex)
			{
				Trace.TraceError("BalanceUpdatesSubscribe exception: " + ex.Message);
			}
		}
		#endregion
		#region ITTCallbacks wrappers
		/// <summary>
		/// A null or empty message is a ping reply and is not forwarded.
		/// </summary>
		private void on_info(string CID, EMessageCodes code, EMessageAddressee addressee, string message)
		{
			if(string.IsNullOrEmpty(message))
			{
				//No send exception - just ping
				Trace.TraceInformation("Ping back");
				return;
			}

			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						client.Value.CallbackChannel.TTInfo((int) code, (int) addressee, message);
						// A successful delivery restarts the five-minute countdown, so keep-alive
						// ticks go only to quiet clients.
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						Trace.TraceError("on_info exception: " + ex.Message);
					}
				}
			}
		}

		private void on_connection_state(string CID, EConnectionStates state)
		{
			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						// Each client is tried on its own; a broken channel is logged and does not
						// stop delivery to the rest.
						client.Value.CallbackChannel.OnConnectionState((int) state);
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						Trace.TraceError("on_info exception: " + ex.Message);
					}
				}
			}
		}


		private void on_real_time(string CID, string symbol_hash, double price, int volume, int field)
		{
			// Delivery happens inside the lock, so a slow client channel holds up registration and
			// other events until its call returns.
			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						client.Value.CallbackChannel.OnRealTime(new RTTick(symbol_hash, price, volume, field));
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						var clt = client.Key.Length > Utils.TTPublicKeyPartLength ? client.Key.Substring(0, Utils.TTPublicKeyPartLength) : client.Key;
						Trace.TraceError("on_real_time exception ({0}): {1}", clt, ex.Message);
					}
				}
			}
		}

		private void on_status_line(string CID, string symbol_hash, double open, double high, double low, double last, int volume)
		{
			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						client.Value.CallbackChannel.OnStatusLine(new SLData(symbol_hash, open, high, low, last, volume));
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						Trace.TraceError("on_info exception: " + ex.Message);
					}
				}
			}
		}

		private void on_symbols(string CID, string pattern, TTAPIWrap.SymbolData[] data)
		{
			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						// Only clients whose ID starts with "DataFeed" receive search results.
						if (!client.Key.StartsWith("DataFeed") || client.Value.AppKey != CID)
						{
							continue;
						}
						// A null result array is passed on as null; otherwise each record is
						// converted with TTUtils.
						var symbols =
							data == null 
								? null 
								: data.Select(m_utils.SymbolData2Symbol).ToList().ToArray();
						client.Value.CallbackChannel.OnSymbolSearch(pattern, symbols);
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						Trace.TraceError("on_symbols exception: " + ex.Message);
					}
				}
			}
		}

		private void on_DOM(string CID, int id, List<TTAPIWrap.DOMlvl> levels, double last)
		{
			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						// The level list is converted again for each receiving client.
						client.Value.CallbackChannel.OnDOM(id,
					                                           new DOMData(levels.Select(m_utils.NativeLevel2DOMLevel).ToList(),
					                                                      last));
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						var clt = client.Key.Length > Utils.TTPublicKeyPartLength ? client.Key.Substring(0, Utils.TTPublicKeyPartLength) : client.Key;
						Trace.TraceError("on_DOM exception ({0}): {1}", clt, ex.Message);
					}
				}
			}
		}

		private void on_balance(string CID, string account, double balance)
		{
			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						client.Value.CallbackChannel.OnBalance(account, balance);
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						Trace.TraceError("on_info exception: " + ex.Message);
					}
				}
			}
		}

		private void on_position(string CID, string account, string symbol_hash, int quantity, double avg_price, double pl, string currency)
		{
			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						client.Value.CallbackChannel.OnPosition(account, symbol_hash, quantity, avg_price, pl, currency);
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						Trace.TraceError("on_info exception: " + ex.Message);
					}
				}
			}
		}

		private void on_positionPL(string CID, string account, string symbol_hash, double openPL, string currency)
		{
			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						client.Value.CallbackChannel.OnPositionPL(account, symbol_hash, openPL, currency);
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						Trace.TraceError("on_positionPL exception: " + ex.Message);
					}
				}
			}
		}

		private void on_order_state(string CID, string account, string symbol_hash, int id, int q, int qFilled, int action, double priceL, double priceS, double priceFill, int state, string brokerID, int TIFType, DateTime TIFDate)
		{
			lock (m_clients_locker)
			{
				foreach (var client in
					from _1 in m_thisDomainClients where _1.Value.AppKey == CID select _1)
				{
					try
					{
						client.Value.CallbackChannel.OnOrderState(account, symbol_hash, id, q, qFilled, action, priceL, priceS, priceFill, state, brokerID, TIFType, TIFDate);
						client.Value.IdleTimer.Change(_5_minutes, _5_minutes);
					}
					catch (Exception ex)
					{
						Trace.TraceError("on_order_state exception: " + ex.Message);
					}
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Owns the named-pipe ServiceHost for TTService; constructing it starts the service and
	/// Destroy stops it.
	/// </summary>
	public class WeServiceHost
	{
		private ServiceHost m_host;

		public WeServiceHost()
		{
			// Makes the resolver install its handler before StartServiceEx touches
			// ProductPathInfo.
			IxteTo.Resolvers.AssemblyResolver.Resolve();
			StartServiceEx();
		}

		public void Destroy()
		{
			StopServiceEx();
		}

		/// <summary>
		/// ServiceHost gets the type, not an instance, so it creates TTService objects itself
		/// through the public parameterless constructor.
		/// </summary>
		private Type TypeOfTTService()
		{
			return typeof(TTService);
		}
		void StartServiceEx()
		{
			try
			{
				// Spaces and dots are stripped from the product name, e.g. "My App 2.0" gives
				// "MyApp20", so each product gets its own pipe address.
				var ownerDir = ProductPathInfo.ProductPathInfo.ProductName.Replace(" ", "").Replace(".", "");

				Uri address = new Uri(
				                     "net.pipe://localhost/TTServiceLib/TTService/" + ownerDir);
				m_host = new ServiceHost(TypeOfTTService(), address);

				m_host.Faulted += MHostOnFaulted;

				m_host.Open();

				Trace.TraceInformation("Start TT service.");
			}
			catch (Exception ex)
			{
				// Start failures trip an assert instead of throwing out of the constructor.
				Trace.Assert(false, ex.Message);
			}
		}

		private void MHostOnFaulted(object sender, EventArgs eventArgs)
		{
			Trace.TraceWarning("Service object turned to Faulted state.");
			// Recovery order: abort the faulted host, show a message box that blocks this thread
			// until it is dismissed, then open a new host.
			StopServiceEx();
			MessageBox.Show(TTResource.WeServiceHost_MHostOnFaulted_TODO__Faulted_State_);
			StartServiceEx();
		}

		void StopServiceEx()
		{
			try
			{
				Trace.TraceInformation("Stop TT service.");
				if (m_host == null)
				{
					return;
				}
				// The handler is detached before Abort so no further Faulted events from this host
				// reach MHostOnFaulted; clearing m_host makes a second stop return early.
				m_host.Faulted -= MHostOnFaulted;
				m_host.Abort();
				m_host = null;
				Trace.TraceInformation("Stop TT completed.");
			}
			catch (Exception ex)
			{
				Trace.TraceError("Stop service error: " + ex.Message);
			}
		}
	}
}
