/*
 * Drives a TradingPlugin end to end through the host's interface. Each test registers
 * LmaxServerHost, initializes the plug-in with a recording event sink, connects it with a
 * serialized LoginParams string, and then checks the callbacks through WaitFor, which polls the
 * recorded calls for up to 20 s. Tests that connect call Disconnect and Uninitialize in a finally
 * block, so a failed assertion still ends the session. Each login carries a fresh user name, so no
 * two tests share a login.
 */
using System;
using System.Linq;
using ATPluginInterfaceInterop;
using LMAX.Common;
using LMAX.TradingPlugin;
using Microsoft.Win32;
using Xunit;

namespace Brokers.Tests
{
    /// <summary>
    /// The LMAX plug-in driven as the trading host drives it: Initialize with the host's events,
    /// Connect with the stored connection string, then the host's requests. 009 reaches the server
    /// through remoting, served by LmaxServerHost.
    /// </summary>
    public class LmaxPluginTests
    {
        /// <summary>
        /// Only action, category and quantity are set; no limit or stop price is given.
        /// </summary>
        static MTPA_SOrder3 Market(MTPA_OrdrActn _action, int _qty)
        {
            return new MTPA_SOrder3 { Action = _action, Category = MTPA_OrdrCtgry.MTPA_MARKET, Quantity = _qty };
        }

        /// <summary>
        /// Masking with eMTPA_OrdrsStatusMask drops any bits outside the status before comparing,
        /// so a reported status with extra flags set still matches the expected one.
        /// </summary>
        static bool Is(object _status, MTPA_OrdrsStatus _expected)
        {
            return ((MTPA_OrdrsStatus)_status & MTPA_OrdrsStatus.eMTPA_OrdrsStatusMask) == _expected;
        }

        /// <summary>
        /// Register patches Type.GetTypeFromCLSID before Initialize and Connect run; after its
        /// first call it returns at once, so every test may call it.
        /// </summary>
        static TradingPlugin Connected(HostEventsByName _host, string _connection)
        {
            LmaxServerHost.Register();
            TradingPlugin plugin = new TradingPlugin();
            plugin.Initialize(_host);
            plugin.Connect(_connection);
            return plugin;
        }

        /// <summary>
        /// The 32 hex digits of a new GUID make each user name unique; the result is the serialized
        /// LoginParams that Connect takes.
        /// </summary>
        static string Login(string _user)
        {
            return new LoginParams("https://broker.invalid", _user + Guid.NewGuid().ToString("N"), "secret", Com.Lmax.Api.ProductType.CFD_DEMO).ToString();
        }

        [Fact]
        public void MarketOrdersFillAndThePositionBalanceAndQuotesReachTheHost()
        {
            HostEvents host = new HostEvents();
            TradingPlugin plugin = Connected(host, Login("trader"));
            try
            {
                Assert.True(plugin.IsConnected);
                // IsConnected alone does not show the host was told, so the test also waits for
                // the CONNECTED callback.
                host.WaitFor("OnConnectionState", _a => (MTPA_ConnectionState)_a[0] == MTPA_ConnectionState.MTPA_CONNECTED);

                MTPA_MCSymbolInfo2 eur = plugin.get_MCSymbolInfo("EUR/USD");
                Assert.Equal(MTPA_MCSymbolCurrency.eMTPA_MCSC_USD, eur.SymbolCurrency);
                // Compared to 10 decimal places, since 0.00001 has no exact binary double.
                Assert.Equal(0.00001, eur.PriceScale, 10);
                Assert.Equal(10000, eur.BigPointValue);
                Assert.Equal(MTPA_MCSymbolCurrency.eMTPA_MCSC_JPY, plugin.get_MCSymbolInfo("USD/JPY").SymbolCurrency);

                // Assert.Single both requires exactly one account and returns it.
                string account = Assert.Single(plugin.Accounts);
                plugin.RequestUpdates(MTPA_UpdatableItems.MTPA_ACCOUNTS);
                plugin.RequestUpdates(MTPA_UpdatableItems.MTPA_POSITIONS);
                plugin.RequestUpdates(MTPA_UpdatableItems.MTPA_ORDERS);
                // The opening balance is kept so the closing balance can be checked against it
                // plus the realized gain.
                double opening = (double)host.WaitFor("OnAccountUpdates", _a => (string)_a[0] == account && (MTPA_AccountAttribites)_a[1] == MTPA_AccountAttribites.MTPA_Balance)[2];
                host.WaitFor("OnAccountUpdatesEx", _a => (string)_a[0] == account && (string)_a[2] == "USD");

                int buy = plugin.PlaceOrder(1, "EUR/USD", account, null, Market(MTPA_OrdrActn.eMTPA_OA_Buy, 20000));
                // Recorded OnOrderState arguments: [2] order id, [4] status, [5] filled quantity,
                // [6] average fill price.
                object[] filled = host.WaitFor("OnOrderState", _a => (int)_a[2] == buy && Is(_a[4], MTPA_OrdrsStatus.MTPA_OS_Filled));
                Assert.Equal(20000, filled[5]);
                double price = (double)filled[6];
                // ask[3] is the volume; the three-argument OnRealTime records 0, so a positive
                // value means the four-argument overload carried a volume.
                object[] ask = host.WaitFor("OnRealTime", _a => (string)_a[0] == "EUR/USD" && (MTPA_RTPriceType)_a[1] == MTPA_RTPriceType.eMTPA_RTPT_Ask);
                Assert.True((long)ask[3] > 0);
                Assert.InRange(price, 1.0, 1.2);
                // The position must report the full 20000 at exactly the average fill price.
                host.WaitFor("OnMarketPosition", _a => (string)_a[0] == "EUR/USD" && (int)_a[2] == 20000 && (double)_a[3] == price);
                host.WaitFor("OnAccountUpdates", _a => (MTPA_AccountAttribites)_a[1] == MTPA_AccountAttribites.MTPA_InitMargin && (double)_a[2] > 0);

                // Selling the same quantity closes the position, so the next position update must
                // read 0.
                int sell = plugin.PlaceOrder(1, "EUR/USD", account, null, Market(MTPA_OrdrActn.eMTPA_OA_Sell, 20000));
                host.WaitFor("OnOrderState", _a => (int)_a[2] == sell && Is(_a[4], MTPA_OrdrsStatus.MTPA_OS_Filled));
                host.WaitFor("OnMarketPosition", _a => (string)_a[0] == "EUR/USD" && (int)_a[2] == 0);
                // Calls does not wait: it sums the GainLoss values ([3]) of every
                // OnPositionUpdates2 recorded so far.
                double gain = host.Calls("OnPositionUpdates2").Where(_a => (MTPA_PositionAttribites)_a[2] == MTPA_PositionAttribites.MTPA_GainLoss).Sum(_a => (double)_a[3]);
                // With an opening balance of 10000 and a gain of 12.34, any balance strictly
                // between 10012.335 and 10012.345 passes.
                host.WaitFor("OnAccountUpdates", _a => (MTPA_AccountAttribites)_a[1] == MTPA_AccountAttribites.MTPA_Balance && Math.Abs((double)_a[2] - (opening + gain)) < 0.005);
            }
            finally
            {
                plugin.Disconnect();
                plugin.Uninitialize();
            }
        }

        [Fact]
        public void DisconnectEndsTheBrokerSession()
        {
            // The login string is kept so the same parameters can be rebuilt after the plug-in has
            // disconnected.
            string login = Login("session");
            TradingPlugin plugin = Connected(new HostEvents(), login);
            Assert.True(plugin.IsConnected);
            plugin.Disconnect();
            plugin.Uninitialize();

            // A new proxy built from the same parameters must report no login, so Disconnect has
            // to end the broker session rather than leave it open.
            using (var proxy = new LMAX.Server.Proxy.LMAXServerProxy(LMAX.Common.Utils.FromString<LoginParams>(login), false))
                Assert.False(proxy.Service.Connection.IsLoggedIn);
        }

        [Fact]
        public void AnOrderForASymbolTheBrokerDoesNotListIsRejected()
        {
            HostEvents host = new HostEvents();
            TradingPlugin plugin = Connected(host, Login("unknown"));
            try
            {
                // PlaceOrder still returns an id for an unlisted symbol; the rejection arrives
                // later as an order state.
                int id = plugin.PlaceOrder(1, "NOT/LISTED", plugin.Accounts[0], null, Market(MTPA_OrdrActn.eMTPA_OA_Buy, 10000));
                object[] state = host.WaitFor("OnOrderState", _a => (int)_a[2] == id);
                Assert.True(Is(state[4], MTPA_OrdrsStatus.MTPA_OS_RejectByTS));
                // state[9] is the message text of the OnOrderState call.
                Assert.Contains("unknown instrument", (string)state[9]);
            }
            finally
            {
                plugin.Disconnect();
                plugin.Uninitialize();
            }
        }

        [Fact]
        public void AHostReachedByNameAndTheStoredFeedLoginConnect()
        {
            string stored = Login("feed");
            // The serialized login must not contain the password text.
            Assert.DoesNotContain("secret", stored);
            // The previous Feed value is read first so the finally block can put it back.
            object before = Registry.GetValue(ProductPathInfo.ProductPathInfo.LMAXDatafeedRegistry, "Feed", null);
            Registry.SetValue(ProductPathInfo.ProductPathInfo.LMAXDatafeedRegistry, "Feed", stored);
            // This sink implements only the first events interface.
            HostEventsByName host = new HostEventsByName();
            TradingPlugin plugin = null;
            try
            {
                // Given only a default LoginParams, the plug-in is expected to connect from the
                // Feed value written above.
                plugin = Connected(host, new LoginParams().ToString());
                Assert.True(plugin.IsConnected);
                host.WaitFor("OnConnectionState", _a => (MTPA_ConnectionState)_a[0] == MTPA_ConnectionState.MTPA_CONNECTED);
            }
            finally
            {
                // The key path is LMAXDatafeedRegistry with Registry.CurrentUser.Name and its
                // separator cut off; DeleteValue with false does not throw when the value is
                // absent.
                if (before != null)
                    Registry.SetValue(ProductPathInfo.ProductPathInfo.LMAXDatafeedRegistry, "Feed", before);
                else
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProductPathInfo.ProductPathInfo.LMAXDatafeedRegistry.Substring(Registry.CurrentUser.Name.Length + 1), true))
                        key.DeleteValue("Feed", false);
                // plugin stays null if Connected threw, and then there is nothing to disconnect.
                if (plugin != null)
                {
                    plugin.Disconnect();
                    plugin.Uninitialize();
                }
            }
        }
    }
}
