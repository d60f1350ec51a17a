using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using ATPluginInterfaceInterop;
using HarmonyLib;
using Xunit;

namespace Brokers.Tests
{
    /// <summary>
    /// The native host's COM server that 009 creates by CLSID to learn the IPC port of the LMAX
    /// server (Mono has no COM activation, so Register answers Type.GetTypeFromCLSID with this class
    /// for that CLSID). Like the host, it runs the server apart: in an AppDomain of its own, where
    /// LMAXServer.dll's CoreAccessor is served on the port. 009 then configures remoting from its
    /// template and creates the CoreAccessor there as it does on Windows.
    /// </summary>
    public sealed class LmaxServerHost : ILMAXServerHost
    {
        private static readonly Guid s_clsid = new Guid("f9ffee4a-3ec9-47a8-a049-165461190d1d");
        private static bool s_registered;

        public static void Register()
        {
            lock (typeof(LmaxServerHost))
            {
                if (s_registered)
                    return;
                new Harmony("Brokers.Tests").Patch(AccessTools.Method(typeof(Type), "GetTypeFromCLSID", new[] { typeof(Guid) }),
                    new HarmonyMethod(typeof(LmaxServerHost), nameof(FromCLSID)));
                s_registered = true;
            }
        }

        private static bool FromCLSID(Guid clsid, ref Type __result)
        {
            if (clsid != s_clsid)
                return true;
            __result = typeof(LmaxServerHost);
            return false;
        }

        private readonly string m_port = "LMAXServerHost_" + Guid.NewGuid().ToString("N");

        public LmaxServerHost()
        {
            AppDomain server = AppDomain.CreateDomain("LMAX server", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            ((Listener)server.CreateInstanceAndUnwrap(typeof(Listener).Assembly.FullName, typeof(Listener).FullName)).Listen(m_port);
        }

        public string PortName { get { return m_port; } }

        public sealed class Listener : MarshalByRefObject
        {
            public void Listen(string _port)
            {
                IDictionary properties = new Hashtable { { "portName", _port } };
                ChannelServices.RegisterChannel(new IpcChannel(properties, new BinaryClientFormatterSinkProvider(),
                    new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full }), false);
                RemotingConfiguration.RegisterActivatedServiceType(typeof(LMAX.Server.CoreAccessor));
            }
        }
    }

    /// <summary>The calls that a plug-in or service makes back, recorded with their arguments.</summary>
    public class CallRecorder
    {
        private readonly List<object[]> m_calls = new List<object[]>();

        protected void Record(string _name, params object[] _args)
        {
            lock (m_calls)
            {
                m_calls.Add(new object[] { _name }.Concat(_args).ToArray());
                Monitor.PulseAll(m_calls);
            }
        }

        /// <summary>The arguments of each call of that name so far.</summary>
        public object[][] Calls(string _name)
        {
            lock (m_calls)
                return m_calls.Where(_c => (string)_c[0] == _name).Select(_c => _c.Skip(1).ToArray()).ToArray();
        }

        /// <summary>The arguments of the first call of that name that matches, waiting for it up to 20 s.</summary>
        public object[] WaitFor(string _name, Func<object[], bool> _match)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            lock (m_calls)
            {
                while (true)
                {
                    object[] call = m_calls.FirstOrDefault(_c => (string)_c[0] == _name && _match(_c.Skip(1).ToArray()));
                    if (call != null)
                        return call.Skip(1).ToArray();
                    Assert.True(DateTime.Now < end, "no matching " + _name);
                    Monitor.Wait(m_calls, 200);
                }
            }
        }

    }

    /// <summary>
    /// The host's event sink as a late-bound host offers it: public members by name, and only the
    /// first events interface.
    /// </summary>
    public class HostEventsByName : CallRecorder, MTPA_HOST_ITradingPluginEvents
    {
        public void OnRealTime(string BrokerSymbolName, MTPA_RTPriceType TickType, double TickValue) { Record("OnRealTime", BrokerSymbolName, TickType, TickValue, 0L); }
        public void OnRealTime(string BrokerSymbolName, MTPA_RTPriceType TickType, double TickValue, long Volume) { Record("OnRealTime", BrokerSymbolName, TickType, TickValue, Volume); }
        public void OnMessage(MTPA_MessageType MessageType, MTPA_ErrorCodes ErrorCode, string MessageText) { Record("OnMessage", MessageType, ErrorCode, MessageText); }
        public void OnConnectionState(MTPA_ConnectionState State, string Message) { Record("OnConnectionState", State, Message); }
        public void OnOrderState(string BrokerSymbolName, string Account, int OrderID, MTPA_SOrder3 Order, MTPA_OrdrsStatus State, int FilledQuantity, double AvgFilledPrice, double LastFilledPrice, string BrokerOrderID, string Message)
        { Record("OnOrderState", BrokerSymbolName, Account, OrderID, Order, State, FilledQuantity, AvgFilledPrice, LastFilledPrice, BrokerOrderID, Message); }
        public void OnMarketPosition(string BrokerSymbolName, string Account, int MarketPosition, double AvgEntryPrice) { Record("OnMarketPosition", BrokerSymbolName, Account, MarketPosition, AvgEntryPrice); }
        public void OnAccountUpdates(string Account, MTPA_AccountAttribites Attribute, double Value) { Record("OnAccountUpdates", Account, Attribute, Value); }
        public void OnAccountUpdatesEx(string Account, string Name, string Value) { Record("OnAccountUpdatesEx", Account, Name, Value); }
        public void OnPositionUpdates2(string BrokerSymbolName, string Account, MTPA_PositionAttribites Attribute, double Value, string Currency) { Record("OnPositionUpdates2", BrokerSymbolName, Account, Attribute, Value, Currency); }
    }

    /// <summary>A host that implements the newer events interfaces.</summary>
    public sealed class HostEvents : HostEventsByName, MTPA_HOST_ITradingPluginEvents3, MTPA_HOST_ITradingPluginEvents5
    {
    }
}
