/*
 * Turns the broker proxy's data and events into host callbacks and carries out order requests.
 * Collection events for orders, accounts, balances and positions, as well as feed ticks, are
 * queued on m_channel through _async. The Notify*Impl methods then push them to the host,
 * resolving instrument ids to broker symbols and rescaling quantities by lot size. The interface
 * methods run placement, modification and cancellation on the same channel; these update m_Orders
 * and report failures as rejected order states. Feed subscriptions are reference-counted per
 * symbol in m_subscribed_symbols. The Resubscribe methods attach event handlers once, guarded by
 * flags that UnSubscribeAll resets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using LMAX.Common;
using LMAX.Server.Proxy;
using ATPluginInterfaceInterop;
using IxteTo.ActiveObject;

namespace LMAX.TradingPlugin
{
    sealed partial class TradingPlugin : Common.Utils.MarshalByRefObjectInfiniteLifeTime
    {
        // обработчики запросов
        private void NotifyOrderImpl(LMAX.Common.Order order)
        {
            // Order quantities arrive in broker units. With a known symbol, both the total and the
            // filled amounts are rescaled in place by the instrument's lot size. An unknown id
            // only raises an assertion, and processing goes on.
            string broker_symbol=BrokerSymbol(order.InstrumentId);
            bool b_symbol = !string.IsNullOrEmpty(broker_symbol);
            if (b_symbol)
            {
                LMAX.Common.Instrument _inst = SymbolFinder.GetByName(broker_symbol);

                order.Quantity=Utils.NormalizeQty(broker_symbol, order.Quantity,_inst.LotSize);
                order.FilledQuantity=Utils.NormalizeQty(broker_symbol, order.FilledQuantity,_inst.LotSize); 

            }
            else
            {
                Trace.Assert(!string.IsNullOrEmpty(broker_symbol), "NotifyOrderImpl not found Broker Symbol for instrunetID [" + order.InstrumentId.ToString() + "]");
            }

            // A final update is accepted once per broker order id; a repeated one is logged and
            // dropped before it can reach m_Orders.
            if (order.IsFinalState)
            {
                if (m_Orders.IsFinalizedOrder(order.BrokerOrderId))
                {
                    Trace.TraceWarning("!!!ALARMA!!! Order BrokerID [{0}] already FINALIZED", order.OrderId);
                    return;
                }
                m_Orders.AddFinalizedBroker(order.BrokerOrderId);
            }

            SActiveOrder.eModeAction m_action;
            // The table merges the update and returns the next action. eOASkip drops the update;
            // eOMPlace leads to OrderActionRePlace after the host has been told.
            int mc_id = m_Orders.OnAOState(order, out m_action);
            if (m_action == SActiveOrder.eModeAction.eOASkip)
            {
                Trace.TraceWarning("!!!ALARMA!!! Order BrokerID [{0}] already FINALIZED", order.OrderId);
                return;
            }

            // The reported symbol and account come from the table's copy of the order, not from
            // the raw update.
            SActiveOrder ao = m_Orders.ActiveOrder(mc_id);
            string broker_symbol2 = BrokerSymbol(ao.SymbolID);
            b_symbol = !string.IsNullOrEmpty(broker_symbol2);
            string brok_id = order.BrokerOrderId;

            if (b_symbol)
            {
                // With no broker id, the MC id text is sent instead; for example, MC id 17 goes
                // out as 17.
                if (string.IsNullOrEmpty(brok_id))
                    brok_id = mc_id.ToString();
                // States not confirmed by the broker are flagged as pseudo for the host.
                MTPA_OrdrsStatus ord_state = order.IsRealStatus ? ao.State : (ao.State | MTPA_OrdrsStatus.MTPA_OS_fPseudo);
                m_adviser3.OnOrderState(broker_symbol2, ao.Account, mc_id,
                                        ao.Order3, ord_state,
                                        ao.Filled, ao.FilledPriceD, ao.FilledPriceD,
                                        brok_id, order.RejectReason);
                Trace.TraceInformation("NotifyOrderImpl Symbol={0}, Account={1}, MC_ID={2}, BrID={6}, State={3}, Filed={4}, Avg={5}, msg={7}", 
                         broker_symbol2, ao.Account, ao.MC_ID,ao.State.ToString(), ao.Filled, ao.FilledPriceD, brok_id,order.RejectReason);
            }

            // The table is finalized only after the host has been sent the state above.
            if (ao.is_final)
            {
                m_Orders.FinalizeOrder(mc_id);
            }
            if (m_action == SActiveOrder.eModeAction.eOMPlace)
            {
                OrderActionRePlace(mc_id, ao);
            }

            // Orders on symbols without a feed subscription add one; the check comes first, so
            // this adds at most one reference.
            if (b_symbol && !m_subscribed_symbols.ContainsKey(broker_symbol2))
            {
                SubscribeToRT(broker_symbol2);
            }
        }

        /// <summary>
        /// Sends the stored order's placement parameters as a new broker order, converting
        /// contracts to broker mini-lots. It then saves the new broker id back into the table under
        /// the same MC id. A failing PlaceOrder propagates out of NotifyOrderImpl.
        /// </summary>
        public void OrderActionRePlace(int mc_id,SActiveOrder ao)
        {
            // from pending to live order
            LMAX.Common.Instrument _inst = SymbolFinder.GetByName(ao.Symbol);
            LMAX.Common.OrderPlaceParams _params=ao.OrderPlaceParams;
            _params.Conracts=Utils.MiniLotsQty(ao.Symbol, _params.Conracts,_inst.LotSize);

            ao.BrokerID = Trading.PlaceOrder(_params);

            Trace.TraceInformation("Place for modify MCID={0}, BRID={1}", mc_id, ao.BrokerID);
            m_Orders.ReplaceAO(mc_id, ao);
        }
        /// <summary>
        /// Reports the table's copy of an order with an empty message; a null order, or one whose
        /// state is exactly the delete flag, is not reported.
        /// </summary>
        private void NotifyOrderImpl1(SActiveOrder ao)
        {
            if (ao == null) return;
            if(ao.State == MTPA_OrdrsStatus.MTPA_OS_fDelete) return;

            string broker_symbol = BrokerSymbol(ao.SymbolID);
            if (!string.IsNullOrEmpty(broker_symbol))
            {
                string brok_id = ao.BrokerSpecificID;
                if (string.IsNullOrEmpty(brok_id)) brok_id = ao.MC_ID.ToString();
                m_adviser3.OnOrderState(broker_symbol, ao.Account, ao.MC_ID,
                                        ao.Order3, ao.IsRealState ? ao.State : (ao.State | MTPA_OrdrsStatus.MTPA_OS_fPseudo),
                                        ao.Filled, ao.FilledPriceD, ao.FilledPriceD, brok_id, "");
                Trace.TraceInformation("NotifyOrderImpl1 Symbol={0}, Account={1}, MC_ID={2}, BrID={6}, State={3}, Filed={4}, Avg={5}", 
                      broker_symbol, ao.Account, ao.MC_ID,ao.State.ToString(), ao.Filled, ao.FilledPriceD, brok_id);
            }
        }

        /// <summary>
        /// Builds the requested order as a fresh SActiveOrder and lets m_Orders.ModifyOrder choose
        /// the action. eOMCancel cancels the current broker order; otherwise the table's order is
        /// reported as it stands. On any exception, the table's order is rolled back with
        /// RestoreOldOrder, re-registered under the same ids and reported as rejected with the
        /// exception text.
        /// </summary>
        private void ModifyOrderImpl(int OrderID, string BrokerSymbolName, string Account, MTPA_SOrder3 Order, MTPA_ModifiableOrderFields fFields)
        {
            SActiveOrder ao = null;
            // True while ao may still be the newly built order; the catch block then swaps in the
            // table's copy before restoring.
            bool from_aorder = true;
            try
            {
                ao = new SActiveOrder(Order, BrokerSymbolName, Account, Instrument_id(BrokerSymbolName));
                ao.MC_ID = OrderID; // for some actions
                Trace.TraceInformation("Modify order MCID={0}, BRID={1} Action={2},  Category={3}, Price={4}, QTY={5}",
                    OrderID, ao.BrokerID, ao.Order3.Action.ToString(), ao.Order3.Category.ToString(),
                    ao.IsStopOrder() ? ao.Order3.StopPrice : ao.Order3.LimitPrice, ao.Order3.Quantity);
                
                // Can't change order to Pending
                if (SActiveOrder.eModeAction.eOMCancel == m_Orders.ModifyOrder(ao, fFields))
                {
                    Trace.TraceInformation("Canceling for modify MCID={0}, BRID={1}",
                        OrderID, m_Orders.ActiveOrder(OrderID).BrokerID);
                    // Cancels the broker id of the order stored in the table, not the id on the
                    // new request.
                    Trading.CancelOrder(m_Orders.ActiveOrder(OrderID).BrokerID);
                }
                else
                {
                    from_aorder = false;
                    ao = m_Orders.ActiveOrder(OrderID);
                    NotifyOrderImpl1(ao); // Notify AO changed 
                }
            }
            catch (Exception e)
            {
                if (from_aorder)
                {
                    ao = m_Orders.ActiveOrder(OrderID);
                }
                // With no table entry for OrderID, nothing is restored or reported.
                if (ao != null)
                {
                    ao.RestoreOldOrder();
                    Trace.TraceWarning("Failed modify, restore old order: MCID={0}, BRID={1} msg={2}",
                        OrderID, ao.BrokerID, e.Message);
                    m_Orders.OnNewActiveOrder(OrderID, ao.BrokerID, ao);
                    OnOrderState(OrderID, ao.BrokerID, MTPA_OrdrsStatus.MTPA_OS_RejectByTS_fOrder, ao.BrokerSpecificID,
                        BrokerSymbolName, Account, ao.Order3, e.Message);
                }
            }
        }

        /// <summary>
        /// Returns the MC id for the host: the table's id on success, or a fresh id from OrderUtils
        /// on any failure. In both cases the host gets an id that later order states refer to.
        /// </summary>
        public int PlaceOrderImpl(int TraderId, string BrokerSymbolName, string Account, object AdditionalParams, MTPA_SOrder3 Order)
		{
            try
            {
                // Subscribes the feed before anything else; if GetRequest or the subscribe throws
                // for this symbol, that also ends as a rejection below.
                if (!m_subscribed_symbols.ContainsKey(BrokerSymbolName))
                {
                    SubscribeToRT(BrokerSymbolName);
                }
                SActiveOrder ao = new SActiveOrder(Order, BrokerSymbolName, Account, Instrument_id(BrokerSymbolName));

                if (!ao.IsSupportedOrder())
                {
                    string msg = "Unsupported order category: " + Order.Category;
                    throw new Exception(msg);
                }
               
                LMAX.Common.Instrument _inst = SymbolFinder.GetByName(BrokerSymbolName);
                LMAX.Common.OrderPlaceParams _params=ao.OrderPlaceParams;
                // The host quantity is converted to broker mini-lots using the instrument lot size
                // before sending.
                _params.Conracts=Utils.MiniLotsQty(BrokerSymbolName, _params.Conracts,_inst.LotSize);
                string broker_id = Trading.PlaceOrder(_params);
                // Registering after the broker call means a failed PlaceOrder leaves nothing in
                // the table.
                int mc_id=m_Orders.OnNewActiveOrder(broker_id,ao);
                Trace.TraceInformation("Place order MCID={0}, BRID={1}, Action={2},  Category={3}, Price={4}, QTY={5}",
                            mc_id, broker_id, ao.Order3.Action.ToString(), ao.Order3.Category.ToString(),
                            ao.IsStopOrder()? ao.Order3.StopPrice:ao.Order3.LimitPrice, ao.Order3.Quantity);
                return mc_id;
            }
            catch (Exception e)
            {
                int mc_id = OrderUtils.Get_NextMC_ID();
                // The rejection is queued on the channel rather than sent inline, and it carries
                // the exception text.
                _async(() => OnOrderStateMC(MTPA_OrdrsStatus.MTPA_OS_RejectByTS, mc_id,
                    BrokerSymbolName, Account, Order, e.Message));

                Trace.TraceError("Placed order Rejected MCID={0}, Action={1},  Category={2},SPrice={3} LPrice={4}, QTY={5}",
                    mc_id, Order.Action.ToString(), Order.Category.ToString(), Order.StopPrice, Order.LimitPrice, Order.Quantity);
                return mc_id;
            }
		}

        /// <summary>
        /// Sends the account's currency as the extended Currency attribute.
        /// </summary>
        private void NotifyCuurencyImpl(LMAX.Common.Account acc)
        {
            m_adviser3.OnAccountUpdatesEx(acc.ID, "Currency", acc.Currency);
        }

        private void NotifyAllCurrency(IEnumerable<LMAX.Common.Account> accs)
        {
            _async(() =>
            {
                foreach (LMAX.Common.Account acc in accs)
                {
                    NotifyCuurencyImpl(acc);
                }
            });
        }

        private void NotifyBalanceImpl(LMAX.Common.AccountBalance balance)
        {
            if (m_adviser3 != null)
            {
                // Available2Trade is sent both as buying power and as available cash, and
                // MarginPrcnt maps to the margin level attribute; skipped entirely without the
                // newer host interface.
                m_adviser3.OnAccountUpdates(balance.ID, MTPA_AccountAttribites.MTPA_B2Trade, (double)balance.Available2Trade);
                m_adviser3.OnAccountUpdates(balance.ID, MTPA_AccountAttribites.MTPA_AvailableCash, (double)balance.Available2Trade);
                m_adviser3.OnAccountUpdates(balance.ID, MTPA_AccountAttribites.MTPA_Balance, (double)(balance.Balance));
                m_adviser3.OnAccountUpdates(balance.ID, MTPA_AccountAttribites.MTPA_OpenGainLoss, (double)(balance.UnrealisedProfitAndLoss));
                m_adviser3.OnAccountUpdates(balance.ID, MTPA_AccountAttribites.MTPA_InitMargin, (double)(balance.Margin));
                m_adviser3.OnAccountUpdates(balance.ID, MTPA_AccountAttribites.MTPA_MarginLevel, (double)(balance.MarginPrcnt));
                m_adviser3.OnAccountUpdatesEx(balance.ID, "Currency", balance.Currency);
            }
        }

        private void NotifyAllBalances(IEnumerable<LMAX.Common.AccountBalance> accounts)
        {
            _async(() =>
              {
                  foreach (LMAX.Common.AccountBalance acc in accounts)
                  {
                      NotifyBalanceImpl(acc);
                  }
              });
        }

        /// <summary>
        /// True when the position moved toward or through flat, for example 5 to 3, -5 to -3, 2 to
        /// -1, or anything to 0. False for 5 to 7, -3 to -5 or 0 to 3.
        /// </summary>
        private bool IsPositionDecreased(int old_mp, int new_mp)
        {
            if (new_mp == 0) return true;
            if (new_mp > 0)
            {
                if (old_mp <= 0) return old_mp < 0;
                return old_mp > new_mp;
            }
            else if (new_mp < 0)
            {
                if (old_mp >= 0) return old_mp > 0;
                return old_mp < new_mp;
            }
            return false;
        }
        /// <summary>
        /// Compares the update with the last one kept for the same instrument name and sends only
        /// the changed parts. The realised gain is the RealizedPnL difference when the position
        /// shrank.
        /// </summary>
        private void NotifyPositionImpl(LMAX.Common.Position position)
        {
            // An unknown symbol is only logged; its quantity is still normalized with the lot size
            // of whatever the lookup returned.
            LMAX.Common.Instrument _inst = SymbolFinder.GetByName(position.Instrument.Name);
            if (_inst == LMAX.Common.Instrument.Empty)
            {
                Trace.TraceWarning("NotifyPositionImpl: Symbol [{0}] not founded in Symbology", position.Instrument.Name);
            }
            position.MP = Utils.NormalizeQty(position.Instrument.Name, position.MP,_inst.LotSize);

            // Positions open feed subscriptions the same way orders do.
            if (!m_subscribed_symbols.ContainsKey(position.Instrument.Name))
            {
                SubscribeToRT(position.Instrument.Name);
            }

            double pnl = 0.0;
            // Without the newer host interface nothing is sent, and m_positions is not updated.
            if (m_adviser3 != null)
            {
                LMAX.Common.Position _old_pos;
                if (m_positions.TryGetValue(position.Instrument.Name, out _old_pos))
                {
                    bool wr = false;
                    // Example: old MP 10 with realised 100 and new MP 4 with realised 130 give a
                    // gain of 30; had MP grown to 12 instead, 0 is sent. MP is compared as int.
                    if (IsPositionDecreased((int)_old_pos.MP, (int)position.MP))
                    {
                        pnl = position.RealizedPnL - _old_pos.RealizedPnL;
                        m_adviser3.OnPositionUpdates2(position.Instrument.Name,
                            position.AccountID.ToString(), MTPA_PositionAttribites.MTPA_GainLoss, pnl,position.Instrument.Currency);
                    }
                    else
                    {
                        pnl = 0;
                        m_adviser3.OnPositionUpdates2(position.Instrument.Name,
                            position.AccountID.ToString(), MTPA_PositionAttribites.MTPA_GainLoss, pnl,position.Instrument.Currency);
                    }
                    if (position.MP != _old_pos.MP)
                    {
                        m_adviser3.OnMarketPosition(position.Instrument.Name,
                            position.AccountID.ToString(), (int)position.MP, position.AvgPrice);
                        wr = true;
                    }
                    if (position.OpenPL != _old_pos.OpenPL)
                    {
                        m_adviser3.OnPositionUpdates2(position.Instrument.Name,
                            position.AccountID.ToString(), MTPA_PositionAttribites.MTPA_UnrealisedGainLoss, position.OpenPL, position.Instrument.Currency);
                    }
                    if(wr)
                    {
                        Trace.TraceInformation("NotifyPositionImpl {0} MP={1}, Avg={2}, RPnL={3} ",
                           position.Instrument.Name, (int)position.MP, position.AvgPrice, pnl);
                    }
                }
                else
                {
                    // The first update for an instrument, or the first after a resubscribe, sends
                    // zero gain, the position and the open profit unconditionally.
                    m_adviser3.OnPositionUpdates2(position.Instrument.Name,
                        position.AccountID.ToString(), MTPA_PositionAttribites.MTPA_GainLoss, 0,position.Instrument.Currency);
                    m_adviser3.OnMarketPosition(position.Instrument.Name,
                        position.AccountID.ToString(), (int)position.MP, position.AvgPrice);
                    m_adviser3.OnPositionUpdates2(position.Instrument.Name,
                        position.AccountID.ToString(), MTPA_PositionAttribites.MTPA_UnrealisedGainLoss, position.OpenPL, position.Instrument.Currency);
                    Trace.TraceInformation("NotifyPositionImpl {0} MP={1}, Avg={2}, RPnL={3}",
                           position.Instrument.Name, (int)position.MP, position.AvgPrice, pnl);
                }
                // Stored after reporting, so the next update is compared against this one.
                m_positions[position.Instrument.Name] = position;

            }

        }

        private void NotifyAllPositions(IEnumerable<LMAX.Common.Position> positions)
        {
            _async(() =>
            {
                foreach (LMAX.Common.Position pos in positions)
                {
                    NotifyPositionImpl(pos);
                }
            });
        }

        /// <summary>
        /// Reports a state for an order the host already knows. A non-positive MC id is recovered
        /// from the broker id through m_Orders, and an empty broker-specific id falls back to the
        /// MC id text. Fill quantity and prices are sent as zero.
        /// </summary>
        private void OnOrderState(int _mc_id, string brok_id, MTPA_OrdrsStatus status, string brok_spec_id, string Broker_symbol, string account,
           MTPA_SOrder3 order3, string msg)
        {
            if (m_adviser3 != null)
            {
                Trace.TraceInformation("OnOrderState MCID={0}, BRID={1}, Status={2} Action={3},  Category={4}, SPrice={4}, LPrice{5}, QTY={6}, FQTY={7}, AFP={8}, msg={9}",
                        _mc_id, brok_id, status.ToString(), 
                        order3.Action.ToString(), order3.Category.ToString(), order3.StopPrice, order3.LimitPrice, 
                        order3.Quantity, 0, 0, msg);
                
                int mcid=_mc_id;
                if (mcid <= 0)
                {
                    mcid = m_Orders.GetMCID(brok_id);
                }
                if (string.IsNullOrEmpty(brok_spec_id)) brok_spec_id = mcid.ToString();
                m_adviser3.OnOrderState(Broker_symbol, account, mcid,
                    OrderUtils.NormalizeOrder3(order3), status, 0, 0, 0, brok_spec_id, msg);
            }
        }

        /// <summary>
        /// Used for placements that never reached the table; the MC id doubles as the
        /// broker-specific id, and fills are zero.
        /// </summary>
        private void OnOrderStateMC(MTPA_OrdrsStatus status, int mc_id, string Broker_symbol, string account,
            MTPA_SOrder3 order3, string msg)
        {
            if (m_adviser3 != null)
            {
                Trace.TraceInformation("OnOrderState MCID={0}, BRID={1}, Status={2} Action={3},  Category={4}, SPrice={4}, LPrice{5}, QTY={6}, FQTY={7}, AFP={8}, msg={9}",
                        mc_id,"", status.ToString(), 
                        order3.Action.ToString(), order3.Category.ToString(), order3.StopPrice, order3.LimitPrice, 
                        order3.Quantity, 0,0, msg);
                
                m_adviser3.OnOrderState(Broker_symbol, account, mc_id,
                    OrderUtils.NormalizeOrder3(order3), status, 0, 0, 0, mc_id.ToString(), msg);
            }
        }

        /// <summary>
        /// exclude_finalized skips orders already in a final state; snapshots pass true, and live
        /// events pass false.
        /// </summary>
        private void NotifyAllOrders(IEnumerable<LMAX.Common.Order> orders,bool exclude_finalized)
        {
            _async(() =>
            {
                foreach (LMAX.Common.Order order in orders)
                {
                    if (!exclude_finalized)
                    {
                        NotifyOrderImpl(order);
                    }
                    else if (!order.IsFinalState)
                    {
                        NotifyOrderImpl(order);
                    }
                }
            });
        }

        /// <summary>
        /// Handlers are attached only on the first call; each call resends the snapshot without
        /// finished orders.
        /// </summary>
        private void ResubscribeOrders()
        {
            if (!subscribed_orders)
            {
                Impl.Service.TradingData.Orders.Added += Orders_Added;
                Impl.Service.TradingData.Orders.Changed += Orders_Changed;
            }
            NotifyAllOrders(Impl.Service.TradingData.Orders.Items,true);
            subscribed_orders = true;
        }
        private void ResubscribeAccounts()
        {
            if (!subscribed_accounts)
            {
                Impl.Service.TradingData.AccountBalance.Added += AccountBalance_Added;
                Impl.Service.TradingData.AccountBalance.Changed += AccountBalance_Changed;
                Impl.Service.TradingData.AccountBalance.Deleted += AccountBalance_Deleted;
                Impl.Service.TradingData.Accounts.Added += Accounts_Added;
                Impl.Service.TradingData.Accounts.Changed += Accounts_Changed;
                Impl.Service.TradingData.Accounts.Deleted += Accounts_Deleted;
                subscribed_accounts = true;
            }
            // Currencies go out for every account, then balances, each as one queued batch.
            NotifyAllCurrency(Impl.Service.TradingData.Accounts.Items);
            NotifyAllBalances(Impl.Service.TradingData.AccountBalance.Items);
        }

        private void ResubscribePositions()
        {
            if (!subscribed_positions)
            {
                subscribed_positions = false;
                Impl.Service.TradingData.Positions.Added += Positions_Added;
                Impl.Service.TradingData.Positions.Changed += Positions_Changed;
                Impl.Service.TradingData.Positions.Deleted += Positions_Deleted;
                subscribed_positions = true;
            }
            // Clearing the last positions makes every snapshot position count as new, so the host
            // receives its full state.
            m_positions.Clear();
            NotifyAllPositions(Impl.Service.TradingData.Positions.Items);
        }

        /// <summary>
        /// Deleted balances are reported with their last values, exactly like additions and
        /// changes.
        /// </summary>
        public void AccountBalance_Deleted(params LMAX.Common.AccountBalance[] _items)
        {
            NotifyAllBalances(_items);
        }

        public void AccountBalance_Changed(params LMAX.Common.AccountBalance[] _items)
        {
            NotifyAllBalances(_items);
        }

        public void AccountBalance_Added(params LMAX.Common.AccountBalance[] _items)
        {
            NotifyAllBalances(_items);
        }
        /// <summary>
        /// Deletions, changes and additions all take the same path, including orders already in a
        /// final state.
        /// </summary>
        public void Orders_Deleted(params LMAX.Common.Order[] _items)
        {
            NotifyAllOrders(_items,false);
        }
        public void Orders_Changed(params LMAX.Common.Order[] _items)
        {
            NotifyAllOrders(_items,false);
        }

        public void Orders_Added(params LMAX.Common.Order[] _items)
        {
            NotifyAllOrders(_items,false);
        }

        public void Accounts_Deleted(params LMAX.Common.Account[] _items)
        {
            NotifyAllCurrency(_items);
        }
        public void Accounts_Changed(params LMAX.Common.Account[] _items)
        {
            NotifyAllCurrency(_items);
        }

        public void Accounts_Added(params LMAX.Common.Account[] _items)
        {
            NotifyAllCurrency(_items);
        }

        /// <summary>
        /// A deleted position is reported with its own values and stays in m_positions.
        /// </summary>
        public void Positions_Deleted(params LMAX.Common.Position[] _items)
        {
            NotifyAllPositions(_items);
        }
        public void Positions_Changed(params LMAX.Common.Position[] _items)
        {
            NotifyAllPositions(_items);
        }

        public void Positions_Added(params LMAX.Common.Position[] _items)
        {
            NotifyAllPositions(_items);
        }

        #region management methods
        // def
        public MTPA_OrdrsProcessingBasis OrdresProcessingBasis
        {
            get
            {
                // The host is told to match orders by order request id.
                return MTPA_OrdrsProcessingBasis.MTPA_PROCESS_BY_ORDREQUESTID;
            }
        }
        public string PropertyWindowCLSID
        {
            get
            {
                return "{6459b07f-7733-43a2-b2b4-0db9d38c5962}";
            }
        }

        public void RequestMarketPosition(string BrokerSymbolName)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Reference-counted: the first call for a symbol subscribes the proxy feed and stores 1,
        /// and later calls only add one. For example, two calls give a count of 2, so
        /// UnsubscribeFromRTImpl must run twice before the feed is dropped. If the request or the
        /// subscribe throws, no count is stored.
        /// </summary>
        public void SubscribeToRT(string BrokerSymbolName)
        {
            int cnt;
            if (m_subscribed_symbols.ContainsKey(BrokerSymbolName))
            {
                m_subscribed_symbols.TryGetValue(BrokerSymbolName, out cnt);
                m_subscribed_symbols[BrokerSymbolName] = ++cnt;
                return;
            }

            LMAX.Common.RTDataRequest req = GetRequest(BrokerSymbolName);
            Impl.Service.Symbology.RT.SubscribeToRT(req, OnRealTime);
            m_subscribed_symbols[BrokerSymbolName] = 1; // for refcount
        }
        public void UnsubscribeFromRT(string BrokerSymbolName)
        {
            UnsubscribeFromRTImpl(BrokerSymbolName);
        }

        public string get_BrokerSymbolName(MTPA_MCSymbolInfo MCSymbolInfo)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Feed callback; ticks are handled on m_channel and are dropped once the channel is gone.
        /// </summary>
        public void OnRealTime(params LMAX.Common.RTTick[] data)
        {
            _async(() =>
            {
                OnRealTimeImpl(data);
            });
        }
        public void OnRealTimeImpl(params LMAX.Common.RTTick[] data)
        {
            foreach (LMAX.Common.RTTick tick in data)
            {
                // Ticks are skipped when no host is attached or when their instrument id has no
                // broker symbol.
                if (m_adviser != null)
                {
                    string broker_symbol = BrokerSymbol(tick.InstrumentID);
                    if(!string.IsNullOrEmpty(broker_symbol))
                    {
                        // The newer host interface also takes volume; otherwise only the price is
                        // sent.
                        if (m_adviser5 != null)
                        {
                            m_adviser5.OnRealTime(broker_symbol, SymbolUtils.MCTickType(tick.Data.Field), (double)tick.Data.Price,
                                (long)tick.Data.Volume);
                        }
                        else
                        {
                            m_adviser.OnRealTime(broker_symbol, SymbolUtils.MCTickType(tick.Data.Field), (double)tick.Data.Price);
                        } 
                    }
                }
            }
            
        }
        /// <summary>
        /// Requests bid and ask fields only; a null instrument becomes a COMException for the host.
        /// </summary>
        private LMAX.Common.RTDataRequest GetRequest(string BrokerSymbolName)
		{
			LMAX.Common.Instrument inst = SymbolFinder.GetByName(BrokerSymbolName);
			if (object.ReferenceEquals(null, inst))
			{
				throw new System.Runtime.InteropServices.COMException("Unknown symbol");
			}

			return new LMAX.Common.RTDataRequest(inst, LMAX.Common.FieldType.Bid | LMAX.Common.FieldType.Ask); 
		}

        private void UnsubscribeFromRTAll()
        {
            UnsubscribeFromRTAllImpl();
        }

        private void UnsubscribeFromRTAllImpl()
        {

            // Iterates a copy because entries are removed from m_subscribed_symbols inside the
            // loop; each symbol is unsubscribed once, whatever its count.
            Dictionary<string, int> dd = new Dictionary<string, int>(m_subscribed_symbols);
            foreach (var kvp in dd)
            {
                LMAX.Common.RTDataRequest req = GetRequest(kvp.Key);
                Impl.Service.Symbology.RT.UnSubscribeFromRT(req, OnRealTime);
                m_subscribed_symbols.Remove(kvp.Key);
            }
            m_subscribed_symbols.Clear();
        }
        /// <summary>
        /// Lowers the symbol's count: 2 becomes 1 and the feed stays, while 1 becomes 0, the feed
        /// is dropped and the entry is removed. Symbols never subscribed are ignored.
        /// </summary>
        public void UnsubscribeFromRTImpl(string BrokerSymbolName)
        {
            if (m_subscribed_symbols.ContainsKey(BrokerSymbolName))
            {
                int cnt;
                m_subscribed_symbols.TryGetValue(BrokerSymbolName, out cnt);
                --cnt;
                if (cnt == 0)
                {
                    LMAX.Common.RTDataRequest req = GetRequest(BrokerSymbolName);
                    Impl.Service.Symbology.RT.UnSubscribeFromRT(req, OnRealTime);
                    m_subscribed_symbols.Remove(BrokerSymbolName);
                    return;
                }
                m_subscribed_symbols[BrokerSymbolName] = cnt;
            }
        }
        public MTPA_MCSymbolInfo2 get_MCSymbolInfo(string BrokerSymbolName)
        {
            LMAX.Common.Instrument inst = SymbolFinder.GetByName(BrokerSymbolName);

            // Unknown or nameless instruments still get default symbol info instead of an error.
            if (object.ReferenceEquals(null, inst) || inst.Name == null)
            {
                return SymbolUtils.DefaultMCSymbol(BrokerSymbolName);
            }

            return SymbolUtils.MTPA_MCSymbolInfo2FromInstrument(inst);
        }
        #endregion
		#region TInstanceBase implementation
		private LMAX.Common.ISymbolFinder SymbolFinder { get { return Impl.Service.SymbolFinder; } }
        #endregion

        #region ITradingPluginInfo2
        public string get_BrokerSymbolName(MTPA_MCSymbolInfo2 MCSymbolName)
        {
            return MCSymbolName.SymbolName;
        }
        #endregion ITradingPluginInfo2

        #region ITPSerializable
        /// <summary>
        /// Connection parameters are kept as UTF-16 text, which Connect parses back through
        /// ToString.
        /// </summary>
        public byte[] SerializeConnectionParams(object Val)
        {
            return Encoding.Unicode.GetBytes(Val.ToString());
        }
        public object DeSerializeConnectionParams(byte[] Stream)
        {
            return Encoding.Unicode.GetString(Stream);
        }
        /// <summary>
        /// Trader parameters are not stored; both directions return null.
        /// </summary>
        public byte[] SerializeTraderAdditionalParams(object Val)
        {
            return null;
        }
        public object DeSerializeTraderAdditionalParams(byte[] Stream)
        {
            return null;
        }
        #endregion
        #region ITraderPropertiesInfo interface methods

        /// <summary>
        /// Only the account property has a value: the first account's id, read fresh each time into
        /// m_accounts. No accounts, or any other property, gives null.
        /// </summary>
        public object get_Property(int TraderId, object _additional_params, MTPA_TraderProperties _property)
        {
            switch (_property)
            {
                case MTPA_TraderProperties.MTPA_ACCOUNT:
                    m_accounts = Impl.Service.TradingData.Accounts.Items;
                    if (m_accounts.Length > 0)
                    {
                        return m_accounts[0].ID;
                    }
                    break;
                default:
                    return null;
            }
            return null;
        }
        #endregion ITraderPropertiesInfo interface methods
        #region ITPOrdersModify methods

        public void ModifyOrder(int TraderId, int OrderID, string BrokerSymbolName, string Account, object AdditionalParams, MTPA_SOrder Order, 
            MTPA_ModifiableOrderFields fFields)
        {
            throw new System.NotSupportedException();
        }
        public MTPA_ModifiableOrderFields ModifiableFields
        {
            get
            {            
                // Stop loss, take profit, expiration and quantity are the editable fields.
                return  (MTPA_ModifiableOrderFields.MTPA_SL 
                    | MTPA_ModifiableOrderFields.MTPA_TP 
                    | MTPA_ModifiableOrderFields.MTPA_EXPIRATION
                    | MTPA_ModifiableOrderFields.MTPA_ORDER_QTY);
            }
        }

        public void ModifyOrder(int TraderId, int OrderID, string BrokerSymbolName, string Account, object AdditionalParams, MTPA_SOrder3 Order,
            MTPA_ModifiableOrderFields fFields)
        {
            // Normalized on the caller's thread; ModifyOrderImpl then runs on m_channel with that
            // value while the caller waits.
            MTPA_SOrder3 no3=OrderUtils.NormalizeOrder3(Order);
            m_channel.DoSync(() => ModifyOrderImpl(OrderID, BrokerSymbolName,Account, no3, fFields));
        }
        #endregion
        #region ITradingPluginInfo3 members

        public string[] Accounts
        {
            get
            {
                // Ids of all accounts in the proxy's current list; AccountNames returns the same
                // ids.
                return new List<LMAX.Common.Account>(Impl.Service.TradingData.Accounts.Items).ConvertAll(
                    acc => acc.ID).ToArray();
            }
        }

        public string[] AccountNames
        {
            get { return Accounts; }
        }
        #endregion
        // helpers
        private void _async(TVoidFunc _fun)
        {
            // Work is dropped when there is no channel, that is, before Initialize or after
            // Uninitialize.
            if (m_channel != null)
            {
                m_channel.DoAsync(_fun);
            }
        }
        /// <summary>
        /// Removes subscriptions while the proxy still exists, then disposes its service and the
        /// proxy. m_impl is null afterward, so the next use of Impl builds a new proxy.
        /// </summary>
        private void _free_impl()
        {
            UnSubscribeAll();
            if (!object.ReferenceEquals(null, m_impl))
            {
                Impl.Service.Dispose();
                m_impl.Dispose();
            }
            m_impl = null;
        }

        void UnSubscribeAll()
        {
            // No proxy means nothing was subscribed; returning here also keeps Impl from creating
            // one.
            if (m_impl == null)
            {
                return;
            }
            // Each handler group is detached only if its flag says it was attached, and errors are
            // logged, not thrown. The flags are reset at the end so the Resubscribe methods attach
            // again on a new proxy.
            Impl.Service.Connection.ConnectionStateChanged -= Connection_ConnectionStateChanged;
            // unsubscribe from market data
            UnsubscribeFromRTAll();

            if (subscribed_accounts)
            {
                try
                {
                    Impl.Service.TradingData.AccountBalance.Added -= AccountBalance_Added;
                    Impl.Service.TradingData.AccountBalance.Changed -= AccountBalance_Changed;
                    Impl.Service.TradingData.AccountBalance.Deleted -= AccountBalance_Deleted;
                    Impl.Service.TradingData.Accounts.Added -= Accounts_Added;
                    Impl.Service.TradingData.Accounts.Changed -= Accounts_Changed;
                    Impl.Service.TradingData.Accounts.Deleted -= Accounts_Deleted;
                }
                catch (Exception e)
                {
                    Trace.TraceError(e.ToString());
                }
            }
            if (subscribed_orders)
            {
                try
                {
                    Impl.Service.TradingData.Orders.Added -= Orders_Added;
                    Impl.Service.TradingData.Orders.Changed -= Orders_Changed;
                }
                catch (Exception e)
                {
                    Trace.TraceError(e.ToString());
                }
            }
            if (subscribed_positions)
            {
                try
                {
                    Impl.Service.TradingData.Positions.Added -= Positions_Added;
                    Impl.Service.TradingData.Positions.Changed -= Positions_Changed;
                    Impl.Service.TradingData.Positions.Deleted -= Positions_Deleted;
                }
                catch (Exception e)
                {
                    Trace.TraceError(e.ToString());
                }
            }
            subscribed_positions = subscribed_orders = subscribed_accounts = false;
        }
        #region OrdersManagement
        /// <summary>
        /// Looks up the instrument id and records the id-to-symbol mapping, so notifications for
        /// orders placed here map back to the host's symbol name.
        /// </summary>
        private long Instrument_id(string BrokerSymbolName)
        {
            long id=SymbolFinder.GetByName(BrokerSymbolName).MyID;
            m_id_2_symbol[id] = BrokerSymbolName;
            return id;
        }
        /// <summary>
        /// Returns the cached name if there is one. Otherwise it asks symbology by the id as text
        /// and caches a non-empty name; if none is found, it returns null after a warning.
        /// </summary>
        internal string BrokerSymbol(long inst_id)
        {
            string sym;
            if (m_id_2_symbol.TryGetValue(inst_id, out sym))
            {
                return sym;
            }
            LMAX.Common.Instrument _inst;
            Impl.Service.Symbology.TryGetByID(inst_id.ToString(), out _inst);
            if (_inst != null && _inst.Name!=null && _inst.Name != "")
            {
                sym = _inst.Name;
                m_id_2_symbol[inst_id] = sym;
            }
            if (string.IsNullOrEmpty(sym))
            {
                Trace.TraceWarning("!!!ALARMA!!! Not fountd Instrument for ID[{0}]", inst_id);
            }
            return sym;
        }

        /// <summary>
        /// Cancels by MC id, and unknown ids are ignored. Any pending modification is dropped and
        /// saved to the table before the broker call, so it stays dropped even if the cancel fails.
        /// </summary>
        public void CancelOrderImpl(int TraderId, int OrderID)
        {
            Trace.TraceInformation("CancelOrder MC_ID {0}", OrderID);
            SActiveOrder ao = m_Orders.ActiveOrder(OrderID);
            if (ao == null)
                return;
            ao.CancelModify();
            // save BR state(for example Pending modify/cancel ==> Pending)
            m_Orders.ReplaceAO(OrderID, ao);
            try
            {
                Trace.TraceInformation("CancelOrder Broker_ID {0}", ao.BrokerID);
                Trading.CancelOrder(ao.BrokerID);
            }
            catch (Exception e)
            {
                MTPA_OrdrsStatus state=MTPA_OrdrsStatus.MTPA_OS_RejectByTS;
                // Broker ids containing the text 0| get the cancel-flagged reject state; all
                // others get a plain reject.
                if (ao.BrokerID.Contains(@"0|")) state = MTPA_OrdrsStatus.MTPA_OS_RejectByTS_fCancel;
                OnOrderState(OrderID, ao.BrokerID, state, ao.BrokerSpecificID,
                        ao.Symbol, ao.Account, ao.Order3, e.Message);
            }
        }

        /// <summary>
        /// Market orders accept fill-or-kill only; every other category accepts none,
        /// immediate-or-cancel, fill-or-kill and day.
        /// </summary>
        public int[] get_SupportedTIFs(MTPA_OrdrCtgry OrderCategory)
        {
            switch (OrderCategory)
            {
                case MTPA_OrdrCtgry.MTPA_MARKET:
                    return new int[] { (int)MTPA_OrdrExecRestriction.MTPA_EXEC_FILL_OR_KILL };
            }
            return new int[] { 
                (int)MTPA_OrdrExecRestriction.MTPA_EXEC_NONE, 
                (int)MTPA_OrdrExecRestriction.MTPA_EXEC_IMMEDIATE_OR_CANCEL, 
                (int)MTPA_OrdrExecRestriction.MTPA_EXEC_FILL_OR_KILL, 
                (int)MTPA_OrdrExecRestriction.MTPA_EXEC_DAY 
                };
        }
        #endregion // OrdersManagement
    } // TradingPlugin
}
