using System;
using System.ServiceModel;
using HistoryBrowserProxy.Model_COM;

namespace HistoryBrowserProxy.Model
{
	/// <summary>
	/// Multiple lets the service invoke callbacks concurrently, so handlers assigned to these
	/// delegates may run on several threads at once.
	/// </summary>
	[CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class HBCallBack : IHBCallBack
	{
		/// <summary>
		/// Делегат проверки работоспособности
		/// </summary>
		public Action OnPing { get; set; }

		/// <summary>
		/// Делегат отображения окна
		/// </summary>
		public WindowOperation OnShowed { get; set; }

		/// <summary>
		/// Делегат закрытия окна
		/// </summary>
		public WindowOperation OnClosed { get; set; }

		/// <summary>
		/// Делегат проверки остановки при переборе сообщений с сервера
		/// </summary>
		public Func<bool> OnIsBreak { get; set; }

		/// <summary>
		/// Делегат операции с окном
		/// </summary>
		/// <param name="handle"></param>
		public delegate void WindowOperation(Int64 handle);

		/// <summary>
		/// Each callback does nothing when no handler is assigned.
		/// </summary>
		public virtual void Ping()
		{
			if(OnPing != null)
				OnPing.Invoke();
		}

		public virtual void Showed(Int64 handle)
		{
			if(OnShowed != null)
				OnShowed.Invoke(handle);
		}

		public virtual void Closed(Int64 handle)
		{
			if(OnClosed != null)
				OnClosed.Invoke(handle);
		}

		/// <summary>
		/// Without a handler the answer is false, so enumeration of server messages continues.
		/// </summary>
		public virtual bool IsBreak()
		{
			bool isBreak = false;
			if(OnIsBreak != null)
				isBreak = OnIsBreak.Invoke();

			return isBreak;
		}
	}
}
