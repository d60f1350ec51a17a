/*
 * ETypeTableExport picks which table is exported, numbered 0 to 4. ETypeExport names the
 * exportable columns, numbered 0 to 31, with Empty at 0 as the default value.
 */
using System;

namespace FTOProxy.EnumsType
{
	/// <summary>
	/// Тип выгрузки данных.
	/// </summary>
	public enum ETypeTableExport
	{
		OpenPositions = 0,
		ActiveOrders,
		GeneratedOrders,
		FilledOrders,
		CanceledOrders
	}

	/// <summary>
	/// Колонки выгружаемых данных.
	/// </summary>
	public enum ETypeExport
	{
		Empty = 0,
		Symbol,
		SymbolDescription,
		SeriesResolution,
		SymbolRoot,
		FuturesMonth,
		FuturesIndex,
		LastPrice,
		StopPrice,
		LimitPrice,
		Action,
		OrderType,
		ActionType,
		Instruction,
		Qty,
		Generated,
		Name,
		State,
		Category,
		Strategy,
		Workspace,
		QtyFilled,
		AvgFillPrice,
		FillTime,
		FuturesExpirationDate,
		PositionDirection,
		PositionSize,
		PositionDescription1,
		PositionDescription2,
		EntryPrice,
		EntryTime,
		Profit
	}
}
