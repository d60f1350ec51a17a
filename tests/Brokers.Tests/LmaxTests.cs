/*
 * Tests the server and the plug-in's OrderTable directly, in process, without remoting.
 * LoggedInServer builds a server from CoreAccessor and logs it in; the server tests place and
 * cancel orders and watch Orders.Changed. The OrderTable tests hand it broker Order updates, real
 * or built by hand, and check how it maps its own order ids to broker order ids and which action
 * OnAOState reports.
 */
using System.Collections.Generic;
using ATPluginInterfaceInterop;
using LMAX.Common;
using LMAX.Server;
using LMAX.TradingPlugin;
using Xunit;

namespace Brokers.Tests
{
    public class LmaxTests
    {
        /// <summary>EUR/USD in the broker stand-in's catalogue, priced well above the limits below.</summary>
        const long EurUsd = 101;

        /// <summary>
        /// The same LoginParams both create the server and log it in; tests that pass the same user
        /// name share one login.
        /// </summary>
        static ILMAXServer LoggedInServer(string user)
        {
            LoginParams lp = new LoginParams("https://broker.invalid", user, "pwd", Com.Lmax.Api.ProductType.CFD_DEMO);
            ILMAXServer server = new CoreAccessor().Server(lp);
            server.Connection.Login(lp);
            return server;
        }

        static MTPA_SOrder3 BuyLimit(int qty, double price)
        {
            return new MTPA_SOrder3 { Action = MTPA_OrdrActn.eMTPA_OA_Buy, Category = MTPA_OrdrCtgry.MTPA_LIMIT, Quantity = qty, LimitPrice = price };
        }

        [Fact]
        public void ServerPlacesAndCancelsOrdersByTheIdItReturns()
        {
            ILMAXServer server = LoggedInServer("place-cancel");
            List<Order> updates = new List<Order>();
            // Subscribing before placing captures every update; reading the last entry right after
            // CancelOrder expects Changed to fire before CancelOrder returns.
            server.TradingData.Orders.Changed += items => updates.AddRange(items);

            string id = server.Trading.PlaceOrder(new OrderPlaceParams { InstrumentID = EurUsd, Category = OrderCategory.Limit, IsBuy = true, Price = 0.5, Conracts = 2, TIF = Com.Lmax.Api.TimeInForce.GoodTilCancelled });
            Order placed = Assert.Single(server.TradingData.Orders.Items);
            Assert.Equal(id, placed.BrokerOrderId);
            Assert.True(placed.IsRealStatus);

            server.Trading.CancelOrder(id);
            Assert.Equal(OrderState.Cancelled, updates[updates.Count - 1].State);
            // Once cancelled, the same id can no longer be cancelled and the server throws
            // LMAXException.
            Assert.Throws<LMAXException>(() => server.Trading.CancelOrder(id));
        }

        [Fact]
        public void ASharedLoginStaysOpenUntilItsLastClientLetsGo()
        {
            ILMAXServer first = LoggedInServer("shared");
            // second never calls Login itself, yet it must still be logged in after first is
            // disposed, because it shares the "shared" login.
            ILMAXServer second = new CoreAccessor().Server(new LoginParams("https://broker.invalid", "shared", "pwd", Com.Lmax.Api.ProductType.CFD_DEMO));
            first.Dispose();
            Assert.True(second.Connection.IsLoggedIn);
            second.Dispose();
        }

        [Fact]
        public void LoginNeedsCompleteParameters()
        {
            ILMAXServer server = new CoreAccessor().Server(new LoginParams("https://broker.invalid", "incomplete", "", Com.Lmax.Api.ProductType.CFD_DEMO));
            // An empty password makes AccureLogin throw and leaves the connection logged out.
            Assert.Throws<LMAXException>(() => server.Connection.AccureLogin());
            Assert.False(server.Connection.IsLoggedIn);
        }

        [Fact]
        public void OrderTableFollowsAnOrderThroughModifyAndFill()
        {
            ILMAXServer server = LoggedInServer("table");
            Order last = null;
            // The handler keeps only the last order of each change batch.
            server.TradingData.Orders.Changed += items => last = items[items.Length - 1];
            OrderTable table = new OrderTable(new TradingPlugin());
            SActiveOrder.eModeAction action;

            SActiveOrder ao = new SActiveOrder(BuyLimit(3, 0.5), "EUR/USD", "acc", EurUsd);
            string first = server.Trading.PlaceOrder(ao.OrderPlaceParams);
            int mc = table.OnNewActiveOrder(first, ao);
            // The broker's update for the new order must map back to the same id that
            // OnNewActiveOrder returned.
            Assert.Equal(mc, table.OnAOState(last, out action));
            Assert.Equal(MTPA_OrdrsStatus.MTPA_OS_Submitted, table.ActiveOrder(mc).State);

            SActiveOrder changed = new SActiveOrder(BuyLimit(5, 0.6), "EUR/USD", "acc", EurUsd) { MC_ID = mc };
            // The table answers the change with eOMCancel; only after the broker's cancel update
            // does OnAOState report eOMPlace.
            Assert.Equal(SActiveOrder.eModeAction.eOMCancel, table.ModifyOrder(changed, MTPA_ModifiableOrderFields.MTPA_TP));
            server.Trading.CancelOrder(first);
            table.OnAOState(last, out action);
            Assert.Equal(SActiveOrder.eModeAction.eOMPlace, action);

            SActiveOrder pending = table.ActiveOrder(mc);
            // The pending order takes the new limit price of 0.6 but keeps quantity 3, although
            // the change asked for 5.
            Assert.Equal(0.6, pending.Order3.LimitPrice);
            Assert.Equal(3, pending.Order3.Quantity);
            pending.BrokerID = server.Trading.PlaceOrder(pending.OrderPlaceParams);
            // After ReplaceAO the old broker id maps to 0 and the new one to the table's id.
            table.ReplaceAO(mc, pending);
            Assert.Equal(0, table.GetMCID(first));
            Assert.Equal(mc, table.GetMCID(pending.BrokerID));

            // A fill built by hand marks the order final with 3 filled; FinalizeOrder then removes
            // it, so ActiveOrder returns null.
            table.OnAOState(new Order { BrokerOrderId = pending.BrokerID, State = OrderState.Filled, Quantity = 3, FilledQuantity = 3 }, out action);
            Assert.True(table.ActiveOrder(mc).is_final);
            Assert.Equal(3, table.ActiveOrder(mc).Filled);
            table.FinalizeOrder(mc);
            Assert.Null(table.ActiveOrder(mc));
        }

        [Fact]
        public void UnconfirmedOrUnknownOrdersAreNotModified()
        {
            OrderTable table = new OrderTable(new TradingPlugin());
            SActiveOrder ao = new SActiveOrder(BuyLimit(1, 1.0), "EUR/USD", "acc", 1);
            int mc = table.OnNewActiveOrder("a|1", ao);
            SActiveOrder changed = new SActiveOrder(BuyLimit(1, 2.0), "EUR/USD", "acc", 1) { MC_ID = mc };
            // No state update has confirmed "a|1" yet, so ModifyOrder throws.
            Assert.ThrowsAny<System.Exception>(() => table.ModifyOrder(changed, MTPA_ModifiableOrderFields.MTPA_TP));

            SActiveOrder.eModeAction action;
            // An update for a broker id the table never saw yields eOASkip.
            table.OnAOState(new Order { BrokerOrderId = "other|1" }, out action);
            Assert.Equal(SActiveOrder.eModeAction.eOASkip, action);
        }

        [Fact]
        public void CancelDropsAPendingModification()
        {
            OrderTable table = new OrderTable(new TradingPlugin());
            SActiveOrder ao = new SActiveOrder(BuyLimit(1, 1.0), "EUR/USD", "acc", 1);
            int mc = table.OnNewActiveOrder("b|1", ao);
            SActiveOrder.eModeAction action;
            // The Working update confirms the order, so the modification that follows is accepted.
            table.OnAOState(new Order { BrokerOrderId = "b|1", State = OrderState.Working }, out action);
            table.ModifyOrder(new SActiveOrder(BuyLimit(1, 2.0), "EUR/USD", "acc", 1) { MC_ID = mc }, MTPA_ModifiableOrderFields.MTPA_TP);

            // CancelModify puts back the limit price of 1.0; the following Cancelled update then
            // yields eOANone rather than a re-place, and the order's state becomes Cancelled.
            ao.CancelModify();
            Assert.Equal(1.0, ao.Order3.LimitPrice);
            table.OnAOState(new Order { BrokerOrderId = "b|1", State = OrderState.Cancelled }, out action);
            Assert.Equal(SActiveOrder.eModeAction.eOANone, action);
            Assert.Equal(MTPA_OrdrsStatus.MTPA_OS_Cancelled, ao.State);
        }
    }
}
