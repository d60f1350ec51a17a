/*
 * Places and cancels orders through the session of the core context and exposes its position,
 * account, balance and order collections. PlaceOrder records each order in the order collection
 * before sending it, removes it again with the error message when an LMAXException is raised, and
 * returns a string that packs the instruction id together with the instrument id. CancelOrder
 * unpacks that same string to build its cancel request. Dispose releases the four collections
 * once.
 */
using System;
using Com.Lmax.Api;
using Com.Lmax.Api.Order;
using LMAX.Common;
using System.Diagnostics;

namespace LMAX.Server
{
	sealed class Trading : LMAX.Common.Utils.MarshalByRefObjectInfiniteLifeTime, ITrading, ITradingData
		, IDisposable
	{
		readonly ICore m_ctx;

		readonly Positions m_positions;
		readonly Accounts m_accounts;
		readonly AccountBalances m_account_balances;
		readonly Orders m_orders;

		private volatile bool disposed = false;

		public Trading(ICore m_ctx)
		{
			this.m_ctx = m_ctx;

			m_positions = new Positions(m_ctx);
			m_accounts = new Accounts(m_ctx);
			m_account_balances = new AccountBalances(m_ctx);
			m_orders = new Orders(m_ctx);
		}

		public string PlaceOrder(OrderPlaceParams _params)
		{
			// send request
			String _order_id = Utils.RequestIDGenStr;
			try
			{
				switch (_params.Category)
				{
					case OrderCategory.Limit:
						// The order is recorded before it is sent, so the entry exists even if
						// sending fails; the catch below undoes it.
						m_orders.Add(_params, _order_id);
						// The success callback only checks that the id reported back equals the id
						// that was sent.
						m_ctx.Session.PlaceLimitOrder(
							new LimitOrderSpecification(_order_id, _params.InstrumentID
								, (decimal)_params.Price, _params.ConractsForPlace, _params.TIF)
							, id => { Trace.Assert(_order_id == id); }
							, Utils.FailureCallback(string.Format("place order {0} failed", _params))
						);
						break;
					case OrderCategory.Market:
						m_orders.Add(_params, _order_id);
						m_ctx.Session.PlaceMarketOrder(
							new MarketOrderSpecification(_order_id, _params.InstrumentID
								, _params.ConractsForPlace, _params.TIF)
								, id => { Trace.Assert(_order_id == id); }
							, Utils.FailureCallback(string.Format("place order {0} failed", _params))
						);
						break;
					case OrderCategory.Stop:
						m_orders.Add(_params, _order_id);
						m_ctx.Session.PlaceStopOrder(
							new StopOrderSpecification(_order_id, _params.InstrumentID
								, (decimal)_params.Price, _params.ConractsForPlace, _params.TIF)
								, id => { Trace.Assert(_order_id == id); }
							, Utils.FailureCallback(string.Format("place order {0} failed", _params))
						);
						break;
					default:
						// An unsupported category lands in the catch, so the caller still gets an
						// id string but the order is removed.
						throw new LMAXException(string.Format("OrderCategory {0} not supported", _params.Category));
				}
			}
			catch (LMAXException _e)
			{
				m_orders.Remove(_params, _order_id, _e.Message);
			}
			return LMAX.Common.Utils.OrderID2String(_order_id, _params.InstrumentID);
		}

		public void CancelOrder(string _id)
		{
			string _instructionID;
			long _instrumentID;
			LMAX.Common.Utils.String2OrderID(_id, out _instructionID, out _instrumentID);
			// A new request id is generated for the cancel itself, the order's instruction id goes
			// in as the target, and success is ignored.
			m_ctx.Session.CancelOrder(
				new CancelOrderRequest(Utils.RequestIDGenStr, _instrumentID, _instructionID)
				, id => { return; }
				, Utils.FailureCallback(string.Format("cancel order {0} failed", _id))
			);
		}

		public IAccounts Accounts
		{
			get { return m_accounts; }
		}

		public IAccountBalance AccountBalance
		{
			get { return m_account_balances; }
		}

		public IPositions Positions
		{
			get { return m_positions; }
		}

		public IOrders Orders
		{
			get { return m_orders; }
		}

		public void Dispose()
		{
			if (disposed)
				return;
			// The flag is set first, so a second Dispose returns early without disposing the
			// collections twice.
			disposed = true;
			m_positions.Dispose();
			m_accounts.Dispose();
			m_account_balances.Dispose();
			m_orders.Dispose();
		}
	};
}
