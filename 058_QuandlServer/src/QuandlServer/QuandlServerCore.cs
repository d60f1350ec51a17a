using QuandlServerProxy;
using System;
using System.Diagnostics;

namespace QuandlServer
{
    /// <summary>
    /// The entry class that the proxy (047) creates from QuandlServer.dll in the server host: it
    /// hands each client a server of its own that shares the one QuandlServerCoreImpl of the
    /// process while any client holds it.
    /// </summary>
    public sealed class QuandlServerCore : IxteTo.Utils.MarshalByRefObjectInfiniteLifeTime, IServerAccessor
    {
        static QuandlServerCore()
        {
            ServerSide.Value = true;
        }

        public IQuandlServer Server(LoginParams pluginParams)
        {
            return new Client();
        }

        public IQuandlServer DefaultServer { get { return new Client(); } }

        public void Dispose()
        {
        }

        /// <summary>One client's hold on the shared server; disposing it lets the server go.</summary>
        private sealed class Client : IxteTo.Utils.MarshalByRefObjectInfiniteLifeTime, IQuandlServer
        {
            private volatile bool disposed;

            public Client()
            {
                QuandlServerCoreImplSingleton.Instance.AddRef();
            }

            private QuandlServerCoreImplSingleton.QuandlServerCoreImpl Impl
            {
                get
                {
                    if (disposed)
                        throw new ObjectDisposedException(GetType().Name);
                    return QuandlServerCoreImplSingleton.Instance.Impl;
                }
            }

            public ISettings Settings { get { return Impl.Settings; } }
            public IConnector Connection { get { return Impl.Connection; } }
            public IMarketData MarketData { get { return Impl.MarketData; } }

            public void Dispose()
            {
                if (disposed)
                    return;
                disposed = true;
                Trace.TraceInformation("Quandl server client released");
                QuandlServerCoreImplSingleton.Instance.Release();
            }
        }
    }
}
