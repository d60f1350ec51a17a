using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using BugSlayerClientNET;
using Microsoft.Win32;
using IxteTo;

[ComImport, Guid("4becc5db-ef97-479b-931f-df1cb1bf635e")]
internal interface IQuandlServerHost
{
	[DispId(1)]
	string PortName { [return: MarshalAs(UnmanagedType.BStr)] get; }
} ;

namespace QuandlServerProxy
{
	public sealed class ServerProxy
	    : IDisposable
	{
		static ServerProxy()
		{
			if (ServerSide.Value)
				return;
			#if TRACE
			try
			{
				BSClient.Activate();
			}
			catch (Exception)
			{
			}

            Trace.TraceInformation("Server proxy static constructor...");
		    using (Activator.Instance())
		    {
		    }
            #endif
        }

        public static void Activate()
        {
        }

		public ServerProxy(LoginParams pluginParams)
            : this((IActivator)Activator.Instance(pluginParams))
        {
        }

		private ServerProxy(IActivator activator)
		{
			Trace.TraceInformation("instance {0} creating...", GetHashCode());
			m_activator = activator;
			m_proxy = new ServerProxyImpl(m_activator);
			Trace.TraceInformation("instance {0} created...", GetHashCode());
		}

		public IQuandlServer Service { get { return m_proxy; } }

		public void Dispose()
		{
			if (disposed)
				return;

			disposed = true;

			Trace.TraceInformation("instance {0} disposed.", GetHashCode());

			if (!ReferenceEquals(null, m_proxy))
				m_proxy.Dispose();
			m_proxy = null;

			if (!ReferenceEquals(null, m_activator))
				m_activator.Dispose();
			m_activator = null;

			GC.SuppressFinalize(this);
		}

		#region private fields
		private IActivator m_activator;
		private ServerProxyImpl m_proxy;
		private volatile bool disposed;
		#endregion

		#region private class
		private sealed class ServerProxyImpl : IQuandlServer
		{
			public ServerProxyImpl(IActivator activator)
			{
				m_activator = activator;
			}

			IQuandlServer Impl { get { return m_activator.Server; } }

			public void Dispose()
			{
				if (disposed)
					return;

				disposed = true;
            }

			public IConnector Connection { get { return Impl.Connection; } }

			public IMarketData MarketData { get { return Impl.MarketData; } }

		    public ISettings Settings { get { return Impl.Settings; } }

            #region private fields
            private readonly IActivator m_activator;
			private volatile bool disposed;
			#endregion
		}
		#endregion
	}

	internal class Activator : IActivator
	{
		#region Singleton implementation
		static Activator()
		{
			AppDomain.CurrentDomain.ProcessExit += delegate
			{
				var ret = Release();
				Trace.Assert(ret);
			};

			AppDomain.CurrentDomain.DomainUnload += delegate
			{
				var ret = Release();
				Trace.Assert(ret);
			};

			AddRef();
		}

		private Activator(LoginParams pluginParams)
		{
			m_pluginParams = pluginParams;
			AddRef();
		}

		public void Dispose()
		{
			if (disposed)
				return;
			disposed = true;

			if (m_server != null)
				m_server.Dispose();

			m_server = null;

			Release();
		}

		public static Activator Instance()
		{
			return Instance(null);
		}

		public static Activator Instance(LoginParams pluginParams)
		{
			return new Activator(pluginParams);
		}

		private static void AddRef()
		{
			lock (typeof(Activator))
			{
                if (s_cnt++ == 0)
				{
					CreateServer();
				}
			}
		}

		private static bool Release()
		{
			lock (typeof(Activator))
			{
				Trace.TraceInformation(String.Format("!!! Test !!! Start Release server: {0}", s_cnt));
				if (--s_cnt == 0)
				{
					Trace.TraceInformation(String.Format("!!! Test !!! Start Terminate server: {0}", s_cnt));
					Terminate();
					return true;
				}
			}

			return false;
		}

		private static void Terminate()
		{
			Trace.TraceInformation("!!! Test !!! Start terminating server");
			try
			{
				if (!ReferenceEquals(null, m_accessor))
					m_accessor.Dispose();
                m_accessor = null;

				if (!ReferenceEquals(null, s_com_server))
					Marshal.ReleaseComObject(s_com_server);
			    s_com_server = null;
			}
			catch (Exception err)
			{
				Trace.TraceWarning(err.Message);
			}
			Trace.TraceInformation("Finish terminating server");
		}

		private static string GetCOMPath(string comGUID)
		{
			var key = Registry.ClassesRoot.OpenSubKey("CLSID\\{" + comGUID + "}\\LocalServer32");
			return (string)key.GetValue("");
		}

		private static void CreateServer()
		{
			Trace.TraceInformation("Start creating server");
			var dev = "27020e9f-e2fa-4c09-b26a-a2c2e5cb641c";
			s_com_server = System.Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(dev)));
			configure_net_remoting();

			var comPath = GetCOMPath(dev).Trim('\"');
			comPath = System.IO.Path.GetDirectoryName(comPath);
			m_accessor = (IServerAccessor) System.Activator.CreateInstanceFrom(
						string.Format("{0}\\QuandlServer.dll", comPath),
						"QuandlServer.QuandlServerCore").Unwrap();
			Trace.TraceInformation("Finish creating server");
		}

		private static void configure_net_remoting()
		{
			var portName = ((IQuandlServerHost) s_com_server).PortName;
			var cfg = Utils.CreateClientCfgFile(string.Format(Properties.Resources.App, 
						Guid.NewGuid(), Guid.NewGuid(), portName));
			try
			{
				RemotingConfiguration.Configure(cfg.FullName, false);
			}
			catch (Exception err)
			{
				Trace.Fail(err.ToString());
				try { cfg.Delete(); }
				catch { }
				throw;
			}
		}

		#region Private fields
		private IQuandlServer m_server;
		private LoginParams m_pluginParams;
		private static object s_com_server;
		private static int s_cnt;
		private static IServerAccessor m_accessor;
		private volatile bool disposed;
		#endregion
		#endregion

		#region public properties
		public IQuandlServer Server
		{
			get
			{
				lock (this)
				{
					if (ReferenceEquals(null, m_server))
					{
					    m_server = (m_pluginParams == null)
						    ? m_accessor.DefaultServer
						    : m_accessor.Server(m_pluginParams);
					}
					return m_server;
				}
			}
		}
		#endregion
	}
}
