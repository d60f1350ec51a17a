/*
 * Round trips of connection parameters through the TT and BridaRo converters, and the BridaRo
 * properties window driven by a fake host and by a timer that acts as the user on its settings
 * form. The window writes its result into the host's ConnectionParams and TraderAdditionalParams,
 * and the settings it reads and writes live under one HKCU registry key. Each registry test
 * deletes that key before it starts and again in a finally block, so values from other runs or
 * tests cannot change the defaults it checks.
 */
extern alias tt;
extern alias bridaro;
using ATPluginInterfaceInterop;
using Microsoft.Win32;
using Xunit;

namespace Brokers.Tests
{
    public class PluginSettingsTests
    {
        /// <summary>
        /// Fake host that only records what the properties window hands it; both properties start
        /// null, and TraderId is fixed at 0.
        /// </summary>
        sealed class Host : MTPA_HOST_ITradingPlugin
        {
            public object ConnectionParams { get; set; }
            public object TraderAdditionalParams { get; set; }
            public int TraderId { get { return 0; } }
        }

        [Fact]
        public void TTConnectionParamsGoToTheServiceAndBack()
        {
            // Only m_AppKey and m_KeyType are set, so the service side must carry them as AppKey
            // and Type.
            tt::SConnectionParams s = new tt::SConnectionParams { m_AppKey = "key", m_KeyType = 1 };
            tt::TTATPlugin.TTServiceRef.ConnectionParams p = tt::TTATPlugin.ConnParamsConverter.ToServiceParams(s);
            Assert.Equal("key", p.AppKey);
            Assert.Equal(1, p.Type);
            // Converting back must give a value equal to the original, so no set field is lost on
            // the way.
            Assert.Equal(s, tt::TTATPlugin.ConnParamsConverter.FromServiceParams(p));
        }

        [Fact]
        public void BridaRoConnectionParamsGoToTheServiceAndBack()
        {
            // The TCP and HTTP ports differ (5333 and 8333), so a field swapped between them fails
            // the asserts or the equality check.
            bridaro::SConnectionParams s = new bridaro::SConnectionParams { m_IP = "host", m_port = 5333, m_http_IP = "web", m_http_port = 8333 };
            bridaro::PrireVio.BridaRoServiceRef.ConnectionParams p = bridaro::PrireVio.ConnParamsConverter.ToServiceParams(s);
            Assert.Equal("web", p.HttpIP);
            Assert.Equal(5333, p.Port);
            Assert.Equal(s, bridaro::PrireVio.ConnParamsConverter.FromServiceParams(p));
        }

        [Fact]
        public void BridaRoPropertiesHandTheHostTheSimulatedChoice()
        {
            const string key = @"Software\IxteTo\PrireVio";
            // The false argument lets the delete pass when the key is missing.
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                    k.SetValue("SimulatedVisible", "true");
                Host host = new Host();
                // This is scheduled before ShowProperties because the test thread sits inside that
                // call while the form is open.
                WhenTheSettingsOpen(form =>
                {
                    // Find returns the first check box in control order, so this test depends on
                    // the form having only the simulated one.
                    Find<System.Windows.Forms.CheckBox>(form).Checked = true;
                    ((System.Windows.Forms.Button)form.AcceptButton).PerformClick();
                });
                Assert.True(new bridaro::PrireVio.BridaRoPropertiesWindow().ShowProperties(0, host, new MTPA_MCSymbolInfo2()));

                Assert.True(((bridaro::AdditionalParams)host.TraderAdditionalParams).Simulated);
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                    Assert.Equal("True", k.GetValue("Simulated"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void BridaRoPropertiesCancelLeavesTheHostAsItWas()
        {
            Host host = new Host();
            WhenTheSettingsOpen(form =>
            {
                // The edit goes into the first text box and is then cancelled, so neither host
                // property may be set.
                Find<System.Windows.Forms.TextBox>(form).Text = "edited";
                ((System.Windows.Forms.Button)form.CancelButton).PerformClick();
            });
            new bridaro::PrireVio.BridaRoPropertiesWindow().ShowProperties(0, host, new MTPA_MCSymbolInfo2());

            Assert.Null(host.ConnectionParams);
            Assert.Null(host.TraderAdditionalParams);
        }

        /// <summary>Acts as the user on the BridaRo settings form once ShowProperties has opened it.</summary>
        static void WhenTheSettingsOpen(System.Action<System.Windows.Forms.Form> _user)
        {
            // A WinForms timer ticks on the UI thread's message loop, so its callback can reach
            // the form while ShowProperties still holds the test thread. It checks every 100 ms.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                    if (form is bridaro::PrireVio.BridaRoSettings)
                    {
                        // The timer is stopped before the user action so that the action runs only
                        // once.
                        timer.Stop();
                        _user(form);
                        return;
                    }
            };
            timer.Start();
        }

        static T Find<T>(System.Windows.Forms.Control _parent) where T : System.Windows.Forms.Control
        {
            foreach (System.Windows.Forms.Control c in _parent.Controls)
            {
                // The control itself is checked before its children, giving a depth-first search.
                // Null comes back only when no control at any depth is a T.
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void BridaRoDefaultsComeFromStoredSettingsWithSimulationHidden()
        {
            const string key = @"Software\IxteTo\PrireVio";
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
            Host host = new Host();
            bridaro::PrireVio.BridaRoPropertiesWindow window = new bridaro::PrireVio.BridaRoPropertiesWindow();

            // With the key deleted, the defaults are localhost for the TCP address and 8333 for
            // the HTTP port.
            Assert.True(window.SetDefaultProperties(host, new MTPA_MCSymbolInfo2()));
            bridaro::SConnectionParams p = (bridaro::SConnectionParams)host.ConnectionParams;
            Assert.Equal("localhost", p.m_IP);
            Assert.Equal(8333, p.m_http_port);

            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                {
                    k.SetValue("TCPAddress", "srv"); k.SetValue("TCPPort", "6000");
                    k.SetValue("HttpAddress", "srv"); k.SetValue("HttpPort", "6001"); k.SetValue("Simulated", "true");
                }
                // Stored values win over the defaults: port "6000" comes back as 6000. Simulated
                // stays false even though it is stored as true, because SimulatedVisible is not
                // set.
                window.SetDefaultProperties(host, new MTPA_MCSymbolInfo2());
                Assert.Equal(6000, ((bridaro::SConnectionParams)host.ConnectionParams).m_port);
                Assert.False(((bridaro::AdditionalParams)host.TraderAdditionalParams).Simulated);

                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                    k.SetValue("SimulatedVisible", "True");
                // Once SimulatedVisible is "True", the stored Simulated value is used.
                window.SetDefaultProperties(host, new MTPA_MCSymbolInfo2());
                Assert.True(((bridaro::AdditionalParams)host.TraderAdditionalParams).Simulated);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }
    }
}
