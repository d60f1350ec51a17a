using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace IxteTo.ActiveObject
{
	public delegate void TVoidFunc();

	/// <summary>
	/// Runs the work handed to it in order, on its own thread. DoSync waits for the work and passes its exception on.
	/// </summary>
	public abstract class ActiveObject : IDisposable
	{
		protected Thread m_thread;
		private bool m_disposed;

		public abstract void DoAsync(TVoidFunc _func);

		public void DoSync(TVoidFunc _func)
		{
			if (Thread.CurrentThread == m_thread)
			{
				_func();
				return;
			}
			Exception error = null;
			using (var done = new ManualResetEvent(false))
			{
				DoAsync(() =>
				{
					try { _func(); }
					catch (Exception e) { error = e; }
					finally { done.Set(); }
				});
				done.WaitOne();
			}
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		public T DoSync<T>(Func<T> _func)
		{
			T result = default(T);
			DoSync(() => { result = _func(); });
			return result;
		}

		public virtual void Start() { }

		/// <summary>
		/// Ends the work: what is queued still runs. Stop waits for the thread at most this long, so a piece of
		/// work that waits on the stopping thread (an Invoke to the UI that is exiting) cannot hang the exit.
		/// </summary>
		public abstract void Stop();

		protected static readonly TimeSpan StopTimeout = TimeSpan.FromSeconds(5);

		public void Dispose()
		{
			if (m_disposed)
				return;
			m_disposed = true;
			Stop();
		}
	}

	/// <summary>
	/// An active object whose work runs on a thread of its own, in the order it was handed in.
	/// </summary>
	public sealed class ActiveObjectOnThread : ActiveObject
	{
		private readonly Queue<TVoidFunc> m_queue = new Queue<TVoidFunc>();
		private bool m_stopping;

		public ActiveObjectOnThread() : this(true) { }

		public ActiveObjectOnThread(bool _background)
		{
			m_thread = new Thread(Run) { IsBackground = _background, Name = "ActiveObjectOnThread" };
			m_thread.Start();
		}

		public override void DoAsync(TVoidFunc _func)
		{
			lock (m_queue)
			{
				if (m_stopping)
					throw new ObjectDisposedException(GetType().Name);
				m_queue.Enqueue(_func);
				Monitor.Pulse(m_queue);
			}
		}

		public override void Stop()
		{
			lock (m_queue)
			{
				if (m_stopping)
					return;
				m_stopping = true;
				Monitor.Pulse(m_queue);
			}
			if (Thread.CurrentThread != m_thread)
				m_thread.Join(StopTimeout);
		}

		private void Run()
		{
			while (true)
			{
				TVoidFunc func;
				lock (m_queue)
				{
					while (m_queue.Count == 0 && !m_stopping)
						Monitor.Wait(m_queue);
					if (m_queue.Count == 0)
						return;
					func = m_queue.Dequeue();
				}
				try { func(); }
				catch (Exception e) { System.Diagnostics.Trace.TraceError(e.ToString()); }
			}
		}
	}

	/// <summary>
	/// An active object whose work runs as window messages of a message loop on its own thread, so window timers
	/// and other message-driven objects made there work.
	/// </summary>
	public sealed class ActiveObjectOnWindowMessages : ActiveObject
	{
		private Control m_window;
		private readonly ManualResetEvent m_ready = new ManualResetEvent(false);

		public ActiveObjectOnWindowMessages(bool _background)
		{
			m_thread = new Thread(Run) { IsBackground = _background, Name = "ActiveObjectOnWindowMessages" };
			m_thread.SetApartmentState(ApartmentState.STA);
			m_thread.Start();
			m_ready.WaitOne();
		}

		public override void DoAsync(TVoidFunc _func)
		{
			m_window.BeginInvoke(new MethodInvoker(() =>
			{
				try { _func(); }
				catch (Exception e) { System.Diagnostics.Trace.TraceError(e.ToString()); }
			}));
		}

		public override void Stop()
		{
			if (m_window.IsDisposed)
				return;
			// Closing the loop's main form ends it; under Mono, Application.ExitThread on this thread
			// leaves Application.Run waiting.
			if (Thread.CurrentThread == m_thread)
				((Form)m_window).Close();
			else
			{
				m_window.BeginInvoke(new MethodInvoker(((Form)m_window).Close));
				m_thread.Join(StopTimeout);
			}
		}

		private void Run()
		{
			m_window = new HiddenForm { ShowInTaskbar = false };
			m_window.CreateControl();
			IntPtr handle = m_window.Handle;
			m_ready.Set();
			Application.Run(new ApplicationContext((Form)m_window));
			m_window.Dispose();
		}

		/// <summary>The loop's main form, which Application.Run would otherwise show: it keeps its handle but never shows.</summary>
		private sealed class HiddenForm : Form
		{
			protected override void SetVisibleCore(bool value)
			{
				base.SetVisibleCore(false);
			}
		}
	}
}
