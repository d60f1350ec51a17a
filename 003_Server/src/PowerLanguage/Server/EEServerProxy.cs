/*
 * Wraps a strategy-server proxy for the strategy editor, tracking which compiled study assembly is
 * current and whether its file exists. The constructor creates the underlying ServerProxy and
 * attaches two handlers: one records compile results, the other forwards study changes to EChange
 * subscribers after filtering them to creatable studies. Initialize must run before the cached
 * path and compile flag reflect the server, because it blocks until the server returns its
 * studies. The path and flag are shared between the handlers and callers, so every read and write
 * of them takes a lock on this object. Dispose detaches both handlers before disposing the proxy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using PowerLanguage.Common;

namespace PowerLanguage.Server
{
	using static Trace;
	/// <summary>
	/// Серверный прокси "Редактора стратегий".
	/// </summary>
	public sealed class EEServerProxy : IDisposable
	{
		/// <summary>
		/// Создает объект.
		/// </summary>
		public EEServerProxy()
		{
			TraceInformation("EEServerProxy::EEServerProxy()");
			try
			{
				m_proxy = new ServerProxy(false, false);
				SubscribeOnCompilation();
			}
			catch(Exception e)
			{
				TraceError("new ServerProxy() fault ({0})", e);
				throw;
			}
			TraceInformation("EEServerProxy::EEServerProxy() Ok!");
		}
		private ServerProxy m_proxy;
		/// <summary>
		/// Прокси "Сервера стратегий".
		/// </summary>
		public ServerProxy Proxy
		{
			get {return m_proxy;}
		}

		/// <summary>
		/// Первичная инициализация.
		/// </summary>
		public void Initialize()
		{
			// Blocks until the server answers the study request, then caches its assembly path and
			// whether that file exists; an empty path leaves both cached values unchanged.
			m_proxy.RequestTechs();
			// ждем получения методик от сервера.
			m_proxy.WaitForTechRequest();

			string path = m_proxy.CurrentAssemblyPath;
			if (!String.IsNullOrEmpty(path))
			{
				lock (this)
				{
					m_current_assembly = path;
					m_assembly_exist = new FileInfo(m_current_assembly).Exists;
				}
			}
		}

		/// <summary>
		/// Создаваемые методики.
		/// </summary>
		public IStudy[] Techs { get { return m_proxy.CreatableStudies; } }

		/// <summary>
		/// Флаг выполненной компиляции.
		/// </summary>
		public bool IsCompiled
		{
			get
			{
				lock(this)
				{
					return m_assembly_exist;
				}
			}
		}

		#region AssemblyPath
		/// <summary>
		/// Текущая библиотека методик.
		/// </summary>
		public string CurrentAssemblyPath
		{
			get
			{
				lock (this)
				{
					// The cached path is returned only while its file still exists.
					if (!String.IsNullOrEmpty(m_current_assembly) && new FileInfo(m_current_assembly).Exists)
						return m_current_assembly;
				}

				// Otherwise the server is asked again outside the lock, and its answer, even an
				// empty one, replaces the cache.
				string srv_path = m_proxy.CurrentAssemblyPath;
				lock (this)
				{
					m_current_assembly = srv_path;
				}
				return srv_path;
			}
		}
		private string m_current_assembly;
		#endregion AssemblyPath

		/// <summary>
		/// Событие изменения состояния методик .
		/// </summary>
		public event TStudyChanged EChange
		{
			// Lock-free subscribe: if another thread changes m_EChange between the read and the
			// exchange, CompareExchange returns that newer value, which differs from assumed, so
			// the loop combines again from it and no subscriber is lost.
			add { TStudyChanged h = m_EChange;
				TStudyChanged assumed;
				do
				{
					assumed = h;
					TStudyChanged next = (TStudyChanged)Delegate.Combine(assumed, value);
					h = System.Threading.Interlocked.CompareExchange(ref m_EChange, next, assumed);
				} while (h != assumed);
			}
			// Same retry loop as add, removing the handler instead of combining it.
			remove { TStudyChanged h = m_EChange;
				TStudyChanged assumed;
				do
				{
					assumed = h;
					TStudyChanged next = (TStudyChanged)Delegate.Remove(assumed, value);
					h = System.Threading.Interlocked.CompareExchange(ref m_EChange, next, assumed);
				} while (h != assumed);
			}
		}
		private TStudyChanged m_EChange;

		public event TQueryStudiesForChange EQueryForChange
		{
			// Query and compile events are passed straight through to the proxy, so their handlers
			// see unfiltered arguments.
			add { m_proxy.ETechQueryForChange += value; }
			remove { m_proxy.ETechQueryForChange -= value; }
		}

		/// <summary>
		/// Событие на окончание компиляции.
		/// </summary>
		public event TCompileEvent ECompiled
		{
			add {m_proxy.ECompiled += value;}
			remove {m_proxy.ECompiled -= value;}
		}

		private void SubscribeOnCompilation()
		{
			m_proxy.ECompiled += SubscribeOnCompilation;
			m_proxy.EChanged += SubscribeOnChange;
		}
		private void SubscribeOnChange( IStudy[] _studies, EStudyChangeAttributes _how )
		{
			// Returns before building the filtered list when no one subscribes to EChange.
			if (object.ReferenceEquals(null, m_EChange))
				return;

			// For example, three changed studies of which one is creatable reach EChange as a
			// one-element array with the same change attributes.
			List<IStudy> creatable = new List<IStudy>(_studies.Length);
			foreach (IStudy study in _studies)
			{
				if (study.IsCreatable)
					creatable.Add(study);
			}
			m_EChange(creatable.ToArray(), _how);
		}
		private void UnsubscribeOnCompilation()
		{
			m_proxy.EChanged -= SubscribeOnChange;
			m_proxy.ECompiled -= SubscribeOnCompilation;
		}
		/// <summary>
		/// Only the first result is read; a failed compile clears IsCompiled but keeps the last
		/// successful path.
		/// </summary>
		private void SubscribeOnCompilation(AssemblyCompileResults _results, AssemblyCompileResults _results2)
		{
			lock (this)
			{
				m_assembly_exist = _results.Success;
				if (m_assembly_exist)
					m_current_assembly = _results.AssemblyPath;
			}
		}

		private bool m_assembly_exist;

		/// <summary>
		/// Освобождает ресурсы объекта.
		/// </summary>
		public void Dispose()
		{
			// The null check turns repeated Dispose calls into no-ops, since m_proxy is cleared at
			// the end.
			if (object.ReferenceEquals(null, m_proxy))
				return;
			TraceInformation("EEServerProxy::Dispose()");

			UnsubscribeOnCompilation();
			m_proxy.Dispose();
			m_proxy = null;
			TraceInformation("EEServerProxy::Dispose() Ok!");
		}
	}
}
