using System;

namespace FTOProxy.EnumsType
{
	/// <summary>
	/// Колонки в таблице ордеров.
	/// </summary>
	public enum ETypeOrderColumn
	{
		/// <summary>
		/// The order of the order columns follows the property order of JS_Order. The values start
		/// at 0, so they can be used as indexes.
		/// </summary>
		GeneratedTime = 0,
		Instruction,
		Name,
		State,
		Action,
		Type,
		Category,
		Quantity,
		FromEntry,
		StopPrice,
		LimitPrice,
		IogMode,
		FinalizedTime,
		FilledQuantity,
		FillPrice
	}

	/// <summary>
	/// Колонки в таблице отображения параметров стратегии.
	/// </summary>
	public enum ETypeGeneralColumn
	{
		/// <summary>
		/// The values start at 0. Reordering them changes any stored column index.
		/// </summary>
		StrategyStartTime = 0,
		StrategyStopTime,
		Inputs,
		Mode,
		NetProfit,
		Equity,
		MarketPosition,
		AverageEntryPrice,
		OpenProfit,
		StrategyStatus
	}

	/// <summary>
	/// Направление сортировка данных в таблице.
	/// </summary>
	public enum ETypeSorting
	{
		/// <summary>
		/// None = 0 is the default of an uninitialised field, so unset sorting means no sorting.
		/// </summary>
		None = 0,
		Ascending,
		Descending
	}

	/// <summary>
	/// Тип вкладки с ордерами.
	/// </summary>
	public enum ETypeOrdersView
	{
		/// <summary>
		/// Для фиксированных ордеров(enFinalized)
		/// </summary>
		Single = 0,
		/// <summary>
		/// Для открытых ордеров(enWorking)
		/// </summary>
		DynamicFilled,
		/// <summary>
		/// Для сгенерированных (enStatic) и активированных (enEntries) ордеров
		/// </summary>
		GeneratedActivedFilled
	}
}
