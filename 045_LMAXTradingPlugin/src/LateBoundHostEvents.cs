using System;
using System.Reflection;
using ATPluginInterfaceInterop;

namespace LMAX.TradingPlugin
{
    /// <summary>
    /// The host's events of the newer contract, reached by member name. No part gives the IID of
    /// MTPA_HOST_ITradingPluginEvents3, so a host object that doesn't answer to the interface's
    /// CLR-made IID is called through IDispatch (InvokeMember), as a late-bound caller would.
    /// </summary>
    sealed class LateBoundHostEvents : MTPA_HOST_ITradingPluginEvents3
    {
        private readonly object m_host;

        private LateBoundHostEvents(object _host) { m_host = _host; }

        /// <summary>The host itself where it implements the interface, else the host reached by name.</summary>
        public static MTPA_HOST_ITradingPluginEvents3 Of(object _host)
        {
            return _host as MTPA_HOST_ITradingPluginEvents3 ?? (_host == null ? null : new LateBoundHostEvents(_host));
        }

        private void Call(string _name, params object[] _args)
        {
            m_host.GetType().InvokeMember(_name, BindingFlags.InvokeMethod, null, m_host, _args);
        }

        public void OnConnectionState(MTPA_ConnectionState State, string Message)
        {
            Call("OnConnectionState", State, Message);
        }

        public void OnOrderState(string BrokerSymbolName, string Account, int OrderID, MTPA_SOrder3 Order, MTPA_OrdrsStatus State, int FilledQuantity, double AvgFilledPrice, double LastFilledPrice, string BrokerOrderID, string Message)
        {
            Call("OnOrderState", BrokerSymbolName, Account, OrderID, Order, State, FilledQuantity, AvgFilledPrice, LastFilledPrice, BrokerOrderID, Message);
        }

        public void OnMarketPosition(string BrokerSymbolName, string Account, int MarketPosition, double AvgEntryPrice)
        {
            Call("OnMarketPosition", BrokerSymbolName, Account, MarketPosition, AvgEntryPrice);
        }

        public void OnAccountUpdates(string Account, MTPA_AccountAttribites Attribute, double Value)
        {
            Call("OnAccountUpdates", Account, Attribute, Value);
        }

        public void OnAccountUpdatesEx(string Account, string Name, string Value)
        {
            Call("OnAccountUpdatesEx", Account, Name, Value);
        }

        public void OnPositionUpdates2(string BrokerSymbolName, string Account, MTPA_PositionAttribites Attribute, double Value, string Currency)
        {
            Call("OnPositionUpdates2", BrokerSymbolName, Account, Attribute, Value, Currency);
        }
    }
}
