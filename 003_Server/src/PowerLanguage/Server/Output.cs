/*
 * Buffers formatted text from any thread and sends it to the strategy server in batches. Create
 * builds the single instance, which starts a Windows Forms timer on the worker's thread ticking
 * every 250 ms; each tick queues a flush on that worker. A flush takes all buffered lines under
 * the lock and sends them through the proxy. Clear empties the buffer and queues a forced flush
 * that first sends null, even when nothing is buffered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using IxteTo.ActiveObject;
using PowerLanguage.Common;

namespace PowerLanguage.Server
{
	public sealed class Output
	{
		private readonly ServerProxy m_proxy;
		private readonly ActiveObject m_worker;
		private readonly List<string> m_buffer = new List<string>();
		private Output()
		{
			m_proxy = new ServerProxy(false);
			m_worker = new ActiveObjectOnWindowMessages(true);
			// The timer is created on the worker's thread, and Dispose disposes it there too.
			m_worker.DoSync(() =>
			{
				m_timer = new Timer { Interval = 250 };
				m_timer.Tick += Flush;
				m_timer.Enabled = true;
			});
		}
		public static Output Instance
		{
			get {return s_instance;}
		}
		public static void Create()
		{
			s_instance = new Output();
		}
		public static void Destroy()
		{
			s_instance.Dispose();
			s_instance = null;
		}
		/// <summary>
		/// Функция обработки буфера вывода.
		/// </summary>
		/// <param name="_first_try">
		/// Признак первой попытки вывода. Если перед выводом необходимо
		/// выполнить какие-либо действия, они выполняются именно в попытку.
		/// </param>
		private void Flush(bool _first_try)
		{
			try
			{
				// Null is sent before the batch only on a forced flush from Clear.
				if (_first_try)
					m_proxy.Output(null);
				string[] out_array;
				lock (m_buffer)
				{
					out_array = m_buffer.ToArray();
					m_buffer.Clear();
				}
				// With an empty buffer nothing further is sent, so idle ticks cost one lock and
				// copy.
				if (out_array.Length == 0)
					return;
				m_proxy.Output(out_array);
			}
			catch(Exception e)
			{
				// Errors are traced and swallowed so a failed send does not propagate out of the
				// worker's queued call.
				Trace.TraceError(e.ToString());
			}
		}
		private void Flush()
		{
			Flush(false);
		}
		public void Dispose()
		{
			if (m_disposed)
				return;
			m_disposed = true;
			m_worker.DoSync(m_timer.Dispose);
			m_worker.Dispose();
			m_proxy.Dispose();
		}

		/// <summary>
		/// Добавляет в буфер приема вывода строку отображения.
		/// </summary>
		public void Write(string format, params object[] args)
		{
			string outstr = string.Format(format, args);
			lock (m_buffer)
				m_buffer.Add(outstr);
		}

		public void WriteLine(string format, params object[] args)
		{
			// The newline is appended to the format before formatting, so arguments are still
			// substituted.
			Write(format + Environment.NewLine, args);
		}
		public void Clear()
		{
			lock (m_buffer)
				m_buffer.Clear();
			m_worker.DoAsync(FlushForced);
		}
		private Timer m_timer;
		private volatile bool m_disposed;
		private void Flush(object _sender, EventArgs _e)
		{
			m_worker.DoAsync(Flush);
		}
		private void FlushForced()
		{
			Flush(true);
		}
		private static Output s_instance;
	}
}
