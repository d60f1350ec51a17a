namespace HistoryBrowserProxy.Model.Logs
{
	/// <summary>
	/// Структура с хелпером доступа к элаементам двух типов
	/// </summary>
	public class StructHelper<T1, T2>
	{
		/// <summary>
		/// Значение 1
		/// </summary>
		public T1 Val1 { get; set; }

		/// <summary>
		/// Значение 2
		/// </summary>
		public T2 Val2 { get; set; }

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="val1">Значение 1</param>
		/// <param name="val2">Значение 2</param>
		public StructHelper(T1 val1, T2 val2)
		{
			Val1 = val1;
			Val2 = val2;
		}
	}

	/// <summary>
	/// Структура с хелпером доступа к элаементам трех типов
	/// </summary>
	public class StructHelper<T1, T2, T3>
	{
		/// <summary>
		/// Значение 1
		/// </summary>
		public T1 Val1 { get; set; }

		/// <summary>
		/// Значение 2
		/// </summary>
		public T2 Val2 { get; set; }

		/// <summary>
		/// Значение 3
		/// </summary>
		public T3 Val3 { get; set; }

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="val1">Значение 1</param>
		/// <param name="val2">Значение 2</param>
		/// <param name="val3">Значение 3</param>
		public StructHelper(T1 val1, T2 val2, T3 val3)
		{
			Val1 = val1;
			Val2 = val2;
			Val3 = val3;
		}
	}
}

namespace HistoryBrowserProxy.Model.Logs
{
	/// <summary>
	/// The four-value form of StructHelper.
	/// </summary>
	public class StructHelper<T1, T2, T3, T4> : StructHelper<T1, T2, T3>
	{
		public T4 Val4 { get; set; }

		public StructHelper(T1 val1, T2 val2, T3 val3, T4 val4) : base(val1, val2, val3)
		{
			Val4 = val4;
		}
	}
}
