/*
 * Exposes the plugin to the COM host through the MTPA interfaces and manages its lifetime.
 * Initialize starts the dispatch channel and keeps the host callbacks. Connect builds or reuses
 * the server proxy and logs in. Disconnect and Uninitialize release the proxy. Impl creates the
 * proxy lazily from m_conn_params, so any member that reaches Impl after the proxy is freed builds
 * a new one. Order placement and cancellation run synchronously on m_channel, while
 * connection-state events are queued on it before reaching the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using ATPluginInterfaceInterop;
using LMAX.Common;
using LMAX.Server.Proxy;
using IxteTo.ActiveObject;

namespace LMAX.TradingPlugin
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("a48f29bf-b565-4782-9a82-1a6fb4f2f357"), ComVisible(true), ProgId("MCNETX64.LMAXTradingPlugin.1")]
    public sealed partial class TradingPlugin : Common.Utils.MarshalByRefObjectInfiniteLifeTime,
		MTPA_ITradingPlugin, MTPA_ITradingPlugin3, MTPA_ITradingPluginInfo, MTPA_ITradingPluginSymbology, MTPA_ITradingPluginSymbology3,
        MTPA_ITPSerializable, MTPA_ITraderPropertiesInfo, MTPA_ITradingPluginOrdersModify, MTPA_ITradingPluginOrders3Modify,
        MTPA_ITradingPluginInfo2, MTPA_ITradingPluginInfo3
    {
        /// <summary>
        /// Context key handed to ParamsStorage.Load when the login parameters given to Connect are
        /// missing or incomplete.
        /// </summary>
        const string c_ctx_feed="Feed";

        /////////////////////////////////////////////////////////////////////////////////////
        // name/id mapping
        // Maintained for rt subscription name/id
        private readonly Dictionary<long, string> m_id_2_symbol = new Dictionary<long, string>();

        /// <summary>
        /// Order bookkeeping for the place, modify, cancel and notify paths, each of which reaches
        /// it through work run on m_channel.
        /// </summary>
        private readonly OrderTable m_Orders;
        /// <summary>
        /// Last account list read by get_Property; it is refreshed on every account-property query.
        /// </summary>
        private LMAX.Common.Account[] m_accounts;

        // интерфейс обратного вызова терминала
        private MTPA_HOST_ITradingPluginEvents m_adviser;
        /// <summary>
        /// Newer host interfaces. A host that doesn't answer to the first is reached by member
        /// name (LateBoundHostEvents); the second is null then, and its uses check for it.
        /// </summary>
        private MTPA_HOST_ITradingPluginEvents3 m_adviser3;
        /// <summary>
        /// Optional newer host callback; when the host lacks it, ticks go through m_adviser without
        /// volume.
        /// </summary>
        private MTPA_HOST_ITradingPluginEvents5 m_adviser5;
        // Contains every broker feed subscriber - we remove items only when all references are removed
        private readonly Dictionary<string, int> m_subscribed_symbols = new Dictionary<string, int>();
        /// <summary>
        /// Last position reported per instrument name, so NotifyPositionImpl can send only what
        /// changed; cleared on each positions resubscribe.
        /// </summary>
        private readonly Dictionary<string, LMAX.Common.Position> m_positions = new Dictionary<string, LMAX.Common.Position>();

        // диспетчер
        private IxteTo.ActiveObject.ActiveObject m_channel;
        // параметры соединения
        private LMAX.Common.LoginParams m_conn_params;
        // код реализации
        private LMAX.Server.Proxy.LMAXServerProxy m_impl;
        /// <summary>
        /// Set by Connect from the proxy's login state and cleared by Disconnect; IsConnected also
        /// asks the proxy.
        /// </summary>
        private bool m_is_connected;
        /// <summary>
        /// Records which event handler groups are attached, so the Resubscribe methods attach each
        /// group once and UnSubscribeAll detaches only those that were.
        /// </summary>
        bool subscribed_accounts, subscribed_orders, subscribed_positions;

        public TradingPlugin()
        {
            m_Orders = new OrderTable(this);
        }
        #region Plugin interface

        #region ITradingPlugin

        private LMAX.Common.ITrading Trading
        {
            // Reading this goes through Impl, so it creates a proxy if none exists.
            get { return Impl.Service.Trading; }
        }
        
        private LMAX.Server.Proxy.LMAXServerProxy Impl
        {
            get
            {
                // The first access after construction or after _free_impl builds a proxy from
                // whatever m_conn_params holds at that moment.
                if (object.ReferenceEquals(null, m_impl))
                {
                    m_impl = new LMAX.Server.Proxy.LMAXServerProxy(m_conn_params, false);
                }
                return m_impl;
            }
        }
        public void Initialize(MTPA_HOST_ITradingPluginEvents Host)
        {
            Trace.TraceInformation("Start initializing instance {0}", GetHashCode());
            // All host notifications are queued here by _async, and order calls run here through
            // DoSync; until the channel exists _async drops work.
            m_channel = new ActiveObjectOnThread(true);
            m_channel.Start();

            m_adviser = Host;
            m_adviser3 = LateBoundHostEvents.Of(Host);
            m_adviser5 = Host as MTPA_HOST_ITradingPluginEvents5;

            Trace.TraceInformation("Initializing instance {0} success", GetHashCode());
        }
        
        public void Uninitialize()
        {
            Trace.TraceInformation("Start UNinitializing instance {0}", GetHashCode());
            // Host references are released before the proxy is freed; the channel is stopped last,
            // and a failure while stopping it is ignored.
            LMAX.Common.Utils.FinalReleaseComRef(ref m_adviser);
            LMAX.Common.Utils.FinalReleaseComRef(ref m_adviser3);
            LMAX.Common.Utils.FinalReleaseComRef(ref m_adviser5);

            _free_impl();

            try
            {
                m_channel.Stop();
                m_channel.Dispose();
                m_channel = null;
            }
            catch (Exception)
            {
            }
            Trace.TraceInformation("UnInitializing instance {0} success", GetHashCode());
        }
        public void Connect(object ConnectionParams)
        {
            // The host passes the parameters as text, the same form SerializeConnectionParams
            // stores, and they are parsed into LoginParams.
            LMAX.Common.LoginParams lp = LMAX.Common.Utils.FromString<LMAX.Common.LoginParams>(ConnectionParams.ToString());

            // Compared before check_valid_params may swap in stored parameters, so the test is
            // against what the host sent.
            bool same_conn_params = !object.ReferenceEquals(null, m_conn_params) && m_conn_params.Equals(lp);
            m_conn_params = lp;
            
            check_valid_params();
            // A changed parameter set discards the old proxy so Impl rebuilds it; with the same
            // set, or no proxy yet, only subscriptions are dropped.
            if (!object.ReferenceEquals(null, m_impl) && !same_conn_params)
            {
                _free_impl();
            }
            else
            {
                UnSubscribeAll();
            }

            try
            {
                // Impl creates the proxy here if it was freed above; a login failure is reported
                // to the host through the channel and then rethrown to the caller.
                Impl.Service.Connection.AccureLogin();

                Impl.Service.Connection.ConnectionStateChanged += Connection_ConnectionStateChanged;
                m_is_connected = Impl.Service.Connection.IsLoggedIn;
            }
            catch (Exception e)
            {
                _async(() => m_adviser.OnMessage(MTPA_MessageType.MTPA_MSG_FAIL, MTPA_ErrorCodes.MTPA_ERR_CONNECT_FAIL, e.Message));
                throw;
            }
            // Reports the state read right after login; later changes arrive through
            // Connection_ConnectionStateChanged.
            m_adviser3.OnConnectionState(m_is_connected ? MTPA_ConnectionState.MTPA_CONNECTED : MTPA_ConnectionState.MTPA_DISCONNECTED,
                "Connected to LMAX");
        }
        void check_valid_params()
        {
            // Falls back to the parameters saved under the feed context only when they are
            // complete; otherwise the incomplete set is kept.
            if(null==m_conn_params || !m_conn_params.IsFull)
            {
                LMAX.Common.LoginParams _lp=LMAX.Common.ParamsStorage.Load(c_ctx_feed);
                if(_lp.IsFull)
                {
                    m_conn_params=_lp;
                }
            }
        }
        public void Connection_ConnectionStateChanged(ConnectionState _old_state, ConnectionState _new_state)
        {
            // Raised by the proxy; the host calls are queued on m_channel instead of running on
            // the raising thread.
            _async(() =>
            {
                m_adviser3.OnConnectionState(CS2MTPA_CS(_new_state), string.Format("Connection state changed. New is {0}", _new_state));
                // Only the three known states get a text message, and CS2MTPA_CS throws for any
                // other state.
                switch (_new_state)
                {
                    case ConnectionState.LoggedIn:
                        m_adviser.OnMessage(MTPA_MessageType.MTPA_MSG_INFO, MTPA_ErrorCodes.MTPA_ERR_NO_ERROR, string.Format("Connection established."));
                        break;
                    case ConnectionState.LoggedOut:
                        m_adviser.OnMessage(MTPA_MessageType.MTPA_MSG_INFO, MTPA_ErrorCodes.MTPA_ERR_NO_ERROR, string.Format("Disconnected."));
                        break;
                    case ConnectionState.Reconnecting:
                        m_adviser.OnMessage(MTPA_MessageType.MTPA_MSG_WARNING, MTPA_ErrorCodes.MTPA_ERR_NO_ERROR, string.Format("Reconnecting ..."));
                        break;
                }
            });
        }

        /// <summary>
        /// Maps proxy connection states to host states; an unmapped state throws
        /// NotSupportedException.
        /// </summary>
        private static MTPA_ConnectionState CS2MTPA_CS(ConnectionState _new_state)
        {
            switch (_new_state)
            {
                case ConnectionState.LoggedIn: return MTPA_ConnectionState.MTPA_CONNECTED;
                case ConnectionState.LoggedOut: return MTPA_ConnectionState.MTPA_DISCONNECTED;
                case ConnectionState.Reconnecting: return MTPA_ConnectionState.MTPA_RECONNECTING;
                default:
                    throw new System.NotSupportedException(string.Format("unknown connection state {0}", _new_state));
            }
        }
		public void Disconnect()
        {
            // Feed subscriptions are dropped while the proxy still exists, before _free_impl
            // disposes it.
            UnsubscribeFromRTAll();
            m_adviser3.OnConnectionState(MTPA_ConnectionState.MTPA_DISCONNECTED, "Disconnected from LMAX");
            m_is_connected = false;
            _free_impl();
		}
        
        public void CreateTrader(string BrokerSymbolName, int _TraderID)
        {
        }
        
		public void DeleteTrader(int _TraderID)
        {
		}

        /// <summary>
        /// Only the MTPA_SOrder3 overload places orders.
        /// </summary>
        public int PlaceOrder(int TraderId, string BrokerSymbolName, object AdditionalParams, MTPA_SOrder Order)
		{
            throw new System.NotSupportedException();
		}
        
		public void CancelOrder(int TraderId, int OrderID)
		{
            // Blocks until CancelOrderImpl has run on m_channel.
            m_channel.DoSync(() => CancelOrderImpl(TraderId, OrderID));
		}
        
        public bool IsConnected
		{
			// Needs both the local flag and the proxy's login state; reading Impl builds a proxy
			// if none exists.
			get { return m_is_connected && Impl.Service.Connection.IsLoggedIn;  }
		}
        
        public int PlaceOrder(int TraderId, string BrokerSymbolName,string Account, object AdditionalParams, MTPA_SOrder3 Order)
        {
            // Runs PlaceOrderImpl on m_channel and returns its MC id, which is a usable id even
            // when placement fails.
            return m_channel.DoSync(() => PlaceOrderImpl(TraderId, BrokerSymbolName, Account, AdditionalParams, Order));
        }

        public void RequestUpdates(MTPA_UpdatableItems _update_cat)
        {
            // Each category resends a full snapshot and attaches its change handlers on first use;
            // any other value throws ArgumentOutOfRangeException.
            switch (_update_cat)
            {
                case MTPA_UpdatableItems.MTPA_POSITIONS:
                    ResubscribePositions();
                    break;
                case MTPA_UpdatableItems.MTPA_ACCOUNTS:
                    ResubscribeAccounts();
                    break;
                case MTPA_UpdatableItems.MTPA_ORDERS:
                    ResubscribeOrders();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("_update_cat");
            }
        }
        #endregion
        #endregion
    }
}
