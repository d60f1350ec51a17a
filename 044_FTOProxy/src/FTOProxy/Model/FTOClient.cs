using System;
using System.ServiceModel;
using System.IO;
using System.Diagnostics;
using System.Threading;
using FTOProxy.Interface;
using System.Windows;
using BrineLia;

namespace FTOProxy.Model
{
	/// <summary>
	/// Interface for interaction with FTOrderMon.exe process.
	/// </summary>
	public class FTOClient : IDisposable
	{
		/// <summary>
		/// Number of attempts BaseCall makes for one remote call, each failure followed by a
		/// half-second pause.
		/// </summary>
		static readonly int countCallInit =  5;

		private IFTOService Proxy { get; set; }  

		/// <summary>
		/// Pings FTOrderMon service.
		/// </summary>
		/// <returns>True if the process is responding, false otherwise.</returns>
		public bool Ping()
		{
			Boolean b = false;

			if (Proxy != null)
			{
				try
				{
					b = Proxy.Ping();
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.TraceError(ex.Message);
					// A failed ping drops the proxy so the next Init builds a fresh channel.
					Proxy = null;
					b = false;
				}
			}

			return b;
		}

		/// <summary>
		/// Starts the 'show' procedure.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		/// <param name="callBack">The call back.</param>
		/// <param name="isAsync">True - async, false - sync</param>
		/// <param name="isNewChanel">True - new share chanel,false - use previus initiated proxy share chanel</param>
		public void Show(ShowParameters parameters, IFTOCallBack callBack = null,
			bool isAsync = true, bool isNewChanel = true)
		{
			// The async path runs on its own thread and returns at once; failures are then only
			// traced.
			if (isAsync)
			{
				// show async			
				new Thread(() => { Show(parameters, callBack, isNewChanel); }).Start();
			}
			else
			{
				// show sync  
				Show(parameters, callBack, isNewChanel);
			}
		}

		private void Show(ShowParameters parameters, IFTOCallBack callBack, bool isNewChanel)
		{
			BaseCall(callBack, isNewChanel, () => Proxy.Show(parameters));
		}

		/// <summary>
		/// Uns the subscribe.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		public void UnSubscribe(ShowParameters parameters)
		{
			new Thread(
				() =>
				{
					// Unsubscribing is skipped unless the existing proxy answers, so it never
					// starts the monitor process.
					if (this.Ping())
					{
						BaseCall(null, false, () => Proxy.UnSubscribe(parameters));
					}
				})
			.Start();
		}

		/// <summary>
		/// Base call
		/// </summary>
		/// <param name="callBack">The call back.</param>
		/// <param name="isNewChanel">if set to <c>true</c> [is new chanel].</param>
		/// <param name="act">The act.</param>
		private void BaseCall(IFTOCallBack callBack, bool isNewChanel, Action act)
		{
			// detect if it is necessary to create new chanel
			if (isNewChanel) this.Proxy = null;

			// init proxy if is not inited
			if (!this.Init(callBack))
				return;

			bool ok = false;
			// With 5 attempts a call that always fails returns after roughly 2.5 seconds plus
			// reconnect time, without reporting failure.
			int count = FTOClient.countCallInit;
			while (!ok && count > 0)
			{
				try
				{
					act.Invoke();
					ok = true;
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.TraceError(ex.Message);
					ok = false;
					this.Proxy = null;
					// try to init proxy, if call remote method has failed
					this.Init(callBack);
					count--;
					// give another one chance
					Thread.Sleep(500);
				}
			}
		}

		/// <summary>
		/// Inits the specified activated. 
		/// </summary>
		/// <param name="activated">The activated.</param>
		private Boolean Init(IFTOCallBack activated)
		{
			Boolean needRestart = true;
			EventWaitHandle wh = null;
			try
			{
				// needRestart comes back true when this call created the named event, taken here
				// to mean no monitor process holds it yet.
				wh = new EventWaitHandle(false, EventResetMode.ManualReset,
						string.Format("Global\\{0}", "8869ed2d-4766-4b93-afa5-e732e235d061"),
						out needRestart);
				wh.Set();
				wh.Dispose();
			}
			catch (Exception)
			{
				// does not matter
				wh = null;
				// If the event cannot be opened or created, no restart is attempted and only
				// connecting is tried.
				needRestart = false;
			}

			// re(start) FTOrderMon.exe
			if (needRestart)
			{
				Proxy = null;
				string folder = FileHelper.Combine(ProductPathInfo.ProductPathInfo.ProductPath, "FTOrderMon.exe");
				if (File.Exists(folder))
				{
					#region explicit start
					ProcessStartInfo psi = new ProcessStartInfo(folder, "/nobasestart");
					Process process = new Process()
					{
						StartInfo = psi
					};
					process.Start();
					// Gives the started process time before the connection loop begins.
					Thread.Sleep(500); // - for sure - half a second
					#endregion
				}
				else
				{
					return false;
				}
			}

			if (activated == null)
				activated = new FTOCallBack();
			// init FTOProxy.Model.FTOClient if is not inited
			if (this.Proxy == null)
			{
				// try to init 10 seconds
				bool ok = false;
				// Connection attempts repeat every half second until the ping succeeds or ten
				// seconds pass.
				DateTime dtTimeOut = DateTime.Now.AddSeconds(10);
				while (!ok)
				{
					#region init loop
					var httpFactory = new DuplexChannelFactory<IFTOService>(activated, FTOService.Binding, FTOService.Address);
					Proxy = httpFactory.CreateChannel();
					// Ping also clears Proxy on a transport error, so the next pass builds a new
					// channel factory.
					ok = this.Ping();
					if (!ok || Proxy == null)
					{
						if (DateTime.Now > dtTimeOut)
						{
							return false;
						}
						// try one more time after 0.5 second
						Thread.Sleep(500);
					}
					#endregion
				}
			}

			return Proxy != null;
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Proxy = null;
		}
	}
}
