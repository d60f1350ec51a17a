/*
 * Hands out server cores shared per login hash and counts references to them, so a core leaves the
 * shared table once its implementation reports release. Server looks up or creates a Core in a
 * static dictionary under a lock and calls AddRef for every caller. Core.Dispose calls Release on
 * its own implementation and, when that returns true, asks the accessor to remove it.
 * DefaultServer instead returns a fresh CoreSingleton, which binds to the process-wide
 * implementation instance only on first use and releases it on Dispose.
 */
using System;
using System.Collections.Generic;

using LMAX.Common;
using System.Diagnostics;

namespace LMAX.Server
{
	public sealed class CoreAccessor : LMAX.Common.Utils.MarshalByRefObjectInfiniteLifeTime, ILMAXServerAccessor
		, IDisposable
	{
		/// <summary>
		/// Static, so every accessor instance shares one hash-to-core table, and all reads and
		/// writes lock on it.
		/// </summary>
		private static readonly Dictionary<string, Core> s_Cores = new Dictionary<string, Core>();

		private volatile bool disposed = false;
		public void Dispose()
		{
			if (disposed)
			{
				Debug.WriteLine(GetType().Name + " alrady disposed");
				return;
			}
			disposed = true;
		}

		public ILMAXServer Server(LoginParams _params)
		{
			lock (s_Cores)
			{
				// Two logins with an equal Hash get the same Core, whose params stay those of the
				// first login.
				if (s_Cores.ContainsKey(_params.Hash))
				{
					Trace.TraceInformation("Existing s_Cores[{0}]", _params.Hash);
					// An existing core takes another reference for each caller it is returned to.
					s_Cores[_params.Hash].AddRef();
					return s_Cores[_params.Hash];
				}
				// else:
				Trace.TraceInformation("New s_Cores[{0}]", _params.Hash);
				Core _core = new Core(this, _params);
				s_Cores[_params.Hash] = _core;
				// A new core starts with one reference for its first caller, so each Server call
				// must be matched by one Dispose.
				_core.AddRef();
				return _core;
			}
		}
		/// <summary>
		/// Each read builds a new wrapper, so every wrapper obtained here needs its own Dispose.
		/// </summary>
		public ILMAXServer DefaultServer { get { return new CoreSingleton(); } }

		internal void remove(Core core)
		{
			lock (s_Cores)
			{
				Core _i;
				Trace.TraceInformation("s_Cores.Remove(" + core.Key + ")");
				// Removal is by key and does nothing if the key is already gone.
				if (s_Cores.TryGetValue(core.Key, out _i))
				{
					Trace.TraceInformation(core.Key);
					s_Cores.Remove(core.Key);
				}
			}
		}
	}

	public sealed class Core : LMAX.Common.Utils.MarshalByRefObjectInfiniteLifeTime, ILMAXServer
		, IDisposable
	{
		/// <summary>
		/// Each Core owns a private implementation holder, not the shared Instance that
		/// CoreSingleton uses.
		/// </summary>
		private readonly ServerCoreImplSingleton m_impl = new ServerCoreImplSingleton();
		private readonly CoreAccessor m_master;
		public Core(CoreAccessor accessor, LoginParams _params)
		{
			m_master = accessor;
			m_impl.Params = _params;
		}
		public void AddRef() { m_impl.AddRef(); }

		private volatile bool disposed = false;
		public void Dispose()
		{
			Trace.TraceInformation("Core.Dispose()");
			if (disposed)
			{
				Debug.WriteLine(GetType().Name + " alrady disposed");
				return;
			}
			// The core stays undisposed until Release returns true, so each holder's Dispose drops
			// one reference.
			if (m_impl.Release())
			{
				disposed = true;
				m_master.remove(this);
			}
		}

		public IConnector Connection { get { return Impl.Connection; } }
		public ITrading Trading { get { return Impl.Trading; } }
		public ITradingData TradingData { get { return Impl.TradingData; } }
		public ISymbology Symbology { get { return Impl.Symbology; } }
		public ISymbolFinder SymbolFinder { get { return Symbology; } }

		private ServerCoreImplSingleton.ServerCoreImpl Impl { get { return m_impl.Impl; } }

		public string Key { get { return m_impl.Params.Hash; } }
	};

	sealed class CoreSingleton : LMAX.Common.Utils.MarshalByRefObjectInfiniteLifeTime, ILMAXServer
		, IDisposable
	{
		void _delay_init()
		{
			// The lock plus the re-check means concurrent first accesses take only one reference
			// on the shared instance.
			lock (this)
			{
				if (!ReferenceEquals(null, m_impl))
					return;
				ServerCoreImplSingleton _instance = ServerCoreImplSingleton.Instance;
				_instance.AddRef();
				m_impl = _instance.Impl;
			}
		}

		public IConnector Connection { get { return Impl.Connection; } }
		public ITrading Trading { get { return Impl.Trading; } }
		public ITradingData TradingData { get { return Impl.TradingData; } }
		public ISymbology Symbology { get { return Impl.Symbology; } }
		public ISymbolFinder SymbolFinder { get { return Symbology; } }


		private ServerCoreImplSingleton.ServerCoreImpl Impl { get { _delay_init(); return m_impl; } }

		private volatile ServerCoreImplSingleton.ServerCoreImpl m_impl = null;

		public void Dispose()
		{
			// A wrapper that was never accessed took no reference, so it releases nothing.
			if (ReferenceEquals(null, m_impl))
				return;
			m_impl = null;
			ServerCoreImplSingleton.Instance.Release();
			GC.SuppressFinalize(this);
		}
	};
}
