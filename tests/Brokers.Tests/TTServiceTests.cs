/*
 * Hosts the service in this process on a loopback net.tcp port and drives it through a duplex
 * client channel whose callbacks are stored by a call recorder. The test keeps one order: register
 * the client id, connect, wait for the connection-state callback to report Logged, then subscribe
 * the single account to order, position and balance updates before it places any order. Each order
 * step blocks in WaitFor until the matching callback has been recorded. The assertions therefore
 * do not race the service's notifications. The host is aborted in finally, so a failed assertion
 * still releases the port.
 */
extern alias tt;
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using tt::TTATPlugin.TTServiceRef;
using Xunit;

namespace Brokers.Tests
{
    /// <summary>
    /// 030's TT service driven by its client as the TT plug-in drives it: register, connect, then
    /// orders and the callbacks they cause. The service is hosted over net.tcp on this machine,
    /// since Mono's WCF has no duplex named pipes.
    /// </summary>
    public class TTServiceTests
    {
        /// <summary>
        /// Callbacks do not wait for a captured synchronization context. Multiple concurrency lets
        /// a callback be delivered while a service call from the test thread is still in progress.
        /// </summary>
        [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
        public sealed class Client : CallRecorder, ITTCallbacks
        {
            /// <summary>
            /// Each callback only records its name and some of its arguments. The WaitFor
            /// predicates below index into that argument list, so the order passed to Record is the
            /// order the test depends on.
            /// </summary>
            public void TTInfo(int code, int addressee, string message) { Record("TTInfo", code, addressee, message); }
            public void OnConnectionState(int state) { Record("OnConnectionState", state); }
            public void OnRealTime(RTTick tick) { Record("OnRealTime", tick.SymbolHash, tick.Price, tick.Field); }
            public void OnStatusLine(SLData data) { Record("OnStatusLine", data.SymbolHash, data.Last); }
            public void OnSymbolSearch(string pattern, Symbol[] symbols) { Record("OnSymbolSearch", pattern, symbols); }
            public void OnDOM(int id, DOMData data) { Record("OnDOM", id, data.Levels.Count); }
            public void OnBalance(string account, double balance) { Record("OnBalance", account, balance); }
            /// <summary>
            /// Recorded as account [0], symbol hash [1], quantity [2], average price [3] and profit
            /// [4]; the currency is dropped.
            /// </summary>
            public void OnPosition(string account, string symbol_hash, int quantity, double avg_price, double pl, string currency) { Record("OnPosition", account, symbol_hash, quantity, avg_price, pl); }
            public void OnPositionPL(string account, string symbol_hash, double openPL, string currency) { Record("OnPositionPL", account, symbol_hash, openPL); }
            /// <summary>
            /// Records account [0], symbol hash [1], id [2], q [3], qFilled [4], state [5] and
            /// priceFill [6]. The action, both prices, broker id and time-in-force values are not
            /// kept.
            /// </summary>
            public void OnOrderState(string account, string symbol_hash, int id, int q, int qFilled, int action, double priceL, double priceS, double priceFill, int state, string brokerID, int TIFType, DateTime TIFDate)
            { Record("OnOrderState", account, symbol_hash, id, q, qFilled, state, priceFill); }
        }

        /// <summary>
        /// Codes compared with recorded callback arguments: Submitted, Cancelled and Filled with
        /// the order state at index 5, and Logged with the connection state. Cancelled and Logged
        /// share 2 but are never compared with the same callback.
        /// </summary>
        const int Submitted = 1, Cancelled = 2, Filled = 3, Logged = 2;

        [Fact]
        public void TheServiceConnectsPlacesAndCancelsOrders()
        {
            // Binding to port 0 lets the operating system choose a free port. The listener is
            // stopped again so the service host can bind that number.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Uri address = new Uri("net.tcp://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port + "/TTServiceLib/TTService");
            free.Stop();
            ServiceHost host = new ServiceHost(typeof(TTServiceLib.TTService));
            // Security is off on this endpoint, and the client below uses the same binding
            // settings, so the two ends match.
            host.AddServiceEndpoint(typeof(ITTService), new NetTcpBinding(SecurityMode.None), address);
            host.Open();
            try
            {
                Client client = new Client();
                // The InstanceContext wraps the recorder, so every callback the service sends on
                // this channel is recorded there.
                ITTService service = new DuplexChannelFactory<ITTService>(new InstanceContext(client), new NetTcpBinding(SecurityMode.None), new EndpointAddress(address)).CreateChannel();
                // A new GUID makes the key unique for each run. The core id is the key followed by
                // "1", and the registration id wraps the core between "TTPlugin|" and "|1". Every
                // later call passes the core as its first argument.
                string key = Guid.NewGuid().ToString("N"), core = key + "1", id = "TTPlugin|" + core + "|1";
                service.Register(id);
                // An app key of one space makes Connect return false; the same call with the real
                // key then returns true.
                Assert.False(service.Connect(new ConnectionParams { AppKey = " ", Type = 1 }));
                Assert.True(service.Connect(new ConnectionParams { AppKey = key, Type = 1 }));
                // The test does not rely on Connect's return value alone: it waits until the
                // connection state reaches Logged before asking for accounts.
                client.WaitFor("OnConnectionState", _a => (int)_a[0] == Logged);
                // Assert.Single both checks that exactly one account is listed and returns it.
                string account = Assert.Single(service.AccountsList(core));
                service.OrderUpdatesSubscribe(core, account);
                service.MarketPositionUpdatesSubscribe(core, account);
                service.BalanceUpdatesSubscribe(core, account);
                service.AddTicker(core, "es-hash", "ES");
                // The description is a semicolon-separated string whose second field holds the
                // instrument's full name.
                Assert.Equal("E-mini S&P 500", service.SymbolByHash(core, "es-hash").Description.Split(';')[1]);

                // A buy of 2 at limit 100 is expected to rest: the test waits for Submitted on
                // this id before cancelling it.
                int resting = service.PlaceOrder(core, "es-hash", account, new Order { IsBuy = true, Quantity = 2, PriceLimit = 100 });
                client.WaitFor("OnOrderState", _a => (int)_a[2] == resting && (int)_a[5] == Submitted);
                Assert.True(service.CancelOrder(core, resting));
                client.WaitFor("OnOrderState", _a => (int)_a[2] == resting && (int)_a[5] == Cancelled);
                // Cancelling the same id a second time returns false because the order has already
                // been cancelled.
                Assert.False(service.CancelOrder(core, resting));

                // With no limit price the order fills. The wait requires state Filled with all 3
                // lots filled, and the fill price at index 6 is taken from that callback.
                int market = service.PlaceOrder(core, "es-hash", account, new Order { IsBuy = true, Quantity = 3 });
                double price = (double)client.WaitFor("OnOrderState", _a => (int)_a[2] == market && (int)_a[5] == Filled && (int)_a[4] == 3)[6];
                // After one fill of 3 lots, the position's average price must equal that fill
                // price.
                client.WaitFor("OnPosition", _a => (string)_a[1] == "es-hash" && (int)_a[2] == 3 && (double)_a[3] == price);
                client.WaitFor("OnBalance", _a => (string)_a[0] == account);
                // An unknown symbol hash makes PlaceOrder return -1 instead of an order id.
                Assert.Equal(-1, service.PlaceOrder(core, "nothing", account, new Order { IsBuy = true, Quantity = 1 }));
                service.UnRegister(id);
            }
            finally
            {
                // Abort rather than Close, so teardown does not wait on channels that may still be
                // open.
                host.Abort();
            }
        }
    }
}
