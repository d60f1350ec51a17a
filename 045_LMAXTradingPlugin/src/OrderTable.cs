using System;
using System.Collections.Generic;
using System.Threading;
using ATPluginInterfaceInterop;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Brokers.Tests")]

namespace LMAX.TradingPlugin
{
    /// <summary>
    /// A platform order as the plug-in tracks it: the platform's order, its broker id and its
    /// state. The broker can't modify an order, so a modification cancels the live order and keeps
    /// the new one pending until the cancel is confirmed; the old order is kept for a restore.
    /// </summary>
    public sealed class SActiveOrder
    {
        public enum eModeAction { eOANone, eOASkip, eOMPlace, eOMCancel }

        public SActiveOrder(MTPA_SOrder3 _order, string _symbol, string _account, long _symbol_id)
        {
            Order3 = _order;
            Symbol = _symbol;
            Account = _account;
            SymbolID = _symbol_id;
            State = MTPA_OrdrsStatus.MTPA_OS_Sent;
        }

        public int MC_ID;
        public string BrokerID;
        public MTPA_SOrder3 Order3;
        public readonly string Symbol;
        public readonly long SymbolID;
        public readonly string Account;
        public MTPA_OrdrsStatus State;
        public int Filled;
        public double FilledPriceD;
        /// <summary>False until the broker has confirmed the current state.</summary>
        public bool IsRealState;
        /// <summary>True while a replacement waits for the cancel of the live order.</summary>
        public bool PendingModify;
        private MTPA_SOrder3? m_old_order;

        public string BrokerSpecificID { get { return BrokerID; } }

        public bool is_final
        {
            get
            {
                MTPA_OrdrsStatus s = State & MTPA_OrdrsStatus.eMTPA_OrdrsStatusMask;
                return s == MTPA_OrdrsStatus.MTPA_OS_Filled || s == MTPA_OrdrsStatus.MTPA_OS_Cancelled || s == MTPA_OrdrsStatus.MTPA_OS_RejectByTS;
            }
        }

        public bool IsStopOrder()
        {
            return Order3.Category == MTPA_OrdrCtgry.MTPA_STOP;
        }

        public bool IsSupportedOrder()
        {
            return Order3.Category == MTPA_OrdrCtgry.MTPA_MARKET || Order3.Category == MTPA_OrdrCtgry.MTPA_LIMIT || Order3.Category == MTPA_OrdrCtgry.MTPA_STOP;
        }

        /// <summary>The broker request for the current order, in platform units.</summary>
        public LMAX.Common.OrderPlaceParams OrderPlaceParams
        {
            get
            {
                return new LMAX.Common.OrderPlaceParams
                {
                    InstrumentID = SymbolID,
                    Category = Order3.Category == MTPA_OrdrCtgry.MTPA_MARKET ? LMAX.Common.OrderCategory.Market
                        : IsStopOrder() ? LMAX.Common.OrderCategory.Stop : LMAX.Common.OrderCategory.Limit,
                    IsBuy = (Order3.Action & MTPA_OrdrActn.eMTPA_OA_Mask) == MTPA_OrdrActn.eMTPA_OA_Buy,
                    Price = IsStopOrder() ? Order3.StopPrice : Order3.LimitPrice,
                    Conracts = Order3.Quantity,
                    TIF = OrderUtils.BrokerTIF(Order3)
                };
            }
        }

        /// <summary>Takes the modified fields of _new, keeping the current order for a restore.</summary>
        public void ApplyModify(MTPA_SOrder3 _new, MTPA_ModifiableOrderFields _fields)
        {
            if (!m_old_order.HasValue)
                m_old_order = Order3;
            MTPA_SOrder3 o = Order3;
            if ((_fields & MTPA_ModifiableOrderFields.MTPA_SL) != 0) o.StopPrice = _new.StopPrice;
            if ((_fields & MTPA_ModifiableOrderFields.MTPA_TP) != 0) o.LimitPrice = _new.LimitPrice;
            if ((_fields & MTPA_ModifiableOrderFields.MTPA_ORDER_QTY) != 0) o.Quantity = _new.Quantity;
            if ((_fields & MTPA_ModifiableOrderFields.MTPA_EXPIRATION) != 0) { o.TIFType = _new.TIFType; o.TIFGTDDate = _new.TIFGTDDate; }
            Order3 = o;
        }

        /// <summary>The modification is confirmed: the old order is no longer needed.</summary>
        public void CommitModify()
        {
            m_old_order = null;
            PendingModify = false;
        }

        public void RestoreOldOrder()
        {
            if (m_old_order.HasValue)
                Order3 = m_old_order.Value;
            m_old_order = null;
            PendingModify = false;
        }

        /// <summary>Drops a pending modification: the live order stays what the broker holds.</summary>
        public void CancelModify()
        {
            if (PendingModify)
                RestoreOldOrder();
        }
    }

    /// <summary>
    /// The platform's orders by platform id, and the broker ids bound to them. All calls come from
    /// the plug-in's worker thread.
    /// </summary>
    sealed class OrderTable
    {
        private readonly Dictionary<int, SActiveOrder> m_orders = new Dictionary<int, SActiveOrder>();
        private readonly Dictionary<string, int> m_broker_2_mc = new Dictionary<string, int>();
        private readonly HashSet<string> m_finalized = new HashSet<string>();

        /// <summary>The plug-in that owns the table; the table keeps nothing of it.</summary>
        public OrderTable(TradingPlugin _plugin)
        {
        }

        public bool IsFinalizedOrder(string _broker_id) { return _broker_id != null && m_finalized.Contains(_broker_id); }

        public void AddFinalizedBroker(string _broker_id) { if (_broker_id != null) m_finalized.Add(_broker_id); }

        public SActiveOrder ActiveOrder(int _mc_id)
        {
            SActiveOrder ao;
            return m_orders.TryGetValue(_mc_id, out ao) ? ao : null;
        }

        /// <summary>0 when the broker id is bound to no platform order.</summary>
        public int GetMCID(string _broker_id)
        {
            int mc_id;
            return _broker_id != null && m_broker_2_mc.TryGetValue(_broker_id, out mc_id) ? mc_id : 0;
        }

        public int OnNewActiveOrder(string _broker_id, SActiveOrder _ao)
        {
            int mc_id = OrderUtils.Get_NextMC_ID();
            OnNewActiveOrder(mc_id, _broker_id, _ao);
            return mc_id;
        }

        public void OnNewActiveOrder(int _mc_id, string _broker_id, SActiveOrder _ao)
        {
            _ao.MC_ID = _mc_id;
            _ao.BrokerID = _broker_id;
            ReplaceAO(_mc_id, _ao);
        }

        /// <summary>Stores the order under its platform id and binds its current broker id to it.</summary>
        public void ReplaceAO(int _mc_id, SActiveOrder _ao)
        {
            m_orders[_mc_id] = _ao;
            if (_ao.BrokerID != null)
                m_broker_2_mc[_ao.BrokerID] = _mc_id;
        }

        public void FinalizeOrder(int _mc_id)
        {
            SActiveOrder ao = ActiveOrder(_mc_id);
            if (ao == null)
                return;
            m_orders.Remove(_mc_id);
            if (ao.BrokerID != null)
                m_broker_2_mc.Remove(ao.BrokerID);
        }

        /// <summary>
        /// eOMCancel: the live order must be cancelled at the broker, the new one is placed when the
        /// cancel is confirmed. eOANone: the order was already waiting for that cancel, so only the
        /// pending order changed.
        /// </summary>
        public SActiveOrder.eModeAction ModifyOrder(SActiveOrder _new, MTPA_ModifiableOrderFields _fields)
        {
            SActiveOrder ao = ActiveOrder(_new.MC_ID);
            if (ao == null || ao.is_final)
                throw new Exception(string.Format("Order {0} is not active", _new.MC_ID));
            if (ao.PendingModify)
            {
                ao.ApplyModify(_new.Order3, _fields);
                return SActiveOrder.eModeAction.eOANone;
            }
            if (!ao.IsRealState)
                throw new Exception(string.Format("Order {0} is not confirmed by the broker yet", _new.MC_ID));
            ao.ApplyModify(_new.Order3, _fields);
            ao.PendingModify = true;
            ao.State = MTPA_OrdrsStatus.eMTPA_OS_PreModified;
            ao.IsRealState = false;
            return SActiveOrder.eModeAction.eOMCancel;
        }

        /// <summary>
        /// Applies a broker order update to its platform order and says what the plug-in must do
        /// next: eOASkip for an order the platform doesn't know, eOMPlace when the cancel of a
        /// modified order is confirmed and the new order must be placed.
        /// </summary>
        public int OnAOState(LMAX.Common.Order _order, out SActiveOrder.eModeAction _action)
        {
            int mc_id = GetMCID(_order.BrokerOrderId);
            SActiveOrder ao = ActiveOrder(mc_id);
            if (ao == null)
            {
                _action = SActiveOrder.eModeAction.eOASkip;
                return mc_id;
            }
            if (ao.PendingModify && _order.State == LMAX.Common.OrderState.Cancelled)
            {
                m_broker_2_mc.Remove(_order.BrokerOrderId);
                ao.BrokerID = null;
                ao.CommitModify();
                ao.State = MTPA_OrdrsStatus.MTPA_OS_Sent;
                ao.IsRealState = false;
                _action = SActiveOrder.eModeAction.eOMPlace;
                return mc_id;
            }
            ao.State = OrderUtils.MCState(_order.State, _order.IsRealStatus);
            ao.Filled = (int)_order.FilledQuantity;
            ao.FilledPriceD = _order.AvgFillPrice;
            ao.IsRealState = _order.IsRealStatus;
            _action = SActiveOrder.eModeAction.eOANone;
            return mc_id;
        }
    }

    static class OrderUtils
    {
        private static int s_mc_id;

        public static int Get_NextMC_ID() { return Interlocked.Increment(ref s_mc_id); }

        /// <summary>Zeroes the prices that the order's category doesn't use.</summary>
        public static MTPA_SOrder3 NormalizeOrder3(MTPA_SOrder3 _order)
        {
            if (_order.Category == MTPA_OrdrCtgry.MTPA_MARKET) { _order.StopPrice = 0; _order.LimitPrice = 0; }
            else if (_order.Category == MTPA_OrdrCtgry.MTPA_LIMIT) _order.StopPrice = 0;
            else if (_order.Category == MTPA_OrdrCtgry.MTPA_STOP) _order.LimitPrice = 0;
            return _order;
        }

        /// <summary>The broker's time in force; market orders are fill-or-kill (see get_SupportedTIFs).</summary>
        public static Com.Lmax.Api.TimeInForce BrokerTIF(MTPA_SOrder3 _order)
        {
            if (_order.Category == MTPA_OrdrCtgry.MTPA_MARKET) return Com.Lmax.Api.TimeInForce.FillOrKill;
            switch (_order.TIFType)
            {
                case MTPA_OrdrTimeInForce.eMTPA_TIF_DAY: return Com.Lmax.Api.TimeInForce.GoodForDay;
                case MTPA_OrdrTimeInForce.eMTPA_TIF_IOC: return Com.Lmax.Api.TimeInForce.ImmediateOrCancel;
                case MTPA_OrdrTimeInForce.eMTPA_TIF_FOK: return Com.Lmax.Api.TimeInForce.FillOrKill;
                default: return Com.Lmax.Api.TimeInForce.GoodTilCancelled;
            }
        }

        public static MTPA_OrdrsStatus MCState(LMAX.Common.OrderState _state, bool _real)
        {
            switch (_state)
            {
                case LMAX.Common.OrderState.PartiallyFilled: return MTPA_OrdrsStatus.MTPA_OS_PartiallyFilled;
                case LMAX.Common.OrderState.Filled: return MTPA_OrdrsStatus.MTPA_OS_Filled;
                case LMAX.Common.OrderState.Cancelled: return MTPA_OrdrsStatus.MTPA_OS_Cancelled;
                case LMAX.Common.OrderState.Rejected: return MTPA_OrdrsStatus.MTPA_OS_RejectByTS;
                default: return _real ? MTPA_OrdrsStatus.MTPA_OS_Submitted : MTPA_OrdrsStatus.MTPA_OS_Sent;
            }
        }
    }

    static class Utils
    {
        /// <summary>Broker contracts to platform units: one contract is LotSize units.</summary>
        public static decimal NormalizeQty(string _symbol, decimal _qty, decimal _lot_size)
        {
            return _lot_size > 0 ? _qty * _lot_size : _qty;
        }

        /// <summary>Platform units to broker contracts, the reverse of NormalizeQty.</summary>
        public static decimal MiniLotsQty(string _symbol, decimal _qty, decimal _lot_size)
        {
            return _lot_size > 0 ? _qty / _lot_size : _qty;
        }
    }

    static class SymbolUtils
    {
        public static MTPA_RTPriceType MCTickType(LMAX.Common.FieldType _field)
        {
            switch (_field)
            {
                case LMAX.Common.FieldType.Bid: return MTPA_RTPriceType.eMTPA_RTPT_Bid;
                case LMAX.Common.FieldType.Ask: return MTPA_RTPriceType.eMTPA_RTPT_Ask;
                default: return MTPA_RTPriceType.eMTPA_RTPT_Trade;
            }
        }

        /// <summary>For a name the broker doesn't know: only the name is set.</summary>
        public static MTPA_MCSymbolInfo2 DefaultMCSymbol(string _name)
        {
            return new MTPA_MCSymbolInfo2
            {
                SymbolName = _name,
                SymbolRoot = _name,
                SymbolCategory = MTPA_MCSymbolCategories.eMTPA_MCSC_FOREX,
                UnsupportedFields = MTPA_SymbolFields.eMTPA_Symbol_Description | MTPA_SymbolFields.eMTPA_Symbol_Exchange
                    | MTPA_SymbolFields.eMTPA_Symbol_Expiry | MTPA_SymbolFields.eMTPA_Symbol_PutOrCall | MTPA_SymbolFields.eMTPA_Symbol_StrikePrice
            };
        }

        public static MTPA_MCSymbolInfo2 MTPA_MCSymbolInfo2FromInstrument(LMAX.Common.Instrument _inst)
        {
            MTPA_MCSymbolInfo2 info = DefaultMCSymbol(_inst.Name);
            info.SymbolDescription = _inst.Description;
            info.UnsupportedFields &= ~MTPA_SymbolFields.eMTPA_Symbol_Description;
            MTPA_MCSymbolCurrency cur;
            if (Enum.TryParse("eMTPA_MCSC_" + _inst.Currency, out cur))
                info.SymbolCurrency = cur;
            if (_inst.TickSize > 0)
            {
                info.PriceScale = (double)_inst.TickSize;
                info.MinMove = 1;
            }
            info.BigPointValue = (double)_inst.LotSize;
            return info;
        }
    }
}
